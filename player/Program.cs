// The start: plays the part of the Unity player. It loads a scene, then reads commands, one a
// line, from standard input and runs game frames on "wait".
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Engine.RegisterScene(0, "Empty", delegate { });
		Engine.LoadScene(0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			if (words[0] == "wait" && words.Length > 1)
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			else
				Console.WriteLine("unknown command: " + words[0]);
		}
		return 0;
	}
}
