/*
 * Starts a run from the home screen. It moves the camera to game position, starts the external
 * labyrinth run and registers two callbacks. The transformation callback plays the start sound,
 * and the exit-animation callback closes the main menu. When the menu has closed, the game
 * switches to the in-game labyrinth, resets Leo, opens the HUD, and enters statePlay with a random
 * locked mission or a freshly reset tutorial.
 */
using UnityEngine;

/// @class StateWelcome
/// Welcome state, used when player establish play button from MenuScene.
public class StateWelcome : EgyxosState {
	
	public StateWelcome(EgyxosGame game) : base(game) {
	}
	
	
	public override void Enter() {
		game.cameraController.ToGamePosition();
		game.labyrinthExternal.PlayerStartRun();
		game.labyrinthExternal.startTransformationCallback = StartTranformation;
		game.labyrinthExternal.exitAnimationEndCallback = ExitAnimationEnd;
		// Cleared here so that StatePlay.Enter starts the mission timer only when a mission
		// message is actually shown.
		game.statePlay.missionShown = false;
	}

	private void StartTranformation() {
		game.startSound.Play();
	}

	private void ExitAnimationEnd() {
		game.menuController.mainMenu.Exit(InitializeStatePlay);
	}

	private void InitializeStatePlay() {
		game.gameThemeOn = true;
		game.labyrinthExternal.externalCamera.gameObject.SetActive(false);
		game.labyrinth.SetActive(true);
		game.leo.Reset();
		game.menuController.hud.fromMainMenu = true;
		game.menuController.hud.Enter();
		if(UserData.tutorialShown) {
			var lockedMissions = game.missionManager.lockedMissions;
			// With no locked missions, no message is shown and missionShown stays false.
			if(lockedMissions.Count>0) {
				int indexMission = UnityEngine.Random.Range(0, lockedMissions.Count);
				Mission mission = game.missionManager.lockedMissions[indexMission];
				string missionText = mission.category.name.ToUpper() + "\n" + mission.name;
				game.menuController.hud.ShowMissionMessage(missionText);
				game.statePlay.missionShown = true;
			}
			game.currentState = game.statePlay;
		} else {
			game.stateTutorial.ResetTutorial();
			game.currentState = game.stateTutorial;
		}
	}
}
