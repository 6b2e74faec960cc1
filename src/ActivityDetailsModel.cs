using System.Collections.Generic;

public class ActivityDetailsModel : ResultModel
{
    public string actName;
    public string actContact;
    public long? actId;
    public long? city;          //城市
    public float? amount;         //金额
    public string phase;        //活动期数
    public int? minAge;         //最小年龄
    public int? maxAge;         //最大年龄
    public int? share;          //活动详情分享量
    public int? collect;        //收藏数量
    public int? plimit;         //限定人数
    public int? click;          //点击数（浏览量）
    public string imgs;
    public string img;             //图片地址
    public List<TimeList> timeList;     //报名截止时间list
    public string title;          //活动标题
    /// <summary>
    /// Example: a value of 1 means the registration time has passed.
    /// </summary>
    public int? colState;       //报名状态 （1,2,3,4,5，值为1---区报名时间过期）
    public string detailUrl;
    /// <summary>
    /// 1 means no extra fields are needed, 2 means they are required.
    /// </summary>
    public string regField;     //是否需要注册用户额外填写信息标志 值为1：不需要；值为2：需要
    public int? news;           //资讯条数
    public int? end;            //是否已经结束
    public int? exportOrg;      //是否可显示导出按钮
}
