// Stands in for the Unity player's frame loop: object registry, Awake/OnEnable/Start/Update/LateUpdate/
// OnDisable/OnDestroy, coroutines, Invoke, deferred Destroy, scene loading. 25 simulated frames a second;
// it waits in real time only while a network request is in flight.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	static class Loop
	{
		internal const double FrameTime = 0.04;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static readonly List<WWW> requests = new List<WWW>();
		internal static int frame, suspended, tick, escapeFrame = -1;
		internal static double time;
		internal static bool quit;
		internal static Scene pendingScene;
		internal static readonly List<Scene> scenes = new List<Scene>();

		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Other }
		internal class Scene { public int index; public string name; public Action build; }
		class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public bool dead; }

		internal static void Reset()
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); scripts.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
			lock (requests) requests.Clear();
			frame = suspended = tick = 0; escapeFrame = -1; time = 0; quit = false; pendingScene = null;
		}

		internal static void Register(GameObject g)
		{
			g.inScene = true;
			objects.Add(g);
			foreach (var c in g.comps) if (c is MonoBehaviour m) scripts.Add(m);
		}

		// Depth first over the active hierarchy, roots in creation order.
		internal static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.tr.parentT == null)
					foreach (var a in Active(g)) yield return a;
		}
		static IEnumerable<GameObject> Active(GameObject g)
		{
			if (!g.selfActive || g.destroyed) yield break;
			yield return g;
			foreach (var c in g.tr.children.ToArray())
				foreach (var a in Active(c.go)) yield return a;
		}
		internal static IEnumerable<Component> ActiveComponents(Type type)
		{
			foreach (var g in ActiveObjects())
				foreach (var c in g.comps.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
		}

		// Brings the scripts of g's tree in line with its activation: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject g)
		{
			if (g.destroyed || !g.inScene || suspended > 0) return;
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) Refresh(m);
			foreach (var child in g.tr.children.ToArray()) Refresh(child.go);
		}
		internal static void Refresh(MonoBehaviour m)
		{
			var g = m.go;
			if (m.destroyed || g == null || !g.inScene || suspended > 0) return;
			if (g.activeInHierarchy && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.destroyed) return;
			bool live = g.activeInHierarchy && m.on;
			if (live && !m.live) { m.live = true; Call(m, "OnEnable"); }
			else if (!live && m.live) { m.live = false; Call(m, "OnDisable"); }
			if (!g.activeInHierarchy) StopCoroutines(m, c => true);
		}

		internal static void DestroyLater(Object o, float t) => doomed.Add((o, time + t));

		internal static void DestroyNow(Object o)
		{
			if (o is GameObject g)
			{
				var tree = new List<GameObject>();
				Collect(g, tree);
				foreach (var x in tree) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour m && m.live) { m.live = false; Call(m, "OnDisable"); }
				foreach (var x in tree) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				foreach (var x in tree) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
				g.tr.parentT?.children.Remove(g.tr);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour m)
				{
					if (m.live) { m.live = false; Call(m, "OnDisable"); }
					if (m.awoken) Call(m, "OnDestroy");
				}
				c.go?.comps.Remove(c);
				c.destroyed = true;
			}
			else if (!(o is Component)) o.destroyed = true;
		}
		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (var c in g.tr.children) Collect(c.go, into);
		}

		// ---- one frame ----
		internal static void Frame()
		{
			WWW[] pending;
			lock (requests) pending = requests.ToArray();
			// A frame waits (real time, up to a second) for a reply in flight, so simulated time does not run
			// ahead of the network on a slow machine.
			var flying = pending.Select(w => w.fetch).Where(t => !t.IsCompleted).ToArray();
			if (flying.Length > 0) Task.WaitAny(flying, 1000);
			// Replies are handed over between frames, so a request is never done in the frame that sent it.
			foreach (var w in pending)
				if (w.fetch.IsCompleted) { w.done = true; lock (requests) requests.Remove(w); }
			frame++;
			time = frame * FrameTime;
			foreach (var m in scripts.ToArray()) if (m.live && !m.started && !m.destroyed) { m.started = true; Call(m, "Start"); }
			// Coroutines waiting on WaitForFixedUpdate resume once per simulated frame, before
			// Update, and no FixedUpdate message is ever sent; Unity runs fixed steps at their own
			// rate, zero or more per frame, and calls FixedUpdate on each.
			Resume(Wait.Fixed);
			foreach (var m in scripts.ToArray()) if (m.live && m.started && !m.destroyed) Call(m, "Update");
			Resume(Wait.Frame);
			RunInvokes();
			foreach (var m in scripts.ToArray()) if (m.live && m.started && !m.destroyed) Call(m, "LateUpdate");
			Resume(Wait.EndOfFrame);
			foreach (var d in doomed.ToArray())
				if (d.due <= time + 1e-6) { doomed.Remove(d); if (d.obj) DestroyNow(d.obj); }
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
			objects.RemoveAll(g => g.destroyed);
			scripts.RemoveAll(m => m.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		// A request is busy until its reply is handed over.
		internal static bool Busy { get { lock (requests) return requests.Count > 0; } }
		internal static void Track(WWW w) { lock (requests) requests.Add(w); }

		internal static void LoadScene(Scene s)
		{
			foreach (var g in objects.ToArray())
				if (!g.destroyed && !g.keep && g.tr.parentT == null) DestroyNow(g);
			doomed.RemoveAll(d => !d.obj);
			suspended++;
			try { s.build?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { suspended--; }
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.tr.parentT == null) Refresh(g);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (body == null) throw new NullReferenceException("routine is null");
			if (!owner.gameObject.activeInHierarchy || !owner.go.inScene)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, body = body };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			object y;
			try
			{
				if (!c.body.MoveNext()) { c.done = true; return; }
				y = c.body.Current;
			}
			catch (Exception e) { Debug.LogException(e); c.done = true; return; }
			c.frame = frame;
			c.tick = tick;
			c.on = null;
			c.wait = Wait.Frame;
			switch (y)
			{
				case WaitForSeconds w: c.wait = Wait.Seconds; c.until = time + w.seconds; break;
				case WaitForFixedUpdate: c.wait = Wait.Fixed; break;
				case WaitForEndOfFrame: c.wait = Wait.EndOfFrame; break;
				case Coroutine inner: c.wait = Wait.Other; c.on = inner; break;
				case WWW www: c.wait = Wait.Other; c.on = www; break;
				case IEnumerator nested when !c.done: c.wait = Wait.Other; c.on = StartCoroutine(c.owner, nested); break;
			}
		}

		static void Resume(Wait phase)
		{
			tick++;
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				bool ready = phase == Wait.EndOfFrame ? c.wait == Wait.EndOfFrame && c.tick < tick
					: phase == Wait.Fixed ? c.wait == Wait.Fixed && c.frame < frame
					: c.wait switch
					{
						Wait.Frame => c.frame < frame,
						Wait.Seconds => c.frame < frame && time >= c.until - 1e-6,
						Wait.Other => c.on is WWW w ? w.isDone : c.on is Coroutine inner ? inner.done : true,
						_ => false,
					};
				if (ready) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines) if (c.owner == (object)owner && !c.done && which(c)) c.done = true;
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour m, string method, float delay, float rate) =>
			invokes.Add(new Invocation { owner = m, method = method, due = time + delay, rate = rate });
		internal static void CancelInvoke(MonoBehaviour m, string method)
		{
			foreach (var i in invokes) if (i.owner == (object)m && i.method == method) i.dead = true;
		}
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.dead) continue;
				if (i.owner.destroyed) { i.dead = true; continue; }
				if (time < i.due - 1e-6) continue;
				if (i.rate > 0) i.due += i.rate; else i.dead = true;
				if (FindMethod(i.owner.GetType(), i.method, 0) == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else CallByName(i.owner, i.method, null);
			}
			invokes.RemoveAll(i => i.dead);
		}

		// ---- methods by name (private and inherited too) ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t.Assembly != typeof(Loop).Assembly; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1
						&& !list.Exists(x => x.GetBaseDefinition() == mi.GetBaseDefinition())) list.Add(mi);
			return methods[(type, name)] = list.ToArray();
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			foreach (var mi in Methods(type, name)) if (mi.GetParameters().Length == args) return mi;
			return null;
		}

		// Calls the method with the value if it takes one parameter that fits, else without arguments.
		internal static MethodInfo Pick(Type type, string name, object value)
		{
			var none = FindMethod(type, name, 0);
			if (value == null && none != null) return none;
			foreach (var mi in Methods(type, name))
			{
				var ps = mi.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return mi;
			}
			return none;
		}

		internal static object CallByName(object target, string name, object value)
		{
			var mi = Pick(target.GetType(), name, value);
			if (mi == null) return null;
			return Invoke(target, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
		}

		internal static object Invoke(object target, MethodInfo mi, object[] args)
		{
			try { return mi.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		static void Call(MonoBehaviour m, string message)
		{
			var mi = FindMethod(m.GetType(), message, 0);
			if (mi != null) Invoke(m, mi, null);
		}

		// SendMessage: every component of g with a method of that name; true if any received it.
		internal static bool Send(GameObject g, string name, object value)
		{
			bool any = false;
			foreach (var c in g.comps.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				var mi = Pick(c.GetType(), name, value);
				if (mi == null) continue;
				any = true;
				Invoke(c, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
			}
			// When no component receives the message, this only returns false, while Unity's
			// SendMessage with its default options logs an error.
			return any;
		}
	}
}
