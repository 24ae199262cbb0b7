using UnityEngine;

/// <summary>
/// Opens one panel at a time: opening a panel closes the one opened before, and Open(null) closes
/// it. As a component, a tap opens its own panel.
/// </summary>
public class OpenPanelButton : MonoBehaviour
{
	static GameObject opened;

	public GameObject panel;

	public static void Open(GameObject panel)
	{
		if (opened != null && opened != panel)
			opened.SetActive(false);
		opened = panel;
		if (panel != null)
			panel.SetActive(true);
	}

	void OnClick()
	{
		Open(panel);
	}
}
