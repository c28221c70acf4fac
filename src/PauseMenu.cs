/*
 * Pause screen. Outside test mode, Enter turns on the game's blur; it then fades the panel in and
 * slides the home and continue buttons from their start positions to the positions read in
 * Initialize before enabling input. Exit turns the blur off and fades the panel out. Home returns
 * to the main menu and tells the game, Continue hands over to the countdown, and SetMissions fills
 * the mission widgets.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PauseMenu : Menu {
	public UIButton homeButton;
	public UIButton continueButton;
	public MissionWidget[] missionWidgets;
	public GameObject missionsList;
	public GameObject missionsCompletedText;

	protected UIPanel panel;
	
	protected Vector3 homeButtonPosition;
	protected Vector3 continueButtonPosition;
	
	public Vector3 homeButtonStartPosition;
	public Vector3 continueButtonStartPosition;

	public override void Initialize(MenuController controller) {
		base.Initialize (controller);
		panel = GetComponent<UIPanel>();
		homeButtonPosition = homeButton.transform.localPosition;
		continueButtonPosition = continueButton.transform.localPosition;
		EventDelegate.Set(homeButton.onClick, OnHomeButtonClicked);
		EventDelegate.Set(continueButton.onClick, OnContinueButtonClicked);
	}

	public override void Enter(System.Action callback = null) {
		gameObject.SetActive(true);
		endCallback = callback;
		panel.alpha = 0f;
		DisableAllInputs();

		homeButton.transform.localPosition = homeButtonStartPosition;
		continueButton.transform.localPosition = continueButtonStartPosition;

		// The test mode check keeps the blur call from being made while no game is set.
		if (!controller.testMode) {
			controller.game.blurEnabled = true;
		}

		DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f * enterTime)
			.OnComplete(() => {
			homeButton.transform.DOLocalMove(homeButtonPosition, 0.5f * enterTime);
			continueButton.transform.DOLocalMove(continueButtonPosition, 0.5f * enterTime)
			.OnComplete(() => {
				EnableStartInputs();
				OnEndCallback();
			});
			});
	}

	public override void Exit(System.Action callback = null) {
		endCallback = callback;
		DisableAllInputs();
		if (!controller.testMode) {
			controller.game.blurEnabled = false;
		}
		DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime)
			.OnComplete(() => {
			gameObject.SetActive(false);
			OnEndCallback();
		});
	}

	protected void OnHomeButtonClicked() {
		controller.clickSound.Play();
		controller.transitionSound.Play();
		Exit();
		controller.mainMenu.Enter();
		if (controller.game) {
			controller.game.Home();
		}
	}

	protected void OnContinueButtonClicked() {
		controller.clickSound.Play();
		Exit();
		// This is set before Enter so the countdown is already marked as resuming from pause when
		// it starts.
		controller.countdown.fromPause = true;
		controller.countdown.Enter();
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && continueButton.isEnabled) {
			OnContinueButtonClicked();
		}
	}	

	/// <summary>
	/// Unlocked missions take the first widgets, then locked ones fill the rest. For example, 3
	/// widgets with 1 unlocked and 5 locked show the unlocked one, locked 0 and locked 1; the other
	/// locked missions are not shown.
	/// </summary>
	public void SetMissions(List<Mission> unlockedMissions, List<Mission> lockedMissions)
	{
		int unlockedIndex = 0;
		int lockedIndex = 0;
		foreach (var missionWidget in missionWidgets)
		{
			Mission mission = null;
			bool isUnlocked = false;
			if (unlockedIndex < unlockedMissions.Count)
			{
				mission = unlockedMissions[unlockedIndex];
				isUnlocked = true;
				unlockedIndex++;
			}
			else if (lockedIndex < lockedMissions.Count)
			{
				mission = lockedMissions[lockedIndex];
				isUnlocked = false;
				lockedIndex++;
			}
			missionWidget.SetMission(mission, isUnlocked);
		}

		// The list stays visible while there are unlocked missions to show, even if the manager
		// has none locked.
		if(controller.game.missionManager.lockedMissions.Count > 0 || unlockedMissions.Count > 0)
		{
			missionsList.SetActive(true);
			missionsCompletedText.SetActive(false);
		}else{
			missionsList.SetActive(false);
			missionsCompletedText.SetActive(true);
		}
	}
}
