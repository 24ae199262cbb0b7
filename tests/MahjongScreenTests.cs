/*
 * Drives the shared mahjong screens through Session, which loads the named screens, runs scripted
 * steps such as wait, click, call, type, scroll and active, and reads back labels, sprites and
 * visibility. Effects are checked where they land: game starts in the log of
 * MjGameControl.instance, and money, experience and items in MjSave.instance and the GameServer
 * tables. Every test builds its own Session before its first step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZallaDexLogin;
using static Session;

/// <summary>The shared mahjong screens, placed with the player's open option.</summary>
public class MahjongScreenTests
{
	/// <summary>
	/// Read on every access instead of cached, so each assertion sees the instance in place at that
	/// moment.
	/// </summary>
	static MjGameControl Game
	{
		get { return MjGameControl.instance; }
	}

	[Fact]
	public void TheMainHallStartsAnOpenStageAndPaysForIt()
	{
		var s = new Session("MainHall", "MjHUD", "MjGameControl");
		s.Run("wait 0.1");
		// The 6 read here as the de value is the amount the start below takes from the 50000
		// balance.
		Assert.Equal(new[] { "2", "6" }, new[] { Label("MainHall/m_ItemList[0]/m_TaiValue"), Label("MainHall/m_ItemList[0]/m_DeValue") });
		// Item 1 shows an unmet condition, so its click must start nothing and leave the log
		// empty.
		Assert.Equal("1/2", Label("MainHall/m_ItemList[1]/m_Condition"));
		Assert.Equal("250", Label("MainHall/m_ItemList[1]/m_needCoin"));
		s.Run("click MainHall/m_ItemList[1]");
		Assert.Empty(Game.log);
		s.Run("click MainHall/m_ItemList[0]");
		// Single also fails if the earlier click on the locked item had logged a start.
		Assert.Equal("start SinglePlayer stage 1 extra -1 god mode 0 ai 2 3 deal-odds rules", Game.log.Single());
		Assert.Equal(50000 - 6, MjSave.instance.coin);
		// The charge has to reach both the local save and the server's player stats.
		Assert.Equal(50000 - 6, GameServer.playerStats["coin"].AsInt);
		// 1600 XP is past the 1,500 the profile screen shows as the level 5 target, so the level
		// reads 6 while the XP total is kept.
		Assert.Equal(1600, GameServer.playerStats["xp"].AsInt);
		Assert.Equal((6, 1600), (MjSave.instance.level, MjSave.instance.xp));
		// Starting a game hides the HUD.
		Assert.False(Shown("MjHUD"));
	}

	[Fact]
	public void SpecialStagesStartTheirModes()
	{
		var s = new Session("P5UI_301_InTime", "MjHUD", "MjGameControl");
		s.Run("wait 0.1");
		Assert.Equal("500coins", Label("P5UI_301_InTime/m_ItemList[0]/m_NeedCoin"));
		Assert.Equal("1,000", Label("P5UI_301_InTime/m_ItemList[2]/m_TaiValue"));
		s.Run("click P5UI_301_InTime/m_ItemList[2]");
		// Item 2 starts a match rather than a single-player game, with extra 9, and costs 3000
		// coins.
		Assert.Equal("start SingleMatch stage 0 extra 9 god mode 0 ai 2 2 deal-odds rules", Game.log.Last());
		Assert.Equal(50000 - 3000, MjSave.instance.coin);
		// Item 1 differs from item 2 in the mode it starts and in god mode 1; its cost is not
		// checked.
		s.Run("click P5UI_301_InTime/m_ItemList[1]");
		Assert.Equal("start SinglePlayer stage 0 extra 9 god mode 1 ai 2 2 deal-odds rules", Game.log.Last());
		// Without the credits this mode needs, the call only shows a message and logs no third
		// start, so the count stays at 2.
		s.Run("call P5UI_301_InTime StartGodMode2");
		Assert.Equal("Not enough credits", Label("TextEffect"));
		Assert.Equal(2, Game.log.Count);
	}

	[Fact]
	public void TheNormalListStartsASinglePlayerGame()
	{
		var s = new Session("P5UI_300_NormalGame", "MjHUD", "MjGameControl");
		s.Run("wait 0.1");
		Assert.Equal("Normal Stage Three", Label("P5UI_300_NormalGame/m_ItemList[2]/m_Title"));
		s.Run("click P5UI_300_NormalGame/m_ItemList[1]");
		Assert.StartsWith("start SinglePlayer", Game.log.Single());
	}

	[Fact]
	public void ACompleteMissionPaysAndTheNextIsLoaded()
	{
		var s = new Session("P5UI_310_Mission");
		// 3/3 marks the mission complete, which makes the receive button usable.
		Assert.Equal("Win games\n(3/3)", Label("P5UI_310_Mission/m_MissionInfo"));
		Assert.Equal(new[] { "2,000", "150" }, new[] { Label("P5UI_310_Mission/CoinValue"), Label("P5UI_310_Mission/ExpValue") });
		s.Run("click P5UI_310_Mission/m_ReceiveButton");
		// The 2,000 reward on a 50000 balance gives 52000.
		Assert.Equal(52000, MjSave.instance.coin);
		// The bracketed hex codes are NGUI colour tags and [-] ends the last colour, so the label
		// keeps them as written.
		Assert.Equal("You earned [0000D4]150 [FF0000]XP\nYou earned [0000D4]2,000[-] coins", Label("TextEffect"));
		// Collecting loads the next mission into the same view.
		Assert.Equal("Play games\n(4/10)", Label("P5UI_310_Mission/m_MissionInfo"));
		// The harness refuses clicks on hidden objects and says so in its output.
		Assert.Contains("m_ReceiveButton is not shown", s.Run("click P5UI_310_Mission/m_ReceiveButton"));
		// Calling Collect directly, past the hidden button, must not pay again, so the balance
		// stays at 52000.
		s.Run("call P5UI_310_Mission Collect");
		Assert.Equal(52000, MjSave.instance.coin);
	}

	[Fact]
	public void TheRankScreenSwitchesBoardsAndListsAndWindowsOverTheRows()
	{
		var s = new Session("P5UI_220_Rank");
		s.Run("wait 0.1");
		Assert.Equal("5", Label("P5UI_220_Rank/m_RankValue"));
		Assert.Equal("50,000", Label("P5UI_220_Rank/m_CompareValue"));
		Assert.Equal("990K", Label("P5UI_220_Rank/m_ItemList[0]/m_CompareValue"));
		Assert.Equal(new[] { "TLE00000", "TLE00012" }, new[] { 0, 1 }.Select(i => Get<UISprite>("P5UI_220_Rank/m_ItemList[" + i + "]/m_Title").spriteName));
		s.Run("call P5UI_220_Rank SetPanel 1");
		// Board 1 has three entries, so the fourth row object is hidden.
		Assert.Equal(new[] { "Cindy", "Amber", "Guest" }, Enumerable.Range(0, 3).Select(i => Label("P5UI_220_Rank/m_ItemList[" + i + "]/m_PlayerName")));
		Assert.False(Shown("P5UI_220_Rank/m_ItemList[3]"));
		// Board 4, reached through board 0, ranks the player 7th and shows 25 as the top row's
		// compare value.
		s.Run("call P5UI_220_Rank SetPanel 0", "call P5UI_220_Rank SetPanel 4");
		Assert.Equal("7", Label("P5UI_220_Rank/m_RankValue"));
		Assert.Equal("25", Label("P5UI_220_Rank/m_ItemList[0]/m_CompareValue"));
		// Scrolling by 250 moves the window over the rows, so the first row object now shows rank
		// 2.
		s.Run("scroll P5UI_220_Rank/m_ScrollPanel 250", "wait 0.1");
		Assert.Equal("2", Label("P5UI_220_Rank/m_ItemList[0]/m_Rank"));
	}

	[Fact]
	public void TheCheckInCalendarClaimsTodayOnOpening()
	{
		var s = new Session("CheckinTab", "MjHUD");
		Assert.Equal("x2,000", Label("CheckinTab/buttons[3]/qtyLabel"));
		Assert.Equal("x20,000", Label("CheckinTab/buttons[27]/qtyLabel"));
		// Opening the tab claimed today's reward: buttons[3] is ticked and the next day is not,
		// and 2,000 was added to 50000.
		Assert.True(Get<UISprite>("CheckinTab/buttons[3]/tick").enabled);
		Assert.False(Get<UISprite>("CheckinTab/buttons[4]/tick").enabled);
		Assert.Equal(52000, MjSave.instance.coin);
		Assert.Equal("You earned  2,000 coins", Label("TextEffect"));
		// A day not yet reached only shows its tooltip and pays nothing.
		s.Run("click CheckinTab/buttons[6]");
		Assert.Equal("gems", UITooltip.shownText);
		Assert.Equal(52000, MjSave.instance.coin);
	}

	[Fact]
	public void FriendPanelsAcceptDeleteSearchAddCancelAndOpenTheMailForm()
	{
		var s = new Session("ExistFriendPanel", "SearchFriendPanel", "InviteFriendPanel");
		const string rows = "MjFriend/ExistFriendPanel/m_DataScrollView/myPanel";
		Assert.Equal(new[] { "Amber", "12", "Last seen 30 minutes ago" }, new[] { "m_nickName", "m_level", "m_cooldown" }.Select(l => Label(rows + "/buttons[0]/" + l)));
		// Row 2 is an incoming request, so it offers accept; accepting swaps that for delete.
		Assert.True(Shown(rows + "/buttons[2]/m_acceptButton"));
		s.Run("click " + rows + "/buttons[2]/m_acceptButton");
		Assert.True(Shown(rows + "/buttons[2]/m_deleteButton"));
		// Deleting needs the confirmation, and afterwards the next friend moves up into row 0.
		s.Run("click " + rows + "/buttons[0]/m_deleteButton", "click ConfirmationWindow/YesButton");
		Assert.Equal("Cindy", Label(rows + "/buttons[0]/m_nickName"));
		s.Run("call " + rows + "/buttons[0] OnMailButtonClick");
		// The mail form opens with the friend's id written in dot-separated groups of three
		// digits.
		Assert.Equal("200.000.003", Get<UIInput>("MjFriend/ExistFriendPanel/sendMail/receiverID").value);
		const string search = "MjFriend@1/SearchFriendPanel";
		// Typing a fragment and calling the search fills the search panel's rows.
		s.Run("type " + search + "/m_SearchInput hu", "call " + search + " OnSearchButtonClick");
		Assert.Equal("Hugo", Label(search + "/m_DataScrollView/myPanel/buttons[0]/m_nickName"));
		s.Run("click " + search + "/m_DataScrollView/myPanel/buttons[0]/m_inviteButton");
		const string invites = "MjFriend@2/InviteFriendPanel";
		// After the cancel click the invite is still in the server's invite list and still shown
		// on the panel.
		s.Run("click " + invites + "/m_DataScrollView/myPanel/buttons[0]/m_cancelButton");
		Assert.Equal(new[] { "Hugo|TLE00009" }, GameServer.InviteList.Select(f => f.nick));
		Assert.Equal("Hugo", Label(invites + "/m_DataScrollView/myPanel/buttons[0]/m_nickName"));
	}

	[Fact]
	public void TheBankUpgradesWhenPaidAndCollectsWhatItMade()
	{
		var s = new Session("MjBank", "MjHUD");
		Assert.Equal("Lv2", Label("MjBank/lvLabel"));
		Assert.Equal("PIC21104", Get<UISprite>("MjBank/coinSprites[2]").spriteName);
		Assert.Equal("PIC21103", Get<UISprite>("MjBank/coinSprites[3]").spriteName);
		// Level 2 makes 50 coins an hour; the second number is the rate at the next level.
		Assert.Equal("Coins per hour\n50\nNext level\n200", Label("MjBank/des"));
		// The production timer is counting down from four hours.
		Assert.StartsWith("3:59:", Label("MjBank/timerLabel"));
		// One coin short of the 2,000 upgrade cost, so the confirmation is accepted but the
		// upgrade is refused.
		MjSave.instance.coin = 1999;
		s.Run("click MjBank/upgradeButton", "click ConfirmationWindow/YesButton");
		Assert.Equal("Not enough coins", Label("TextEffect"));
		MjSave.instance.coin = 2000;
		// With exactly the cost the confirmation shows 2,000 and the upgrade goes through, leaving
		// 0 coins.
		s.Run("click MjBank/upgradeButton");
		Assert.Equal("2,000 coins", Label("ConfirmationWindow/Cost"));
		s.Run("click ConfirmationWindow/YesButton");
		Assert.Equal("Lv3", Label("MjBank/lvLabel"));
		Assert.Equal(0, MjSave.instance.coin);
		// Collecting pays what the bank made and resets the first coin sprite.
		s.Run("call MjBank Collect");
		Assert.Equal(600, MjSave.instance.coin);
		Assert.Equal("PIC21103", Get<UISprite>("MjBank/coinSprites[0]").spriteName);
	}

	[Fact]
	public void TheProfileShowsTheStatsAndBindingPaysForFacebook()
	{
		var s = new Session("MjProfile");
		Assert.Equal("Name\n   Guest\nLevel \n   5\nXP\n   1,200/1,500\nMost coins\n   60,000\nBiggest win\n   8,000\nWins\n   1", Label("MjProfile/playerStats"));
		// The first binding pays 100 coins and hides its button.
		s.Run("click MjProfile/fbBindButton");
		Assert.False(Shown("MjProfile/fbBindButton"));
		Assert.Equal(50100, MjSave.instance.coin);
		// The second binding hides its button too but pays nothing more.
		s.Run("click MjProfile/gBindButton");
		Assert.False(Shown("MjProfile/gBindButton"));
		Assert.Equal(50100, MjSave.instance.coin);
	}

	[Fact]
	public void TheRoomListJoinsOpenRoomsAndAsksToAddAStrangersHost()
	{
		var s = new Session("MjRoomList", "MjGameControl");
		const string room = "MjRoomList/template(Clone)";
		Assert.Equal(new[] { "Public", "1 game", "15 s a turn", "3 more players" }, new[] { "availLable", "roundLabel", "timeLabel", "playerCountLabel" }.Select(l => Label(room + "/" + l)));
		// The room at @3 has no seats left.
		Assert.Equal("Full", Label(room + "@3/playerCountLabel"));
		// Of the three clicks only the two open rooms are joined; the full one is refused.
		s.Run("click " + room, "click " + room + "@1", "click " + room + "@3");
		Assert.Equal(2, Game.log.Count(l => l.StartsWith("join room")));
		// The host of room @2 is not a friend, so joining first asks to add them.
		s.Run("click " + room + "@2");
		Assert.Equal("Add the host as a friend first?", Label("ConfirmationWindow/Message"));
		// Yes adds the host to the invite list, and ShowPlayers lists the host apart from the
		// other players, who are joined by " ; ".
		s.Run("click ConfirmationWindow/YesButton", "call " + room + "@2 ShowPlayers");
		Assert.Contains(GameServer.InviteList, f => f.id == 200000007);
		Assert.Equal(new[] { "Gina", "Hugo ; Ivy" }, new[] { Label("MjRoomList/showPlayer/host"), Label("MjRoomList/showPlayer/players") });
	}

	[Fact]
	public void ACustomMatchIsCreatedWithTheChosenOptions()
	{
		var s = new Session("CustomizeMatch", "MjGameControl");
		s.Run("wait 0.1", "click CustomizeMatch/typeButtons[1]", "click CustomizeMatch/timeLimitButtons[2]");
		// Only the chosen type button shows its On sprite.
		Assert.Equal(new[] { "SetBtn_Off", "SetBtn_On" }, new[] { 0, 1 }.Select(i => Get<UISprite>("CustomizeMatch/typeButtons[" + i + "]").spriteName));
		s.Run("call CustomizeMatch Confirm");
		// Confirming creates one game with type 1, 1 game and time limit 2, and sets the static
		// prepared mode.
		Assert.Equal("create game type 1 games 1 time 2", Game.log.Single());
		Assert.Equal(GameMode.CustomMatch, MjGameControl.preparedMode);
	}

	[Fact]
	public void APowerUpIsUsableOnlyWithStockAndIsSpentOnTheGame()
	{
		var s = new Session("CheatControl", "MjGameControl");
		// With none owned the use button's collider is off, so the harness reports the tap as not
		// taken.
		s.Run("click CheatControl/SPY002");
		Assert.Equal("Owned: 0", Label("CheatControl/qty"));
		Assert.Contains("useButton does not take taps", s.Run("click CheatControl/useButton"));
		s.Run("click CheatControl/SPY001");
		Assert.Equal("Peek\nSee 8 tiles of every opponent", Label("CheatControl/descrption"));
		Assert.True(Get<Collider>("CheatControl/useButton").enabled);
		s.Run("click CheatControl/useButton");
		// Using an owned item spends one from the server's stock, logs its effect in the game and
		// closes the panel.
		Assert.Equal(1, GameServer.ItemList["SPY001"].AsInt);
		Assert.Equal("player 1 spied: 8 tiles shown", Game.log[0]);
		Assert.False(Shown("CheatControl"));
	}

	[Fact]
	public void AStartingHandItemIsSetAndSpent()
	{
		var s = new Session("StartHandControl", "MjGameControl");
		// SelectSkill takes the item's object path as its argument and selects it as a click
		// would.
		s.Run("call StartHandControl SelectSkill StartHandControl/SH001");
		Assert.Equal("Owned: 2", Label("StartHandControl/qty"));
		s.Run("click StartHandControl/useButton");
		// The item is kept for the next game on a static field and spent from the stock, 2 owned
		// leaving 1.
		Assert.Equal("SH001", MjGameControl.startCheat);
		Assert.Equal(1, GameServer.ItemList["SH001"].AsInt);
	}

	[Fact]
	public void TheSettingsBarSlidesAndItsSettingsCycleAndAreSaved()
	{
		var s = new Session("SysSettingBar");
		s.Run("click SysSettingBar/m_SettingButton", "wait 0.1");
		// 0.1 s after the click the panel is partway through its slide, strictly between its end
		// positions.
		Assert.InRange(Find("SysSettingBar/m_MovePanel").transform.localPosition.x, -299f, -1f);
		s.Run("wait 1");
		// After a further second it has stopped in the open state.
		Assert.Equal(SysSettingBar.MoveState.OpenStop, Get<SysSettingBar>("SysSettingBar").m_State);
		s.Run("click SysSettingBar/m_MusicButton");
		var steps = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			// Each pass advances speed and language by one step; after three passes both are back
			// at speed 1 and English.
			s.Run("click SysSettingBar/m_SpeedButton", "click SysSettingBar/m_LanguageButton");
			steps.Add(Label("SysSettingBar/m_speedValue") + " " + SystemSettings.SettingData.instance.language + " " + TextLocalization.Language.text("unlockok"));
			// Speed 2 is applied as a time scale of 2.
			if (i == 0)
				Assert.Equal(2f, Time.timeScale);
		}
		Assert.Equal(new[] { "2 jp 解除しました！", "3 zh-tw 已解鎖！", "1 en Unlocked!" }, steps);
		Assert.Equal(1f, Time.timeScale);
		s.Run("click SysSettingBar/LanguageButton_zh-tw");
		Assert.Equal(("OFF", "zh-tw"), (Label("SysSettingBar/m_musicSwitch"), SystemSettings.SettingData.instance.language));
		// The settings are written to PlayerPrefs as JSON, with music off stored as a volume of 0.
		Assert.Contains("\"musicVolume\":0,\"sfxVolume\":1,\"sensitivity\":1", PlayerPrefs.GetString("MjSave.settings"));
		s.Run("click SysSettingBar/m_BackWallButton", "wait 1");
		// The back wall closes the bar, and once the slide ends its function group is hidden.
		Assert.False(Shown("SysSettingBar/m_fuctionGroup"));
	}

	[Fact]
	public void TitlesAreGreyUntilOwnedAndShowTheirTooltip()
	{
		var s = new Session("TitlePanel");
		Assert.Equal(MjConfig.Instance.titleBack.Count - 1, Find("TitlePanel").transform.childCount);
		// The template stays white while each clone is grey until its title is owned.
		Assert.Equal(Color.white, Get<UISprite>("TitlePanel/template/sprite").color);
		Assert.Equal(Color.grey, Get<UISprite>("TitlePanel/template(Clone)/sprite").color);
		s.Run("click TitlePanel/template(Clone)");
		// A clone's tooltip shows its title key.
		Assert.Equal("TLE00002", UITooltip.shownText);
		GameServer.ItemList["TLE00002"].AsInt = 1;
		// The granted title shows once the panel is reactivated, when its sprite turns white.
		s.Run("active TitlePanel false", "active TitlePanel true");
		Assert.Equal(Color.white, Get<UISprite>("TitlePanel/template(Clone)/sprite").color);
	}

	[Fact]
	public void AWallpaperAndATileBackAreAppliedAndSaved()
	{
		var s = new Session("P5UI_DeskTab", "P5UI_FlowerTab", "MjTextureController");
		// Left then Apply picks and saves the second wallpaper.
		s.Run("wait 0.5", "click P5UI_DeskTab/m_LeftButton", "click P5UI_DeskTab/m_ApplyButton");
		Assert.Equal("PICITD02", MjSave.instance.wallpaper);
		s.Run("click P5UI_FlowerTab/m_ScrollView/m_ItemList[0](Clone)", "click P5UI_FlowerTab/m_ApplyButton");
		Assert.Contains("\"wallpaper\":\"PICITD02\",\"tile\":\"PICITP02\"", PlayerPrefs.GetString("MjSave.settings"));
		// Another account owns none of them: the tabs open again on the default.
		s.Run("active P5UI_DeskTab false", "active P5UI_FlowerTab false");
		GameServer.ItemList = new SimpleJSON.JSONClass();
		// With no owned items the tabs must still open and apply without throwing, and both fall
		// back to their first entries.
		Assert.DoesNotContain("Exception", s.Run("active P5UI_DeskTab true", "active P5UI_FlowerTab true", "wait 0.5", "click P5UI_DeskTab/m_ApplyButton", "click P5UI_FlowerTab/m_ApplyButton"));
		Assert.Equal(("PICITD01", "PICITP01"), (MjSave.instance.wallpaper, MjSave.instance.tile));
	}

	[Fact]
	public void TheHudShowsTheSaveAndOpensTheCalendarThenTheMail()
	{
		var s = new Session("MjHUD");
		s.Run("call MjHUD Init");
		// The HUD reads the save: name, level, coins, stones and credits.
		Assert.Equal(new[] { "Guest", "5", "50,000", "150", "30" }, new[] { "m_PlayerName", "m_LevelValue", "m_CoinValue", "m_StoneValue", "creditLabel" }.Select(l => Label("MjHUD/" + l)));
		// Init shows the check-in calendar first; the mail panel appears only once that is closed.
		Assert.True(Shown("MjHUD/checkinPanel"));
		s.Run("active MjHUD/checkinPanel false");
		Assert.True(Shown("MjHUD/mailPanel"));
		// updateHUD picks up the 2,000 coins the calendar paid.
		s.Run("call MjHUD updateHUD");
		Assert.Equal("52,000", Label("MjHUD/m_CoinValue"));
		s.Run("call MjHUD Logout");
		Assert.Equal("Log out? Guest progress is kept on this device only.", Label("ConfirmationWindow/Message"));
	}

	[Fact]
	public void TheActivityBannerLogsItsKey()
	{
		var s = new Session("P5UI_Act");
		s.Run("wait 0.1");
		Assert.Equal("Go To ZALLADEX", Label("P5UI_Act/m_TitleMessage"));
		// The banner click writes its key to the output.
		Assert.Contains("key = http://www.studio.example/", s.Run("click P5UI_Act/m_BannerButton"));
	}
}
