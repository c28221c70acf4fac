using UnityEngine;

[ExecuteInEditMode]
public class AspectRatioAnchor : MonoBehaviour {
	protected Transform transform;
	/// <summary>
	/// Update only once.
	/// </summary>
	public bool runOnlyOnce = true;
	/// <summary>
	/// The position4_3.
	/// </summary>
	public Vector3 position4_3 = Vector3.one;
	/// <summary>
	/// The position16_9.
	/// </summary>
	public Vector3 position16_9 = Vector3.one;
	
	/// <summary>
	/// Initialize Transform instance.
	/// </summary>
	private void Awake(){
		transform = base.transform;
	}
	
	/// <summary>
	/// Animate the Transform at every frame.
	/// </summary>
	private void Update () {
		// Maps the aspect ratio between 0.75 (t=0, position4_3) and 0.5625 (t=1, position16_9).
		// Example: a ratio of 0.66 gives t of about 0.48. Lerp clamps t.
		float currentRatio = Screen.width*1.0f/Screen.height;
		float lerpLenghtValue = (currentRatio-0.75f)/(0.5625f-0.75f);
		transform.localPosition = Vector3.Lerp(position4_3, position16_9, lerpLenghtValue);
		
		// If we should only run the script once..
		if(runOnlyOnce && Application.isPlaying){
			this.enabled = false;
		}
	}
}
