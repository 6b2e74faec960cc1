using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 附近活动的数据模型.
/// </summary>
public class PlatActivityDetail : ResultModel {
	/// <summary>
	/// Activity detail reply; regState 0 means not signed up, 1 signed up and 2 sign-up limited.
	/// </summary>
	public Activity activity;
	public int news;
	public int timePhase;
	public List<RankStudy> regList;
	public List<RankStudy> rankList;
	public long commentsCount;
	public long time;
	//分享使用
	public string sn;
	public List<OrgPlace> orgList;
	//报名数据
	public int regState;//0 未报名 1报名  2限制报名
}

public class RankStudy {
	public long id;
	public string img;

	public int rank;//名次
}
#region 子item
/// <summary>
/// Activity record; the state codes are listed in the comment above isFree.
/// </summary>
public class Activity{
	public long id;
	public string title;
	public long createTime;
	public string type;
	public string img;
	public long timeResult;//结果公布时间
	public long timeRace;
	public long timeReg;//活动开始时间
	public byte phase;
	public string imgs;
	public byte labelStar;
	public byte exportOrg;
	public string orgList;
	/// <summary>
	/// 1 means schools are exported and 0 means they are not.
	/// </summary>
	public byte isExportOrg;//是否导出机构 1  0 
	
	//活动状态0发布 1待审核 2审核未通过 3报名中 4选手直播中 5投票中 6投票结束 9删除 10 下架
	public byte isFree;
	public Nullable<float> amount;
	public byte state;
}
#endregion
