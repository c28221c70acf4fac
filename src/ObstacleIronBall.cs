/*
 * Swinging ball obstacle. While ON, Update swings ballPivot about z as a sine of elapsed time and
 * plays a swoosh near the bottom of each swing, and the shadow follows the ball every frame.
 * OnEnable resets it and faces the swing one of two ways at random. DisappearObstacle stops the
 * swing, disables every child collider and hands off to ObstacleAnimation.
 */
using UnityEngine;

public class ObstacleIronBall : Obstacle
{
	public ObstacleAnimation obstacleAnimation;
	public GameObject shadow;
	
	public Transform ballTransform;
	public Transform ballPivot;
	
	public AudioSource[] swooshSounds;
	
	private Vector3 rotation = Vector3.zero;
	private Vector3 straightAngle = Vector3.zero;
	private Vector3 reverseAngle = new Vector3(0, 180);
	
	private float maxAngle = 28;
	private float rotationSpeed = 2;
	
	private ObstacleIronBall.Status status;
	private float angle;
	private float timer;
	
	private Collider[] triggers;
	
	public override void Awake ()
	{ 
		base.Awake();
		// Including inactive children lets Reset and DisappearObstacle toggle every collider.
		triggers = GetComponentsInChildren<Collider>(true);
	}
	
	public void OnEnable()
	{
		Reset();
		if( Random.Range(0, 2) == 0 )
		{
			rotation = straightAngle;
		}
		else
		{
			rotation = reverseAngle;
		}
	}
	
	public void Update ()
	{
		switch(status)
		{
			
			case Status.OFF:
			   
				break;
				
			case Status.ON:
				
				timer += Time.deltaTime;
				float previousAngle = angle;
				// Swings ±28 degrees as 28·sin(2t), with a period of π seconds, about 3.14.
				angle = maxAngle*Mathf.Sin(rotationSpeed*timer);
				// Triggers when |angle| drops to 7 degrees or less, twice per period near the
				// bottom. Random.Range(0,2) returns 0 or 1, so swooshSounds needs two entries.
				if( Mathf.Abs(previousAngle) > 0.25f*maxAngle && Mathf.Abs(angle) <= 0.25f*maxAngle )
				{
					swooshSounds[Random.Range(0,2)].Play();
				}
				rotation.z = angle;
				ballPivot.localEulerAngles = rotation;

				break;
		}
		
		UpdateShadow();
	}
	
	public override void DisappearObstacle ()
	{
		status = Status.OFF;
		obstacleAnimation.StartFlashing();
		for( int i = 0; i < triggers.Length; i++ )
		{
			triggers[i].enabled = false;
		}
		shadow.SetActive(false);
	}
	
	public void Reset()
	{
		status = Status.ON;
		// Zeroing timer restarts the swing at angle 0. Pause leaves timer alone, so Resume
		// continues mid-swing.
		timer = 0;

		obstacleAnimation.Reset();
		for( int i = 0; i < triggers.Length; i++ )
		{
			triggers[i].enabled = true;
		}
		shadow.SetActive(true);
		
	}
	
	public override void Pause ()
	{
		status = Status.OFF;
	}
	
	public override void Resume ()
	{
		status = Status.ON;
	}
	
	private void UpdateShadow()
	{
		shadow.transform.position = ballTransform.position;
		Vector3 shadowPosition = shadow.transform.localPosition;
		// Flattens the shadow to just above its parent's local floor, directly under the ball.
		shadowPosition.y = 0.01f;
		shadow.transform.localPosition = shadowPosition;
	}
	
	private enum Status
	{
		ON,
		OFF
	}
}
