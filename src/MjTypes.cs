public enum GameMode
{
	SinglePlayer,
	SingleMatch,
	FourMatch,
	CustomMatch
}

/// <summary>The suit the next draw is reserved for, in the order of DR001 to DR005.</summary>
public enum CheatDraw
{
	none,
	character,
	circle,
	bamboo,
	wind,
	flower
}

public enum FriendPanelType
{
	Friend,
	Search,
	Invite,
	Battle
}

/// <summary>The multiplayer server's "action" for a room left unfinished.</summary>
public enum CellRoomState
{
	SingleMatch = 1
}

/// <summary>
/// A deal-odds rule of a stage: its chance, the suit it favours (-1 none, 0 character, 1 bamboo,
/// 2 circle, 3 random) and the ranges of suit, wind and pair tiles.
/// </summary>
public class MjCheat
{
	public int type;
	public float percent;
	public int typeMin, typeMax;
	public int windMin, windMax;
	public int pairMin, pairMax;
}
