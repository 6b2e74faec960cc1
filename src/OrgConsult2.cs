/*
 * Previews feedback text and submits it once. OnOpen picks a mode from "Type": mode 1 prepares a
 * request carrying organizationId, and mode 2 shows a prompt and prepares an empty request.
 * Confirm requires login, then posts the shown text to the organization or platform feedback
 * endpoint. Either success callback swaps Button1 for Button2, so the next press reaches Confirmed
 * instead of posting again.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrgConsult2 : YXPage
{
    public UILabel Content;
    public UILabel prompt;
    public GameObject Button1;
    public GameObject Button2;
    public Dictionary<string, object> need;
    public Dictionary<string, object> need2;
    private int type;

	public override void OnOpen(Dictionary<string, object> data = null)
	{
        // Needs "Type" as a boxed int; any other value leaves both requests null and makes Confirm
        // do nothing.
        type = (int)data["Type"];
        switch (type)
        {
            case 1:
                need = new Dictionary<string, object>();
                need.Add("organizationId", data["organization_id"]);
                break;
            case 2:
                // Mode 2 also requires a "prompt" entry.
                prompt.text = data["prompt"].ToString();
                need2 = new Dictionary<string, object>();
                break;
            default:
                break;
        }
        // "Content" is required for every mode.
        Content.text = data["Content"].ToString();
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("信息预览");
    }


    void Update()
    {

    }//Update
    public void Confirm()//确认按钮
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (!UserAccountInformation.isLogin)
        {
            YXFrame.Instanse().ShowMsgBox("请先登录！");
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
            // The login page opens 0.2 s later through Invoke, which calls LevelInvoking by name.
            base.Invoke("LevelInvoking", 0.2f);
            return;
        }
        switch (type)
        {
            case 1:
                Debug.LogError(Content.text);
                // "Content" is set, not added, so a Confirm after a failed send sends again; the
                // success callbacks swap in Button2, which routes to Confirmed.
                need["Content"] = Content.text;
                Http.Post<Conust_1HttpGetModel>(string.Empty, "feedbackOrg/feedbackOrgAdd.do", need, CH1SuccedCallBack, FailCallback, ErrCallback);
                Debug.LogError("Conust_1HttpGetModel");
                break;
            case 2:
                Debug.LogError(Content.text);
                need2["Content"] = Content.text;
                // Platform feedback carries only the text, since need2 starts empty.
                Http.Post<Conust_2HttpGetModel>(string.Empty, "feedbackPlatform/feedbackPlatfromAdd.do", need2, CH2SuccedCallBack, FailCallback, ErrCallback);
                Debug.LogError("Conust_2HttpGetModel");
                break;
            default:
                break;
        }
    }
    private void LevelInvoking()
    {
        ObletroTool.ShowLoginpage(null);
    }
    public void CH1SuccedCallBack(Conust_1HttpGetModel result)
    {
        Debug.Log("1");
        Button2.SetActive(true);
        Button1.SetActive(false);
        YXFrame.Instanse().ShowMsgBox("提交成功");
    }
    public void CH2SuccedCallBack(Conust_2HttpGetModel result)
    {
        Debug.Log("2");
        Button2.SetActive(true);
        Button1.SetActive(false);  
        YXFrame.Instanse().ShowMsgBox("提交成功");
    }
    public void Cancle()//返回按钮
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);      
       YXFrame.Instanse().Back() ;
    }
    /// <summary>
    /// Reached only after a successful submit, and it posts nothing.
    /// </summary>
    public void Confirmed()
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        YXFrame.Instanse().ShowMsgBox("不可重复提交");       
    }
}
