/*
 * UIList subclass for the ranking list that decides how many rows fit on screen, when to request
 * more data, and hands each Fan record to its row's RankListItemClick.
 */
using UnityEngine;

public class RankUIList : UIList
{
	Fan rankList;
	protected override int GetScreenCanShowRowCount()
	{
		YXPageInfo pageInfo = this.gameObject.transform.parent.GetComponent<YXPageInfo> ();
		float panelOffset = this.panel.transform.localPosition.y;
		float canDisplayHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
		// While the panel is less than 9 units past its start position, the usable height shrinks
		// by 9 minus that offset.
		if ((panelOffset - this.panelStartY)<9f)
		{
			canDisplayHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight - 9f + (panelOffset - this.panelStartY);
		}
		// Rows are counted on the truncated height; with 1020 usable and 200 per row this gives 5,
		// and the remainder 20 > 15 adds a sixth.
		int canShowRowCountTemp = (int)canDisplayHeight / (this.oneItemHeight + this.oneItemVDistance);
		if (Mathf.Abs(canDisplayHeight - canShowRowCountTemp * (this.oneItemHeight + this.oneItemVDistance)) > 15 )
		{
			canShowRowCountTemp ++;
		}
		return canShowRowCountTemp;
	}
	protected override bool PreRefreshCondition(int screenShowStartIndex)
	{
		// True when fewer than half of searchRows loaded items remain after the first visible row.
		return this.requestDatas.Count - 1 - screenShowStartIndex*this.lineItemCount < (this.searchRows/2);
	}
	protected override void InitItemData(GameObject itemFrefab, object data)
	{
		rankList = (Fan)data;
		itemFrefab.GetComponent<RankListItemClick> ().Init (rankList);
	}
	protected override UITexture ItemPrefabGetTexture(GameObject itemPrefab)
	{
		return itemPrefab.GetComponent<RankListItemClick>().Photo;
	}
}
