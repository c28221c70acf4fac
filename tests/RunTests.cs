using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Commands;

// The run (issue 4), played from the main menu with the default seed or the one a test names.
public class RunTests
{
	const int seed = 0;

	static EgyxosGame Game { get { return UnityEngine.Object.FindObjectOfType<EgyxosGame>(); } }

	// A returning player (tutorial done) with these saved coins (and these missions reached), on the run.
	static EgyxosGame Play(long savedCoins = 0, int seed = seed, List<MissionId> missions = null)
	{
		Host.Start(null, null, seed);
		UserData.tutorialShown = true;
		UserData.coins = savedCoins;
		if (missions != null) UserData.missions = missions;
		UserData.Save();
		Run("wait 3", "click noThanksButton", "wait 2", "click playButton", "wait 8");
		return Game;
	}

	// Steps until done (at most a minute of frames); steering, Leo takes each corner (to the right
	// where he can) and jumps each pit on the way, as a player would.
	static void Until(Func<bool> done, bool steer = true)
	{
		TrackPiece passed = null;
		for (int i = 0; i < 1800 && !done(); i++)
		{
			TrackPiece piece = steer ? Piece() : null;
			string swipe = piece == null || piece == passed ? null : (piece.turnLeft || piece.turnRight) && !piece.turnOnlyOnSide
				? (piece.turnRight ? "right" : "left") : piece.abyssPiece && Ahead("Abyss") < 5 ? "up" : null;
			if (swipe == null) Host.Step();
			else
			{
				Host.Swipe(swipe);
				passed = piece;
			}
		}
		Assert.True(done());
	}

	// Steps these seconds, steering.
	static void Steer(float seconds)
	{
		int frames = (int)(seconds / Host.frame);
		Until(() => frames-- <= 0);
	}

	// The track piece Leo runs on.
	static TrackPiece Piece()
	{
		TrackNode node = Game.leo.GetPathFollower().GetCurrentNode();
		return node == null ? null : node.GetComponentInParent<TrackPiece>();
	}

	static bool On(string piece)
	{
		return Piece() != null && Piece().name.StartsWith(piece);
	}

	// How far Leo is from the trigger with this tag on his piece.
	static float Ahead(string tag)
	{
		Collider c = Array.Find(Piece().GetComponentsInChildren<Collider>(), o => o.tag == tag);
		return (c.transform.position - Game.leo.transform.position).magnitude;
	}

	// Laid on Leo's lane, ahead metres in front of him, facing his way.
	static void Lay(Component o, float ahead)
	{
		TrackPathFollower path = Game.leo.GetPathFollower();
		o.transform.position = path.GetPosition() + path.GetFollowerForward() * ahead;
		o.transform.forward = path.GetFollowerForward();
	}

	static T Obstacle<T>(EgyxosGame game) where T : Obstacle
	{
		return game.obstacles.SelectMany(set => set.obstacles).OfType<T>().First();
	}

	static Vector3 Heading { get { return Game.leo.GetPathFollower().GetFollowerForward(); } }

	// A scorpion in Leo's lane, within the beam's reach.
	static bool ScorpionAhead()
	{
		return Array.Exists(UnityEngine.Object.FindObjectsOfType<Scorpion>(), scorpion =>
		{
			Vector3 at = Game.leo.transform.InverseTransformPoint(scorpion.transform.position);
			return Mathf.Abs(at.x) < 0.5f && at.z > 4 && at.z < 15;
		});
	}

	// A pickup laid on Leo's lane, ahead metres in front of him, as the track lays them.
	static void Place(Collectible prefab, float ahead)
	{
		Collectible c = UnityEngine.Object.Instantiate(prefab);
		Lay(c, ahead);
		c.gameObject.SetActive(true);
	}

