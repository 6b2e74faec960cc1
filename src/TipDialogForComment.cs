/*
 * Fills a comment dialog from an OrgCommet or from plain strings, placing the name label above the
 * comment text and the time label below it.
 */
using UnityEngine;

public class TipDialogForComment : MonoBehaviour {
    public UILabel Name;
    public UILabel Time;
    public UILabel CommentDetail;

    OrgCommet data;

    public void ShowCommentDetail(OrgCommet comm) {
        data=comm;
        CommentDetail.text=comm.content;

        Name.text=comm.name+":";
        // Name sits 100 units above the comment's top edge: its y is the comment's centre y plus
        // half its height, plus 100.
        Name.transform.localPosition=new Vector3(-300f, CommentDetail.gameObject.transform.localPosition.y+CommentDetail.height/2+100f, 0);

        // commentTime is converted by TimeUtil and shown as year-month-day hours:minutes:seconds.
        Time.text=TimeUtil.GetDateTime(comm.commentTime).ToString("yyyy-MM-dd HH:mm:ss");

        Time.transform.localPosition=new Vector3(300f, CommentDetail.gameObject.transform.localPosition.y-CommentDetail.height/2-100f, 0);
    }

    public void ShowCommentDetail(string name, string time, string content) {
        CommentDetail.text=content;
        Name.text=name;
        Name.transform.localPosition=new Vector3(-300f, CommentDetail.gameObject.transform.localPosition.y+CommentDetail.height/2+100f, 0);
        Time.text=time;
        Time.transform.localPosition=new Vector3(300f, CommentDetail.gameObject.transform.localPosition.y-CommentDetail.height/2-100f, 0);
    }

    public void HideDialog() {
        gameObject.SetActive(false);
    }
}
