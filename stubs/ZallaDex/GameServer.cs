// Stand-in for the game server and its client SDK (ZallaDexLogin, ZalladexConnection, ZalladexIAP)
// with the Facebook and Google sign-in behind it. A game's server is not rebuilt here: one player's
// account and the world around it live in memory, seeded from ServerData.json. Every call does its
// work on that state before its callback runs, and every callback runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;

/// <summary>Currencies by the order of CheckinTab.currencyString; energy last.</summary>
public enum InGameCurrency
{
	coin,
	credit,
	gem,
	tickC,
	tickR,
	tickG,
	xp,
	energy
}

namespace ZallaDexLogin
{
	public delegate void ZallaDexProfileCallback(string error, string message);
	public delegate void ZallaDexPictureCallback(string error, Texture2D pic);

	public enum StatsAction { earn, spend, set }
	public enum ItemAction { use }
	public enum BuildAction { upgrade, complete, collect }
	public enum FriendAction { add, delete, confirm, cxlAdd, search }
	public enum MailAction { Delete, CollectAttachment, SetRead }

	public class StatsQuery
	{
		public StatsAction action;
		public string field;
		public long value;

		public StatsQuery(StatsAction action, string field, long value)
		{
			this.action = action;
			this.field = field;
			this.value = value;
		}
	}

	public class ItemQuery
	{
		public ItemAction action;
		public string item;
		public int qty;

		public ItemQuery(ItemAction action, string item, int qty)
		{
			this.action = action;
			this.item = item;
			this.qty = qty;
		}
	}

	public class BuildQuery
	{
		public BuildAction action;
		public int id;
		public string type;

		public BuildQuery(BuildAction action, int id, int qty) : this(action, id, null, qty)
		{
		}

		public BuildQuery(BuildAction action, int id, string type, int qty)
		{
			this.action = action;
			this.id = id;
			this.type = type;
		}
	}

	public class PlayerInfo
	{
		public string nick = string.Empty;
		public string pid = string.Empty;
		public string pass = string.Empty;
		public string fbID = string.Empty;
		public string googleID = string.Empty;
		public int checkinRow;
		public bool canCheckin;
		public int checkinRewardO;
	}

	public class Hero
	{
		public string type = "H001";
	}

	public class Friend
	{
		public int id;
		public string fbid;
		public string nick;
		public int level;
		public int friendship;
		public DateTime lastSeen;
		public Hero hero = new Hero();
	}

	public class Reward
	{
		public int rewardType = -1;
		public int rewardEnum;
		public string item;
		public int amount;
	}

	public class Mail
	{
		public int mid;
		public bool isRead;
		public bool isCollected;
		public string sender;
		public string subject;
		public string date;
		public string message;
		public string url;
		public Reward reward;
	}

	/// <summary>Sorted claimable first, then in progress, then collected; by name within each.</summary>
	public class Trophy : IComparable<Trophy>
	{
		public string TrophyName;
		public Reward reward;
		public bool collected;
		public bool achieved;
		public string progress;

		int Order
		{
			get { return collected ? 2 : achieved ? 0 : 1; }
		}

		public int CompareTo(Trophy other)
		{
			int c = Order.CompareTo(other.Order);
			return c != 0 ? c : string.CompareOrdinal(TrophyName, other.TrophyName);
		}
	}

	public class DailyMission : Trophy
	{
	}

	public class Mission
	{
		public int missionID;
		public string mName = string.Empty;
		public int complete;
		public int count;
		public long coin;
		public int xp;
	}

	public class Ranking
	{
		public int rank;
		public string fbid;
		public string nick;
		public long score;
	}

	public class Building
	{
		public int id;
		public string type;
		public int rank;
		public DateTime cooldown;
		public int upgrade;
	}

	public static class GameServer
	{
		public static JSONClass playerStats = new JSONClass();
		public static PlayerInfo playerInfo = new PlayerInfo();
		public static Mail[] Mail = new Mail[0];
		public static Friend[] FriendList = new Friend[0];
		public static Friend[] FriendSearched = new Friend[0];
		public static Friend[] InviteList = new Friend[0];
		public static Texture2D ProfilePic;
		public static JSONNode Achieve = new JSONClass();
		public static JSONNode ItemList = new JSONClass();
		public static Reward[] CheckinList = new Reward[0];
		public static DailyMission[] Daily = new DailyMission[0];
		public static Trophy[] Trophy = new Trophy[0];
		public static Mission LastMission = new Mission();
		public static Building[] BuildList = new Building[0];
		public static JSONNode BuildReq = new JSONClass();
		public static string GameID = string.Empty;
		public static string IMEI = "000000000000000";

