using System;
using UnityEngine;

/// <summary>The player: starts the game (or one scene) and runs typed commands from standard input
/// until it ends or the game quits.</summary>
public static class Program {
	public static int Main(string[] args) {
		string scene = null, language = null;
		int seed = 0;
		SystemLanguage known;
		for (int i = 0; i < args.Length; i += 2) {
			string value = i + 1 < args.Length ? args[i + 1] : null;
			switch (value == null ? null : args[i]) {
				case "--scene" when Host.scenes.ContainsKey(value): scene = value; break;
				case "--language" when Enum.TryParse(value, true, out known): language = value; break;
				case "--seed" when int.TryParse(value, out seed): break;
				default:
					Console.Error.WriteLine("usage: Example [--scene " + string.Join("|", Host.scenes.Keys) + "] [--language NAME] [--seed N]");
					return 2;
			}
		}
		Host.Start(scene, language, seed);
		// The first frame is on screen before anything is typed.
		Host.Step();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			string output = Host.Run(line);
			if (output != null) Console.WriteLine(output);
		}
		// The game ends here (a quit, or the end of the input): PlayerPrefs go to their file.
		PlayerPrefs.Save();
		return 0;
	}
}
