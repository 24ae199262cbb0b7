/*
 * Fills one reusable friend row from a Friend record and routes its buttons to
 * GameServer.friendQuery. Setup decodes the nickname and title, writes a last-seen text, and
 * starts a profile picture load when a Facebook id is present. It then picks which action buttons
 * are visible from the panel type and, for friend lists, from the friendship state. Each action
 * shows the loading indicator; when the query returns, the row hides it and sends OnDataModify to
 * m_ManagerPanel so the owning panel reloads its list.
 */
using System;
using UnityEngine;


using ZallaDexLogin;
using TextLocalization;

public class FriendButt : MonoBehaviour
{
	public UILabel m_nickName;
	public UILabel m_level;
	public UILabel m_cooldown;
	public UITexture m_playerPic;
	public UI2DSprite m_petIcon;
	public UISprite titleBack;
	public UISprite titleSprite;
	public GameObject m_deleteButton;
	public GameObject m_inviteButton;
	public GameObject m_acceptButton;
	public GameObject m_refuseButton;
	public GameObject m_cancelButton;
	public GameObject m_ManagerPanel;
	private int m_playerID;
	private string m_FbID;
	private int m_friendship;
	private string m_HeroType;
	private string m_PetType;
	private int m_PetLevel;

	public void Setup(Friend iData, FriendPanelType iType)
	{
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		this.m_playerID = iData.id;
		this.m_FbID = iData.fbid;
		this.m_friendship = iData.friendship;
		this.m_HeroType = iData.hero.type;
		// The nickname may carry a title id after '|': "Nick|TLE00012" shows Nick with title
		// TLE00012, and a nickname without one uses TLE00000.
		string[] nickParts = iData.nick.Split('|');
		this.m_nickName.text = nickParts[0];
		this.m_level.text = iData.level.ToString();
		string spriteName = "TLE00000";
		if (nickParts.Length > 1)
			spriteName = nickParts[1];
		this.titleBack.spriteName = MjConfig.Instance.titleBack[spriteName];
		this.titleSprite.spriteName = spriteName;
		// A last-seen time at or after the server time is shown as less than a minute ago.
		if (GameServer.ServerTime > iData.lastSeen)
		{
			TimeSpan timeSpan = GameServer.ServerTime - iData.lastSeen;
			// Spans over a day show whole days rounded to the nearest, so 1.6 days shows 2; spans
			// over an hour show rounded hours instead.
			if (timeSpan.TotalDays > 1.0)
			{
				int days = Convert.ToInt32(timeSpan.TotalDays);
				this.m_cooldown.text = Language.text("lastLogin") + days.ToString() + Language.text("daysAgo");
			}
			else if (timeSpan.TotalHours > 1.0)
			{
				int hours = Convert.ToInt32(timeSpan.TotalHours);
				this.m_cooldown.text = Language.text("lastLogin") + hours.ToString() + Language.text("hoursAgo");
			}
			else if (timeSpan.Minutes >= 1)
			{
				int minutes = timeSpan.Minutes;
				this.m_cooldown.text = Language.text("lastLogin") + minutes.ToString() + Language.text("minutesAgo");
			}
			else
			{
				this.m_cooldown.text = Language.text("lastLogin") + Language.text("lessMinutes");
			}
		}
		else
		{
			this.m_cooldown.text = Language.text("lastLogin") + Language.text("lessMinutes");
		}
		// Reset first, so a reused row without a picture never keeps the previous player's
		// portrait; a picture that arrives after the row was reused for another player is dropped.
		this.m_playerPic.mainTexture = MjFriend.DefaultPortrait;
		if (!string.IsNullOrEmpty(iData.fbid))
		{
			GameServer.LoadFbProfilePic(iData.fbid, (error, pic) => { if (this.m_FbID == iData.fbid) this.OnLoadFbPicture(error, pic); });
		}
		// Friend lists choose buttons by friendship: 0 offers accept and refuse, 1 offers the
		// invite button wired to accept, and 2 offers delete; any other value leaves the previous
		// visibility as it was.
		if (iType == FriendPanelType.Friend)
		{
			if (iData.friendship == 0)
			{
				this.m_deleteButton.SetActive(false);
				this.m_inviteButton.SetActive(false);
				this.m_acceptButton.SetActive(true);
				this.m_refuseButton.SetActive(true);
				this.m_cancelButton.SetActive(false);
			}
			else if (iData.friendship == 1)
			{
				this.m_deleteButton.SetActive(false);
				this.m_inviteButton.SetActive(true);
				this.m_acceptButton.SetActive(false);
				this.m_refuseButton.SetActive(false);
				this.m_cancelButton.SetActive(false);
				// The invite button's first onClick target is renamed per row, so the same button
				// sends confirm here and add for Search rows.
				this.m_inviteButton.GetComponent<UIButton>().onClick[0].methodName = "OnAcceptButtonClick";
			}
			else if (iData.friendship == 2)
			{
				this.m_deleteButton.SetActive(true);
				this.m_inviteButton.SetActive(false);
				this.m_acceptButton.SetActive(false);
				this.m_refuseButton.SetActive(false);
				this.m_cancelButton.SetActive(false);
			}
		}
		else if (iType == FriendPanelType.Search)
		{
			this.m_deleteButton.SetActive(false);
			this.m_inviteButton.SetActive(true);
			this.m_acceptButton.SetActive(false);
			this.m_refuseButton.SetActive(false);
			this.m_cancelButton.SetActive(false);
			this.m_inviteButton.GetComponent<UIButton>().onClick[0].methodName = "OnInviteButtonClick";
		}
		else if (iType == FriendPanelType.Invite)
		{
			this.m_deleteButton.SetActive(false);
			this.m_inviteButton.SetActive(false);
			this.m_acceptButton.SetActive(false);
			this.m_refuseButton.SetActive(false);
			this.m_cancelButton.SetActive(true);
		}
		else if (iType == FriendPanelType.Battle)
		{
			this.m_deleteButton.SetActive(false);
			this.m_inviteButton.SetActive(false);
			this.m_acceptButton.SetActive(false);
			this.m_refuseButton.SetActive(false);
			this.m_cancelButton.SetActive(false);
		}
	}

