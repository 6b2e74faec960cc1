/*
 * Shows one related activity and, when clicked, opens the activity detail page for its id.
 */
using UnityEngine;
using System.Collections.Generic;
public class SimilarActItemInfo : MonoBehaviour {

	public UITexture Img;
	public UILabel ActName;
	public UILabel ActTime;
	public UILabel ActState;
	public UILabel ActNews;
	public UILabel ActVideo;
	long ActId;

	public void SetItemDate(SimilaAct info)
    {
		ActId = info.id;
		// Fields missing from the data leave their label as it was, so a reused row can keep old
		// text.
		if (info.title != null) {
			ActName.text = info.title;
		}
		if (info.startTime != null && info.endTime != null) {
			ActTime.text = TimeUtil.GetDateTime((long)info.startTime).ToString("yyyy-MM-dd")
				+"～"+TimeUtil.GetDateTime((long)info.endTime).ToString("yyyy-MM-dd");
		}
		if (info.phase != null) {
			ActState.text = info.phase;
		}
		if (info.newsCount != null) {
			ActNews.text = info.newsCount.ToString();
		}
		if (info.videoCount != null) {
			ActVideo.text = info.videoCount.ToString();
		}
		if (info.img != null) {
			StartCoroutine(DownLoadPic.GetImg(info.img, Img, null, null));	
		}
    }

	/// <summary>
	/// NGUI sends OnClick to the object whose collider was clicked; the page receives the id as a
	/// long under "id".
	/// </summary>
	void OnClick()
    {
		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add ("id", ActId);
		PageJump.ToPage("ActivityDetail/ActivityDetail2",data);
    }
}
