using System;
using System.Collections.Generic;
using SimpleJSON;

namespace TextLocalization
{
	/// <summary>
	/// The game's texts by key. A key with no text reads as itself; the server's texts for the
	/// chosen language are appended over the table.
	/// </summary>
	public static class Language
	{
		static Dictionary<string, string> textTable = new Dictionary<string, string>();

		public static event Action OnLanguageUpdate;

		public static string text(string key)
		{
			string value;
			return key != null && textTable.TryGetValue(key, out value) ? value : key;
		}

		/// <summary>A countdown as h:mm:ss, e.g. 3725 gives 1:02:05.</summary>
		public static string timer(int seconds)
		{
			return (seconds / 3600) + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}

		/// <summary>Merges the texts the server sent (a JSON object of key and text), then tells the listeners.</summary>
		public static void appendLanguage(string message)
		{
			JSONNode texts = JSONNode.Parse(message);
			foreach (string key in texts.Keys)
				textTable[key] = texts[key];
			if (OnLanguageUpdate != null)
				OnLanguageUpdate();
		}
	}
}
