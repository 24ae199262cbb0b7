using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A run of the player as a test drives it: its own PlayerPrefs file, a fresh server, and the
/// output of each command.
/// </summary>
public sealed class Session
{
	public const string SGC = "SlotGameControl";

	readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "slot-test-" + Guid.NewGuid().ToString("N") + ".json");

	public Session(params string[] open) : this(null, open)
	{
	}

	public Session(int? seed, params string[] open)
	{
		ZallaDexLogin.GameServer.Reset();
		Start(seed, open);
	}

	/// <summary>Starts the player again on the same device: the save stays, the server session too.</summary>
	public void Start(int? seed = null, params string[] open)
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", m_Prefs);
		MjSave.instance = new MjSave();
		SystemSettings.SettingData.instance = new SystemSettings.SettingData();
		MainHall.activeStage = 0;
		MjGameControl.startCheat = null;
		var texts = (Dictionary<string, string>)typeof(TextLocalization.Language).GetField("textTable", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		texts.Clear();
		UITooltip.Hide();
		Capture(() => new Player().Start(seed, open.Length == 0 ? null : open));
	}

	public string Output { get; private set; }

	/// <summary>Runs the action and gives what it printed.</summary>
	public string Capture(Action action)
	{
		TextWriter console = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		Output = writer.ToString();
		return Output;
	}

	/// <summary>Runs command lines and gives what they printed.</summary>
	public string Run(params string[] lines)
	{
		var player = new Player();
		return Capture(() =>
		{
			foreach (string line in lines)
				player.Execute(line);
		});
	}

	public void Login()
	{
		Run("click SlotGameControl/m_LoginMenu/m_NormalButton", "click SlotGameControl/m_NormalLogin/m_QuickButton", "wait 2");
	}

	public static GameObject Find(string path)
	{
		return Player.Find(path);
	}

	public static T Get<T>(string path)
	{
		return Find(path).GetComponent<T>();
	}

	public static string Label(string path)
	{
		return Get<UILabel>(path).text;
	}

	public static bool Shown(string path)
	{
		return Find(path).activeInHierarchy;
	}

	/// <summary>The number a SpriteNumber shows, as show prints it.</summary>
	public string Number(string path)
	{
		foreach (string line in Run("show " + path).Split('\n'))
		{
			if (line.StartsWith(path + " number="))
				return line.Substring(path.Length + 8).Split(' ')[0].Trim();
		}
		return string.Empty;
	}

	public static string Message
	{
		get { return Label(SGC + "/m_FloatMessage/m_Message"); }
	}
}
