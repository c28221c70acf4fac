/*
 * Turns touches into one-frame swipe and tap flags. UpdateInput clears every flag, then checks
 * each touch against where its gesture began. A gesture yields at most one swipe, and a tap only
 * when it ends before moving far enough to swipe.
 */
using UnityEngine;

public class PlayerInput
{
	public bool right;
	public bool left;
	public bool up;
	public bool down;
	public bool fire;
	
	protected Vector2 startPosition;
	protected bool newGesture;
	protected bool ignoreLastInput;
	
	public void UpdateInput(float delta)
	{
		right = false;
		left = false;
		up = false;
		down = false;
		fire = false;
		for( int i = 0; i < Input.touchCount; i++ )
		{
			Touch touch = Input.GetTouch(i);
			ProcessTouch(i, touch.position, touch.phase);
		}
	}
	
	public void Reset()
	{
		right = false;
		left = false;
		up = false;
		down = false;
		fire = false;
		// Discards the next Moved, Stationary or Ended event once.
		ignoreLastInput = true;
	}
	
	private void ProcessTouch (int touchId, Vector3 touchPosition, TouchPhase touchPhase)
	{
		switch (touchPhase) 
		{
			case TouchPhase.Began:
				startPosition = touchPosition;
				newGesture = true;
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
			case TouchPhase.Ended:
				if( ignoreLastInput )
				{
					ignoreLastInput = false;
					break;
				}
				
				Vector2 delta = startPosition - (Vector2)touchPosition;
				// Scales by the longer screen side. sqrMagnitude above 0.001 means a move over
				// about 3.2% of that side, roughly 61 px on a 1920 px screen.
				delta /= Mathf.Max(Screen.width, Screen.height);
				if( newGesture )
				{
					if( delta.sqrMagnitude > 0.001f )
					{
						newGesture = false;
						delta.Normalize();
						
						// delta is start minus current, so positive x means the finger moved left,
						// and positive y (screen y grows upward) means it moved down.
						if( Mathf.Abs(delta.x) > Mathf.Abs(delta.y) )
						{
							float signDelta = Mathf.Sign(delta.x);
							if( signDelta > 0 )
							{
								left = true;
							}
							else if( signDelta < 0 )
							{
								right = true;
							}
						}
						else
						{
							float signDelta = Mathf.Sign(delta.y);
							if( signDelta > 0 )
							{
								down = true;
							}
							else if( signDelta < 0 )
							{
								up = true;
							}
						}
						
						startPosition = touchPosition;
					}
					else if( touchPhase == TouchPhase.Ended )
					{
						fire = true;
					}
				}
				break;
		}
    }
}
