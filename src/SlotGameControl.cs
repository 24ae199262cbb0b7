/*
 * Runs the whole client flow of a slot game from one scene object: startup, login, lobby, menus,
 * shop, mail, friends, leaderboard, entering and leaving slot machines, and logout. Awake wires
 * every UI button and list to a handler here, loads config and the local save, and asks GameServer
 * for a key. OnUpdatePKeyFinish then picks the start or login menu, and a successful login reaches
 * WaitSecLoad, which builds the lobby. Most handlers call GameServer with a callback that redraws
 * the coin, gem and level widgets from GameServer.playerStats, and many also write the same change
 * into MjSave. One float menu at a time is tracked in m_NowMenu, and the last opened mail's
 * attachment is held in reward until it is collected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;
using ZalladexIAP;
using ZallaDexLogin;
using TelroTro;
using ZalladexConnection;

/// <summary>
/// Scene controller that wires every UI panel, routes clicks to the server and the local save, and
/// switches the view between login, lobby and slot machine.
/// </summary>
public class SlotGameControl : MonoBehaviour
{
	/// <summary>
	/// One slot machine controller per machine, indexed by the machine number the lobby passes to
	/// WaitSecLoadGame; each gets its coin, gem and exp delegates set in InitSlotGame.
	/// </summary>
	public ClassicControl[] m_SlotGameControl;
	/// <summary>
	/// Backdrop shown while a machine is running and hidden again when returning to the lobby or
	/// logging out.
	/// </summary>
	public GameObject m_SlotBG;

	/////Public/////
	public UI_LoginBG m_LoginBG;
	/// <summary>
	/// Menu holding the normal, Facebook and Google login buttons; shown when no "log" key is
	/// stored or when a login fails on device or password.
	/// </summary>
	public UI_LoginMenu m_LoginMenu;
	/// <summary>
	/// Account ID and password form; its submit goes to OnAccountClick, and it also holds the quick
	/// login button.
	/// </summary>
	public UI_NormalLogin m_NormalLogin;

	/// <summary>
	/// Assigned in the inspector but not referenced by any method here; the loading overlay is
	/// driven through the static LoadScreen instead.
	/// </summary>
	public GameObject m_LoadingMask;

	/// <summary>
	/// Single-button menu for players who logged in before; it re-runs a quick login with the saved
	/// player name.
	/// </summary>
	public UI_StartMenu m_StartMenu;
	/// <summary>
	/// Lobby backdrop; it is switched on when the lobby opens and off while a machine runs or after
	/// logout.
	/// </summary>
	public GameObject m_LobbyBG;
	/// <summary>
	/// Top bar with the player's name, avatar, coin, gem and level, plus the buttons that open the
	/// lobby menus.
	/// </summary>
	public UI_LobbyPlayer m_LobbyPlayer;
	/// <summary>
	/// List of slot machines whose items CheckMachineState marks open or locked from the player's
	/// level and unlock records.
	/// </summary>
	public UI_MachineMenu m_MachineMenu;
	public UI_LobbyMenu m_LobbyMenu;
	/// <summary>
	/// Room picker for a chosen machine; OnSlotMachineClick fills its items, one per room of that
	/// machine.
	/// </summary>
	public UI_GameRoom m_GameRoom;
	/// <summary>
	/// Account panel, redrawn by OnAccInfoClick, OnNickChange and the bind callbacks with friend
	/// count, avatar, level, exp and currencies.
	/// </summary>
	public UI_AccInfo m_AccInfo;
	public UI_ShopMenu m_ShopMenu;
	public UI_MissionMenu m_MissionMenu;
	public UI_MailMenu m_MailMenu;
	public UI_SystemMenu m_SystemMenu;
	public UI_FriendMenu m_FriendMenu;
	public UI_LadderMenu m_LadderMenu;
	public UI_RuleMenu m_RuleMenu;
	public UI_InquaryMenu m_InquaryMenu;
	public UI_FloatMenu m_CreditMenu;
	public UI_DailyMenu m_DailyMenu;
	public UI_GameMasterMenu m_GmMenu;
	public TrophyButt m_TrophyButt;
	public DailyButt m_DailyButt;
	public UI_MachineUnlock m_MachineUnlock;
	public UI_SpinUnlock m_SpinUnlock;
	public UI_BetUnlock m_BetUnlock;
	public UI_CheckDelMail m_CheckDelMail;
	/// <summary>
	/// Six coin-purchase confirmation dialogs, one per gem price, chosen by OnBuyCoinClick; every
	/// one of them reports back to OnBuyCoinDoubleCheck.
	/// </summary>
	public UI_CheckBuyCoin m_CheckBuyCoin1;
	public UI_CheckBuyCoin m_CheckBuyCoin100;
	public UI_CheckBuyCoin m_CheckBuyCoin600;
	public UI_CheckBuyCoin m_CheckBuyCoin1000;
	public UI_CheckBuyCoin m_CheckBuyCoin3000;
	public UI_CheckBuyCoin m_CheckBuyCoin7000;
	/// <summary>
	/// Two panels of the same type: m_ShowMCode shows the account ID and password and has the
	/// screenshot button, while m_PrintMCode is only initialised here.
	/// </summary>
	public UI_PrintMCode m_PrintMCode;
	public UI_PrintMCode m_ShowMCode;
	public UI_RoomUnlock m_RoomUnlock;
	public UI_LogoutAcc m_LogoutAcc;
	public UI_ResetPlayerName m_ResetPlayerName;
	/// <summary>
	/// Share dialog for a big win; its callback gets a win level from 0 to 3 and posts it to
	/// Facebook.
	/// </summary>
	public UI_CheckWin m_CheckWin;
	public GetMoney m_GetMoney;
	/// <summary>
	/// Confirmation asked before leaving a running machine; a yes leads to WaitSecExitGame.
	/// </summary>
	public UI_CheckBackLobby m_CheckBackLobby;
	public UI_FloatMessage m_FloatMessage;
	public UI_LevelUP m_LevelUP;
	/// <summary>
	/// Audio controller, always used through its instance; sound 5 is played for accepted clicks
	/// and sound 6 for refused ones, and music 0 plays in the lobby and music 1 in a machine.
	/// </summary>
	public AudioContorl m_AudioContor;

	/////Private/////
	private UI_FloatMenu m_NowMenu;
	/// <summary>
	/// Rows of the ladder tab opened last, parsed in the leaderboard callbacks and read back by
	/// OnLadderItemShow as the list scrolls.
	/// </summary>
	private RankData[] m_LadderData;
	/// <summary>
	/// Machine opened by WaitSecLoadGame, or null in the lobby; WaitSecExitGame closes it and
	/// clears the field.
	/// </summary>
	private ClassicControl m_NowRunningMachine;
	/// <summary>
	/// Attachment of the mail opened last in OnMailTitleClick; OnMailCollect reads it, so a mail
	/// must be opened before its attachment is collected.
	/// </summary>
	private ClientReward reward;
	/// <summary>
	/// JSON payload built by BeforeReportBattle and sent with reportBattle.
	/// </summary>
	private JSONClass result;

	#region Setting Class

	/// <summary>
	/// Passed to GameServer.setGame with the version, and the app key to AdsController.init, both
	/// during InitModules.
	/// </summary>
	static string g_GameID = "YOUR_GAME_ID";
	static string g_AndroidAppKey = "YOUR_APP_KEY";

	/// <summary>
	/// Sent to the server with the game ID and shown on the login background.
	/// </summary>
	static string g_Version = "V1.20B";
	public static int versionCode = 3;
	
	#endregion

	#region Class Init Setting
	/// <summary>
	/// Unity entry point: UI handlers are wired first, so that the server callbacks started in
	/// InitModules find the menus ready; the slot machines are set up after that, and then the
	/// login backdrop and lobby music start.
	/// </summary>
	private void Awake()
	{
		// Binds every button and list before any network request is sent.
		InitUI();
		// Starts config, save and server work; the key request finishes later in
		// OnUpdatePKeyFinish.
		InitModules();
		// Machines are initialised after the UI so their delegates can point at the HUD refresh
		// handlers.
		InitSlotGame();
		m_LoginBG.OpenUI();
		// Music track 0 is the lobby and login theme, the same track WaitSecExitGame and
		// WaitSecOut return to.
		m_AudioContor.instance.PlayMusic (0);
	}

	/// <summary>
	/// Lets each machine report coin, gem and exp changes back to the lobby top bar; the trophy and
	/// daily buttons refresh everything through OnAllModify.
	/// </summary>
	private void InitSlotGame()
	{
		for (int i = 0; i < m_SlotGameControl.Length; i++) 
		{
			m_SlotGameControl [i].Init ();
			// A machine call such as a spend on the server ends in OnCoinModify, which redraws the
			// coin counter and saves locally.
			m_SlotGameControl [i].d_OnCoinModify = OnCoinModify;
			m_SlotGameControl [i].d_OnGemModify = OnGemModify;
			m_SlotGameControl [i].d_OnExpModify = OnExpModify;
		}
		m_TrophyButt.d_OnAllModify = OnAllModify;
		m_DailyButt.d_OnAllModify = OnAllModify;
	}

	/// <summary>
	/// Order matters: the language must be chosen before GameServer.SetLang, and the save must be
	/// loaded before the login callbacks read MjSave.
	/// </summary>
	private void InitModules()
	{
		/////Time/////
		Time.timeScale = 1;
		// Caps rendering at 30 frames per second for the whole game.
		Application.targetFrameRate = 30;
		AndroidQuitDialog.SetActive (true);
		/////Config/////
		SlotConfig.Instance.LoadConfig();
		// Overwrites the stored language from the device language on every start, before it is
		// sent to the server.
		SetDefaultLanguage ();
		/////Data/////
		MjSave.load();
		/////ZallaDex/////
		GameServer.setGame(g_GameID, g_Version);
		// Sends the language just set by SetDefaultLanguage; the loaded texts go to the system
		// menu.
		GameServer.SetLang(SystemSettings.SettingData.instance.language);
		GameServer.getLanguage(m_SystemMenu.OnLanguageLoaded);
		// Asks for a session key; its callback decides which login screen is shown.
		GameServer.updatePKey(this.OnUpdatePKeyFinish);
		m_LoginBG.SetVer(g_Version);
		// Runs once and registers the in-app purchase products before the first frame ends.
		StartCoroutine(StartGameC());
		/////AdS/////
		AdsController.init(g_AndroidAppKey);
	}

	/// <summary>
	/// Maps the device language to a server language code: Japanese gives "jp", any of the three
	/// Chinese variants gives "zh-tw", and any other language falls back to "en".
	/// </summary>
	private void SetDefaultLanguage()
	{
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			SystemSettings.SettingData.instance.language = "jp";
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese
			|| Application.systemLanguage == SystemLanguage.ChineseTraditional
			|| Application.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			SystemSettings.SettingData.instance.language = "zh-tw";
		}
		else
		{
			SystemSettings.SettingData.instance.language = "en";
		}
	}

	/// <summary>
	/// Connects each panel's buttons, list callbacks and confirmation dialogs to the handlers of
	/// this class; it must run before any panel is opened.
	/// </summary>
	private void InitUI()
	{
		/////Login/////
		m_NormalLogin.Init (this.OnAccountClick);
		// Quick login skips the ID and password and goes straight to OnQuickLoginClick.
		UIEventListener.Get(m_NormalLogin.m_QuickButton).onClick = this.OnQuickLoginClick;

		UIEventListener.Get (m_LoginMenu.m_NormalButton).onClick = this.OnNormalLoginClick;
		UIEventListener.Get (m_LoginMenu.m_FbButton).onClick = this.OnFbLoginClick;
		UIEventListener.Get (m_LoginMenu.m_GpButton).onClick = this.OnGpLoginClick;

		UIEventListener.Get (m_StartMenu.m_StartButton).onClick = this.OnStartLoginClick;
		/////Lobby/////
		UIEventListener.Get (m_LobbyPlayer.m_AccInfoButton).onClick = this.OnAccInfoClick;
		// The stone button and both shop buttons all open the same shop through OnShopClick.
		UIEventListener.Get (m_LobbyPlayer.m_StoneButton).onClick = this.OnShopClick;
		UIEventListener.Get(m_LobbyPlayer.m_ShopButton).onClick = this.OnShopClick;
		UIEventListener.Get (m_LobbyPlayer.m_MissionButton).onClick = this.OnMissionClick;
		UIEventListener.Get(m_LobbyPlayer.m_MailButton).onClick = this.OnMailClick;
		UIEventListener.Get (m_LobbyPlayer.m_SettingButton).onClick = this.OnSettingClick;
		UIEventListener.Get (m_LobbyPlayer.m_FriendButton).onClick = this.OnFriendClick;
		UIEventListener.Get (m_LobbyPlayer.m_LobbyButton).onClick = this.OnBackToLobbyClick;

		UIEventListener.Get(m_AccInfo.m_RenameButton).onClick = this.OnRenameClick;
		UIEventListener.Get(m_AccInfo.m_StoneButton).onClick = this.OnShopClick;
		UIEventListener.Get(m_AccInfo.m_GpBindButton).onClick = this.OnGpBindClick;
		UIEventListener.Get(m_AccInfo.m_FbBindButton).onClick = this.OnFbBindClick;
		UIEventListener.Get(m_AccInfo.m_ShowAccButton).onClick = this.OnShowAccClick;
		UIEventListener.Get(m_AccInfo.m_LogoutButton).onClick = this.OnWantLogoutClick;

		UIEventListener.Get(m_LobbyMenu.m_EarnStoneButton).onClick = this.OnEarnStoneClick;
		UIEventListener.Get(m_LobbyMenu.m_ShopButton).onClick = this.OnShopClick;
		UIEventListener.Get(m_LobbyMenu.m_LadderButton).onClick = this.OnLadderClick;

		m_GameRoom.Init ();
		// Each room item reports machine, room level and lock state back to OnGameRoomClick.
		for (int i = 0; i < m_GameRoom.m_Item.Length; i++) 
		{
			m_GameRoom.m_Item[i].Init(this.OnGameRoomClick);
		}
		/////Account Info/////
		m_AccInfo.Init ();
		/////Shop/////
		m_ShopMenu.Init ();
		// Gem packs are bought with real money in OnBuyStoneClick; coin packs are exchanged for
		// gems through the dialogs in OnBuyCoinClick.
		for (int i = 0; i < m_ShopMenu.m_BuyStoneItem.Length; i++) 
		{
			m_ShopMenu.m_BuyStoneItem [i].Init (this.OnBuyStoneClick);
		}
		for (int i = 0; i < m_ShopMenu.m_BuyCoinItem.Length; i++)
		{
			m_ShopMenu.m_BuyCoinItem [i].Init (this.OnBuyCoinClick);
		}

		/////Mission & Trophy/////
		m_MissionMenu.Init ();
		/////Mail/////
		m_MailMenu.Init (this.OnMailDelClick, this.OnMailReceiveClick, this.OnMailWebPageClick);
		// The mail list reuses a few item widgets; onRepositionItem refills a widget whenever it
		// scrolls onto a new mail index.
		m_MailMenu.m_MailLoopScroll.onRepositionItem = this.OnMailTitleItemShow;
		for (int i = 0; i < m_MailMenu.m_MailItem.Length; i++) 
		{
			m_MailMenu.m_MailItem [i].Init (this.OnMailTitleClick);
		}
		/////System/////
		m_SystemMenu.Init ();
		UIEventListener.Get (m_SystemMenu.m_MusicButton).onClick = this.OnMusicSwitchClick;
		UIEventListener.Get (m_SystemMenu.m_SoundButton).onClick = this.OnSoundSwitchClick;
		UIEventListener.Get (m_SystemMenu.m_LangButton).onClick = this.OnLangSwitchClick;
		UIEventListener.Get (m_SystemMenu.m_InquiryButton).onClick = this.OnInquiryClick;
		UIEventListener.Get (m_SystemMenu.m_CreditButton).onClick = this.OnCreditClick;
		UIEventListener.Get (m_SystemMenu.m_HomePageButton).onClick = this.OnHomePageClick;
		UIEventListener.Get (m_SystemMenu.m_FbPageButton).onClick = this.OnFbPageClick;
		UIEventListener.Get (m_SystemMenu.m_GpPageButton).onClick = this.OnGpPageClick;

		/////Friend/////
		m_FriendMenu.Init ();
		m_FriendMenu.m_ExistLoopScroll.onRepositionItem = this.OnFriendExistItemShow;
		m_FriendMenu.m_SearchLoopScroll.onRepositionItem = this.OnFriendSearchItemShow;
		m_FriendMenu.m_RequireLoopScroll.onRepositionItem = this.OnFriendRequireItemShow;
		// Each friend item in the existing list gets two handlers: Init1 for accepting a request
		// and Init for deleting a friend.
		for (int i = 0; i < m_FriendMenu.m_ExistItem.Length; i++) 
		{
			m_FriendMenu.m_ExistItem [i].Init1 (this.OnAgreeFriendClick);
		}
		for (int i = 0; i < m_FriendMenu.m_ExistItem.Length; i++) 
		{
			m_FriendMenu.m_ExistItem [i].Init (this.OnDelExistFriendClick);
		}
		for (int i = 0; i < m_FriendMenu.m_SearchItem.Length; i++) 
		{
			m_FriendMenu.m_SearchItem [i].Init (this.OnRequireFriendClick);
		}
		for (int i = 0; i < m_FriendMenu.m_RequireItem.Length; i++) 
		{
			m_FriendMenu.m_RequireItem [i].Init (this.OnCancelFriendClick);
		}
		// Switching friend tabs calls OnFriendTabOpen, which refreshes the matching list.
		m_FriendMenu.d_OnTabOpen = this.OnFriendTabOpen;
		UIEventListener.Get (m_FriendMenu.m_JumpToSeachButton).onClick = this.OnJumpToSeachFriendClick;
		UIEventListener.Get (m_FriendMenu.m_NormalSeachButton).onClick = this.OnNormalSeachFriendClick;
		UIEventListener.Get (m_FriendMenu.m_ExSeachButton).onClick = this.OnExSeachFriendClick;
		UIEventListener.Get (m_FriendMenu.m_FbInviteButton).onClick = this.OnFbInviteClick;
		UIEventListener.Get (m_FriendMenu.m_FbShareButton).onClick = this.OnFbShareClick;

		/////Ladder/////
		m_LadderMenu.Init ();
		m_LadderMenu.m_LoopScroll.onRepositionItem = this.OnLadderItemShow;
		// Switching ladder tabs requests the matching leaderboard from the server.
		m_LadderMenu.d_OnTabOpen = this.OnLadderTabOpen;

		/////Float/////
		m_ResetPlayerName.Init (this.OnChangeNameDoubleCheck);
		m_ShowMCode.Init ();
		UIEventListener.Get(m_ShowMCode.m_PrintButton).onClick = this.OnPrintClick;

		m_MachineUnlock.Init (this.OnMachineUnlockDoubleCheck);
		m_SpinUnlock.Init ();
		m_BetUnlock.Init ();
		m_CheckDelMail.Init();
		// All six coin dialogs share one confirm handler, which tells them apart only by the cost,
		// count and key they pass.
		m_CheckBuyCoin1.Init (this.OnBuyCoinDoubleCheck);
		m_CheckBuyCoin100.Init (this.OnBuyCoinDoubleCheck);
		m_CheckBuyCoin600.Init (this.OnBuyCoinDoubleCheck);
		m_CheckBuyCoin1000.Init (this.OnBuyCoinDoubleCheck);
		m_CheckBuyCoin3000.Init (this.OnBuyCoinDoubleCheck);
		m_CheckBuyCoin7000.Init (this.OnBuyCoinDoubleCheck);
		m_PrintMCode.Init ();
		m_RoomUnlock.Init (this.OnRoomUnlockDoubleCheck);
		m_LogoutAcc.Init ();
		UIEventListener.Get (m_LogoutAcc.m_CheckButton).onClick = this.OnCheckLogoutClick;
		m_CheckWin.Init (this.OnCheckWinClick);
		m_GetMoney.Init ();
		m_CheckBackLobby.Init (this.OnBackLobbyDoubleCheck);
		m_RuleMenu.Init ();
		m_InquaryMenu.Init (this.OnSendInquiryMessage);
		m_CreditMenu.Init ();
		m_DailyMenu.Init ();
		m_FloatMessage.Init ();

		// Test panel: its buttons change coin or exp on the server, and several only write a log
		// line.
		m_GmMenu.Init();
		UIEventListener.Get(m_GmMenu.m_AddGem1Button).onClick = this.OnAddGem1Click;
		UIEventListener.Get(m_GmMenu.m_AddGem1000Button).onClick = this.OnAddGem1000Click;
		UIEventListener.Get(m_GmMenu.m_GemClearButton).onClick = this.OnGemClearClick;
		UIEventListener.Get(m_GmMenu.m_AddLevel1Button).onClick = this.OnAddLevel1Click;
		UIEventListener.Get(m_GmMenu.m_SetLevel1Button).onClick = this.OnSetLevel1Click;
		UIEventListener.Get(m_GmMenu.m_CoinClearButton).onClick = this.OnCoinClearClick;
		UIEventListener.Get(m_GmMenu.m_MissionClearButton).onClick = this.OnMissionClearClick;
		UIEventListener.Get(m_GmMenu.m_UnlockClearButton).onClick = this.OnUnlockClearClick;

	}

	/// <summary>
	/// Confirmed return from a machine: shows the long loader and switches the view after one
	/// second in WaitSecExitGame.
	/// </summary>
	private void OnBackLobbyDoubleCheck()
	{
		m_AudioContor.instance.PlaySound(5);
		LoadScreen.Show (1);
		StartCoroutine (this.WaitSecExitGame (1));
	}





	#endregion

	#region Function
	/// <summary>
	/// Returns true as soon as any mail in GameServer.Mail is unread; an empty list gives false,
	/// and the result drives the mail badge.
	/// </summary>
	private bool IsMailNoRead()
	{
		for (int i = 0; i < GameServer.Mail.Length; i++) 
		{
			if (!GameServer.Mail [i].isRead) 
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Sets each machine item to Open when the player's level reaches the level at which the
	/// machine's room 0 opens, or when it was unlocked with gems, and to Lock otherwise. For
	/// example, with a release level of 10, a level 8 player sees it locked unless MjSave records
	/// the unlock.
	/// </summary>
	private void CheckMachineState()
	{
		for (int i = 0; i < m_MachineMenu.m_Item.Length; i++) 
		{
			int openLv = SlotConfig.Instance.GetReleaseLevel (i, 0);
			if (GameServer.playerStats ["playerLvl"].AsInt >= openLv 
				|| MjSave.instance.IsMachineUnlock(i)) 
			{
				// Open and locked items share one click handler, which branches on the state it is
				// given.
				m_MachineMenu.m_Item [i].SetItem (i, openLv, MachineState.Open, this.OnSlotMachineClick);
			} 
			else 
			{
				m_MachineMenu.m_Item [i].SetItem (i, openLv, MachineState.Lock, this.OnSlotMachineClick);
			}
		}
	}

	/// <summary>
	/// Ticks one daily item per day in the current check-in streak: with checkinRow 3, items 0, 1
	/// and 2 are checked and the rest are cleared.
	/// </summary>
	private void UpdateDailyMenu()
	{
		for (int i = 0; i < m_DailyMenu.m_Item.Length; i++) 
		{
			m_DailyMenu.m_Item [i].SetCheck (i < GameServer.playerInfo.checkinRow);
		}
	}

	#region Sync
	/// <summary>
	/// Ignores error and message and always redraws from the server's cached stats, then saves
	/// locally.
	/// </summary>
	private void OnCoinModify(string error, string message)
	{
		m_LobbyPlayer.m_Coin.SetNumber(GameServer.playerStats ["coin"].AsLong);
		MjSave.save ();
	}

	private void OnGemModify(string error, string message)
	{
		m_LobbyPlayer.m_Stone.SetNumber(GameServer.playerStats ["gem"].AsLong);
		MjSave.save ();
	}

	/// <summary>
	/// Redraws the level and the exp bar, then re-checks machine unlocks, because a level up can
	/// open new machines.
	/// </summary>
	private void OnExpModify(string error, string message)
	{
		m_LobbyPlayer.SetLevel ((string)GameServer.playerStats ["playerLvl"]);
		m_AccInfo.m_PlayerLevel.SetNumber (GameServer.playerStats ["playerLvl"].AsInt);
		// Integer math gives a whole percent before scaling to 0..1: with xp 150, xplow 100 and
		// xphi 300, 50*100/200 is 25, so the bar reads 0.25 and the label reads "50/200".
		m_AccInfo.m_ExpBar.value = (GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt) 
			* 100 / (GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt) * 0.01f;
		m_AccInfo.m_ExpValue.text = (GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt).ToString () + "/" + 
			(GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt).ToString ();
		CheckMachineState ();
		MjSave.save ();
	}

	/// <summary>
	/// Combined refresh used after exchanges and trophy or daily rewards: redraws exp, level,
	/// machine locks, gems and coins, then saves.
	/// </summary>
	private void OnAllModify(string error, string message)
	{
		/////Exp/////
		m_LobbyPlayer.SetLevel ((string)GameServer.playerStats ["playerLvl"]);
		m_AccInfo.m_PlayerLevel.SetNumber (GameServer.playerStats ["playerLvl"].AsInt);
		m_AccInfo.m_ExpBar.value = (GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt) 
			* 100 / (GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt) * 0.01f;
		m_AccInfo.m_ExpValue.text = (GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt).ToString() + "/" 
			+ (GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt).ToString();
		CheckMachineState ();
		/////Coin and Gem/////
		m_LobbyPlayer.m_Stone.SetNumber(GameServer.playerStats ["gem"].AsLong);
		m_LobbyPlayer.m_Coin.SetNumber(GameServer.playerStats ["coin"].AsLong);
		MjSave.save ();
	}
	#endregion

	#region Open Menu
	/// <summary>
	/// Tab 0 lists friends, tab 1 is search, tab 2 lists pending requests and tab 3 shows the
	/// player's own card; a tab with an empty or null list shows its placeholder page instead of
	/// the scroll list.
	/// </summary>
	private void OnFriendTabOpen(int i_tab)
	{
		m_AudioContor.instance.PlaySound(5);
		if (i_tab == 0)
		{
			LoadScreen.Show (0);
			if (GameServer.FriendList != null && GameServer.FriendList.Length > 0) 
			{
				m_FriendMenu.m_ExistFriendPage.SetActive(true);
				m_FriendMenu.m_NoFriendPage.SetActive(false);
				m_FriendMenu.m_ExistLoopScroll.ResetItem();
			} 
			else 
			{
				m_FriendMenu.m_ExistFriendPage.SetActive(false);
				m_FriendMenu.m_NoFriendPage.SetActive(true);
			}
			LoadScreen.instance.Hide (0);
		} 
		else if (i_tab == 1)
		{
			m_FriendMenu.m_SearchLoopScroll.ResetItem();
			// Clears the results of the previous search by closing the first seven search widgets.
			for (int i = 0; i < 7; i++) 
			{
				m_FriendMenu.m_SearchItem [i].CloseUI ();
			}
		}
		else if (i_tab == 2)
		{
			LoadScreen.Show (0);
			if (GameServer.InviteList != null && GameServer.InviteList.Length > 0) 
			{
				m_FriendMenu.m_RequireFriendPage.SetActive(true);
				m_FriendMenu.m_NoRequirePage.SetActive(false);
				m_FriendMenu.m_RequireLoopScroll.ResetItem();
			} 
			else 
			{
				m_FriendMenu.m_RequireFriendPage.SetActive(false);
				m_FriendMenu.m_NoRequirePage.SetActive(true);
			}
			LoadScreen.instance.Hide (0);
		}
		else if(i_tab == 3)
		{
			// The profile picture is used only for a Facebook-linked account; otherwise the card
			// gets a null picture.
			if (GameServer.ProfilePic != null && MjSave.instance.fbID != string.Empty) 
			{
				m_FriendMenu.SetPlayerAll (GameServer.playerInfo.nick, GameServer.ProfilePic
					, GameServer.playerStats ["playerLvl"].AsInt, GameServer.playerStats ["coin"].AsLong
					, GameServer.playerStats ["topPoint"].AsLong
				);
			} 
			else 
			{
				m_FriendMenu.SetPlayerAll (GameServer.playerInfo.nick, null
					, GameServer.playerStats ["playerLvl"].AsInt, GameServer.playerStats ["coin"].AsLong
					, GameServer.playerStats ["topPoint"].AsLong
				);
			}
		}
	}

	/// <summary>
	/// Shows the loader and asks for one board: tab 0 is "topPoint" and tab 1 is "coin"; the
	/// matching callback hides the loader.
	/// </summary>
	private void OnLadderTabOpen(int i_tab)
	{
		m_AudioContor.instance.PlaySound(5);
		LoadScreen.Show (0);
		if (i_tab == 0)
		{
			GameServer.retreiveLeaderboard("topPoint", OnRefreshHighestLeaderboard);
		}
		else if (i_tab == 1)
		{
			GameServer.retreiveLeaderboard("coin", OnRefreshTotalLeaderboard);
		}
	}

	/// <summary>
	/// Empty or null text only plays the refusal sound. Otherwise the player's line and a localized
	/// auto-reply in red colour markup are written into the inquiry window.
	/// </summary>
	private void OnSendInquiryMessage(string i_text)
	{
		if (i_text == string.Empty || i_text == null)
		{
			m_AudioContor.instance.PlaySound(6);
		}
		else
		{
			m_AudioContor.instance.PlaySound(5);
			m_InquaryMenu.WriteMessage(GameServer.playerInfo.nick + ": " + i_text);
			m_InquaryMenu.WriteMessage("[FF0000]" + TextLocalization.Language.text("bugreportAutoReply") + "[-]");
		}
	}

	private void OnMailDelClick(int i_key)
	{
		// Mail keys of zero or less are refused without a server call.
		if (i_key > 0)
		{
			m_AudioContor.instance.PlaySound(5);
			GameServer.updateMail (i_key, MailAction.Delete, OnMailDelete);
		}
		else
		{
			m_AudioContor.instance.PlaySound(6);
		}
	}

	/// <summary>
	/// Collecting waits on the loader until OnMailCollect, which relies on the reward stored when
	/// this mail was opened.
	/// </summary>
	private void OnMailReceiveClick(int i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		LoadScreen.Show (0);
		GameServer.updateMail (i_key, MailAction.CollectAttachment, OnMailCollect);
	}

	private void OnMailWebPageClick(string i_url)
	{
		m_AudioContor.instance.PlaySound(5);
		UI_FloatMessage.OpenUI("Go to web page , url = " + i_url);
	}
	#endregion

	#region Login
	/// <summary>
	/// Facebook binding result. The loader is hidden first so that it also closes on error; on
	/// success the bind button is hidden and the account panel and top bar are redrawn.
	/// </summary>
	private void OnfbBound(string error, string message)
	{
		LoadScreen.instance.Hide (0);

		if (error != null)
		{
			return;
		}

		m_AccInfo.m_FbBindButton.SetActive (false);
		UI_FloatMessage.OpenUI (TextLocalization.Language.text("fbbindok"));
		Texture texture = null;
		if (GameServer.ProfilePic != null && MjSave.instance.fbID != string.Empty) 
		{
			texture = GameServer.ProfilePic;
		}

		m_AccInfo.OpenUI (
			GameServer.FriendList.Length, 
			texture,
			GameServer.playerInfo.nick,
			GameServer.playerStats ["playerLvl"].AsInt, 
			GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt,
			GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt,
			GameServer.playerStats ["coin"],
			GameServer.playerStats ["gem"]
		);
		m_LobbyPlayer.m_HeadTexture.mainTexture = texture;
		m_LobbyPlayer.m_PlayerName.text = GameServer.playerInfo.nick;
		m_LobbyPlayer.m_Coin.SetNumber (GameServer.playerStats ["coin"].AsLong);
		m_LobbyPlayer.m_Stone.SetNumber (GameServer.playerStats ["gem"].AsLong);
		m_LobbyPlayer.SetLevel ((string)GameServer.playerStats ["playerLvl"]);
	}

	/// <summary>
	/// Google binding result, handled like the Facebook one but without a success message.
	/// </summary>
	private void OnGBound(string error, string message)
	{
		LoadScreen.instance.Hide (0);

		if (error != null)
		{
			return;
		}

		m_AccInfo.m_GpBindButton.SetActive (false);

		Texture texture = null;
		if (GameServer.ProfilePic != null && MjSave.instance.fbID != string.Empty) 
		{
			texture = GameServer.ProfilePic;
		}
		m_AccInfo.OpenUI (
			GameServer.FriendList.Length, 
			texture,
			GameServer.playerInfo.nick,
			GameServer.playerStats ["playerLvl"].AsInt, 
			GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt,
			GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt,
			GameServer.playerStats ["coin"],
			GameServer.playerStats ["gem"]
		);
		m_LobbyPlayer.m_HeadTexture.mainTexture = texture;
		m_LobbyPlayer.m_PlayerName.text = GameServer.playerInfo.nick;
		m_LobbyPlayer.m_Coin.SetNumber (GameServer.playerStats ["coin"].AsLong);
		m_LobbyPlayer.m_Stone.SetNumber (GameServer.playerStats ["gem"].AsLong);
		m_LobbyPlayer.SetLevel ((string)GameServer.playerStats ["playerLvl"]);
	}

	#endregion

	#region Buy Things
	/// <summary>
	/// Checks the local gem count, then pays locally, spends the same amount on the server and
	/// records the unlock, so both balances drop together; not enough gems only closes the dialog
	/// with a failure message.
	/// </summary>
	private void OnMachineUnlockDoubleCheck(int i_Machine, int i_Stone)
	{
		if(MjSave.instance.gem < i_Stone)
		{
			m_AudioContor.instance.PlaySound(6);
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("unlockfail"));
			m_MachineUnlock.CloseUI();
		}
		else
		{
			m_AudioContor.instance.PlaySound(5);
			m_MachineUnlock.CloseUI();
			MjSave.pay(new ItemCost(InGameCurrency.gem, i_Stone));
			GameServer.statsQuery (new StatsQuery (StatsAction.spend, "gem", i_Stone), OnGemModify);
			MjSave.instance.UnlockMachine(i_Machine);
			CheckMachineState();
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("unlockok"));
		}
	}
	/// <summary>
	/// Same flow as a machine unlock but for one room; the room item is unlocked right away without
	/// a refresh from the server.
	/// </summary>
	private void OnRoomUnlockDoubleCheck(int i_machine, int i_room, int i_Stone)
	{
		if(MjSave.instance.gem < i_Stone)
		{
			m_AudioContor.instance.PlaySound(6);
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("unlockfail"));
			m_RoomUnlock.CloseUI();
		}
		else
		{
			m_AudioContor.instance.PlaySound(5);
			m_RoomUnlock.CloseUI();
			MjSave.pay(new ItemCost(InGameCurrency.gem, i_Stone));
			GameServer.statsQuery (new StatsQuery (StatsAction.spend, "gem", i_Stone), OnGemModify);
			MjSave.instance.UnlockRoom(i_machine, i_room);
			m_GameRoom.m_Item [i_room].SetLockState (false);
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("unlockok"));
		}
	}

	/// <summary>
	/// Closes all six dialogs, as only one of them is open, then checks the local gem balance
	/// before asking the server to exchange gems for coins.
	/// </summary>
	private void OnBuyCoinDoubleCheck(int i_cost, int i_count, string i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		m_CheckBuyCoin1.CloseUI ();
		m_CheckBuyCoin100.CloseUI ();
		m_CheckBuyCoin600.CloseUI ();
		m_CheckBuyCoin1000.CloseUI ();
		m_CheckBuyCoin3000.CloseUI ();
		m_CheckBuyCoin7000.CloseUI ();
		if (MjSave.instance.gem < i_cost)
		{
			UI_FloatMessage.OpenUI (TextLocalization.Language.text ("buyfail"));
			return;
		}
		// On success the server message is parsed as the coin amount credited, and the local save
		// mirrors the spend and the gain; the HUD is refreshed whether or not the exchange failed.
		GameServer.currencyExchange ("gem", "coin", i_cost, delegate(string error, string message)
		{
			if (error == null)
			{
				MjSave.pay (new ItemCost (InGameCurrency.gem, i_cost));
				MjSave.earnCurrency (InGameCurrency.coin, int.Parse (message));
			}
			OnAllModify (error, message);
		});
	}

	/// <summary>
	/// Starts a real-money purchase of the gem pack named by i_key; gems are credited later in
	/// OnTransactionCompleted.
	/// </summary>
	private void OnBuyStoneClick(int i_cost, int count, string i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		IapController.instance.buy (i_key);
	}

	/// <summary>
	/// Chooses the confirmation dialog by gem cost; any cost other than 1, 100, 600, 1000, 3000 or
	/// 7000 opens nothing.
	/// </summary>
	private void OnBuyCoinClick(int i_cost, int i_count, string i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		if (i_cost == 1)
		{
			m_CheckBuyCoin1.OpenUI (i_cost, i_count, i_key);
		}
		else if (i_cost == 100)
		{
			m_CheckBuyCoin100.OpenUI (i_cost, i_count, i_key);
		}
		else if (i_cost == 600)
		{
			m_CheckBuyCoin600.OpenUI (i_cost, i_count, i_key);
		}
		else if (i_cost == 1000)
		{
			m_CheckBuyCoin1000.OpenUI (i_cost, i_count, i_key);
		}
		else if (i_cost == 3000)
		{
			m_CheckBuyCoin3000.OpenUI (i_cost, i_count, i_key);
		}
		else if (i_cost == 7000)
		{
			m_CheckBuyCoin7000.OpenUI (i_cost, i_count, i_key);
		}
	}
	#endregion

	#region General Iap
	/// <summary>
	/// Registers the six gem products with the purchase controller and draws the starting currency
	/// values; it ends after one frame.
	/// </summary>
	IEnumerator StartGameC()
	{
		IapController.instance.Init(new string[] { "p5cfslot.gem.10", "p5cfslot.gem.60", "p5cfslot.gem.120"
			, "p5cfslot.gem.300", "p5cfslot.gem.600", "p5cfslot.gem.850" }, this.OnIapInited, OnTransactionCompleted);

		m_LobbyPlayer.m_Coin.SetNumber(GameServer.playerStats ["coin"].AsLong);
		m_LobbyPlayer.m_Stone.SetNumber(GameServer.playerStats ["gem"].AsLong);
		m_LobbyPlayer.SetLevel((string)GameServer.playerStats ["playerLvl"]);
		yield return null;
	}

	private void OnIapInited(string error, string message)
	{
	}

	/// <summary>
	/// Credits gems from the last dot-separated part of the product ID: a message such as "a.b.60"
	/// splits into three parts, "60" is selected and 600 gems are added. A failed transaction, or a
	/// suffix outside the six listed, credits nothing.
	/// </summary>
	public static void OnTransactionCompleted(string error, string message)
	{
		if(error == null)
		{
			string[] product = message.Split('.');
			if(product.Length > 2)
				message = product[2];
			if(message == "10")
			{
				MjSave.earnCurrency(InGameCurrency.gem, 100);
			}
			else if(message == "60")
			{
				MjSave.earnCurrency(InGameCurrency.gem, 600);
			}
			else if(message == "120")
			{
				MjSave.earnCurrency(InGameCurrency.gem, 1200);
			}
			else if(message == "300")
			{
				MjSave.earnCurrency(InGameCurrency.gem, 3300);
			}
			else if(message == "600")
			{
				MjSave.earnCurrency(InGameCurrency.gem, 7200);
			}
			else if(message == "850")
			{
				MjSave.earnCurrency(InGameCurrency.gem, 12750);
			}
		}
	}
	#endregion

	/// <summary>
	/// Opens one mail: removes the highlight from every list item, finds the mail by its id, marks
	/// it read on the server if needed, builds the detail text and picks the action button type.
	/// When no mail matches, the detail pane is cleared.
	/// </summary>
	private void OnMailTitleClick(int i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		for (int i = 0; i < m_MailMenu.m_MailItem.Length; i++) 
		{
			m_MailMenu.m_MailItem [i].SetItemBG (false);
		}

		bool found = false;
		for (int i = 0; i < GameServer.Mail.Length; i++) 
		{
			if (i_key == GameServer.Mail [i].mid) 
			{
				found = true;
				Mail mailItem = GameServer.Mail[i];

				if (!mailItem.isRead)
				{
					GameServer.updateMail (i_key, MailAction.SetRead, OnMailRead);
				}

				StringBuilder builder = new StringBuilder ();
				builder.Append (TextLocalization.Language.text("sender")).Append (": ").Append (mailItem.sender).Append ('\n');
				builder.Append (TextLocalization.Language.text("subject")).Append (": ").Append (mailItem.subject).Append ('\n');
				// Only the first ten characters of the date string are shown.
				builder.Append (TextLocalization.Language.text("date")).Append (": ").Append (mailItem.date.Substring (0, 10)).Append ('\n').Append ('\n');
				builder.Append (mailItem.message);

				MailType mailType = MailType.None;

				// A negative reward type means no attachment; such a mail gets a web-page button
				// only if it has a URL.
				if (mailItem.reward.rewardType < 0) 
				{
					if (!string.IsNullOrEmpty (mailItem.url)) 
					{
						mailType = MailType.WebPage;
					}
				} 
				else 
				{
					// The attachment is copied into the shared reward field so OnMailCollect can
					// grant it after the server confirms.
					reward = new ClientReward ();
					reward.type = (RewardType)mailItem.reward.rewardType;
					reward.rewardEnum = mailItem.reward.rewardEnum;
					reward.rewardString = mailItem.reward.item;
					reward.amount = mailItem.reward.amount;

					builder.Append ("\n").Append (TextLocalization.Language.text("attach")).Append (":\n");
					if (reward.type == RewardType.item || reward.type == RewardType.pet) {
						builder.Append (TextLocalization.Language.text(reward.rewardString));
						if (reward.amount > 1) {
							builder.Append (" x").Append (reward.amount);
						}
					} else if (reward.type == RewardType.currency) {
						builder.Append (TextLocalization.Language.text(((InGameCurrency)reward.rewardEnum).ToString())).Append (' ');
						// Both branches format the amount with thousands separators, e.g. 12000
						// shows as "12,000".
						builder.Append (reward.rewardEnum == 0 ? reward.amount.ToString ("N0") : reward.amount.ToString ("N0"));
					}

					// Already collected attachments get the received state instead of a collect
					// button.
					if (mailItem.isCollected) 
					{
						mailType = MailType.HaveReceive;
					}
					else
					{
						mailType = MailType.Receive;
					}
				}

				m_MailMenu.SetMailDetail (builder.ToString (), mailType, mailItem.url, i_key);
			}
		}
		if (!found) {
			m_MailMenu.ClearMailDetail ();
		}
	}

	/// <summary>
	/// Each friend action shows a localized notice at once and refreshes its list when the server
	/// answers, updating the friend count from GameServer.FriendList.
	/// </summary>
	private void OnDelExistFriendClick(string i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		UI_FloatMessage.OpenUI(TextLocalization.Language.text("deleteInvite"));
		GameServer.friendQuery (FriendAction.delete, i_key, this.OnDelFriendFinish);
	}

	private void OnDelFriendFinish(string error, string message)
	{
		m_FriendMenu.m_ExistLoopScroll.ResetItem ();
		m_FriendMenu.m_FriendCount.text = GameServer.FriendList.Length.ToString();
	}

	private void OnRequireFriendClick(string i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		UI_FloatMessage.OpenUI(TextLocalization.Language.text("inviteFriend"));
		GameServer.friendQuery (FriendAction.add, i_key, this.OnRequireFriendFinish);
	}

	private void OnRequireFriendFinish(string error, string message)
	{
		m_FriendMenu.m_SearchLoopScroll.ResetItem ();
		m_FriendMenu.m_FriendCount.text = GameServer.FriendList.Length.ToString();
	}

	private void OnCancelFriendClick(string i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		UI_FloatMessage.OpenUI(TextLocalization.Language.text("cancelInvite"));
		GameServer.friendQuery (FriendAction.cxlAdd, i_key, this.OnCancelFriendFinish);
	}

	private void OnCancelFriendFinish(string error, string message)
	{
		m_FriendMenu.m_RequireLoopScroll.ResetItem ();
		m_FriendMenu.m_FriendCount.text = GameServer.FriendList.Length.ToString();
	}

	private void OnAgreeFriendClick(string i_key)
	{
		m_AudioContor.instance.PlaySound(5);
		UI_FloatMessage.OpenUI(TextLocalization.Language.text("acceptInvite"));
		GameServer.friendQuery (FriendAction.confirm, i_key, OnAgreeFriendFinish);
	}

	private void OnAgreeFriendFinish(string error, string message)
	{
		m_FriendMenu.m_ExistLoopScroll.ResetItem ();
		m_FriendMenu.m_FriendCount.text = GameServer.FriendList.Length.ToString();
	}

	/// <summary>
	/// An empty name is refused. Otherwise the name is saved locally and sent through both
	/// changeNick and a quick login, both ending in OnNickChange, and the account panel becomes the
	/// tracked menu.
	/// </summary>
	private void OnChangeNameDoubleCheck(string i_name)
	{
		m_ResetPlayerName.CloseUI ();
		if (string.IsNullOrEmpty(i_name))
		{
			m_AudioContor.instance.PlaySound(6);
			UI_FloatMessage.OpenUI (TextLocalization.Language.text("renamefail"));
		} 
		else 
		{
			m_AudioContor.instance.PlaySound(5);
			UI_FloatMessage.OpenUI (TextLocalization.Language.text("renameok") + i_name);
			MjSave.instance.playerName = i_name;
			GameServer.changeNick (i_name, OnNickChange);
			GameServer.qlogin (MjSave.instance.playerName
				, SystemSettings.SettingData.instance.language, OnNickChange);
			m_NowMenu = m_AccInfo;
		}
	}
	#endregion

	#region Slot Lobby
	/// <summary>
	/// Locked rooms open the unlock dialog at a cost of (level + 1) * 5 gems, so room level 2 costs
	/// 15. Open rooms show the long loader and start the machine after one second.
	/// </summary>
	private void OnGameRoomClick(int i_machine, int i_level, bool i_isLock)
	{
		if (i_isLock) 
		{
			m_AudioContor.instance.PlaySound(6);
			m_RoomUnlock.OpenUI (i_machine, i_level, (i_level + 1)*5);
		}
		else 
		{
			m_AudioContor.instance.PlaySound(5);
			LoadScreen.Show (1);
			StartCoroutine (this.WaitSecLoadGame (1, i_machine,i_level));
		}
	}

	/// <summary>
	/// Open machines fill the room picker; Close only shows a debug message, and Lock offers a gem
	/// unlock for 100.
	/// </summary>
	private void OnSlotMachineClick(int i_machine, MachineState i_state)
	{
		m_AudioContor.instance.PlaySound(5);
		if (i_state == MachineState.Open) 
		{
			m_GameRoom.OpenUI (i_machine);
			// Fills four room items for the chosen machine.
			for (int i = 0; i < 4; i++)
			{
				RoomData roomData = SlotConfig.Instance.GetRoomData (i_machine, i);
				int openLv = SlotConfig.Instance.GetReleaseLevel (i_machine, i);
				// Room 0 is never locked; another room is locked while the player is below its
				// release level and has not bought it.
				bool lockState = (i != 0) && GameServer.playerStats["playerLvl"].AsInt < openLv 
					&& !MjSave.instance.IsRoomUnlock(i_machine, i);
				// Compares the coin balance with the room's fifth bet times 20: 200000 coins at a
				// bet of 100 gives 200000/2000 = 100, which lies between 50 and 120, so the flag
				// is true.
				bool canBet50 = (GameServer.playerStats ["coin"].AsInt / (roomData.bet [4] * 20)) >= 50 
					&& !((GameServer.playerStats ["coin"].AsInt / (roomData.bet [4] * 20)) > 120);
				m_GameRoom.m_Item [i].SetItem (roomData.jacktext, roomData.min, roomData.max, openLv
					, lockState, canBet50, i_machine);
			}
		} 
		else if (i_state == MachineState.Close) 
		{
			UI_FloatMessage.OpenUI ("Machine Index = " + i_machine.ToString () + " , State = " + i_state.ToString ());
		} 
		else if (i_state == MachineState.Lock) 
		{
			m_MachineUnlock.OpenUI (i_machine, 100);
		}
	}
	#endregion

	#region Ladder
	/// <summary>
	/// Fills the player's own row and the top list for the "topPoint" board, then redraws the
	/// scroll list and hides the loader.
	/// </summary>
	private void OnRefreshHighestLeaderboard(string error, string message)
	{
		string key = "topPoint";
		m_LadderMenu.m_SelfItem.SetItem ((uint)GameServer.readMyRank (key), GameServer.playerInfo.fbID
			, GameServer.playerStats ["playerLvl"].AsInt, GameServer.playerInfo.nick, GameServer.readMyLongScore(key).ToString());
		m_LadderData = RankData.Parse(GameServer.readLeaderboardTop(key), false);
		m_LadderMenu.m_LoopScroll.ResetItem ();
		LoadScreen.instance.Hide (0);
	}

	private void OnRefreshTotalLeaderboard(string error, string message)
	{
		string key = "coin";
		m_LadderMenu.m_SelfItem.SetItem ((uint)GameServer.readMyRank (key), GameServer.playerInfo.fbID
			, GameServer.playerStats ["playerLvl"].AsInt, GameServer.playerInfo.nick, GameServer.readMyLongScore(key).ToString());
		m_LadderData = RankData.Parse(GameServer.readLeaderboardTop(key), false);
		m_LadderMenu.m_LoopScroll.ResetItem ();
		LoadScreen.instance.Hide (0);
	}
	#endregion

	#region Init
	/// <summary>
	/// Stores the session key only on success, but chooses the login screen either way: a stored
	/// "log" key shows the start menu with the saved player ID, otherwise the full login menu.
	/// </summary>
	private void OnUpdatePKeyFinish(string error, string message)
	{
		if (error == null) 
		{
			TcpNetwork.instance.setkey ();
		}

		if (PlayerPrefs.HasKey("log")) 
		{
			m_LoginBG.SetID (MjSave.instance.playerID == null || MjSave.instance.playerID == string.Empty
				? string.Empty : MjSave.instance.playerID);
			m_StartMenu.OpenUI ();
			m_LoginMenu.CloseUI ();
		} 
		else 
		{
			m_LoginBG.SetID (string.Empty);
			m_StartMenu.CloseUI ();
			m_LoginMenu.OpenUI ();
		}
	}

	/// <summary>
	/// Known error texts show a localized message and reopen the login menu. Success shows the long
	/// loader and builds the lobby one second later in WaitSecLoad.
	/// </summary>
	private void OnLoginFinish(string err, string message)
	{
		if (err != null)
		{
			Debug.Log(err);

			// A device mismatch also closes the start menu, so the player has to choose a login
			// method again.
			if (err == "Device not matched")
			{
				LoadScreen.instance.Hide (0);
				UI_FloatMessage.OpenUI(TextLocalization.Language.text("deviceErr"));
				m_LoginMenu.OpenUI ();
				m_StartMenu.CloseUI ();
			}
			else if (err == "Incorrect ID/Password")
			{
				LoadScreen.instance.Hide (0);
				UI_FloatMessage.OpenUI(TextLocalization.Language.text("passErr"));
				m_LoginMenu.OpenUI ();
			}
			else
			{
				LoadScreen.instance.Hide (0);
				UI_FloatMessage.OpenUI(TextLocalization.Language.text("reportFail"));
			}
		}
		else
		{
			LoadScreen.Show (1);
			StartCoroutine(this.WaitSecLoad (1));
		}

	}

	/// <summary>
	/// A null picture leaves the current avatar in place.
	/// </summary>
	private void OnLoadFbPic(string err, Texture2D pic)
	{
		if (pic != null)
		{
			m_LobbyPlayer.m_HeadTexture.mainTexture = pic;
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// Successful daily check-in: opens the daily panel, redraws currencies and announces the coin
	/// amount shown on the newly reached streak day. It also adds one login day on the server and
	/// in m_LoadDayCount for the next battle report.
	/// </summary>
	private void OnCheckinFinish(string error, string message)
	{
		if (error != null)
		{
			return;
		}
		m_DailyMenu.OpenUI ();
		UpdateDailyMenu ();
		m_LobbyPlayer.m_Coin.SetNumber(GameServer.playerStats ["coin"].AsLong);
		m_LobbyPlayer.m_Stone.SetNumber(GameServer.playerStats ["gem"].AsLong);
		m_LobbyPlayer.SetLevel((string)GameServer.playerStats ["playerLvl"]);
		// checkinRow counts from 1, so streak day 3 reads the label of item index 2.
		UI_FloatMessage.OpenUI (TextLocalization.Language.text("earn") + m_DailyMenu.m_Item [GameServer.playerInfo.checkinRow - 1].m_Count.text + TextLocalization.Language.text("coin"));
		GameServer.statsQuery (new StatsQuery (StatsAction.earn, "credit", 1), OnCoinModify);
		m_LoadDayCount++;
		Debug.Log ("累積天數+1, Check:" + m_LoadDayCheck + ", Count:" + m_LoadDayCount);
	}

	private void OnMailUpdate(string error, string message)
	{
		m_LobbyPlayer.m_MailNoReadMark.SetActive (IsMailNoRead ());
	}

	private void OnMailRead(string error, string message)
	{
		m_LobbyPlayer.m_MailNoReadMark.SetActive (IsMailNoRead ());
	}

	private void OnMailDelete(string error, string message)
	{
		m_MailMenu.ClearMailDetail ();
		m_MailMenu.m_MailLoopScroll.ResetItem ();
	}

	/// <summary>
	/// Hides the loader in every case. On success the list is refreshed, currency rewards are
	/// granted locally through collect, and items only get a message.
	/// </summary>
	private void OnMailCollect(string error, string message)
	{
		LoadScreen.instance.Hide (0);
		if (error == null)
		{
			m_MailMenu.ClearMailDetail ();
			m_MailMenu.m_MailLoopScroll.ResetItem ();
			if (reward.type == RewardType.currency)
			{
				reward.collect ();
			}
			if (reward.type == RewardType.item)
			{
				UI_FloatMessage.OpenUI(TextLocalization.Language.text("earn") + reward.rewardString);
			}
			m_LobbyPlayer.m_Coin.SetNumber(GameServer.playerStats ["coin"].AsLong);
			m_LobbyPlayer.m_Stone.SetNumber(GameServer.playerStats ["gem"].AsLong);
			m_LobbyPlayer.SetLevel((string)GameServer.playerStats ["playerLvl"]);
		}
	}

	/// <summary>
	/// Redraws the account panel and the top bar name; it is called twice per rename, once for each
	/// request sent in OnChangeNameDoubleCheck.
	/// </summary>
	private void OnNickChange(string error, string message)
	{
		if (error == null)
		{
			Texture texture = null;
			if (GameServer.ProfilePic != null && MjSave.instance.fbID != string.Empty) 
			{
				texture = GameServer.ProfilePic;
			}
			m_AccInfo.OpenUI(
				GameServer.FriendList.Length, 
				texture,
				GameServer.playerInfo.nick,
				GameServer.playerStats ["playerLvl"].AsInt, 
				GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt,
				GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt,
				GameServer.playerStats ["coin"],
				GameServer.playerStats ["gem"]
			);
			m_LobbyPlayer.m_PlayerName.text = GameServer.playerInfo.nick;
		}
	}

	#endregion

	#region Open Lobby Menu

	#region Friend
	private void OnJumpToSeachFriendClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		m_FriendMenu.OpenTab (1);
	}

	/// <summary>
	/// An empty search box shows a message instead of searching.
	/// </summary>
	private void OnNormalSeachFriendClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		string name = m_FriendMenu.m_SeachInput.value;
		if (name == string.Empty || name == null) 
		{
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("noSearchData"));
			return;
		}

		GameServer.friendQuery (FriendAction.search, name, OnFriendSearchFinish);
	}

	private void OnFriendSearchFinish(string error, string message)
	{
		m_FriendMenu.m_SearchLoopScroll.ResetItem ();
		LoadScreen.instance.Hide (0);
	}

	/// <summary>
	/// Searches with an empty name, and the results fill the same list as a normal search.
	/// </summary>
	private void OnExSeachFriendClick(GameObject i_go)
	{
		LoadScreen.Show (0);
		m_AudioContor.instance.PlaySound(5);
		GameServer.friendQuery (FriendAction.search, string.Empty, OnFriendSearchFinish);
	}

	private void OnFbInviteClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		GameServer.inviteFB (TextLocalization.Language.text("inviteTitle"), this.reqCompleted);
	}

	/// <summary>
	/// Posts the local level and coin count with thousands separators to Facebook.
	/// </summary>
	private void OnFbShareClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		StringBuilder builder = new StringBuilder ();
		builder.Append (TextLocalization.Language.text("playerLvl")).Append (MjSave.instance.level.ToString("N0"));
		builder.Append (",");
		builder.Append (TextLocalization.Language.text("coin")).Append(MjSave.instance.coin.ToString("N0"));
		GameServer.shareToFB ("https://play.google.com/store/apps/details?id=com.example.multislot"
			, TextLocalization.Language.text("shareTitle")
			, TextLocalization.Language.text("shareCaption")
			, builder.ToString(), "http://www.slotgame.example/offerwall/media/Slot_Icon_130x130.png");
	}
	#endregion

	/// <summary>
	/// Subscribes to the save result before taking the screenshot; OnImageSaved removes the
	/// subscription so handlers do not pile up over repeated clicks.
	/// </summary>
	private void OnPrintClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		SA_Singleton<UM_Camera>.instance.OnImageSaved += OnImageSaved;
		SA_Singleton<UM_Camera>.instance.SaveScreenshotToGallery();
	}

	#region Login
	private void OnNormalLoginClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		m_NormalLogin.OpenUI ();
	}

	/// <summary>
	/// IDs shorter than nine characters and empty passwords are refused; otherwise the ID and
	/// password are sent as one joined string.
	/// </summary>
	private void OnAccountClick(string i_uid, string i_mCode)
	{
		if (i_uid.Length < 9)
		{
			UI_FloatMessage.OpenUI (TextLocalization.Language.text("loginID"));
			return;
		}
		if (i_mCode.Length < 1)
		{
			UI_FloatMessage.OpenUI (TextLocalization.Language.text("loginpasswd"));
			return;
		}
		
		m_AudioContor.instance.PlaySound(5);
		m_NormalLogin.CloseUI ();
		LoadScreen.Show (0);
		GameServer.rlogin (i_uid + i_mCode
			, SystemSettings.SettingData.instance.language, this.OnLoginFinish);
	}

	/// <summary>
	/// Creates a guest name from 1001 to 9998, since Unity's integer Random.Range excludes its
	/// maximum. It removes the "log" key that OnUpdatePKeyFinish checks, then logs in quickly.
	/// </summary>
	private void OnQuickLoginClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Debug.Log("啟動： 快速登入系統");
		MjSave.instance.playerName = "SlotPlayer" + UnityEngine.Random.Range(1001, 9999).ToString();
		if(PlayerPrefs.HasKey("log"))
		{
			PlayerPrefs.DeleteKey("log");
		}
		GameServer.qlogin(MjSave.instance.playerName, SystemSettings.SettingData.instance.language, this.OnLoginFinish);
		m_NormalLogin.CloseUI ();
	}

	/// <summary>
	/// The placeholder name set here is replaced in WaitSecLoad by the nickname the server returns.
	/// </summary>
	private void OnFbLoginClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Debug.Log("啟動: FB帳號登入系統");
		MjSave.instance.playerName = "FBPlayer" + UnityEngine.Random.Range(1001, 9999).ToString();
		GameServer.loginFB(SystemSettings.SettingData.instance.language, this.OnLoginFinish);
	}

	private void OnGpLoginClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Debug.Log("啟動： G+登入系統");
		MjSave.instance.playerName = "GooglePlayer" + UnityEngine.Random.Range(1001, 9999).ToString();
		GameServer.loginGoogle(SystemSettings.SettingData.instance.language, this.OnLoginFinish);
	}

	/// <summary>
	/// Repeats a quick login with the saved name, making up a random one if none was loaded.
	/// </summary>
	private void OnStartLoginClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		if (MjSave.instance.playerName == null) 
		{
			MjSave.instance.playerName = "遺失名稱的孩子之" + UnityEngine.Random.Range(1001, 9999).ToString() + "個";
		}
		GameServer.qlogin(MjSave.instance.playerName, SystemSettings.SettingData.instance.language, this.OnLoginFinish);
	}
	#endregion

	#region Settings
	private void OnRenameClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		m_ResetPlayerName.OpenUI (0);
	}

	private void OnFbBindClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Debug.Log("開啟: FB綁定系統");
		LoadScreen.Show(0);
		GameServer.bindFB(this.OnfbBound);
	}

	private void OnGpBindClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Debug.Log("開啟: G+綁定系統");
		LoadScreen.Show(0);
		GameServer.bindG(this.OnGBound);
	}

	private void OnShowAccClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		m_ShowMCode.OpenUI (GameServer.playerInfo.pid, GameServer.playerInfo.pass);
	}

	private void OnWantLogoutClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		m_LogoutAcc.OpenUI ();
	}

	/// <summary>
	/// Removes the "log" key and resets the local save before the one-second logout sequence in
	/// WaitSecOut.
	/// </summary>
	private void OnCheckLogoutClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		LoadScreen.Show (1);
		if(PlayerPrefs.HasKey("log"))
		{
			PlayerPrefs.DeleteKey("log");
		}
		MjSave.Reset();
		StartCoroutine(this.WaitSecOut(1));
	}
	#endregion

	/// <summary>
	/// Copies the server stats into the save before showing the shop, then replaces whatever float
	/// menu was open.
	/// </summary>
	private void OnShopClick(GameObject i_go)
	{
		MjSave.UpdateStats (GameServer.playerStats);
		m_AudioContor.instance.PlaySound(5);
		if (m_NowMenu != null) 
		{
			m_NowMenu.CloseUI ();
		}
		m_ShopMenu.OpenUI ();
		m_NowMenu = m_ShopMenu;
	}

	/// <summary>
	/// Turns bind buttons into "bound" markers for linked accounts, then opens the account panel in
	/// place of the current float menu.
	/// </summary>
	private void OnAccInfoClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		if (GameServer.playerInfo.fbID.Length > 0)
		{
			m_AccInfo.m_FbBindButton.SetActive (false);
			m_AccInfo.m_FbNotButton.SetActive (true); 
		}
		if (GameServer.playerInfo.googleID.Length > 0)
		{
			m_AccInfo.m_GpBindButton.SetActive (false);
			m_AccInfo.m_GpNotButton.SetActive (true); 
		}
		if (m_NowMenu != null) 
		{
			m_NowMenu.CloseUI ();
		}
		Texture texture = null;
		if (GameServer.ProfilePic != null && MjSave.instance.fbID != string.Empty) 
		{
			texture = GameServer.ProfilePic;
		}
		m_AccInfo.OpenUI (
			GameServer.FriendList.Length, 
			texture,
			GameServer.playerInfo.nick,
			GameServer.playerStats ["playerLvl"].AsInt, 
			GameServer.playerStats ["xp"].AsInt - GameServer.playerStats ["xplow"].AsInt,
			GameServer.playerStats ["xphi"].AsInt - GameServer.playerStats ["xplow"].AsInt,
			GameServer.playerStats ["coin"],
			GameServer.playerStats ["gem"]
		);
		m_NowMenu = m_AccInfo;
	}

	/// <summary>
	/// Opening missions also sends the battle report holding new friends and login days.
	/// </summary>
	private void OnMissionClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		m_MissionMenu.OpenUI ();
		BeforeReportBattle();
	}

	/// <summary>
	/// The list is redrawn at once from the cached mail; getMail only updates the unread badge when
	/// it returns.
	/// </summary>
	private void OnMailClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		m_MailMenu.OpenUI ();
		GameServer.getMail (this.OnMailUpdate);
		m_MailMenu.ClearMailDetail ();
		m_MailMenu.m_MailLoopScroll.ResetItem ();
	}

	private void OnSettingClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		if (m_NowMenu != null) 
		{
			m_NowMenu.CloseUI ();
		}
		// The switches show on when the stored volume is not zero.
		m_SystemMenu.SetMusicDisplay (SystemSettings.SettingData.instance.musicVolume == 0 ? false : true);
		m_SystemMenu.SetSoundDisplay (SystemSettings.SettingData.instance.sfxVolume == 0 ? false : true);
		m_SystemMenu.OpenUI ();
		m_NowMenu = m_SystemMenu;
	}

	private void OnFriendClick(GameObject i_go)
	{
		m_FriendMenu.OpenUI ();
		m_FriendMenu.m_FriendCount.text = GameServer.FriendList.Length.ToString();
	}

	private void OnBackToLobbyClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		m_CheckBackLobby.OpenUI ();
	}
	#endregion

	#region Open Lobby Menu

	private void OnEarnStoneClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
	}

	private void OnLadderClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		m_LadderMenu.OpenUI ();
	}

	#region Setting
	/// <summary>
	/// Toggles music between volume 0 and 1, applies it to the audio controller and saves the
	/// setting.
	/// </summary>
	private void OnMusicSwitchClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		if (m_SystemMenu.m_IsMusicOn) 
		{
			m_SystemMenu.SetMusicDisplay (false);
			SystemSettings.SettingData.instance.musicVolume = 0;
		}
		else 
		{
			m_SystemMenu.SetMusicDisplay (true);
			SystemSettings.SettingData.instance.musicVolume = 1;
		}
		m_AudioContor.instance.StatusAllMusic (SystemSettings.SettingData.instance.musicVolume);
		MjSave.save ();
	}

	private void OnSoundSwitchClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		if (m_SystemMenu.m_IsSoundOn) 
		{
			m_SystemMenu.SetSoundDisplay (false);
			SystemSettings.SettingData.instance.sfxVolume = 0;
		}
		else 
		{
			m_SystemMenu.SetSoundDisplay (true);
			SystemSettings.SettingData.instance.sfxVolume = 1;
		}
		m_AudioContor.instance.StatusAllSound (SystemSettings.SettingData.instance.sfxVolume);
		MjSave.save ();
	}

	private void OnLangSwitchClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(6);
		m_SystemMenu.SetLangDisplay ();
	}

	private void OnInquiryClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		if (m_NowMenu != null) 
		{
			m_NowMenu.CloseUI ();
		}
		m_InquaryMenu.OpenUI ();
		m_NowMenu = m_InquaryMenu;
	}

	private void OnCreditClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);
		if (m_NowMenu != null) 
		{
			m_NowMenu.CloseUI ();
		}
		m_CreditMenu.OpenUI ();
		m_NowMenu = m_CreditMenu;
	}

	private void OnHomePageClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Application.OpenURL ("http://www.slotgame.example/");
	}

	private void OnFbPageClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Application.OpenURL ("https://www.facebook.com/slotgamepage/");
	}

	private void OnGpPageClick(GameObject i_go)
	{
		m_AudioContor.instance.PlaySound(5);

		Application.OpenURL ("https://plus.google.com/000000000000000000000");
	}
	#endregion
	#endregion

	#region Item Initial
	/// <summary>
	/// Recycled-list callback: i_wrapIndex picks the reused widget and i_realIdx the mail; an index
	/// outside the list or a null list hides the widget.
	/// </summary>
	public void OnMailTitleItemShow(GameObject i_go, int i_wrapIndex, int i_realIdx)
	{
		if (GameServer.Mail != null && i_realIdx >= 0 && i_realIdx < GameServer.Mail.Length) 
		{
			Mail mail = GameServer.Mail [i_realIdx];
			m_MailMenu.m_MailItem [i_wrapIndex].SetItem (mail.subject, mail.isRead
				, m_MailMenu.IsNowMail (mail.mid), mail.mid);
		} 
		else 
		{
			m_MailMenu.m_MailItem [i_wrapIndex].CloseUI ();
		}
	}

	public void OnFriendExistItemShow(GameObject i_go, int i_wrapIndex, int i_realIdx)
	{
		if (GameServer.FriendList != null && i_realIdx >= 0 && i_realIdx < GameServer.FriendList.Length) 
		{
			Friend friend = GameServer.FriendList [i_realIdx];
			m_FriendMenu.m_ExistItem [i_wrapIndex].SetItem (friend.fbid, friend.level
				, friend.nick, friend.lastSeen, friend.id.ToString(), friend.friendship);
		} 
		else 
		{
			m_FriendMenu.m_ExistItem [i_wrapIndex].CloseUI ();
		}
	}

	public void OnFriendSearchItemShow(GameObject i_go, int i_wrapIndex, int i_realIdx)
	{
		if (GameServer.FriendSearched != null && i_realIdx >= 0 && i_realIdx < GameServer.FriendSearched.Length) 
		{
			Friend friend = GameServer.FriendSearched [i_realIdx];
			m_FriendMenu.m_SearchItem [i_wrapIndex].SetItem (friend.fbid, friend.level
				, friend.nick, friend.lastSeen, friend.id.ToString());
		} 
		else 
		{
			m_FriendMenu.m_SearchItem [i_wrapIndex].CloseUI ();
		}
	}

	public void OnFriendRequireItemShow(GameObject i_go, int i_wrapIndex, int i_realIdx)
	{
		if (GameServer.InviteList != null && i_realIdx >= 0 && i_realIdx < GameServer.InviteList.Length) 
		{
			Friend friend = GameServer.InviteList [i_realIdx];
			m_FriendMenu.m_RequireItem [i_wrapIndex].SetItem (friend.fbid, friend.level
				, friend.nick, friend.lastSeen, friend.id.ToString());
		} 
		else 
		{
			m_FriendMenu.m_RequireItem [i_wrapIndex].CloseUI ();
		}
	}

	/// <summary>
	/// Ladder rows pass 0 as the level, since RankData supplies only rank, Facebook ID, name and
	/// score here.
	/// </summary>
	public void OnLadderItemShow(GameObject i_go, int i_wrapIndex, int i_realIdx)
	{
		if (m_LadderData != null && i_realIdx >= 0 && i_realIdx < m_LadderData.Length) 
		{
			RankData data = m_LadderData [i_realIdx];
			m_LadderMenu.m_Item [i_wrapIndex].SetItem ((uint)data.Rank, data.fbid, 0, data.PlayerName, data.CompareValue);
		} 
		else 
		{
			m_LadderMenu.m_Item [i_wrapIndex].CloseUI ();
		}
	}

	/// <summary>
	/// Facebook invite result: each invited friend earns 1000 coins, so three friends add 3000
	/// through the server.
	/// </summary>
	public void reqCompleted(string err, string[] friends)
	{
		if (err != null)
		{
			return;
		}
		int coinCount = 0;
		if (friends != null && friends.Length > 0) 
		{
			LoadScreen.Show (0);
			coinCount = friends.Length * 1000;
			GameServer.statsQuery (new StatsQuery (StatsAction.earn, "coin", coinCount), OnCoinModify);
		}
	}
	#endregion

	#region Button Event
	/// <summary>
	/// Unsubscribes first so that one click gets one handler call, then confirms a successful save.
	/// </summary>
	public void OnImageSaved (UM_ImageSaveResult result)
	{
		SA_Singleton<UM_Camera>.instance.OnImageSaved -= OnImageSaved;
		
		if (result.IsSucceeded)
		{
			UI_FloatMessage.OpenUI(TextLocalization.Language.text("passSaved"));
		}
	}

	/// <summary>
	/// Win levels 0 to 3 select the win name placed in the share text; any other value leaves the
	/// name blank.
	/// </summary>
	private void OnCheckWinClick(long i_winlevel)
	{
		m_AudioContor.instance.PlaySound (0);
		StringBuilder builder = new StringBuilder ();
		builder.Append ("我在遊戲中獲得了!!!『");
		if (i_winlevel == 0) 
		{
			builder.Append ("BigWin");
		}
		else if (i_winlevel == 1) 
		{
			builder.Append ("SuperWin");
		}
		else if (i_winlevel == 2) 
		{
			builder.Append ("MegaWin");
		}
		else if (i_winlevel == 3) 
		{
			builder.Append ("JackPot");
		}
		builder.Append ("』啦!!!你贏的了我嗎?");

		GameServer.shareToFB ("https://play.google.com/store/apps/details?id=com.example.multislot"
			, TextLocalization.Language.text("shareTitle")
			, TextLocalization.Language.text("shareCaption")
			, builder.ToString(), "http://www.slotgame.example/offerwall/media/Slot_Icon_130x130.png");
	}
	#endregion

	#region Other Control
	/// <summary>
	/// After the delay, opens the machine with the room's jackpot, first line count and bet list,
	/// then swaps the lobby for the slot view. A machine index past the array leaves no running
	/// machine but still switches views.
	/// </summary>
	private IEnumerator WaitSecLoadGame(int _WaitSec, int i_machine, int i_level)
	{
		m_AudioContor.instance.PlaySound (5);
		yield return new WaitForSeconds (_WaitSec);
		if (i_machine < m_SlotGameControl.Length) 
		{
			RoomData _data = SlotConfig.Instance.GetRoomData(i_machine, i_level);
			m_SlotGameControl [i_machine].OpenSlotGame (i_machine, i_level, _data.jackpot);
			m_SlotGameControl [i_machine].SetLineCount(_data.line [0]);
			m_SlotGameControl [i_machine].m_BetMenu.ResetBet (_data.bet);
			m_NowRunningMachine = m_SlotGameControl [i_machine];
			m_AudioContor.instance.PlayMusic (1);
			m_LobbyPlayer.m_jackpot.SetNumber(_data.jackpot);
		} 
		else 
		{
			m_NowRunningMachine = null;
		}
		m_SlotBG.SetActive (true);
		m_GameRoom.CloseUI ();
		m_MachineMenu.CloseUI ();
		m_LobbyBG.SetActive (false);
		m_LobbyMenu.CloseUI ();
		m_LobbyPlayer.SetTitle (false);
		m_LobbyPlayer.ChangeButton (true);
		LoadScreen.instance.Hide (1);
		StopCoroutine (WaitSecLoadGame (0, i_machine, i_level));
	}

	/// <summary>
	/// After the delay, closes the running machine, restores the lobby widgets, refreshes mail and
	/// restarts the lobby music.
	/// </summary>
	private IEnumerator WaitSecExitGame(int _WaitSec)
	{
		yield return new WaitForSeconds (_WaitSec);
		m_CheckBackLobby.CloseUI ();
		if (m_NowRunningMachine != null) 
		{
			m_NowRunningMachine.CloseSlotGame ();
		}
		m_SlotBG.SetActive (false);
		m_LobbyPlayer.SetTitle (true);
		m_LobbyPlayer.ChangeButton (false);
		m_LobbyBG.SetActive (true);
		m_MachineMenu.OpenUI ();
		m_LobbyMenu.OpenUI ();
		m_NowRunningMachine = null;
		GameServer.getMail (this.OnMailUpdate);
		m_AudioContor.instance.StopAllSound ();
		m_AudioContor.instance.PlayMusic (0);
		LoadScreen.instance.Hide (1);
		StopCoroutine(WaitSecExitGame(0));
	}

	/// <summary>
	/// Builds the lobby after login. A nickname such as "Name|Title" saves "Name" as the player
	/// name and "Title" as the title only if the config knows that title. Server IDs and stats are
	/// then copied into the save.
	/// </summary>
	private IEnumerator WaitSecLoad(int _WaitSec)
	{
		yield return new WaitForSeconds (_WaitSec);
		string[] nick = GameServer.playerInfo.nick.Split('|');
		MjSave.instance.playerName = nick [0];
		if (nick.Length > 1 && MjConfig.Instance.titleBack.ContainsKey (nick [1])) 
		{
			MjSave.instance.playerTitle = nick [1];
		} 
		else 
		{
			MjSave.instance.playerTitle = null;
		}
		MjSave.instance.playerID = GameServer.playerInfo.pid;
		MjSave.instance.fbID = GameServer.playerInfo.fbID;
		MjSave.instance.googleID = GameServer.playerInfo.googleID;
		MjSave.UpdateStats (GameServer.playerStats);
		MjSave.save (); 
		CheckMachineState ();
		m_LoginBG.CloseUI ();
		m_StartMenu.CloseUI ();
		m_LoginMenu.CloseUI ();
		m_LobbyPlayer.SetTitle (true);
		m_LobbyPlayer.ChangeButton (false);
		m_LobbyBG.SetActive (true);
		m_LobbyPlayer.OpenUI ();
		m_MachineMenu.OpenUI ();
		m_LobbyMenu.OpenUI ();
		// The friend and login-day baselines come from the server at login; BeforeReportBattle
		// compares against them later.
		m_FriendCount = GameServer.FriendList.Length;
		m_LoadDayCount = GameServer.playerStats ["credit"].AsInt;
		m_LoadDayCheck = GameServer.playerStats ["credit"].AsInt;
		Debug.Log ("目前好友人數：" + m_FriendCount + "目前累積登入天數:" + m_LoadDayCount);
		// A check-in is requested only when the server allows one; otherwise the daily panel just
		// shows the current streak.
		if (GameServer.playerInfo.canCheckin) 
		{
			GameServer.checkIn (OnCheckinFinish);
		} 
		else 
		{
			UpdateDailyMenu ();
		}
		GameServer.getMail (this.OnMailUpdate);
		if (MjSave.instance.fbID != string.Empty)
		{
			GameServer.LoadFbProfilePic (MjSave.instance.fbID, OnLoadFbPic);
		}
		m_LobbyPlayer.m_PlayerName.text = GameServer.playerInfo.nick;
		m_LobbyPlayer.m_Coin.SetNumber(GameServer.playerStats ["coin"].AsLong);
		m_LobbyPlayer.m_Stone.SetNumber(GameServer.playerStats ["gem"].AsLong);
		m_LobbyPlayer.SetLevel((string)GameServer.playerStats ["playerLvl"]);
		LoadScreen.instance.Hide (1);
		StopCoroutine (WaitSecLoad (0));
	}

	/// <summary>
	/// Clears the lobby and account state, then reloads scene 0. Activation is held back until
	/// loading reaches 90 percent, the point where Unity pauses a load that is not yet allowed to
	/// activate.
	/// </summary>
	private IEnumerator WaitSecOut(int _WaitSec)
	{
		yield return new WaitForSeconds (_WaitSec);

		m_LogoutAcc.CloseUI ();
		m_LobbyBG.SetActive (false);
		m_LobbyPlayer.CloseUI ();
		m_MachineMenu.CloseUI ();
		m_LobbyMenu.CloseUI ();
		m_AccInfo.CloseUI ();
		m_LoginBG.OpenUI ();
		m_LoginBG.SetID (string.Empty);
		m_LoginMenu.OpenUI ();
		
		m_LobbyPlayer.ChangeButton (false);
		m_LobbyPlayer.m_HeadTexture.mainTexture = m_LobbyPlayer.m_DefaultAvatar;
		m_AccInfo.m_FbBindButton.SetActive (true);
		m_AccInfo.m_GpBindButton.SetActive (true);
		for (int i = 0; i < m_SlotGameControl.Length; i++)
		{
			m_SlotGameControl [i].CloseSlotGame ();
		}
		AsyncOperation asyncOp = SceneManager.LoadSceneAsync(0);
		LoadScreen.instance.Hide (1);
		asyncOp.allowSceneActivation = false;
		while(asyncOp.progress < 0.9f)
		{
			yield return new WaitForEndOfFrame();
		}
		StopCoroutine (WaitSecOut (0));
		asyncOp.allowSceneActivation = true;
		m_AudioContor.instance.PlayMusic (0);
	}
	#endregion

	#region Test Function
	/// <summary>
	/// Adds 100000 coins on the server and redraws the coin counter.
	/// </summary>
	public void OnAddGem1Click(GameObject i_go)
	{
		GameServer.statsQuery (new StatsQuery (StatsAction.earn, "coin", 100000), OnCoinModify);
		Debug.Log("OnAddGem1Click");
	}

	public void OnAddGem1000Click(GameObject i_go)
	{
		Debug.Log("OnAddGem1000Click");
	}

	public void OnGemClearClick(GameObject i_go)
	{
		Debug.Log("OnGemClearClick");
	}

	public void OnAddLevel1Click(GameObject i_go)
	{
		// Adds 1000 exp on the server; OnExpModify then redraws the level and machine locks.
		GameServer.addXP (1000, OnExpModify);
	}

	public void OnSetLevel1Click(GameObject i_go)
	{
	}

	public void OnCoinClearClick(GameObject i_go)
	{
		// Sets the server coin balance to 0.
		GameServer.statsQuery (new StatsQuery (StatsAction.set, "coin", 0), OnCoinModify);
		Debug.Log("OnCoinClearClick");
	}

	public void OnBattleReport(string error, string message)
	{
	}

	public void OnMissionClearClick(GameObject i_go)
	{
		Debug.Log("OnMissionClearClick");
	}

	public void OnUnlockClearClick(GameObject i_go)
	{
		Debug.Log("OnUnlockClearClick");
	}
	#endregion

	#region Report Battle
	/// <summary>
	/// Friend count and login-day counters from the last report; m_LoadDayCount rises on each
	/// check-in and m_LoadDayCheck catches up when a report is sent.
	/// </summary>
	private int m_FriendCount;
	private int m_LoadDayCount;
	private int m_LoadDayCheck;
	/// <summary>
	/// Reports at most one new login day and the number of friends gained since the last report,
	/// then moves the baselines. For example, with 5 stored friends and 8 now, dataValue is 3 and
	/// the baseline becomes 8.
	/// </summary>
	private void BeforeReportBattle()
	{
		int addLoadDay = 0;
		int addFriend = 0;
		if (m_LoadDayCheck < m_LoadDayCount)
		{
			addLoadDay = 1;
			m_LoadDayCheck = m_LoadDayCount;
		}
		else
		{
			addLoadDay = 0;
		}
		if (m_FriendCount < GameServer.FriendList.Length) 
		{
			addFriend = (GameServer.FriendList.Length - m_FriendCount);
			m_FriendCount = GameServer.FriendList.Length;
			Debug.Log ("好友人數增加");
		} 
		else 
		{
			addFriend = 0;
		}
		Debug.Log ("Check:" + m_LoadDayCheck + " ,Count:" + m_LoadDayCount
			+ " ,要加上去的累積登入天數:" + addLoadDay + " ,有要加上去的好友人數:" + addFriend);
		result = new JSONClass();
		result ["baccarat"].AsBool = true;
		result ["gameMode"].AsInt = -1;
		result ["point"] = MjSave.instance.coin.ToString ();
		result ["xp"].AsFloat = 0;
		result ["coin"] = 0.ToString();
		JSONClass keyData = new JSONClass();
		keyData["updateSetting"].AsBool = true;
		keyData["dataValue"].AsInt = addFriend;
		// Both entries are numbers with inc set, so the server adds dataValue to the stored value.
		keyData["dataType"] = "number";
		keyData["inc"] = "true";
		result["friendcount"] = keyData;
		keyData = new JSONClass();
		keyData["updateSetting"].AsBool = true;
		keyData["dataValue"].AsInt = addLoadDay;
		keyData["dataType"] = "number";
		keyData["inc"] = "true";
		result["loadday"] = keyData;
		Debug.Log ("Json:" + result.ToString ());
		GameServer.reportBattle (result, OnBattleReport);
	}

	/// <summary>
	/// After the report arrives, asks the server to refresh daily progress.
	/// </summary>
	private void OnBattleReport(string error, JSONClass message)
	{
		GameServer.dailyDoneQuery (OnDailyUpdated);
	}
	private void OnDailyUpdated(string error, string message)
	{
	}
	#endregion
}
