/*
 * Drives the whole game through Session. Each fact boots a fresh player on its own save and
 * server, issues click, type and wait commands, and then reads labels, sprites, audio sources and
 * the server's stats. InRoom logs in as a guest and enters room 0 of machine 0, so spin facts
 * start from the guest's 52000 coins with a total bet of 20. A seed fixes the draws, which lets
 * one spin's stops, wins and free spins be asserted exactly. The waits give spins and their
 * effects time to finish before anything is read.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ZallaDexLogin;
using static Session;

/// <summary>The slot game from boot to spins, driven through the player.</summary>
public class SlotGameTests
{
	/// <summary>
	/// The first machine's panel. Its m_Main holds the spin, line, bet and auto buttons and the
	/// counters the facts read.
	/// </summary>
	const string Machine = SGC + "/m_SlotGameControl[0]";

	static Session InRoom(int? seed = null)
	{
		var s = new Session(seed);
		s.Login();
		// Room 0 is the one open to a new level-5 guest. The wait lets the room load before any
		// spin is clicked.
		s.Run("click " + SGC + "/m_MachineMenu/m_Item[0]", "click " + SGC + "/m_GameRoom/m_Item[0]/m_RoomButton", "wait 2");
		return s;
	}

	[Fact]
	public void BootShowsTheVersionTheLoginMenuAndPlaysMenuMusic()
	{
		new Session();
		Assert.Equal("V1.20B", Label(SGC + "/m_LoginBG/m_Version"));
		Assert.True(Shown(SGC + "/m_LoginMenu"));
		Assert.False(Shown(SGC + "/m_StartMenu"));
		Assert.True(Get<AudioSource>(SGC + "/m_AudioContor/m_Music[0]").isPlaying);
	}

	[Fact]
	public void GuestLoginOpensTheLobbyAndTheFirstCheckInOfTheDay()
	{
		var s = new Session();
		s.Login();
		// A guest gets a generated name of SlotPlayer plus four digits. Level 5, 52000 coins and
		// 150 gems come from the server's reset state, and level 5 opens machines up to item 2 but
		// not item 3.
		Assert.Matches("^SlotPlayer\\d{4}$", Label(SGC + "/m_LobbyPlayer/m_PlayerName"));
		Assert.Equal("Lv 5", Label(SGC + "/m_LobbyPlayer/m_PlayerLevel"));
		Assert.Equal("52000", s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		Assert.Equal("150", s.Number(SGC + "/m_LobbyPlayer/m_Stone"));
		Assert.Equal("5", Label(SGC + "/m_MachineMenu/m_Item[2]/m_level"));
		Assert.False(Shown(SGC + "/m_MachineMenu/m_Item[2]/m_LockRoot"));
		Assert.True(Shown(SGC + "/m_MachineMenu/m_Item[3]/m_LockRoot"));
		// The check-in marks run through item 3 and stop at item 4, and this login pays out the
		// day's 2,000 coins.
		Assert.True(Shown(SGC + "/m_DailyMenu/m_Item[3]/m_Check"));
		Assert.False(Shown(SGC + "/m_DailyMenu/m_Item[4]/m_Check"));
		Assert.Equal("You earned 2,000coins", Message);
		Assert.False(Shown(SGC + "/m_LobbyPlayer/m_TitleJackPot/m_jackpot"));
	}

	[Fact]
	public void IdLoginChecksTheIdAndCodeThenTheServerAnswers()
	{
		var s = new Session();
		const string login = SGC + "/m_NormalLogin";
		// The checks run in order: an ID of the right length, then a code, then the server's
		// answer. Eight digits fail before the code is looked at.
		s.Run("click " + SGC + "/m_LoginMenu/m_NormalButton", "type " + login + "/m_UID 12345678", "click " + login + "/m_AccountButton");
		Assert.Equal("Enter your 9-digit ID", Message);
		s.Run("type " + login + "/m_UID 123456789", "click " + login + "/m_AccountButton");
		Assert.Equal("Enter your password", Message);
		s.Run("type " + login + "/m_Mcode nope", "click " + login + "/m_AccountButton");
		Assert.Equal("Wrong ID or password", Message);
		// After the refused answer, the form is reached again from the login menu before the right
		// code logs in as the known account.
		s.Run("click " + SGC + "/m_LoginMenu/m_NormalButton", "type " + login + "/m_Mcode k7m2q9", "click " + login + "/m_AccountButton", "wait 2");
		Assert.Equal("Lucky|TLE00001", Label(SGC + "/m_LobbyPlayer/m_PlayerName"));
	}

	[Theory]
	[InlineData("m_FbButton", "Fay Fields")]
	[InlineData("m_GpButton", "Glen Hart")]
	public void SocialLoginOpensTheLobbyAsTheSignedInIdentity(string button, string name)
	{
		var s = new Session();
		s.Run("click " + SGC + "/m_LoginMenu/" + button, "wait 2");
		Assert.Equal(name, Label(SGC + "/m_LobbyPlayer/m_PlayerName"));
		Assert.True(Shown(SGC + "/m_MachineMenu"));
	}

	[Fact]
	public void AReturningPlayerStartsFromTheStartMenu()
	{
		var s = new Session();
		s.Login();
		string name = Label(SGC + "/m_LobbyPlayer/m_PlayerName");
		// Start keeps the save and the server session. The saved ID therefore shows on the start
		// menu, and pressing start resumes the same player.
		s.Start();
		Assert.Equal("ID : 123456789", Label(SGC + "/m_LoginBG/m_PlayID"));
		s.Run("click " + SGC + "/m_StartMenu/m_StartButton", "wait 2");
		Assert.Equal(name, Label(SGC + "/m_LobbyPlayer/m_PlayerName"));
	}

	[Fact]
	public void AMachineShowsItsFourRooms()
	{
		var s = new Session();
		s.Login();
		s.Run("click " + SGC + "/m_MachineMenu/m_Item[0]");
		Assert.Equal("Alto_Topic_1_EN", Get<UISprite>(SGC + "/m_GameRoom/m_Topic").spriteName);
		const string room = SGC + "/m_GameRoom/m_Item[1]";
		// Room 1 of the first machine shows its pay, minimum and maximum bet, and required level
		// 6. A level-5 guest sees it locked while room 0 is open.
		Assert.Equal(new[] { "$ 40,000", "$ 4", "$ 40", "Level 6 or" }, new[] { "m_Pay", "m_MiniBet", "m_MaxBet", "m_ReqLevel" }.Select(l => Label(room + "/" + l)));
		Assert.True(Shown(room + "/m_LockRoot"));
		Assert.False(Shown(SGC + "/m_GameRoom/m_Item[0]/m_LockRoot"));
	}

	[Fact]
	public void UnlockingAMachineCostsAHundredGems()
	{
		var s = new Session();
		s.Login();
		s.Run("click " + SGC + "/m_MachineMenu/m_Item[3]");
		// One machine unlock takes 100 gems, so 150 drops to 50. The second unlock needs more than
		// is left, is refused, and leaves both the lock and the 50 gems in place.
		Assert.Equal("100", Label(SGC + "/m_MachineUnlock/m_Cost"));
		s.Run("click " + SGC + "/m_MachineUnlock/m_CheckButton");
		Assert.Equal("Unlocked!", Message);
		Assert.False(Shown(SGC + "/m_MachineMenu/m_Item[3]/m_LockRoot"));
		Assert.Equal("50", s.Number(SGC + "/m_LobbyPlayer/m_Stone"));
		s.Run("click " + SGC + "/m_LobbyPlayer/m_ShopButton", "click " + SGC + "/m_MachineMenu/m_Item[4]", "click " + SGC + "/m_MachineUnlock/m_CheckButton");
		Assert.Equal("Not enough gems to unlock", Message);
		Assert.True(Shown(SGC + "/m_MachineMenu/m_Item[4]/m_LockRoot"));
		Assert.Equal("50", s.Number(SGC + "/m_LobbyPlayer/m_Stone"));
	}

	[Fact]
	public void UnlockingARoomCostsItsLevelInGems()
	{
		var s = new Session();
		s.Login();
		// Buying 100,000 coins first spends 100 gems, leaving 50. Room 2 shows a price of 15.
		// Rooms 1 to 3 together take 45, which leaves 5 in both the HUD and the save.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_ShopButton", "click " + SGC + "/m_ShopMenu/m_BuyCoinItem[1]", "click " + SGC + "/m_CheckBuyCoin100/m_CheckButton");
		s.Run("click " + SGC + "/m_MachineMenu/m_Item[0]", "click " + SGC + "/m_GameRoom/m_Item[2]/m_RoomButton");
		Assert.Equal("15", Label(SGC + "/m_RoomUnlock/m_Cost"));
		foreach (int room in new[] { 1, 2, 3 })
			s.Run("click " + SGC + "/m_GameRoom/m_Item[" + room + "]/m_RoomButton", "click " + SGC + "/m_RoomUnlock/m_CheckButton");
		Assert.Equal("Unlocked!", Message);
		Assert.True(Shown(SGC + "/m_GameRoom/m_Item[3]/m_UnlockRoot"));
		s.Run("click " + SGC + "/m_LobbyPlayer/m_ShopButton");
		Assert.Equal("5", s.Number(SGC + "/m_LobbyPlayer/m_Stone"));
		Assert.Equal(5, MjSave.instance.gem);
	}

	[Fact]
	public void ASpinChargesTheBetStopsOnTheDrawnSymbolsAndPaysTheLinesItWon()
	{
		// Seed 6 makes this one spin win 36 on a total bet of 20.
		Session s = InRoom(6);
		s.Run("click " + Machine + "/m_Main/m_SpinButton", "wait 6");
		WinningResult result = WinningResult.instance;
		int[,] grid = result.GetStopFruit();
		string[] names = { "Comm1", "Comm2", "Comm3", "Comm4", "Comm5", "Comm6", "Comm7", "Comm8", "Comm9", "Scatter", "Wild" };
		for (int reel = 0; reel < 5; reel++)
		{
			for (int row = 0; row < 3; row++)
				Assert.Equal(names[grid[reel, row]], Get<UISprite>(Machine + "/m_SpinFruit[" + reel + "]/m_FruitItem[" + (row + 2) + "]").spriteName);
		}
		Assert.Equal(36, result.GetEarnMoney());
		Assert.Equal("36", s.Number(Machine + "/m_Main/m_EarnMoney"));
		Assert.False(Shown(Machine + "/m_SpecialModeAnimation/m_Reef[0]"));
		// The coins move by the win minus the bet: 52000 − 20 + 36 = 52016.
		Assert.Equal((52000 - 20 + 36).ToString(), s.Number(SGC + "/m_LobbyPlayer/m_Coin"));
		Assert.Equal(1201, GameServer.playerStats["xp"].AsInt);
		foreach (HitLine line in result.GetLineResult())
			Assert.Equal("Ball_On", Get<UISprite>(Machine + "/m_PayLineBall[" + line.LineIdx + "]").spriteName);
	}

	[Fact]
	public void ASpinThatLevelsUpShowsTheEffectAndOneThatCannotBePaidIsRefused()
	{
		Session s = InRoom(2);
		// 1499 xp sits just below the next level, so one spin's xp lifts the player to level 6 and
		// shows the level-up effect.
		GameServer.playerStats["xp"].AsInt = 1499;
		s.Run("click " + Machine + "/m_Main/m_SpinButton", "wait 2");
		Assert.True(Shown(SGC + "/m_LevelUP"));
		Assert.Equal(6, GameServer.playerStats["playerLvl"].AsInt);
		s.Run("wait 4");
		// 19 coins is one short of the total bet of 20, so the spin is refused with a message.
		GameServer.playerStats["coin"].AsInt = 19;
		s.Run("click " + Machine + "/m_Main/m_SpinButton");
		Assert.Equal("Not enough coins", Message);
	}

	[Fact]
	public void LinesAndBetsSetTheTotalBetAndTheRulesShowItsPayouts()
	{
		Session s = InRoom();
		// SetButton[2] picks 10 lines and a bet of 3, for a total of 30. The pay table scales with
		// them: $90 is symbol 0's three-of-a-kind 30 × 3, and the scatter page takes 2, 10 and 50
		// times the total bet of 30.
		s.Run("click " + Machine + "/m_Main/m_LineButton", "click " + Machine + "/m_LineMenu/m_SetButton[2]");
		s.Run("click " + Machine + "/m_Main/m_BetButton", "click " + Machine + "/m_BetMenu/m_SetButton[2]");
		Assert.Equal("10", s.Number(Machine + "/m_Main/m_LineCount"));
		Assert.Equal("3", s.Number(Machine + "/m_Main/m_SingleBet"));
		Assert.Equal("30", s.Number(Machine + "/m_Main/m_TotalBet"));
		s.Run("click " + Machine + "/m_Main/m_TableButton");
		Assert.Equal("$ 9\n$ 90\n$ 270\n$ 900", Label(SGC + "/m_RuleMenu/m_PageC[0]"));
		Assert.Equal("$ 60\n$ 300\n$ 1,500", Label(SGC + "/m_RuleMenu/m_PageC[9]"));
		Assert.True(Shown(SGC + "/m_RuleMenu/m_PageA[0]"));
		Assert.False(Shown(SGC + "/m_RuleMenu/m_PageA[1]"));
	}

	[Fact]
	public void AutoSpinPlaysItsCountAndStopsWhenCoinsRunOut()
	{
		Session s = InRoom(2);
		// After 4 seconds of auto play some spins have run, so the count left is between 1 and 8.
		// With coins at 0, the next auto spin is refused, auto mode ends and its counter hides.
		s.Run("click " + Machine + "/m_Main/m_AutoButton", "click " + Machine + "/m_AutoMenu/m_SetButton[0]", "wait 4");
		int left = int.Parse(s.Number(Machine + "/m_Main/m_AutoCount"));
		Assert.InRange(left, 1, 8);
		GameServer.playerStats["coin"].AsInt = 0;
		s.Run("wait 12");
		Assert.Equal("Not enough coins", Message);
		Assert.False(Shown(Machine + "/m_Main/m_AutoCount"));
	}

	[Fact]
	public void ThreeScattersGiveFreeSpinsThatCostNothing()
	{
		// Seed 27 puts three scatters on the first spin. They pay 2 × the total bet of 20 = 40 and
		// start the free spins.
		Session s = InRoom(27);
		// An ad was just shown: no other comes within the cooldown, so only the spins move the coins.
		TelroTro.AdsController.cooldownTimer = Time.time;
		s.Run("click " + Machine + "/m_Main/m_SpinButton", "wait 4.5");
		Assert.Equal(" free spins!", Label(Machine + "/m_SpModeMessage/m_Message").Substring(2));
		long coins = GameServer.playerStats["coin"].AsLong;
		Assert.Equal(52000 - 20 + 40, coins);
		// As each free spin starts, the coins are those before the last one plus its win.
		for (int spins = 0, frame = 0; spins < 7 && frame < 600; frame++)
		{
			// The win is read before the wait. When a new free spin's marker appears, this value
			// is therefore the previous spin's win.
			long win = WinningResult.instance.GetEarnMoney();
			// Only waits whose printed output holds the free-mode marker count as a spin start.
			// The loop ends after 7 starts or 600 waits of 0.1.
			if (!s.Run("wait 0.1").Contains("免費模式:True"))
				continue;
			// The first start follows the paid spin, whose result is already in the coins. Each
			// later start adds the previous free spin's win with no bet taken.
			if (spins++ > 0)
				coins += win;
			Assert.Equal(coins, GameServer.playerStats["coin"].AsLong);
			// A spin under way takes no bet change.
			s.Run("click " + Machine + "/m_Main/m_BetButton");
			Assert.False(Shown(Machine + "/m_BetMenu"));
		}
		// The free spins paid something, and fewer than the 10 granted remain.
		Assert.True(coins > 52000 - 20 + 40);
		Assert.True(int.Parse(s.Number(Machine + "/m_Main/m_FreeCount")) < 10);
	}

	[Fact]
	public void ABigWinCanBeSharedNamingItsLevel()
	{
		Session s = InRoom(294);
		// With seed 294 and the lines set by SetButton[0], the spin's win brings up the big-win
		// panel. Sharing it prints the share call with the win level's name.
		s.Run("click " + Machine + "/m_Main/m_LineButton", "click " + Machine + "/m_LineMenu/m_SetButton[0]", "click " + Machine + "/m_Main/m_SpinButton", "wait 5");
		Assert.True(Shown(SGC + "/m_CheckWin"));
		string output = s.Run("click " + SGC + "/m_CheckWin/m_ShareButton");
		Assert.Contains("[Facebook] share", output);
		Assert.Contains("BigWin", output);
	}

	[Fact]
	public void BackToTheLobbyShowsTheMachinesWithLobbyMusic()
	{
		Session s = InRoom();
		// Leaving the room asks for a confirmation. Afterwards the machine panel hides, Music[0]
		// plays and Music[1] is stopped.
		s.Run("click " + SGC + "/m_LobbyPlayer/m_LobbyButton", "click " + SGC + "/m_CheckBackLobby/m_CheckButton", "wait 2");
		Assert.True(Shown(SGC + "/m_MachineMenu"));
		Assert.False(Shown(Machine));
		Assert.True(Get<AudioSource>(SGC + "/m_AudioContor/m_Music[0]").isPlaying);
		Assert.False(Get<AudioSource>(SGC + "/m_AudioContor/m_Music[1]").isPlaying);
	}
}
