/*
 * Feedback page. Apply reads and trims the input, rejects empty text, then runs
 * StringRule.CheckRule as a coroutine. Its callback reads StringRule.result, and only when that is
 * false does it jump to the consult page with the content, type 2 and a prompt.
 */
using System.Collections.Generic;
using UnityEngine;

public class Feedback : YXPage
{
    public GameObject Value;    
    private string content;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("意见反馈");
        AddTopBarChild("TopBtnBack");        
    }

    public void Apply()
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);        
        content = Value.GetComponent<UIInput>().value;
        content = content.Trim();
        // Trimming first means input made only of whitespace is rejected as well.
        if (content == string.Empty)
        {
            YXFrame.Instanse().ShowMsgBox("输入的内容不能为空!");
            return;
        }
        StartCoroutine(StringRule.CheckRule(content, CheckRuleCallBack));        
    }

    private void OnEnable()
    {
        // Clearing on each enable means reopening the page shows an empty box with the hint text
        // in its first child label.
        Value.GetComponent<UIInput>().value = null;        
        Value.transform.GetChild(0).GetComponent<UILabel>().text = "请在此输入您的宝贵意见哦！";
    }

    // callBack
    private void CheckRuleCallBack()
    {        
        if (StringRule.result==true)
        {            
            YXFrame.Instanse().ShowMsgBox("包含敏感词汇!");
            return;
        }
            
        Dictionary<string, object> d = new Dictionary<string, object>();       
        d.Add("Content", content);		
        d.Add("Type", 2);
		d.Add("prompt", "以下是你给艺讯的建议信息：");
        PageJump.ToPage("Org/OrgConsult/OrgConsult 2", d);		
    }
}
