/*
 * Obstacle base for enemies, adding a beam target and empty Die and StopAttack hooks.
 */
using UnityEngine;

public class Enemy : Obstacle
{
	public Transform beamTarget;
	
	public virtual void Die()
	{}

	public virtual void StopAttack()
	{}
}
