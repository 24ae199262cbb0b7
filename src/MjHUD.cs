/*
 * Runs the lobby HUD: player name, level, title, currency labels and profile picture, plus the
 * flow that follows Init. Init fills the HUD, then either opens the check-in panel or fetches
 * mail. Once mail arrives, an unread message opens the mail panel. Otherwise the server is asked
 * about an unfinished room, and if one exists a match resumes. The class also schedules a comeback
 * notification, polls mail after the offerwall closes, restarts after a long absence and handles
 * logout.
 */
using UnityEngine;
using ZallaDexLogin;
using DarkTonic.MasterAudio;

public class MjHUD : MBehaviour
{
	public static MjHUD instance;
    public UITexture profilePic;
    public UILabel m_PlayerName;
	public UILabel m_LevelValue;
	public UISprite m_TitleBack;
	public UISprite m_TitleWord;
	public UILabel m_CoinValue;
	public UILabel m_StoneValue;
	public UILabel m_StoneValue2;
	public UILabel creditLabel;
	public GameObject background;
	public GameObject menu;
	public GameObject mailPanel;
	public P5UI_125 titleChanger;
	public GameObject[] LobbyContents;
	public GameObject checkinPanel;

	int mailRetry;

	void OnEnable()
	{
		background.SetActive (true);
	}

	void OnDisable()
	{
		background.SetActive (false);
	}

	void Awake()
	{
		instance=this;
		MjSave.SetGameSpeed (SystemSettings.SettingData.instance.sensitivity);
		OfferwallButton.SetGemCallback (OnOfferwallReward);
	}

	void OnOfferwallReward (int gem)
	{
		// Rewards below 1 gem are ignored, with no notice and no credit.
		if (gem < 1)
			return;

		TextEffect.Notice(TextLocalization.Language.text("earn")+' '+gem.ToString("N0")+' '+TextLocalization.Language.text("gem"));
		MjSave.earnCurrency (InGameCurrency.gem,gem);
	}

	public void Init ()
	{
		gameObject.SetActive(true);
		m_PlayerName.text = MjSave.instance.playerName;
		m_LevelValue.text = MjSave.instance.level.ToString();

		if (MjSave.instance.playerTitle != null)
			titleChanger.ChangeTitle(MjSave.instance.playerTitle);

		OfferwallButton.SetTapjoyCallback(OnTapjoyClosed);
		OfferwallButton.PreloadTapjoy();

		AndroidQuitDialog.SetActive(true);
        updateHUD();

        Texture2D pic = GameServer.ProfilePic;
        if (pic != null)
            profilePic.mainTexture = pic;

		MjSave.instance.FetchItem();
		MjSave.save();

		// Check-in and mail are exclusive here. After check-in, FinishCheckin or OnFinishCollect
		// fetch the mail instead.
		if (GameServer.playerInfo.canCheckin)
		{
			CheckinTab.firstOpen=true;
			OpenPanelButton.Open(checkinPanel);
		}
		else
			GameServer.getMail (OnMailReceived);
        GameServer.missionQuery(0, OnMissionLoaded);
		GameServer.retreiveLeaderboard("playerLvl", OnLeaderBoardLoaded);
		UpdateLocalNotifications ();
	}

	void OnLeaderBoardLoaded(string error, string message)
	{
	}


	/// <summary>
	/// Rolls three pooled dice from fixed start points and waits until all have settled. It sends
	/// their face sum to the server and returns the dice to the pool 0.4 seconds later.
	/// </summary>
	System.Collections.IEnumerator checkinSequence()
	{
		Time.timeScale=1;
		menu.SetActive (false);
		TextEffect.Notice (TextLocalization.Language.text ("checkinReward"));
		DiceRoll dice1=ObjectPool.instance.GetObj<DiceRoll>("dice");
		DiceRoll dice2=ObjectPool.instance.GetObj<DiceRoll>("dice");
		DiceRoll dice3=ObjectPool.instance.GetObj<DiceRoll>("dice");
		dice1.roll (new Vector3(0,10,-4));
		dice2.roll (new Vector3(-2,10,-7));
		dice3.roll (new Vector3(2,10,-7));

		while (!dice1.isDone || !dice2.isDone || !dice3.isDone)
			yield return null;

		int sum = dice1.face + dice2.face + dice3.face;

		GameServer.checkInMJ (sum, OnFinishCollect);

        yield return new WaitForSeconds(.4f);

		dice1.Release();
		dice2.Release();
		dice3.Release();
	}

