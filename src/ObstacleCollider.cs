using UnityEngine;
using Egyxos.Runner;

public class ObstacleCollider : CachedBehaviour
{
	public Obstacle obstacle;	
}
