using System.Collections.Generic;
using UnityEngine;
using B = Build;

/// <summary>The game scene: the game controller with its sounds, the camera with the image effects,
/// the labyrinth holding Leo, and the inactive prefabs the track code copies (track pieces,
/// obstacles, pickups). Roots are built inactive and switched on at the end, so every Awake finds
/// its fields set.</summary>
public static partial class MainScene {
	// Lane spacing, plain piece length, stairs length and the short tutorial piece length. The
	// tutorial asks for its gestures at fixed distances (StateTutorial): Leo starts on the stairs,
	// six plain pieces follow, so the tutorial coins (pieces 6-8) lie just past 72, the spikes
	// (piece 19) just past 110 and the beam (on the end piece) just past 140, each within reach of
	// the gesture asked for there.
	const float lane = 1.8f, plain = 8f, stairs = 10f, tutorial = 2.8f;
	static Transform prefabs;

	public static void Build() {
		prefabs = B.Object("Prefabs", null, false).transform;
		GameObject labyrinth = B.Object("labyrinth", null, false);
		Leo leo = MakeLeo(labyrinth.transform);

		GameObject cam = B.Object("Main Camera", null, false);
		cam.tag = "MainCamera";
		PlayerCameraController cameraController = B.Add<PlayerCameraController>(cam);
		cameraController.gameCamera = B.Add<Camera>(cam);
		B.Fill(cameraController);

		EgyxosGame game = B.Add<EgyxosGame>(B.Object("game", null, false));
		game.vignettingEffect = B.Add<VignettingSimple>(cam);
		game.vignettingEffect.vignetting = game.vignetting = EgyxosGame.NORMAL_VIGNETTING;
		game.bloomEffect = B.Add<FastBloom>(cam);
		game.blurEffect = B.Add<Blur>(cam);
		game.blurEffect.enabled = false;
		game.labyrinth = labyrinth;
		game.leo = leo;
		game.cameraController = cameraController;
		game.musicVolume = 0.5f;
		game.uniRate = B.Child<UniRate>("uniRate", game.transform, false);
		game.stepSounds = B.Children<AudioSource>("stepSound", game.transform, 4);

		TrackPiece corridor = Piece("Corridor", plain, 12);
		TrackPiece door = Piece("Door", plain, 2);
		door.doorPiece = true;
		TrackPiece stairsPiece = Piece("InitialStairs", stairs, 1, 2);
		stairsPiece.initialStairsPiece = true;
		TrackPiece rightTurn = Corner("RightTurn", false, true, "Impact", TriggerSpeedRunType.ROTATE_RIGHT);
		TrackPiece sideExit = Corner("SideExit", false, true, null, TriggerSpeedRunType.ROTATE_RIGHT_FORWARD);
		sideExit.turnOnlyOnSide = true;
		game.trackPiecesPrefab = new TrackPiece[] { corridor, stairsPiece, door, rightTurn,
			Corner("LeftTurn", true, false, "Impact", TriggerSpeedRunType.ROTATE_LEFT),
			Corner("Junction", true, true, "Impact", TriggerSpeedRunType.ROTATE_LEFT_ROTATE_RIGHT),
			Corner("SecretPassage", false, true, "SecretPassage", TriggerSpeedRunType.ROTATE_RIGHT_SLIDE), sideExit, Pit(), MakeFirePiece() };

		Spikes spikes = MakeSpikes();
		ObstacleRockBeam beam = MakeBeam();
		ObstacleIronBall ironBall = MakeIronBall();
		Scorpion scorpion = MakeScorpion();
		Bat bat = MakeBat();
		foreach (Obstacle[] set in new Obstacle[][] { new Obstacle[] { spikes }, new Obstacle[] { beam }, new Obstacle[] { scorpion },
				new Obstacle[] { ironBall }, new Obstacle[] { bat }, new Obstacle[] { spikes, bat }, new Obstacle[] { ironBall, scorpion } })
			game.obstacles.Add(new EgyxosGame.ObstalceSequence { obstacles = set });
		Traps(game);
		game.tutorialObstacle.Add(spikes);
		game.tutorialObstacle.Add(beam);

		// Pieces 0-25 are short tiles (19 takes the spikes); 26 is long, takes the beam at 11 and
		// holds a scorpion further on for the shooting lesson; 27 is the right turn of the turn
		// lesson, whose message (192) comes on its approach; six corridors run on past the end of
		// the tutorial (230).
		TrackPiece tile = Piece("TutorialTile", tutorial, 1);
		TrackPiece end = Piece("TutorialEnd", 56, 1, 0, 11);
		Transform guard = Object.Instantiate(scorpion).transform;
		guard.parent = end.transform;
		guard.localPosition = new Vector3(0, 0, 45);
		guard.gameObject.SetActive(true);
		game.tutorialTrackPiecesPrefab = new TrackPiece[34];
		for (int i = 0; i < 34; i++) game.tutorialTrackPiecesPrefab[i] = i < 26 ? tile : i == 26 ? end : i == 27 ? rightTurn : corridor;

		game.coinPrefab = Pickup("coin", Collectible.Type.COIN);
		game.shieldPrefab = Pickup("shield", Collectible.Type.SHIELD);
		game.waterGemPrefab = Pickup("waterGem", Collectible.Type.WATER_GEM);
		game.airGemPrefab = Pickup("airGem", Collectible.Type.AIR_GEM);
		game.fireGemPrefab = Pickup("fireGem", Collectible.Type.FIRE_GEM);
		B.Fill(game);

		labyrinth.SetActive(true);
		cam.SetActive(true);
		game.gameObject.SetActive(true);
	}

