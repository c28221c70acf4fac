/*
 * Starts scenes through Host and checks the text dump, printed output and engine flags: a full
 * launch reaching the home state, coins surviving a restart, menu screens opening and closing, the
 * title scene reacting to a key, and escape quitting.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Commands;

public class StartTests : IDisposable
{
	/// <summary>
	/// xUnit calls Dispose after each test, so later tests stop using the temporary prefs file.
	/// </summary>
	public void Dispose()
	{
		PlayerPrefs.path = null;
	}

	[Fact]
	public void LaunchReachesTheMainMenuAndASecondStartShowsTheSavedCoins()
	{
		// A fresh folder named by a 32-digit Guid gives each run empty prefs, so the first launch
		// starts with zero coins.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "egyxos-start-" + Guid.NewGuid().ToString("N"), "prefs");
		// The folder is created here because Path.Combine only builds the path.
		Directory.CreateDirectory(Path.GetDirectoryName(PlayerPrefs.path));
		Host.Start();
		string shown = Run("wait 3", "show");
		Assert.Contains("state: StateHome", shown);
		Assert.Contains("menus: cloudStorageMenu", shown);
		Assert.True(UserData.trailerShown);

		shown = Run("click noThanksButton", "wait 2", "show");
		Assert.Contains("menus: mainMenu", shown);
		// The counter pads to seven digits: 0 shows as 0000000, and 42 as 0000042.
		Assert.Contains("coinCounterLabel: 0000000", shown);
		UserData.coins = 42;
		UserData.Save();

		// The second start reads the saved prefs, and is expected to go straight to mainMenu.
		Host.Start();
		shown = Run("wait 3", "show");
		Assert.Contains("menus: mainMenu", shown);
		Assert.Contains("coinCounterLabel: 0000042", shown);
	}

	[Fact]
	public void MenuSceneAloneOpensAndClosesItsScreens()
	{
		Host.Start("MenuScene");
		Host.Wait(1);
		// Each pair is a button and the menu it opens; closeButton must bring back mainMenu before
		// the next pair.
		foreach (string[] screen in new[] { new[] { "settingsButton", "settingsMenu" }, new[] { "missionsButton", "missionsAndRecordMenu" }, new[] { "powerUpsButton", "powerUpMenu" } })
		{
			string shown = Run("click " + screen[0], "wait 1", "show");
			Assert.Contains("menus: " + screen[1], shown);
			shown = Run("click closeButton", "wait 1", "show");
			Assert.Contains("menus: mainMenu", shown);
		}
	}

	[Fact]
	public void TitleSceneAlonePlaysOutOnAKeyAndResetsOnTheNext()
	{
		string shown = "";
		// shown is set inside the lambda so the printed output and the dump come from the same
		// run.
		string printed = Printed(() =>
		{
			Host.Start("ExternalScene");
			shown = Run("wait 3", "key t", "wait 4", "show");
		});
		Assert.Contains("title: Out", shown);
		Assert.Contains("title: transformation starts", printed);
		Assert.Contains("title: exit animation ends", printed);
		// A second t press is expected to reset the title to Idle.
		Assert.Contains("title: Idle", Run("key t", "wait 1", "show"));
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits()
	{
		Host.Start("MenuScene");
		Host.Wait(1);
		Run("key escape");
		Assert.True(Engine.quitRequested);
	}
}
