/*
 * Shows an order's number, title and amount from the open data and lets the user pay for it with
 * Alipay or WeChat. Each pay button disables its own collider, posts the order sn and activity id
 * to an endpoint picked by pageType, and on success hands the returned payment fields to native
 * code through CallAndroidFunction. WeChat errors or failures trigger one repeat post.
 * CheckOrderState queries the order, shows the mask, and three seconds after any reply hides it
 * and goes back to backToPage. BeforeClose returns updateList, which grows to four endpoints once
 * payment is confirmed.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderInfo : YXPage
{
    public UILabel No;
    public UILabel Content;
    public UILabel Price;
    public GameObject mask;

    // 活动id
    private long activityID;

    // 支付宝支付按键
    private GameObject btn_aliPay;

    // 微信支付按键
    private GameObject btn_wxPay;

    // 返回跳转页面
    private int backToPage;

    // 更新的列表
    private List<string> updateList;

    // 页面类型
    private OrderInfoPageType pageType = OrderInfoPageType.ActivityPay;

    public override void OnOpen(Dictionary<string, object> data)
    {
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("订单支付");

        base.OnOpen(data);
        // The pay buttons are looked up by name in the scene rather than assigned in the
        // inspector.
        btn_aliPay = GameObject.Find("Btn_alipay");
        btn_wxPay = GameObject.Find("Btn_wx");
        No.text = ((string)data["sn"]).ToString();
        Content.text = (string)data["title"];
        // A null amount unboxes to an empty float? and prints as an empty string.
        Price.text = ((float?)data["amount"]).ToString();
        // Unboxing needs the stored value to be exactly a long; a boxed int here throws
        // InvalidCastException.
        activityID = (long)data["activityId"];
        backToPage = (int)data["type"];
        if (data.ContainsKey("pageType"))
        {
            // Without this key the page stays ActivityPay; any other value routes both pay methods
            // to the course endpoints.
            pageType = (OrderInfoPageType)data["pageType"];
        }

        UIEventListener.Get(btn_aliPay).onClick = OnAliPay;
        UIEventListener.Get(btn_wxPay).onClick = OnWxPay;

        // Starts with one endpoint; PaySuccessCallBack replaces it with four when the order is
        // paid.
        updateList = new List<string>();
        updateList.Add("activity/role.do");
    }
    void OnWxPay(GameObject go)
    {
        // The collider stays off until a callback re-enables it, which blocks repeat clicks during
        // the request.
        btn_wxPay.GetComponent<BoxCollider>().enabled = false;
        DoWxPost();
        
    }

    private void DoAliPost()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        // Both branches send the same parameters and differ only in endpoint.
        if (pageType == OrderInfoPageType.ActivityPay)
        {
            param.Add("activityId", activityID);
            param.Add("sn", No.text);
            Http.Post<AliOrderModel>(string.Empty, "activity/pay/al.do", param, OnAliSuccessCallBack, OnAliFailCallback, OnAliErrCallback);
        }
        else
        {
            param.Add("activityId", activityID);
            param.Add("sn", No.text);
            Http.Post<AliOrderModel>(string.Empty, "courseBrief/al.do", param, OnAliSuccessCallBack, OnAliFailCallback, OnAliErrCallback);
        }
        
        YXFrame.Instanse().ShowMsgBox("获取订单信息中");
    }

    /// <summary>
    /// Alipay has no retry: error and failure both show the message and re-enable the button.
    /// </summary>
    void OnAliErrCallback(string message)
    {
        YXFrame.Instanse().ShowMsgBox(message);
        btn_aliPay.GetComponent<BoxCollider>().enabled = true;
    }

    void OnAliFailCallback(string message)
    {
        YXFrame.Instanse().ShowMsgBox(message);
        btn_aliPay.GetComponent<BoxCollider>().enabled = true;
    }

    void OnAliSuccessCallBack(AliOrderModel result)
    {
        Debug.LogWarning(result.msg);
        // The server's msg is passed as is to the native alipay call, and the button is re-enabled
        // as soon as it is handed off.
        UIRootInit.rootInstance.CallAndroidFunction("alipay", result.msg);
        btn_aliPay.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Starts true and is cleared by the first WeChat error or failure, so only one repeat post is
    /// ever made.
    /// </summary>
    bool wxCtyOnceMoreAgain = true;
    private void DoWxPost()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        if (pageType == OrderInfoPageType.ActivityPay)
        {
            param.Add("activityId", activityID);
            param.Add("sn", No.text);
            Http.Post<WOrderModel>(string.Empty, "activity/pay/wx.do", param, OnWXSuccessCallBack, OnFailCallBack, OnErrCallBack);
        }
        else  // 课程
        {
            param.Add("activityId", activityID);
            param.Add("sn", No.text);
            Http.Post<WOrderModel>(string.Empty, "courseBrief/wx.do", param, OnWXSuccessCallBack, OnFailCallBack, OnErrCallBack);
        }
        
        YXFrame.Instanse().ShowMsgBox("获取订单信息中");
    }

    void OnErrCallBack(string message)
    {
        Debug.LogError(message);
        // Trace: first error finds the flag true and posts again; if that also errors the flag is
        // false and the button is re-enabled.
        if (wxCtyOnceMoreAgain)
        {
            DoWxPost();
            YXFrame.Instanse().ShowMsgBox("将会再次尝试连接一次");
        }
        else
            btn_wxPay.GetComponent<BoxCollider>().enabled = true;

        wxCtyOnceMoreAgain = false;
    }

    void OnFailCallBack(string message)
    {
        Debug.LogError(message);
        if (wxCtyOnceMoreAgain)
        {
            DoWxPost();
            YXFrame.Instanse().ShowMsgBox("将会再次尝试连接一次");
        }
        else
            btn_wxPay.GetComponent<BoxCollider>().enabled = true;

        wxCtyOnceMoreAgain = false;
    }

    void OnWXSuccessCallBack(WOrderModel result)
    {
        // The seven fields go into the array in this fixed order for the native wxpay call.
        object[] message = new object[7];
        message[0] = result.appid;
        message[1] = result.noncestr;
        message[2] = result.package;
        message[3] = result.partnerid;
        message[4] = result.prepayid;
        message[5] = result.sign;
        message[6] = result.timestamp;
        
        Debug.LogWarning(result.appid + ";" + result.noncestr + ";" + result.package + ";" + result.partnerid + ";" + result.prepayid + ";" + result.sign + ";" + result.timestamp);
        UIRootInit.rootInstance.CallAndroidFunction("wxpay", message);
        btn_wxPay.GetComponent<BoxCollider>().enabled = true;
    }

    void OnAliPay(GameObject go)
    {
        btn_aliPay.GetComponent<BoxCollider>().enabled = false;
        DoAliPost();
    }

    public void CheckOrderState(string s)
    {
        mask.SetActive(true);
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("sn", No.text);
        // All three callbacks schedule HideMask, so every state check ends by leaving this page.
        Http.Post<OrderStateModel>(string.Empty, "Orders/query.do", param, PaySuccessCallBack, PayFailCallBack, PayErrCallBack);
    }

    void PayErrCallBack(string message)
    {
        // Invoke calls by method name, so renaming HideMask would break this without a compile
        // error.
        Invoke("HideMask", 3);
        mask.GetComponentInChildren<UILabel>().text = message;
    }

    void PayFailCallBack(string message)
    {
        Invoke("HideMask", 3);
        mask.GetComponentInChildren<UILabel>().text = message;
    }

    void PaySuccessCallBack(OrderStateModel result)
    {
        Invoke("HideMask", 3);
        // "2" marks a paid order and "1" a failed one; any other value leaves the label as it was.
        if (result.joinState == "2")
        {
            updateList = new List<string>();

            updateList.Add("payLog/my.do");
            updateList.Add("activity/role.do");
            updateList.Add("courseBrief/role.do");
            updateList.Add("courseStudent/liststudent.do");

            mask.GetComponentInChildren<UILabel>().text = "付款成功";
        }
        else if (result.joinState == "1")
        {
            mask.GetComponentInChildren<UILabel>().text = "支付失败";
        }
    }

    void HideMask()
    {
        mask.SetActive(false);
        // Hiding the mask also navigates back to the page number read from the "type" entry.
        YXFrame.Instanse().BackToPage(backToPage);
    }

    public override List<string> BeforeClose()
    {
        if(updateList != null)
        {
            return updateList;
        }
        return null;
    }

}