	static Leo MakeLeo(Transform labyrinth) {
		Leo leo = B.Child<Leo>("leo", labyrinth);
		leo.jumpImpulse = 6;
		leo.slidingDuration = 0.9f;
		leo.slidingUnderPassageDuration = 0.6f;
		leo.collider = B.Add<CapsuleCollider>(leo.gameObject);
		leo.collider.radius = 0.3f;
		leo.collider.height = 1.8f;
		leo.collider.center = new Vector3(0, 0.9f, 0);
		// The beam leaves at the height of a scorpion and of a low-flying bat.
		leo.beamStart = Point("beamStart", leo.transform, 0, 0.5f, 0.3f);

		GameObject model = B.Object("leoAnimation", leo.transform);
		AnimatorController controller = new AnimatorController();
		controller.AddState("Idle").To("Run", a => a.GetFloat("Speed") > 0);
		controller.AddState("Run", 0.6f, "Run").Event(0.15f, "OnFootstep").Event(0.45f, "OnFootstep").To("Idle", a => a.GetFloat("Speed") == 0);
		controller.AddState("Shoot", 0.4f, "Idle").Event(0.3f, "OnShotCompleted");
		controller.anyState.To("Shoot", "Shoot");
		B.Add<Animator>(model).runtimeAnimatorController = controller;
		LeoAnimation anim = leo.leoAnimation = B.Add<LeoAnimation>(model);
		anim.shieldAnimation = Anim<ObstacleAnimation>("shieldAnimation", model.transform);
		B.Fill(anim);
		anim.calfLeft.localPosition = new Vector3(-0.15f, 0.45f, 0);
		anim.calfRight.localPosition = new Vector3(0.15f, 0.45f, 0);
		anim.beam.localPosition = new Vector3(0, 0.5f, 0.3f);
		anim.beamEnd.localPosition = new Vector3(0, 0.5f, 1.3f);
		return leo;
	}

	// A piece with its colours and decorations, no obstacle spawns and no coins.
	static TrackPiece NewPiece(string name, int pool) {
		TrackPiece p = B.Add<TrackPiece>(B.Object(name, prefabs, false));
		p.numberObjectPool = pool;
		p.enemyObstalcesSpawns = new Transform[0];
		p.pieceColors = B.Objects("color", p.transform, 3);
		p.pieceDecorations = B.Objects("decoration", p.transform, 2);
		return p;
	}

