/*
 * Resets the external labyrinth, turns on its camera and hides the in-game labyrinth. Once the
 * external camera's position tween is disabled, it opens one menu per entry.
 */
using UnityEngine;

public class StateHome : EgyxosState {

	private AsyncOperation loadMenuOperation;
	private bool first = true;
	private bool showMainMenu;

	public StateHome(EgyxosGame game) : base(game) {}

	public override void Enter() {
		game.gameThemeOn = false;
		game.cameraController.ToHomePosition();
		showMainMenu = false;

		game.labyrinthExternal.Reset();
		game.labyrinthExternal.externalCamera.gameObject.SetActive(true);
		game.labyrinth.SetActive(false);

		// The magazine check is armed only when the system language is Italian.
		game.magazineCheckReady = Application.systemLanguage == SystemLanguage.Italian;
	}

	public override void Update (float delta)
	{
		if(!showMainMenu && !game.labyrinthExternal.tweenCameraPosition.enabled) {
			showMainMenu = true;
			// Only the first entry ever opens the cloud storage menu, because first is never set
			// back to true.
			if(first) {
				first = false;
				game.menuController.cloudStorageMenu.Enter();
			} else {
				game.menuController.mainMenu.Enter();
			}
		}
	}
}
