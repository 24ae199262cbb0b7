/// <summary>A machine in the lobby. UnLock is the same state as Open under another name.</summary>
public enum MachineState
{
	Open,
	UnLock = Open,
	Lock,
	Close
}

public enum SlotGameState
{
	Stop,
	Spin,
	Slow,
	DrawLine,
	ShowLine
}

/// <summary>The reel sounds' indexes in AudioContorl.m_Sounds.</summary>
public static class ReelnEffect
{
	public const int ReelSpin = 3;
	public const int ReelStop = 4;
}

/// <summary>One winning pay line: its index, its symbol and how many reels it runs from the left.</summary>
public class HitLine
{
	public int LineIdx;
	public int Fruit;
	public int HitCount;
}

/// <summary>A slot room's settings from Config/SlotRoom.</summary>
public class RoomData
{
	public string jacktext;
	public string min;
	public string max;
	public long jackpot;
	public int[] line;
	public int[] bet;
	public int[] auto;
}
