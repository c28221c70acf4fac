// Stand-in for NGUI's UIButton: runs onClick on the OnClick message (the host sends it, as NGUI's UICamera does).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	// False while the button or its collider is disabled.
	public bool isEnabled { get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); } }

	void OnClick()
	{
		if (!isEnabled || !gameObject.activeInHierarchy) return;
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
	}
}
