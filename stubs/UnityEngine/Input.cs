// Stand-in for UnityEngine's Input, Touch, TouchPhase and KeyCode: the host queues touch frames and key presses, one frame per Engine.Step
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum KeyCode { Escape = 27, T = 116 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly Queue<Touch> s_Frames = new Queue<Touch>();
		static readonly List<KeyCode> s_Pending = new List<KeyCode>(), s_Down = new List<KeyCode>();
		static Touch? s_Touch;
		static float s_DeltaX;

		// host side: one frame with one touch (consumed one per Step); a key down on the next Step only
		public static void AddTouchFrame(TouchPhase phase, Vector2 position) => s_Frames.Enqueue(new Touch { phase = phase, position = position });
		public static void PressKey(KeyCode key) => s_Pending.Add(key);

		internal static void NextFrame()
		{
			var last = s_Touch;
			s_Touch = s_Frames.Count > 0 ? s_Frames.Dequeue() : (Touch?)null;
			s_DeltaX = last.HasValue && s_Touch.HasValue ? s_Touch.Value.position.x - last.Value.position.x : 0;
			s_Down.Clear();
			s_Down.AddRange(s_Pending);
			s_Pending.Clear();
		}

		internal static void Reset()
		{
			s_Frames.Clear();
			s_Pending.Clear();
			s_Down.Clear();
			s_Touch = null;
		}

		public static int touchCount => s_Touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => s_Touch.Value;
		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
		public static bool GetKey(KeyCode key) => s_Down.Contains(key);
		// a touch counts as the emulated mouse button, as on a phone
		public static bool anyKey => s_Down.Count > 0 || s_Touch.HasValue;
		public static bool anyKeyDown => s_Down.Count > 0 || s_Touch?.phase == TouchPhase.Began;
		// the game asks for "Mouse X" only
		public static float GetAxis(string axisName) => s_DeltaX * 0.1f;
	}
}
