/*
 * Search result shapes: SearchHotOrgModel, a general list whose rows mix organization and course
 * fields, and three list results over ACHttpModel, CBHttpModel and ORHttpModel. Both nested row
 * classes are named SearchOneData but are separate types, reached as
 * SearchHotOrgModel.SearchOneData and SearchRequestModel.SearchOneData. Most row fields are
 * nullable, so null means absent rather than zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

///热门机构模型
public class SearchHotOrgModel : ResultModel{
	public List<SearchOneData> rows;
	/// <summary>
	/// Mirrors Organization in camelCase, e.g. teacherInstruduction for teacher_instruduction, adds
	/// lastIndexTime and makes labelVip nullable; click is the only non-nullable value.
	/// </summary>
	public class SearchOneData{
		public Nullable<long> id ;
		public string instruduction;
		public string brief;
		public string contact;
		public Nullable<byte>  status;
		public Nullable<long>  parentid;
		public Nullable<double> longitude;
		public Nullable<double> latitude;
		public string teacherInstruduction;
		public string honourInstruduction;
		public string addr;
		public Nullable<int>  province;
		public Nullable<int>  city;
		public Nullable<int>  region;
		public string name;
		public string img;
		public string imgs;
		public Nullable<int>  collectCount;
		public Nullable<float> gradeScore; //grade_score
		public Nullable<int>  gradeCount;
		public Nullable<float>  gradeAve;
		public string ageGroup;
		public string acqType;
		public string keyword;
		public string professionId;
		public Nullable<int>  minAge;
		public Nullable<int>  maxAge;
		/// <summary>
		/// lastIndexTime is a string, so any time comparison needs parsing first.
		/// </summary>
		public string lastIndexTime;
		public Nullable<byte>  labelVip;
		public Nullable<int>  countPre;
		public Nullable<int>  countStar;
		public long click;
	}
}

///一般搜索模型 机构 课程 
public class SearchRequestModel : ResultModel{
	public List<SearchOneData> rows;

	public class SearchOneData{
		public Nullable<long> id ;
		/// <summary>
		/// Location comes as one latlng string, unlike the separate coordinates in the other search
		/// rows.
		/// </summary>
		public string latlng;
		public string address;
		public string name;
		public string orgName;
		/// <summary>
		/// The price appears twice: priceInt as a nullable int and price as a string.
		/// </summary>
		public Nullable<int> priceInt;
		public Nullable<double> dist; 
		public string duration;
		public string contact;
		public string img;
		public Nullable<long> click;
		public Nullable<int> vip;
		public Nullable<int> pre;
		public Nullable<int> star;
		public Nullable<int> cpre;
		public Nullable<long> start_time;
		public Nullable<long> end_time;
		public Nullable<int> cstar;
		public string price;

		public Nullable<int> newsCount;
		public Nullable<int> videoCount;

		public Nullable<int> phase;
		public Nullable<int> rest;
		//此处开始为机构新增字段！  机构专用
		public Nullable<float> oldAmount;
		public Nullable<float> amount;
		public Nullable<int> discountType;
		public Nullable<float> discount;

	}
}

/// <summary>
/// Wraps ACHttpModel rows; CBRequesthModel and ORRequesthModel follow the same single-list shape.
/// </summary>
public class ACSearchRequestModel : ResultModel{
	public List<ACHttpModel> rows;
}
public class CBRequesthModel : ResultModel{
	public List<CBHttpModel> rows;
}
public class ORRequesthModel : ResultModel{
	public List<ORHttpModel> rows;
}
//ac 免费试听
public class ACHttpModel{
	/// <summary>
	/// id is a plain long while organization_id is nullable, so a row can have no organization, but
	/// its id reads 0 when unset.
	/// </summary>
	public long	 id;
	public Nullable<long>  organization_id ;

public string organizationName ;
public string onceDuration;

public string name;
	public string addr;
	public string content;
	public string img;
	public string imgs;
	public Nullable<double> longitude;
	public Nullable<double> latitude;

}
//cb 课程
public class CBHttpModel{
	/// <summary>
	/// Price, totalPrice and duration are strings here, unlike priceInt in CourseBrief.
	/// </summary>
	public string organizationName;
	public long id;
	public Nullable<long>organization_id ;

public string name ;
    public string img;
    public string imgs;
    public string content;
	public string onceDuration;
	public string price;
	public string duration;
	public string totalPrice ;
	public string addr;
public Nullable<double> longitude;
public Nullable<double> latitude;
}
//or 机构模弄模型
public class ORHttpModel{
	/// <summary>
	/// Uses the snake_case names of Organization, but grade_ave is nullable where Organization's
	/// gradeAve is not.
	/// </summary>
	public long id ;
	public string instruduction;
	public string brief;
	public string contact;
	public Nullable<int>	status;
	public Nullable<long>	parentId;
	public Nullable<double>	longitude;
	public Nullable<double>	latitude;
	public string teacher_instruduction;
	public string honour_instruduction;
	public string addr;
	public Nullable<int>	province;
	public Nullable<int>	city;
	public Nullable<int>	region;
	public string name;
	public string img;
	public string imgs;
	public Nullable<int>	collect_count;
	public Nullable<float>	grade_score; //grade_score
	public Nullable<int>	grade_count;
	public Nullable<float>	grade_ave;
	public string age_group;
	public string acq_type;
	public string keyword;
	public string profession_id;
	public Nullable<int>	min_age;
	public Nullable<int>	max_age;
}