		static JSONClass s_Data;
		static bool s_LoggedIn;
		static string s_Lang = "en";
		static int s_Mission;
		static readonly Dictionary<string, Ranking[]> s_Boards = new Dictionary<string, Ranking[]>();
		static readonly Dictionary<string, int> s_MyRank = new Dictionary<string, int>();

		public static DateTime ServerTime
		{
			get { return DateTime.Now; }
		}

		static GameServer()
		{
			Reset();
		}

		/// <summary>Forgets the session: back to the data file, logged out.</summary>
		public static void Reset()
		{
			using (Stream s = typeof(GameServer).Assembly.GetManifestResourceStream("ZallaDex.ServerData.json"))
			using (var reader = new StreamReader(s))
				s_Data = (JSONClass)JSONNode.Parse(reader.ReadToEnd());
			playerStats = new JSONClass();
			playerInfo = new PlayerInfo();
			Mail = new Mail[0];
			FriendList = FriendSearched = InviteList = new Friend[0];
			ProfilePic = null;
			Achieve = new JSONClass();
			ItemList = new JSONClass();
			CheckinList = new Reward[0];
			Daily = new DailyMission[0];
			Trophy = new Trophy[0];
			LastMission = new Mission();
			BuildList = new Building[0];
			BuildReq = new JSONClass();
			s_Lang = "en";
			s_LoggedIn = false;
			s_Mission = 0;
			s_Boards.Clear();
			s_MyRank.Clear();
		}

		static JSONNode Account
		{
			get { return s_Data["account"]; }
		}

		public static void DebugLog(string message)
		{
			Debug.Log("[ZallaDex] " + message);
		}

		public static void EmptyCallback(string error, string message)
		{
		}

		public static void setGame(string gameId, string version)
		{
			GameID = gameId;
		}

		public static void updatePKey(ZallaDexProfileCallback cb)
		{
			cb(null, "key");
		}

		public static void SetLang(string lang)
		{
			s_Lang = lang;
		}

		/// <summary>Answers the texts of the language SetLang chose, as a JSON object.</summary>
		public static void getLanguage(ZallaDexProfileCallback cb)
		{
			JSONNode texts = s_Data["languages"][s_Lang];
			if (texts == null)
				cb("No texts for " + s_Lang, null);
			else
				cb(null, texts.ToString());
		}

		// ---- logins ----

		/// <summary>A guest login on this device under the given nick.</summary>
		public static void qlogin(string nick, string lang, ZallaDexProfileCallback cb)
		{
			Login("quick");
			playerInfo.nick = nick;
			cb(null, "ok");
		}

		/// <summary>Logs in with the account id followed by its password.</summary>
		public static void rlogin(string idAndPass, string lang, ZallaDexProfileCallback cb)
		{
			if (idAndPass != (string)Account["pid"] + (string)Account["pass"])
			{
				cb("Incorrect ID/Password", null);
				return;
			}
			Login("id");
			cb(null, "ok");
		}

		public static void loginFB(string lang, ZallaDexProfileCallback cb)
		{
			Login("facebook");
			playerInfo.nick = s_Data["facebook"]["nick"];
			Bind("facebook");
			cb(null, "ok");
		}

		public static void loginGoogle(string lang, ZallaDexProfileCallback cb)
		{
			Login("google");
			playerInfo.nick = s_Data["google"]["nick"];
			Bind("google");
			cb(null, "ok");
		}

		public static void bindFB(ZallaDexProfileCallback cb)
		{
			Bind("facebook");
			cb(null, playerInfo.fbID);
		}

		public static void bindG(ZallaDexProfileCallback cb)
		{
			Bind("google");
			cb(null, playerInfo.googleID);
		}

		static void Bind(string provider)
		{
			if (provider == "facebook")
			{
				playerInfo.fbID = s_Data["facebook"]["id"];
				ProfilePic = new Texture2D(50, 50) { name = "fb:" + playerInfo.fbID };
			}
			else
			{
				playerInfo.googleID = s_Data["google"]["id"];
			}
		}

