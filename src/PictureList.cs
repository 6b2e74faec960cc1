/*
 * Fits the shared list to activity pictures. Rows are counted against the screen minus the top bar
 * only, and each item gets its id on the click script and a tint by phase. While an item updates,
 * its star and bottom background are hidden. Once the main texture is shown, the background
 * returns and the star appears only for labelStar 0.
 */
using UnityEngine;


public class PictureList : UIList
{
    protected override void SetEmptyResultUI()
    {
    }

    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo pageInfo = this.pageScript.gameObject.GetComponent<YXPageInfo>();
        float panelPositionY = this.panel.transform.localPosition.y;
        float space = FrameConst.screenHeight - pageInfo.topbarHeight;
        // space is truncated to int before the division, and a remainder above 15 adds one partly
        // visible row.
        int number = (int)space / (oneItemHeight + oneItemVDistance);
        if (Mathf.Abs(space - number * (oneItemHeight + oneItemVDistance)) > 15f)
        {
            ++number;
        }
        return number;
    }
    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        // Asks for more once fewer than half of searchRows items lie past the first shown row.
        // Example: searchRows 20, 30 items and start 20 give 9, which is under 10.
        return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows / 2;
    }
    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        ActivityListModel.ActivityListItemData activityData = (ActivityListModel.ActivityListItemData)data;
        ActivityPictureListItemClick itemClick = itemFrefab.GetComponentInChildren<ActivityPictureListItemClick>();
        // Value throws when id is null.
        itemClick.SetId(activityData.id.Value);
        UITexture textureMain = itemFrefab.transform.FindChild("TextureMain").GetComponent<UITexture>();
        if (textureMain != null)
        {
			// Phase 2 dims the picture to 0.4 grey, and any other phase, or none, shows it at full
			// white. Both branches set the same pressed color, and the white branch also resets
			// rows reused from a phase 2 item.
			if (activityData.phase != null&&activityData.phase==2)
            {
                textureMain.color = new Color(0.4f, 0.4f, 0.4f);
                textureMain.gameObject.GetComponent<WidgetPressColor>().SetColor(new Color(0.4f, 0.4f, 0.4f), new Color(0.9f, 0.8f, 0.6f));
            }
            else
            {
                textureMain.color = new Color(1f, 1f, 1f);
                textureMain.gameObject.GetComponent<WidgetPressColor>().SetColor(new Color(1f, 1f, 1f), new Color(0.9f, 0.8f, 0.6f));
            }
        }
    }

    /// <summary>
    /// 更新item前屏蔽一些不必要的信息
    /// </summary>
    /// <param name="itemObject"></param>
    protected override void BeginUpdateItem(GameObject itemObject)
    {
        UITexture texture = itemObject.GetComponentInChildren<UITexture>();
        if (texture != null)
        {
            texture.transform.FindChild("SpriteStar").gameObject.SetActive(false);
        }
        // 标题不显示
        itemObject.transform.FindChild("SpriteBottomBg").gameObject.SetActive(false);
    }

    /// <summary>
    /// item全部显示出来
    /// </summary>
    /// <param name="itemObject"></param>
    protected override void AfterShowMainTexture(GameObject itemObject, object itemData)
    {
        itemObject.transform.FindChild("SpriteBottomBg").gameObject.SetActive(true);
        // Here itemData is the UIListItemDataStruct wrapper, not the raw data that InitItemData
        // receives.
        var labelStar = ((ActivityListModel.ActivityListItemData)((UIListItemDataStruct)itemData).data).labelStar;
        UITexture texture = itemObject.GetComponentInChildren<UITexture>();
        if (texture != null)
        {
            texture.transform.FindChild("SpriteStar").gameObject.SetActive(labelStar!= null&&labelStar==0);
        }
    }
}
