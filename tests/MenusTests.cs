/*
 * Drives the whole game through typed commands and checks the text that "show" prints, covering
 * missions, the power-up shop, settings and the power-up count. Each test restarts the host, seeds
 * the static UserData with a player's progress and saves it before the first menu reads it. Then
 * it clicks through menus with Run and matches the printed lines. The last test skips the splash
 * by starting MenuScene and calls MenuController directly.
 */
using UnityEngine;
using Xunit;
using static Commands;

public class MenusTests
{
	[Fact]
	public void AReachedMissionScoresIsSavedAndListedAndTheNextOfItsCategoryIsOfferedAfterTheRun()
	{
		Host.Start();
		// A returning player: the tutorial is done, so runs count missions.
		UserData.tutorialShown = true;
		UserData.Save();
		// The "show" output lists one "mission:" line per offered mission, in order, which the
		// next assertion matches as one block.
		string shown = Run("wait 3", "click noThanksButton", "wait 2", "click playButton", "wait 9", "show");
		Assert.Contains("state: StatePlay", shown);
		Assert.Contains("mission: Collect 50 coins in one run\nmission: Score 1500 points in one run\nmission: Run 200 metres\n", shown);

		// Fifty coins picked up as the coin pickups add them; the next frame checks the missions.
		EgyxosGame game = UnityEngine.Object.FindObjectOfType<EgyxosGame>();
		for (int i = 0; i < 50; i++) game.AddCoin();
		long points = game.points;
		int metres = (int)game.distance;
		Host.Step();
		// Expected gain: 50 points plus one per whole metre the step adds. For example, a distance
		// of 120.7 before and 121.2 after adds 1, so the points must rise by 51.
		Assert.Equal(points + 1 * 50 + (int)game.distance - metres, game.points);
		Assert.Contains(MissionId.COINS_50, UserData.missions);
		shown = Run("wait 1", "show");
		Assert.Contains("messageDialogLabel: COINS / Collect 50 coins in one run", shown);
		// A reached mission's message names its category above the goal, and the mission leaves
		// the run's list of offered missions.
		Assert.DoesNotContain("mission: Collect 50", shown);

		shown = Run("click pauseButton", "wait 1", "show");
		// The pause menu keeps the reached mission in its first slot marked "(reached)"; the third
		// slot still shows the distance goal.
		Assert.Contains("missionWidget0/missionLabel: Collect 50 coins in one run (reached)\n", shown);
		Assert.Contains("missionWidget2/missionLabel: Run 200 metres\n", shown);

		shown = Run("click continueButton", "wait 30", "show");
		// Thirty seconds after continuing, the run has ended on the game over menu, which still
		// marks the mission reached.
		Assert.Contains("menus: gameoverMenu", shown);
		Assert.Contains("missionWidget0/missionLabel: Collect 50 coins in one run (reached)\n", shown);

		shown = Run("click homeButton", "wait 3", "click missionsButton", "wait 1", "show");
		// The missions menu prints the saved records exactly as UserData holds them after the run.
		Assert.Contains("coinRecordLabel: " + UserData.coinRecord + "\n", shown);
		Assert.Contains("distanceRecordLabel: " + UserData.distanceRecord + "\n", shown);
		Assert.Contains("pointRecordLabel: " + UserData.pointRecord + "\n", shown);
		Assert.True(UserData.coinRecord >= 50);
		// With COINS_50 reached, the coin category offers its next goal, 100 coins.
		Assert.Contains("missionLabel: Collect 100 coins in one run\n", shown);
		Assert.Contains("categoryLabel: COINS\n", shown);
	}

	[Fact]
	public void TheShopSellsTheLevelsTheCoinsCoverAndABoughtMultiplierStartsTheRun()
	{
		Host.Start();
		Run("wait 3");
		// Coins earned before; the gem power-up already at its last level.
		UserData.coins = 2000;
		// Level 5 is treated as the gem power-up's last level, so the shop offers no gem purchase.
		UserData.powerUpGemLevel = 5;
		UserData.Save();
		string shown = Run("click noThanksButton", "wait 2", "show");
		// The notification counts the power-ups the 2000 coins can buy, the maxed gem excluded.
		Assert.Contains("powerUpsNotificationLabel: 7\n", shown);

		shown = Run("click powerUpsButton", "wait 1", "click powerUpContainerMultiplier/button", "show");
		// The first multiplier level cost 500: 2000 - 500 = 1500 left, shown zero-padded to seven
		// digits, and 1500 is now the next level's price.
		Assert.Contains("coinsCounter: 0001500\n", shown);
		Assert.Contains("powerUpContainerMultiplier/priceText: 1500\n", shown);
		Assert.Equal(1, UserData.powerUpMultiplierLevel);
		// The maxed gem's buy button is inactive, so the click is refused with this message
		// instead of any output.
		Assert.Equal("no active UIButton named powerUpContainerGem/button", Host.Run("click powerUpContainerGem/button"));

		// The second multiplier level takes the last 1500 coins; the bats click that follows has
		// nothing to pay with and leaves that level at 0.
		shown = Run("click powerUpContainerMultiplier/button", "click powerUpContainerBats/button", "show");
		Assert.Contains("coinsCounter: 0000000\n", shown);
		Assert.Contains("powerUpContainerMultiplier/priceText: 4000\n", shown);
		Assert.Equal(0, UserData.powerUpBatsLevel);

		shown = Run("click closeButton", "wait 2", "show");
		Assert.Contains("coinCounterLabel: 0000000\n", shown);
		// With no coins, no power-up is affordable, so the notification label is not printed at
		// all.
		Assert.DoesNotContain("powerUpsNotificationLabel", shown);
		Assert.Contains("label hud/multiplierLabel: 4\n", Run("click playButton", "wait 9", "show"));
	}

