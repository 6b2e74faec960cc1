/*
 * Result holding a list of news rows; each row gives id, title, creation time, text, image, link
 * and owning activity id.
 */
using System.Collections.Generic;

public class ActivityNewsModels : ResultModel
{
    public List<ActivityNews> rows;
}

public class ActivityNews
{
    public long id;
    public string title;
    public long createTime;
    public string detail;
    public string img;
    public string detailUrl;
    public long activityId;
    public bool isFirst;//v3.5需求：是否第一条，语音布置（false）和视频布置（true）
}
