using UnityEngine;

/// <summary>
/// A pickup on the track: a coin, the shield or one of the three gems. The track pieces spawn it
/// from a pool and recycle it when they are reset.
/// </summary>
public class Collectible : CachedBehaviour {

	public enum Type {
		COIN,
		SHIELD,
		AIR_GEM,
		FIRE_GEM,
		WATER_GEM
	}

	public Type type;
	public Transform pivot;

	/// <summary>
	/// Takes the pickup off the track: it is neither seen nor touched again until its piece
	/// recycles it.
	/// </summary>
	public void Collect() {
		gameObject.SetActive(false);
	}
}
