// Stands in for UnityEngine.Object: a destroyed object equals null, Destroy,
// Instantiate (deep copy of a GameObject tree with references inside it remapped) and object searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		static int lastId;
		readonly int id = ++lastId;

		public virtual string name { get => objName; set => objName = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool ga = Gone(a), gb = Gone(b);
			return ga || gb ? ga && gb : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
		public override int GetHashCode() => id;

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!Gone(obj)) Loop.DestroyLater(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Unity applies this only to a root GameObject, or a component on one, and warns
			// otherwise; here a call on a child marks the child's whole root instead.
			var go = target as GameObject ?? (target as Component)?.go;
			if (go != null) go.tr.root.go.keep = true;
		}

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Cloner.Instantiate(original, t => { t.position = position; t.rotation = rotation; });
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) { foreach (var o in Loop.ActiveComponents(type)) return o; return null; }
	}

	// Instantiate's deep copy. Fields are copied the way Unity serializes them (public or [SerializeField],
	// not readonly or [NonSerialized], no delegates; the engine's own classes copy all their state).
	// References to objects inside the copied tree point at the copies; arrays, lists and [Serializable]
	// classes are copied by value; other objects in lists are shared, other fields keep their initial value.
	static class Cloner
	{
		internal static Object Instantiate(Object original, Action<Transform> place)
		{
			if (original is GameObject go) return Copy(go, true, place);
			if (original is Component c)
			{
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				Copy(c.go, true, place, map);
				return (Object)map[c];
			}
			if (original is Texture2D tex) return new Texture2D(tex) { name = tex.name + "(Clone)" };
			// Any other kind of object, such as a ScriptableObject or a Material, throws here with
			// the message Unity gives for null, while Unity would clone it.
			throw new ArgumentException("The Object you want to instantiate is null.");
		}

		internal static GameObject Copy(GameObject src, bool inScene, Action<Transform> place = null, Dictionary<object, object> map = null)
		{
			map ??= new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			Make(src, map, made);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component from) CopyFields(from, pair.Value, map);
			var root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			var t = root.tr;
			t.parentT = null;
			place?.Invoke(t);
			if (inScene)
			{
				foreach (var g in made) Loop.Register(g);
				Loop.Refresh(root);
			}
			return root;
		}

		static void Make(GameObject s, Dictionary<object, object> map, List<GameObject> made)
		{
			var d = new GameObject(s.name, false) { selfActive = s.selfActive, placeholder = s.placeholder };
			map[s] = d;
			made.Add(d);
			map[s.comps[0]] = d.comps[0];
			for (int i = 1; i < s.comps.Count; i++)
			{
				var c = (Component)Create(s.comps[i].GetType());
				c.go = d;
				d.comps.Add(c);
				map[s.comps[i]] = c;
			}
			foreach (var child in s.tr.children) Make(child.go, map, made);
		}

		static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					object v = Value(f.GetValue(from), map);
					if (v != Skip) f.SetValue(to, v);
				}
			if (to is Component c) c.ResetState();
		}

		static readonly object Skip = new object();

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}

		static object Value(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case null: return null;
				case string: return v;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Element(a.GetValue(i), map), i);
					return arr;
			}
			var type = v.GetType();
			if (type.IsValueType) return v;
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) list.Add(Element(e, map));
				return list;
			}
			if (!Plain(type)) return Skip;
			if (map.TryGetValue(v, out var done)) return done;
			var copy = RuntimeHelpers.GetUninitializedObject(type);
			map[v] = copy;
			CopyFields(v, copy, map);
			return copy;
		}

		static object Element(object e, Dictionary<object, object> map)
		{
			var v = Value(e, map);
			return v == Skip ? e : v;
		}

		// A [Serializable] class of the app or the stand-ins (not a BCL collection).
		static bool Plain(Type t) => t.IsSerializable && !t.IsGenericType && t.Assembly != typeof(object).Assembly
			&& !(t.Namespace ?? "").StartsWith("System");
	}
}
