// Stand-in for NGUI's UICenterOnChild (with this project's DragTheLastOneHandle): when enabled and
// after each drag of its scroll view, springs the panel so that the child nearest to the centre of
// the clip region sits in the centre, names it centeredObject, and says onFinished when there.
// Dragging past the last child hands that child to DragTheLastOneHandle.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void VoidDelegateCustom(GameObject go);

	public SpringPanel.OnFinished onFinished;
	public VoidDelegateCustom DragTheLastOneHandle;

	GameObject mCenteredObject;
	UIScrollView mScrollView;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start() { Recenter(); }

	void OnEnable() { if (mScrollView != null) Recenter(); }

	void OnDragFinished()
	{
		if (enabled) Recenter();
	}

	public void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(transform);
		if (panel == null) return;
		if (mScrollView == null)
		{
			mScrollView = NGUITools.Existing<UIScrollView>(panel.gameObject);
			if (mScrollView != null) mScrollView.onDragFinished += OnDragFinished;
		}
		Vector4 clip = panel.clipRange;
		Transform closest = null, last = null;
		Vector3 lastPos = Vector3.zero;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 p = NGUITools.PointIn(panel.transform, t, Vector3.zero);
			float d = (p.x - clip.x) * (p.x - clip.x) + (p.y - clip.y) * (p.y - clip.y);
			if (d < best) { best = d; closest = t; }
			last = t; lastPos = p;
		}
		if (closest == null) return;
		bool past = mScrollView != null && (mScrollView.movement == UIScrollView.Movement.Vertical
			? lastPos.y > clip.y + 1f : lastPos.x < clip.x - 1f);
		CenterOn(closest);
		if (closest == last && past && DragTheLastOneHandle != null) DragTheLastOneHandle(mCenteredObject);
	}

	/// <summary>Springs the panel so that the child sits in the centre (UICenterOnClick, a tapped row).</summary>
	public void CenterOn(Transform child)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(transform);
		if (panel == null) return;
		mCenteredObject = child.gameObject;
		Vector4 clip = panel.clipRange;
		Vector3 p = NGUITools.PointIn(panel.transform, child, Vector3.zero);
		Vector3 pos = panel.transform.localPosition;
		SpringPanel.Begin(panel.gameObject, new Vector3(pos.x - (p.x - clip.x), pos.y - (p.y - clip.y), pos.z), 8f).onFinished = onFinished;
	}
}

// Stand-in for NGUI's UICenterOnClick: a tap on a row of a wheel centres it (the UICenterOnChild above it).
public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(transform);
		if (center != null) center.CenterOn(transform);
	}
}
