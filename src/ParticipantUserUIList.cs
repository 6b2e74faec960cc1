/*
 * Fits the shared list to participants. It works out how many rows fit on screen, places the
 * empty-result notice and decides when to request the next page. It also passes each participant,
 * with the activity id that ParticipantUser set, to the row's ParticipantUserItemClick.
 */
using UnityEngine;

public class ParticipantUserUIList :UIList
{
    private ParticUser particUser;
    public long actId;
    
    #region 重载方法
    /// <summary>
    /// 每页显示数量
    /// </summary>
    /// <returns></returns>
    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo pageInfo = this.gameObject.transform.parent.GetComponent<YXPageInfo>();
        float panelPositionY = this.panel.transform.localPosition.y;

        float space = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
        // While the panel has moved less than 43 from its start, 43 is taken off the space and the
        // offset is added back. Example: bars leave 1080 and offset 0 gives 1037. With item height
        // plus gap at 100 that is 10 rows, and the remainder 37 is over 15, so the count is 11.
        if ((panelPositionY - this.panelStartY) < 43)
        {
            space = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight - 43+ (panelPositionY - this.panelStartY);
        }
        int number = (int)space / (oneItemHeight + oneItemVDistance);
        if (Mathf.Abs(space - number * (oneItemHeight + oneItemVDistance)) > 15f)
        {
            ++number;
        }
        return number;
    }
    protected override void SetEmptyResultUI()
    {
        if (this.searchResultEmptyUi == null) return;
        GameObject g = NGUITools.AddChild(gameObject, this.searchResultEmptyUi);
        // Places the notice half its height plus 30 below the list origin and hides the notice's
        // own sprite.
        g.transform.localPosition = new Vector3(0, -g.GetComponent<UIWidget>().height / 2 - 30);
        var spriteIt = g.GetComponent<UISprite>();
        spriteIt.enabled = false;
    }
    /// <summary>
    /// 下一页
    /// </summary>
    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        // True when the items past the first shown row number fewer than searchRows but at least
        // half of it. Example: searchRows 80, 100 items, one per line and start row 50 give 49,
        // which is under 80 and at least 40.
        return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows && requestDatas.Count - 1 - screenShowStartIndex * lineItemCount >= searchRows / 2;
    }
    /// <summary>
    /// Item数据
    /// </summary>
    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        particUser = (ParticUser)data;
        itemFrefab.GetComponent<ParticipantUserItemClick>().SetData(particUser, actId);//选手头像点击传参数actId(活动ID particUser.id(选手ID)
    }
    protected override UITexture ItemPrefabGetTexture(GameObject itemPrefab)
    {
        return itemPrefab.GetComponent<ParticipantUserItemClick>().Photo;
    }


    #endregion
}
