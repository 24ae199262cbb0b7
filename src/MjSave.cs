/*
 * Keeps one shared player record in memory and mirrors it to PlayerPrefs as two JSON strings. Each
 * unlock, pay or earn changes the record and then saves both strings at once. UpdateStats and
 * FetchItem only change memory. Currencies other than coin, gem, credit and xp live in a ticket
 * map, so any currency can be checked, paid or earned by enum value.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using ZallaDexLogin;

/// <summary>
/// The player's profile, currencies and paid unlocks as this device keeps them. save and load keep
/// the profile, and separately the settings with the chosen wallpaper and tile back, in
/// PlayerPrefs; Reset clears the profile.
/// </summary>
public class MjSave
{
	/// <summary>
	/// Reset deletes only the profile key, so the settings key survives it.
	/// </summary>
	const string ProfileKey = "MjSave.profile";
	const string SettingsKey = "MjSave.settings";

	/// <summary>
	/// Reset replaces this object, so a reference taken earlier keeps pointing at the old record.
	/// </summary>
	public static MjSave instance = new MjSave();

	public string playerName;
	public string playerTitle;
	public string playerID;
	public string fbID = string.Empty;
	public string googleID = string.Empty;
	public long coin;
	public long gem;
	public long credit;
	public int level;
	public int xp;
	public int win;
	public long topCoin;
	public long topPoint;
	public string coinUp;
	public string xpUp;
	/// <summary>
	/// These defaults hold until load reads a saved settings string.
	/// </summary>
	public string wallpaper = "PICITD01";
	public string tile = "PICITP01";

	/// <summary>
	/// A currency with no entry here reads as 0.
	/// </summary>
	Dictionary<InGameCurrency, long> m_Tickets = new Dictionary<InGameCurrency, long>();
	List<int> m_Machines = new List<int>();
	/// <summary>
	/// Rooms are kept as "machine-room" text, e.g. machine 3 room 2 gives "3-2".
	/// </summary>
	List<string> m_Rooms = new List<string>();

	public bool IsMachineUnlock(int machine)
	{
		return m_Machines.Contains(machine);
	}

	public bool IsRoomUnlock(int machine, int room)
	{
		return m_Rooms.Contains(machine + "-" + room);
	}

	/// <summary>
	/// Adding only when absent keeps the list free of duplicates. It saves even when the machine
	/// was already unlocked.
	/// </summary>
	public void UnlockMachine(int machine)
	{
		if (!IsMachineUnlock(machine))
			m_Machines.Add(machine);
		save();
	}

	public void UnlockRoom(int machine, int room)
	{
		if (!IsRoomUnlock(machine, room))
			m_Rooms.Add(machine + "-" + room);
		save();
	}

	/// <summary>The boosts the server's item list holds.</summary>
	public void FetchItem()
	{
		// A missing entry leaves the boost null instead of going through the string cast.
		coinUp = GameServer.ItemList["coinUp"] == null ? null : (string)GameServer.ItemList["coinUp"];
		xpUp = GameServer.ItemList["xpUp"] == null ? null : (string)GameServer.ItemList["xpUp"];
	}

	/// <summary>
	/// Coin, gem, credit and xp come from their fields. Every other currency comes from the ticket
	/// map, or 0 when it has no entry.
	/// </summary>
	long Get(InGameCurrency currency)
	{
		switch (currency)
		{
			case InGameCurrency.coin: return coin;
			case InGameCurrency.gem: return gem;
			case InGameCurrency.credit: return credit;
			case InGameCurrency.xp: return xp;
		}
		long value;
		return m_Tickets.TryGetValue(currency, out value) ? value : 0;
	}

	void Add(InGameCurrency currency, long amount)
	{
		switch (currency)
		{
			case InGameCurrency.coin: coin += amount; break;
			case InGameCurrency.gem: gem += amount; break;
			case InGameCurrency.credit: credit += amount; break;
			// xp is an int field, so the amount is narrowed to int here.
			case InGameCurrency.xp: xp += (int)amount; break;
			// The first credit of a ticket creates its entry, e.g. no entry and +3 gives 3.
			default: m_Tickets[currency] = Get(currency) + amount; break;
		}
	}

	public static bool canAfford(ItemCost cost)
	{
		// With 500 coins, a price of 600 coins gives false and a price of 500 gives true.
		return instance.Get(cost.currency) >= cost.amount;
	}

	/// <summary>A local debit, made after the server took the payment or for a purchase kept on this device.</summary>
	public static void pay(ItemCost cost)
	{
		// There is no balance check here, so the balance drops below zero unless canAfford was
		// checked first.
		instance.Add(cost.currency, -cost.amount);
		save();
	}

	/// <summary>A local credit, made after the server gave it.</summary>
	public static void earnCurrency(InGameCurrency currency, long amount)
	{
		instance.Add(currency, amount);
		save();
	}

	/// <summary>Copies the server's stats in.</summary>
	public static void UpdateStats(JSONNode stats)
	{
		// The server's "playerLvl" fills level. Nothing is saved here, so these values reach
		// PlayerPrefs only at the next save.
		instance.coin = stats["coin"].AsLong;
		instance.gem = stats["gem"].AsLong;
		instance.credit = stats["credit"].AsLong;
		instance.level = stats["playerLvl"].AsInt;
		instance.xp = stats["xp"].AsInt;
		instance.win = stats["win"].AsInt;
		instance.topCoin = stats["topCoin"].AsLong;
		instance.topPoint = stats["topPoint"].AsLong;
	}

	/// <summary>The game's speed setting is its time scale.</summary>
	public static void SetGameSpeed(float speed)
	{
		// Time.time-based waits, such as GoUtil.Delay without realtime, follow this scale;
		// unscaled ones do not.
		Time.timeScale = speed;
	}

	public static void save()
	{
		MjSave s = instance;
		JSONClass profile = new JSONClass();
		// Null names are left out, so load reads them back as null.
		if (s.playerName != null)
			profile["playerName"] = s.playerName;
		if (s.playerTitle != null)
			profile["playerTitle"] = s.playerTitle;
		if (s.playerID != null)
			profile["playerID"] = s.playerID;
		profile["fbID"] = s.fbID;
		profile["googleID"] = s.googleID;
		profile["coin"].AsLong = s.coin;
		profile["gem"].AsLong = s.gem;
		profile["credit"].AsLong = s.credit;
		profile["level"].AsInt = s.level;
		profile["xp"].AsInt = s.xp;
		profile["win"].AsInt = s.win;
		profile["topCoin"].AsLong = s.topCoin;
		profile["topPoint"].AsLong = s.topPoint;
		// Tickets are keyed by the enum name, which load turns back with Enum.Parse.
		foreach (KeyValuePair<InGameCurrency, long> ticket in s.m_Tickets)
			profile["tickets"][ticket.Key.ToString()].AsLong = ticket.Value;
		// Lists are stored as comma-joined text, e.g. machines 1 and 4 give "1,4".
		profile["machines"] = string.Join(",", s.m_Machines);
		profile["rooms"] = string.Join(",", s.m_Rooms);
		PlayerPrefs.SetString(ProfileKey, profile.ToString());

		SystemSettings.SettingData settings = SystemSettings.SettingData.instance;
		JSONClass json = new JSONClass();
		json["language"] = settings.language;
		json["musicVolume"].AsFloat = settings.musicVolume;
		json["sfxVolume"].AsFloat = settings.sfxVolume;
		json["sensitivity"].AsFloat = settings.sensitivity;
		json["wallpaper"] = s.wallpaper;
		json["tile"] = s.tile;
		PlayerPrefs.SetString(SettingsKey, json.ToString());
	}

	public static void load()
	{
		MjSave s = instance;
		// With no saved profile, the in-memory fields are left as they are.
		if (PlayerPrefs.HasKey(ProfileKey))
		{
			JSONNode profile = JSONNode.Parse(PlayerPrefs.GetString(ProfileKey));
			s.playerName = profile["playerName"] == null ? null : (string)profile["playerName"];
			s.playerTitle = profile["playerTitle"] == null ? null : (string)profile["playerTitle"];
			s.playerID = profile["playerID"] == null ? null : (string)profile["playerID"];
			s.fbID = profile["fbID"];
			s.googleID = profile["googleID"];
			s.coin = profile["coin"].AsLong;
			s.gem = profile["gem"].AsLong;
			s.credit = profile["credit"].AsLong;
			s.level = profile["level"].AsInt;
			s.xp = profile["xp"].AsInt;
			s.win = profile["win"].AsInt;
			s.topCoin = profile["topCoin"].AsLong;
			s.topPoint = profile["topPoint"].AsLong;
			// Clearing first drops tickets that are absent from the saved profile.
			s.m_Tickets.Clear();
			foreach (string key in profile["tickets"].Keys)
				s.m_Tickets[(InGameCurrency)System.Enum.Parse(typeof(InGameCurrency), key)] = profile["tickets"][key].AsLong;
			// RemoveEmptyEntries turns an empty string into an empty list instead of passing "" to
			// int.Parse.
			s.m_Machines = new List<string>(((string)profile["machines"]).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)).ConvertAll(int.Parse);
			s.m_Rooms = new List<string>(((string)profile["rooms"]).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
		}
		// Settings are read independently, so a device with settings but no profile still gets
		// them back.
		if (PlayerPrefs.HasKey(SettingsKey))
		{
			JSONNode json = JSONNode.Parse(PlayerPrefs.GetString(SettingsKey));
			SystemSettings.SettingData settings = SystemSettings.SettingData.instance;
			settings.language = json["language"];
			settings.musicVolume = json["musicVolume"].AsFloat;
			settings.sfxVolume = json["sfxVolume"].AsFloat;
			settings.sensitivity = json["sensitivity"].AsFloat;
			s.wallpaper = json["wallpaper"];
			s.tile = json["tile"];
		}
	}

	/// <summary>Clears the saved profile; the settings stay.</summary>
	public static void Reset()
	{
		PlayerPrefs.DeleteKey(ProfileKey);
		// The fresh record must exist before load, so the kept settings fill the new object and
		// not the old one.
		instance = new MjSave();
		load();
	}
}
