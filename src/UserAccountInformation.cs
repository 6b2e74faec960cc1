/*
 * Static, process-wide user and session state with no instance members: profile fields from login,
 * current location, city data and lists from the server. Other classes read and write the fields
 * directly; ObletroTool stores the device coordinates and cityList here, and its logout callback
 * clears the profile fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserAccountInformation {

		//这几个属性其实是Http测试用的 不用管他
		public static string initPagePath;
		public static string tempPagePath;

		//登录后得到的用户的所有信息
		public static bool isLogin=false;
		/// <summary>
		/// On logout id is reset to 0, while the nullable profile fields are reset to null.
		/// </summary>
		public static long id;
		public static string name;
		public static byte? sex;
		public static string contact;
		public static string address;
		public static string speciality;
		public static string yiAge;
		public static float? height;
		public static float? weight;
		public static long? birth;
		public static long? applyBirth;

		public static int year;
		public static int month;
		public static int day;

		public static int advantage;
		
		
		//用户头像地址
		public static string  faceImg;
		//用户所选城市
		public static string currentCityName;	
		//用户经纬度
		public static double? longitude;
		/// <summary>
		/// Both stay null until a position reply has been parsed successfully.
		/// </summary>
		public static double? latitude;

		//当前城市的所有ID
		public static long? cityId;
		//用户注册时的的位置（省,市,区三级用逗号间隔）
		public static long? regPlace;
		//用户注册时的的位置名称（●●省●●市●●区）●
		public static string placeName;
		//误区获取的后台20张图片的路由，暂时用于优惠券图片
		public static string groupUpImg;
		//城市信息用于搜索结果里面显示优惠信息URL等
		public static Dictionary<string, long> cityList;

		//用于临时存储要发布的活动信息时的类型，当用户点击弹出活动类型图片时  
		public static int? tempActType=null;

		//由后台返回的活动分类
		public static List<ActivityType> actTypeList; 
		//由后台返回的信息类目
		public static List<Profession> listProfession;

		//个人信息里面收藏信息、课程订单、结伴消息小红点
		//位置1，小红点总数 2，小红点中机构列表 3，活动小红点列表4，课程小红点列表
		public static Dictionary<int,List<string>> message;    
}
