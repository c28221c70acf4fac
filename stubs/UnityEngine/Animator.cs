// Stand-in for UnityEngine's Animator and AnimatorStateInfo, with AnimatorController/AnimatorState: a small state machine (not Unity API) that a scene gives the animator.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	// Built by a scene: the first state added is the start state.
	public class AnimatorController
	{
		public readonly List<AnimatorState> states = new List<AnimatorState>();
		// Its transitions are checked from every state.
		public readonly AnimatorState anyState = new AnimatorState { name = "Any State" };

		// length: seconds in the state before it goes on to next (0 = stays).
		public AnimatorState AddState(string name, float length = 0f, string next = null)
		{
			AnimatorState s = new AnimatorState { name = name, length = length, next = next };
			states.Add(s);
			return s;
		}
	}

	public class AnimatorState
	{
		public string name, next;
		public float length;
		public readonly List<(string to, Func<Animator, bool> when)> transitions = new List<(string, Func<Animator, bool>)>();
		public readonly List<(float time, string message)> events = new List<(float, string)>();

		public AnimatorState To(string state, Func<Animator, bool> when) { transitions.Add((state, when)); return this; }

		// To a state when a bool parameter has the value.
		public AnimatorState To(string state, string parameter, bool value = true) { return To(state, a => a.GetBool(parameter) == value); }

		// Sends the message to the animator's GameObject once this many seconds into the state.
		public AnimatorState Event(float time, string message) { events.Add((time, message)); return this; }
	}

	public class Animator : Behaviour
	{
		public AnimatorController runtimeAnimatorController;

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		AnimatorState state;
		float time;

		public static int StringToHash(string name)
		{
			int h = 0;
			foreach (char c in name) h = unchecked(31 * h + c);
			return h;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

		public bool IsInTransition(int layerIndex) { return false; }

		void Play(string stateName)
		{
			state = runtimeAnimatorController.states.Find(s => s.name == stateName);
			time = 0f;
		}

		AnimatorState Current()
		{
			if (state == null && runtimeAnimatorController != null && runtimeAnimatorController.states.Count > 0) Play(runtimeAnimatorController.states[0].name);
			return state;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorState s = Current();
			return s == null ? new AnimatorStateInfo() : new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + s.name) };
		}

		// As in Unity, an animator whose object is deactivated starts again from its first state.
		void OnDisable() { if (!gameObject.activeInHierarchy) state = null; }

		// Each frame: the state's events that fall due, then the first transition whose condition holds, else the timed next state.
		void Update()
		{
			AnimatorState s = Current();
			if (s == null) return;
			float from = time;
			time += Time.deltaTime;
			foreach ((float t, string message) in s.events.ToArray())
			{
				if (t > from && t <= time) gameObject.SendMessage(message);
				if (state != s) return;
			}
			foreach (List<(string to, Func<Animator, bool> when)> list in new[] { s.transitions, runtimeAnimatorController.anyState.transitions })
				foreach ((string to, Func<Animator, bool> when) in list)
					if (to != s.name && when(this)) { Play(to); return; }
			if (s.length > 0f && time >= s.length && s.next != null) Play(s.next);
		}
	}
}
