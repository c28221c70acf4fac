/*
 * Walks the player through fixed tutorial steps, each gated on game.distance passing a threshold.
 * One flag per step records that it is done, and messaggeShow marks a step whose prompt is on
 * screen. Most steps set Time.timeScale to 0 and return early until the matching input arrives, so
 * Leo does not move meanwhile. They then restore the scale, hide the prompt and set resetInput so
 * input is cleared after Leo's update. The last step centers Leo and hands over to statePlay, and
 * Leave records that the tutorial was shown.
 */
using UnityEngine;

public class StateTutorial : EgyxosState
{
	private bool textTutorial;
	private bool laneTutorial;
	private bool coinTutorial;
	private bool turnTutorial;
	private bool jumpTutorial;
	private bool slideTutorial;
	private bool enemyTutorial;
	private bool endTutorial;
	private bool messaggeShow;
	private bool resetInput;

	public StateTutorial(EgyxosGame game) : base(game) {}

	public override void Enter()
	{
		game.gameThemeOn = true;

		game.leo.StartRunning();
		// Every hint and the pause button start hidden, and each step shows only the ones it
		// needs.
		game.menuController.hud.tutorialMenu.SetActive(true);
		game.menuController.hud.upArrow.SetActive(false);
		game.menuController.hud.downArrow.SetActive(false);
		game.menuController.hud.leftArrow.SetActive(false);
		game.menuController.hud.rightArrow.SetActive(false);
		game.menuController.hud.crossAir.SetActive(false);
		game.menuController.hud.coinArrow.SetActive(false);
		game.menuController.hud.pauseButton.gameObject.SetActive(false);
	}
	
