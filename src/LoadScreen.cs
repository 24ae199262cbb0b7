using UnityEngine;

public static class LoadScreenType
{
	public const int TextOnly = 2;
}

/// <summary>
/// Full-screen overlays by type: 0 blocks input while the server answers, 1 covers a scene
/// change, LoadScreenType.TextOnly shows only a text. Made on first use and kept across scene
/// loads.
/// </summary>
public class LoadScreen : MonoBehaviour
{
	static LoadScreen _instance;

	public GameObject[] screens;

	public static LoadScreen instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("LoadScreen");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<LoadScreen>();
				string[] names = { "Overlay", "Transition", "TextOnly" };
				_instance.screens = new GameObject[names.Length];
				for (int i = 0; i < names.Length; i++)
				{
					_instance.screens[i] = new GameObject(names[i]);
					_instance.screens[i].transform.parent = go.transform;
					_instance.screens[i].AddComponent<UILabel>().text = "Loading...";
					_instance.screens[i].SetActive(false);
				}
			}
			return _instance;
		}
	}

	public static void Show(int type)
	{
		instance.screens[type].SetActive(true);
	}

	public void Hide(int type)
	{
		screens[type].SetActive(false);
	}
}