	/// <summary>A straight piece: the start group's lane nodes link on to the next piece at nextNode,
	/// length ahead; a piece that drops (the stairs) has an end group halfway down. Obstacle spawns
	/// across the three lanes at spawnZ (default the middle), three coins a lane and full rows.</summary>
	static TrackPiece Piece(string name, float length, int pool, float drop = 0, float spawnZ = -1) {
		TrackPiece p = NewPiece(name, pool);
		Transform t = p.transform;
		TrackLinkNodeGroup start = Group("start", t, 0, 0, null), last = start;
		if (drop != 0) last = Group("end", t, -drop / 2, length / 2, start);
		last.nextNode = Point("nextNode", t, 0, -drop, length);
		p.nodeGroups = drop != 0 ? new TrackLinkNodeGroup[] { start, last } : new TrackLinkNodeGroup[] { start };
		p.enemyObstalcesSpawns = new Transform[3];
		Transform[][] coins = new Transform[6][];
		for (int i = 0; i < 3; i++) {
			float x = (i - 1) * lane;
			p.enemyObstalcesSpawns[i] = Point("obstacleSpawn" + i, t, x, 0, spawnZ < 0 ? length / 2 : spawnZ);
			coins[i] = Line("coinSpawn" + i, t, x, 3, length);
			coins[i + 3] = Line("fullCoinSpawn" + i, t, x, System.Math.Min(8, (int)length), length);
		}
		p.collectiblesLeftSpawns = coins[0];
		p.collectiblesCenterSpawns = coins[1];
		p.collectiblesRightSpawns = coins[2];
		p.collectiblesCompleteLeftSpawns = coins[3];
		p.collectiblesCompleteCenterSpawns = coins[4];
		p.collectiblesCompleteRightSpawns = coins[5];
		return p;
	}

	/// <summary>A corner: the lanes run on into a square of three rows, where a swipe toward an open
	/// side turns Leo at the next row (TrackPathFollower). A way out to a side is an end group of the
	/// nodes along that side, its nextNode a lane beyond, facing out; straight on, the last row is the
	/// end group. Ahead of the last row stands a wall ("Impact"), a low secret passage
	/// ("SecretPassage", passed sliding, after which the way goes straight on) or nothing (straight
	/// on). A marker on the approach tells a super run how to pass: a slide begun on it lasts into the
	/// secret passage, and a turn begun on it is made at the first row.</summary>
	static TrackPiece Corner(string name, bool left, bool right, string ahead, TriggerSpeedRunType steer) {
		const float approach = 8;
		TrackPiece p = NewPiece(name, 2);
		Transform t = p.transform;
		p.turnLeft = left;
		p.turnRight = right;
		p.waitPiece = true;
		TrackLinkNodeGroup[] rows = new TrackLinkNodeGroup[4];
		rows[0] = Group("start", t, 0, 0, null);
		for (int i = 1; i < 4; i++) rows[i] = Group("row" + i, t, 0, approach + (i - 1) * lane, rows[i - 1]);
		List<TrackLinkNodeGroup> groups = new List<TrackLinkNodeGroup> { rows[0] };
		float end = approach + 2 * lane;
		if (right) groups.Add(Exit("rightExit", t, rows[3].rightNode, rows[2].rightNode, rows[1].rightNode, new Vector3(2 * lane, 0, end - lane), 90));
		if (left) groups.Add(Exit("leftExit", t, rows[1].leftNode, rows[2].leftNode, rows[3].leftNode, new Vector3(-2 * lane, 0, end - lane), -90));
		if (ahead != "Impact") {
			rows[3].nextNode = Point("nextNode", rows[3].transform, 0, 0, 3);
			groups.Add(rows[3]);
		}
		if (ahead != null) Block(ahead == "Impact" ? "wall" : "secretPassage", t, end + 2, 2, 1, 2, ahead).layer = LayerMask.NameToLayer("Wall");
		p.nodeGroups = groups.ToArray();
		// A piece with more than one way out ends its sequence, so each way gets a branch.
		p.lastPiece = groups.Count > 2;
		Block("steer", t, 5, 2, 1, 2, "TriggerSuperRun").AddComponent<TriggerSpeedRun>().type = steer;
		return p;
	}

	// A way out to the side through these nodes; the next piece starts at `at`, turned by yaw.
	static TrackLinkNodeGroup Exit(string name, Transform piece, TrackNode left, TrackNode center, TrackNode right, Vector3 at, float yaw) {
		TrackLinkNodeGroup g = B.Child<TrackLinkNodeGroup>(name, piece);
		g.leftNode = left;
		g.centerNode = center;
		g.rightNode = right;
		g.nextNode = Point("nextNode", g.transform, at.x, at.y, at.z);
		g.nextNode.localEulerAngles = new Vector3(0, yaw, 0);
		return g;
	}

