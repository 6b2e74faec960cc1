// Stand-in for NGUI's UIWrapContent: lays its children out one itemSize apart along its scroll
// view's direction (in child order) when it starts or is enabled again.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	bool mStarted;

	void Start()
	{
		mStarted = true;
		Lay();
	}

	void OnEnable() { if (mStarted) Lay(); }

	void Lay()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
		bool vertical = sv != null && sv.movement == UIScrollView.Movement.Vertical;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			Vector3 p = t.localPosition;
			t.localPosition = vertical ? new Vector3(p.x, -i * itemSize, p.z) : new Vector3(i * itemSize, p.y, p.z);
		}
	}
}
