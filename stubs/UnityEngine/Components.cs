// Stand-in for UnityEngine's GameObject, Component, Behaviour, MonoBehaviour and coroutine yield types
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Comps = new List<Component>();
		internal bool m_Active = true;
		readonly Transform m_Transform;

		public GameObject(string name)
		{
			m_Name = name;
			m_Transform = new Transform { m_GameObject = this };
			m_Comps.Add(m_Transform);
			Engine.objects.Add(this);
		}

		public Transform transform => m_Transform;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Comps.Add(c);
			if (c is Behaviour b) { Engine.behaviours.Add(b); Engine.Sync(b); }
			return c;
		}

		public T GetComponent<T>() { foreach (var c in m_Comps) if (c is T t) return t; return default; }

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component has is dropped silently, where Unity's default
			// SendMessageOptions.RequireReceiver logs an error.
			foreach (var c in m_Comps.ToArray()) if (c is Behaviour && !c.m_Destroyed) Engine.Call(c, methodName, value);
		}

		internal void Kill()
		{
			m_Transform.m_Parent?.m_Children.Remove(m_Transform);
			KillTree();
		}

		void KillTree()
		{
			foreach (var c in m_Comps)
			{
				// Destroyed behaviours get OnDisable but never OnDestroy, which Unity sends.
				if (c is Behaviour b && b.m_Live) { b.m_Live = false; Engine.Call(b, "OnDisable"); }
				c.m_Destroyed = true;
				if (c is MonoBehaviour m) Engine.StopCoroutines(m, null);
			}
			foreach (var ch in m_Transform.m_Children.ToArray()) ch.m_GameObject.KillTree();
			m_Destroyed = true;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public string tag => m_GameObject.tag;
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);

		public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default; }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			Collect(m_GameObject, r, includeInactive);
			return r.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> r, bool includeInactive)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (var c in g.m_Comps) if (c is T t) r.Add(t);
			foreach (var ch in g.transform.m_Children) Collect(ch.m_GameObject, r, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.m_Parent)
				if (t.m_GameObject.activeInHierarchy && t.m_GameObject.GetComponent<T>() is T c) return c;
			return default;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true, m_Awoken, m_Live, m_Started;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; Engine.Sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, routine);
	}

	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal double m_Until;
		internal int m_Frame;
		internal bool m_Done;
	}
}
