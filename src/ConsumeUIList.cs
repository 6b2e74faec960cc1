/*
 * List adapter for consumption records, laid out like the comment list. Visible rows come from the
 * screen height minus the page bars, and more data is requested when loaded rows past the view
 * fall under half of searchRows. Each row's MyConsumeInfo goes to ConsumeItemClick along with the
 * MyConsume page.
 */
using UnityEngine;

public class ConsumeUIList : UIList
{
    public MyConsume script;
    private MyConsumeInfo consumeInfo;

    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo pageInfo = gameObject.transform.parent.GetComponent<YXPageInfo>();
        float panelPos = panel.transform.localPosition.y;
        float viewAreaHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
        if (panelPos - panelStartY < 0)
        {
            viewAreaHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight + (panelPos - panelStartY);
        }

        int screenShowRowCount = (int)(viewAreaHeight / (oneItemHeight + oneItemVDistance));
        if (Mathf.Abs(viewAreaHeight - screenShowRowCount * (oneItemHeight + oneItemVDistance)) > 15)
        {
            screenShowRowCount += 1;
        }
        return screenShowRowCount;
    }

    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        // Example: 30 loaded, start row 20, one item per line and searchRows 20 give 30 - 1 - 20 =
        // 9 < 10, so true.
        return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows / 2;
    }

    protected override bool PreRefreshPriorityCondition()
    {
        return true;
    }

    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        consumeInfo = (MyConsumeInfo)data;
        itemFrefab.transform.GetComponent<ConsumeItemClick>().Init(consumeInfo,script);
    }

    protected override UITexture ItemPrefabGetTexture(GameObject itemPrefab)
    {
        return itemPrefab.transform.GetComponent<ConsumeItemClick>().img;
    }
}