	[Fact]
	public void SettingsSwitchSoundLanguageAndQualityScrollCreditsResetRecordsPlayTheTrailerAndEscapeBack()
	{
		Host.Start();
		Run("wait 3");
		// A player with coins, a power-up, a record and a mission behind them.
		UserData.coins = 300;
		UserData.powerUpBatsLevel = 2;
		UserData.coinRecord = 80;
		UserData.tutorialShown = true;
		UserData.AddMission(MissionId.COINS_50);
		UserData.Save();
		string shown = Run("click noThanksButton", "wait 2", "click settingsButton", "wait 1", "show");
		Assert.Contains("soundLabel: Sound: On\n", shown);
		Assert.Contains("soundLabel: Sound: Off\n", Run("click soundButton", "wait 2", "show"));
		// Turning sound off brings the global listener volume to about zero.
		Assert.True(AudioListener.volume < 0.01f);

		// Escape leaves the language menu; labels and mission texts are re-localized at once.
		shown = Run("click languageButton", "wait 1", "toggle italianToggle", "key escape", "wait 1", "show");
		Assert.Equal("Italian", Localization.language);
		Assert.Contains("soundLabel: Audio: disattivo\n", shown);
		Assert.Contains("mission: Raccogli 50 monete in una corsa\n", shown);

		EgyxosGame game = UnityEngine.Object.FindObjectOfType<EgyxosGame>();
		Run("click qualityButton", "wait 1", "toggle lowQualityToggle", "wait 1");
		Assert.False(game.vignettingEffect.enabled || game.bloomEffect.enabled);
		// The low quality choice turns off both image effects and is saved as qualityLevel 0.
		Assert.Equal(0, PlayerPrefs.GetInt("qualityLevel"));
		Run("toggle highQualityToggle", "wait 1");
		Assert.True(game.vignettingEffect.enabled && game.bloomEffect.enabled);

		Transform credit = game.menuController.settingsMenu.creditLabels[0];
		Run("key escape", "wait 1", "click creditsButton", "wait 1");
		float y = credit.localPosition.y;
		Run("wait 1");
		// Credit labels scroll upward: the first one's local y grows over one second.
		Assert.True(credit.localPosition.y > y);

		Run("key escape", "wait 1", "click resetButton", "wait 1", "click resetConfirmationButton", "wait 1");
		Assert.Equal(0, UserData.coinRecord);
		Assert.Empty(UserData.missions);
		Assert.False(UserData.tutorialShown);
		Assert.Equal(300, UserData.coins);
		// Reset clears records, missions and the tutorial flag, but coins and power-up levels
		// survive.
		Assert.Equal(2, UserData.powerUpBatsLevel);

		// The trailer is chosen by the current language and reported on the console, which Printed
		// captures.
		Assert.Contains("Movie: trailer.Italian.mp4", Printed(() => Run("click trailerButton", "wait 1")));
		Assert.Contains("menus: mainMenu", Run("key escape", "wait 1", "show"));
	}

	[Fact]
	public void AMaxedPowerUpIsNeverAvailableAndTheCountTakesEveryOtherTheCoinsCover()
	{
		Host.Start("MenuScene");
		Host.Wait(1);
		MenuController menus = UnityEngine.Object.FindObjectOfType<MenuController>();
		UserData.powerUpGemLevel = 5;
		UserData.powerUpCoinsLevel = 1;
		// A maxed level is never available, even with int.MaxValue coins.
		Assert.False(menus.IsPowerUpAvailable(5, menus.powerUpMenu.powerUpContainerGem, int.MaxValue));
		// 499 coins cover nothing; 500 covers six power-ups, and 1500 covers one more, seven in
		// all besides the maxed gem.
		Assert.Equal(0, menus.PowerUpsAvailableCount(499));
		Assert.Equal(6, menus.PowerUpsAvailableCount(500));
		Assert.Equal(7, menus.PowerUpsAvailableCount(1500));
	}
}
