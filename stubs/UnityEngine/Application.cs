// Stand-in for the Unity engine: Application, scenes, screen, input, logging, PlayerPrefs and
// Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; }

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Maps the process's UI culture, and any language but Japanese or Chinese reports
				// English, where Unity reports the device language.
				string culture = CultureInfo.CurrentUICulture.Name;
				if (culture.StartsWith("ja"))
					return SystemLanguage.Japanese;
				if (culture == "zh-TW" || culture == "zh-HK" || culture.StartsWith("zh-Hant"))
					return SystemLanguage.ChineseTraditional;
				if (culture.StartsWith("zh"))
					return SystemLanguage.ChineseSimplified;
				return SystemLanguage.English;
			}
		}

		public static void OpenURL(string url)
		{
			// Only prints the URL, where Unity opens it in the browser.
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.RequestQuit();
		}

		/// <summary>Loads the scene at the end of the frame, as the legacy call does.</summary>
		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(index);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			return SceneManagement.SceneManager.LoadAsync(index, true);
		}
	}

	public enum SystemLanguage
	{
		Chinese,
		ChineseSimplified,
		ChineseTraditional,
		English,
		Japanese
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size that can be assigned, where Unity's Screen.width and height are read-only
		/// and give the actual window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode
	{
		None,
		Escape,
		Return,
		Space
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.IsKeyUp(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
		}
	}

	/// <summary>
	/// Kept in a JSON file in the user's local application data folder; the UNITY_PLAYERPREFS
	/// environment variable names another file.
	/// </summary>
	public static class PlayerPrefs
	{
		static string s_Path;
		static Dictionary<string, object> s_Values;

		static string PathNow
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				if (string.IsNullOrEmpty(path))
					path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SlotGame", "playerprefs.json");
				return path;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				string path = PathNow;
				if (s_Values != null && path == s_Path)
					return s_Values;
				s_Path = path;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(path))
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
					{
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						{
							if (p.Value.ValueKind == JsonValueKind.String)
								s_Values[p.Name] = p.Value.GetString();
							else if (p.Value.TryGetInt32(out int i))
								s_Values[p.Name] = i;
							else
								s_Values[p.Name] = (float)p.Value.GetDouble();
						}
					}
				}
				return s_Values;
			}
		}

		static void Write()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(s_Path)));
			File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Values));
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Write();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// The file is written at every set, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			Write();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return Values.TryGetValue(key, out v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : defaultValue;
		}

	}

	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text
		{
			get { return m_Text; }
		}
	}

	/// <summary>
	/// Finds Resources/&lt;path&gt;.json or .txt beside the program; a sprite is a blank placeholder named
	/// after its path.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			// A sprite is made for any path, even one with no asset, where Unity gives null.
			if (typeof(T) == typeof(Sprite))
				return (T)(Object)new Sprite { name = path };
			return Load(path) as T;
		}

		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".json", ".txt" })
			{
				string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = System.IO.Path.GetFileName(path) };
			}
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return LoadAsync(sceneBuildIndex, false);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!Engine.HasScene(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			return Engine.LoadAsync(sceneName, mode == LoadSceneMode.Additive);
		}

		internal static AsyncOperation LoadAsync(int index, bool additive)
		{
			if (!Engine.HasScene(index))
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			return Engine.LoadAsync(Engine.SceneName(index), additive);
		}
	}
}
