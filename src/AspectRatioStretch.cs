using UnityEngine;

[ExecuteInEditMode]
public class AspectRatioStretch : MonoBehaviour {
	protected Transform transform;
	/// <summary>
	/// Update only once.
	/// </summary>
	public bool runOnlyOnce = true;
	/// <summary>
	/// The scale4_3.
	/// </summary>
	public Vector3 scale4_3 = Vector3.one;
	/// <summary>
	/// The scale16_9.
	/// </summary>
	public Vector3 scale16_9 = Vector3.one;
	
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
		// Uses the same mapping as AspectRatioAnchor: 0.75 gives scale4_3, 0.5625 gives scale16_9,
		// and values are clamped between them.
		float currentRatio = Screen.width*1.0f/Screen.height;
		float lerpLenghtValue = (currentRatio-0.75f)/(0.5625f-0.75f);
		transform.localScale = Vector3.Lerp(scale4_3, scale16_9, lerpLenghtValue);
		
		// If we should only run the script once..
		if(runOnlyOnce && Application.isPlaying){
			this.enabled = false;
		}
	}
}
