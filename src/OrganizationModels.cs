/*
 * Defines the organization, course, activity, comment, student and teacher records and the result
 * shapes that bundle them. OrganizationModel combines one Organization with Photo, CourseBrief,
 * ActivityList and KechenModel.Kechen lists, while the smaller results each wrap a single record
 * or a row list of these same types. Comments come in two shapes: OrgCommet inside
 * OrgCommetAnyType groups, and OrgCommet_my inside MyCommentType lists. Nullable members keep null
 * apart from zero; plain value fields fall back to 0.
 */
using System;
using System.Collections.Generic;

public class OrganizationModel:ResultModel{
	public Organization org;
	public List<Photo> schoolPhotoList;
	public List<Photo> TeacherPhotoList;
	public List<Photo> ActivityPhotoList;
	public List<CourseBrief> courseBriefList;
	public List<ActivityList> ActivityList;
	public Nullable<int> colState;
	public Nullable<int> regState;
	public string status;
	/// <summary>
	/// Uses the nested KechenModel.Kechen type, not CourseBrief, so these rows take the shape of
	/// the course list rows.
	/// </summary>
	public List<KechenModel.Kechen> disCourseBriefList;
}

public class CourseBriefModel:ResultModel{
	public List<CourseBrief> rows;
}
public class AuditionCourceModel:ResultModel{
	/// <summary>
	/// Rows are ActivityList records, the same type used for an organization's activities.
	/// </summary>
	public List<ActivityList> rows;

}
public class TehuiKechenApplyStateModel:ResultModel{
	public Nullable<int> reg;
	public Nullable<int> regState;
}

public class CourseBriefDetailModel:ResultModel{
	public CourseBrief cb;
	public Nullable<int> colState;
}

public class AuditionCourceDetailModel:ResultModel{
	public ActivityList ac;
	public string orgName;
	public Nullable<int> colState;
	public Nullable<int> regState;
	public List<Teacher> list_tea;
}
/// <summary>
/// Counts and states here are plain ints, so absent values read 0 rather than null, unlike the
/// nullable states elsewhere in this file.
/// </summary>
public class ActivityDetailModel :ResultModel{
	public ActivityList oa;
	public string orgName;
	public int regCount;
	public int regState;
	public int gradeState;
	public int colState;
	public int star;
	public string phone;
}
public class ConSultationModel:ResultModel{
	public ConSultation reservationAdvisory;
}

public class StudentModel : ResultModel{
	public List<Student> rows;
}

public class OrgCommentsModel : ResultModel{
	/// <summary>
	/// Each of the three groups has its own total, rows and next value.
	/// </summary>
	public OrgCommetAnyType g;
	public OrgCommetAnyType n;
	public OrgCommetAnyType w;
}
public class OrgCommetAnyType{
	public Nullable<int> total;
	public List<OrgCommet> rows;
	public Nullable<int> next;
}
public class MyCommetModel:ResultModel{
	public MyCommentType o;
	public MyCommentType a;
}
public class MyCommentType{
	public List<OrgCommet_my> list;
	public int next;
}

#region 内部类
public class OrgCommet{
	public int id;
	public string title;
	public string content;
	public long commentTime;
	/// <summary>
	/// Scores are ints, unlike the float scores on activity comment rows, so a fractional score
	/// cannot be held.
	/// </summary>
	public int orgEnv;
	public int service;
	public int quality;
	public int cost;
	public long personId;
	public string img;
	public string name;

}
public class OrgCommet_my{
	public int id;
	public string title;
	public string content;
	public long ctime;
	public int orgEnv;
	public int service;
	public int quality;
	public int cost;
	public long pid;
	public long rid;
	public int status ;
	public string img ;
	public string name ;
}
#endregion
public class ConSultation{
	public long id;
	public long organizationId;
	public string name;
	public string phone;
	public long time;


}


/// <summary>
/// Mixes snake_case and camelCase members; grade_score and gradeScore are separate fields, so
/// filling one leaves the other unchanged.
/// </summary>
public class Organization{
	public long id;
	public string instruduction;
	public string brief;
	public string contact;
	public Nullable<int> status;
	public Nullable<long> parentId;
	public Nullable<double> longitude;
	public Nullable<double> latitude;
	public string teacher_instruduction;
	public string honour_instruduction ;
	public string addr;
	public Nullable<int> province;
	public Nullable<int> city;
	public Nullable<int> region;
	public string name;
	public string img;
	public string imgs;
	public Nullable<int> collect_count;
	public Nullable<float> grade_score;
	public Nullable<int> grade_count;
	/// <summary>
	/// gradeAve and gradeScore are non-nullable floats that read 0 when unset, while grade_score
	/// can be null.
	/// </summary>
	public float gradeAve;

	public string age_group;
	public string acq_type;
	public string keyword;
	public string profession_id;
	public Nullable<int> min_age;
	public Nullable<int> max_age;
	public long click;
	public Nullable<int> countStar;
	public Nullable<int> countPre;
	/// <summary>
	/// labelVip is a plain byte here but nullable in the search and course records.
	/// </summary>
	public byte labelVip;
	public float gradeScore;

}


