// Stand-in for NGUI's UIToggle: a check box (radio button when group is not 0) that OnClick flips; changes run onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool? state;

	// startsActive until first set. Turning one of a group on turns the other live ones off first.
	public bool value
	{
		get { return state ?? startsActive; }
		set
		{
			if (value == this.value) { state = value; return; }
			if (value && group != 0)
				foreach (UIToggle t in FindObjectsOfType<UIToggle>())
					if (t != this && t.group == group) t.value = false;
			state = value;
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	// As NGUI: a click does not turn off the active toggle of a group.
	void OnClick()
	{
		if (enabled && gameObject.activeInHierarchy && (group == 0 || !value)) value = !value;
	}
}
