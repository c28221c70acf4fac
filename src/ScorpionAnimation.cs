/*
 * Drives the animator's Speed float, which is 0.5 while walking and 0 when stopped or reset.
 */
using UnityEngine;

public class ScorpionAnimation : EnemyAnimation
{
	public void SetSpeed(float speed)
	{
		animator.SetFloat("Speed", speed);
	} 

	public void StartWalking()
	{
		animator.SetFloat("Speed", 0.5f);
	}

	public void StopWalking()
	{
		animator.SetFloat("Speed", 0f);
	}

	public override void Reset ()
	{
		base.Reset ();
		animator.SetFloat ("Speed", 0f);
	}
}