	public void disable()
	{
		base.gameObject.SetActive(false);
	}

	public void OnMailButtonClick()
	{
		// Sets SendMail.sendID to this row's player before opening the panel object that
		// ExistFriendPanel registered in Awake.
		SendMail.sendID = this.m_playerID;
		OpenPanelButton.Open(ExistFriendPanel.SendMail);
	}

	public void OnDelButtonClick()
	{
		ConfirmationWindow.Create(Language.text("askDeleteFriend"), this.OnDeleteCheck);
	}

	public void OnDeleteCheck(bool confirm)
	{
		if (confirm)
		{
			Loading.Show();
			GameServer.friendQuery(FriendAction.delete, this.m_playerID.ToString(), this.OnModifyFinish);
		}
	}

	public void OnInviteButtonClick()
	{
		Loading.Show();
		GameServer.friendQuery(FriendAction.add, this.m_playerID.ToString(), this.OnModifyFinish);
	}

	public void OnAcceptButtonClick()
	{
		Loading.Show();
		GameServer.friendQuery(FriendAction.confirm, this.m_playerID.ToString(), this.OnModifyFinish);
	}

	/// <summary>
	/// Refusing a request uses the same confirmation and delete query as removing a friend.
	/// </summary>
	public void OnRefuseButtonClick()
	{
		ConfirmationWindow.Create(Language.text("askDeleteFriend"), this.OnDeleteCheck);
	}

	public void OnCancelButtonClick()
	{
		Loading.Show();
		GameServer.friendQuery(FriendAction.cxlAdd, this.m_playerID.ToString(), this.OnModifyFinish);
	}

	public void OnPetIconClick()
	{
		// Builds "<pet name> (LvN)" followed by the pet description, using the localization keys
		// m_PetType and m_PetType + "des".
		string text = Language.text(this.m_PetType) + " (Lv" + this.m_PetLevel.ToString() + ")\n" + Language.text(this.m_PetType + "des");
		UITooltip.Show(text);
	}

	private void OnModifyFinish(string error, string message)
	{
		Loading.Hide();
		// The error is not inspected; the manager panel reloads whether the query succeeded or
		// failed.
		this.m_ManagerPanel.SendMessage("OnDataModify");
	}

	private void OnLoadFbPicture(string error, Texture2D pic)
	{
		// A failed load falls back to the default portrait.
		if (error == null)
		{
			this.m_playerPic.mainTexture = pic;
		}
		else
		{
			this.m_playerPic.mainTexture = MjFriend.DefaultPortrait;
		}
	}
}
