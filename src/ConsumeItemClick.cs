/*
 * Fills one consumption-record row and handles its buttons. Init picks the id for navigation,
 * shortens long names, formats the order date, and sets the pay and delete buttons and the status
 * label from the record's state. Clicks then open a detail page, go to payment, or post a delete.
 * After a delete on the unpaid tab, the row is also removed from the MyConsume list and that list
 * is refreshed.
 */
using UnityEngine;
using System.Collections.Generic;
public class ConsumeItemClick : MonoBehaviour
{
    public long id;
    public UILabel name;
    public UILabel orgName;
    public UILabel time;
    public UILabel amount;
    public UILabel type;
    public UITexture img;
    public GameObject payBtn;
    public GameObject deleteBtn;
    private string sn;
    private MyConsumeInfo consumeInfo;
    private long pageType;
    /// <summary>
    /// Holds the tab type of the owning MyConsume page, copied in Init. It is not the record's own
    /// state.
    /// </summary>
    private int state;
    private MyConsume script;

    void ItemClick(GameObject go)
    {
        Dictionary<string,object> dic = new Dictionary<string,object>();
        dic.Add("id", id);
        // goodsType 0 opens the activity detail page and 1 opens the course detail page; other
        // types do nothing.
        if (consumeInfo.goodsType==0)
        {
            YXFrame.Instanse().ToPage("ActivityDetail/ActivityDetail2", dic, false);
        }
        else if (consumeInfo.goodsType == 1)
        {
            YXFrame.Instanse().ToPage("Org/CourseDetail2.0/CourseDetail2.0", dic, false);
        }
    }

    public void Init(MyConsumeInfo info,MyConsume s)
    {
        script = s;
        // The navigation id is activityId for goodsType 0 and relationId for any other type.
        if (info.goodsType==0)
        {
            id = (long)info.activityId;
        }
        else
        {
            id = (long)info.relationId;
        }
        sn = info.sn;
        consumeInfo = info;
        // Names over 12 characters keep the first 12 plus an ellipsis, so a 15-character name
        // shows 12 characters and "...".
        if (info.name.Length > 12)
        {
            name.text = info.name.Substring(0,12)+"...";
        }
        else
        {
            name.text = info.name.ToString();
        }
        // The org row is shown only for a non-empty orgName and hidden otherwise.
        if (!string.IsNullOrEmpty(info.orgName))
        {
            orgName.transform.parent.gameObject.SetActive(true);
            if (info.orgName.Length > 12)
            {
                orgName.text = info.orgName.Substring(0,12)+"...";
            }
            else
            {
                orgName.text = info.orgName.ToString();
            }
        }
        else if(info.orgName==null || info.orgName == string.Empty)
        {
            orgName.transform.parent.gameObject.SetActive(false);
            
        }
        amount.text = info.amount.ToString();
        // Without an order time, the label keeps whatever text it already had.
        if (info.orderTime != null)
        {
            time.text = TimeUtil.GetDateTime((long)info.orderTime).ToString("yyyy-MM-dd");
        }
        state = (int)script.consumeType;
        // State 1 is unpaid and keeps pay and delete available; 2 (paid) and 3 (deleted) hide
        // both. Any other value leaves the buttons and the label unchanged.
        switch (info.state)
        {
            case 1:
                payBtn.SetActive(true);
                deleteBtn.SetActive(true);
                type.text = "待支付";
                type.color = new Color32(255, 0, 0, 255);
                break;
            case 2:
                payBtn.SetActive(false);
                deleteBtn.SetActive(false);
                type.text = "已支付";
                type.color = new Color32(81, 210, 190, 255);
                break;
            case 3:
                payBtn.SetActive(false);
                deleteBtn.SetActive(false);
                type.text = "已删除";
                type.color = new Color32(255, 0, 0, 255);
                break;
        }
        UIEventListener.Get(payBtn).onClick = JumpToPay;
        UIEventListener.Get(deleteBtn).onClick = DeleteInfo;
        UIEventListener.Get(transform.parent.gameObject).onClick = ItemClick;
    }

    private void JumpToPay(GameObject go)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("sn", sn);
        data.Add("title", consumeInfo.name);
        data.Add("amount", consumeInfo.amount);
        data.Add("type",2);
        data.Add("activityId", id);
        PageJump.ToPage("Payment/OrderInfo", data, false, true);
    }
    private void DeleteInfo(GameObject go)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        // Deletes by the record's own id, not by the navigation id.
        param.Add("id", consumeInfo.id);
        Http.Post<ResultModel>(string.Empty, "Orders/delete.do", param, DeleteSuccessCallBack, FailCallback, ErrCallback);
    }

    private void DeleteSuccessCallBack(ResultModel result)
    {
        YXFrame.Instanse().ShowMsgBox("删除成功");
        payBtn.SetActive(false);
        deleteBtn.SetActive(false);
        type.text = "已删除";
        type.color = new Color32(255, 0, 0, 255);
        // Only on the unpaid tab is the row dropped from the list; on other tabs it stays, now
        // marked deleted.
        if (state == (int)ConsumeTypeEnum.NoPay)
        {
            int index = script.consumUIList.GetDataIndexFromGameObject(gameObject);
            script.consumUIList.DeleteData(index);
            script.ReashNoPayList();
        }
    }

    private void FailCallback(string message)
    {
        Debug.LogError(message);
    }

    private void ErrCallback(string message)
    {
        Debug.LogError(message);
    }

}
