/*
 * Each frame eases this object toward targetObject along only the enabled axes, closing a share of
 * the gap equal to Time.deltaTime*speed; other axes keep their value.
 */
using UnityEngine;

public class ObjectTracker : CachedBehaviour 
{
	public Transform targetObject;
	public bool xPosition, yPosition, zPosition;
	
	private Vector3 targetPosition, position;
	private float speed = 10f;

	public void Update ()
	{
		targetPosition = targetObject.position;
		position = transform.position;
		if( xPosition )
		{
			// At 60 fps t is about 0.167, so a sixth of the gap closes per frame; Lerp clamps t at
			// 1, so any frame longer than 0.1 s snaps to the target.
			position.x = Mathf.Lerp(position.x, targetPosition.x, Time.deltaTime*speed);
		}
		
		if( yPosition )
		{
			position.y = Mathf.Lerp(position.y, targetPosition.y, Time.deltaTime*speed);
		}
		
		if( zPosition )
		{
			position.z = Mathf.Lerp(position.z, targetPosition.z, Time.deltaTime*speed);
		}
		
		transform.position = position;
	}
}
