/*
 * Hides the inherited transform and renderer behind fields filled once by Cache, which runs in
 * Awake or on the first property read, whichever comes first.
 */
using UnityEngine;

public class CachedBehaviour : MonoBehaviour {
	
	bool cached = false;
	
	Transform mTransform = null;
	public new Transform transform
	{
		get
		{
			// Covers reads made before Awake has run.
			if (!cached)
				Cache ();
			return mTransform;
		}
		private set
		{
			mTransform = value;
		}
	}
	
	Renderer mRenderer = null;
	public new Renderer renderer
	{
		get
		{
			if (!cached)
				Cache ();
			return mRenderer;
		}
		private set
		{
			mRenderer = value;
		}
	}
	
	public virtual void Awake()
	{
		Cache ();	
	}
	
	/// <summary>
	/// Do some caching for better optimization
	/// </summary>
	protected virtual void Cache()
	{
		transform = base.transform;
		
		// Get the objects renderer
		renderer = GetComponent<Renderer>();
		
		cached = true;
	}
}
