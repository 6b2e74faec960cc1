/*
 * List behaviour for the news page: it sizes the visible window below the banner and tab strip,
 * prefetches near the end, and fills each row with a truncated label and a click target.
 */
using UnityEngine;

public class YixunzixunList_UIList : UIList
{

    /// <summary>
    /// Sums to 383; until the panel has moved this far, the part not yet moved is subtracted from
    /// the visible height.
    /// </summary>
    const int listTopHeight = 100 + 3 + 210 + 70;//此项列表UI中Topbar下有图片有标签


    protected override void SetEmptyResultUI()
    {
    }

    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo topAndBottombar = pageScript.gameObject.GetComponent<YXPageInfo>();
        float panelCurrmentY = panel.transform.localPosition.y;
        float showHeight = FrameConst.screenHeight - topAndBottombar.topbarHeight
            - topAndBottombar.bottombarHeight;
        if (panelCurrmentY - panelStartY < listTopHeight)
        {
            showHeight = FrameConst.screenHeight - topAndBottombar.topbarHeight - topAndBottombar.bottombarHeight
                - listTopHeight + (panelCurrmentY - panelStartY);
        }
        int count = (int)showHeight / (oneItemHeight + oneItemVDistance);
        if (Mathf.Abs(showHeight - count * (oneItemHeight + oneItemVDistance)) > 15)
        {
            count++;
        }
        return count;
    }

    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        return (requestDatas.Count - 1 - screenShowStartIndex * lineItemCount) < (searchRows / 2);
    }


    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        Yixunzixun vo = (Yixunzixun)data;
        // Labels longer than 20 characters keep their first 20 and gain "...", so a 25-character
        // 【type】title shows 20 characters plus the dots.
        if (("【" + vo.type + "】" + vo.title).Length > 20)
            itemFrefab.transform.GetChild(0).GetComponent<UILabel>().text = ("【" + vo.type + "】" + vo.title).Substring(0, 20) + "...";
        else
            itemFrefab.transform.GetChild(0).GetComponent<UILabel>().text = "【" + vo.type + "】" + vo.title;
        itemFrefab.GetComponentInChildren<YixunzixunListItemClick>().SetUrl(vo.title, vo.path);
    }
}