	/// <summary>A pit across the lanes: floor before and after the gap, the "Ravine" trigger over it
	/// (where Leo stands only on floor) and the "Abyss" below it. A super run jumps at the marker and
	/// may not jump or slide by itself on the way to it. The floor runs on long enough past the gap
	/// that a fall has ended the run before Leo's path leaves the piece, which counts it as passed.</summary>
	static TrackPiece Pit() {
		const float length = 36, edge = 8, gap = 4;
		TrackPiece p = NewPiece("Pit", 2);
		p.abyssPiece = p.fallPiece = p.waitPiece = p.noLastPiece = true;
		Transform t = p.transform;
		TrackLinkNodeGroup start = Group("start", t, 0, 0, null);
		start.nextNode = Point("nextNode", t, 0, 0, length);
		p.nodeGroups = new TrackLinkNodeGroup[] { start };
		foreach (Vector2 span in new Vector2[] { new Vector2(0, edge), new Vector2(edge + gap, length) }) {
			GameObject floor = Block("floor", t, (span.x + span.y) / 2, span.y - span.x, -0.5f, 1, null);
			floor.layer = LayerMask.NameToLayer("Floor");
			floor.GetComponent<Collider>().isTrigger = false;
		}
		Block("ravine", t, edge + gap / 2, gap + 4, 0, 6, "Ravine");
		Block("abyss", t, edge + gap / 2, gap, -2.3f, 4, "Abyss");
		Block("noJumpSlide", t, 2, 4, 1, 2, "TriggerDisableJumpSlide");
		Block("steer", t, edge - 2.5f, 1, 1, 2, "TriggerSuperRun").AddComponent<TriggerSpeedRun>().type = TriggerSpeedRunType.JUMP;
		return p;
	}

	// An object across the lanes at z with a trigger box depth long and height tall, centred at y.
	static GameObject Block(string name, Transform piece, float z, float depth, float y, float height, string tag) {
		GameObject go = B.Object(name, piece);
		go.transform.localPosition = new Vector3(0, 0, z);
		Box(go, y, new Vector3(3 * lane + 1, height, depth), tag);
		return go;
	}

	// Left, center and right nodes; each node's leftNode is its left neighbour (TrackNode.Awake sets
	// rightNode back), and the nodes of the group before lead here through forwardNode.
	static TrackLinkNodeGroup Group(string name, Transform piece, float y, float z, TrackLinkNodeGroup before) {
		TrackLinkNodeGroup g = B.Child<TrackLinkNodeGroup>(name, piece);
		g.transform.localPosition = new Vector3(0, y, z);
		TrackNode[] n = new TrackNode[3];
		for (int i = 0; i < 3; i++) {
			n[i] = B.Child<TrackNode>(name + i, g.transform);
			n[i].transform.localPosition = new Vector3((i - 1) * lane, 0, 0);
			n[i].endLinkNodes = new List<TrackNode>();
			if (i > 0) n[i].leftNode = n[i - 1];
		}
		g.leftNode = n[0];
		g.centerNode = n[1];
		g.rightNode = n[2];
		if (before != null) {
			before.leftNode.forwardNode = n[0];
			before.centerNode.forwardNode = n[1];
			before.rightNode.forwardNode = n[2];
		}
		return g;
	}

	static Transform Point(string name, Transform parent, float x, float y, float z) {
		Transform t = B.Object(name, parent).transform;
		t.localPosition = new Vector3(x, y, z);
		return t;
	}

	// n points spread evenly along a lane.
	static Transform[] Line(string name, Transform parent, float x, int n, float length) {
		Transform[] a = new Transform[n];
		for (int i = 0; i < n; i++) a[i] = Point(name + "_" + i, parent, x, 0, length * (i + 0.5f) / n);
		return a;
	}

	// A trigger box standing on the ground (bottom at y - size.y/2).
	static Collider Box(GameObject go, float y, Vector3 size, string tag = null) {
		Collider c = B.Add<BoxCollider>(go);
		c.isTrigger = true;
		c.center = new Vector3(0, y, 0);
		c.size = size;
		if (tag != null) go.tag = tag;
		return c;
	}

	// A flashing/fading animation with its renderer (and animator, for enemies).
	public static T Anim<T>(string name, Transform parent) where T : ObstacleAnimation {
		GameObject go = B.Object(name, parent);
		if (typeof(EnemyAnimation).IsAssignableFrom(typeof(T))) B.Add<Animator>(go);
		T a = B.Add<T>(go);
		a.renderers = new Renderer[] { B.Add<Renderer>(go) };
		a.renderers[0].sharedMaterial = new Material();
		a.flashingMaterial = new Material();
		return a;
	}

