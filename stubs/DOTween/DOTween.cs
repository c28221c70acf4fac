// Stand-in for DOTween (DG.Tweening): tweens that move getter/setter values over game time, run from Engine.OnFrame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InOutSine, OutQuad }

	public enum LogBehaviour { ErrorsOnly }

	public abstract class Tween
	{
		internal float delay;
		internal Ease ease = Ease.OutQuad; // DOTween's default
		internal Action onComplete;
		internal bool killed;

		// Advances dt seconds; the time left over once finished, or -1 while running.
		internal float Step(float dt)
		{
			if (delay > 0f) { delay -= dt; if (delay > 0f) return -1f; dt = -delay; delay = 0f; }
			return Run(dt);
		}

		internal abstract float Run(float dt);
	}

	public class Tweener : Tween
	{
		internal float duration, time;
		internal Action begin; // reads the start value, once the delay is over
		internal Action<float> apply;
		bool begun;

		internal override float Run(float dt)
		{
			if (!begun) { begun = true; begin(); }
			time += dt;
			float t = time >= duration ? 1f : time / duration;
			apply(ease == Ease.Linear ? t : ease == Ease.InOutSine ? 0.5f - 0.5f * (float)Math.Cos(Math.PI * t) : t * (2f - t));
			return time >= duration ? time - duration : -1f;
		}
	}

	// What To gives for a Quaternion: rotates to the end euler angles.
	public class QuaternionTweener : Tweener
	{
		// Always the shortest route (callers ask for it).
		public QuaternionTweener SetOptions(bool useShortest360Route) { return this; }
	}

	// Plays its appended tweens one after another.
	public sealed class Sequence : Tween
	{
		internal List<Tween> items = new List<Tween>();
		int index;

		internal override float Run(float dt)
		{
			for (; index < items.Count; index++)
			{
				dt = items[index].Step(dt);
				if (dt < 0f) return -1f;
				if (items[index].onComplete != null) items[index].onComplete();
			}
			return dt;
		}
	}

	// Tweens play from creation; the first use of DOTween (Init included) hooks the update to the engine's frame.
	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		static DOTween()
		{
			Engine.OnFrame += Update;
			Engine.OnReset += tweens.Clear;
		}

		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

		static void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed || t.Step(Time.deltaTime) < 0f) continue;
				tweens.Remove(t);
				if (t.onComplete != null) t.onComplete();
			}
		}

		static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			float from = 0f;
			return Add(new Tweener { duration = duration, begin = () => from = getter(), apply = e => setter(Mathf.Lerp(from, endValue, e)) });
		}

		public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
		{
			return To(() => startValue, setter, endValue, duration);
		}

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return Add(new Tweener { duration = duration, begin = () => from = getter(), apply = e => setter(Vector3.Lerp(from, endValue, e)) });
		}

		public static QuaternionTweener To(Func<Quaternion> getter, Action<Quaternion> setter, Vector3 endValue, float duration)
		{
			Quaternion from = Quaternion.identity, to = Quaternion.Euler(endValue);
			return Add(new QuaternionTweener { duration = duration, begin = () => from = getter(), apply = e => setter(Quaternion.Slerp(from, to, e)) });
		}

		public static Sequence Sequence() { return Add(new Sequence()); }
	}

	public static class TweenExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		// Stops the tween where it is, without OnComplete.
		public static void Kill(this Tween t) { t.killed = true; DOTween.tweens.Remove(t); }

		// Tweens play on their own already.
		public static T Play<T>(this T t) where T : Tween { return t; }

		// The tween leaves the running list and plays inside the sequence.
		public static Sequence Append(this Sequence s, Tween t) { DOTween.tweens.Remove(t); s.items.Add(t); return s; }

		public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }

		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
	}
}
