/// <summary>Typed commands as a player would type them; returns what they print, a line each.</summary>
static class Commands
{
	public static string Run(params string[] lines)
	{
		string shown = "";
		foreach (string line in lines) shown += Host.Run(line) + "\n";
		return shown;
	}
}