		/// <summary>The first login of a session brings the account and its world from the data file; later ones keep what changed.</summary>
		static void Login(string how)
		{
			if (!s_LoggedIn)
				Populate();
			s_LoggedIn = true;
			PlayerPrefs.SetString("log", how);
			DebugLog(how + " login as " + playerInfo.pid);
		}

		static void Populate()
		{
			JSONNode acc = Account;
			playerInfo = new PlayerInfo
			{
				nick = acc["nick"],
				pid = acc["pid"],
				pass = acc["pass"],
				checkinRow = acc["checkinRow"].AsInt,
				canCheckin = acc["canCheckin"].AsBool
			};
			playerStats = (JSONClass)JSONNode.Parse(acc["stats"].ToString());
			SetLevelRange();
			ItemList = JSONNode.Parse(acc["items"].ToString());
			Achieve = JSONNode.Parse(acc["achieve"].ToString());
			var friends = new List<Friend>();
			for (int i = 0; i < s_Data["friends"].Count; i++)
			{
				Friend f = MakeFriend(s_Data["friends"][i]["id"].AsInt);
				f.friendship = s_Data["friends"][i]["friendship"].AsInt;
				friends.Add(f);
			}
			FriendList = friends.ToArray();
			var invites = new List<Friend>();
			for (int i = 0; i < s_Data["invites"].Count; i++)
				invites.Add(MakeFriend(s_Data["invites"][i].AsInt));
			InviteList = invites.ToArray();
			FriendSearched = new Friend[0];
			var mails = new List<Mail>();
			for (int i = 0; i < s_Data["mails"].Count; i++)
			{
				JSONNode m = s_Data["mails"][i];
				mails.Add(new Mail
				{
					mid = m["mid"].AsInt,
					isRead = m["isRead"].AsBool,
					sender = m["sender"],
					subject = m["subject"],
					date = m["date"],
					message = m["message"],
					url = m["url"] == null ? string.Empty : (string)m["url"],
					reward = MakeReward(m["reward"])
				});
			}
			Mail = mails.ToArray();
			CheckinList = Enumerable.Range(0, s_Data["checkin"].Count).Select(i => MakeReward(s_Data["checkin"][i])).ToArray();
			Trophy = Enumerable.Range(0, s_Data["trophies"].Count).Select(i => MakeTrophy<Trophy>(s_Data["trophies"][i])).ToArray();
			Daily = Enumerable.Range(0, s_Data["daily"].Count).Select(i => MakeTrophy<DailyMission>(s_Data["daily"][i])).ToArray();
			s_Mission = 0;
			missionQuery(0, EmptyCallback);
			JSONNode bank = s_Data["bank"];
			BuildList = new Building[]
			{
				new Building { id = bank["id"].AsInt, type = bank["type"], rank = bank["rank"].AsInt, upgrade = bank["upgrade"].AsInt, cooldown = ServerTime.AddSeconds(-bank["cooldownAgo"].AsInt) }
			};
			BuildReq = JSONNode.Parse(s_Data["bankUpgrades"].ToString());
		}

		static Friend MakeFriend(int id)
		{
			JSONNode p = Player(id);
			return new Friend
			{
				id = id,
				fbid = p["fbid"],
				nick = p["nick"],
				level = p["stats"]["playerLvl"].AsInt,
				lastSeen = ServerTime.AddMinutes(-p["lastSeenMinutes"].AsInt)
			};
		}

		static JSONNode Player(int id)
		{
			for (int i = 0; i < s_Data["players"].Count; i++)
			{
				if (s_Data["players"][i]["id"].AsInt == id)
					return s_Data["players"][i];
			}
			return null;
		}

		static Reward MakeReward(JSONNode r)
		{
			if (r == null)
				return new Reward();
			return new Reward { rewardType = r["rewardType"].AsInt, rewardEnum = r["rewardEnum"].AsInt, item = r["item"], amount = r["amount"].AsInt };
		}

		static T MakeTrophy<T>(JSONNode t) where T : Trophy, new()
		{
			return new T { TrophyName = t["TrophyName"], achieved = t["achieved"].AsBool, collected = t["collected"].AsBool, progress = t["progress"], reward = MakeReward(t["reward"]) };
		}

