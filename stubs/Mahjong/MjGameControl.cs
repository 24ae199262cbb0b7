// Stand-in for the mahjong game itself, which would outgrow all its callers: the controller, its
// players, tiles, tile sprites and effects record and log what they are asked.
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class MjGameControl : MonoBehaviour
{
	public static MjGameControl instance;
	public static GameMode GameMode;
	public static int host;
	public static string startCheat;
	public static GameMode preparedMode;
	public static int reservedTile = -1;
	/// <summary>Unseen tiles per face: 34 faces of four, then 8 flowers of one.</summary>
	public static int[] TileLeft = NewTileCount();

	public GameObject cheatButton;
	public UIAtlas[] UIAtlases = new UIAtlas[3];
	public UIAtlas[] MJAtlases = new UIAtlas[3];
	public MjPlayer[] players = { new MjPlayer(0), new MjPlayer(1), new MjPlayer(2), new MjPlayer(3) };
	public List<string> log = new List<string>();

	static int[] NewTileCount()
	{
		int[] left = new int[42];
		for (int i = 0; i < left.Length; i++)
			left[i] = i < 34 ? 4 : 1;
		return left;
	}

	void Awake()
	{
		instance = this;
		ObjectPool.instance.RegisterObj<DiceRoll>("dice", "Prefab/");
		ObjectPool.instance.RegisterObj<SpriteSet>("faceup", "Prefab/");
	}

	internal void Record(string what)
	{
		log.Add(what);
		Debug.Log("[Mahjong] " + what);
	}

	public static void PrepareMultiplayer(GameMode mode)
	{
		preparedMode = mode;
		Debug.Log("[Mahjong] prepare multiplayer " + mode);
	}

	/// <summary>A suit can be reserved while tiles of it are unseen; the tile offered is its first such face.</summary>
	public static void CheckSuit(out bool[] availableSuit, out int[] reservableTile)
	{
		int[] start = { 0, 9, 18, 27, 34, 42 };
		availableSuit = new bool[5];
		reservableTile = new int[5];
		for (int suit = 0; suit < 5; suit++)
		{
			reservableTile[suit] = -1;
			for (int face = start[suit]; face < start[suit + 1] && reservableTile[suit] < 0; face++)
			{
				if (TileLeft[face] > 0)
					reservableTile[suit] = face;
			}
			availableSuit[suit] = reservableTile[suit] >= 0;
		}
	}

	public static void ReserveTile(int tile)
	{
		reservedTile = tile;
		Debug.Log("[Mahjong] next draw reserved: tile " + tile);
	}

	public void StartGame()
	{
		int ai = MjConfig.Instance.GetAI(MainHall.activeStage);
		int rules = MjConfig.Instance.getCheatByStage(MainHall.activeStage).Count;
		Record("start " + GameMode + " stage " + MainHall.activeStage + " extra " + MainHall.extraStage + " god mode " + MainHall.godMode + " ai " + ai + " " + rules + " deal-odds rules" + (startCheat != null ? " hand " + startCheat : ""));
	}

	public void CreateGame(int type, int numGame, int timeLimit)
	{
		Record("create game type " + type + " games " + numGame + " time " + timeLimit);
	}

	public void JoinGame(JSONClass room)
	{
		Record("join room " + room.ToString());
	}
}

public class MjPlayer
{
	readonly int m_Seat;

	public MjPlayer(int seat)
	{
		m_Seat = seat;
	}

	void Record(string what)
	{
		MjGameControl.instance.Record("player " + m_Seat + " " + what);
	}

	public void Spy(int tiles)
	{
		Record("spied: " + (tiles < 0 ? "all" : tiles.ToString()) + " tiles shown");
	}

	public void ShowLosingTiles()
	{
		Record("shows losing tiles");
	}

	public void SwapDraw()
	{
		Record("swaps the draw");
	}

	public void PlayGFXNoSound(string gfxName)
	{
		Record("effect " + gfxName);
	}
}

public struct MjTile
{
	public int face;
	public Sprite sprite;

	public static explicit operator MjTile(int face)
	{
		return new MjTile { face = face };
	}
}

/// <summary>A pooled tile: face sprite [0] over back sprite [1].</summary>
public class SpriteSet : MBehaviour
{
	public SpriteRenderer[] sprite;

	void Awake()
	{
		if (sprite != null && sprite.Length == 2)
			return;
		sprite = new SpriteRenderer[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = new GameObject(i == 0 ? "face" : "back");
			go.transform.parent = transform;
			sprite[i] = go.AddComponent<SpriteRenderer>();
		}
	}

	public SpriteSet SetFace(Sprite face, Transform parent, Vector3 localPosition)
	{
		sprite[0].sprite = face;
		transform.parent = parent;
		transform.localPosition = localPosition;
		return this;
	}
}

/// <summary>A pooled effect.</summary>
public class GFX : MBehaviour
{
}
