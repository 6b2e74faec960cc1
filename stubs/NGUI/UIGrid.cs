// Stand-in for NGUI's UIGrid and UITable: Reposition lays the children out. The grid puts them in
// cells of cellWidth x cellHeight, maxPerLine to a line (0: one line), across (Horizontal) or down
// (Vertical); the table stacks them by their widgets' sizes, `columns` to a row (0: one row).
// Inactive children are skipped (hideInactive).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); }

	void Update()
	{
		if (!mReposition) return;
		Reposition();
	}

	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = Children(transform, hideInactive);
		for (int i = 0; i < list.Count; i++)
		{
			int a = maxPerLine > 0 ? i % maxPerLine : i;
			int b = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * a, -cellHeight * b, z)
				: new Vector3(cellWidth * b, -cellHeight * a, z);
		}
	}

	internal static List<Transform> Children(Transform parent, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}
}

public class UITable : UIWidgetContainer
{
	public int columns;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	public void Reposition()
	{
		List<Transform> list = UIGrid.Children(transform, hideInactive);
		float x = 0f, y = 0f, rowHeight = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			Transform t = list[i];
			Vector2 min, max;
			if (!NGUITools.Bounds(t, t, out min, out max)) { min = new Vector2(); max = new Vector2(); }
			t.localPosition = new Vector3(x - min.x, -y - max.y, t.localPosition.z);
			x += max.x - min.x;
			rowHeight = System.Math.Max(rowHeight, max.y - min.y);
			if (columns > 0 && (i + 1) % columns == 0)
			{
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}
}
