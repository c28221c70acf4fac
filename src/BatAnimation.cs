using UnityEngine;

public class BatAnimation : EnemyAnimation
{
	/// <summary>
	/// Clears the attack flag after each frame, so Bat must call Attack every Update to keep it
	/// set.
	/// </summary>
	protected override void LateUpdate()
	{
		animator.SetBool("Attack", false);
	}

	public void Attack()
	{
		animator.SetBool("Attack", true);
	}

	public override void Reset()
	{		
		base.Reset();

		animator.SetBool("Attack", false);
	}	
}
