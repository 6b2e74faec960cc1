// Stands in for UnityEngine.GameObject: components, activation, component searches,
// and the placeholder rule that a component asked for on a placeholder object is made blank.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, inScene, placeholder, keep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			comps.Add(new Transform { go = this });
			this.inScene = inScene;
			if (inScene) Loop.Register(this);
		}

		internal GameObject Alive()
		{
			if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			return this;
		}

		public Transform transform => Alive().tr;
		internal Transform tr => (Transform)comps[0];
		public GameObject gameObject => Alive();
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (tr.parentT?.go.activeInHierarchy ?? true);
		[Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (Alive().selfActive == value) return;
			selfActive = value;
			Loop.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Add(type, false);
		// A component made blank on a placeholder also gets blank children for its missing references.
		Component Add(Type type, bool blank)
		{
			if (type == typeof(Transform)) return Alive().transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = Alive();
			comps.Add(c);
			if (blank) PrefabList.FillRefs(c);
			if (inScene && c is MonoBehaviour m)
			{
				Loop.scripts.Add(m);
				Loop.Refresh(m);
			}
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in Alive().comps) if (type.IsInstanceOfType(c)) return c;
			// On a placeholder object, a missing component of a concrete component type is added
			// blank and returned, where Unity's GetComponent gives null; an interface or abstract
			// type still gives null here.
			if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return Add(type, true);
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in Alive().comps) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { foreach (var c in Below(typeof(T), false)) return (T)(object)c; return default; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (var c in Below(typeof(T), includeInactive)) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parentT)
				if (t.go.activeInHierarchy)
					foreach (var c in t.go.comps) if (c is T found) return found;
			return default;
		}

		// Depth first over this object and its children; inactive objects only when asked for.
		internal IEnumerable<Component> Below(Type type, bool includeInactive)
		{
			if (!includeInactive && !Alive().activeInHierarchy) yield break;
			foreach (var c in comps.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			foreach (var child in transform.children.ToArray())
				foreach (var c in child.go.Below(type, includeInactive)) yield return c;
		}

		// Active objects only; "a/b" matches an object b whose parent is a.
		public static GameObject Find(string name)
		{
			var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
			foreach (var g in Loop.ActiveObjects())
				if (g.PathEndsWith(parts) && (!name.StartsWith("/") || g.transform.Depth == parts.Length - 1)) return g;
			return null;
		}

		internal bool PathEndsWith(string[] parts)
		{
			var t = tr;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parentT)
				if (t == null || t.go.name != parts[i]) return false;
			return parts.Length > 0;
		}
	}
}