		// ---- stats ----

		static int LevelXp(int level)
		{
			JSONNode levels = s_Data["levels"];
			if (level < 1)
				return 0;
			if (level <= levels.Count)
				return levels[level - 1].AsInt;
			return levels[levels.Count - 1].AsInt + (level - levels.Count) * 2000;
		}

		static void SetLevelRange()
		{
			int level = playerStats["playerLvl"].AsInt;
			while (playerStats["xp"].AsInt >= LevelXp(level + 1))
				level++;
			playerStats["playerLvl"].AsInt = level;
			playerStats["xplow"].AsInt = LevelXp(level);
			playerStats["xphi"].AsInt = LevelXp(level + 1);
		}

		static string Change(StatsAction action, string field, long value)
		{
			long now = playerStats[field].AsLong;
			if (action == StatsAction.spend && now < value)
				return "Not enough " + field;
			playerStats[field].AsLong = action == StatsAction.earn ? now + value : action == StatsAction.spend ? now - value : value;
			if (field == "xp")
				SetLevelRange();
			return null;
		}

		public static void statsQuery(StatsQuery q, ZallaDexProfileCallback cb)
		{
			string error = Change(q.action, q.field, q.value);
			cb(error, error == null ? (string)playerStats[q.field] : null);
		}

		public static void statsEasyQuery(StatsQuery q, Action<string, string, InGameCurrency, int> cb)
		{
			string error = Change(q.action, q.field, q.value);
			InGameCurrency currency;
			Enum.TryParse(q.field, out currency);
			cb(error, error == null ? (string)playerStats[q.field] : null, currency, (int)q.value);
		}

		/// <summary>Adds XP; levels go up while it passes the level table, and xplow/xphi follow.</summary>
		public static void addXP(int xp, ZallaDexProfileCallback cb)
		{
			Change(StatsAction.earn, "xp", xp);
			cb(null, (string)playerStats["playerLvl"]);
		}

		/// <summary>Gems to coins at the data file's rate; the message is the coins gained.</summary>
		public static void currencyExchange(string from, string to, int amount, ZallaDexProfileCallback cb)
		{
			string error = Change(StatsAction.spend, from, amount);
			if (error != null)
			{
				cb(error, null);
				return;
			}
			int gained = amount * s_Data["gemToCoin"].AsInt;
			Change(StatsAction.earn, to, gained);
			cb(null, gained.ToString());
		}

		static void Credit(Reward r)
		{
			if (r.rewardType != 0)
				ItemList[r.item].AsInt = ItemList[r.item].AsInt + r.amount;
			else if ((InGameCurrency)r.rewardEnum == InGameCurrency.xp)
				Change(StatsAction.earn, "xp", r.amount);
			else
				Change(StatsAction.earn, ((InGameCurrency)r.rewardEnum).ToString(), r.amount);
		}

		public static void changeNick(string nick, ZallaDexProfileCallback cb)
		{
			playerInfo.nick = nick;
			cb(null, nick);
		}

		// ---- mail ----

		public static void getMail(ZallaDexProfileCallback cb)
		{
			cb(null, Mail.Length.ToString());
		}

		public static void updateMail(int mid, MailAction action, ZallaDexProfileCallback cb)
		{
			Mail mail = Mail.FirstOrDefault(m => m.mid == mid);
			if (mail == null)
			{
				cb("No such mail", null);
				return;
			}
			if (action == MailAction.Delete)
			{
				Mail = Mail.Where(m => m != mail).ToArray();
			}
			else if (action == MailAction.SetRead)
			{
				mail.isRead = true;
			}
			else
			{
				if (mail.reward.rewardType < 0 || mail.isCollected)
				{
					cb("Nothing to collect", null);
					return;
				}
				Credit(mail.reward);
				mail.isCollected = true;
			}
			cb(null, mid.ToString());
		}

		/// <summary>A gift costs the sender the coins plus 5%, rounded up; the message starts with that cost.</summary>
		public static void sendMail(int receiverPid, string subject, string body, long coin, ZallaDexProfileCallback cb)
		{
			if (Player(receiverPid) == null)
			{
				cb("No such player", null);
				return;
			}
			long cost = coin + (long)Math.Ceiling(coin * 0.05);
			string error = Change(StatsAction.spend, "coin", cost);
			if (error != null)
			{
				cb(error, null);
				return;
			}
			DebugLog("mail to " + receiverPid + ": " + subject);
			cb(null, cost + "|" + receiverPid);
		}

