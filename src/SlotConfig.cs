/*
 * Holds two JSON configuration tables read from Resources text assets and answers lookups by
 * machine and room index. Instance lazily creates one shared object, and LoadConfig must run
 * before GetReleaseLevel or GetRoomData, since both read the fields it fills.
 */
using SimpleJSON;
using UnityEngine;

public class SlotConfig 
{
	private static bool inited;
	private JSONClass m_ReleaseCfg;
	private JSONClass m_RoomCfg;

	private static SlotConfig _instance = null;
	public static SlotConfig Instance
	{
		get
		{
			if(!inited)
			{
				_instance = new SlotConfig();
				inited = true;
				
			}
			return _instance;
		}
	}

	public void LoadConfig()
	{
		// Both assets are parsed again on each call, so a second call replaces the tables with
		// fresh parses.
		m_ReleaseCfg = (JSONClass)JSONNode.Parse(((TextAsset)Resources.Load("Config/SlotRelease")).text);
		m_RoomCfg = (JSONClass)JSONNode.Parse(((TextAsset)Resources.Load("Config/SlotRoom")).text);
	}

	public int GetReleaseLevel(int i_machine,int i_room)
	{
		// Indexes the SlotRelease array first by machine, then by room, and reads that entry as an
		// integer.
		return m_ReleaseCfg["SlotRelease"][i_machine][i_room].AsInt;
	}

	public RoomData GetRoomData(int i_machine,int i_room)
	{
		RoomData room;
		room = new RoomData();
		room.jacktext = (string)m_RoomCfg["SlotRoom"][i_machine][i_room]["jacktext"];
		room.min = (string)m_RoomCfg["SlotRoom"][i_machine][i_room]["min"];
		room.max = (string)m_RoomCfg["SlotRoom"][i_machine][i_room]["max"];
		room.jackpot = m_RoomCfg["SlotRoom"][i_machine][i_room]["jackpot"].AsLong;
		// The line, bet and auto arrays are sized from the JSON array length and then copied
		// element by element as integers, so an empty JSON array gives a zero-length array.
		room.line = new int[m_RoomCfg["SlotRoom"][i_machine][i_room]["line"].Count];
		for(int i = 0 ; i < room.line.Length;i++)
		{
			room.line[i] = m_RoomCfg["SlotRoom"][i_machine][i_room]["line"][i].AsInt;
		}
		room.bet = new int[m_RoomCfg["SlotRoom"][i_machine][i_room]["bet"].Count];
		for(int i = 0 ; i < room.bet.Length;i++)
		{
			room.bet[i] = m_RoomCfg["SlotRoom"][i_machine][i_room]["bet"][i].AsInt;
		}
		room.auto = new int[m_RoomCfg["SlotRoom"][i_machine][i_room]["auto"].Count];
		for(int i = 0 ; i < room.auto.Length;i++)
		{
			room.auto[i] = m_RoomCfg["SlotRoom"][i_machine][i_room]["auto"][i].AsInt;
		}
		return room;
	}
}
