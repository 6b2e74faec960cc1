// Stand-in for NGUI's NGUITools helpers (adding a prefab copy under a parent, activation, lookups
// up the hierarchy) and BetterList<T>, NGUI's list with a public size.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under parent (keeping the prefab's local position and scale).</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Destroys the object; a GameObject leaves its parent at once.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = Existing<T>(t.gameObject);
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>The component if the object has one (a lookup that never makes a blank one on a placeholder).</summary>
	internal static T Existing<T>(GameObject go)
	{
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : default(T);
	}

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	internal static bool IsColliderEnabled(GameObject go)
	{
		Collider c = Existing<Collider>(go);
		return c == null || c.enabled;
	}

	/// <summary>Where a point given in t's space lies in root's space (positions and scales, no rotation).</summary>
	internal static Vector3 PointIn(Transform root, Transform t, Vector3 p)
	{
		for (; t != null && t != root; t = t.parent)
		{
			Vector3 s = t.localScale, o = t.localPosition;
			p = new Vector3(o.x + s.x * p.x, o.y + s.y * p.y, o.z + s.z * p.z);
		}
		return p;
	}

	/// <summary>The box holding the active widgets under content, in root's space; false when there are none.</summary>
	internal static bool Bounds(Transform root, Transform content, out Vector2 min, out Vector2 max)
	{
		min = new Vector2(float.MaxValue, float.MaxValue);
		max = new Vector2(float.MinValue, float.MinValue);
		bool any = false;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			Vector4 d = w.drawingDimensions;
			Vector3 a = PointIn(root, w.transform, new Vector3(d.x, d.y, 0f));
			Vector3 b = PointIn(root, w.transform, new Vector3(d.z, d.w, 0f));
			min = new Vector2(System.Math.Min(min.x, System.Math.Min(a.x, b.x)), System.Math.Min(min.y, System.Math.Min(a.y, b.y)));
			max = new Vector2(System.Math.Max(max.x, System.Math.Max(a.x, b.x)), System.Math.Max(max.y, System.Math.Max(a.y, b.y)));
			any = true;
		}
		return any;
	}
}

public class BetterList<T>
{
	readonly List<T> items = new List<T>();

	public int size { get { return items.Count; } }
	public T this[int i] { get { return items[i]; } }
	public void Add(T item) { items.Add(item); }
}
