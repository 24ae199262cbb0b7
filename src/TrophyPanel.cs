/*
 * Lists the trophies whose names start with 'M' through a pool of recycled rows. The filtered,
 * sorted array is static so each TrophyButt can read it by index. Scrolling works as in
 * SearchFriendPanel: each flip moves start by one and offsets the panel and clip by one rowHeight.
 */
using UnityEngine;
using System;
using ZallaDexLogin;
using System.Linq;

public class TrophyPanel : MBehaviour {

	public TrophyButt button;

	public float rowHeight = 60;

	int buttonCount;
	TrophyButt[] buttons;
	public UIPanel myPanel;
	public Transform panelTrans;

	int start = 0;

	public static bool alerted = false;

	public static Trophy[] Trophy;

	void Start() {
		Trophy = GameServer.Trophy.Where(x=>x.TrophyName[0]=='M').ToArray();
		// Uses the trophies' own ordering.
		Array.Sort(Trophy);

		// Enough rows to fill the clip height plus two spares: a 300-unit clip with 60-unit rows
		// gives 5 + 2 = 7. With fewer trophies, one row is made per trophy.
		buttonCount = Mathf.CeilToInt(myPanel.baseClipRegion.w / rowHeight) + 2;
		if (buttonCount < Trophy.Length) {
			buttons = new TrophyButt[buttonCount];
		}
		else
			buttons = new TrophyButt[Trophy.Length];
		buttons[0] = button;
		buttons[0].Setup(0);
		
		for (int idx = 1; idx < buttons.Length; idx++) {
			buttons[idx] = Instantiate(button);
			buttons[idx].transform.parent = button.transform.parent;
			buttons[idx].transform.localScale = button.transform.localScale;
			// Each copy sits one rowHeight below the one before it.
			buttons[idx].transform.localPosition = button.transform.localPosition + Vector3.up*rowHeight*(-idx);
			buttons[idx].Setup(start + idx);
		}
	}

	public void Refresh() {
		for (int idx = 0; idx < buttons.Length; idx++) {
			buttons[idx].Setup(start + idx);
		}
	}

	void OnDisable() {
		UITooltip.Hide();
	}

	void Update() {
		// Flips down once the panel passes 2.5 rows while trophies remain below, and up below 1.5
		// rows while start is above 0; the one-row gap keeps a single flip from triggering the
		// opposite one.
		if (start + buttonCount < Trophy.Length) {
			if (panelTrans.localPosition.y > rowHeight*2.5f) {
				flipDown();
				return;
			}
		}
		if (start > 0) {
			if (panelTrans.localPosition.y < rowHeight*1.5f) {
				flipUp();
			}
		}
	}
	
	void flipDown() {
		start++;
		Refresh();
		
		panelTrans.localPosition -= new Vector3(0, rowHeight, 0);
		myPanel.clipOffset += new Vector2(0, rowHeight);
	}
	
	void flipUp() {
		start--;
		Refresh();
		
		panelTrans.localPosition += new Vector3(0, rowHeight, 0);
		myPanel.clipOffset -= new Vector2(0, rowHeight);
	}
}
