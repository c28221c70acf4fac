/*
 * Opens the continue menu with the current continue cost and runs a ten-second countdown while Leo
 * keeps updating. If the countdown fills before continue is pressed, the state switches to
 * stateGameOver.
 */
using UnityEngine;

public class StateContinue : EgyxosState
{
	private float timer;

	public StateContinue(EgyxosGame game) : base(game) {}

	public override void Enter()
	{
		game.gameThemeOn = true;
		game.menuController.continueMenu.SetCoinAmount(game.continueAmount);
		game.menuController.continueMenu.Enter();
		game.input.Reset();
		timer = 0;
	}

	public override void Update (float delta)
	{
		base.Update (delta);
		game.leo.UpdateLeo(game.input, delta);

		// Holding the button makes time run three times faster, and each new press adds 2 seconds
		// at once. At 1/60 s per frame, holding adds 0.05 s each frame.
		float multiplier = game.menuController.continueMenu.pressed ? 3 : 1;
		timer += delta * multiplier;
		if(game.menuController.continueMenu.justPressed) {
			timer += 2.0f;
			game.menuController.continueMenu.justPressed = false;
		}

		float perc = Mathf.Clamp01(timer / 10.0f);
		game.menuController.continueMenu.SetContinueTimer(perc);
		// The clamp lets perc reach exactly 1.0, so this equality check is reached.
		if(perc == 1.0f && !game.menuController.continueMenu.continuePressed) {
			game.menuController.continueMenu.DisableAllInputs();
			game.currentState = game.stateGameOver;
		}
	}

	public override void Leave ()
	{
		game.menuController.continueMenu.Exit();
	}
}
