using UnityEngine;

/// <summary>A page switched by radio buttons.</summary>
public interface IRadioSwitch
{
	void SetPanel(int idx);
}

/// <summary>One of a row of radio buttons: pressing it shows its page and hides the others.</summary>
public class ButtonRadioSwitchPanel : MonoBehaviour
{
	public GameObject[] pages;
	public int page;

	public void OnPress(bool pressed)
	{
		if (!pressed)
			return;
		GoUtil.SetActive(pages, false);
		pages[page].SetActive(true);
	}
}
