/*
 * Base for obstacles: public placement flags plus empty virtual Pause, Resume and
 * DisappearObstacle that subclasses override.
 */
using UnityEngine;

public class Obstacle : CachedBehaviour
{
	public bool centerLane;
	public bool sliding;
	public bool previousPiece;
	public bool twoForwardPiece;
	public bool treeForwardPiece;
	public bool emptyCollectibleLane;
	
	public virtual void Pause()
	{
	}
	
	public virtual void Resume()
	{
	}
	
	public virtual void DisappearObstacle()
	{
	}
}