	void OnFinishCollect (string error, string message)
	{
		if (error == null)
		{
			// The reward amount is read from playerInfo, not from the response message.
			TextEffect.Notice(TextLocalization.Language.text("getCoin") + StringFunction.MjCoinString(GameServer.playerInfo.checkinRewardO));
			MjSave.earnCurrency (InGameCurrency.coin,GameServer.playerInfo.checkinRewardO);
		}

		menu.SetActive (true);
		GameServer.getMail (OnMailReceived);
		MjSave.SetGameSpeed (SystemSettings.SettingData.instance.sensitivity);
	}

	public void FinishCheckin()
	{
		menu.SetActive (true);
		GameServer.getMail (OnMailReceived);
		MjSave.SetGameSpeed (SystemSettings.SettingData.instance.sensitivity);
	}

	public void updateHUD()
	{
		m_CoinValue.text = StringFunction.MjCoinString(MjSave.instance.coin);
        creditLabel.text = MjSave.instance.credit.ToString("N0");
		m_StoneValue.text = MjSave.instance.gem.ToString();
		m_StoneValue2.text = MjSave.instance.gem.ToString();
	}

	public void ReturnToMenu()
	{
		MasterAudio.ChangePlaylistByName ("menuTheme", true);
		MjSave.instance.level=GameServer.playerStats["playerLvl"].AsInt;
		m_LevelValue.text = MjSave.instance.level.ToString();
        updateHUD();
		gameObject.SetActive(true);
		// Unlike Init, returning from a game only rechecks mail and does not look for an
		// unfinished room.
		GameServer.getMail (OnMailRechecked);
        GameServer.missionQuery(0, OnMissionLoaded);
	}

	void OnMailRechecked(string error, string message)
	{
		Texture2D pic = GameServer.ProfilePic;
			if (pic != null)
				profilePic.mainTexture = pic;

		for (int i=0; i<GameServer.Mail.Length; i++)
		{
			if (!GameServer.Mail[i].isRead)
			{
				OpenPanelButton.Open(mailPanel);
				return;
			}
		}
	}

	void OnMailReceived(string error, string message)
	{
        Texture2D pic = GameServer.ProfilePic;
        if (pic != null)
            profilePic.mainTexture = pic;

        for (int i=0; i<GameServer.Mail.Length; i++)
		{
			if (!GameServer.Mail[i].isRead)
			{
				OpenPanelButton.Open(mailPanel);
				return;
			}
		}

        // The room check runs only when every mail is read, so unread mail holds back any resume.
        ZalladexConnection.MultiplayerNetwork.instance.CheckForUnfinishedRoom(OnRoomCheck);
	}

	void OnRoomCheck(SimpleJSON.JSONClass response)
	{
		if (response["action"].AsInt == 1) //IT means match not finished before.
		{
            MjGameControl.GameMode = GameMode.SingleMatch;
            MainHall.godMode = 0;
			// Picks the first stage below 38 whose next point value times 50 exceeds coin, and 38
			// if none does. Example: if coin covers stages 1 to 5 but not 6, aimBaseItem is 5.
			int aimBaseItem = 0;
			for (;aimBaseItem < 38; aimBaseItem ++)
				if (MjSave.instance.coin < MjConfig.PointValue (aimBaseItem+1)*50)
					break;
			MainHall.extraStage = aimBaseItem;
			MainHall.eStageDiff = 19;
			MainHall.xUp = string.Empty;
			MainHall.cUp = string.Empty;
			OpenPanelButton.Open(null);
			instance.SetActive(false);
			MjGameControl.instance.StartGame();
		}
	}

