// Stand-in for UnityEngine.Object: name, null-once-destroyed, Destroy, FindObject(s)OfType, Instantiate (deep copy of a GameObject tree)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name => this is Component c ? c.gameObject.m_Name : m_Name;

		static bool Dead(Object o) => (object)o == null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && m_Destroyed;

		/// <summary>
		/// Only a live GameObject is destroyed here; a component or other Object passed in is
		/// ignored, while Unity destroys those too.
		/// </summary>
		public static void Destroy(Object obj) { if (obj is GameObject g && g) g.Kill(); }

		public static T FindObjectOfType<T>() where T : Object { var a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }

		/// <summary>
		/// Collects components only, so asking for GameObject finds nothing here, unlike Unity.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var r = new List<T>();
			foreach (var g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (var c in g.m_Comps) if (c is T x) r.Add(x);
			return r.ToArray();
		}

		// ---- copying ----
		static readonly Type[] s_EngineTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> s_HasRefs = new Dictionary<Type, bool>();

		/// <summary>
		/// Copies every instance field, private non-serialized ones included, where Unity's clone
		/// gets only serialized fields.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Component
		{
			var go = original.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			var root = CopyTree(go, null, map, pairs);
			root.m_Name = go.m_Name + "(Clone)";
			foreach (var (src, dst) in pairs)
				foreach (var f in Fields(src.GetType())) f.SetValue(dst, Fix(f.GetValue(src), map));
			Engine.Refresh(root);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(s.m_Name) { tag = s.tag, layer = s.layer, m_Active = s.m_Active };
			Transform st = s.transform, t = g.transform;
			map[s] = g; map[st] = t;
			t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (var c in s.m_Comps)
			{
				if (c is Transform) continue;
				var n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				n.m_GameObject = g;
				g.m_Comps.Add(n);
				if (n is Behaviour b) { b.m_Enabled = ((Behaviour)c).m_Enabled; Engine.behaviours.Add(b); }
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (var ch in st.m_Children) CopyTree(ch.gameObject, t, map, pairs);
			return g;
		}

		// instance fields up the class hierarchy, engine bookkeeping left out
		static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out var fs)) return fs;
			var l = new List<FieldInfo>();
			for (var t = type; t != null && Array.IndexOf(s_EngineTypes, t) < 0; t = t.BaseType)
				l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return s_Fields[type] = l.ToArray();
		}

		static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Delegate).IsAssignableFrom(t);

		static bool HasRefs(Type t)
		{
			if (s_HasRefs.TryGetValue(t, out var r)) return r;
			s_HasRefs[t] = false;
			foreach (var f in Fields(t)) if (!Plain(f.FieldType) && (!f.FieldType.IsValueType || HasRefs(f.FieldType))) r = true;
			return s_HasRefs[t] = r;
		}

		// the copied value: references into the copied tree point at the copies; arrays, lists,
		// dictionaries and the game's serializable classes/structs are copied too
		static object Fix(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
			var t = v.GetType();
			if (Plain(t)) return v;
			if (!t.IsValueType && map.TryGetValue(v, out var done)) return done;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				map[v] = b;
				if (a.Rank == 1 && !Plain(t.GetElementType())) for (int i = 0; i < a.Length; i++) b.SetValue(Fix(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (var e in (IList)v) l.Add(Fix(e, map));
				return l;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				var d = (IDictionary)Activator.CreateInstance(t);
				map[v] = d;
				foreach (DictionaryEntry e in (IDictionary)v) d[Fix(e.Key, map)] = Fix(e.Value, map);
				return d;
			}
			if (t.FullName.StartsWith("System.") || (t.IsValueType ? !HasRefs(t) : !t.IsDefined(typeof(SerializableAttribute), false))) return v;
			var n = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[v] = n;
			foreach (var f in Fields(t)) f.SetValue(n, Fix(f.GetValue(v), map));
			return n;
		}
	}
}
