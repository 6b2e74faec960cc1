/*
 * Lists places. Visible rows are counted with a 9 margin while the panel is near its start, and
 * more data is asked for when under half a page remains. Each row gets its name, address, badge
 * and distance. Its id, name and map text go to the ItemInfo and PlaceItemClick on the row's
 * parent.
 */
using UnityEngine;

public class PlaceUIList : UIList
{
    private OrgPlace orgPlace;
    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo pageInfo = this.gameObject.transform.parent.GetComponent<YXPageInfo>();
        float panelPositionY = this.panel.transform.localPosition.y;
        float space = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
        // Same rule as the participant list but with 9. Offset 0 takes 9 off the space, and an
        // offset of 9 or more uses all of it.
        if (panelPositionY - panelStartY < 9)
        {
            space = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight - 9 + (panelPositionY - panelStartY);
        }
        int number = (int) space/(oneItemHeight + oneItemVDistance);
        
        if (Mathf.Abs(space - number * (oneItemHeight + oneItemVDistance)) > 15f)
        {
            ++number;
        }
        return number;
    }
    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows / 2;
    }
    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        orgPlace = (OrgPlace)data;
        //商家标题
        if (orgPlace.NAME.Length > 12)
        {
            // Names over 12 characters are cut to 12 plus "...", so a 15-character name shows its
            // first 12.
            itemFrefab.transform.FindChild("Name").GetComponent<UILabel>().text = orgPlace.NAME.Substring(0,12) + "...";
        }
        else
        {
            itemFrefab.transform.FindChild("Name").GetComponent<UILabel>().text = orgPlace.NAME;
        }
        
        itemFrefab.transform.FindChild("Address").GetComponent<UILabel>().text = orgPlace.addr;

        //是否是最佳认证商家(0：是，1：否)
        itemFrefab.transform.FindChild("renzheng").gameObject.SetActive(orgPlace.labelVip == 0);

        //传递参数
        ((ItemInfo)itemFrefab.transform.parent.GetComponent(typeof(ItemInfo))).ItemId = (int)orgPlace.id;
        ((ItemInfo)itemFrefab.transform.parent.GetComponent(typeof(ItemInfo))).value = orgPlace.NAME;
        ((PlaceItemClick)itemFrefab.transform.parent.GetComponent(typeof(PlaceItemClick))).openMapParam = orgPlace.latitude + "," + orgPlace.longitude + "," + orgPlace.NAME;

        //设置距离
        itemFrefab.transform.FindChild("Distance").GetComponent<UILabel>().text = ObletroTool.GetOrgDistance(orgPlace.longitude, orgPlace.latitude);
    }

}
