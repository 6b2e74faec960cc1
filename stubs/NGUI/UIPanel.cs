// Stand-in for NGUI's UIPanel: a clip region (baseClipRegion: centre x, y and size z, w) that a
// scroll view moves by clipOffset while shifting the panel's transform the other way. Setting a new
// clipOffset tells onClipMove. A panel without a clip region is as large as the screen.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;

	[SerializeField] Vector2 mClipOffset;
	[SerializeField] Vector4 mClipRange;
	[SerializeField] int mDepth;

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	/// <summary>The clip region in panel space, offset included (NGUI 2 name).</summary>
	public Vector4 clipRange
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
		set { mClipRange = new Vector4(value.x - mClipOffset.x, value.y - mClipOffset.y, value.z, value.w); }
	}

	bool hasClipping { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

	public float width { get { return hasClipping ? mClipRange.z : ViewSize().x; } }
	public float height { get { return hasClipping ? mClipRange.w : ViewSize().y; } }

	Vector2 ViewSize()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(transform);
		if (root == null || Screen.height <= 0) return new Vector2(Screen.width, Screen.height);
		float h = root.activeHeight;
		return new Vector2(Screen.width * h / Screen.height, h);
	}
}
