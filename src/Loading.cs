using UnityEngine;

/// <summary>The busy spinner shown around server calls; made on first use and kept across scene loads.</summary>
public static class Loading
{
	static GameObject spinner;

	static GameObject Spinner
	{
		get
		{
			if (spinner == null)
			{
				spinner = new GameObject("Loading");
				Object.DontDestroyOnLoad(spinner);
				spinner.AddComponent<UISprite>().spriteName = "Loading";
				spinner.SetActive(false);
			}
			return spinner;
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
