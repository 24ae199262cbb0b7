/*
 * Checks WinningResult's scoring directly, without playing a spin. Score resets the engine and
 * server, attaches a WinningResult to a new GameObject and runs one frame. It then writes a board
 * and the mode flags into the component's private fields by reflection and invokes its private
 * CalculateResult. Board gives a 5-reel, 3-row grid that pays nothing, and Middle writes a test's
 * symbols over its middle row from the left. The facts compare the win, hit lines, jackpot flag,
 * free-spin count and the server's best win against worked amounts.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using ZallaDexLogin;

/// <summary>How WinningResult scores a board on the slot data: lines, wilds, scatters, jackpot, free-spin bonuses.</summary>
public class ScoringTests
{
	const int Wild = 10, Scatter = 9;

	/// <summary>No line pays on this board: the reels alternate Comm6 and Comm7.</summary>
	static int[,] Board()
	{
		var board = new int[5, 3];
		for (int reel = 0; reel < 5; reel++)
		{
			for (int row = 0; row < 3; row++)
				board[reel, row] = reel % 2 == 0 ? 5 : 6;
		}
		return board;
	}

	static WinningResult Score(int[,] board, int lines, int bet, bool free = false, int machine = 0, long jackpot = 0)
	{
		Engine.Reset();
		GameServer.Reset();
		var result = new GameObject("WinningResult").AddComponent<WinningResult>();
		// One frame runs after the component is made and before the fields are set, so its
		// first-frame code runs on its own state, not on the test's board.
		Engine.Step();
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
		typeof(WinningResult).GetField("m_FruitResult", flags).SetValue(result, board);
		typeof(WinningResult).GetField("m_FreeMode", flags).SetValue(result, free);
		typeof(WinningResult).GetField("m_machine", flags).SetValue(result, machine);
		typeof(WinningResult).GetField("m_JackPot", flags).SetValue(result, jackpot);
		// The arguments are the line count, then the bet per line. Their product is the total bet:
		// 20 lines at 3 give 60.
		typeof(WinningResult).GetMethod("CalculateResult", flags).Invoke(result, new object[] { lines, bet });
		return result;
	}

	static int[,] Middle(params int[] symbols)
	{
		int[,] board = Board();
		// Only reels up to the number of symbols given are overwritten, and only on row 1. Later
		// reels keep the alternating filler, so three symbols make a line of at most three.
		for (int reel = 0; reel < symbols.Length; reel++)
			board[reel, 1] = symbols[reel];
		return board;
	}

	[Fact]
	public void ThreeOfAKindPaysItsEntryTimesTheBet()
	{
		WinningResult result = Score(Middle(0, 0, 0), 1, 2);
		Assert.Equal(30 * 2, result.GetEarnMoney());
		HitLine line = Assert.Single(result.GetLineResult());
		Assert.Equal(new[] { 0, 0, 3 }, new[] { line.LineIdx, line.Fruit, line.HitCount });
	}

	[Fact]
	public void AWildExtendsALineAndFiveWildsWinTheJackpot()
	{
		// A wild followed by two symbol-4s counts as three of symbol 4, which pays 8 per line bet,
		// so 16. With symbol 7 in front, the same pair pays nothing.
		Assert.Equal(8 * 2, Score(Middle(Wild, 4, 4), 1, 2).GetEarnMoney());
		Assert.Equal(0, Score(Middle(7, 4, 4), 1, 2).GetEarnMoney());
		WinningResult jackpot = Score(Middle(Wild, Wild, Wild, Wild, Wild), 1, 2, jackpot: 10000);
		Assert.True(jackpot.GetJackPot());
		Assert.Equal(10000, jackpot.GetEarnMoney());
	}

	[Theory]
	[InlineData(2, 0, 0)]
	[InlineData(3, 2, 10)]
	[InlineData(4, 10, 15)]
	[InlineData(5, 50, 20)]
	public void ScattersPayTheTotalBetAndGiveFreeSpins(int scatters, int times, int freeSpins)
	{
		int[,] board = Board();
		// Scatters go on the bottom row, off the one middle line, and still pay. Three of them pay
		// 2 × 20 lines × 3 = 120 and give 10 free spins.
		for (int reel = 0; reel < scatters; reel++)
			board[reel, 2] = Scatter;
		WinningResult result = Score(board, 20, 3);
		Assert.Equal(times * 20 * 3, result.GetEarnMoney());
		Assert.Equal(freeSpins, result.GetFreeCount());
	}

	[Fact]
	public void FreeSpinBonusesDependOnTheMachine()
	{
		// In free mode the bonus depends on the machine. Machine 2 multiplies the line win by 10
		// (60 → 600). Machine 6 adds nothing. Machine 1 adds 3 × the bet, 60 + 6.
		Assert.Equal(30 * 2 * 10, Score(Middle(0, 0, 0), 1, 2, true, 2).GetEarnMoney());
		Assert.Equal(30 * 2, Score(Middle(0, 0, 0), 1, 2, true, 6).GetEarnMoney());
		int[,] board = Board();
		for (int reel = 0; reel < 3; reel++)
			board[reel, 2] = Scatter;
		Assert.Equal(2 * 20 + 3 * 10 * 20, Score(board, 20, 1, true, 5).GetEarnMoney());
		Assert.Equal(30 * 2 + 3 * 2, Score(Middle(0, 0, 0), 1, 2, true, 1).GetEarnMoney());
	}

	[Fact]
	public void FreeSpinsHoldWildReelsAndStickyWilds()
	{
		WinningResult result = Score(Board(), 1, 1);
		// The fifth argument picks the free-spin pattern checked here. Pattern 4 fills reels 1 and
		// 3 with wilds, and pattern 9 puts wilds on the middle row of reels 0, 2 and 4.
		result.PlaySlot(20, 1, 0, true, 4, null);
		Assert.All(new[] { 1, 3 }, reel => Assert.All(new[] { 0, 1, 2 }, row => Assert.Equal(Wild, result.GetStopFruit()[reel, row])));
		result.PlaySlot(20, 1, 0, true, 9, null);
		Assert.All(new[] { 0, 2, 4 }, reel => Assert.Equal(Wild, result.GetStopFruit()[reel, 1]));
		// A wild placed in m_SpFruitResult is still there after the next free spin, both on the
		// stopped grid and in the array itself.
		result.m_SpFruitResult = new int[5, 3];
		result.m_SpFruitResult[2, 1] = Wild;
		result.PlaySlot(20, 1, 0, true, 0, null);
		Assert.Equal(Wild, result.GetStopFruit()[2, 1]);
		Assert.Equal(Wild, result.m_SpFruitResult[2, 1]);
	}

	[Fact]
	public void ANewBestWinIsSetOnTheServer()
	{
		Score(Middle(0, 0, 0), 1, 2);
		// 60 is the three-of-a-kind win of 30 × 2, stored on the server as the player's best win.
		Assert.Equal(60, GameServer.playerStats["topPoint"].AsInt);
	}
}
