using UnityEngine;

/// <summary>
/// Opens one panel at a time: opening a panel closes the one opened before, and Open(null) closes
/// it. As a component, a tap opens its own panel.
/// </summary>
public class OpenPanelButton : MonoBehaviour
{
	static GameObject s_Opened;

	public GameObject panel;

	public static void Open(GameObject panel)
	{
		if (s_Opened != null && s_Opened != panel)
			s_Opened.SetActive(false);
		s_Opened = panel;
		if (panel != null)
			panel.SetActive(true);
	}

	void OnClick()
	{
		Open(panel);
	}
}
