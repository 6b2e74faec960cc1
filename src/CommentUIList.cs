/*
 * Adapts UIList to comment rows. It sizes the visible row count from the screen and bar heights,
 * asks for more data when few loaded rows remain below the view, and hands each row's OrgCommet_my
 * to MyCommentItemClick.
 */
using UnityEngine;

public class CommentUIList : UIList
{
    public MyComment script;
    private OrgCommet_my commetInfo;

    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo pageInfo = gameObject.transform.parent.GetComponent<YXPageInfo>();
        float panelPos = panel.transform.localPosition.y;
        float viewAreaHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
        // When the panel sits below its start position, the overlap is taken off the view height.
        if (panelPos - panelStartY < 0)
        {
            viewAreaHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight + (panelPos - panelStartY);
        }

        int screenShowRowCount = (int)(viewAreaHeight / (oneItemHeight + oneItemVDistance));
        // A leftover of more than 15 counts as one more row. Example: 1030 over 200-high rows
        // gives 5, remainder 30, so 6.
        if (Mathf.Abs(viewAreaHeight - screenShowRowCount * (oneItemHeight + oneItemVDistance)) > 15)
        {
            screenShowRowCount += 1;
        }
        return screenShowRowCount;
    }

    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows / 2;
    }

    protected override bool PreRefreshPriorityCondition()
    {
        return true;
    }

    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        commetInfo = (OrgCommet_my)data;
        itemFrefab.transform.GetComponent<MyCommentItemClick>().Init(commetInfo,script);
    }

    protected override UITexture ItemPrefabGetTexture(GameObject itemPrefab)
    {
        return itemPrefab.transform.GetComponent<MyCommentItemClick>().HeadPhoto;
    }

}
