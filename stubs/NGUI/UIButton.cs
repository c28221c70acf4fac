// Stand-in for NGUI's UIButton: runs onClick on the OnClick message (the host sends it, as NGUI's UICamera does).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	// False while the button or its collider is disabled; setting it switches the collider (the button without one).
	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; else enabled = value; }
	}

	void OnClick()
	{
		if (!isEnabled || !gameObject.activeInHierarchy) return;
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
	}
}