	static T NewObstacle<T>(string name) where T : Obstacle {
		T o = B.Add<T>(B.Object(name, prefabs, false));
		o.previousPiece = true;
		o.emptyCollectibleLane = true;
		return o;
	}

	// A collider Leo hits, tagged MetalImpact and pointing back at its obstacle.
	static void Hit(Obstacle o, GameObject go, float y, Vector3 size) {
		Box(go, y, size, "MetalImpact");
		B.Add<ObstacleCollider>(go).obstacle = o;
	}

	// Spikes in one lane, cleared by a jump; they rise when Leo enters the trigger in front.
	static Spikes MakeSpikes() {
		Spikes s = NewObstacle<Spikes>("spikes");
		s.impactTrigger = Box(s.gameObject, 0.3f, new Vector3(1.2f, 0.6f, 2), "Spikes");
		GameObject front = B.Object("spikesTrigger", s.transform);
		front.transform.localPosition = new Vector3(0, 0, -5);
		s.spikesTrigger = Box(front, 1, new Vector3(1.2f, 2, 6));
		B.Add<SpikesTrigger>(front).spikes = s;
		s.spikeMeshes = Line("spike", s.transform, 0, 3, 1);
		s.spikeLength = 0.6f;
		s.speed = 10;
		s.obstacleAnimation = Anim<ObstacleAnimation>("obstacleAnimation", s.transform);
		return B.Fill(s);
	}

	// A beam across all lanes at head height: slide under it.
	static ObstacleRockBeam MakeBeam() {
		ObstacleRockBeam b = NewObstacle<ObstacleRockBeam>("rockBeam");
		b.centerLane = b.sliding = true;
		b.emptyCollectibleLane = false;
		Hit(b, B.Object("beam", b.transform), 1.6f, new Vector3(3 * lane + 1, 0.8f, 0.6f));
		b.obstacleAnimation = Anim<ObstacleAnimation>("obstacleAnimation", b.transform);
		return B.Fill(b);
	}

	// A ball swinging across its own lane on a short chain: change lane.
	static ObstacleIronBall MakeIronBall() {
		ObstacleIronBall b = NewObstacle<ObstacleIronBall>("ironBall");
		b.ballPivot = Point("ballPivot", b.transform, 0, 2.8f, 0);
		b.ballTransform = Point("ballTransform", b.ballPivot, 0, -1.5f, 0);
		Hit(b, b.ballTransform.gameObject, 0, new Vector3(0.7f, 0.7f, 0.7f));
		b.swooshSounds = B.Children<AudioSource>("swooshSound", b.transform, 2);
		b.obstacleAnimation = Anim<ObstacleAnimation>("obstacleAnimation", b.transform);
		return B.Fill(b);
	}

	// Enemies: on the Enemy layer, tagged Impact, with the collider the beam hits on the root.
	static T NewEnemy<T>(string name, float y, Vector3 size) where T : Enemy {
		T e = NewObstacle<T>(name);
		e.gameObject.layer = LayerMask.NameToLayer("Enemy");
		Box(e.gameObject, y, size, "Impact");
		e.beamTarget = Point("beamTarget", e.transform, 0, y, 0);
		return e;
	}

	// Low on the ground: jump over it or shoot it.
	static Scorpion MakeScorpion() {
		Scorpion s = NewEnemy<Scorpion>("scorpion", 0.3f, new Vector3(1, 0.6f, 1.2f));
		s.scorpionAnimation = Anim<ScorpionAnimation>("scorpionAnimation", s.transform);
		return B.Fill(s);
	}

	// At chest height: slide under it (the Bat trigger keeps the slide going) or shoot it.
	static Bat MakeBat() {
		Bat b = NewEnemy<Bat>("bat", 1.1f, new Vector3(1, 1.4f, 1));
		b.sliding = true;
		b.batAnimation = Anim<BatAnimation>("batAnimation", b.transform);
		Box(B.Object("underBat", b.transform), 0.9f, new Vector3(1.2f, 1.8f, 3), "Bat");
		return B.Fill(b);
	}

	static Collectible Pickup(string name, Collectible.Type type) {
		Collectible c = B.Add<Collectible>(B.Object(name, prefabs, false));
		c.type = type;
		Box(c.gameObject, 0.8f, new Vector3(0.8f, 0.8f, 0.8f), "Collectible");
		return B.Fill(c);
	}
}