		// ---- friends ----

		/// <summary>
		/// The lists change before the callback: add sends a request, confirm makes a friend,
		/// delete removes a friend or refuses a request, cxlAdd withdraws one sent, search finds
		/// players whose name holds the key.
		/// </summary>
		public static void friendQuery(FriendAction action, string key, ZallaDexProfileCallback cb)
		{
			if (action == FriendAction.search)
			{
				var found = new List<Friend>();
				for (int i = 0; i < s_Data["players"].Count; i++)
				{
					JSONNode p = s_Data["players"][i];
					if (((string)p["nick"]).Split('|')[0].IndexOf(key ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
						found.Add(MakeFriend(p["id"].AsInt));
				}
				FriendSearched = found.ToArray();
				cb(null, FriendSearched.Length.ToString());
				return;
			}
			int id;
			int.TryParse(key, out id);
			Friend friend = FriendList.FirstOrDefault(f => f.id == id);
			Friend invite = InviteList.FirstOrDefault(f => f.id == id);
			string error = null;
			if (action == FriendAction.add)
			{
				if (Player(id) == null)
					error = "No such player";
				else if (friend != null || invite != null)
					error = "Already asked";
				else
					InviteList = InviteList.Concat(new[] { MakeFriend(id) }).ToArray();
			}
			else if (action == FriendAction.confirm)
			{
				if (friend == null || friend.friendship == 2)
					error = "No such request";
				else
					friend.friendship = 2;
			}
			else if (action == FriendAction.delete)
			{
				if (friend == null)
					error = "No such friend";
				else
					FriendList = FriendList.Where(f => f != friend).ToArray();
			}
			else if (invite == null)
			{
				error = "No such request";
			}
			else
			{
				InviteList = InviteList.Where(f => f != invite).ToArray();
			}
			cb(error, error == null ? key : null);
		}

		public static void inviteFB(string title, Action<string, string[]> cb)
		{
			JSONNode friends = s_Data["facebook"]["friends"];
			string[] names = Enumerable.Range(0, friends.Count).Select(i => (string)friends[i]).ToArray();
			Debug.Log("[Facebook] invite \"" + title + "\" sent to " + string.Join(", ", names));
			cb(null, names);
		}

		public static void shareToFB(string link, string title, string caption, string description, string picture)
		{
			Debug.Log("[Facebook] share \"" + title + "\" / " + caption + " / " + description + " / " + link);
		}

		public static void LoadFbProfilePic(string fbid, ZallaDexPictureCallback cb)
		{
			if (string.IsNullOrEmpty(fbid))
				cb("No Facebook id", null);
			else
				cb(null, new Texture2D(50, 50) { name = "fb:" + fbid });
		}

		// ---- leaderboards ----

		/// <summary>Ranks the account and the other players by the stat named by the board.</summary>
		public static void retreiveLeaderboard(string board, ZallaDexProfileCallback cb)
		{
			var rows = new List<Ranking> { new Ranking { fbid = playerInfo.fbID, nick = playerInfo.nick, score = playerStats[board].AsLong } };
			for (int i = 0; i < s_Data["players"].Count; i++)
			{
				JSONNode p = s_Data["players"][i];
				rows.Add(new Ranking { fbid = p["fbid"], nick = p["nick"], score = p["stats"][board].AsLong });
			}
			Ranking me = rows[0];
			rows = rows.OrderByDescending(r => r.score).ToList();
			for (int i = 0; i < rows.Count; i++)
				rows[i].rank = i + 1;
			s_Boards[board] = rows.ToArray();
			s_MyRank[board] = me.rank;
			cb(null, board);
		}

		static Ranking[] Board(string board)
		{
			Ranking[] rows;
			return s_Boards.TryGetValue(board, out rows) ? rows : new Ranking[0];
		}

		public static Ranking[] readLeaderboardTop(string board)
		{
			return Board(board);
		}

		/// <summary>The account and its friends.</summary>
		public static Ranking[] readLeaderboardFriends(string board)
		{
			var names = new HashSet<string>(FriendList.Where(f => f.friendship == 2).Select(f => f.nick)) { playerInfo.nick };
			return Board(board).Where(r => names.Contains(r.nick)).ToArray();
		}

		/// <summary>The rows around the account's own, five either side.</summary>
		public static Ranking[] readLeaderboard(string board)
		{
			int mine = readMyRank(board);
			return Board(board).Where(r => Math.Abs(r.rank - mine) <= 5).ToArray();
		}

		public static int readMyRank(string board)
		{
			int rank;
			return s_MyRank.TryGetValue(board, out rank) ? rank : 0;
		}

		public static long readMyLongScore(string board)
		{
			return playerStats[board].AsLong;
		}

		// ---- check-in, missions, trophies ----

		/// <summary>Once a day: the streak goes up and the day's reward is credited.</summary>
		public static void checkIn(ZallaDexProfileCallback cb)
		{
			if (!playerInfo.canCheckin)
			{
				cb("Already checked in today", null);
				return;
			}
			Credit(CheckinList[playerInfo.checkinRow % CheckinList.Length]);
			playerInfo.checkinRow++;
			playerInfo.canCheckin = false;
			cb(null, playerInfo.checkinRow.ToString());
		}

		/// <summary>The dice check-in: 100 coins a pip.</summary>
		public static void checkInMJ(int diceSum, ZallaDexProfileCallback cb)
		{
			if (!playerInfo.canCheckin)
			{
				cb("Already checked in today", null);
				return;
			}
			playerInfo.checkinRewardO = diceSum * 100;
			Change(StatsAction.earn, "coin", playerInfo.checkinRewardO);
			playerInfo.checkinRow++;
			playerInfo.canCheckin = false;
			cb(null, playerInfo.checkinRewardO.ToString());
		}

		static void CollectTrophy(Trophy t, ZallaDexProfileCallback cb)
		{
			if (t == null || !t.achieved || t.collected)
			{
				cb("Not collectable", null);
				return;
			}
			t.collected = true;
			Credit(t.reward);
			cb(null, t.TrophyName);
		}

		public static void trophyQuery(string trophyName, ZallaDexProfileCallback cb)
		{
			CollectTrophy(Trophy.FirstOrDefault(t => t.TrophyName == trophyName), cb);
		}

		public static void dailyQuery(string dailyName, ZallaDexProfileCallback cb)
		{
			CollectTrophy(Daily.FirstOrDefault(t => t.TrophyName == dailyName), cb);
		}

		public static void dailyDoneQuery(ZallaDexProfileCallback cb)
		{
			cb(null, Daily.Count(d => d.achieved && !d.collected).ToString());
		}

		/// <summary>
		/// 0 loads the current mission into LastMission (missionID 0 when none is left); the
		/// current mission's id claims it once complete, and the next load gives the one after.
		/// </summary>
		public static void missionQuery(int missionID, ZallaDexProfileCallback cb)
		{
			JSONNode missions = s_Data["missions"];
			if (missionID == 0)
			{
				JSONNode m = missions[s_Mission];
				LastMission = m == null ? new Mission() : new Mission { missionID = m["missionID"].AsInt, mName = m["mName"], complete = m["complete"].AsInt, count = m["count"].AsInt, coin = m["coin"].AsLong, xp = m["xp"].AsInt };
				cb(null, LastMission.missionID.ToString());
				return;
			}
			JSONNode current = missions[s_Mission];
			if (current == null || current["missionID"].AsInt != missionID || current["complete"].AsInt < current["count"].AsInt)
			{
				cb("Mission not complete", null);
				return;
			}
			Change(StatsAction.earn, "coin", current["coin"].AsLong);
			Change(StatsAction.earn, "xp", current["xp"].AsInt);
			s_Mission++;
			cb(null, missionID.ToString());
		}

		/// <summary>Counts each reported counter into the achievements.</summary>
		public static void reportBattle(JSONClass result, Action<string, JSONClass> cb)
		{
			int counters = 0;
			foreach (string key in result.Keys)
			{
				if (result[key]["dataValue"] != null)
				{
					Achieve[key].AsInt = Achieve[key].AsInt + result[key]["dataValue"].AsInt;
					counters++;
				}
			}
			DebugLog("battle report with " + counters + " counters");
			cb(null, (JSONClass)JSONNode.Parse(Achieve.ToString()));
		}

		public static void itemQuery(ItemQuery q, ZallaDexProfileCallback cb)
		{
			if (ItemList[q.item].AsInt < q.qty)
			{
				cb("Not enough " + q.item, null);
				return;
			}
			ItemList[q.item].AsInt = ItemList[q.item].AsInt - q.qty;
			cb(null, (string)ItemList[q.item]);
		}

		// ---- bank ----

		static JSONNode Upgrade(int rank)
		{
			for (int i = 0; i < BuildReq["array"].Count; i++)
			{
				if (BuildReq["array"][i]["rank"].AsInt == rank)
					return BuildReq["array"][i];
			}
			return null;
		}

		/// <summary>
		/// upgrade pays the next rank's price, complete raises the rank, collect pays the coins the
		/// bank made: a tenth of the rank's price (20 below rank 2) for every 2160 s, ten at most.
		/// </summary>
		public static void buildQuery(BuildQuery q, ZallaDexProfileCallback cb)
		{
			Building b = BuildList.FirstOrDefault(x => x.id == q.id);
			string error = b == null ? "No such building" : null;
			if (error == null && q.action == BuildAction.upgrade)
			{
				JSONNode next = Upgrade(b.rank + 1);
				error = next == null ? "Top rank" : Change(StatsAction.spend, next["currency"], next["price"].AsInt);
				if (error == null)
					b.upgrade = 1;
			}
			else if (error == null && q.action == BuildAction.complete)
			{
				if (b.upgrade == 0)
				{
					error = "No upgrade";
				}
				else
				{
					b.rank++;
					b.upgrade = 0;
				}
			}
			else if (error == null)
			{
				int coins = Math.Min(10, (int)(ServerTime - b.cooldown).TotalSeconds / 2160) * (b.rank < 2 ? 20 : Upgrade(b.rank)["price"].AsInt / 10);
				if (coins <= 0)
				{
					error = "Nothing to collect yet";
				}
				else
				{
					Change(StatsAction.earn, "coin", coins);
					b.cooldown = ServerTime;
					cb(null, "{\"reward\":" + coins + "}");
					return;
				}
			}
			cb(error, error == null ? b.rank.ToString() : null);
		}

		internal static JSONNode Data(string key)
		{
			return s_Data[key];
		}
	}
}

namespace ZalladexConnection
{
	public class TcpNetwork
	{
		public static readonly TcpNetwork instance = new TcpNetwork();

