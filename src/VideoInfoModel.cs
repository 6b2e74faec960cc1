/*
 * Lists VideoInfo rows with title, path, images and a non-nullable publishTime; the explicit empty
 * constructor adds no setup.
 */
using System.Collections.Generic;

/// <summary>
/// 我的页面视频版块获取的数据.
/// </summary>
public class VideoInfoModel : ResultModel{

	public VideoInfoModel (){	
	
	}
	public List<VideoInfo> rows;
}

public class VideoInfo{
	public long id;
	public string title;
	public string detail;
	public string period;
	public long publishTime;
	public string img;
	public string topImg;
	public string path;
}
