/*
 * showBoard records the board and asks the server for it. When the answer arrives, the server's
 * top rows for that board are parsed and fill the rows in order; rows past the end of the data are
 * hidden.
 */
using UnityEngine;
using ZallaDexLogin;

public enum leaderboardType
{
	coin,
	playerLvl,
	topPoint
}

/// <summary>Shows one board at a time: its top rows, fetched from the server.</summary>
public class LeaderBoardController : MonoBehaviour
{
	public RankItem[] rows;
	public leaderboardType board;

	public void showBoard(leaderboardType type)
	{
		board = type;
		GameServer.retreiveLeaderboard(type.ToString(), OnBoardLoaded);
	}

	void OnBoardLoaded(string error, string message)
	{
		// On any error the rows keep what they showed before.
		if (error != null)
			return;
		// The board is read when the answer arrives, not when it was asked for.
		RankData[] data = RankData.Parse(GameServer.readLeaderboardTop(board.ToString()), board == leaderboardType.coin);
		for (int i = 0; i < rows.Length; i++)
		{
			if (i < data.Length)
				rows[i].Setup(data[i].Rank, data[i].fbid, data[i].PlayerName, data[i].TitleID, data[i].CompareValue);
			else
				rows[i].Disable();
		}
	}
}
