/*
 * Runs an obstacle's vanish effect on its renderers. StartFlashing swaps in a per-instance copy of
 * the flashing material. Update then waits, alternates the renderers between normal and flashing
 * materials, and finally fades the flashing material's opacity. Reset restores the normal
 * material. All progress lives in status, timer and flashCount, and only Update advances it.
 */
using UnityEngine;

public class ObstacleAnimation : MonoBehaviour
{
	public Renderer[] renderers;
	public float waitingDuration = 0.25f;
	
	public Material flashingMaterial;
	public float flashingDuration = 0.05f;
	public int flashTimes = 2;
	public float disappearingDuration = 0.5f;
	
	protected Material normalMaterial;
	
	protected ObstacleAnimation.Status status;
	protected float timer;
	protected int flashCount;
	protected bool initialized;
	
	protected virtual void Awake ()
	{ 
		if( !initialized )
		{
			Initialize();
		}
	}
	
	public virtual void Initialize ()
	{
		if( initialized )
		{
			return;
		}
		
		// Must be set before Reset runs, because Reset calls Initialize again and would otherwise
		// recurse.
		initialized = true;
		
		// Needs at least one renderer; the first one's shared material becomes the normal look for
		// all of them.
		normalMaterial = renderers[0].sharedMaterial;
		// The copy lets the SetFloat calls below change only this obstacle's flashing material,
		// not the shared asset.
		flashingMaterial = new Material(flashingMaterial);
		
		Reset();
	}
	
	protected virtual void Update ()
	{ 
		if( status != ObstacleAnimation.Status.NORMAL )
		{
			timer += Time.deltaTime;
			if( status == ObstacleAnimation.Status.WAITING )
			{
				if( timer >= waitingDuration )
				{
					timer = 0;
					status = ObstacleAnimation.Status.FLASHING;
				}
			}
			else if( status == ObstacleAnimation.Status.FLASHING )
			{
				float flashValue = timer/flashingDuration;
				flashingMaterial.SetFloat("_Flashing", flashValue);
				
				// Each flashingDuration period ends here, and timer keeps its overshoot. With
				// flashTimes 2, flashCount steps 5→4 (normal), 3 (flashing), 2 (normal), 1
				// (flashing), then 0 (disappear).
				if( flashValue >= 1 )
				{
					flashCount--;
					
					if( flashCount == 0 )
					{
						status = ObstacleAnimation.Status.DISAPPEARING;
						timer = 0;
						for( int i = 0; i < renderers.Length; i++ )
						{
							renderers[i].sharedMaterial = flashingMaterial;
						}
					}
					else
					{
						for( int i = 0; i < renderers.Length; i++ )
						{
							renderers[i].sharedMaterial = (flashCount%2==0)? normalMaterial : flashingMaterial;
						}
						timer -= flashingDuration;
					}
				}
			}
			else
			{
				// Falls from 1 to 0 over disappearingDuration and then stays at 0 in this state
				// until Reset.
				float opacity = Mathf.Clamp01( 1 - timer/disappearingDuration );
				flashingMaterial.SetFloat("_Opacity", opacity);
				
			}
		}
	}
	
	protected virtual void LateUpdate ()
	{ 
	}
	
	public virtual void StartFlashing()
	{
		status = ObstacleAnimation.Status.WAITING;
		
		flashingMaterial.SetFloat("_Opacity", 1);
		
		for( int i = 0; i < renderers.Length; i++ )
		{
			renderers[i].sharedMaterial = flashingMaterial;
		}
	}
	
	public virtual void Reset()
	{
		Initialize();
		status = ObstacleAnimation.Status.NORMAL;
		for( int i = 0; i < renderers.Length; i++ )
		{
			renderers[i].sharedMaterial = normalMaterial;
		}
		timer = 0;
		// An odd count makes the alternation end on the disappearing branch; flashTimes 2 gives 5.
		flashCount = 2*flashTimes+1;
	}
	
	protected enum Status
	{
		NORMAL,
		WAITING,
		FLASHING,
		DISAPPEARING
	}
}
