/*
 * Lists the daily missions. On enable, it filters GameServer.Daily to names starting with 'D' into
 * the shared Trophy array and binds one DailyButt per entry, reusing rows from earlier opens. The
 * template button is row 0; further rows are cloned under the same parent and stacked rowHeight
 * apart, downward.
 */
using System;
using System.Linq;
using ZallaDexLogin;
using UnityEngine;

public class DailyPanel : MBehaviour
{
	public float rowHeight = 60f;
	public DailyButt button;
	private int buttonCount;
	private DailyButt[] buttons;
	public UIPanel myPanel;
	public Transform panelTrans;
	private int start;
	public static bool alerted;
	public static DailyMission[] Trophy;

	private void OnEnable()
	{
		Trophy = GameServer.Daily.Where((DailyMission x)=>x.TrophyName[0] == 'D').ToArray();
		this.buttonCount = Trophy.Length;
		if (this.buttons == null)
        {
			this.buttons = new DailyButt[this.buttonCount];
        }
		else if (this.buttons.Length < this.buttonCount)
		{
			Array.Resize<DailyButt>(ref this.buttons, this.buttonCount);
		}
		this.buttons[0] = this.button;
		this.buttons[0].Setup(0);
		// start is never changed here, so row i shows Trophy[i].
		for (int i = 1; i < this.buttons.Length; i++)
		{
			if (this.buttons[i] == null)
			{
				this.buttons[i] = Instantiate(this.button);
				this.buttons[i].transform.parent = this.button.transform.parent;
				this.buttons[i].transform.localScale = this.button.transform.localScale;
				this.buttons[i].transform.localPosition = this.button.transform.localPosition + Vector3.up * this.rowHeight * -i;
			}
			this.buttons[i].Setup(this.start + i);
		}
	}

	private void OnDisable()
	{
		UITooltip.Hide();
	}
}
