// Stands in for the device and its user: the player program's API (folders, scenes, start) and the typed
// commands (show, tap, type, call, send, back, wait, quit), answered after running frames until idle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	// Text that `show` prints after the object's name for this component (null or "" = nothing).
	public interface IShown { string Shown(); }
	// What `type NAME TEXT` calls on the named object's component.
	public interface ITypeTarget { void TypeText(string text); }

	public static class Host
	{
		public const string Prompt = "> ";
		// The user's screen: command answers, device lines, what the app shows. Logs go to stderr.
		public static TextWriter Out = Console.Out;

		public static void SetFolders(string dataFolder, string assetsFolder)
		{
			if (dataFolder != null) Application.persistentDataPath = dataFolder;
			if (assetsFolder != null) Application.dataPath = assetsFolder;
		}

		public static void AddScene(int index, string name, Action build)
		{
			Loop.scenes.RemoveAll(s => s.index == index);
			Loop.scenes.Add(new Loop.Scene { index = index, name = name, build = build });
		}

		// A scene written in the prefab list: the entry's children become the scene's root objects, so
		// they can refer to each other with ../Other/Child.
		public static void AddScene(int index, string name, string prefabPath) => AddScene(index, name, () =>
		{
			var holder = (GameObject)Object.Instantiate(Resources.Load(prefabPath, typeof(GameObject)));
			foreach (var child in holder.tr.children.ToArray()) child.SetParent(null);
			Loop.DestroyNow(holder);
		});

		public static void Print(string line) { Out.WriteLine(line); Out.Flush(); }

		// Loads scene 0, runs it until idle, then answers commands from input until quit or end of input.
		public static void Run(TextReader input, TextWriter output)
		{
			Boot(output);
			string line;
			while (!Loop.quit && (line = input.ReadLine()) != null && Command(line)) { }
		}

		public static void Boot(TextWriter output = null)
		{
			Out = output ?? Console.Out;
			Loop.Reset();
			PlayerPrefs.Reload();
			Resources.Reset();
			var first = Loop.scenes.OrderBy(s => s.index).FirstOrDefault();
			if (first != null) Loop.LoadScene(first);
			RunUntilIdle(0);
			if (!Loop.quit) Print(Prompt);
		}

		// One command line; false once the run has stopped.
		public static bool Command(string line)
		{
			line = line.Trim();
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			try
			{
				switch (cmd)
				{
					case "": case "#": break;
					case "show": Show(); break;
					case "tap": Tap(rest); RunUntilIdle(0); break;
					case "type": TypeInto(rest); RunUntilIdle(0); break;
					case "call": CallMethod(rest); RunUntilIdle(0); break;
					case "send": SendNative(rest); RunUntilIdle(0); break;
					case "back": Loop.escapeFrame = Loop.frame + 1; RunUntilIdle(0); break;
					case "wait":
						if (float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s)) RunUntilIdle(s);
						else Print("error: wait needs a number of seconds");
						break;
					case "quit": Loop.quit = true; break;
					default: if (!cmd.StartsWith("#")) Print("error: unknown command " + cmd + " (show, tap, type, call, send, back, wait, quit)"); break;
				}
			}
			catch (Exception e) { Debug.LogException(e); Print("error: " + e.Message); }
			if (Loop.quit) return false;
			Print(Prompt);
			return true;
		}

		// Frames until no request is in flight and none starts for 1 simulated second; at most 30 s more.
		static void RunUntilIdle(double seconds)
		{
			double start = Loop.time, lastBusy = start + seconds, cap = lastBusy + 30;
			while (!Loop.quit && Loop.time < cap)
			{
				Loop.Frame();
				if (Loop.Busy) lastBusy = Math.Max(lastBusy, Loop.time);
				else if (Loop.time >= lastBusy + 1 - 1e-6) break;
			}
		}

		// ---- show ----
		static void Show()
		{
			var lines = new List<string>();
			foreach (var g in Loop.objects.ToArray())
				if (!g.destroyed && g.tr.parentT == null) Shown(g, 0, lines, null);
			foreach (var l in lines) Out.WriteLine(l);
			Out.Flush();
		}

		// Adds g's line and its children's when the branch shows a text or a tappable object.
		static bool Shown(GameObject g, int depth, List<string> lines, HashSet<GameObject> set)
		{
			if (!g.selfActive) return false;
			var texts = new StringBuilder();
			foreach (var c in g.comps.ToArray())
			{
				if (!(c is IShown s) || c is Behaviour b && !b.enabled) continue;
				string t = null;
				try { t = s.Shown(); } catch (Exception e) { Debug.LogException(e); }
				if (!string.IsNullOrEmpty(t)) texts.Append(" \"").Append(t.Replace("\r", "").Replace("\n", "\\n")).Append('"');
			}
			bool tap = Tappable(g);
			var sub = new List<string>();
			bool any = false;
			foreach (var child in g.tr.children.ToArray()) any |= Shown(child.go, depth + 1, sub, set);
			if (texts.Length == 0 && !tap && !any) return false;
			set?.Add(g);
			lines?.Add(new string(' ', depth * 2) + g.name + (tap ? " [tap]" : "") + texts);
			lines?.AddRange(sub);
			return true;
		}

		// A receiver of NGUI's OnClick/OnPress whose collider (if any) is enabled.
		static bool Tappable(GameObject g)
		{
			foreach (var c in g.comps) if (c is Collider col && !col.enabled) return false;
			foreach (var c in g.comps) if (c is MonoBehaviour m && Receives(m)) return true;
			return false;
		}

		// A component with an onClick hook (UIEventListener, UIButton) takes clicks when the hook is set, any other
		// when it has OnClick() or OnPress(bool).
		static bool Receives(MonoBehaviour m)
		{
			var t = m.GetType();
			var hook = t.GetField("onClick", BindingFlags.Instance | BindingFlags.Public);
			if (hook == null) return Loop.FindMethod(t, "OnClick", 0) != null || Loop.FindMethod(t, "OnPress", 1) != null;
			var v = hook.GetValue(m);
			return v != null && !(v is System.Collections.ICollection col && col.Count == 0);
		}

		// ---- NAME lookup: a name or a path a/b/c matched against the end of active objects' paths ----
		// With orText, when no name matches, the objects that show exactly that text (rows copied from one prefab
		// share their names; the user picks one by what it says), or a/b/TEXT: those below a and b.
		static GameObject Find(string path, bool orText = false)
		{
			string text = path.Trim().Trim('"');
			var parts = text.Split('/', StringSplitOptions.RemoveEmptyEntries);
			var matches = Loop.ActiveObjects().Where(g => g.PathEndsWith(parts)).ToList();
			if (matches.Count == 0 && orText) matches = Showing(text, new string[0]);
			if (matches.Count == 0 && orText && parts.Length > 1) matches = Showing(parts.Last(), parts.SkipLast(1).ToArray());
			if (matches.Count == 0) { Print("error: no active object " + path); return null; }
			var shown = new HashSet<GameObject>();
			foreach (var g in Loop.objects.ToArray())
				if (!g.destroyed && g.tr.parentT == null) Shown(g, 0, null, shown);
			var ordered = matches.Where(shown.Contains).Concat(matches.Where(g => !shown.Contains(g))).ToList();
			if (ordered.Count > 1) Debug.Log(ordered.Count + " objects match " + path + "; taking " + PathOf(ordered[0]));
			return ordered[0];
		}

		static List<GameObject> Showing(string text, string[] above) => Loop.ActiveObjects()
			.Where(g => g.comps.Any(c => c is IShown s && !(c is Behaviour b && !b.enabled) && s.Shown() == text) && Below(g, above)).ToList();

		// Whether g has ancestors of these names, in this order (at any depth).
		static bool Below(GameObject g, string[] above)
		{
			int i = above.Length - 1;
			for (var t = g.tr.parentT; t != null && i >= 0; t = t.parentT) if (t.go.name == above[i]) i--;
			return i < 0;
		}

		static string PathOf(GameObject g) => g.tr.parentT == null ? g.name : PathOf(g.tr.parentT.go) + "/" + g.name;

		// "NAME rest" where NAME may be quoted when it holds spaces.
		static (string, string) Split(string s)
		{
			int end = s.StartsWith("\"") ? s.IndexOf('"', 1) + 1 : s.IndexOf(' ');
			if (end <= 0) return (s, "");
			return (s.Substring(0, end).Trim('"'), s.Substring(end).Trim());
		}

		static void Tap(string name)
		{
			var g = Find(name, true);
			if (g == null) return;
			// A text takes the tap of the nearest object holding it that has a collider or takes clicks, or of a blank
			// sibling with a collider there (a row's background under its labels).
			while (g.name != name.Trim().Trim('"').Split('/').Last() && g.tr.parentT != null && !g.comps.Any(c => c is Collider || c is MonoBehaviour m && Receives(m)))
				g = Behind(g) ?? g.tr.parentT.go;
			foreach (var c in g.comps) if (c is Collider col && !col.enabled) { Print("error: " + name + " cannot be tapped now (its collider is off)"); return; }
			Loop.Send(g, "OnPress", true);
			if (!g.destroyed) Loop.Send(g, "OnPress", false);
			if (!g.destroyed) Loop.Send(g, "OnClick", null);
		}

		static GameObject Behind(GameObject g) => g.tr.parentT.children.Select(t => t.go).FirstOrDefault(s => s != g && s.selfActive
			&& s.comps.Any(c => c is Collider col && col.enabled) && s.GetComponentsInChildren<Component>().All(c => !(c is IShown)));

		static void TypeInto(string args)
		{
			var (name, text) = Split(args);
			var g = Find(name);
			if (g == null) return;
			var target = g.GetComponents<ITypeTarget>().FirstOrDefault() ?? g.GetComponentInChildren<ITypeTarget>();
			if (target == null) { Print("error: " + name + " takes no typing"); return; }
			target.TypeText(text);
		}

		static void CallMethod(string args)
		{
			var (what, arg) = Split(args);
			// Words key=value after the argument are the data a page is opened with (a Dictionary parameter).
			var words = arg.Split(' ');
			var data = words.Length > 1 && words.Skip(1).All(w => w.Contains('='))
				? words.Skip(1).ToDictionary(w => w.Substring(0, w.IndexOf('=')), w => Value(w.Substring(w.IndexOf('=') + 1))) : null;
			if (data != null) arg = words[0];
			int dot = what.LastIndexOf('.');
			if (dot <= 0) { Print("error: call needs Component.Method"); return; }
			string type = what.Substring(0, dot), method = what.Substring(dot + 1);
			// A disabled behaviour is passed over, as a user's scroll goes to the scroll view that takes it.
			var target = Loop.ActiveObjects().SelectMany(g => g.comps.ToArray()).FirstOrDefault(c => IsNamed(c.GetType(), type) && !(c is Behaviour b && !b.enabled));
			if (target == null) { Print("error: no active component " + type); return; }
			var mi = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.Where(m => m.Name == method && m.GetParameters().Count(p => !p.IsOptional) <= (arg == "" ? 0 : 1) && m.GetParameters().Length >= (arg == "" ? 0 : 1)).FirstOrDefault();
			if (mi == null) { Print("error: " + type + " has no public method " + method + (arg == "" ? "()" : "(arg)")); return; }
			// Optional parameters after the argument take their defaults.
			var ps = mi.GetParameters();
			var values = ps.Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
			// A GameObject argument is the active object of that name (the button a prefab passes).
			if (arg != "") values[0] = ps[0].ParameterType == typeof(GameObject) ? Find(arg) : Convert(arg, ps[0].ParameterType);
			int at = Array.FindIndex(ps, p => p.ParameterType == typeof(Dictionary<string, object>));
			if (data != null && at > 0) values[at] = data;
			Loop.Invoke(target, mi, values);
		}

		static object Value(string s) => long.TryParse(s, out long l) ? l : double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? d
			: bool.TryParse(s, out bool b) ? b : (object)s;

		static bool IsNamed(Type t, string name)
		{
			for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
			return false;
		}

		internal static object Convert(string s, Type t)
		{
			t = Nullable.GetUnderlyingType(t) ?? t;
			if (t == typeof(string) || t == typeof(object)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		// The native side's UnitySendMessage(object, method, argument).
		static void SendNative(string args)
		{
			var (obj, rest) = Split(args);
			var (method, arg) = Split(rest);
			var g = GameObject.Find(obj);
			if (g == null) { Print("error: no active object " + obj); return; }
			if (method == "" || !Loop.Send(g, method, arg)) Print("error: " + obj + " has no receiver for " + method);
		}
	}
}
