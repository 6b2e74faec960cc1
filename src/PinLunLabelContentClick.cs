/*
 * Handles clicks on one comment row. A click on the content shows the whole comment through
 * YXFrame, once SetTextParam has supplied the name, time and content. A click on the photo opens
 * the commenter's space by id, or asks a logged-out user to log in.
 */
using UnityEngine;

public class PinLunLabelContentClick : MonoBehaviour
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


    public GameObject Photo;

    public long id;

	// Use this for initialization
	void Start()
	{
        // The handlers are bound in Start, so Photo must be assigned before Start runs.
        UIEventListener.Get(this.gameObject).onClick = Click;
        UIEventListener.Get(this.Photo).onClick = this.JumpToSpace;
	}
	
	// Update is called once per frame
	void Update()
	{
	}

    //设置点击后展示数据的数据
    public void SetTextParam(string name, string time, string content)
    {
        this.name = name;
        this.time = time;
        this.content = content;

    }

    private void Click(GameObject obj)
    {
        //如果参数有空的跳过
        if (name == null || time == null || content == null)
        {
            // Until SetTextParam has supplied all three values, clicks do nothing.
            return;
        }
        YXFrame.Instanse().ShowCommentDetail(this.name, this.time, this.content);

    }

    /// <summary>
    /// 设置人脸照片的的点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void JumpToSpace(GameObject go)
    {
        if (UserAccountInformation.isLogin)
        {
            //跳转到个人主页
            var arg = new System.Collections.Generic.Dictionary<string, object>();
            arg.Add("id", this.id);
            PageJump.ToPage("Mine/MySpace", arg);
        }
        else
        {
            YXFrame.Instanse().ShowMsgBox("请先登录");
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
            // The login page opens 0.2 seconds after the message and the button sound.
            this.Invoke("LevelInvoking", 0.2f);
            return;
        }
    }

    private void LevelInvoking()
    {
        ObletroTool.ShowLoginpage();
    }



}
