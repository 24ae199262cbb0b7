using UnityEngine;

/// <summary>The busy spinner shown around server calls; made on first use and kept across scene loads.</summary>
public static class Loading
{
	static GameObject s_Spinner;

	static GameObject Spinner
	{
		get
		{
			if (s_Spinner == null)
			{
				s_Spinner = new GameObject("Loading");
				Object.DontDestroyOnLoad(s_Spinner);
				s_Spinner.AddComponent<UISprite>().spriteName = "Loading";
				s_Spinner.SetActive(false);
			}
			return s_Spinner;
		}
	}

	public static void Show()
	{
		Spinner.SetActive(true);
	}

	public static void Hide()
	{
		Spinner.SetActive(false);
	}
}
