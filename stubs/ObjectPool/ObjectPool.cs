// Stand-in for the ObjectPool plug-in (ObjectPoolExtensions): keeps recycled copies of prefabs and hands them out again.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
	static readonly Dictionary<Component, List<Component>> free = new Dictionary<Component, List<Component>>();
	static readonly Dictionary<Component, Component> prefabOf = new Dictionary<Component, Component>();

	static ObjectPoolExtensions()
	{
		Engine.OnReset += () => { free.Clear(); prefabOf.Clear(); };
	}

	public static void CreatePool<T>(this T prefab, int initialPoolSize = 0) where T : Component
	{
		if (free.ContainsKey(prefab)) return;
		List<Component> list = free[prefab] = new List<Component>();
		for (int i = 0; i < initialPoolSize; i++)
		{
			T copy = Object.Instantiate(prefab);
			copy.gameObject.SetActive(false);
			prefabOf[copy] = prefab;
			list.Add(copy);
		}
	}

	// A free copy (a new one when none is), placed at the parent's origin and made active.
	public static T Spawn<T>(this T prefab, Transform parent) where T : Component
	{
		prefab.CreatePool();
		List<Component> list = free[prefab];
		T obj;
		if (list.Count > 0) { obj = (T)list[list.Count - 1]; list.RemoveAt(list.Count - 1); }
		else { obj = Object.Instantiate(prefab); prefabOf[obj] = prefab; }
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.gameObject.SetActive(true);
		return obj;
	}

	// Back to its pool, inactive; an object no pool made is destroyed.
	public static void Recycle<T>(this T obj) where T : Component
	{
		Component prefab;
		if (!prefabOf.TryGetValue(obj, out prefab)) { Object.Destroy(obj.gameObject); return; }
		obj.gameObject.SetActive(false);
		obj.transform.parent = null;
		free[prefab].Add(obj);
	}
}
