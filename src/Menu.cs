/*
 * Base for every screen: it holds the controller reference, a single pending end callback that
 * each Enter or Exit replaces, and two sets of input colliders. The default Enter and Exit fire
 * the callback at once, and subclasses override them with tweens that call OnEndCallback when
 * done.
 */
using UnityEngine;

public class Menu : CachedBehaviour {
	public Collider[] startInputs;
	public Collider[] otherInputs;

	public float enterTime = 0.5f;
	public float exitTime = 0.5f;

	protected MenuController controller;
	protected System.Action endCallback;

	public virtual void Initialize(MenuController controller) {
		this.controller = controller;
		gameObject.SetActive (true);
	}

	public virtual void Enter(System.Action callback = null) {
		endCallback = callback;
		OnEndCallback ();
	}

	public virtual void Exit(System.Action callback = null) {
		endCallback = callback;
		OnEndCallback ();
	}

	/// <summary>
	/// Only startInputs are turned back on here; otherInputs stay off after DisableAllInputs.
	/// </summary>
	public virtual void EnableStartInputs() {
		for (int i = 0; i < startInputs.Length; i++) {
			startInputs[i].enabled = true;
		}
	}

	public virtual void DisableAllInputs() {
		for (int i = 0; i < startInputs.Length; i++) {
			startInputs[i].enabled = false;
		}
		for (int i = 0; i < otherInputs.Length; i++) {
			otherInputs[i].enabled = false;
		}
	}

	protected void OnEndCallback() {
		if (endCallback != null) {
			endCallback();
		}
	}
}
