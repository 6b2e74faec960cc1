/*
 * Shows and toggles the collected state of one activity. ShowCollectState sets the id, icon and
 * flag; a click posts the activity id, and the reply's state picks the new flag. The first state
 * shown is kept so that CollectStatedChanged can report whether it ended up different.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 三个列表页顶部收藏功能
/// </summary>

public class CollectionTopBar : MonoBehaviour {

    bool isCollected = false;//状态默认设为未收藏
    long tempId = 0L;
    /// <summary>
    /// Stays 0 until ShowCollectState runs, so a click before then posts 0 as activityId.
    /// </summary>
    long ActId = 0;

    private bool firstGetState = false;
    private bool startCollectState;


    void OnClick()
    {
        DoRequestCollect();
    }
    //设置icon的图片显示
    public void ShowCollectState(long id,bool flag)
    {
        ActId = id;
        isCollected = flag;
        //当shoucang为true时
        if (isCollected)
        {
            this.gameObject.GetComponent<UISprite>().spriteName = "图标-试听-收藏";
        }
        else
        {
            this.gameObject.GetComponent<UISprite>().spriteName = "图标-试听-未收藏";
        }
        // Only the first call records the starting state. Later calls, including the one after
        // each server reply, leave it alone.
        if (!firstGetState )
        {
            firstGetState = true;
            startCollectState = isCollected;
        }
    }
    private void DoRequestCollect()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("activityId", ActId);
        Http.Post<ActCollectModel>(string.Empty, "activity/col.do", param, CollectsSuccCallback, FailCallback, ErrCallback);
    }
    private void CollectsSuccCallback(ActCollectModel result)
    {
        // State 0 means the activity is now collected, and any other value means it is not.
        if (result.state == 0)
        {
            YXFrame.Instanse().ShowMsgBox("收藏成功");
            isCollected = true;
        }
        else
        {
            YXFrame.Instanse().ShowMsgBox("取消收藏");
            isCollected = false;
        }
        ShowCollectState(ActId,isCollected);
    }

    protected void ErrCallback(string message)
    {
        if (message != null)
        {
            Debug.LogWarning(message);
        }
        else
        {
            Debug.LogError("message is null");
        }
    }
    /// <summary>
    /// 请求错误, 各种原因
    /// </summary>
    /// <param name="message"></param>
    protected void FailCallback(string message)
    {
        Debug.LogWarning(message);
    }
    /// <summary>
    /// 判断收藏的状态是否改变
    /// </summary>
    /// <returns></returns>
    public bool CollectStatedChanged()
    {
        // Example: shown as not collected and clicked once (state 0) gives true; a second click
        // gives false.
        return startCollectState != isCollected;
    }
}
