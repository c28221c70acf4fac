using System;
using UnityEngine;
using Xunit;
using static Commands;

// The run (issue 4), played from the main menu with the default seed.
public class RunTests
{
	const int seed = 0;

	static EgyxosGame Game { get { return UnityEngine.Object.FindObjectOfType<EgyxosGame>(); } }

	// A returning player (tutorial done) with these saved coins, on the run.
	static EgyxosGame Play(long savedCoins = 0)
	{
		Host.Start(null, null, seed);
		UserData.tutorialShown = true;
		UserData.coins = savedCoins;
		UserData.Save();
		Run("wait 3", "click noThanksButton", "wait 2", "click playButton", "wait 8");
		return Game;
	}

	// Steps until done (at most a minute of frames).
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1800 && !done(); i++) Host.Step();
		Assert.True(done());
	}

	// A pickup laid on Leo's lane, ahead metres in front of him, as the track lays them.
	static void Place(Collectible prefab, float ahead)
	{
		TrackPathFollower path = Game.leo.GetPathFollower();
		Collectible c = UnityEngine.Object.Instantiate(prefab);
		c.transform.position = path.GetPosition() + path.GetFollowerForward() * ahead;
		c.gameObject.SetActive(true);
	}

	[Fact]
	public void TheFirstRunTeachesEachGestureInTurnAndTheNextRunSkipsTheTutorial()
	{
		Host.Start(null, null, seed);
		string shown = Run("wait 4", "click noThanksButton", "wait 2", "click playButton", "wait 12", "show");
		EgyxosGame game = Game;
		Assert.Contains("state: StateTutorial", shown);
		Assert.Contains("messageDialogLabel: Swipe left or right to change lane\n", shown);
		// Frozen until the gesture comes.
		Assert.Equal(0f, Time.timeScale);
		float distance = game.distance;
		Run("wait 2");
		Assert.Equal(distance, game.distance);

		Assert.Contains("messageDialogLabel: Change lane to grab the coins\n", Run("swipe left", "wait 4", "show"));
		Assert.Equal(-1, game.leo.Lane);
		shown = Run("swipe right", "wait 6", "show");
		Assert.Contains("messageDialogLabel: Swipe up to jump\n", shown);
		Assert.Contains("coins 9 ", shown);
		Assert.Contains("messageDialogLabel: Swipe down to slide\n", Run("swipe up", "wait 6", "show"));
		Assert.Contains("messageDialogLabel: Tap to shoot the enemies\n", Run("swipe down", "wait 6", "show"));
		Assert.Contains("messageDialogLabel: Swipe right to turn\n", Run("tap", "wait 6", "show"));
		Assert.Equal(1, game.scorpionKilledCount);
		Assert.Contains("messageDialogLabel: Well done! Now run as far as you can!\n", Run("swipe right", "wait 3", "show"));
		shown = Run("wait 5", "show");
		Assert.Contains("state: StatePlay", shown);
		Assert.DoesNotContain("messageDialogLabel", shown);
		Assert.True(UserData.tutorialShown);
		Assert.True(Time.timeScale > 1f);

		// Home from the pause screen, then Play again: straight to the run.
		shown = Run("click pauseButton", "wait 1", "click homeButton", "wait 3", "click playButton", "wait 9", "show");
		Assert.Contains("state: StatePlay", shown);
		Assert.DoesNotContain("Swipe", shown);
	}

	[Fact]
	public void SwipesMoveLeoCoinsRaiseTheMultiplierAShieldTakesAHitAndGemsStartASuperRun()
	{
		EgyxosGame game = Play();
		Leo leo = game.leo;
		string shown = Run("show");
		Assert.Contains("state: StatePlay", shown);
		Assert.Contains("label hud/distanceLabel: " + (long)game.distance + "\n", shown);
		long points = game.points;
		Run("wait 1");
		Assert.True(game.points > points);

		Run("swipe left");
		Assert.Equal(-1, leo.Lane);
		Run("swipe right");
		Assert.Equal(0, leo.Lane);
		Run("swipe up");
		Assert.Equal(Leo.LeoStatus.JUMPING, leo.status);
		Run("wait 1.5", "swipe down");
		Assert.Equal(Leo.LeoStatus.SLIDING, leo.status);

		// The first coin on the track: 25 points on top of one a metre.
		Until(() => game.coins > 0);
		Assert.Equal(1, game.coins);
		Assert.Equal((long)game.distance + 25, game.points);
		// A row of coins ahead: the multiplier rises at the fiftieth.
		for (int i = 0; i < 60; i++) Place(game.coinPrefab, 3 + 0.5f * i);
		Until(() => game.coins >= 49);
		Assert.Equal(1, game.multiplier);
		Until(() => game.coins >= 50);
		Assert.Equal(2, game.multiplier);
		shown = Run("show");
		Assert.Contains("label hud/multiplierLabel: 2\n", shown);
		Assert.Contains("label hud/coinLabel: " + game.coins.ToString("D8") + "\n", shown);
		Assert.Contains("points " + game.points + "  multiplier 2\n", shown);

		// The three gems: a super run, over after its ten seconds.
		Place(game.waterGemPrefab, 3);
		Place(game.airGemPrefab, 4);
		Place(game.fireGemPrefab, 5);
		Run("wait 1");
		Assert.True(leo.IsSuperRunActive());
		Assert.Equal(0, game.waterGemCount + game.airGemCount + game.fireGemCount);
		Run("wait 7");
		Assert.True(leo.IsSuperRunActive());
		Run("wait 2");
		Assert.False(leo.IsSuperRunActive());

		// A shield: the next obstacle takes it instead of Leo.
		Place(game.shieldPrefab, 3);
		Run("wait 1");
		Assert.True(leo.IsShieldActive());
		Assert.Equal(1, game.shieldCount);
		Until(() => !leo.IsShieldActive());
		Assert.NotEqual(Leo.LeoStatus.DEAD, leo.status);
		Assert.Equal(game.statePlay, game.currentState);
	}

	[Fact]
	public void WhatIsNotAvoidedKillsLeoAndATapShootsTheEnemyAhead()
	{
		// Off the centre lane's iron ball, into the lane of a scorpion coming at Leo: unshot, it kills.
		EgyxosGame game = Play();
		Run("wait 10.5", "swipe right");
		Until(() => game.currentState != game.statePlay);
		Assert.Contains("state: StateDeath", Run("show"));
		Assert.Equal(Leo.LeoStatus.DEAD, game.leo.status);
		Assert.True(game.hitSound.isPlaying);
		Assert.False(game.metalHitSound.isPlaying);

		// The same, with a tap: the beam kills it; then the next iron ball, not dodged, kills Leo.
		game = Play();
		Run("wait 10.5", "swipe right", "wait 1.5", "tap");
		Assert.Equal(1, game.scorpionKilledCount);
		Assert.Equal(1, game.enemyKilledCount);
		Assert.Equal(game.statePlay, game.currentState);
		Until(() => game.currentState != game.statePlay);
		Assert.Contains("state: StateDeath", Run("show"));
		Assert.True(game.metalHitSound.isPlaying);
		Assert.True(game.distance > 150);
	}

	[Fact]
	public void AfterDeathCoinsBuyAContinueAtADoublingPriceElseTheGameOverScreenCountsTheRunAndHomeShowsTheCoins()
	{
		// 600 saved coins: the continue screen offers one for 500; pressing it runs the timer out.
		EgyxosGame game = Play(600);
		Until(() => game.currentState == game.stateContinue);
		string shown = Run("wait 1", "show");
		Assert.Contains("menus: continueMenu", shown);
		Assert.Contains("coinAmountLabel: 500\n", shown);
		Assert.Contains("buttons: continueButton, continueBackground", shown);
		// Each press adds two seconds to its ten.
		Run("click continueBackground", "click continueBackground", "click continueBackground");
		Assert.Equal(game.stateContinue, game.currentState);
		Run("click continueBackground", "click continueBackground");
		Assert.Equal(game.stateGameOver, game.currentState);
		long coins = game.coins, distance = (long)game.distance, points = game.points;
		shown = Run("wait 8", "show");
		Assert.Matches("gameoverMenu/coinLabel: +" + coins + "\n", shown);
		Assert.Matches("gameoverMenu/distanceLabel: +" + distance + "\n", shown);
		shown = Run("click homeButton", "wait 3", "show");
		Assert.Contains("menus: mainMenu", shown);
		Assert.Contains("coinCounterLabel: " + (600 + coins).ToString("D7") + "\n", shown);
		Assert.Equal(600 + coins, UserData.coins);
		Assert.Equal(distance, UserData.distanceRecord);
		Assert.Equal(points, UserData.pointRecord);

		// The next run: take the continue; it costs 500 and the next one 1000, more than is left.
		Run("click playButton", "wait 8");
		Until(() => game.currentState == game.stateContinue);
		long saved = UserData.coins + game.coins;
		shown = Run("wait 1", "click continueButton", "wait 4", "show");
		Assert.Contains("state: StatePlay", shown);
		Assert.Equal(saved - 500, UserData.coins);
		Assert.Equal(1000, game.continueAmount);
		float metres = game.distance;
		Run("wait 1");
		Assert.True(game.distance > metres);
		Until(() => game.currentState != game.statePlay && game.currentState != game.stateDeath);
		Assert.Equal(game.stateGameOver, game.currentState);
		coins = UserData.coins + game.coins - game.alreadyCreditedCoins;
		shown = Run("wait 8", "click homeButton", "wait 3", "show");
		Assert.Contains("coinCounterLabel: " + coins.ToString("D7") + "\n", shown);
		Assert.Equal(coins, UserData.coins);
	}

	[Fact]
	public void TheRunPausesFromTheHudAndInTheBackgroundResumesAfterTheCountdownAndHomeSavesIt()
	{
		EgyxosGame game = Play();
		string shown = Run("wait 2", "click pauseButton", "wait 1", "show");
		Assert.Contains("state: StatePause", shown);
		Assert.Contains("menus: pauseMenu", shown);
		float distance = game.distance;
		Run("wait 2");
		Assert.Equal(distance, game.distance);
		shown = Run("click continueButton", "wait 1", "show");
		Assert.Contains("menus: countdown", shown);
		Assert.Contains("state: StatePause", shown);
		shown = Run("wait 3", "show");
		Assert.Contains("state: StatePlay", shown);
		Assert.Contains("menus: hud", shown);
		Assert.True(game.distance > distance);

		// The app to the background and back: the pause screen.
		shown = Run("wait 1", "pause", "resume", "wait 1", "show");
		Assert.Contains("state: StatePause", shown);
		Assert.Contains("menus: pauseMenu", shown);
		long coins = game.coins, metres = (long)game.distance;
		Assert.True(coins > 0);
		shown = Run("click homeButton", "wait 3", "show");
		Assert.Contains("state: StateHome", shown);
		Assert.Contains("menus: mainMenu", shown);
		Assert.Contains("coinCounterLabel: " + coins.ToString("D7") + "\n", shown);
		Assert.Equal(coins, UserData.coins);
		Assert.Equal(metres, UserData.distanceRecord);
	}
}