    void OnMissionLoaded(string error, string message)
    {
    }

	/// <summary>
	/// After the offerwall closes, mail is polled from 6 seconds later, and any unread mail is
	/// taken as the reward.
	/// </summary>
	void OnTapjoyClosed()
	{
		mailRetry=0;
		OfferwallButton.PreloadTapjoy();
		Invoke("mailrefresh", 6);
	}

	void mailrefresh()
	{
		GameServer.getMail(OnMailRefreshed);
	}

	void OnMailRefreshed(string error, string message)
	{

		if (error != null)
		{
			return;
		}

		if (GameServer.Mail.Length > 0)
		{
			for (int i=0; i<GameServer.Mail.Length; i++)
			{
				if (!GameServer.Mail[i].isRead)
				{
                    TextEffect.Notice(TextLocalization.Language.text("tapjoyReward"));
                    return;
				}
			}
		}

		// Each poll without unread mail retries 8 seconds later. mailRetry runs from 1 to 11, so
		// at most 11 fetches follow one close. An error ends polling.
		mailRetry++;
		if (mailRetry <= 10)
			Invoke("mailrefresh", 8);
	}

	public void UpdateLocalNotifications()
	{
		try 
		{
			SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
		} 
		catch 
		{
			// If cancelling throws, the Android notification keys are removed from PlayerPrefs.
			if (PlayerPrefs.HasKey ("AndroidNotificationManagerKey"))
				PlayerPrefs.DeleteKey ("AndroidNotificationManagerKey");
			if (PlayerPrefs.HasKey ("AndroidNotificationManagerKey_ID"))
				PlayerPrefs.DeleteKey ("AndroidNotificationManagerKey_ID");
		}
		
		try 
		{
			// The notification fires when the bank cycle ends, capped at 21600 seconds. A finished
			// cycle falls back to 1800 seconds. Example: 4000 seconds elapsed gives 17600.
			double duration=21600-(GameServer.ServerTime-GameServer.BuildList[0].cooldown).TotalSeconds;
			
			if (duration > 21600)
				duration=21600;
			else if (duration <= 0)
				duration=30*60;
			
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(TextLocalization.Language.text("gameName"),TextLocalization.Language.text("comeBack"),(int)duration);
		} 
		catch 
		{}
	}

	System.DateTime suspendTime;
	bool restartInit;

	void OnApplicationFocus(bool pauseStatus)
	{
		// The flag is flipped so true means focus lost, which records the time. Regaining focus
		// more than 15 minutes later restarts. restartInit stops a focus gain before any loss from
		// comparing against an unset time.
		pauseStatus=!pauseStatus;
		if (pauseStatus)
		{
			restartInit=true;
			suspendTime=System.DateTime.Now;
		}
		else if (restartInit)
		{
			double minutes=(System.DateTime.Now-suspendTime).TotalMinutes;
			if (minutes > 15)
				Restart();
		}
		
	}

    public void Logout()
    {
		// Players whose googleID or fbID is longer than one character get a different confirmation
		// text.
		if (GameServer.playerInfo.googleID.Length>1 || GameServer.playerInfo.fbID.Length>1)
       		ConfirmationWindow.Create(TextLocalization.Language.text("confirmLogout"), OnConfirmLogout);
		else
			ConfirmationWindow.Create(TextLocalization.Language.text("confirmLogout2"), OnConfirmLogout);
    }

    void OnConfirmLogout(bool confirm)
    {
        if (confirm)
		{
			if (PlayerPrefs.HasKey("log"))	
				PlayerPrefs.DeleteKey("log");
			Restart();
		}
    }

    /// <summary>
    /// Clears saved state and reloads scene 1.
    /// </summary>
    void Restart()
    {
		MjSave.Reset();
		Application.LoadLevel(1);
    }

	/// <summary>
	/// Needs instance to be set by Awake first.
	/// </summary>
	public static void inLobby(bool enable)
	{
		for (int i=0; i<instance.LobbyContents.Length; i++)
			instance.LobbyContents[i].SetActive(enable);
	}
}