	// The three gems laid on Leo's lane, 3 to 5 m ahead: collected, they start a super run.
	static void Gems(EgyxosGame game)
	{
		Place(game.waterGemPrefab, 3);
		Place(game.airGemPrefab, 4);
		Place(game.fireGemPrefab, 5);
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
		// The swipe turns Leo at the right turn ahead.
		Assert.Contains("messageDialogLabel: Well done! Now run as far as you can!\n", Run("swipe right", "wait 3", "show"));
		Assert.True((Heading - Vector3.right).magnitude < 0.01f);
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
		// Seed 3: the row of coins below lies on a straight stretch.
		EgyxosGame game = Play(0, 3);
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
		Assert.Contains("label hud/coinLabel: " + game.coins.ToString("D7") + "\n", shown);
		Assert.Contains("points " + game.points + "  multiplier 2\n", shown);

		// The three gems: a super run, over after its ten seconds.
		Gems(game);
		Steer(1);
		Assert.True(leo.IsSuperRunActive());
		Assert.Equal(0, game.waterGemCount + game.airGemCount + game.fireGemCount);
		Steer(7);
		Assert.True(leo.IsSuperRunActive());
		Steer(2);
		Assert.False(leo.IsSuperRunActive());

		// A shield: the next obstacle takes it instead of Leo.
		Place(game.shieldPrefab, 3);
		Steer(1);
		Assert.True(leo.IsShieldActive());
		Assert.Equal(1, game.shieldCount);
		// A gem taken while the shield's feedback fades out shows its own.
		HUD hud = game.menuController.hud;
		Until(() => hud.feedback.alpha == 1);
		Until(() => hud.feedback.alpha < 1);
		Place(game.waterGemPrefab, 2);
		Steer(1);
		Assert.True(hud.waterGemFeedback.activeInHierarchy);
		Assert.Equal(1f, hud.feedback.alpha);
		Until(() => !leo.IsShieldActive());
		Assert.NotEqual(Leo.LeoStatus.DEAD, leo.status);
		Assert.Equal(game.statePlay, game.currentState);
	}

