using UnityEngine;
using B = Build;

// The game scene's traps and scene components (issue 11): the rock ball and the spike field join
// the obstacle sets, the start sound speaks the language of the settings and a light eases after
// Leo; the piece with a fire trap is one of the track pieces.
public static partial class MainScene {
	static void Traps(EgyxosGame game) {
		foreach (Obstacle o in new Obstacle[] { MakeRockBall(), MakeSpikeField() })
			game.obstacles.Add(new EgyxosGame.ObstalceSequence { obstacles = new Obstacle[] { o } });

		// The voice at the start of a run and of a super run: English by default.
		game.startSound = B.Child<AudioSource>("startSound", game.transform);
		AudioClipLocalize voice = B.Add<AudioClipLocalize>(game.startSound.gameObject);
		voice.defaultClip = new AudioClip();
		voice.clips = System.Array.ConvertAll(new[] { "Italian", "Russian", "French" },
			l => new AudioClipLocalize.AudioClipLocalization { language = l, clip = new AudioClip() });

		ObjectTracker light = B.Child<ObjectTracker>("leoLight", game.labyrinth.transform);
		light.targetObject = game.leo.transform;
		light.xPosition = light.yPosition = light.zPosition = true;
	}

	// A rock ball in one lane that rolls at Leo once he is within its reach: change lane. It rolls
	// back over the pieces before it, so their coins leave its lane.
	static ObstacleRockBall MakeRockBall() {
		ObstacleRockBall b = NewObstacle<ObstacleRockBall>("rockBall");
		b.twoForwardPiece = true;
		Box(b.gameObject, 0.8f, new Vector3(1.6f, 1.6f, 1.6f), "Impact");
		b.ballPivot = Point("ballPivot", b.transform, 0, 0.8f, 0);
		b.obstacleAnimation = Anim<ObstacleAnimation>("obstacleAnimation", b.ballPivot);
		return B.Fill(b);
	}

	// Spike tiles over the three lanes, three rows deep, a random four of them missing each time
	// the field is laid: run through the gaps or jump.
	static SpikesChessboard MakeSpikeField() {
		SpikesChessboard f = NewObstacle<SpikesChessboard>("spikesChessboard");
		f.centerLane = true;
		f.spikes = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			Transform tile = MakeSpikes().transform;
			tile.parent = f.transform;
			tile.localPosition = new Vector3((i % 3 - 1) * lane, 0, (i / 3 - 1) * 3f);
			f.spikes[i] = tile.gameObject;
		}
		return f;
	}

	// A plain piece with fire jets across its lanes, lit 1.5 s and out 2 s: jump them or pass while
	// they are out. One a sequence, away from the obstacles, once the run has sped up (about 40 s).
	// The jets stand far enough into the piece that a super run, jumping at the marker, clears them.
	static TrackPiece MakeFirePiece() {
		TrackPiece p = Piece("FireTrap", plain, 2);
		// No obstacle spawns: no obstacle set is laid on the piece, only its coins.
		p.enemyObstalcesSpawns = new Transform[0];
		p.waitPiece = true;
		p.gameLevelExit = 1.15f;
		FireTrapControl trap = B.Child<FireTrapControl>("fireTrap", p.transform);
		trap.transform.localPosition = new Vector3(0, 0, plain * 3 / 4);
		trap.fireTimeActive = true;
		trap.onTime = 1.5f;
		trap.offTime = 2f;
		trap.waitTime = 1f;
		for (int i = 0; i < 3; i++) B.Add<ParticleEmitter>(Point("flame" + i, trap.transform, (i - 1) * lane, 0, 0).gameObject);
		// The flames' reach: a capsule lying across the lanes, a metre high.
		CapsuleCollider fire = B.Child<CapsuleCollider>("fire", trap.transform);
		fire.transform.localPosition = new Vector3(0, 0.5f, 0);
		fire.transform.localEulerAngles = new Vector3(0, 0, 90);
		fire.radius = 0.5f;
		fire.height = 3 * lane + 1;
		fire.isTrigger = true;
		fire.gameObject.tag = "Impact";
		Block("steer", p.transform, 1.5f, 1, 1, 2, "TriggerSuperRun").AddComponent<TriggerSpeedRun>().type = TriggerSpeedRunType.JUMP;
		return p;
	}
}
