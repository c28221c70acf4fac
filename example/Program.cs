using System;
using UnityEngine;

/// <summary>The player: starts the game (or one scene) and runs typed commands from standard input
/// until it ends or the game quits.</summary>
public static class Program {
	public static int Main(string[] args) {
		string scene = null, language = null;
		int seed = 0;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
				case "--scene": scene = args[i + 1]; break;
				case "--language": language = args[i + 1]; break;
				case "--seed": seed = int.Parse(args[i + 1]); break;
				default: Console.Error.WriteLine("usage: Example [--scene NAME] [--language NAME] [--seed N]"); return 2;
			}
		}
		try {
			Host.Start(scene, language, seed);
		} catch (Exception e) when (e is System.Collections.Generic.KeyNotFoundException || e is ArgumentException) {
			Console.Error.WriteLine("unknown scene or language (scenes: MenuScene, ExternalScene, MainScene, ShowAssets)");
			return 2;
		}
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			string output = Host.Run(line);
			if (output != null) Console.WriteLine(output);
		}
		return 0;
	}
}
