// Stand-in for the image effects VignettingSimple, FastBloom and Blur: components that keep their values and draw nothing.
using UnityEngine;

public class VignettingSimple : MonoBehaviour
{
	public float vignetting;
}

public class FastBloom : MonoBehaviour { }

public class Blur : MonoBehaviour
{
	float blurSize;

	public float GetBlurSize() { return blurSize; }

	public void SetBlurSize(float size) { blurSize = size; }
}
