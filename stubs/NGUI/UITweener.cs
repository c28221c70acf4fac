// Stand-in for NGUI's UITweener, TweenPosition and TweenScale: from→to over duration seconds of real time (NGUI's ignoreTimeScale), then onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor, direction = 1f, startTime;
	bool started;

	public void PlayForward() { Play(1f); }

	public void PlayReverse() { Play(-1f); }

	void Play(float dir)
	{
		direction = dir;
		if (!enabled) { enabled = true; started = false; }
	}

	public void ResetToBeginning()
	{
		started = false;
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}

	public void SetOnFinished(EventDelegate.Callback call) { EventDelegate.Set(onFinished, call); }

	// Runs while enabled; disables itself at the end before running onFinished (which may play it again).
	void Update()
	{
		float now = Time.realtimeSinceStartup;
		if (!started) { started = true; startTime = now + delay; }
		if (now < startTime) return;
		factor = Mathf.Clamp01(factor + direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f));
		Sample(factor);
		if (factor != (direction > 0f ? 1f : 0f)) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public Transform cachedTransform { get { return transform; } }

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
