/*
 * Wraps a list of ActivityVideo rows; each row ties a title, image and path to an activityId.
 */
using System.Collections.Generic;

//直播，视频档
public class ActivityVideoModel : ResultModel{
	public List<ActivityVideo> rows;
}

public class ActivityVideo{
	public long id;
	public string title;
	public long createTime;
	public string period;//URL 存储URL地址或 文件ID
	public string detail;
	public string img;
	public string path;
	public long activityId;		
}
