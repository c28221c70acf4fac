// Stand-in for the Unity player loop (host entry, not Unity API): scenes, frame step, life cycle, messages, coroutines, reset
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<(string, AsyncOperation)> pending = new List<(string, AsyncOperation)>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(int, Action)> s_Deferred = new List<(int, Action)>();
		static bool s_Building;
		static double s_Fixed;

		public static bool quitRequested;
		public static event Action OnReset, OnFrame, OnLateFrame;

		public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;
		public static void LoadScene(string name)
		{
			// Objects already present stay, as in an additive load, whereas Unity's single-mode
			// load would destroy them.
			s_Building = true;
			s_Scenes[name]();
			s_Building = false;
			foreach (var b in behaviours.ToArray()) Sync(b);
		}

		public static void Defer(Action action) => s_Deferred.Add((Time.frameCount, action));

		public static void SendToAll(string message, object arg = null)
		{
			foreach (var b in behaviours.ToArray())
				if (!b.m_Destroyed && b.m_Awoken && b.gameObject.activeInHierarchy) Call(b, message, arg);
		}

		public static void Step(float seconds)
		{
			objects.RemoveAll(g => g.m_Destroyed);
			behaviours.RemoveAll(b => b.m_Destroyed);
			Time.Advance(seconds);
			Input.NextFrame();
			var loads = pending.ToArray();
			pending.Clear();
			foreach (var (name, op) in loads) { LoadScene(name); op.isDone = true; }

			var bs = behaviours.ToArray();
			foreach (var b in bs)
				if (b.m_Live && !b.m_Started)
				{
					b.m_Started = true;
					Call(b, "Start");
				}
			// There is no Time.maximumDeltaTime cap as in Unity: a 1-second step with a
			// 0.02-second fixedDeltaTime runs FixedUpdate 50 times.
			for (s_Fixed += Time.deltaTime; s_Fixed >= Time.fixedDeltaTime; s_Fixed -= Time.fixedDeltaTime)
				foreach (var b in bs) if (b.m_Live && b.m_Started) Call(b, "FixedUpdate");
			foreach (var b in bs) if (b.m_Live && b.m_Started) Call(b, "Update");

			foreach (var c in s_Coroutines.ToArray())
				if (!c.m_Done && c.m_Frame < Time.frameCount && Time.s_Time >= c.m_Until) Run(c);
			s_Coroutines.RemoveAll(c => c.m_Done);

			var due = s_Deferred.FindAll(d => d.Item1 < Time.frameCount);
			s_Deferred.RemoveAll(d => d.Item1 < Time.frameCount);
			foreach (var (_, a) in due)
				try { a(); } catch (Exception ex) { Console.Error.WriteLine(ex); }
			OnFrame?.Invoke();

			foreach (var b in bs) if (b.m_Live && b.m_Started) Call(b, "LateUpdate");
			OnLateFrame?.Invoke();
		}

		public static void Reset()
		{
			foreach (var g in objects)
			{
				foreach (var c in g.m_Comps) c.m_Destroyed = true;
				g.m_Destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			pending.Clear();
			s_Coroutines.Clear();
			s_Deferred.Clear();
			s_Building = false;
			s_Fixed = 0;
			Time.Reset();
			Input.Reset();
			Random.InitState(0);
			quitRequested = false;
			Application.Reset();
			OnReset?.Invoke();
		}

		// ---- life cycle ----
		// Awake when first active (not while a scene is being built), then OnEnable/OnDisable as the
		// behaviour becomes live (awake, enabled, active in hierarchy) or stops being so
		internal static void Sync(Behaviour b)
		{
			if (b.m_Destroyed) return;
			if (!b.m_Awoken && !s_Building && b.gameObject.activeInHierarchy)
			{
				b.m_Awoken = true;
				Call(b, "Awake");
				if (b.m_Destroyed) return;
			}
			bool active = b.gameObject.activeInHierarchy, live = active && b.m_Awoken && b.m_Enabled;
			if (live != b.m_Live) { b.m_Live = live; Call(b, live ? "OnEnable" : "OnDisable"); }
			if (!active && b is MonoBehaviour m) StopCoroutines(m, null);
		}

		internal static void Refresh(GameObject g)
		{
			foreach (var c in g.m_Comps.ToArray()) if (c is Behaviour b) Sync(b);
			foreach (var t in g.transform.m_Children.ToArray()) Refresh(t.m_GameObject);
		}

		// ---- messages: methods by name, private and inherited, cached per type ----
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out var ms)) return ms;
			var l = new List<MethodInfo>();
			for (var t = type; t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) l.Add(m);
			return s_Methods[(type, name)] = l.ToArray();
		}

		// the method taking the value if there is one, else the parameterless one
		internal static void Call(object target, string name, object arg = null)
		{
			var ms = Methods(target.GetType(), name);
			var m = Array.Find(ms, x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) ?? Array.Find(ms, x => x.GetParameters().Length == 0);
			try { m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null); }
			catch (Exception e) { Console.Error.WriteLine(e); }
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Root = routine };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Run(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var c in s_Coroutines)
				if (c.m_Owner == (object)owner && (routine == null || c.m_Root == routine)) c.m_Done = true;
		}

		static void Run(Coroutine c)
		{
			c.m_Frame = Time.frameCount;
			while (!c.m_Done)
			{
				var e = c.m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Console.Error.WriteLine(ex); c.m_Done = true; return; }
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) c.m_Done = true;
					continue;
				}
				var y = e.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				// Any other yielded value, a Coroutine or AsyncOperation included, only waits one
				// frame, where Unity waits for it to finish.
				c.m_Until = y is WaitForSeconds w ? Time.s_Time + w.m_Seconds : 0;
				return;
			}
		}
	}
}
