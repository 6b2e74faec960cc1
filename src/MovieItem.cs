/*
 * Fills one video row from an ActivityVideo: its title, detail, issue number and creation date as
 * yyyy-MM-dd.
 */
using UnityEngine;
public class MovieItem : MonoBehaviour 
{
	ActivityVideo info;
    public UITexture photo;
	public UILabel title;
	public UILabel detail;
	public UILabel period;
	public UILabel time;

    public void SetInfo(ActivityVideo data)
    {
		info = data;
		title.text = info.title;
		detail.text = info.detail;
		period.text = "第" + info.period + "期";
		time.text = TimeUtil.GetDateTime (info.createTime).ToString ("yyyy-MM-dd");
	}
}