	[Fact]
	public void WhatIsNotAvoidedKillsLeoAndATapShootsTheEnemyAhead()
	{
		// Seed 78: a scorpion coming at Leo in his lane; unshot, it kills.
		EgyxosGame game = Play(0, 78);
		Until(ScorpionAhead);
		Until(() => game.currentState != game.statePlay);
		Assert.Contains("state: StateDeath", Run("show"));
		Assert.Equal(Leo.LeoStatus.DEAD, game.leo.status);
		Assert.True(game.hitSound.isPlaying);
		Assert.False(game.metalHitSound.isPlaying);

		// The same, with a tap: the beam kills it; then a rock beam, not slid under, kills Leo.
		game = Play(0, 78);
		Until(ScorpionAhead);
		Run("tap");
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
		// 60 coins: the tally counts the first 50 at 25 points and the next at 50, a point a metre
		// and 50 for the coin mission the run reaches.
		game.coins = 60;
		Run("click continueBackground", "click continueBackground");
		Assert.Equal(game.stateGameOver, game.currentState);
		long coins = game.coins, distance = (long)game.distance, points = game.points;
		shown = Run("wait 8", "show");
		Assert.Matches("gameoverMenu/coinLabel: +" + coins + "\n", shown);
		Assert.Matches("gameoverMenu/distanceLabel: +" + distance + "\n", shown);
		Assert.Matches("gameoverMenu/pointLabel: +" + (1800 + distance).ToString("### ### ### ##0").Trim() + "\n", shown);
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

	// The labyrinth (issue 10), each on a seed whose first stretch holds what it tries.

	[Fact]
	public void ASwipeTurnsLeoAtACornerWithoutOneHeHitsTheWallAndAJunctionLeadsEitherWay()
	{
		// Seed 8: a right turn early in the first stretch.
		EgyxosGame game = Play(0, 8);
		Until(() => On("RightTurn"), false);
		Run("swipe right");
		Until(() => !On("RightTurn"), false);
		Assert.True((Heading - Vector3.right).magnitude < 0.01f);
		Run("wait 1");
		Assert.Equal(game.statePlay, game.currentState);

		game = Play(0, 8);
		Until(() => game.currentState != game.statePlay, false);
		Assert.Contains("state: StateDeath", Run("show"));
		Assert.True(On("RightTurn"));
		Assert.True(game.hitSound.isPlaying);

		// Seed 4: the stretch ends at a junction with a branch each way; the one not taken leaves the track.
		foreach (string way in new[] { "left", "right" })
		{
			game = Play(0, 4);
			Until(() => On("Junction"));
			TrackPiece junction = Piece();
			// Its end groups: the right way out, then the left.
			TrackPiece right = junction.nodeGroups[1].centerNode.endLinkNodes[0].GetComponentInParent<TrackPiece>();
			TrackPiece left = junction.nodeGroups[2].centerNode.endLinkNodes[0].GetComponentInParent<TrackPiece>();
			Run("swipe " + way);
			Until(() => !On("Junction"), false);
			Assert.Same(way == "left" ? left : right, Piece());
			Assert.Null(game.trackManager.GetActiveTrackPiece((way == "left" ? right : left).GetCenterStartNode()));
			Run("wait 1");
			Assert.Equal(game.statePlay, game.currentState);
		}
	}

	[Fact]
	public void AJumpClearsAPitAndCountsARunIntoItIsAFallAndEachUnlocksItsMission()
	{
		// Seed 1: a pit early in the first stretch; every mission but the two of the pits reached.
		List<MissionId> reached = new List<MissionId>((MissionId[])Enum.GetValues(typeof(MissionId)));
		reached.Remove(MissionId.JUMP_ABYSS_1);
		reached.Remove(MissionId.CARELESS_PHARAON);
		EgyxosGame game = Play(0, 1, new List<MissionId>(reached));
		Assert.Contains("mission: Traps passed in one run: 1\nmission: Fall into a pit", Run("show"));
		Until(() => On("Pit"), false);
		Until(() => Ahead("Abyss") < 5, false);
		Run("swipe up");
		Until(() => !On("Pit"), false);
		Assert.Equal(1, game.jumpAbyssCount);
		Assert.False(game.hasFallen);
		Assert.Equal(game.statePlay, game.currentState);
		Assert.Contains(MissionId.JUMP_ABYSS_1, UserData.missions);

		game = Play(0, 1, new List<MissionId>(reached));
		Until(() => game.currentState != game.statePlay, false);
		Assert.True(game.hasFallen);
		Assert.Equal(Leo.LeoStatus.DEAD, game.leo.status);
		Assert.Equal(0, game.jumpAbyssCount);
		Assert.Contains(MissionId.CARELESS_PHARAON, UserData.missions);
		Assert.DoesNotContain(MissionId.JUMP_ABYSS_1, UserData.missions);
	}

	[Fact]
	public void TheSecretPassageIsPassedSlidingAndKillsOtherwise()
	{
		// Seed 8: a right turn, then a secret passage straight ahead at the end of the first stretch.
		EgyxosGame game = Play(0, 8);
		Until(() => On("SecretPassage"));
		Vector3 ahead = Heading;
		Until(() => Ahead("SecretPassage") < 5, false);
		Run("swipe down");
		Until(() => !On("SecretPassage"), false);
		Assert.Equal(game.statePlay, game.currentState);
		Assert.True((Heading - ahead).magnitude < 0.01f);

		game = Play(0, 8);
		Until(() => On("SecretPassage"));
		Until(() => game.currentState != game.statePlay, false);
		Assert.Equal(Leo.LeoStatus.DEAD, game.leo.status);
		Assert.True(On("SecretPassage"));
	}

	[Fact]
	public void ASuperRunJumpsAPitAndTakesACornerWithNoSwipe()
	{
		// Seed 1: a pit, then a left turn.
		EgyxosGame game = Play(0, 1);
		Gems(game);
		Until(() => On("LeftTurn"), false);
		Assert.True(game.leo.IsSuperRunActive());
		Until(() => !On("LeftTurn"), false);
		Assert.Equal(1, game.jumpAbyssCount);
		Assert.True((Heading + Vector3.right).magnitude < 0.01f);
		Assert.Equal(game.statePlay, game.currentState);
	}

	[Fact]
	public void ASuperRunSlidesThroughTheSecretPassageOrTurnsThereAndJumpsALitFireTrap()
	{
		// Seed 8: past the right turn (Leo in the right lane), the secret passage ahead.
		foreach (bool centre in new[] { true, false })
		{
			EgyxosGame game = Play(0, 8);
			Until(() => On("RightTurn"));
			Until(() => !On("RightTurn"));
			if (centre) Run("swipe left");
			Gems(game);
			Vector3 ahead = Heading;
			Until(() => On("SecretPassage"), false);
			Assert.True(game.leo.IsSuperRunActive());
			Until(() => !On("SecretPassage"), false);
			Assert.Equal(game.statePlay, game.currentState);
			Assert.Equal(centre, (Heading - ahead).magnitude < 0.01f);
		}

		// Seed 5, a super run kept up until the track lays a fire piece (after about 55 s): no
		// obstacle stands on it.
		EgyxosGame run = Play(0, 5);
		Func<TrackPiece> laid = () => UnityEngine.Object.FindObjectsOfType<TrackPiece>().FirstOrDefault(p => p.name.StartsWith("FireTrap"));
		Until(() =>
		{
			if (!run.leo.IsSuperRunActive()) Gems(run);
			return laid() != null;
		}, false);
		Assert.Empty(laid().GetComponentsInChildren<Obstacle>());

		// The track's fire piece laid ahead, its jets lit as Leo comes by.
		run = Play();
		Gems(run);
		Steer(0.5f);
		TrackPiece fire = UnityEngine.Object.Instantiate(run.trackPiecesPrefab.First(p => p.name == "FireTrap"));
		Lay(fire, 15);
		fire.gameObject.SetActive(true);
		Transform jets = fire.GetComponentInChildren<FireTrapControl>().transform;
		ParticleEmitter flame = jets.GetComponentInChildren<ParticleEmitter>();
		Until(() => run.leo.transform.InverseTransformPoint(jets.position).z < 0, false);
		Assert.True(flame.emit);
		Until(() => run.leo.transform.InverseTransformPoint(jets.position).z < -2, false);
		Assert.Equal(run.statePlay, run.currentState);
	}

	// The traps and scene components that the scenes place (issue 11).

	[Fact]
	public void TheSpikeFieldChangesItsGapsEachTimeTheFireTrapKillsOnlyWhenLitAndTheRockBallRollsAtLeo()
	{
		EgyxosGame game = Play();
		SpikesChessboard field = Obstacle<SpikesChessboard>(game);
		HashSet<string> patterns = new HashSet<string>();
		for (int i = 0; i < 5; i++)
		{
			SpikesChessboard laid = field.Spawn(null);
			string spikes = string.Concat(laid.spikes.Select(s => s.activeSelf ? "^" : "_"));
			Assert.Equal(laid.disabledNumber, spikes.Count(c => c == '_'));
			patterns.Add(spikes);
			laid.Recycle();
		}
		Assert.True(patterns.Count > 1);

		// The fire trap of the track's fire piece, out for its first second: Leo runs through.
		FireTrapControl trap = UnityEngine.Object.Instantiate(game.trackPiecesPrefab.SelectMany(p => p.GetComponentsInChildren<FireTrapControl>(true)).First());
		ParticleEmitter flame = trap.GetComponentInChildren<ParticleEmitter>();
		Lay(trap, 2);
		Run("wait 0.6");
		Assert.False(flame.emit);
		Assert.Equal(game.statePlay, game.currentState);
		// Switched off while lit, it does no harm.
		Until(() => flame.emit, false);
		trap.fireTimeActive = false;
		Lay(trap, 2);
		Run("wait 0.6");
		Assert.Equal(game.statePlay, game.currentState);
		// Lit, it kills.
		trap.fireTimeActive = true;
		Until(() => flame.emit, false);
		Lay(trap, 2);
		Until(() => game.currentState != game.statePlay, false);
		Assert.Equal(Leo.LeoStatus.DEAD, game.leo.status);
		Assert.True(game.hitSound.isPlaying);

		// The rock ball waits until Leo is within 30 m, then rolls at him.
		game = Play();
		ObstacleRockBall ball = Obstacle<ObstacleRockBall>(game).Spawn(null);
		Lay(ball, 35);
		Vector3 start = ball.transform.position;
		Host.Step();
		Assert.False(ball.rollSound.isPlaying);
		Assert.Equal(start, ball.transform.position);
		Until(() => ball.rollSound.isPlaying, false);
		Run("wait 0.5");
		Assert.True(Vector3.Distance(start, ball.transform.position) > 2f);
		Until(() => game.currentState != game.statePlay, false);
		Assert.Equal(Leo.LeoStatus.DEAD, game.leo.status);
		Assert.True(game.hitSound.isPlaying);
	}

	[Fact]
	public void TShowsAndHidesTheFrameRateDuringARun()
	{
		Play();
		Assert.Contains("label MenuController/fpsLabel: 30 fps\n", Run("key t", "show"));
		Assert.DoesNotContain("fps", Run("key t", "show"));
	}

	[Fact]
	public void TheStartVoiceFollowsTheLanguageAndTheHudFitsTheScreenWhileALightFollowsLeo()
	{
		Host.Start();
		UserData.tutorialShown = true;
		UserData.Save();
		Run("wait 3", "click noThanksButton", "wait 2");
		EgyxosGame game = Game;
		AudioClipLocalize voice = game.startSound.GetComponent<AudioClipLocalize>();
		Assert.Same(voice.defaultClip, game.startSound.clip);
		Run("click settingsButton", "wait 1", "click languageButton", "wait 1", "toggle italianToggle");
		Assert.Same(voice.clips.First(c => c.language == "Italian").clip, game.startSound.clip);
		Run("toggle englishToggle");
		Assert.Same(voice.defaultClip, game.startSound.clip);

		Run("key escape", "wait 1", "key escape", "wait 1", "click playButton", "wait 8");
		// The screen is 16:9.
		HUD hud = game.menuController.hud;
		AspectRatioAnchor corner = hud.pauseButton.GetComponent<AspectRatioAnchor>();
		Assert.True(hud.pauseButton.transform.localPosition == corner.position16_9);
		Assert.False(corner.enabled);
		Transform points = hud.pointLabel.transform;
		Assert.True(points.localScale == points.GetComponent<AspectRatioStretch>().scale16_9);
		Transform light = UnityEngine.Object.FindObjectOfType<ObjectTracker>().transform;
		Assert.True(game.distance > 20);
		Assert.True(Vector3.Distance(light.position, game.leo.transform.position) < 1f);
	}
}
