// Stands in for the prefabs of the Unity project: builds the prefab loaded by path from the prefab list
// (every *.txt in Assets/Resources; format in Assets/Resources/README.txt) and fills a placeholder's
// missing serialized references with blank children named as the fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class PrefabList
	{
		class Line { public int indent; public string text, where; public List<Line> kids = new List<Line>(); }

		static Dictionary<string, Line> entries;
		static Dictionary<string, Type> types;

		internal static void Reset() => entries = null;

		static Dictionary<string, Line> Entries
		{
			get
			{
				if (entries != null) return entries;
				entries = new Dictionary<string, Line>();
				string dir = Path.Combine(Application.dataPath, "Resources");
				if (!Directory.Exists(dir)) return entries;
				foreach (var file in Directory.GetFiles(dir, "*.txt").OrderBy(f => f, StringComparer.Ordinal))
				{
					var open = new List<Line>();
					int n = 0;
					foreach (var raw in File.ReadAllLines(file))
					{
						n++;
						string text = raw.Trim();
						if (text == "" || text.StartsWith("#")) continue;
						var line = new Line { indent = raw.Length - raw.TrimStart().Length + raw.TakeWhile(char.IsWhiteSpace).Count(c => c == '\t') * 3, text = text, where = Path.GetFileName(file) + ":" + n };
						while (open.Count > 0 && open[^1].indent >= line.indent) open.RemoveAt(open.Count - 1);
						if (open.Count > 0) open[^1].kids.Add(line);
						else if (!entries.TryAdd(Head(text).name, line)) Debug.LogWarning(line.where + ": prefab " + text + " is listed twice; the first entry counts");
						open.Add(line);
					}
				}
				return entries;
			}
		}

		// "Name", "Name [off]", "Name = @Other/Path".
		static (string name, string like, bool off) Head(string text)
		{
			bool off = text.EndsWith("[off]");
			if (off) text = text.Substring(0, text.Length - 5).Trim();
			int eq = text.IndexOf(" = @");
			return eq < 0 ? (text, null, off) : (text.Substring(0, eq).Trim(), text.Substring(eq + 4).Trim(), off);
		}

		// The asset for a prefab path: the list's entry, else the MonoBehaviour named by the path's last part, else blank.
		internal static GameObject Load(string path, Action<GameObject> made)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			Entries.TryGetValue(path, out var entry);
			if (entry != null && Head(entry.text).like is string alias) return (GameObject)Resources.Load(alias, typeof(GameObject));
			var go = new GameObject(last, false) { placeholder = true };
			made(go);
			var assigned = new List<Action>();
			var set = new HashSet<(Component, string)>();
			if (entry != null)
			{
				if (Head(entry.text).off) go.selfActive = false;
				Fill(go, entry, assigned, set);
			}
			else if (FindType(last) is Type t && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract) go.AddComponent(t);
			foreach (var a in assigned) a();
			Placeholders(go, set);
			return go;
		}

		static void Fill(GameObject g, Line node, List<Action> assigned, HashSet<(Component, string)> set)
		{
			foreach (var kid in node.kids)
			{
				if (kid.text.StartsWith("+"))
				{
					var (tname, _, off) = Head(kid.text.Substring(1).Trim());
					var type = FindType(tname);
					if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogWarning(kid.where + ": no component type " + tname); continue; }
					var c = g.comps.FirstOrDefault(x => x.GetType() == type) ?? g.AddComponent(type);
					if (off && c is Behaviour b) b.on = false;
					if (off && c is Collider col) col.enabled = false;
					foreach (var f in kid.kids)
					{
						int eq = f.text.IndexOf('=');
						if (eq <= 0) { Debug.LogWarning(f.where + ": expected field = value"); continue; }
						string field = f.text.Substring(0, eq).Trim(), value = f.text.Substring(eq + 1).Trim();
						set.Add((c, field));
						assigned.Add(() => Assign(c, field, value, f.where));
					}
				}
				else if (kid.text.Contains('=') && !kid.text.Contains(" = @")) Debug.LogWarning(kid.where + ": a field belongs under a + Component line");
				else
				{
					var (name, like, off) = Head(kid.text);
					GameObject child;
					if (like != null) { child = Cloner.Copy((GameObject)Resources.Load(like, typeof(GameObject)), false); child.name = name; }
					else child = g.tr.children.Find(c => c.go.name == name)?.go ?? new GameObject(name, false);
					child.placeholder = true;
					if (child.transform.parentT != g.tr) child.transform.SetParent(g.tr);
					if (off) child.selfActive = false;
					Fill(child, kid, assigned, set);
				}
			}
		}

		static void Assign(Component c, string field, string value, string where)
		{
			try
			{
				for (var t = c.GetType(); t != null; t = t.BaseType)
				{
					const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					if (t.GetField(field, all) is FieldInfo f) { f.SetValue(c, Parse(value, f.FieldType, c.go, field)); return; }
					if (t.GetProperty(field, all) is PropertyInfo p && p.CanWrite) { p.SetValue(c, Parse(value, p.PropertyType, c.go, field)); return; }
				}
				Debug.LogWarning(where + ": " + c.GetType().Name + " has no field " + field);
			}
			catch (Exception e) { Debug.LogWarning(where + ": " + field + " = " + value + ": " + (e.InnerException ?? e).Message); }
		}

		static object Parse(string v, Type t, GameObject holder, string field)
		{
			var element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (element != null)
			{
				var items = new List<object>();
				if (IsRef(element) && int.TryParse(v, out int count))
					for (int i = 0; i < count; i++) items.Add(Target(holder.tr.Find(field + i).go, element));
				else foreach (var part in SplitList(v)) items.Add(Parse(part, element, holder, field));
				if (t.IsArray) { var a = Array.CreateInstance(element, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in items) list.Add(x);
				return list;
			}
			if (v == "null") return null;
			if (v.StartsWith("@")) return Target(Resources.Load(v.Substring(1), typeof(Texture).IsAssignableFrom(t) ? t : typeof(GameObject)), t);
			if (v == "." || v.StartsWith("./") || v.StartsWith("../"))
			{
				var at = holder.tr;
				foreach (var part in v.Split('/', StringSplitOptions.RemoveEmptyEntries))
					at = part == "." ? at : part == ".." ? at.parentT : at.Find(part);
				return Target(at.go, t);
			}
			// Type.Method: a callback to that component of the holder or of its nearest parent having one (a button's
			// onClick, an input's onSubmit).
			if (t.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) }) is ConstructorInfo call && v.LastIndexOf('.') is int dot && dot > 0)
			{
				var at = holder.tr;
				while (at.parentT != null && !at.go.comps.Any(c => c.GetType().Name == v.Substring(0, dot))) at = at.parentT;
				return call.Invoke(new object[] { at.go.comps.OfType<MonoBehaviour>().First(c => c.GetType().Name == v.Substring(0, dot)), v.Substring(dot + 1) });
			}
			string s = v.Length > 1 && v.StartsWith("\"") && v.EndsWith("\"") ? v.Substring(1, v.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"") : v;
			// Texts, numbers and enums as the call command reads its argument; a struct from its public fields in order.
			t = Nullable.GetUnderlyingType(t) ?? t;
			if (!t.IsValueType || t.IsPrimitive || t.IsEnum || t == typeof(decimal)) return Host.Convert(s, t);
			object box = Activator.CreateInstance(t);
			var fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
			var parts = SplitList(s);
			for (int i = 0; i < parts.Count && i < fields.Length; i++) fields[i].SetValue(box, Parse(parts[i], fields[i].FieldType, holder, field));
			return box;
		}

		static bool IsStandIn(Assembly a) => a.GetName().Name is "UnityEngine" or "NGUI" or "Plugins";
		static bool IsRef(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

		static object Target(Object o, Type t)
		{
			var go = o as GameObject;
			if (t == typeof(GameObject) || go == null) return o;
			if (typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
			return o;
		}

		static List<string> SplitList(string v)
		{
			var parts = new List<string>();
			int start = 0;
			bool quoted = false;
			for (int i = 0; i <= v.Length; i++)
			{
				if (i < v.Length && v[i] == '"') quoted = !quoted;
				if (i == v.Length || v[i] == ',' && !quoted) { parts.Add(v.Substring(start, i - start).Trim()); start = i + 1; }
			}
			return parts;
		}

		// A null serialized reference of an app script (public or [SerializeField], not [HideInInspector],
		// of type GameObject or a component) gets a blank child named as the field (three levels deep at most).
		static void Placeholders(GameObject g, HashSet<(Component, string)> set)
		{
			foreach (var c in g.comps.ToArray()) FillRefs(c, set);
			foreach (var child in g.tr.children.ToArray()) Placeholders(child.go, set);
		}

		static int filling;
		internal static void FillRefs(Component c, HashSet<(Component, string)> set = null)
		{
			if (filling >= 3) return;
			filling++;
			try
			{
				for (var t = c.GetType(); t != null && !IsStandIn(t.Assembly); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!IsRef(f.FieldType) || f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector))) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || set != null && set.Contains((c, f.Name)) || f.GetValue(c) is Object o && o) continue;
						// Unity leaves such an unassigned field null, so a test like if (field) is
						// false there, but here it finds a live blank object and passes.
						f.SetValue(c, Target(c.go.tr.Find(f.Name).go, f.FieldType));
					}
			}
			finally { filling--; }
		}

		// A component type by name from the loaded assemblies (the app's first, then NGUI, Plugins, UnityEngine).
		internal static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				var seen = new Dictionary<string, Assembly>();
				void Add(Assembly a)
				{
					string n = a.GetName().Name;
					if (seen.ContainsKey(n) || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib") return;
					seen[n] = a;
					foreach (var r in a.GetReferencedAssemblies())
						try { Add(Assembly.Load(r)); } catch (Exception) { }
				}
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) Add(a);
				foreach (var a in seen.Values.OrderBy(a => IsStandIn(a) ? 1 : 0))
				{
					Type[] all;
					try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
					foreach (var t in all) if (typeof(Component).IsAssignableFrom(t)) { types.TryAdd(t.FullName.Replace('+', '.'), t); types.TryAdd(t.Name, t); }
				}
			}
			return types.TryGetValue(name, out var found) ? found : null;
		}
	}
}
