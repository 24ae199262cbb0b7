using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts the chosen wallpaper on every wall sprite and keeps the chosen tile back; MjSave keeps both
/// choices.
/// </summary>
public class MjTextureController : MonoBehaviour
{
	public static MjTextureController instance;

	public List<SpriteRenderer> wallrenderers = new List<SpriteRenderer>();

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		SetWallpaper(MjSave.instance.wallpaper);
		SetTile(MjSave.instance.tile);
	}

	public void SetWallpaper(string itemKey)
	{
		MjSave.instance.wallpaper = itemKey;
		Sprite sprite = Resources.Load<Sprite>("Wallpaper/" + itemKey);
		foreach (SpriteRenderer r in wallrenderers)
			r.sprite = sprite;
	}

	public void SetTile(string itemKey)
	{
		MjSave.instance.tile = itemKey;
	}
}
