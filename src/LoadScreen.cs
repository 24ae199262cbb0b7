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
	static LoadScreen s_Instance;

	public GameObject[] screens;

	public static LoadScreen instance
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("LoadScreen");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<LoadScreen>();
				string[] names = { "Overlay", "Transition", "TextOnly" };
				s_Instance.screens = new GameObject[names.Length];
				for (int i = 0; i < names.Length; i++)
				{
					s_Instance.screens[i] = new GameObject(names[i]);
					s_Instance.screens[i].transform.parent = go.transform;
					s_Instance.screens[i].AddComponent<UILabel>().text = "Loading...";
					s_Instance.screens[i].SetActive(false);
				}
			}
			return s_Instance;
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
