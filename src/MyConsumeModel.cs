using System;
using System.Collections.Generic;

public class MyConsumeModel : ResultModel{
	/// <summary>
	/// One page of my orders; next marks the following page.
	/// </summary>
	public List<MyConsumeInfo> list;
	public int next;
}

public class MyConsumeInfo{
	public Nullable<long> activityId;//活动ID 
	public long id; //资产记录ID 
	public Nullable<long> relationId ;//关联ID 
	public Nullable<int> goodsType; //商品类型 1.活动,2.课程,3.特惠课程 
	public string orgName;

	/// <summary>
	/// 1 unpaid, 2 paid, 3 not promoted, 4 deleted; the numbers are not in order of meaning.
	/// </summary>
	public long state;//状态 1.未支付,2.已支付,4删除,3未推广 
	public string sn;//订单号 
	public Nullable<long> orderTime;//报名时间
	/// <summary>
	/// Amount actually paid.
	/// </summary>
	public Nullable<float> amount; //实际支付金额 
	public string name;//活动或课程名称
	public string aimg;//资源封面
}
