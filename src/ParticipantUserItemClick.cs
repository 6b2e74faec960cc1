/*
 * Binds one participant to its row. SetData fills the name and description labels, loads the photo
 * when an image is given, and makes a photo click open the participant detail page with the
 * activity id and participant id.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticipantUserItemClick : MonoBehaviour
{
    /// <summary>
    /// 选手姓名
    /// </summary>
    public UILabel UserName;
    /// <summary>
    /// 选手描述
    /// </summary>
    public UILabel Detail;
    /// <summary>
    /// 选手头像
    /// </summary>
    public UITexture Photo;

    private long actId;
    private ParticUser particUser;

    /// <summary>
    /// Item数据
    /// </summary>
    public void SetData(ParticUser info,long id)
    {
        // These are kept for UserFaceClick. Assigning onClick replaces any earlier handler, so
        // calling SetData again on a reused row does not stack handlers.
        actId = id;
        particUser = info;

        UserName.text = info.name;
        Detail.text = info.phase;

        if (info.img != null)
        {
            // When img is null, no download starts.
            StartCoroutine(DownLoadPic.GetImg(info.img, this.Photo, null, null));
        }
        //点击选手头像 传参数 跳转到选手个人介绍页面
        UIEventListener.Get(this.Photo.gameObject).onClick = UserFaceClick;
    }
    /// <summary>
    /// 选手头像点击跳转
    /// </summary>
    /// <param name="go"></param>
    private void UserFaceClick(GameObject go)
    {
        Dictionary<string, object> pDict = new Dictionary<string, object>();
        pDict.Add("activityId", actId);
        pDict.Add("playerId", particUser.id);

        PageJump.ToPage("Activity_XuanshouXiangqingPage", pDict);
    }
}
