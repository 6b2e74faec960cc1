// Stand-in for NGUI's UIRect: the base of widgets and panels. Anchors are kept as set (target,
// relative, absolute); nothing solves them into positions.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = (int)System.Math.Floor(absolute + 0.5f);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	[SerializeField] float mAlpha = 1f;

	public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }

	/// <summary>The nearest rect above this one.</summary>
	public UIRect parent
	{
		get { return transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent) : null; }
	}

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = t; leftAnchor.Set(0f, left);
		bottomAnchor.target = t; bottomAnchor.Set(0f, bottom);
		rightAnchor.target = t; rightAnchor.Set(1f, right);
		topAnchor.target = t; topAnchor.Set(1f, top);
	}
}
