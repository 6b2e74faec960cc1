// Stand-in for NGUI's EventDelegate: a callback kept in a list (a tween's onFinished, an input's
// onSubmit), either a C# delegate or a method of a MonoBehaviour found by name (private ones too); the
// target and method name are serialized (a prefab's button wiring), the delegate is not.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	// A method that takes a GameObject is given the sender (the clicked button), so one method can serve
	// several buttons and tell them apart by name.
	bool Execute(GameObject sender)
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			MethodInfo m = t.GetMethod(mMethodName, flags, null, System.Type.EmptyTypes, null);
			if (m != null) { m.Invoke(m.IsStatic ? null : mTarget, null); return true; }
			m = t.GetMethod(mMethodName, flags, null, new[] { typeof(GameObject) }, null);
			if (m != null && sender != null) { m.Invoke(m.IsStatic ? null : mTarget, new object[] { sender }); return true; }
		}
		Debug.LogError("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType().Name);
		return false;
	}

	public static void Execute(List<EventDelegate> list, GameObject sender = null)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute(sender);
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
			if (del.mCallback != null && del.mCallback.Equals(callback)) return del;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}
}
