using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recycles the row objects of a long vertical list: rows that scroll more than half the pool's
/// height out of the clipped view move to the other end and are refilled through onInitializeItem.
/// Rows count downward: the row at y = -k*itemSize has realIndex -k, and only realIndex values from
/// minIndex to maxIndex are filled.
/// </summary>
public class WrapC : MonoBehaviour
{
    /// <summary>
    /// wrapIndex is the row object's place in the pool, realIndex the row it now shows.
    /// </summary>
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    //行距
    public int itemSize = 100;
    public int minIndex = 0;
    public int maxIndex = 0;
    public OnInitializeItem onInitializeItem;

    private Transform mTrans;
    private UIPanel mPanel;
    private List<Transform> mChildren = new List<Transform>();

    /// <summary>
    /// Takes the current children as the pool, top row first. With two or more rows the row pitch
    /// is read from their spacing.
    /// </summary>
    public void Init()
    {
        mTrans = transform;
        mPanel = GetComponentInParent<UIPanel>();
        mChildren.Clear();
        for (int i = 0; i < mTrans.childCount; i++)
        {
            mChildren.Add(mTrans.GetChild(i));
        }
        mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        if (mChildren.Count > 1)
        {
            itemSize = (int)System.Math.Round(mChildren[0].localPosition.y - mChildren[1].localPosition.y);
        }
    }

    public void WrapContent()
    {
        float extents = itemSize * mChildren.Count * 0.5f;
        float center = mPanel.clipOffset.y + mPanel.baseClipRegion.y - OffsetInPanel();

        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            float distance = t.localPosition.y - center;
            // A long jump can need several moves; a move that would leave the rows in use is not made.
            while (distance < -extents || distance > extents)
            {
                float y = t.localPosition.y + (distance < 0 ? extents * 2 : -extents * 2);
                int realIndex = (int)System.Math.Round(y / itemSize);
                if (realIndex < minIndex || realIndex > maxIndex)
                {
                    break;
                }
                t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
                if (onInitializeItem != null)
                {
                    onInitializeItem(t.gameObject, i, realIndex);
                }
                distance = y - center;
            }
        }
    }

    //本物体相对于裁剪面板的y
    private float OffsetInPanel()
    {
        float y = 0;
        for (Transform t = mTrans; t != null && t != mPanel.transform; t = t.parent)
        {
            y += t.localPosition.y;
        }
        return y;
    }
}
