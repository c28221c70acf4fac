/*
 * Shows the coin, distance and point records and a list of locked missions. The panel fades in
 * over half of enterTime and out over exitTime, and closing it returns to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class MissionsAndRecordMenu : Menu {
	public UILabel coinRecordLabel;
	public UILabel distanceRecordLabel;
	public UILabel pointRecordLabel;
	public UIButton closeButton;
	public MissionWidget[] missionWidgets;
	public GameObject missionsList;
	public GameObject missionsCompletedText;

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
			OnEndCallback();
		});
	}

	protected void OnCloseButtonClicked() {
		controller.clickSound.Play();
		controller.swooshOutSound.Play();
		Exit();
		controller.mainMenu.Enter();
	}

	public void SetCoinRecord(long coinRecord) {
		coinRecordLabel.text = coinRecord.ToString();
	}

	public void SetDistanceRecord(long distanceRecord) {
		distanceRecordLabel.text = distanceRecord.ToString();
	}

	public void SetPointRecord(long pointRecord) {
		pointRecordLabel.text = pointRecord.ToString();
	}

	void Update() {
		// Escape acts only while the close button is enabled, which keeps it from re-running the
		// close path while the button is off.
		if (Input.GetKeyDown(KeyCode.Escape) && closeButton.isEnabled) {
			OnCloseButtonClicked();
		}
	}

	/// <summary>
	/// Fills the widgets in order with locked missions, all without checkmarks. Widgets past the
	/// end of the list get null and hide, and missions beyond the widget count are not shown. For
	/// example, with 3 widgets and 2 missions, the third widget hides.
	/// </summary>
	public void SetMissions(List<Mission> lockedMissions)
	{
		int lockedIndex = 0;
		foreach (var missionWidget in missionWidgets)
		{
			Mission mission = null;
			if (lockedIndex < lockedMissions.Count)
			{
				mission = lockedMissions[lockedIndex];
				lockedIndex++;
			}
			missionWidget.SetMission(mission, false);
		}

		// The choice between the list and the completed text uses the mission manager's own locked
		// list, not the argument.
		if(controller.game.missionManager.lockedMissions.Count > 0)
		{
			missionsList.SetActive(true);
			missionsCompletedText.SetActive(false);
		}else{
			missionsList.SetActive(false);
			missionsCompletedText.SetActive(true);
		}
	}
}
