/*
 * Keeps updating Leo for two seconds after death, with the theme off and the pause button
 * disabled, then calls game.GameOver. Leave enables the pause button again and exits the HUD.
 */
using UnityEngine;

public class StateDeath : EgyxosState
{
	private float timer;

	public StateDeath(EgyxosGame game) : base(game) {}

	public override void Enter()
	{
		game.gameThemeOn = false;
		game.menuController.hud.pauseButton.enabled = false;
		timer = 0;
	}

	public override void Update (float delta)
	{
		base.Update (delta);
		game.leo.UpdateLeo(game.input, delta);

		timer += delta;
		if(timer >= 2.0f) {
			game.GameOver();
		}
	}

	public override void Leave ()
	{
		game.menuController.hud.pauseButton.enabled = true;
		game.menuController.hud.Exit();
		base.Leave ();
	}
}
