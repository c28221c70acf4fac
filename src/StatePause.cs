using UnityEngine;

/// @class StatePause
/// State used when player pause the game.
public class StatePause : EgyxosState {
	
	public StatePause(EgyxosGame game) : base(game) {
	}
	
	public override void Enter() {
		game.gameThemeOn = true;
		// Leo and the obstacles are paused here and resumed in Leave, so the two must stay paired.
		game.leo.Pause();
		game.trackManager.ObstaclePause();
	}
	
	public override void Leave() {
		game.leo.Resume();
		game.trackManager.ObstacleResume();
	}
}
