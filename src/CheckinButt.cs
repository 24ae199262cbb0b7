/*
 * Acts as one reward cell: pressing shows its localized tooltip, and releasing asks CheckinTab to
 * collect the cell's day unless its id is negative.
 */
using UnityEngine;

public class CheckinButt : MonoBehaviour {

	public UISprite mySprite;
	public UISprite itemSprite;
	public UISprite tick;
	public UILabel qtyLabel;
	
	string tooltip;
	int id;
	public void Setup(string _tooltip, int _id)
	{
		id = _id;
		tooltip = _tooltip;
	}
	void OnPress(bool pressed)
	{
		if(pressed)
		{
			UITooltip.Show(TextLocalization.Language.text(tooltip));
		}
		else
		{
			if(id >= 0)
				CheckinTab.instance.Collect(id);			
		}

	}
}