		public void setkey()
		{
		}
	}

	public class MultiplayerNetwork
	{
		public static readonly MultiplayerNetwork instance = new MultiplayerNetwork();

		public void ListRoom(Action<JSONClass> cb)
		{
			cb((JSONClass)JSONNode.Parse("{\"rooms\":" + ZallaDexLogin.GameServer.Data("rooms").ToString() + "}"));
		}

		public void CheckForUnfinishedRoom(Action<JSONClass> cb)
		{
			cb((JSONClass)JSONNode.Parse("{\"action\":" + ZallaDexLogin.GameServer.Data("unfinishedRoom").AsInt + "}"));
		}
	}
}

namespace ZalladexIAP
{
	/// <summary>The billing service: every purchase answers unpaid; only a test's own CompletePurchase pays.</summary>
	public class IapController
	{
		public static readonly IapController instance = new IapController();

		ZallaDexLogin.ZallaDexProfileCallback m_OnTransaction;

		public void Init(string[] skus, ZallaDexLogin.ZallaDexProfileCallback onInited, ZallaDexLogin.ZallaDexProfileCallback onTransaction)
		{
			m_OnTransaction = onTransaction;
			onInited(null, skus.Length.ToString());
		}

		public string getPriceString(string sku)
		{
			JSONNode price = ZallaDexLogin.GameServer.Data("prices")[sku];
			return price == null ? string.Empty : (string)price;
		}

		public void buy(string sku)
		{
			Debug.Log("[IAP] " + sku + ": payment not completed");
			if (m_OnTransaction != null)
				m_OnTransaction("Payment not completed", sku);
		}

		/// <summary>For tests only: the store reports the purchase paid.</summary>
		public void CompletePurchase(string sku)
		{
			if (m_OnTransaction != null)
				m_OnTransaction(null, sku);
		}
	}
}
