/*
 * Drives the lobby HUD. Init shows it, refreshes the coin, gem, level and experience displays,
 * saves, asks the server for missions and the leaderboard, and schedules a reminder notification.
 * Server replies come back through callbacks. A mail reply opens the mail panel when any message
 * is unread; after check-in with no unread mail, an unfinished single-match room is resumed
 * straight into a game. Offerwall rewards credit gems directly, and closing the offerwall starts a
 * timed mail poll. Losing focus for over 15 minutes, or a confirmed logout, resets the save and
 * reloads the first scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TextLocalization;
using ZalladexConnection;
using ZallaDexLogin;
using SimpleJSON;

public class SlotHUD : MBehaviour {
	
	/// <summary>
	/// Set in Awake, so other code reaches the HUD that awoke most recently.
	/// </summary>
	public static SlotHUD instance;
	public GameObject mailPanel;

	public SlotGameControl m_SlotGameControl;

	/// <summary>
	/// Counts failed mail polls after the offerwall closes, and is reset to zero in OnTapjoyClosed.
	/// </summary>
	int mailRetry = 0;
	
	// Use this for initialization
	
	void Awake(){
		instance = this;
		OfferwallButton.SetGemCallback(OnOfferwallReward);
	}
	void OnOfferwallReward(int gem){
		// Rewards below one gem are ignored, so nothing is shown or credited.
		if(gem < 1){
			return;
		}
		UI_FloatMessage.OpenUI(Language.text("earn") + " " + gem.ToString("N0") + " "  + Language.text("gem"));
		MjSave.earnCurrency(InGameCurrency.gem,gem);
	}
	
	public void Init(){
		gameObject.SetActive(true);
		
		OfferwallButton.SetTapjoyCallback(OnTapjoyClosed);
		OfferwallButton.PreloadTapjoy();
		
		updateHUD();
		
		MjSave.instance.FetchItem();
		
		MjSave.save();
		
		GameServer.missionQuery(0,OnMissionLoaded);

        GameServer.retreiveLeaderboard("playerLvl", OnLeaderBoardLoaded);

		UpdateLocalNotifications();
	}

    private void OnLeaderBoardLoaded(string error, string message) {

    }
	
	
	/// <summary>
	/// Rolls three pooled dice, checks every frame until all have settled, and sends their face
	/// total to the server; the 0.4 second wait keeps the dice visible before they go back to the
	/// pool.
	/// </summary>
	IEnumerator checkinSequence(){
		
		UI_FloatMessage.OpenUI(Language.text("checkinReward"));
		DiceRoll dice1 = ObjectPool.instance.GetObj<DiceRoll>("dice");
		DiceRoll dice2 = ObjectPool.instance.GetObj<DiceRoll>("dice");
		DiceRoll dice3 = ObjectPool.instance.GetObj<DiceRoll>("dice");
		
		dice1.roll(new Vector3(0f,10f,-4f));
		dice2.roll(new Vector3(-2f,10f,-7f));
		dice3.roll(new Vector3(2f,10f,-7f));
		
		while(!dice1.isDone || !dice2.isDone || !dice3.isDone){
			yield return null;
		}
		
		int sum = dice1.face + dice2.face + dice3.face;
		
		GameServer.checkInMJ(sum,OnFinishCollect);
		
		yield return new WaitForSeconds(0.4f);
		
		dice1.Release();
		dice2.Release();
		dice3.Release();
		
	}
	
	void OnFinishCollect(string error, string message){
		// The reward is shown and credited only on success, but the mail check and the game speed
		// setting run either way.
		if(error == null){
			UI_FloatMessage.OpenUI(Language.text("getCoin") + StringFunction.MjCoinString(GameServer.playerInfo.checkinRewardO));
			MjSave.earnCurrency(InGameCurrency.coin,GameServer.playerInfo.checkinRewardO);
		}
		// has mail ?
		GameServer.getMail(OnMailReceived);
		
		MjSave.SetGameSpeed(SystemSettings.SettingData.instance.sensitivity);
	}
	
	public void FinishCheckin(){
		// has mail ?
		GameServer.getMail(OnMailReceived);
		
		MjSave.SetGameSpeed(SystemSettings.SettingData.instance.sensitivity);
	}
	
	
	public void updateHUD(){
		m_SlotGameControl.m_LobbyPlayer.m_Coin.SetNumber(MjSave.instance.coin);
		m_SlotGameControl.m_LobbyPlayer.m_Stone.SetNumber(MjSave.instance.gem);
		m_SlotGameControl.m_LobbyPlayer.SetLevel((string)GameServer.playerStats["playerLvl"]);

		m_SlotGameControl.m_AccInfo.m_PlayerLevel.SetNumber(GameServer.playerStats["playerLvl"].AsInt);
		// Integer math yields a whole percent before scaling to 0..1: xp 150, xplow 100, xphi 300
		// gives 50*100/200 = 25, so the bar reads 0.25 and the label below shows 50/200.
		m_SlotGameControl.m_AccInfo.m_ExpBar.value = (GameServer.playerStats["xp"].AsInt-GameServer.playerStats["xplow"].AsInt) * 100 / (GameServer.playerStats["xphi"].AsInt-GameServer.playerStats["xplow"].AsInt) * 0.01f;
		m_SlotGameControl.m_AccInfo.m_ExpValue.text = (GameServer.playerStats["xp"].AsInt-GameServer.playerStats["xplow"].AsInt).ToString()+"/"+(GameServer.playerStats["xphi"].AsInt-GameServer.playerStats["xplow"].AsInt).ToString();
	}
	
	public void ReturnToMenu(){
		updateHUD();
		gameObject.SetActive(true);
		GameServer.getMail(OnMailRechecked);
		GameServer.missionQuery(0,OnMissionLoaded);
	}
	
	/// <summary>
	/// Unlike OnMailReceived, this only opens the panel and never goes on to the room check.
	/// </summary>
	void OnMailRechecked(string error, string message){
		for(int i = 0; i < GameServer.Mail.Length; ++i){
			if(!GameServer.Mail[i].isRead){
				OpenPanelButton.Open(mailPanel);
				return;
			}
		}
	}
	
	void OnMailReceived(string error, string message){
		for(int i = 0; i < GameServer.Mail.Length ; ++i){
			if(!GameServer.Mail[i].isRead){
				OpenPanelButton.Open(mailPanel);
				return;
			}
		}
		
		// Reached only when no mail is unread, so an unfinished room resumes only after the mail
		// is dealt with.
		MultiplayerNetwork.instance.CheckForUnfinishedRoom(OnRoomCheck);
	}
	
	void OnRoomCheck(JSONClass response){
		if(response["action"].AsInt == (int)CellRoomState.SingleMatch){
			
			MjGameControl.GameMode = GameMode.SingleMatch;
			
			MainHall.godMode = 0;
			// Raises the stage while the coins cover 50 times the point value of the next stage,
			// stopping at 38.
			int extraStage = 0;
			while(extraStage < 38 &&MjSave.instance.coin >= MjConfig.PointValue(extraStage+1) * 50){
				++extraStage;
			}
			MainHall.extraStage = extraStage;
			MainHall.eStageDiff = 19;
			MainHall.xUp = string.Empty;
			MainHall.cUp = string.Empty;
			OpenPanelButton.Open(null);
			
			MjHUD.instance.SetActive(false);
			MjGameControl.instance.StartGame();
		}
	}
	
	void OnMissionLoaded(string error, string message){
	}
	
	void OnTapjoyClosed(){
		mailRetry = 0;
		OfferwallButton.PreloadTapjoy();
		// Invoke calls by method name, so renaming mailrefresh silently breaks the poll.
		Invoke("mailrefresh",6f);
	}
	
	void mailrefresh(){
		GameServer.getMail(OnMailRefreshed);
	}
	
	
	void OnMailRefreshed(string error, string message){
		// A failed fetch ends the poll with no retry.
		if(error != null){
			return;
		}
		if(GameServer.Mail.Length > 0){
			for(int i = 0 ; i < GameServer.Mail.Length ; ++i){
				if(!GameServer.Mail[i].isRead){
					UI_FloatMessage.OpenUI(Language.text("tapjoyReward"));
					return;
				}
			}
		}
		
		// After the first poll at 6 seconds, each miss retries after 8 seconds until mailRetry
		// passes 10, so at most 11 fetches run.
		++mailRetry;
		if(mailRetry <= 10){
			Invoke("mailrefresh",8f);
		}
	}
	
	public void UpdateLocalNotifications(){
		// If cancelling throws, the stored notification keys are deleted so the next run starts
		// without them.
		try{
			SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
		}catch{
			
			if(PlayerPrefs.HasKey("AndroidNotificationManagerKey")){
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey");
			}
			if(PlayerPrefs.HasKey("AndroidNotificationManagerKey_ID")){
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey_ID");
			}
			
		}
		try{
			// Seconds left in a six-hour window measured from the first build's cooldown time; a
			// cooldown 2 hours ago gives 21600 - 7200 = 14400. Over six hours is capped, an
			// expired window falls back to 30 minutes, and any exception skips scheduling.
			double remaining = 6 * 60 * 60 - (GameServer.ServerTime - GameServer.BuildList[0].cooldown).TotalSeconds;

			if(remaining > 21600f){
				remaining = 21600f;
			}
			else if(remaining <= 0){
				remaining = 30 * 60;
			}
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(Language.text("gameName"), Language.text("comeBack"), (int)remaining);
		}catch{
			
		}
	}
	
	DateTime suspendTime;
	bool restartInit = false;
	
	/// <summary>
	/// Unity passes true when focus is gained, so after the flip true means focus was lost;
	/// restartInit stops the first focus gain from comparing against an unset time.
	/// </summary>
	void OnApplicationFocus(bool pauseStatus){
		pauseStatus = !pauseStatus;
		if(pauseStatus){
			restartInit = true;
			suspendTime = DateTime.Now;
		}
		else{
			if(!restartInit){
				return;
			}
			double delta = (DateTime.Now - suspendTime).TotalMinutes;
			if(delta > 15){
				Restart();
			}
		}
	}
	
	
	public void Logout(){
		// A linked account ID longer than one character picks the first confirmation text,
		// otherwise the second; both lead to OnConfirmLogout.
		if(GameServer.playerInfo.googleID.Length > 1 || GameServer.playerInfo.fbID.Length > 1){
			ConfirmationWindow.Create(Language.text("confirmLogout"), OnConfirmLogout);
			return;
		}
		
		ConfirmationWindow.Create(Language.text("confirmLogout2"), OnConfirmLogout);
	}
	
	void OnConfirmLogout(bool confirm){
		if(confirm){
			// Deleting the log key before Restart means it is gone when scene 0 reloads.
			if(PlayerPrefs.HasKey("log")){
				PlayerPrefs.DeleteKey("log");
			}
			Restart();
		}
	}
	
	void Restart(){
		MjSave.Reset();
		Application.LoadLevel(0);
	}
}
