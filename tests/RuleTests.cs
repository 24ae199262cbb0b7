/*
 * Checks single rules and error paths of the slot game, the save and texts, the mahjong
 * configuration and screens, and the ad gate, mostly through the same Session harness. Several
 * tests set GameServer or MjSave fields directly between steps to reach a branch, such as a low
 * balance, an old cooldown or a pending upgrade, and then reopen or call the screen so it reads
 * them again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelroTro;
using UnityEngine;
using Xunit;
using ZallaDexLogin;
using static Session;

/// <summary>The rules, branches and error paths the game rests on, part by part.</summary>
public class RuleTests
{
	// ---- the slot game ----

	[Fact]
	public void TheLoopScrollPlacesRowsFromTheTopAndRecyclesThemWhenDragged()
	{
		var s = new Session();
		s.Login();
		s.Run("click " + SGC + "/m_LobbyPlayer/m_MailButton", "wait 0.1");
		var scroll = Get<LoopScroll>(SGC + "/m_MailMenu/m_MailLoopScroll");
		// Six rows 60 apart, placed downward from 150.
		Assert.Equal(new[] { 150f, 90, 30, -30, -90, -150 }, scroll.m_ItemList.Select(t => t.localPosition.y));
		var reported = new List<int>();
		Action<GameObject, int, int> show = scroll.onRepositionItem;
		// The wrapper records each data index the scroll reports while still running the original
		// handler.
		scroll.onRepositionItem = (go, row, index) => { reported.Add(index); show(go, row, index); };
		s.Run("scroll " + SGC + "/m_MailMenu/m_MailLoopScroll/m_Panel -70");
		// A drag of -70 recycles the bottom row to 210, one 60 spacing above 150; it gets index
		// -1, which has no mail, so it is hidden.
		Assert.Equal(210f, scroll.m_ItemList[5].localPosition.y);
		Assert.False(Shown(SGC + "/m_MailMenu/m_MailItem[5]"));
		s.Run("scroll " + SGC + "/m_MailMenu/m_MailLoopScroll/m_Panel 130");
		// Dragging 130 back recycles rows again, reporting indices 5 and 6, and row 5 returns to
		// -150.
		Assert.Equal(new[] { -1, 5, 6 }, reported);
		Assert.Equal(-150f, scroll.m_ItemList[5].localPosition.y);
	}

	[Fact]
	public void TheSlotConfigGivesReleaseLevelsAndRoomData()
	{
		SlotConfig.Instance.LoadConfig();
		// The four cases fit 1 + 2 × machine + 5 × room, so (9, 3) gives 1 + 18 + 15 = 34.
		Assert.Equal(new[] { 1, 16, 19, 34 }, new[] { (0, 0), (0, 3), (9, 0), (9, 3) }.Select(r => SlotConfig.Instance.GetReleaseLevel(r.Item1, r.Item2)));
		RoomData room = SlotConfig.Instance.GetRoomData(4, 2);
		Assert.Equal(new[] { "3,200,000", "320", "3,200" }, new[] { room.jacktext, room.min, room.max });
		Assert.Equal(3200000, room.jackpot);
		// The bets are 1, 2, 3, 5 and 10 times the 320 minimum, ending at the 3,200 maximum.
		Assert.Equal(new[] { 320, 640, 960, 1600, 3200 }, room.bet);
		Assert.Equal(20, room.line[0]);
	}

	[Fact]
	public void TheReelsCannotBeSetWhileSpinningAndAutoNeedsTheCoins()
	{
		var s = new Session(2);
		s.Login();
		const string machine = SGC + "/m_SlotGameControl[0]";
		// The line button is pressed while the reels still spin, so its menu must stay closed.
		s.Run("click " + SGC + "/m_MachineMenu/m_Item[0]", "click " + SGC + "/m_GameRoom/m_Item[0]/m_RoomButton", "wait 2", "click " + machine + "/m_Main/m_SpinButton", "click " + machine + "/m_Main/m_LineButton");
		Assert.False(Shown(machine + "/m_LineMenu"));
		s.Run("wait 4");
		GameServer.playerStats["coin"].AsInt = 10;
		// With only 10 coins auto play is refused and nothing is charged.
		s.Run("click " + machine + "/m_Main/m_AutoButton", "click " + machine + "/m_AutoMenu/m_SetButton[0]");
		Assert.Equal("Not enough coins", Message);
		Assert.Equal(10, GameServer.playerStats["coin"].AsInt);
	}

	[Fact]
	public void MailDetailsShowTheirKindAndCollectCreditsTheAttachmentOnce()
	{
		var s = new Session();
		s.Login();
		const string mail = SGC + "/m_MailMenu";
		s.Run("click " + SGC + "/m_LobbyPlayer/m_MailButton", "click " + mail + "/m_MailItem[2]/m_ItemButton");
		// Mail 2 is a web-page mail, and its button reports the page it points to.
		Assert.True(Shown(mail + "/m_WebPageRoot"));
		s.Run("click " + mail + "/m_FunButton");
		Assert.Equal("Go to web page , url = http://www.slotgame.example/events", Message);
		s.Run("click " + mail + "/m_MailItem[3]/m_ItemButton");
		Assert.False(Shown(mail + "/m_WebPageRoot") || Shown(mail + "/m_ReceiveRoot") || Shown(mail + "/m_HaveReceiveRoot"));
		s.Run("click " + mail + "/m_MailItem[1]/m_ItemButton");
		Assert.EndsWith("Attachment:\ngems 20", Label(mail + "/m_ContentText"));
		s.Run("click " + mail + "/m_FunButton", "click " + mail + "/m_MailItem[1]/m_ItemButton");
		// The 20-gem attachment on top of 150 gives 170, and reopening shows it as already
		// received.
		Assert.Equal(170, MjSave.instance.gem);
		Assert.True(Shown(mail + "/m_HaveReceiveRoot"));
		s.Run("click " + mail + "/m_FunButton");
		Assert.Equal(170, MjSave.instance.gem);
		Assert.Equal(170, GameServer.playerStats["gem"].AsInt);
	}

	[Fact]
	public void SendingMailFormatsTheIdChargesAtLeastOneCoinAndWaitsAMinute()
	{
		var s = new Session("SendMail");
		s.Run("type SendMail/receiverID ２０００００００２", "type SendMail/subject Hi", "type SendMail/message Hello", "type SendMail/coin 50", "call SendMail Send");
		// Full-width digits are read as ordinary ones, and the id is shown in dot-separated
		// groups.
		Assert.Equal("200.000.002", Get<UIInput>("SendMail/receiverID").value);
		Assert.Equal("Mail sent, cost 2", Label("UI_FloatMessage/m_Message"));
		Assert.Equal(50000 - 2, MjSave.instance.coin);
		s.Run("active SendMail true", "type SendMail/receiverID 200000002", "type SendMail/subject Hi", "type SendMail/message Hello", "call SendMail Send");
		Assert.Equal("Wait a minute before sending again", Label("UI_FloatMessage/m_Message"));
		// After 61 seconds the send goes through, and with no coin amount typed the cost is 0.
		s.Run("wait 61", "call SendMail Send");
		Assert.Equal("Mail sent, cost 0", Label("UI_FloatMessage/m_Message"));
	}

	[Fact]
	public void FriendRowsSayHowLongAgoAFriendWasSeen()
	{
		new Session("FriendExistItem", "ExistFriendPanel");
		var item = Get<FriendExistItem>("FriendExistItem");
		// All times below sit 12 hours behind the local clock, yet the labels follow the offsets
		// alone.
		DateTime serverClock = DateTime.Now.AddHours(-12);
		// 3000 minutes is 50 hours and reads as 2 days; 90 minutes reads as 2 hours.
		Assert.Equal(new[] { "2 days ago", "2 hours ago", "30 minutes ago" }, new[] { 3000, 90, 30 }.Select(minutes =>
		{
			item.SetItem("", 1, "A", serverClock.AddMinutes(-minutes), "1", 2);
			return Label("FriendExistItem/m_LastTime");
		}));
		FriendButt row = Get<FriendButt>("MjFriend/ExistFriendPanel/m_DataScrollView/myPanel/buttons[0]");
		Friend friend = GameServer.FriendList[0];
		// Friend rows measure against the server time: 36 hours reads as 2 days, and a time 10
		// minutes ahead reads as just now.
		Assert.Equal(new[] { "2 days ago", "3 hours ago", "5 minutes ago", "1 minutes ago", "just now" }, new[] { 36 * 60, 180, 5, 1, -10 }.Select(minutes =>
		{
			friend.lastSeen = GameServer.ServerTime.AddMinutes(-minutes);
			row.Setup(friend, FriendPanelType.Friend);
			return Label("MjFriend/ExistFriendPanel/m_DataScrollView/myPanel/buttons[0]/m_cooldown").Substring("Last seen ".Length);
		}));
	}

	// ---- the save, settings and texts ----

	[Fact]
	public void TheSaveKeepsProfileUnlocksAndSettingsAndResetClearsOnlyTheProfile()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "slot-test-save-" + Guid.NewGuid().ToString("N") + ".json"));
		MjSave.instance = new MjSave { playerName = "Ann", coin = 10 };
		SystemSettings.SettingData.instance = new SystemSettings.SettingData { language = "jp", musicVolume = 0, sensitivity = 3 };
		MjSave.earnCurrency(InGameCurrency.tickR, 3);
		// 10 coins minus 4 leaves 6, so 7 is not affordable, while exactly the 3 tickets earned
		// are.
		MjSave.pay(new ItemCost(InGameCurrency.coin, 4));
		Assert.True(MjSave.canAfford(new ItemCost(InGameCurrency.tickR, 3)));
		Assert.False(MjSave.canAfford(new ItemCost(InGameCurrency.tickR, 4)));
		Assert.False(MjSave.canAfford(new ItemCost(InGameCurrency.coin, 7)));
		MjSave.instance.UnlockMachine(4);
		MjSave.instance.UnlockRoom(4, 2);
		MjSave.instance.wallpaper = "PICITD03";
		MjSave.save();

		MjSave.instance = new MjSave();
		SystemSettings.SettingData.instance = new SystemSettings.SettingData();
		MjSave.load();
		Assert.Equal(("Ann", 6L), (MjSave.instance.playerName, MjSave.instance.coin));
		Assert.True(MjSave.canAfford(new ItemCost(InGameCurrency.tickR, 3)));
		// Unlocking room (4, 2) does not unlock (2, 4), so the order of machine and room matters.
		Assert.True(MjSave.instance.IsMachineUnlock(4) && MjSave.instance.IsRoomUnlock(4, 2) && !MjSave.instance.IsRoomUnlock(2, 4));
		Assert.Equal(("jp", 0f, 3f, "PICITD03"), (SystemSettings.SettingData.instance.language, SystemSettings.SettingData.instance.musicVolume, SystemSettings.SettingData.instance.sensitivity, MjSave.instance.wallpaper));

		// Reset clears the profile and unlocks but keeps the settings and the wallpaper.
		MjSave.Reset();
		Assert.Null(MjSave.instance.playerName);
		Assert.False(MjSave.instance.IsMachineUnlock(4));
		Assert.Equal(("jp", "PICITD03"), (SystemSettings.SettingData.instance.language, MjSave.instance.wallpaper));
	}

	[Fact]
	public void TextsAreTheServersOrTheirKeyAndAppendedOnesReplaceThem()
	{
		new Session();
		// An unknown key comes back as the key itself.
		Assert.Equal(("Unlocked!", "noSuchKey"), (TextLocalization.Language.text("unlockok"), TextLocalization.Language.text("noSuchKey")));
		int updates = 0;
		Action counted = () => updates++;
		TextLocalization.Language.OnLanguageUpdate += counted;
		// Appended JSON replaces matching keys, leaves others such as coin alone, and raises
		// OnLanguageUpdate once.
		TextLocalization.Language.appendLanguage("{\"unlockok\":\"Open!\"}");
		TextLocalization.Language.OnLanguageUpdate -= counted;
		Assert.Equal(("Open!", "coins", 1), (TextLocalization.Language.text("unlockok"), TextLocalization.Language.text("coin"), updates));
		// Seconds are shown as h:mm:ss, so 3725 is 1 hour, 2 minutes and 5 seconds.
		Assert.Equal(new[] { "0:00:59", "1:02:05", "6:00:00" }, new[] { 59, 3725, 21600 }.Select(TextLocalization.Language.timer));
	}

	// ---- the shared mahjong screens ----

	[Fact]
	public void MahjongConfigGivesPointValuesTheAiTableAndDealOdds()
	{
		new Session();
		Assert.Equal(new[] { 1, 2, 5, 10, 20, 2000000, 6000000 }, new[] { 0, 1, 2, 3, 4, 19, 21 }.Select(MjConfig.PointValue));
		// Indices -1 and 99 still return values, 2 and 31.
		Assert.Equal(new[] { 2, 10, 31 }, new[] { -1, 6, 99 }.Select(MjConfig.Instance.GetAI));
		List<MjCheat> rules = MjConfig.Instance.getCheatByStage(1);
		// Stage 1 has three deal-odds rules: the first has percent 0.25 with type and wind bounds,
		// and the third bounds pairs.
		Assert.Equal(new[] { 1, 2, -1 }, rules.Select(r => r.type));
		Assert.Equal((0.25f, 3, 6, 1, 3), (rules[0].percent, rules[0].typeMin, rules[0].typeMax, rules[0].windMin, rules[0].windMax));
		Assert.Equal((2, 3), (rules[2].pairMin, rules[2].pairMax));
		MjCheat last = Assert.Single(MjConfig.Instance.getCheatByStage(9));
		Assert.Equal((3, 4, 6), (last.type, last.typeMin, last.typeMax));
	}

	[Fact]
	public void TheCalendarClaimsOnlyTodayAndOnlyOnce()
	{
		var s = new Session("CheckinTab", "MjHUD");
		Assert.Equal(4, GameServer.playerInfo.checkinRow);
		// Reopening and clicking the next day claims nothing, so the row stays 4 and coins stay
		// 52000.
		s.Run("active CheckinTab false", "active CheckinTab true", "click CheckinTab/buttons[4]");
		Assert.Equal(4, GameServer.playerInfo.checkinRow);
		Assert.Equal(52000, MjSave.instance.coin);
		// A row past the calendar's days still ticks buttons[27] when the tab reopens.
		GameServer.playerInfo.checkinRow = 30;
		s.Run("active CheckinTab false", "active CheckinTab true");
		Assert.True(Get<UISprite>("CheckinTab/buttons[27]/tick").enabled);
	}

	[Fact]
	public void TheBankProducesByRankAndCompletesAPendingUpgradeUnpaid()
	{
		var s = new Session("MjBank", "MjHUD");
		GameServer.BuildList[0].rank = 1;
		GameServer.BuildList[0].cooldown = GameServer.ServerTime.AddHours(-7);
		s.Run("active MjBank false", "active MjBank true");
		// At rank 1 the rate is 20 an hour and the next level's is 50, the rate level 2 shows in
		// the screen test.
		Assert.Equal("Coins per hour\n20\nNext level\n50", Label("MjBank/des"));
		// With the cooldown seven hours past, no timer is shown.
		Assert.Equal(string.Empty, Label("MjBank/timerLabel"));
		Assert.True(Get<UISprite>("MjBank/coinSprites[9]").spriteName == "PIC21104");
		s.Run("call MjBank Collect");
		// Collecting after those seven hours pays 200.
		Assert.Equal(50000 + 200, MjSave.instance.coin);
		GameServer.BuildList[0].upgrade = 1;
		// A pending upgrade completes on Upgrade without charging: the level rises and coins stay
		// at 50200.
		s.Run("call MjBank Upgrade");
		Assert.Equal("Lv2", Label("MjBank/lvLabel"));
		Assert.Equal(50200, MjSave.instance.coin);
		GameServer.BuildList[0].rank = 200;
		s.Run("active MjBank false", "active MjBank true");
		Assert.False(Shown("MjBank/upgradeButton"));
	}

	[Fact]
	public void TheRankScreenRefetchesOnlyWhenTheBoardChanges()
	{
		var s = new Session("P5UI_220_Rank");
		s.Run("wait 0.1");
		GameServer.playerStats["coin"].AsInt = 999999999;
		// Board 2 keeps showing rank 5 despite the raised coins.
		s.Run("call P5UI_220_Rank SetPanel 2");
		Assert.Equal("5", Label("P5UI_220_Rank/m_RankValue"));
		Assert.Equal("Gina", Label("P5UI_220_Rank/m_ItemList[0]/m_PlayerName"));
		// Going through board 4 to board 3 fetches again, and the player now ranks first.
		s.Run("call P5UI_220_Rank SetPanel 4", "call P5UI_220_Rank SetPanel 3");
		Assert.Equal("1", Label("P5UI_220_Rank/m_RankValue"));
		Assert.Equal("Guest", Label("P5UI_220_Rank/m_ItemList[0]/m_PlayerName"));
	}

	// ---- the ads ----

	[Fact]
	public void TopGemBuyersSkipAdsAndInterstitialsNeedTenSeconds()
	{
		var s = new Session();
		s.Login();
		GameServer.Achieve["gemBought"].AsInt = 12750;
		AdsController.init("key");
		// Before the cooldown is up no interstitial is shown, even for a buyer of that many gems.
		Assert.DoesNotContain("interstitial shown", s.Capture(() => AdsController.BilOsanaShowADS()));
		AdsController.SetAdCooldownTimeUp();
		Assert.Contains("interstitial shown", s.Capture(() => AdsController.BilOsanaShowADS()));
		// A direct interstitial right after the cooldown ad is refused until 10 seconds have
		// passed.
		Assert.DoesNotContain("interstitial shown", s.Capture(AdsController.showInterstitial));
		s.Run("wait 10.1");
		Assert.Contains("interstitial shown", s.Capture(AdsController.showInterstitial));
		// The one ad is used up: past the next cooldown the buyer sees none.
		AdsController.cooldownTimer = Time.time - AdsController.TimeNext;
		Assert.Contains("No Ad", s.Capture(() => AdsController.BilOsanaShowADS()));
	}
}
