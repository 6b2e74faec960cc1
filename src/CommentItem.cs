/*
 * Fills one comment row with the commenter's name, the comment text, four star ratings and an
 * avatar, all taken from an OrgCommet. Tapping the text opens the comment detail. Tapping the
 * avatar opens that person's space if the user is logged in, and otherwise shows a message and
 * then the login page.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class CommentItem : MonoBehaviour
{

    public UILabel CommentLabel;
    public UITexture HeadPhoto;
    public UILabel Name;
    public SelectStar environment;
    public SelectStar service;
    public SelectStar quality;
    public SelectStar valueOfMonety;

    /// <summary>
    /// Holds the commenter's personId from Init, so JumpToSpace can pass it when the avatar is
    /// tapped.
    /// </summary>
    private long id;

    public void Init(OrgCommet comm)
    {
        id = comm.personId;
        CommentLabel.text = comm.content;
        // Dragging the text scrolls the list only if this item sits exactly two levels below a
        // UIScrollView.
        CommentLabel.gameObject.GetComponent<UIDragScrollView>().scrollView = this.gameObject.transform.parent.parent.GetComponent<UIScrollView>();
        environment.SetStarCount(comm.orgEnv);
        service.SetStarCount(comm.service);
        quality.SetStarCount(comm.quality);
        valueOfMonety.SetStarCount(comm.cost);
        StartCoroutine(DownLoadPic.GetImg(comm.img, HeadPhoto, null, null));
        Name.text = comm.name;
        UIEventListener.Get(CommentLabel.gameObject).onClick = (go) =>
        {
            YXFrame.Instanse().ShowCommentDetail(comm);

        };
        //点击头像
        UIEventListener.Get(HeadPhoto.gameObject).onClick = JumpToSpace;

    }
    //跳转至个人空间，传参为id
    private void JumpToSpace(GameObject go){
        if (UserAccountInformation.isLogin)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("id", id);
            PageJump.ToPage("Mine/MySpace", dic, false, true);//跳转到个人空间.
        }
        else
        {
            YXFrame.Instanse().ShowMsgBox("请先登录");
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
            // Invoke finds LevelInvoking by its name string, so renaming that method stops the
            // login page from opening after the 0.2 second delay.
            Invoke("LevelInvoking", 0.2f);
        }
    }

    private void LevelInvoking()
    {
        ObletroTool.ShowLoginpage(null);
    }
}
