/*
 * Checks the lobby's menus end to end. LoggedIn starts a fresh player on a new save and server and
 * logs in as a guest, and each fact then clicks, types, calls methods and waits through command
 * lines. Results are read from three places: labels and counters on screen, MjSave's saved values,
 * and GameServer's lists and stats. Some facts set server values or private fields directly to
 * reach cases that play would reach only slowly. The guest's reset state fixes the numbers used
 * throughout: level 5, 52000 coins, 150 gems and four friends.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using ZallaDexLogin;
using static Session;

/// <summary>The slot game's menus, driven through the player.</summary>
public class SlotMenuTests
{
	const string Acc = SGC + "/m_AccInfo";
	const string Friends = SGC + "/m_FriendMenu";

	/// <summary>
	/// The seed, when given, fixes the random draws for facts that go on to spin.
	/// </summary>
	static Session LoggedIn(int? seed = null)
	{
		var s = new Session(seed);
		s.Login();
		return s;
	}

	[Fact]
	public void AccountInfoShowsTheProfile()
	{
		Session s = LoggedIn();
		s.Run("click " + SGC + "/m_LobbyPlayer/m_AccInfoButton");
		Assert.Equal("4", Label(Acc + "/m_FriendCount"));
		Assert.Equal("5", s.Number(Acc + "/m_PlayerLevel"));
		// 200 of the level's 500 xp gives the bar 200 / 500 = 0.4. The comparison allows a
		// difference in the third decimal place.
		Assert.Equal(0.4f, Get<UIProgressBar>(Acc + "/m_ExpBar").value, 3);
		Assert.Equal("200/500", Label(Acc + "/m_ExpValue"));
		Assert.Equal("52000", s.Number(Acc + "/m_CoinValue"));
		Assert.Equal("150", s.Number(Acc + "/m_StoneValue"));
	}

	[Fact]
	public void RenameRefusesAnEmptyNameAndChangesTheServersNick()
	{
		Session s = LoggedIn();
		// An empty name is refused with a message before the server is asked. A typed name then
		// changes the server's nick, the lobby label and the account label together.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_AccInfoButton", "click " + Acc + "/m_RenameButton", "click " + SGC + "/m_ResetPlayerName/m_CheckButton");
		Assert.Equal("Name must not be empty", Message);
		s.Run("click " + Acc + "/m_RenameButton", "type " + SGC + "/m_ResetPlayerName/m_Input Maxi", "click " + SGC + "/m_ResetPlayerName/m_CheckButton");
		Assert.Equal("Your name is now Maxi", Message);
		Assert.Equal("Maxi", GameServer.playerInfo.nick);
		Assert.Equal("Maxi", Label(SGC + "/m_LobbyPlayer/m_PlayerName"));
		Assert.Equal("Maxi", Label(Acc + "/m_PlayerName"));
	}

	[Fact]
	public void TheAccountCodeIsShownAndItsPictureSaved()
	{
		Session s = LoggedIn();
		s.Run("click " + SGC + "/m_LobbyPlayer/m_AccInfoButton", "click " + Acc + "/m_ShowAccButton");
		// The code card shows the guest's 9-digit ID and its code, which is the same code the ID
		// login accepts.
		Assert.Equal("123456789", Label(SGC + "/m_ShowMCode/m_uid"));
		Assert.Equal("k7m2q9", Label(SGC + "/m_ShowMCode/m_mCode"));
		s.Run("click " + SGC + "/m_ShowMCode/m_PrintButton");
		Assert.Equal("Account card saved to the gallery", Message);
	}

	[Fact]
	public void BindingHidesTheBindButtonsAndTheLoadingScreen()
	{
		Session s = LoggedIn();
		// Each bind hides its own button once linked. The loading overlay is hidden again after
		// each answer.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_AccInfoButton", "click " + Acc + "/m_FbBindButton");
		Assert.False(Shown(Acc + "/m_FbBindButton"));
		Assert.Equal("Facebook linked", Message);
		Assert.False(Shown("LoadScreen/Overlay"));
		s.Run("click " + Acc + "/m_GpBindButton");
		Assert.False(Shown(Acc + "/m_GpBindButton"));
		Assert.False(Shown("LoadScreen/Overlay"));
	}

	[Fact]
	public void LogoutReloadsTheSceneAtTheLoginMenu()
	{
		Session s = LoggedIn();
		// The game control is held across the logout. After the reload, Unity's == reports the
		// destroyed object as null. The saved login key is also gone, so the login menu shows.
		GameObject before = Find(SGC);
		s.Run("click " + SGC + "/m_LobbyPlayer/m_AccInfoButton", "click " + Acc + "/m_LogoutButton", "click " + SGC + "/m_LogoutAcc/m_CheckButton", "wait 2");
		Assert.True(before == null);
		Assert.True(Shown(SGC + "/m_LoginMenu"));
		Assert.False(PlayerPrefs.HasKey("log"));
	}

	[Fact]
	public void CoinsAreBoughtWithGemsThroughTheServersExchange()
	{
		Session s = LoggedIn();
		// Item 1 trades 100 gems for 100,000 coins: 52000 → 152000 and 150 → 50. Item 2 needs more
		// than the 50 left, so the server's gems stay at 50.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_ShopButton", "click " + SGC + "/m_ShopMenu/m_BuyCoinItem[1]");
		Assert.Equal("Buy 100,000 coins?", Label(SGC + "/m_CheckBuyCoin100/m_message"));
		s.Run("click " + SGC + "/m_CheckBuyCoin100/m_CheckButton");
		Assert.Equal("152000", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		Assert.Equal("50", s.Number(SGC + "/m_LobbyPlayer/m_Stone"));
		Assert.Equal(50, MjSave.instance.gem);
		s.Run("click " + SGC + "/m_ShopMenu/m_BuyCoinItem[2]", "click " + SGC + "/m_CheckBuyCoin600/m_CheckButton");
		Assert.Equal("Not enough gems", Message);
		Assert.Equal(50, GameServer.playerStats["gem"].AsInt);
	}

	[Fact]
	public void BuyingGemsGoesToTheBillingServiceWhichAnswersUnpaid()
	{
		Session s = LoggedIn();
		long gems = MjSave.instance.gem;
		// The billing service answers unpaid at once, so the gems do not move. They rise by 600
		// only when CompletePurchase is called with the same product id.
		string output = s.Run("click " + SGC + "/m_LobbyPlayer/m_ShopButton", "click " + SGC + "/m_ShopMenu/m_BuyStoneItem[1]");
		Assert.Contains("p5cfslot.gem.60: payment not completed", output);
		Assert.Equal(gems, MjSave.instance.gem);
		ZalladexIAP.IapController.instance.CompletePurchase("p5cfslot.gem.60");
		Assert.Equal(gems + 600, MjSave.instance.gem);
	}

	[Fact]
	public void CollectingATrophyPaysItsRewardAndLocksTheRow()
	{
		Session s = LoggedIn();
		// The wait lets the mission list fill after its report request is printed.
		string output = s.Run("click " + SGC + "/m_LobbyPlayer/m_MissionButton", "wait 0.1");
		Assert.Contains("battle report", output);
		const string row = SGC + "/m_MissionMenu/m_Trophy/button";
		Assert.Equal("Spin 10 times", Label(row + "/desLabel"));
		// The progress label is read from the cloned row, while the first row keeps the original
		// name.
		Assert.Equal("(2/20)", Label(SGC + "/m_MissionMenu/m_Trophy/button(Clone)/collectLabel"));
		s.Run("click " + row + "/collectButton");
		// Collecting pays 3,000, so 52000 → 55000. The row's label then reads collected, and its
		// button takes no further taps.
		Assert.Equal("You earned  3,000 coins", Message);
		Assert.Equal("Collected", Label(row + "/collectLabel"));
		Assert.Contains("collectButton does not take taps", s.Run("click " + row + "/collectButton"));
		Assert.Equal("55000", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
	}

	[Fact]
	public void MailIsReadCollectedAndDeleted()
	{
		Session s = LoggedIn();
		const string mail = SGC + "/m_MailMenu";
		Assert.True(Shown(SGC + "/m_LobbyPlayer/m_MailNoReadMark"));
		// Opening mail 0 marks it read on the server and fills the content with its sender,
		// subject and date, ending with the attachment.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_MailButton", "click " + mail + "/m_MailItem[0]/m_ItemButton");
		Assert.Equal("Welcome gift", Label(mail + "/m_MailItem[0]/m_Title"));
		Assert.StartsWith("From: GM\nSubject: Welcome gift\nDate: 2026-12-01\n", Label(mail + "/m_ContentText"));
		Assert.EndsWith("Attachment:\ncoins 5,000", Label(mail + "/m_ContentText"));
		Assert.True(GameServer.Mail[0].isRead);
		// Collecting the attachment adds 5,000 to both counts. The HUD follows the server, 52000 →
		// 57000, while the save reads 55000.
		s.Run("click " + mail + "/m_FunButton");
		Assert.Equal("57000", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		Assert.Equal(55000, MjSave.instance.coin);
		// Deleting mail 1 leaves mids 11, 13 and 14, so the next mail moves into slot 1. An
		// immediate second delete removes nothing, keeps three mails and plays the Sounds[6] cue.
		s.Run("click " + mail + "/m_MailItem[1]/m_ItemButton", "click " + mail + "/m_DelButton");
		Assert.Equal(new[] { 11, 13, 14 }, GameServer.Mail.Select(m => m.mid));
		Assert.Equal("New machine", Label(mail + "/m_MailItem[1]/m_Title"));
		s.Run("click " + mail + "/m_DelButton");
		Assert.True(Get<AudioSource>(SGC + "/m_AudioContor/m_Sounds[6]").isPlaying);
		Assert.Equal(3, GameServer.Mail.Length);
	}

	[Fact]
	public void WritingMailChecksTheFormAndChargesTheGiftWithItsFee()
	{
		Session s = LoggedIn();
		const string form = SGC + "/m_MailMenu/m_WriteMail";
		// Send checks the form in order: a 9-digit receiver, a subject, a message, then enough
		// coins, and each failure stops with its own message. The typed ID is regrouped with dots.
		// A gift of 1000 costs 1050 with its fee, so 52000 → 50950. The form then closes and
		// reopens from the write button.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_MailButton", "click " + SGC + "/m_MailMenu/m_WriteButton", "type " + form + "/receiverID 20000000", "call " + form + " Send");
		Assert.Equal("The receiver ID has 9 digits", Message);
		s.Run("type " + form + "/receiverID 200000001", "call " + form + " Send");
		Assert.Equal("200.000.001", Get<UIInput>(form + "/receiverID").value);
		Assert.Equal("Write a subject", Message);
		s.Run("type " + form + "/subject Hello", "call " + form + " Send");
		Assert.Equal("Write a message", Message);
		s.Run("type " + form + "/message Good luck", "type " + form + "/coin 100000", "call " + form + " Send");
		Assert.Equal("Not enough coins", Message);
		s.Run("type " + form + "/coin 1000", "call " + form + " Send");
		Assert.Equal("Mail sent, cost 1050", Message);
		Assert.Equal("50950", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		Assert.False(Shown(form));
		s.Run("click " + SGC + "/m_MailMenu/m_WriteButton");
		Assert.True(Shown(form));
	}

	[Fact]
	public void SettingsSwitchAndAreKeptAndTheLanguageLoadsTheServersTexts()
	{
		Session s = LoggedIn();
		const string menu = SGC + "/m_SystemMenu";
		// Turning music and sound off shows the ban marks and sets Music[0] to volume 0. Each
		// language press switches between zh-tw and en and loads that language's texts from the
		// server.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_SettingButton", "click " + menu + "/m_MusicButton", "click " + menu + "/m_SoundButton");
		Assert.True(Shown(menu + "/m_MusicBan"));
		Assert.Equal(0f, Get<AudioSource>(SGC + "/m_AudioContor/m_Music[0]").volume);
		s.Run("click " + menu + "/m_LangButton");
		Assert.Equal(("zh-tw", "已解鎖！"), (SystemSettings.SettingData.instance.language, TextLocalization.Language.text("unlockok")));
		s.Run("click " + menu + "/m_LangButton");
		Assert.Equal("en", SystemSettings.SettingData.instance.language);
		Assert.Equal("Unlocked!", TextLocalization.Language.text("unlockok"));
		s.Run("click " + menu + "/m_LangButton");
		// The third press left zh-tw. Start clears the text table, so the zh-tw text after it
		// shows the saved language was loaded again. Both bans are kept across the restart as
		// well.
		s.Start();
		Assert.Equal("已解鎖！", TextLocalization.Language.text("unlockok"));
		s.Run("click " + SGC + "/m_StartMenu/m_StartButton", "wait 2", "click " + SGC + "/m_LobbyPlayer/m_SettingButton");
		Assert.True(Shown(menu + "/m_MusicBan"));
		Assert.True(Shown(menu + "/m_SoundBan"));
	}

	[Fact]
	public void AnInquiryIsAnsweredOnTheBoard()
	{
		Session s = LoggedIn();
		// An empty inquiry only plays the Sounds[6] cue. A typed one goes on the board under the
		// player's name, followed by the reply in its colour markup.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_SettingButton", "click " + SGC + "/m_SystemMenu/m_InquiryButton", "click " + SGC + "/m_InquaryMenu/m_SendButton");
		Assert.True(Get<AudioSource>(SGC + "/m_AudioContor/m_Sounds[6]").isPlaying);
		s.Run("type " + SGC + "/m_InquaryMenu/m_Input The reels froze", "click " + SGC + "/m_InquaryMenu/m_SendButton");
		string name = Label(SGC + "/m_LobbyPlayer/m_PlayerName");
		Assert.Equal(new[] { name + ": The reels froze", "[FF0000]Thanks, we will reply soon.[-]" }, Get<UITextList>(SGC + "/m_InquaryMenu/m_TextBoard").lines);
	}

	[Fact]
	public void CreditsOpenAndEachLinkIsOpened()
	{
		Session s = LoggedIn();
		const string menu = SGC + "/m_SystemMenu";
		s.Run("click " + SGC + "/m_LobbyPlayer/m_SettingButton", "click " + menu + "/m_CreditButton");
		Assert.True(Shown(SGC + "/m_CreditMenu"));
		string output = s.Run("click " + SGC + "/m_LobbyPlayer/m_SettingButton", "click " + menu + "/m_HomePageButton", "click " + menu + "/m_FbPageButton", "click " + menu + "/m_GpPageButton");
		// Each of the three page buttons prints exactly one OpenURL line.
		Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("OpenURL: http")));
	}

	[Fact]
	public void FriendTabsListFriendsSearchRequestsAndTheOwnProfile()
	{
		Session s = LoggedIn();
		// Tab 0 lists the four friends. Tab 1's search refuses empty text and matches the typed
		// letters inside names, filling two results and hiding the third slot. Tab 2 lists pending
		// requests, and tab 3 shows the player's own coins of 52000 and best win of 8000.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_FriendButton");
		Assert.Equal("4", Label(Friends + "/m_FriendCount"));
		Assert.Equal("Amber|TLE00006", Label(Friends + "/Tab0Page/m_ExistFriendPage/m_ExistItem[0]/m_FriendName"));
		Assert.False(Shown(Friends + "/Tab0Page/m_NoResponsePage"));
		s.Run("click " + Friends + "/m_TabButton[1]", "click " + Friends + "/Tab1Page/m_NormalSeachButton");
		Assert.Equal("Type a name to search", Message);
		s.Run("type " + Friends + "/Tab1Page/m_SeachInput in", "click " + Friends + "/Tab1Page/m_NormalSeachButton");
		Assert.Equal("Cindy|TLE00012", Label(Friends + "/Tab1Page/m_SearchItem[0]/m_FriendName"));
		Assert.Equal("Gina", Label(Friends + "/Tab1Page/m_SearchItem[1]/m_FriendName"));
		Assert.False(Shown(Friends + "/Tab1Page/m_SearchItem[2]"));
		s.Run("click " + Friends + "/m_TabButton[2]");
		Assert.Equal("Elsa|TLE00003", Label(Friends + "/Tab2Page/m_RequireFriendPage/m_RequireItem[0]/m_FriendName"));
		s.Run("click " + Friends + "/m_TabButton[3]");
		Assert.Equal("52000", Label(Friends + "/Tab3Page/m_TotalEarn"));
		Assert.Equal("8000", Label(Friends + "/Tab3Page/m_MaxEarn"));
	}

	[Fact]
	public void FriendActionsChangeTheServersListsAndInvitesPay()
	{
		Session s = LoggedIn();
		const string page = Friends + "/Tab0Page/m_ExistFriendPage";
		// Agreeing to item 2 sets its friendship to 2 on the server and shows its send button, and
		// deleting item 0 brings the count to 3. A request to the first search hit is added.
		// Cancelling the first pending request then leaves only that new one. The invite pays
		// 3,000, so 52000 → 55000.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_FriendButton", "click " + page + "/m_ExistItem[2]/m_AgreeButton");
		Assert.Equal(2, GameServer.FriendList[2].friendship);
		Assert.True(Shown(page + "/m_ExistItem[2]/m_SendButton"));
		s.Run("click " + page + "/m_ExistItem[0]/m_DelButton");
		Assert.Equal("3", Label(Friends + "/m_FriendCount"));
		s.Run("click " + Friends + "/m_TabButton[1]", "type " + Friends + "/Tab1Page/m_SeachInput Bru", "click " + Friends + "/Tab1Page/m_NormalSeachButton", "click " + Friends + "/Tab1Page/m_SearchItem[0]/m_RequireButton");
		s.Run("click " + Friends + "/m_TabButton[2]", "click " + Friends + "/Tab2Page/m_RequireFriendPage/m_RequireItem[0]/m_CancelButton");
		Assert.Equal(new[] { "Bruno" }, GameServer.InviteList.Select(f => f.nick));
		Assert.Equal("Bruno", Label(Friends + "/Tab2Page/m_RequireFriendPage/m_RequireItem[0]/m_FriendName"));
		s.Run("click " + Friends + "/m_FbInviteButton");
		Assert.Equal("55000", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		Assert.Contains("[Facebook] share", s.Run("click " + Friends + "/m_FbShareButton"));
	}

	[Fact]
	public void LeaderboardsRankTheBestWinThenTheCoins()
	{
		Session s = LoggedIn();
		const string ladder = SGC + "/m_LadderMenu";
		// Tab 0 ranks by best win, where the guest's 8000 places 7th. Tab 1 ranks by coins, where
		// 52000 places 5th.
		s.Run("click " + SGC + "/m_LobbyMenu/m_LadderButton");
		Assert.Equal("7", s.Number(ladder + "/m_SelfItem/m_Rank"));
		Assert.Equal("8000", s.Number(ladder + "/m_SelfItem/m_EarnValue"));
		Assert.Equal("Gina", Label(ladder + "/m_Item[0]/m_PlayerName"));
		Assert.Equal("250000", s.Number(ladder + "/m_Item[0]/m_EarnValue"));
		s.Run("click " + ladder + "/m_TabButton[1]");
		Assert.Equal("5", s.Number(ladder + "/m_SelfItem/m_Rank"));
		Assert.Equal("52000", s.Number(ladder + "/m_SelfItem/m_EarnValue"));
		Assert.Equal("990000", s.Number(ladder + "/m_Item[0]/m_EarnValue"));
	}

	[Fact]
	public void TheGameMasterMenuAddsCoinsAndXpAndClearsCoins()
	{
		Session s = LoggedIn();
		const string gm = SGC + "/m_GmMenu";
		// The GM panel starts hidden, so it is activated first. m_AddGem1Button adds 100,000
		// coins, and the level button raises the level to 7, which also unlocks machine 3. The
		// clear sets coins to 0.
		s.Run("active " + gm + " true", "click " + gm + "/m_AddGem1Button");
		Assert.Equal("152000", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		s.Run("click " + gm + "/m_AddLevel1Button");
		Assert.Equal("Lv 7", Label(SGC + "/m_LobbyPlayer/m_PlayerLevel"));
		Assert.False(Shown(SGC + "/m_MachineMenu/m_Item[3]/m_LockRoot"));
		s.Run("click " + gm + "/m_CoinClearButton");
		Assert.Equal("0", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
	}

	[Fact]
	public void TheSlotHudRefreshesFromTheSaveAndLogsOutThroughAConfirmation()
	{
		Session s = LoggedIn();
		MjSave.instance.coin = 777;
		// Init rereads the save, so the value written straight into MjSave shows on the HUD.
		s.Run("call " + SGC + "/SlotHUD Init");
		Assert.Equal("777", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		// Logout asks first. No keeps the lobby, while Yes goes to the login menu and removes the
		// saved login key.
		s.Run("call " + SGC + "/SlotHUD Logout");
		Assert.Equal("Log out? Guest progress is kept on this device only.", Label("ConfirmationWindow/Message"));
		s.Run("click ConfirmationWindow/NoButton");
		Assert.True(Shown(SGC + "/m_MachineMenu"));
		s.Run("call " + SGC + "/SlotHUD Logout", "click ConfirmationWindow/YesButton");
		Assert.True(Shown(SGC + "/m_LoginMenu"));
		Assert.False(PlayerPrefs.HasKey("log"));
	}

	[Fact]
	public void ComingBackAfterMoreThanFifteenMinutesRestarts()
	{
		Session s = LoggedIn();
		// A short loss of focus resumes in the lobby. For the second one, suspendTime is set 16
		// minutes back, so regaining focus sees more than fifteen minutes gone and shows the start
		// menu.
		s.Run("focus false", "wait 1", "focus true");
		Assert.True(Shown(SGC + "/m_MachineMenu"));
		s.Run("focus false");
		FieldInfo suspended = typeof(SlotHUD).GetField("suspendTime", BindingFlags.Instance | BindingFlags.NonPublic);
		suspended.SetValue(Get<SlotHUD>(SGC + "/SlotHUD"), DateTime.Now.AddMinutes(-16));
		s.Run("focus true");
		Assert.True(Shown(SGC + "/m_StartMenu"));
	}

	[Fact]
	public void AfterASpinAnAdIsShownAndItsRewardCredited()
	{
		Session s = LoggedIn(2);
		// The spin ends with an interstitial, and its reward of 5 reaches both counts. The server
		// shows 52000 − 20 + 5, and the save shows 50005.
		string output = s.Run("click " + SGC + "/m_MachineMenu/m_Item[0]", "click " + SGC + "/m_GameRoom/m_Item[0]/m_RoomButton", "wait 2", "click " + SGC + "/m_SlotGameControl[0]/m_Main/m_SpinButton", "wait 4");
		Assert.Contains("[AdMob] interstitial shown", output);
		Assert.Equal(50000 + 5, MjSave.instance.coin);
		Assert.Equal(52000 - 20 + 5, GameServer.playerStats["coin"].AsLong);
	}
}
