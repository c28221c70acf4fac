using System;
using System.Reflection;
using UnityEngine;

/// <summary>Small helpers for the scene builders: objects, components, and filling a script's
/// plain references with child objects named after the fields.</summary>
public static class Build {
	/// <summary>A new object under parent (null = scene root).</summary>
	public static GameObject Object(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (!active) go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>Adds a T (Transform: the object's own); buttons, toggles and press areas get a
	/// collider, as NGUI's camera only presses what has one.</summary>
	public static T Add<T>(GameObject go) where T : Component {
		return (T)Add(go, typeof(T));
	}

	public static Component Add(GameObject go, Type type) {
		if (type == typeof(Transform)) return go.transform;
		if ((type == typeof(UIButton) || type == typeof(UIToggle) || type == typeof(UIEventTrigger)) && go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
		return go.AddComponent(type);
	}

	/// <summary>A child object named name holding a T.</summary>
	public static T Child<T>(string name, Transform parent, bool active = true) where T : Component {
		return Add<T>(Object(name, parent, active));
	}

	/// <summary>Sets every null public field of c (not [HideInInspector]) that references a GameObject
	/// or a component to a child object named after the field (with that component); null arrays of them
	/// become empty. Returns c.</summary>
	public static T Fill<T>(T c) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (!f.IsDefined(typeof(HideInInspector), true)) FillField(c, f, c.transform);
		return c;
	}

	/// <summary>Fills the named fields of c (as Fill does) with objects made under parent.</summary>
	public static T FillIn<T>(T c, Transform parent, params string[] fields) where T : Component {
		foreach (string name in fields) FillField(c, c.GetType().GetField(name), parent);
		return c;
	}

	static void FillField(Component c, FieldInfo f, Transform parent) {
		Type t = f.FieldType;
		if (t.IsValueType || f.GetValue(c) != null) return;
		if (t == typeof(GameObject)) f.SetValue(c, Object(f.Name, parent));
		else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(c, Add(Object(f.Name, parent), t));
		else if (t.IsArray && (t == typeof(GameObject[]) || typeof(Component).IsAssignableFrom(t.GetElementType()))) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
	}

	/// <summary>n objects named name0..name(n-1) under parent.</summary>
	public static GameObject[] Objects(string name, Transform parent, int n, bool active = true) {
		GameObject[] a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Object(name + i, parent, active);
		return a;
	}

	/// <summary>n objects named name0..name(n-1) under parent, each with a T.</summary>
	public static T[] Children<T>(string name, Transform parent, int n) where T : Component {
		return Array.ConvertAll(Objects(name, parent, n), go => Add<T>(go));
	}
}
