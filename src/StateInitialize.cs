/*
 * Builds the game on entry. It sets up Leo, the track manager, the coin pool, the tutorial
 * obstacles and the track, then finds the menu and external scenes or loads them additively.
 * Update waits for the menu load, then for the external load, then counts down frameToWait frames,
 * and only then switches to stateHome. Leave sets game.initialized, which the splash screen polls
 * before it fades out, then hides the menu and sets the sleep timeout.
 */
using UnityEngine;

public class StateInitialize : EgyxosState {

	private AsyncOperation loadMenuOperation, loadLabyrinthExternalOperation;
	protected int frameToWait;
	
	public StateInitialize(EgyxosGame game) : base(game) {
	}

	public override void Enter() {
		game.gameThemeOn = false;

		// Pooling initialization ===
		game.leo.Initialize(game);
		// Initialize TrackManager
		game.trackManager.Initialize(game.leo.GetPathFollower(), game.labyrinth.transform);
		// Preload objects pooling
		ObjectPoolExtensions.CreatePool<Collectible>(game.coinPrefab);
		game.trackManager.Setcollectible(game.coinPrefab);
		game.trackManager.SetTrackColor(0);
		// Tutorial obstacles spawn only on a first run, and CreateTrack receives the same flag.
		if(!UserData.tutorialShown) // Spawn the Tutorial Obstacles
		{
			game.trackManager.SpawnObstacles(game.tutorialObstacle);
		}
		// Initialize Track blocks
		game.trackManager.CreateTrack(!UserData.tutorialShown, false);
		// Place path follower in the game position
		game.trackManager.SetPathFollowerOnPosition();

		game.menuController = UnityEngine.Object.FindObjectOfType<MenuController>();
		// Five extra frames pass after both scenes are ready before the switch to stateHome.
		frameToWait = 5;
		if(game.menuController == null) {
			loadMenuOperation = Application.LoadLevelAdditiveAsync("MenuScene");
		} else {
			InitializeMenu();
		}
		
		if(game.labyrinthExternal == null) {
			loadLabyrinthExternalOperation = Application.LoadLevelAdditiveAsync("ExternalScene");
		} else {
			InitializeLabyrinthExternal();
		}
	}

	public override void Update(float delta) {
		base.Update (delta);
		// In this else-if chain only one step runs per frame, and the external scene is handled
		// only after the menu operation has been cleared.
		if(loadMenuOperation != null) {
			if(loadMenuOperation.isDone) {
				loadMenuOperation = null;
				game.menuController = UnityEngine.Object.FindObjectOfType<MenuController>();
				InitializeMenu();
			}
		} else if(loadLabyrinthExternalOperation != null) {
			if(loadLabyrinthExternalOperation.isDone) {
				loadLabyrinthExternalOperation = null;
				game.labyrinthExternal = UnityEngine.Object.FindObjectOfType<LabyrinthExternal>();
				InitializeLabyrinthExternal();
			}
		} else if(frameToWait > 0){
			frameToWait --;
		} else {
			game.currentState = game.stateHome;
		}
	}

	protected void InitializeMenu() {
		game.menuController.testMode = false;
		game.menuController.Initialize(game);
		game.Reset();
		game.menuController.mainMenu.SetCoins(UserData.coins);
	}
	
	protected void InitializeLabyrinthExternal () {
		game.labyrinthExternal.externalTest = false;
        game.labyrinthExternal.Initialize();
		// This uses game.menuController.uiCamera, so the menu controller must already be assigned
		// when this method runs.
		CameraBlitter blitter = game.menuController.uiCamera.gameObject.AddComponent<CameraBlitter>();
        blitter.Initialize(game.labyrinthExternal.externalCamera.GetComponent<Camera>(), Camera.main);
	}

	public override void Leave() {
		base.Leave();
		game.initialized = true;
		game.menuController.Hide();
		// Sleep timeout is in seconds, and this replaces the NeverSleep set on the splash screen.
		Screen.sleepTimeout = 120;
	}
}
