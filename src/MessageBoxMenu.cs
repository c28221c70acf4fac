/*
 * Shows a message in a panel that fades in and out. The close button fades it out and then
 * re-enables the main menu's start inputs, so the main menu takes input again once the box is
 * gone.
 */
using UnityEngine;
using DG.Tweening;

public class MessageBoxMenu : Menu {
	public UIButton closeButton;
	public UILabel messageLabel;

	protected UIPanel panel;

	public override void Initialize(MenuController controller) {
		base.Initialize (controller);
		panel = GetComponent<UIPanel>();
		EventDelegate.Set(closeButton.onClick, OnCloseButtonClicked);
	}

	public override void Enter(System.Action callback = null) {
		gameObject.SetActive(true);
		endCallback = callback;
		panel.alpha = 0f;
		DisableAllInputs();
		DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f * enterTime)
			.OnComplete(() => {
			EnableStartInputs();
			OnEndCallback();
		});
	}

	public override void Exit(System.Action callback = null) {
		endCallback = callback;
		DisableAllInputs();
		DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime)
			.OnComplete(() => {
			gameObject.SetActive(false);
			// This runs after the fade, so the main menu cannot be tapped while the box is still
			// visible.
			controller.mainMenu.EnableStartInputs();
			OnEndCallback();
		});
	}

	public void SetMessageText(string text){
		messageLabel.text = text;
	}

	protected void OnCloseButtonClicked() {
		controller.clickSound.Play();
		controller.swooshOutSound.Play();
		Exit();
	}

}
