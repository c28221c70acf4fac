/*
 * Drives the ShowAssets scene with scripted clicks and waits, and checks which subject is shown
 * and which buttons it offers after each step. The Buttons helper runs its commands in order, then
 * keeps only the "shown:" and "buttons:" lines of the host's text dump. Each kept line keeps its
 * newline, so EndsWith checks the end of the last kept line.
 */
using Xunit;

public class ShowAssetsTests
{
	/// <summary>
	/// Commands run before the dump is read, so a "wait" given last lets the scene settle first.
	/// </summary>
	static string Buttons(params string[] lines)
	{
		string shown = "";
		foreach (string line in lines) Host.Run(line);
		foreach (string line in Host.Show().Split('\n'))
			if (line.StartsWith("shown:") || line.StartsWith("buttons:")) shown += line + "\n";
		return shown;
	}

	[Fact]
	public void ButtonsFollowTheSubjectAndItsAnimation()
	{
		Host.Start("ShowAssets");
		string shown = Buttons("wait 0.1");
		Assert.Contains("shown: leo\n", shown);
		Assert.EndsWith("buttonHelmet\n", shown);
		// After the helmet is clicked and 1.5 seconds pass, Run is expected to be the only button.
		Assert.EndsWith("buttonRun\n", Buttons("click buttonHelmet", "wait 1.5"));
		shown = Buttons("click buttonRun", "wait 0.2");
		// While running, six actions are offered at once; sliding and downfall each lead away from
		// this list.
		Assert.EndsWith("buttonRunFast, buttonShot, buttonDownfall, buttonImpact, buttonSlide, buttonJump\n", shown);
		Assert.EndsWith("buttonRun\n", Buttons("click buttonSlide", "wait 0.2"));
		Assert.EndsWith("buttonIdleHelmet\n", Buttons("click buttonRun", "wait 0.2", "click buttonDownfall", "wait 0.2"));

		shown = Buttons("click buttonShowScorpion", "wait 0.2");
		Assert.Contains("shown: scorpion\n", shown);
		Assert.EndsWith("buttonScorpionWalk, buttonScorpionDisappear\n", shown);
		Assert.EndsWith("buttonScorpionIdle, buttonScorpionDisappear\n", Buttons("click buttonScorpionWalk", "wait 0.2"));
		Assert.EndsWith("buttonBatAttack, buttonBatDisappear\n", Buttons("click buttonShowBat", "wait 0.2"));
		shown = Buttons("click buttonShowEnvironment", "wait 0.2");
		Assert.Contains("shown: environmentObjects0\n", shown);
		Assert.Contains("shown: environmentObjects1\n", Buttons("click buttonNextBlock", "wait 0.2"));
		Assert.EndsWith("buttonHelmet\n", Buttons("click buttonShowLeo", "wait 0.2"));
	}
}
