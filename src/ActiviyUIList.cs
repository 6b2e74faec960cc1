/*
 * Fills one row of a scrolling list of activities from search data and decides how many rows fit
 * on screen and when the next page should load. The base UIList calls the overrides.
 * GetScreenCanShowRowCount and PreRefreshCondition drive paging, and InitItemData builds each row.
 * SetEmptyResultUI adds a placeholder whose button opens the activity main page. A row click
 * passes the activity id, stored on the row by InitItemData, to the detail page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActiviyUIList : UIList
{
    /// <summary>
    /// Height of the header area above the list, set by SetListTopHight. GetScreenCanShowRowCount
    /// subtracts it from the visible height until the panel has scrolled past it.
    /// </summary>
    private int listTopHeight;

    private Color32 baoMingColor = new Color32(0xff, 0xb4, 0, 0xff);

    private Color32 jinxingzhongColor = new Color32(0x3B, 0xAC, 0x14, 0xff);

    private Color32 jieshuColor = new Color32(0x96, 0x96, 0x96, 0xff);

    private Color32 feiyongColor = new Color32(0x51, 0xD2, 0xBE, 0xff);

    private Color32 normalColor = new Color32(0x7A, 0x7A, 0x7A, 0xff);

    private Color32 nameColor = new Color32(0x4D, 0x4D, 0x4D, 0xff);

    /// <summary>
    /// 设置归属顶部Ui的高度
    /// </summary>
    /// <param name="height"></param>
    public void SetListTopHight(int height)
    {
        this.listTopHeight = height;
    }

    /// <summary>
    /// 设置结果为空的时候显示的ui
    /// </summary>
    protected override void SetEmptyResultUI()
    {
        if (this.searchResultEmptyUi != null)
        {
            try
            {
                GameObject resultUi =
                    NGUITools.AddChild(this.gameObject, this.searchResultEmptyUi);
                // Centres the placeholder vertically just under the list origin: half its own
                // height plus 30 pixels down.
                resultUi.transform.localPosition = new Vector3(0, -resultUi.GetComponent<UIWidget>().height / 2 - 30);
                UIEventListener.Get(resultUi.transform.FindChild("Btn").gameObject).onClick = MyPage_EmptyResultBtnClick;
            }
            catch (Exception ex)
            {
                // A missing UIWidget or "Btn" child throws here. The error is only logged, so the
                // list still opens without the placeholder.
                Debug.LogWarning(ex.Source + ":" + ex.Message);
            }
        }
    }

    private void MyPage_EmptyResultBtnClick(GameObject go)
    {
        PageJump.ToPage("Activity/ActivityMainPage", null, false, true);
    }

    /// <summary>
    /// 获取屏幕可以现实的data的条数
    /// </summary>
    /// <returns></returns>
    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo yxPageInfo = this.pageScript.gameObject.GetComponent<YXPageInfo>();
        var panelTopY = this.panel.transform.localPosition.y;
        var panelShowH = FrameConst.screenHeight - yxPageInfo.topbarHeight - yxPageInfo.bottombarHeight;
        if (panelTopY - this.panelStartY < this.listTopHeight)
        {
            // The header is still partly on screen, so only the part of it not yet scrolled away
            // is subtracted. Example: screen 1136, bars 128 and 98, header 300, scrolled 100 gives
            // 1136-128-98-300+100 = 710.
            panelShowH = FrameConst.screenHeight - yxPageInfo.topbarHeight - yxPageInfo.bottombarHeight - this.listTopHeight + (panelTopY - this.panelStartY); //listtop移动距离差
        }
        // Counts whole rows. With 710 visible and 170+10 per row: 710/180 = 3.
        int normal = (int)panelShowH / (this.oneItemHeight + this.oneItemVDistance);
        // A partial row taller than 15 pixels counts as one more row. In the example 710-540 = 170
        // > 15, so 4 rows. With 910 visible, 910-900 = 10, which stays 5 rows.
        if (Mathf.Abs(panelShowH - normal * (this.oneItemHeight + this.oneItemVDistance)) > 15)
        {
            normal++;
        }

        return normal;
    }

    /// <summary>
    /// 满足加载的条件
    /// </summary>
    /// <param name="screenShowStartIndex"></param>
    /// <returns></returns>
    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        // Asks for more data once fewer than half a page of loaded rows lies past the first
        // visible row. Example: 30 loaded, 20 per page, first visible index 20 gives 30-1-20 = 9 <
        // 10, so true.
        return this.requestDatas.Count - 1 - screenShowStartIndex < this.searchRows / 2;
    }

    /// <summary>
    /// 初始化item
    /// </summary>
    /// <param name="item"></param>
    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        var d = (SearchRequestModel.SearchOneData)data;
        itemFrefab.GetComponent<PreFabClickParamScript>()
            .SetClickParam(d.id, this.Click);

        ObletroTool.SetChildLabelText(itemFrefab, "ActivityName", d.name, false, 32);
        UILabel uiLabel;
        // Phase 0 is shown as sign-up with price and days left, phase 1 as in progress, and any
        // other value as ended. Phases 1 and above show news and video counts instead of a price.
        if (d.phase == 0)
        {
            uiLabel = ObletroTool.SetChildLabelText(itemFrefab, "LabelState", "报名中", true, 14);
            uiLabel.color = this.baoMingColor;
            ObletroTool.SetChildLabelText(itemFrefab, "LabelVarName", "费用：", true, 14);
            if (d.price == null)
            {
                // Writes the default back into the data object, so later renders of the same item
                // also see "0".
                d.price = "0";
            }
            uiLabel = ObletroTool.SetChildLabelText(itemFrefab, "LabelVarContent", d.price + "元", true, 14);
            ObletroTool.SetChildLabelText(itemFrefab, "LabelShipin", string.Empty, true, 14);
            ObletroTool.SetChildLabelText(itemFrefab, "LabelRest", "剩余：" + d.rest + "天", true, 14);
        }
        else
        {
            ObletroTool.SetChildLabelText(itemFrefab, "LabelVarName", "新闻：", true, 14);
            uiLabel = ObletroTool.SetChildLabelText(itemFrefab, "LabelVarContent", string.Empty + d.newsCount, true, 14);
            uiLabel.color = this.normalColor;
            ObletroTool.SetChildLabelText(itemFrefab, "LabelShipin", "视频：" + d.videoCount, true, 14);
            if (d.phase == 1)
            {
                uiLabel = ObletroTool.SetChildLabelText(itemFrefab, "LabelState", "进行中", true, 14);
                uiLabel.color = this.jinxingzhongColor;
                ObletroTool.SetChildLabelText(itemFrefab, "LabelRest", "剩余：" + d.rest + "天", true, 14);
            }
            else
            {
                uiLabel = ObletroTool.SetChildLabelText(itemFrefab, "LabelState", "已结束", true, 14);
                uiLabel.color = this.jieshuColor;
                ObletroTool.SetChildLabelText(itemFrefab, "LabelRest", string.Empty, true, 14);
            }
        }
        // Both timestamps must have values; .Value throws on a null start or end time.
        var s = TimeUtil.GetDateTime(d.start_time.Value);
        var e = TimeUtil.GetDateTime(d.end_time.Value);
        
        // Month and day are not zero-padded, so a date renders like Y-3-5.
        ObletroTool.SetChildLabelText(itemFrefab, "LabeTime", "时间："+s.Year+"-"+s.Month+"-"+s.Day+"~"+e.Year+"-"+e.Month+"-"+e.Day, true, 14);
        GameObject sprite=itemFrefab.transform.Find("SpriteStar").gameObject;
        // The star sprite is visible only when star is 0.
        sprite.SetActive(d.star == 0);
       
    }

    private void Click(GameObject obj)
    {
        var pageArgs = new Dictionary<string, object>();
        pageArgs.Add("id", obj.GetComponent<PreFabClickParamScript>().GetClickParam());
        YXFrame.Instanse().ToPage("ActivityDetail/ActivityDetail2", pageArgs);
    }
}
