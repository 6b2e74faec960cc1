/*
 * Fills one row of the MyComment lists from an OrgCommet_my and lets the user open or delete that
 * comment. Init records the comment id and a type: 0 when all four ratings are nonzero and 3
 * otherwise, matching MyComment's tab types. When a delete succeeds, that type selects which list
 * loses the row and whose cache is dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class MyCommentItemClick : MonoBehaviour {

    /// <summary>
    /// 团或活动内容
    /// </summary>
    public UILabel CommentLabel;
    public UITexture HeadPhoto;

    //自己的昵称
    public UILabel Name;
    //时间
    public UILabel Time;
    //评论状态
    public UILabel State;
    //删除按钮
    public GameObject DeleteBtn;

    //团服务质量
    public SelectStar environment;
    //团软件设施
    public SelectStar service;
    //安全保障
    public SelectStar quality;
    //性价比
    public SelectStar valueOfMonety;

    MyComment script;
    
    /// <summary>
    /// 标记删除评论类型
    /// </summary>
    int type; 
    //评论的ID
    long id;
    public void Init(OrgCommet_my comm, MyComment s)
    {
        script = s;

        id = comm.id;
        CommentLabel.text = comm.content;
        // Dragging on the comment text scrolls the UIScrollView two levels up, the list that holds
        // this row.
        CommentLabel.gameObject.GetComponent<UIDragScrollView>().scrollView = gameObject.transform.parent.parent.GetComponent<UIScrollView>();
        // Only a comment with all four ratings set shows stars and counts as type 0; a single zero
        // rating makes it type 3 and leaves the stars unset.
        if ( comm.orgEnv != 0 && comm.service != 0 && comm.quality != 0 && comm.cost != 0)
        {
            environment.SetStarCount(comm.orgEnv);
            service.SetStarCount(comm.service);
            quality.SetStarCount(comm.quality);
            valueOfMonety.SetStarCount(comm.cost);
            type = 0;
        }
        else
        {
            type = 3;
        }

        Time.text = TimeUtil.GetDateTime(comm.ctime).ToString("yyyy-MM-dd");
        // Status 0 is shown as a success in teal; any other status is shown as not approved in
        // red.
        if (comm.status == 0)
        {
            State.text = "评论成功";
            State.color = new Color32(81, 210, 190, 255);
        }
        else
        {
            State.text = "审核未通过";
            State.color = new Color32(255, 0, 0, 255);
        }

        Name.text = comm.name;        
        // The detail view receives the date already formatted as yyyy-MM-dd.
        UIEventListener.Get(CommentLabel.gameObject).onClick = (GameObject x) =>
        {
            YXFrame.Instanse().ShowCommentDetail(comm.name, Time.text, comm.content);
        };
        UIEventListener.Get(DeleteBtn).onClick = DeleteComment;
    }   
    /// <summary>
    /// 删除评论
    /// </summary>
    void DeleteComment(GameObject go)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // The server identifies the comment to delete only by its id, sent as cid.
        data.Add("cid", id);
       
        Http.Post<ResultModel>(string.Empty, "comment/delete.do", data, new Http.HttpRequestSuccCallback<ResultModel>(DeleteSuccessCallBack), _FailCallback, _ErrCallback);
    }
    void DeleteSuccessCallBack(ResultModel result)
    {
        if (type == 0)
        {
            // The row's data index is looked up from this game object when the reply arrives, not
            // stored in Init.
            int index = script.commentUIList_org.GetDataIndexFromGameObject(gameObject);
            script.commentUIList_org.DeleteData(index);
            script.ReashCommentList(type);
        }
        else if (type == 3)
        {
            int index = script.commentUIList_activity.GetDataIndexFromGameObject(gameObject);
            script.commentUIList_activity.DeleteData(index);
            script.ReashCommentList(type);
        }
        
    }

    private void _FailCallback(string message)
    {
        // A null message is ignored; otherwise it is logged as a warning and shown in a message
        // box. _ErrCallback does the same.
        if (message != null)
        {
            Debug.LogWarning(message);
            if (this.gameObject != null)
            {
                YXFrame.Instanse().ShowMsgBox(message);
            }
        }
    }

    private void _ErrCallback(string message)
    {
        if (message != null)
        {
            Debug.LogWarning(message);
            if (this.gameObject != null)
            {
                YXFrame.Instanse().ShowMsgBox(message);
            }
        }
    }
}
