/*
 * Shows one mission's upper-cased category and name, plus a checkmark when it is unlocked. A null
 * mission hides the widget and clears its labels.
 */
using UnityEngine;

public class MissionWidget : MonoBehaviour {
	public GameObject checkmark;
	public UILabel categoryLabel;
	public UILabel missionLabel;

	[HideInInspector]
	public bool isUnlocked;
	[HideInInspector]
	public Mission mission;

	public void SetMission(Mission mission, bool isUnlocked) {
		this.mission = mission;
		this.isUnlocked = isUnlocked;
		gameObject.SetActive(mission != null);
		// Refresh is called directly because OnEnable does not run when the object was already
		// active.
		Refresh();
	}

	void OnLocalize() {
		Refresh();
	}

	void OnEnable() {
		Refresh();
	}

	void Refresh() {
		if (mission == null) {
			checkmark.SetActive(false);
			categoryLabel.text = string.Empty;
			missionLabel.text = string.Empty;
		} else {
			checkmark.SetActive(isUnlocked);
			categoryLabel.text = mission.category.name.ToUpper();
			missionLabel.text = mission.name;
		}
	}
}
