/*
 * Adds Animator control to obstacle animation: Pause and Resume switch the animator off and on,
 * flashing freezes it, and Reset turns it back on.
 */
using UnityEngine;

public class EnemyAnimation : ObstacleAnimation
{
	protected Animator animator;

	public override void Initialize()
	{
		if (initialized) return;

		animator = GetComponent<Animator>();

		base.Initialize();
	}

	public void Pause()
	{
		animator.enabled = false;
	}

	public void Resume()
	{
		animator.enabled = true;
	}

	public override void StartFlashing()
	{
		base.StartFlashing();
		animator.enabled = false;
	}

	public override void Reset()
	{
		// Fetches the animator first, in case Reset runs before anything else has initialized.
		Initialize();
		
		animator.enabled = true;

		base.Reset();
	}
}
