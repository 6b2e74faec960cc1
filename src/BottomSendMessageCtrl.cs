/*
 * Drives the comment input bar of an Activity_Pinlun page and sends the typed text to it. Send
 * checks login and empty text, then runs the StringRule sensitive-word coroutine; its callback
 * either rejects the text or forwards it and resets the input. SetState switches the bar between
 * open and already-commented.
 */
using UnityEngine;
using Ionic.Zlib;
public class BottomSendMessageCtrl : MonoBehaviour
{
    public GameObject sendButton;

    public GameObject sendButtonBlue;

    public UIInput inputLabel;

    //降低耦合目标界面
    private Activity_Pinlun targePage;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(sendButton).onClick = Send;
    }
    /// <summary>
    /// 点击事件发送按钮
    /// </summary>
    /// <param name="obj"></param>
    void Send(GameObject obj)
    {
        // Nothing happens until SetTargetPage has supplied a page.
        if (targePage == null)
        {
            return;
        }
        if (!UserAccountInformation.isLogin)
        {
            YXFrame.Instanse().ShowMsgBox("请先登录");
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
            // Opens the login page 0.2 s after the message.
            Invoke("LevelInvoking", 0.2f);
            return;
        }
        if (inputLabel.value == string.Empty)
        {
            YXFrame.Instanse().ShowMsgBox("评论信息为空");
            return;
        }
        StartCoroutine(StringRule.CheckRule(inputLabel.value, CheckRuleCallBack));

    }
    private void LevelInvoking()
    {
        ObletroTool.ShowLoginpage();
    }
    private void CheckRuleCallBack()
    {
        // Reads the static result the coroutine left in StringRule; true means sensitive words
        // were found.
        if (StringRule.result == true)
        {
            YXFrame.Instanse().ShowMsgBox("包含敏感词汇!");
        }
        else
        {
            targePage.SendPinLun(inputLabel.value);
            inputLabel.value = "请输入评论信息";
        }
    }


    /// <summary>
    /// 设置目标界面
    /// </summary>
    /// <param name="page"></param>
    public void SetTargetPage(Activity_Pinlun page)
    {
        targePage = page;
    }

    public void SetState(int state)
    {
        // State 0 enables input and the normal button. Any other state locks the input and shows
        // the blue button.
        inputLabel.GetComponent<BoxCollider>().enabled = (state == 0);
        sendButton.SetActive(state == 0);
        sendButtonBlue.SetActive(!(state == 0));
        if (state == 1 && UserAccountInformation.isLogin)
        {
            inputLabel.value = "您已评论";
        }

    }


}
