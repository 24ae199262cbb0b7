/*
 * Switches tabs: each SubPanelButton whitens its own widgets, greys those of the other switches
 * and calls SelectPanel on its control, whose base version does nothing.
 */
using UnityEngine;
using DarkTonic.MasterAudio;



public class SubPanelButton : MonoBehaviour
{
	public SubPanelControl control;
	public int idx;
	public UIWidget[] myWidget = new UIWidget[1];
	
	public void OnClick ()
	{
		MasterAudio.PlaySoundAndForget ("Click");
		
		NguiUtil.SetColor (myWidget, Color.white);
		foreach (SubPanelButton other in control.switches) {
			if (other != this) {
				NguiUtil.SetColor (other.myWidget, Color.grey);
			}
		}
		control.SelectPanel (idx);
	}
	
	
}
public class SubPanelControl : MBehaviour
{
	public SubPanelButton[] switches;

	public virtual void SelectPanel (int idx)
	{

	}

	void Start ()
	{
		// Clicking the first switch at start selects tab 0.
		switches [0].OnClick ();
	}



}
