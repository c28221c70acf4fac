/*
 * Static beam obstacle. Enabling or Reset restores its animation, child colliders and shadow, and
 * DisappearObstacle starts the flashing fade and turns the colliders and shadow off.
 */
using UnityEngine;

public class ObstacleRockBeam : Obstacle
{
	public ObstacleAnimation obstacleAnimation;
	public GameObject shadow;

	private Collider[] triggers;
	
	public override void Awake ()
	{ 
		base.Awake();
		triggers = GetComponentsInChildren<Collider>(true);
	}

	public void OnEnable()
	{
		Reset();
	}

	public override void DisappearObstacle ()
	{
		obstacleAnimation.StartFlashing();
		for( int i = 0; i < triggers.Length; i++ )
		{
			triggers[i].enabled = false;
		}
		shadow.SetActive(false);
	}

	public void Reset()
	{
		obstacleAnimation.Reset();
		for( int i = 0; i < triggers.Length; i++ )
		{
			triggers[i].enabled = true;
		}
		shadow.SetActive(true);
	}
}
