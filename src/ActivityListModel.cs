using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 活动列表
/// </summary>
public class ActivityListModel : ResultModel
{
	public List<ActivityListItemData> rows;
	/// <summary>
	/// Activity list item; only state is a plain byte and reads as 0 when absent.
	/// </summary>
	public class ActivityListItemData{
		public Nullable<long> id;
		public string title;
		public Nullable<long> createTime;
		public string type;

		public string img;
		public Nullable<long>timeResult; 
		public Nullable<long> timeRace ;
		public Nullable<long>timeReg; //  赛事开始时间 
		public Nullable<byte>phase; //期数
		public string imgs;
		public Nullable<byte>labelStar; 



		public Nullable<byte>exportOrg; //导出机构 1 是 0否
		public string orgList;//导出的机构列表
		/// <summary>
		/// 1 allows sign-up and 0 does not.
		/// </summary>
		public Nullable<byte>isExportOrg; //  是否导出机构 1允许报名 0 不允许
		/// <summary>
		/// 1 means free sign-up and 0 means paid.
		/// </summary>
		public Nullable<byte>isFree; //  是否免费报名   1是 0 否
		public Nullable<float>amount;
		public byte state;
	}
}
