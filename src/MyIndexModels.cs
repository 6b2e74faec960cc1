/*
 * Two result shapes: MyIndexModel with nested study-time and week-rank records plus fan and
 * attention counts, and OrgModel listing Org rows. MySpaceModel reuses both nested records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyIndexModel : ResultModel
{
    public StudyTimeInfo step ;
	public WeekRank last;
	public long fansCount;
	public long attentionCount;

	//────────────────────
	public class StudyTimeInfo{
		public long time;
		public long first;
	}
	public class WeekRank {
		/// <summary>
		/// These null initializers equal the default, so a new WeekRank starts with all three
		/// values empty.
		/// </summary>
		public Nullable<long> rank =null;
		public Nullable<long> rankUpdate= null;
		public Nullable<long> rate = null;
	}
}

public class OrgModel :ResultModel
{
	public List<Org>rows;

	//──────────────────────────────

	#region 子item
	//在此界面中也该是机构实体类
	public class Org{
		public long id;
		public string name;
		public string img;
		public string addr;
		public Nullable<int>labelVip; 
		public double longitude;
		public double latitude;
		public long click;
		public Nullable< long> countPre;
		public Nullable<long> countStar ;
	}

	#endregion
}
