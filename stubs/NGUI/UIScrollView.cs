// Stand-in for NGUI's UIScrollView and UIDragScrollView: content under a clipped panel, moved by
// shifting the panel's transform and its clipOffset the opposite way. A drag moves it by the touch's
// movement; on release after a drag it springs back inside its content (MomentumAndSpring). The
// drag amount and the scroll bars are the position between the content's first and last edge.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Vertical;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public float scrollWheelFactor = 0.25f;
	public UIProgressBar verticalScrollBar;
	/// <summary>Lets a drag carry the content below its starting place (ItemDragScrollView reads it).</summary>
	public bool beyondInitPos;
	public OnDragNotification onDragFinished;

	bool mPressed;
	bool mDragged;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	/// <summary>Moves the content by relative (panel space); the clip region stays where it is on screen.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
		UpdateScrollbars();
	}

	/// <summary>Scrolls to x, y in 0..1 of the content (0, 0: left and top edges in view).</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		Vector2 min, max;
		if (p == null || !NGUITools.Bounds(transform, transform, out min, out max)) return;
		Vector4 clip = p.clipRange;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float cx = canMoveHorizontally ? Lerp(min.x + hx, max.x - hx, x) : clip.x;
		float cy = canMoveVertically ? Lerp(max.y - hy, min.y + hy, y) : clip.y;
		MoveRelative(new Vector3(clip.x - cx, clip.y - cy, 0f));
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	/// <summary>Puts the content where the scroll bar says.</summary>
	public void UpdatePosition()
	{
		if (verticalScrollBar == null) return;
		SetDragAmount(0f, verticalScrollBar.value, false);
	}

	public void UpdateScrollbars()
	{
		UIPanel p = panel;
		Vector2 min, max;
		if (p == null || !NGUITools.Bounds(transform, transform, out min, out max)) return;
		Vector4 clip = p.clipRange;
		if (verticalScrollBar != null)
			verticalScrollBar.value = Amount(max.y - (clip.y + clip.w * 0.5f), (max.y - min.y) - clip.w);
	}

	public void Press(bool pressed)
	{
		if (!enabled) return;
		mPressed = pressed;
		if (pressed)
		{
			mDragged = false;
			SpringPanel sp = NGUITools.Existing<SpringPanel>(gameObject);
			if (sp != null) sp.enabled = false;
			return;
		}
		if (!mDragged) return;
		mDragged = false;
		if (dragEffect == DragEffect.MomentumAndSpring) RestrictWithinBounds();
		if (onDragFinished != null) onDragFinished();
	}

	/// <summary>Follows the current touch's movement.</summary>
	public void Drag()
	{
		if (!enabled || !mPressed || UICamera.currentTouch == null) return;
		Vector2 d = UICamera.currentTouch.delta;
		Vector3 move = new Vector3(canMoveHorizontally ? d.x : 0f, canMoveVertically ? d.y : 0f, 0f);
		if (move.x == 0f && move.y == 0f) return;
		mDragged = true;
		MoveRelative(move);
	}

	/// <summary>A mouse wheel turn: positive scrolls towards the start.</summary>
	public void Scroll(float delta)
	{
		if (!enabled || delta == 0f) return;
		float step = delta * scrollWheelFactor * 100f;
		MoveRelative(canMoveVertically ? new Vector3(0f, -step, 0f) : new Vector3(step, 0f, 0f));
		if (dragEffect == DragEffect.MomentumAndSpring) RestrictWithinBounds();
	}

	/// <summary>Springs the content back so that it fills the clip region from its start.</summary>
	void RestrictWithinBounds()
	{
		UIPanel p = panel;
		Vector2 min, max;
		if (p == null || !NGUITools.Bounds(transform, transform, out min, out max)) return;
		Vector4 clip = p.clipRange;
		float dx = canMoveHorizontally ? Constrain(min.x, max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f) : 0f;
		float dy = canMoveVertically ? -Constrain(-max.y, -min.y, -(clip.y + clip.w * 0.5f), -(clip.y - clip.w * 0.5f)) : 0f;
		if (dx == 0f && dy == 0f) return;
		Vector3 pos = transform.localPosition;
		SpringPanel.Begin(gameObject, new Vector3(pos.x + dx, pos.y + dy, pos.z), 13f);
	}

	/// <summary>How far content [lo, hi] must move so it covers view [vlo, vhi] from vlo (or starts at vlo when shorter).</summary>
	static float Constrain(float lo, float hi, float vlo, float vhi)
	{
		if (hi - lo <= vhi - vlo || lo > vlo) return vlo - lo;
		return hi < vhi ? vhi - hi : 0f;
	}

	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

	static float Amount(float scrolled, float range)
	{
		if (range <= 0f) return 0f;
		float v = scrolled / range;
		return v < 0f ? 0f : v > 1f ? 1f : v;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform);
	}

	void OnPress(bool pressed)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Press(pressed);
	}
}
