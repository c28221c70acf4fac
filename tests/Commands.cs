using System;
using System.IO;

/// <summary>Typed commands as a player would type them, and what the game prints meanwhile.</summary>
static class Commands
{
	public static string Run(params string[] lines)
	{
		string shown = "";
		foreach (string line in lines) shown += Host.Run(line) + "\n";
		return shown;
	}

	public static string Printed(Action play)
	{
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		try
		{
			play();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}
