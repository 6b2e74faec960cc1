/*
 * Pages a clipped NGUI panel sideways with two buttons, moving it by up to limit units per click
 * through SpringPanel. Items must be added with AddCache with the rightmost one last, since
 * TurnLeft measures the content's end from the last entry. With an empty cache, both turns do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class StudyList : MonoBehaviour 
{
	List<GameObject> itemCache = new List<GameObject>();
	public float limit = 100;
	public GameObject leftBtn;
	public GameObject rightBtn;
	Vector2 pOffset;//panel的坐标值
	Vector4 pRange;//panel的范围值
	Vector3 oriPos;//原始位置
	Vector3 targetPos;//目标位置

	public void AddCache(GameObject go)
	{
		itemCache.Add (go);
	}

	public void ClearCache()
	{
		itemCache.Clear ();
	}

	void Start () {
		pOffset = gameObject.GetComponent<UIPanel> ().clipOffset;
		// The clip region is read once, so its width is taken as fixed; the clip offset is read
		// again on each turn.
		pRange = gameObject.GetComponent<UIPanel> ().baseClipRegion;
		oriPos = gameObject.transform.localPosition;
		targetPos = oriPos;
		UIEventListener.Get (leftBtn).onClick= 
		delegate(GameObject go) {
			TurnLeft ();
		};
		UIEventListener.Get (rightBtn).onClick= 
		delegate(GameObject go) {
			TurnRight ();
		};
	}

	public void TurnLeft()
	{
		if (itemCache.Count == 0) {
			return;
		}
		targetPos = gameObject.transform.localPosition;
		var lastItem = itemCache[itemCache.Count-1];
		// Right edge of the last item minus half the clip width is the offset at which the content
		// ends. With limit 100, offset 50 and edge 120, the sum 150 reaches 120, so the panel
		// moves left by only 70 and the last item lines up with the clip edge.
		float lastItemRight = lastItem.transform.localPosition.x + lastItem.GetComponent<UIWidget>().width/2f - pRange.z/2;
		pOffset = gameObject.GetComponent<UIPanel> ().clipOffset;
		if (lastItemRight <= 0) {
			return;
		}
		if (pOffset.x + limit >= lastItemRight) {
			targetPos = new Vector3 (targetPos.x + (pOffset.x - lastItemRight), targetPos.y, targetPos.z);
			SpringPanel.Begin (gameObject, targetPos, 10);
		}
		if (pOffset.x + limit < lastItemRight) {
			targetPos = new Vector3 (targetPos.x - limit, targetPos.y, targetPos.z);
			SpringPanel.Begin (gameObject, targetPos, 10);
		}
	}

	public void TurnRight()
	{
		if (itemCache.Count == 0) {
			return;
		}
		targetPos = gameObject.transform.localPosition;
		pOffset = gameObject.GetComponent<UIPanel> ().clipOffset;
		P.LogGreen ("pOffset: " + pOffset);
		// Offset 0 is the start. Below limit, the panel moves back by the offset itself, so an
		// offset of 40 moves it right by 40.
		if (pOffset.x <= 0) {
			return;
		}
		if (pOffset.x >= limit) {
			targetPos = new Vector3 (targetPos.x + limit, targetPos.y, targetPos.z);
			SpringPanel.Begin (gameObject, targetPos, 10);
		} 
		if (pOffset.x < limit) {
			targetPos = new Vector3 (targetPos.x + pOffset.x, targetPos.y, targetPos.z);
			SpringPanel.Begin (gameObject, targetPos, 10);
		}
	}

}
