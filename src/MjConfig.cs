/*
 * Holds game tuning read once through a lazily built singleton: the constructor parses the cheat
 * JSON from Resources, and Instance then overlays the AI table with a localized comma list before
 * marking itself ready. GetAI and getCheatByStage turn a stage number into an AI value or a list
 * of MjCheat entries. PointValue is static and needs no instance.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class MjConfig {
	/// <summary>
	/// One AI value per stage, 20 entries, indexed by GetAI; Instance may overwrite any of them.
	/// </summary>
	int[] aiCfg = {
		2, 2, 4, 4, 6, 6, 10, 10, 12, 12, 14, 22, 26, 28, 30, 
		15, 23, 27, 29, 31
	};

	/// <summary>
	/// Background sprite name for each title key; TitlePanel also uses the key set as the list of
	/// titles to show.
	/// </summary>
	public Dictionary<string, string> titleBack = new Dictionary<string, string>() {
		{"TLE00000", "TLECMN00"},
		{"TLE00001", "TLECMN00"},
		{"TLE00002", "TLECMN00"},
		{"TLE00003", "TLECMN00"},
		{"TLE00004", "TLECMN00"},
		{"TLE00005", "TLECMN00"},
		{"TLE00006", "TLECMN01"},
		{"TLE00007", "TLECMN01"},
		{"TLE00008", "TLECMN01"},
		{"TLE00009", "TLECMN01"},
		{"TLE00010", "TLECMN01"},
		{"TLE00011", "TLECMN01"},
		{"TLE00012", "TLECMN02"},
		{"TLE00013", "TLECMN02"},
		{"TLE00014", "TLECMN02"},
		{"TLE00015", "TLECMN02"},

		{"TLC00000", "TLECMN00"},
		{"TLC00001", "TLECMN00"},
		{"TLC00002", "TLECMN00"},
		{"TLC00003", "TLECMN00"},
		{"TLC00004", "TLECMN00"},
		{"TLC00005", "TLECMN01"},
		{"TLC00006", "TLECMN01"},
		{"TLC00007", "TLECMN01"},
		{"TLC00008", "TLECMN01"},
		{"TLC00009", "TLECMN02"},
		{"TLC00010", "TLECMN02"},

		{"TLG00000", "TLECMN01"},
		{"TLG00001", "TLECMN02"},

		{"TLJ00026", "TLECMN00"},
		{"TLJ00027", "TLECMN01"},
		{"TLJ00028", "TLECMN02"},

		{"TLJ00037", "TLECMN00"},
		{"TLJ00038", "TLECMN00"},
		{"TLJ00039", "TLECMN00"},
		{"TLJ00040", "TLECMN00"},
		{"TLJ00041", "TLECMN01"},
		{"TLJ00042", "TLECMN01"},
		{"TLJ00043", "TLECMN01"},
		{"TLJ00044", "TLECMN02"},
		{"TLJ00045", "TLECMN02"},

		{"TLJ00052", "TLECMN01"},
		{"TLJ00053", "TLECMN00"},
		{"TLJ00054", "TLECMN01"},
		{"TLJ00055", "TLECMN02"},
		{"TLJ00056", "TLECMN01"},
		{"TLJ00057", "TLECMN01"},
		{"TLJ00058", "TLECMN02"},
		{"TLJ00059", "TLECMN01"},
		{"TLJ00060", "TLECMN02"},
		{"TLJ00061", "TLECMN01"},
		{"TLJ00062", "TLECMN02"},
		{"TLJ00063", "TLECMN01"},
		{"TLJ00064", "TLECMN02"},
		{"TLJ00065", "TLECMN01"},
		{"TLJ00066", "TLECMN02"},

		{"TLJ00073", "TLECMN01"},
		{"TLJ00074", "TLECMN02"},
		{"TLJ00075", "TLECMN01"},
		{"TLJ00076", "TLECMN02"},
		{"TLJ00077", "TLECMN01"},
		{"TLJ00078", "TLECMN02"},
		{"TLJ00079", "TLECMN01"},
		{"TLJ00080", "TLECMN02"},
		{"TLJ00081", "TLECMN01"},
		{"TLJ00082", "TLECMN02"},
		{"TLJ00083", "TLECMN01"},
		{"TLJ00084", "TLECMN02"},
		{"TLJ00085", "TLECMN01"},
		{"TLJ00086", "TLECMN02"},
		{"TLJ00087", "TLECMN01"},
		{"TLJ00088", "TLECMN02"},
		{"TLJ00089", "TLECMN01"},
		{"TLJ00090", "TLECMN02"},
		{"TLJ00091", "TLECMN01"},
		{"TLJ00092", "TLECMN02"},
		{"TLJ00093", "TLECMN01"},
		{"TLJ00094", "TLECMN02"},
		{"TLJ00095", "TLECMN01"},
		{"TLJ00096", "TLECMN02"},
		{"TLJ00097", "TLECMN02"},
		{"TLJ00098", "TLECMN02"},
		{"TLJ00099", "TLECMN02"},
		{"TLJ00100", "TLECMN02"},
		{"TLJ00101", "TLECMN02"},
		{"TLJ00102", "TLECMN02"},
		{"TLJ00103", "TLECMN02"},
		{"TLJ00104", "TLECMN02"},
		{"TLJ00105", "TLECMN02"},
		{"TLJ00106", "TLECMN02"},
		{"TLJ00107", "TLECMN02"},
		{"TLJ00109", "TLECMN02"},
		{"TLJ00110", "TLECMN02"},
	};
	
	static MjConfig _instance;
	MjConfig() { 
		// Loads the cheat table at construction, so the first Instance access fails if the
		// resource is absent or not a JSON object.
		cheatCfg = SimpleJSON.JSONNode.Parse(((TextAsset)Resources.Load("Config/mjCheat")).text).AsObject;
	}
	static bool inited = false;

	JSONClass cheatCfg;

	static int[] basePoint = {1, 2, 5};

	public static MjConfig Instance {
		get {
			if (!inited) {
				_instance = new MjConfig();

				// The lookup is treated as missing when it returns its own key. Only the first 20
				// comma fields are read; fewer leave the later defaults in place, and a field that
				// fails to parse sets that slot to 0.
				string aiConfig = TextLocalization.Language.text("aiCfg");
				if (aiConfig != "aiCfg") {
					string[] all = aiConfig.Split(',');
					for (int idx = 0; idx < 20; idx++) {
						if (all.Length > idx)
							int.TryParse(all[idx], out _instance.aiCfg[idx]);
					}
				}
				
				inited = true;
			}

			return _instance;
		}
	}

	/// <summary>
	/// Clamps out-of-range stages to the first or last entry, e.g. -3 gives aiCfg[0] and 25 gives
	/// aiCfg[19].
	/// </summary>
	public int GetAI(int stage) {
		if (stage < 0) {
			return aiCfg[0];
		}
		if (stage >= aiCfg.Length) {
			return aiCfg[aiCfg.Length-1];
		}
		return aiCfg[stage];
	}

	public List<MjCheat> getCheatByStage(int stg) {
		// Stages past the table reuse the last one; this assumes the keys run from st00 with no
		// gaps.
		if (stg >= cheatCfg.Count) {
			stg = cheatCfg.Count-1;
		}

		var retCheat = new List<MjCheat>();
		// Builds a two-digit key: stage 3 gives "st03", stage 12 gives "st12".
		string key = "st";
		if (stg < 10) {
			key += "0";
		}
		key += stg;
		for (int cheatIdx = 0; cheatIdx < cheatCfg[key].Count; cheatIdx++) {
			MjCheat cheat = new MjCheat();
			// Stays -1 when no suit TYPE appears in the entry.
			cheat.type = -1;
			cheat.percent = cheatCfg[key][cheatIdx]["chance"].AsFloat;
			for (int tyIdx = 0; tyIdx < cheatCfg[key][cheatIdx]["cheat"].Count; tyIdx++) {
				// Suit types share type, typeMax and typeMin, so a later suit entry overwrites an
				// earlier one; wind and pair keep their own ranges, and unknown TYPE values are
				// ignored.
				switch ((string)cheatCfg[key][cheatIdx]["cheat"][tyIdx]["TYPE"]) {
				case "random":
					cheat.type = 3;
					cheat.typeMax = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["max"].AsInt;
					cheat.typeMin = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["min"].AsInt;
					break;
				case "character":
					cheat.type = 0;
					cheat.typeMax = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["max"].AsInt;
					cheat.typeMin = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["min"].AsInt;
					break;
				case "bamboo":
					cheat.type = 1;
					cheat.typeMax = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["max"].AsInt;
					cheat.typeMin = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["min"].AsInt;
					break;
				case "circle":
					cheat.type = 2;
					cheat.typeMax = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["max"].AsInt;
					cheat.typeMin = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["min"].AsInt;
					break;
				case "wind":
					cheat.windMax = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["max"].AsInt;
					cheat.windMin = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["min"].AsInt;
					break;
				case "pair":
					cheat.pairMax = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["max"].AsInt;
					cheat.pairMin = cheatCfg[key][cheatIdx]["cheat"][tyIdx]["min"].AsInt;
					break;
				}
			}
			retCheat.Add(cheat);
		}

		return retCheat;
	}

	/// <summary>
	/// Integer power by repeated multiplication; a power of 0 returns 1.
	/// </summary>
	static int Pow(int num, int pow) {
		int ret = 1;
		for (int idx = 0; idx < pow; idx++) {
			ret *= num;
		}
		return ret;
	}

	/// <summary>
	/// Values cycle 1, 2, 5 times a power of ten, e.g. stage 4 gives 2*10 = 20 and stage 19 gives
	/// 2*10^6. Past 19 they grow linearly instead: stage 21 gives 3 * 2,000,000 = 6,000,000.
	/// </summary>
	public static int PointValue(int stage) {
		if (stage > 19) {
			return (stage-18)*PointValue(19);
		}
		return basePoint[stage%3] * Pow(10, stage/3);
	}
}
