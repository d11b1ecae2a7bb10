using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses spawned copies of prefabs: Recycle hides a copy and keeps it for the next Spawn of the
/// same prefab. Prefabs named by a string are loaded from Resources once.
/// </summary>
public static class ObjectPool
{
	static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
	static readonly Dictionary<GameObject, Stack<GameObject>> pooled = new Dictionary<GameObject, Stack<GameObject>>();
	static readonly Dictionary<GameObject, GameObject> spawnedFrom = new Dictionary<GameObject, GameObject>();

	static GameObject Load(string resourcePath)
	{
		GameObject prefab;
		if (!loaded.TryGetValue(resourcePath, out prefab) || prefab == null)
		{
			prefab = (GameObject)Resources.Load(resourcePath, typeof(GameObject));
			loaded[resourcePath] = prefab;
		}
		return prefab;
	}

	public static GameObject Spawn(string resourcePath)
	{
		return Spawn(Load(resourcePath));
	}

	public static GameObject Spawn(string resourcePath, Transform parent)
	{
		return Spawn(Load(resourcePath), parent, Vector3.zero);
	}

	public static GameObject Spawn(string resourcePath, Vector3 position)
	{
		return Spawn(Load(resourcePath), null, position);
	}

	public static GameObject Spawn(string resourcePath, Transform parent, Vector3 position)
	{
		return Spawn(Load(resourcePath), parent, position);
	}

	public static T Spawn<T>(T prefab, Transform parent, Vector3 position) where T : Component
	{
		return Spawn(prefab.gameObject, parent, position).GetComponent<T>();
	}

	/// <summary>
	/// A copy of the prefab where the prefab stands; copies that a caller destroyed are skipped.
	/// </summary>
	public static GameObject Spawn(GameObject prefab)
	{
		Stack<GameObject> stack;
		GameObject obj = null;
		if (pooled.TryGetValue(prefab, out stack))
		{
			while (obj == null && stack.Count > 0)
				obj = stack.Pop();
		}
		if (obj == null)
		{
			obj = Object.Instantiate(prefab);
			spawnedFrom[obj] = prefab;
		}
		obj.transform.SetParent(null);
		obj.transform.localPosition = prefab.transform.localPosition;
		obj.SetActive(true);
		return obj;
	}

	public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position)
	{
		GameObject obj = Spawn(prefab);
		obj.transform.SetParent(parent);
		obj.transform.localPosition = position;
		return obj;
	}

	/// <summary>
	/// Hides a spawned copy for reuse; an object that did not come from the pool is destroyed.
	/// </summary>
	public static void Recycle(this GameObject obj)
	{
		GameObject prefab;
		if (!spawnedFrom.TryGetValue(obj, out prefab))
		{
			Object.Destroy(obj);
			return;
		}
		obj.SetActive(false);
		Stack<GameObject> stack;
		if (!pooled.TryGetValue(prefab, out stack))
		{
			stack = new Stack<GameObject>();
			pooled.Add(prefab, stack);
		}
		if (!stack.Contains(obj))
			stack.Push(obj);
	}

	public static void Recycle(this GameObject obj, Transform parent)
	{
		Recycle(obj);
		obj.transform.SetParent(parent);
	}
}