public class Photo{
	public long id ;
	public Nullable<long> organization_id;
	public string img;
	public Nullable<long> group_id;
	 public Nullable<long> time ;
	/// <summary>
	/// The explicit parameterless constructor does nothing beyond the default field values.
	/// </summary>
	public  Photo(){
		
	}
}
////────────────────────────────

public class CourseBrief{

	/// <summary>
	/// Shared course record, reused by OrganizationModel, CourseBriefModel, CourseBriefDetailModel
	/// and MySpaceModel.
	/// </summary>
	public long id;
	public Nullable<long> organizationId;
	public string imgs;
	public string content;
	public string teacherName;
	public Nullable<long> startTime;
	public Nullable<long> endTime;
	public string onceDuration;
//每节课时长 //duration
	public Nullable<int> priceInt;
	//金额
	public Nullable<long> time;
	public Nullable<short> state;
	public Nullable<long> type;//1:课程;2:讲座
	public string duration;//duration
	/// <summary>
	/// totalPrice, duration and onceDuration are strings, so they must be parsed before any
	/// arithmetic.
	/// </summary>
	public string totalPrice;
	public string teacher_ids;
	public string addr;
	public Nullable<int> stuCount;//报名人数
	public Nullable<byte>	labelPre;//前
	public Nullable<byte> labelVip;//V认证
	public Nullable<int> form;//模式： 1试听  2特惠课程
	public string contact ;
	/// <summary>
	/// Coordinates are floats here but doubles in Organization; a float keeps about seven
	/// significant digits, so a value such as 116.397128 can shift in its sixth decimal place.
	/// </summary>
	public Nullable<float> latitude;
	public Nullable<float> longitude;

	//【活动详情————特会课程】的部分
	public Nullable<float> oldAmount;
	public Nullable<float> amount;
	public Nullable<int> discountType;
	 public Nullable<float> discount;
	 public string organizationName;
	 public Nullable<int> minAge;
	 public Nullable<int> maxAge;
	//特惠课程 
	 public string superiority;
	 public string preferential;
	 public Nullable<int> click;
	 public string img;//img
	public string name;
	public Nullable<int> colState;//收藏状态
}

public class ActivityList
{

	/// <summary>
	/// Shared activity record, used by OrganizationModel, AuditionCourceModel, both detail models
	/// and MySpaceModel.
	/// </summary>
	public long id;
	public Nullable<long> organizationId;
	public Nullable<long> activityId;
	public string organizationName;

	//活动标题
	public string title;
	//活动开始时间
	public Nullable<long>	startTime;
	//活动截止时间
	public Nullable<long>	endTime;
	public string addr;
	public string content;
	public string img;
	public string imgs;

	public string suitableObject;//class
    // 适合人群     //suitable_object
	public string goal; //目标
	public string insObj;//机构介绍
	/// <summary>
	/// type is a string, so the numbered kinds arrive as text such as "2" and must be compared as
	/// strings or parsed.
	/// </summary>
	public string type;//活动类型 1.风采展示 2.梦想之星 3.技能之星 

	public string detail;//detail
	public Nullable<float> gradeScore;//环境
	public Nullable<int> gradeCount;
	public Nullable<float> gradeAve ;//null= 0
	public Nullable<long> time;
	public Nullable<short> state;//当前状态 不需要展示

	public string teacherDetail; //师资力量
	public Nullable<int> numLimit;//报名人数
	public Nullable<long> professionId;
	public Nullable<int> minAge;
	public Nullable<int> maxAge;
	public string onceDuration; //每课时间  声乐  number_of_lessons
	public string teacherIds;
	public Nullable<byte> labelStar ;//是否有明星
	public Nullable<byte> labelPre;//是否有前
	public Nullable<byte> labelVip;//
	public Nullable<long> click;//浏览次数
}
////──────────────────────────────

public class Student{
	public long id;
	public long person_id;
	public string name;
	public Nullable<byte> sex;
	public string contact;
	public string speciality;
	public Nullable<int>	age;
	public Nullable<long> rank;//名次

	public string yiAge;
	public string img;
	public Nullable<long>	duration;//学习时长
	 

}
//────────────────────────────────

public class Teacher{
	/// <summary>
	/// organization_id can be null, while id is a plain long that reads 0 when unset.
	/// </summary>
	public long id;
	public Nullable<long> organization_id; 
	public string name;
	public string img;
	public string type;
	public string aptitude;//基本信息

	public string characteristics;//特点
}
 public class Registration{
 	/// <summary>
 	/// Unlike Person, birth here is a non-nullable long, so an unset birth reads 0.
 	/// </summary>
 	public long id;
 	public long personId;
 	public long relationId;
 	public string name;
 	
 	public string contact;
 	public string place;
 	public string speciality;
 	public Nullable<float> height;
 	public Nullable<float> weight;
 	public string yiAge;
 	public long birth;
 	public byte type;//类型 1活动报名（梦想和才艺） 2 社会公益 3 特惠课程  4勤学之星 5风采展示
 	public byte state;//报名状态 1通过 0未通过
 	public long time;
 	public Nullable<byte> sex;//0女 1男
 	public long regPlace; 
 	public string img;
 }
