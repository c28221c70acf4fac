/*
 * State used after a loss: entering it turns off the theme, plays the transition sound and opens
 * the game-over menu. Update moves Leo only while his object is active in the hierarchy, and Leave
 * does nothing.
 */
using UnityEngine;

/// @class StateGameOver
/// State used when player lose the game.
public class StateGameOver : EgyxosState {
	
	public StateGameOver(EgyxosGame game) : base(game) {}
	
	public override void Enter() {
		game.gameThemeOn = false;
		game.menuController.transitionSound.Play();
		game.menuController.gameoverMenu.Enter();
	}
	
	public override void Update(float delta) {
		base.Update (delta);
		if(game.leo.gameObject.activeInHierarchy) {
			game.leo.UpdateLeo(game.input, delta);
		}
	}
	
	public override void Leave() {

	}
}