	public override void Update (float delta)
	{
		if(!textTutorial) {
			if(!messaggeShow) {
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_title"));
				messaggeShow = true;
			} else if(game.distance > 35 && messaggeShow) {
				game.menuController.hud.HideMessage();
				messaggeShow = false;
				textTutorial = true;
			}
		} else if(!laneTutorial) {
			if(!messaggeShow && game.distance > 55) {
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_move"));
				messaggeShow = true;
				game.menuController.hud.leftArrow.SetActive(true);
				game.menuController.hud.rightArrow.SetActive(true);
				// From here until a left or right input, the early return skips UpdateLeo every
				// frame.
				Time.timeScale = 0.0f;
			} else if(messaggeShow) {
				// Input is polled only while the game waits for the answer.
				game.input.UpdateInput(delta);
				if(!game.input.left && !game.input.right) {
					return;
				} 
				Time.timeScale = 1.0f;
				game.menuController.hud.HideMessage();
				game.menuController.hud.leftArrow.SetActive(false);
				game.menuController.hud.rightArrow.SetActive(false);
				messaggeShow = false;
				laneTutorial = true;
				resetInput = true;
			}
		} else if(!coinTutorial) {
			if(!messaggeShow && game.distance > 72) {
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_coins"));
				messaggeShow = true;
				// An arrow shows only when Leo is in an edge lane, and it points away from that
				// edge. In lane 0 neither arrow shows.
				game.menuController.hud.leftArrow.SetActive(game.leo.Lane == 1);
				game.menuController.hud.rightArrow.SetActive(game.leo.Lane == -1);
				game.menuController.hud.coinArrow.SetActive(true);
				Time.timeScale = 0.0f;
			} else if(messaggeShow) {
				game.input.UpdateInput(delta);
				// In lane 1 only a left input completes this step, and in lane -1 only a right
				// input does.
				if((game.input.right && game.leo.Lane != 1) || (game.input.left && game.leo.Lane != -1)) {
					Time.timeScale = 1.0f;
					game.menuController.hud.HideMessage();
					game.menuController.hud.leftArrow.SetActive(false);
					game.menuController.hud.rightArrow.SetActive(false);
					game.menuController.hud.coinArrow.SetActive(false);
					messaggeShow = false;
					coinTutorial = true;
					resetInput = true;
				} else {
					return;
				}
			}
		} else if(!jumpTutorial) {
			// Steps run in the order of this chain, so the turn step comes after the enemy step.
			if(!messaggeShow && game.distance > 110) {
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_jump"));
				game.menuController.hud.upArrow.SetActive(true);
				messaggeShow = true;
				Time.timeScale = 0.0f;
			} else if(messaggeShow) {
				game.input.UpdateInput(delta);
				if(!game.input.up) {
					return;
				}
				Time.timeScale = 1.0f;
				game.menuController.hud.HideMessage();
				game.menuController.hud.upArrow.SetActive(false);
				messaggeShow = false;
				jumpTutorial = true;
				resetInput = true;
			}
		} else if(!slideTutorial) {
			if(!messaggeShow && game.distance > 140) {
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_slide"));
				game.menuController.hud.downArrow.SetActive(true);
				messaggeShow = true;
				Time.timeScale = 0.0f;
			} else if(messaggeShow) {
				game.input.UpdateInput(delta);
				if(!game.input.down) {
					return;
				}
				Time.timeScale = 1.0f;
				game.menuController.hud.HideMessage();
				game.menuController.hud.downArrow.SetActive(false);
				messaggeShow = false;
				slideTutorial = true;
				resetInput = true;
			}
		} else if(!enemyTutorial) {
			if(!messaggeShow && game.distance > 159) {
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_shoot"));
				game.menuController.hud.crossAir.SetActive(true);
				messaggeShow = true;
				Time.timeScale = 0.0f;
			} else if(messaggeShow) {
				game.input.UpdateInput(delta);
				if(!game.input.fire) {
					return;
				}
				Time.timeScale = 1.0f;
				game.menuController.hud.HideMessage();
				game.menuController.hud.crossAir.SetActive(false);
				messaggeShow = false;
				enemyTutorial = true;
				resetInput = true;
			}
		} else if(!turnTutorial) {
			if(!messaggeShow && game.distance > 192) {
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_turn"));
				game.menuController.hud.rightArrow.SetActive(true);
				messaggeShow = true;
				Time.timeScale = 0.0f;
			} else if(messaggeShow) {
				game.input.UpdateInput(delta);
				if(!game.input.right) {
					return;
				}
				Time.timeScale = 1.0f;
				game.menuController.hud.HideMessage();
				game.menuController.hud.rightArrow.SetActive(false);
				messaggeShow = false;
				turnTutorial = true;
				resetInput = true;
			}
		} else if(!endTutorial) {
			if(!messaggeShow && game.distance > 205) {
				// This last prompt does not freeze time. It stays up until the distance passes
				// 230, and then play continues in statePlay.
				game.leo.GoToCenterLane();
				game.menuController.hud.ShowTutorialMessage(Localization.Get("tutorial_end"));
				messaggeShow = true;
			} else if(game.distance > 230 && messaggeShow) {
				game.menuController.hud.HideMessage();
				messaggeShow = false;
				endTutorial = true;
				game.currentState = game.statePlay;
			}
		}

		// On the frame a step completes, Leo is updated with the input that completed it before
		// that input is reset.
		game.distance += game.leo.UpdateLeo(game.input, delta);

		if(resetInput) {
			game.input.Reset();
			resetInput = false;
		}
	}
	
	public override void Leave ()
	{
		// Stored data is reloaded before the flag is set, so Save writes the current stored values
		// with the flag added.
		UserData.Load();
		UserData.tutorialShown = true;
		UserData.Save();
		
		game.menuController.hud.pauseButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Clears every step flag so the sequence starts over. StateWelcome calls this before entering
	/// the tutorial.
	/// </summary>
	public void ResetTutorial() {
		textTutorial = false;
		laneTutorial = false;
		coinTutorial = false;
		turnTutorial = false;
		jumpTutorial = false;
		slideTutorial = false;
		enemyTutorial = false;
		messaggeShow = false;
		resetInput = false;
		endTutorial = false;
	}
}
