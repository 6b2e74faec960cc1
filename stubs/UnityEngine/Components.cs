// Stands in for Unity's component classes: Component, Behaviour, MonoBehaviour (Invoke, coroutines),
// Collider, BoxCollider, Camera, AudioSource, plus yield instructions, attributes and engine exceptions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		internal Component Alive()
		{
			if (destroyed || go == null) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
			return this;
		}
		internal virtual void ResetState() { }

		public GameObject gameObject => Alive().go;
		public Transform transform => (Transform)Alive().go.comps[0];
		public override string name { get => go?.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get => on;
			set { if (on == value) return; on = value; if (this is MonoBehaviour m) Loop.Refresh(m); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		internal override void ResetState() { awoken = live = started = false; }

		public void Invoke(string methodName, float time) => Loop.AddInvoke(this, methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Loop.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Loop.CancelInvoke(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Loop.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = Loop.CallByName(this, methodName, value) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name); return null; }
			return StartCoroutine(routine);
		}
		public void StopAllCoroutines() => Loop.StopCoroutines(this, c => true);
	}

	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get => on; set => on = value; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
	}

	/// <summary>
	/// An AudioSource here has no members, so nothing can be set or played on it, unlike Unity's,
	/// which plays audio clips.
	/// </summary>
	public class AudioSource : Behaviour { }

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal bool done;
		internal Loop.Wait wait;
		internal int frame, tick;
		internal double until;
		internal object on;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// Loop.Step has no case for this type, so a coroutine that yields one resumes on the next
	/// frame, whereas in Unity it resumes only once the operation is done.
	/// </summary>
	public class AsyncOperation : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
