/*
 * Lets a collider-side component reach the Obstacle it belongs to.
 */
using UnityEngine;

public class ObstacleCollider : CachedBehaviour
{
	public Obstacle obstacle;	
}
