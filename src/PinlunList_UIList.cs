/*
 * Fills comment rows. InitItemData writes the name, a floor-and-age line and the content, and
 * hands the commenter id and the texts to the row's PinLunLabelContentClick. It also hooks the
 * row's texture to FaceClick. The age comes from commentTime read as milliseconds.
 */
using UnityEngine;

public class PinlunList_UIList : UIList
{
    /// <summary>
    /// 发表评论的用户名）
    /// </summary>
    private string name;

    /// <summary>
    /// 发表评论的时间
    /// </summary>
    private string time;

    /// <summary>
    /// 评论的内容
    /// </summary>
    private string content;

    /// <summary>
    /// 人id
    /// </summary>
    private long personId;


    protected override void SetEmptyResultUI()
    {
    }

    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo pageInfo = this.pageScript.gameObject.GetComponent<YXPageInfo>();
        float panelPositionY = this.panel.transform.localPosition.y;
        float space = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
        int number = (int)space / (oneItemHeight + oneItemVDistance);
        if (Mathf.Abs(space - number * (oneItemHeight + oneItemVDistance)) > 15f)
        {
            ++number;
        }
        return number;
    }
    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        // The next page is wanted once fewer than half of searchRows items remain past the first
        // shown row.
        return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows / 2;
    }
    //往Item里面赋值
    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        ActivityPinlunModel.ActivityPinLunItemData comment = (ActivityPinlunModel.ActivityPinLunItemData)data;
        // personId and the name, time and content fields are overwritten by each item, so they
        // hold the values of the item initialized last. FaceClick logs that id.
        this.personId = comment.personId;
        ObletroTool.SetChildLabelText(itemFrefab, "LabelName", comment.name);

        itemFrefab.transform.FindChild("LabelContent").GetComponent<PinLunLabelContentClick>().id = comment.personId;
        //评论楼层数
        string floorTime = "第" + comment.floor + "楼   发表于";
        //计算时间差
        long commentTime = comment.commentTime;

        // 86400000 ms is one day. Example: 90000000 gives 1 day, 7200000 gives 2 hours and 600000
        // gives 10 minutes. Exactly 3600000 falls to the minute branch and shows 60. Integer
        // division drops the remainder.
        if (commentTime >= 86400000)
        {
            //大于1天
            commentTime = commentTime / 86400000;
            floorTime = floorTime + commentTime + "天前";
        }
        else if (commentTime > 3600000)
        {
            //大于1小时
            commentTime = commentTime / 3600000;
            floorTime = floorTime + commentTime + "小时前";
        }
        else
        {
            //小于1小时
            commentTime = commentTime / 1000 / 60;
            floorTime = floorTime + commentTime + "分钟前";
        }

        ObletroTool.SetChildLabelText(itemFrefab, "LabelFloorAndTime", floorTime);
        ObletroTool.SetChildLabelText(itemFrefab, "LabelContent", comment.content, false, 27);

        //赋值
        this.name = comment.name;
        this.time = floorTime;
        this.content = comment.content;

        //添加一个点击事件面板上添加PinLunLabelContentClick脚本
        var lable = itemFrefab.transform.FindChild("LabelContent").gameObject;
        // Gives the click script the same texts, and its Click shows them as the comment detail.
        lable.GetComponent<PinLunLabelContentClick>().SetTextParam(comment.name, floorTime, comment.content);

        UIEventListener.Get(itemFrefab.GetComponentInChildren<UITexture>().gameObject).onClick = FaceClick;

    }

    private void FaceClick(GameObject obj)
    {
        P.LogGreen("click face id = " + this.personId);


    }

}
