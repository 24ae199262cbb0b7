/*
 * Shows GameServer.FriendList through a fixed set of recycled FriendButt rows, where start is the
 * list index bound to the first row. Update shifts that window by one entry when the scrolled
 * panel passes a threshold. Each shift rebinds all rows, then moves the panel back by one
 * rowHeight and moves the clip offset the other way by the same amount, so the visible content
 * stays put while the data moves. OnDataModify, sent by rows after a friend action, resets to the
 * top or shows the empty message.
 */
using UnityEngine;


using ZallaDexLogin;
using TextLocalization;

public class ExistFriendPanel : MonoBehaviour
{
	public UIPanel myPanel;
	public Transform panelTrans;
	private int start;
	public FriendButt[] buttons = new FriendButt[8];
	private float rowHeight = 90f;
	public static GameObject SendMail;
	public GameObject m_DataScrollView;
	public GameObject m_emptyDataMessage;
	public GameObject sendMail;
	public ButtonRadioSwitchPanel m_CahngePageButton;
	private bool m_IsHaveData;

	private void Awake()
	{
		ExistFriendPanel.SendMail = this.sendMail;
	}

	private void OnEnable()
	{
		this.OpenScrollView(GameServer.FriendList.Length > 0);
	}

	private void OnDisable()
	{
		UITooltip.Hide();
	}

	private void Update()
	{
		if (!this.m_IsHaveData)
		{
			return;
		}
		// With rowHeight 90, scrolling past y 162 advances one entry, and dropping below y 45
		// steps back one as long as start is above zero.
		if (this.panelTrans.localPosition.y > this.rowHeight * 1.8f)
		{
			this.flipDown();
		}
		else if (this.panelTrans.localPosition.y < this.rowHeight * 0.5f && this.start > 0)
		{
			this.flipUp();
		}
	}

	private void flipDown()
	{
		// No shift happens once the last friend is already inside the window.
		if (this.start + this.buttons.Length >= GameServer.FriendList.Length)
		{
			return;
		}
		this.start++;
		this.SetDataToButton();
		this.panelTrans.localPosition -= new Vector3(0f, this.rowHeight, 0f);
		this.myPanel.clipOffset += new Vector2(0f, this.rowHeight);
	}

	private void flipUp()
	{
		// flipUp is only reached while start is above zero, so start cannot go negative here.
		this.start--;
		this.SetDataToButton();
		this.panelTrans.localPosition += new Vector3(0f, this.rowHeight, 0f);
		this.myPanel.clipOffset -= new Vector2(0f, this.rowHeight);
	}

	private void SetDataToButton()
	{
		for (int i = 0; i < this.buttons.Length; i++)
		{
			if (this.start + i < GameServer.FriendList.Length)
			{
				Friend iData = GameServer.FriendList[this.start + i];
				this.buttons[i].Setup(iData, FriendPanelType.Friend);
			}
			else
			{
				this.buttons[i].disable();
			}
		}
	}

	public void OnDataModify()
	{
		this.OpenScrollView(GameServer.FriendList.Length > 0);
	}

	private void OpenScrollView(bool iOpen)
	{
		if (iOpen)
		{
			this.m_IsHaveData = true;
			this.m_DataScrollView.SetActive(true);
			this.m_emptyDataMessage.SetActive(false);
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

	public void OnToSearchButtonClick()
	{
		this.m_CahngePageButton.OnPress(true);
	}
}
