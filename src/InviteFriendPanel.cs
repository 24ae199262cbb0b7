/*
 * Shows GameServer.InviteList as rows offering only a cancel button. It uses the same
 * recycled-window scrolling as the friend list, but with fixed numbers: a 90-unit row step,
 * advancing past y 170 and stepping back below y 50. The static instance exposes the panel, and
 * OnDataModify, sent by the rows after a query, resets to the top or shows the empty message.
 */
using UnityEngine;
using ZallaDexLogin;

public class InviteFriendPanel : MonoBehaviour
{
	public static InviteFriendPanel instance;
	public UIPanel myPanel;
	public Transform panelTrans;
	private int start;
	public FriendButt[] buttons = new FriendButt[6];
	public GameObject m_DataScrollView;
	public GameObject m_emptyDataMessage;
	private bool m_IsHaveData;

	private void Awake()
	{
		InviteFriendPanel.instance = this;
	}

	private void OnEnable()
	{
		this.OpenScrollView(GameServer.InviteList.Length > 0);
	}

	private void Update()
	{
		if (!this.m_IsHaveData)
		{
			return;
		}
		// Each shift moves the panel 90 units into the band between the thresholds, so y 175
		// becomes 85 after flipDown and the next frame does not flip it back.
		if (this.panelTrans.localPosition.y > 170f)
		{
			this.flipDown();
		}
		else if (this.panelTrans.localPosition.y < 50f && this.start > 0)
		{
			this.flipUp();
		}
	}

	private void flipDown()
	{
		// Stops once the last invite is already inside the window.
		if (this.start + this.buttons.Length >= GameServer.InviteList.Length)
		{
			return;
		}
		this.start++;
		this.SetDataToButton();
		this.panelTrans.localPosition -= new Vector3(0f, 90f, 0f);
		this.myPanel.clipOffset += new Vector2(0f, 90f);
	}

	private void flipUp()
	{
		// flipUp is only reached while start is above zero, so start never goes negative.
		this.start--;
		this.SetDataToButton();
		this.panelTrans.localPosition += new Vector3(0f, 90f, 0f);
		this.myPanel.clipOffset -= new Vector2(0f, 90f);
	}

	private void SetDataToButton()
	{
		for (int i = 0; i < this.buttons.Length; i++)
		{
			if (this.start + i < GameServer.InviteList.Length)
			{
				Friend iData = GameServer.InviteList[this.start + i];
				this.buttons[i].Setup(iData, FriendPanelType.Invite);
			}
			else
			{
				this.buttons[i].disable();
			}
		}
	}

	public void OnDataModify()
	{
		this.OpenScrollView(GameServer.InviteList.Length > 0);
	}

	private void OpenScrollView(bool iOpen)
	{
		if (iOpen)
		{
			this.m_IsHaveData = true;
			this.m_DataScrollView.SetActive(true);
			this.m_emptyDataMessage.SetActive(false);
			// Every reload starts again from the first invite with the panel and clip reset to
			// zero.
			this.start = 0;
			this.SetDataToButton();
			this.panelTrans.localPosition = new Vector3(0f, 0f, 0f);
			this.myPanel.clipOffset = new Vector2(0f, 0f);
		}
		else
		{
			this.m_IsHaveData = false;
			this.m_DataScrollView.SetActive(false);
			this.m_emptyDataMessage.SetActive(true);
		}
	}
}
