// Stand-in for NGUI's SpringPanel: moves a panel (its transform, with clipOffset the other way)
// towards a target a little more each frame, the step set by strength, then says onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	bool mBegun;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.mBegun = true;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		if (!mBegun) { enabled = false; return; }
		Vector3 before = transform.localPosition;
		float k = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 after = Vector3.Lerp(before, target, k);
		bool done = Vector3.Distance(after, target) < 0.1f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
			panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
		UIScrollView sv = NGUITools.Existing<UIScrollView>(gameObject);
		if (sv != null) sv.UpdateScrollbars();
		if (!done) return;
		enabled = false;
		mBegun = false;
		OnFinished call = onFinished;
		if (call != null) call();
	}
}
