using UnityEngine;

/// <summary>
/// Floating notices: a label that shows each notice, one a line, and hides two seconds after the
/// last. Made on first use and kept across scene loads.
/// </summary>
public class TextEffect : MonoBehaviour
{
	const float ShowTime = 2f;

	static TextEffect _instance;

	public UILabel label;
	float m_HideAt;

	public static void Notice(string text)
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("TextEffect");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<TextEffect>();
			_instance.label = go.AddComponent<UILabel>();
		}
		TextEffect effect = _instance;
		string shown = effect.gameObject.activeSelf ? effect.label.text : string.Empty;
		effect.label.text = shown.Length > 0 ? shown + "\n" + text : text;
		effect.m_HideAt = Time.unscaledTime + ShowTime;
		effect.gameObject.SetActive(true);
	}

	void Update()
	{
		if (Time.unscaledTime >= m_HideAt)
			gameObject.SetActive(false);
	}
}
