/*
 * Runs the two-button footer of a detail page. SetButtonType sets each button's label and
 * clickability from its ButtonType. Hint acts on the stored right type, which opens a consult
 * page, opens a sign-up page, or sends a pay request whose response opens the order page. Phone
 * dials telephonenumber after a login check. The data dictionary is shared page state that Hint
 * and the pay callback read and change, so it must be set before Hint runs for the sign-up and pay
 * types.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrgDetailsBottom : MonoBehaviour {

    public enum ButtonType
    {
        DianhuaZixun = 0, YuyueZixun = 1, KechenBaoming = 2, KechenYibaomin = 3, TehuiKechenBaoming = 4, TehuiKechenNoPay = 5, TehuiKechenBaomingZhifuFinished = 6
    }

    private ButtonType leftButtonType;
    /// <summary>
    /// Because of this default, Hint takes the consult branch even if SetButtonType was never
    /// called.
    /// </summary>
    private ButtonType rightButtontype = ButtonType.YuyueZixun;

    public string telephonenumber;

    public Dictionary<string, object> data;

    public UILabel leftButtonLabel;
    public UILabel rightButtonLabel;
    public GameObject leftButton;
    public GameObject rightButton;

    public void SetButtonType(ButtonType left, ButtonType right)
    {
        leftButtonType = left;
        rightButtontype = right;

        leftButtonLabel.text = GetTypeText(left);
        rightButtonLabel.text = GetTypeText(right);

        SetButtonCanClick(leftButton, left);
        SetButtonCanClick(rightButton, right);
    }

    private void SetButtonCanClick(GameObject objButton,ButtonType type)
    {
        BoxCollider c = objButton.GetComponent<BoxCollider>();
        // Only the two already-signed-up types disable the collider; every other type stays
        // clickable.
        if (type == ButtonType.TehuiKechenBaomingZhifuFinished || type == ButtonType.KechenYibaomin)
        {
            c.enabled = false;
        }
        else
        {
            c.enabled = true;
        }
    }

    private string GetTypeText(ButtonType type)
    {
        switch (type)
        {
            case ButtonType.DianhuaZixun:
                return "电话咨询";
            case ButtonType.YuyueZixun:
                return "预约咨询";
            case ButtonType.TehuiKechenBaoming:
                return "报名";
            case ButtonType.KechenBaoming:
                return "报名";
            case ButtonType.TehuiKechenNoPay:
                return "支付";
            case ButtonType.TehuiKechenBaomingZhifuFinished:
                return "已报名支付";
            case ButtonType.KechenYibaomin:
                return "已报名";
            // Every defined member is handled above, so only an undefined cast value gets a null
            // label.
            default:
                return null;
        }
    }

	/// <summary>
	/// Both branches delay by 0.2 seconds through Invoke with a method name string, so renaming
	/// PhoneInvoking or LevelInvoking silently breaks the call.
	/// </summary>
	public void Phone()
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		
		//登录后才能访问的
		if (UserAccountInformation.isLogin)
		{
			Invoke("PhoneInvoking", 0.2f);
		}
		else
		{
			YXFrame.Instanse().ShowMsgBox("请先登录后再拨打电话");
			SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
			// 设置0.2秒延迟
			Invoke("LevelInvoking", 0.2f);
		}
		
		
		
	}
	
	private void LevelInvoking(){
		//进入登录界面
		ObletroTool.ShowLoginpage (null);
	}

	/// <summary>
	/// Dispatches only on the right button's type. DianhuaZixun and the two signed-up types match
	/// no branch and do nothing.
	/// </summary>
	public void Hint()
	{
		if (rightButtontype == ButtonType.YuyueZixun)
		{
            // If data is null, the consult tap does nothing.
            if (data != null)
            {
                YXFrame.Instanse().ToPage("Org/OrgDetail2.0/ConSultation", data);
            }
		}
        else if(rightButtontype == ButtonType.TehuiKechenBaoming || rightButtontype == ButtonType.KechenBaoming)
        {
            // 没有登陆状态
            if (!UserAccountInformation.isLogin)
            {
                YXFrame.Instanse().ShowMsgBox("请先登录后再报名");
                // 设置延时跳转到登录界面
                SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
                Invoke("LevelInvoking", 0.2f);
                return;
            }
            // 跳转到报名界面
			data.Remove("applyInterface");
            // Together with the Remove before it, this overwrites any existing applyInterface. Add
            // alone would throw on a duplicate key, and Remove on a missing key simply returns
            // false.
            data.Add("applyInterface", "courseBrief/reg.do");
            YXFrame.Instanse().ToPage("Org/ApplyOrg/ApplyOrg", data);
        }
        else if (rightButtontype == ButtonType.TehuiKechenNoPay)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // data["orderInfoPageParam"] must be a Dictionary<string, object> containing
            // "activityId", which is sent to the server as courseId.
            param.Add("courseId", ((Dictionary<string, object>)data["orderInfoPageParam"])["activityId"]);
            // The callback reads data again when the response arrives, so it uses whatever data
            // holds at that moment.
            Http.Post<ActivitySnModel>(string.Empty, "courseBrief/pay.do", param, GetOrderInfoSuccCallback);
        }
	}

    private void GetOrderInfoSuccCallback(ActivitySnModel result)
    {
        if (result.result == 1)
        {
			Dictionary<string, object> param = (Dictionary<string, object>)data["orderInfoPageParam"];
			// Keys already present are kept, not overwritten. For example, on a second pay tap
			// with the same dictionary, the sn from the first response stays.
			if (!param.ContainsKey("sn"))
			{
                param.Add("sn", result.sn);
			}
			if (!param.ContainsKey("pageType"))
			{
				param.Add("pageType", 1);
			}
            YXFrame.Instanse().ToPage("Payment/OrderInfo", param);                  
        }
        else
        {
            YXFrame.Instanse().ShowMsgBox("获取订单失败");
        }
    }
	
	
	private void  PhoneInvoking()
	{
        // Only null is rejected; an empty number is still passed to CallAndroidFunction.
        if (telephonenumber != null)
        {
            UIRootInit.rootInstance.CallAndroidFunction("Phone", telephonenumber);
        }
        else
        {
            YXFrame.Instanse().ShowMsgBox("未能获取到电话号码");
        }
    }
}
