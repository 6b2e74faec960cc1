/*
 * Holds search filters and reply handlers as static fields shared across pages: a caller sets the
 * fields and callbacks, calls Search, and raises page to fetch the next batch. ResetDefalult
 * returns every field to its starting value, callbacks included, so handlers must be assigned
 * after a reset. Search reads only these fields, taking the city from cityId here rather than from
 * UserAccountInformation, and posts them to search/q.do through Http.Post.
 */
using UnityEngine;
using System.Collections.Generic;


public class Search_Org_Course_Experience_Activity_Param
{
		/// <summary>
		/// Handlers for the search/q.do reply; null until a caller assigns them.
		/// </summary>
		public static Http.HttpRequestSuccCallback<SearchRequestModel> succCallback = null;
		public static Http.HttpRequestFailCallback failCallback = null;
		public static Http.HttpRequestErrorCallback errorCallback =null;
		
		/// <summary>
		/// Must be set before Search, which otherwise shows an error and posts nothing.
		/// </summary>
		public static long? cityId=null;
		public static int? activityType = null;
		public static int? free = null;
		public static int? star = null;
		public static int? phase=null;
		public static int? age=null;
		public static int? subjectId = null;
		public static string order = null;
		public static string keyWord = null;
		public static int? price = null;//价格
		public static int? form = null;//班级形式
		public static int? dis = null;//附近距离
		/// <summary>
		/// Sent as rows; reset to 50, the same value as ObletroTool.searchRows.
		/// </summary>
		public static int searchRows=50;
		public static int page=1;
		/// <summary>
		/// "pact" makes Search send the activity type and leave out position and distance.
		/// </summary>
		public static string searchType="org";
	

		/// <summary>
		/// Restores the same values the fields start with.
		/// </summary>
		public static void ResetDefalult(){
			succCallback=null;
			errorCallback=null;
			failCallback=null;
			
			page=1;
			searchRows=50;
			searchType="org";

			cityId=null;
			subjectId=null;
			free = null;
			star = null;
			phase=null;
			order = null;
			keyWord =null;
			price = null;
			form =null;
			dis = null;
			age = null;
			activityType = null;
		}

		public static void Search(bool useCache=false){

				// A new search (page 1) clears the list first, so the page named ActivityListPage(Clone)
				// must exist or this line throws before any request is sent; later pages are appended.
				if(page==1) ObletroTool.ClearChildren(GameObject.Find ("ActivityListPage(Clone)").GetComponent<ActivityListPage>().listContainer);
				Dictionary<string,object> searchParam=new Dictionary<string, object>();
				long? cityId=Search_Org_Course_Experience_Activity_Param.cityId;
				if (cityId==null) {
						YXFrame.Instanse().ShowMsgBox("城市参数错误");
						return;
				}
				searchParam.Add("city",Search_Org_Course_Experience_Activity_Param.cityId);

				if (searchType.Equals("pact")) {//活动
					int? activityType=Search_Org_Course_Experience_Activity_Param.activityType;
					if(activityType!=null)
						searchParam.Add("type", Search_Org_Course_Experience_Activity_Param.activityType);
				}

				// free, star and phase are checked only for null, so -1 is sent as a value, unlike
				// age, subjectId, price and form.
				int? free=Search_Org_Course_Experience_Activity_Param.free;
				if(free!=null){
					searchParam.Add("free",Search_Org_Course_Experience_Activity_Param.free);
				}
			
				int? star=Search_Org_Course_Experience_Activity_Param.star;
				if(star!=null){
					searchParam.Add("star",Search_Org_Course_Experience_Activity_Param.star);
				}
				
				int? phase=Search_Org_Course_Experience_Activity_Param.phase;
				if(phase!=null){
					searchParam.Add("phase",Search_Org_Course_Experience_Activity_Param.phase);
				}
				
				int? age=Search_Org_Course_Experience_Activity_Param.age;
				if(age!=null && age!=-1){
					searchParam.Add("age",Search_Org_Course_Experience_Activity_Param.age);
				}

				int? subjectId=Search_Org_Course_Experience_Activity_Param.subjectId;
				if(subjectId!=null && subjectId!=-1){
					searchParam.Add("prof",Search_Org_Course_Experience_Activity_Param.subjectId);
				}

				string order=Search_Org_Course_Experience_Activity_Param.order;
				if(order !=null){
					searchParam.Add("order",Search_Org_Course_Experience_Activity_Param.order);
				}
				// searchType is sent as t unchanged, with no subtype split as in
				// ObletroTool.Search.
				searchParam.Add("t",Search_Org_Course_Experience_Activity_Param.searchType);

				string keyWord=Search_Org_Course_Experience_Activity_Param.keyWord;
				if(keyWord!=null && keyWord.Length>0 && keyWord!="全部子专业"){
					searchParam.Add("kw",Search_Org_Course_Experience_Activity_Param.keyWord);
				}
				int? price=Search_Org_Course_Experience_Activity_Param.price;
				if(price!=null && price!=-1){
					searchParam.Add("priceInt",Search_Org_Course_Experience_Activity_Param.price);
				}
			
				int? form=Search_Org_Course_Experience_Activity_Param.form;
				if(form!=null && form!=-1){
					searchParam.Add("form",Search_Org_Course_Experience_Activity_Param.form);
				}


				// For searches other than "pact", the device position is refreshed and sent as pt,
				// even when null.
				if (!searchType.Equals("pact")) {
					string pt=null;
					ObletroTool.GetMyPosition(out pt);
					searchParam.Add("pt",pt);
					
					int? dis=Search_Org_Course_Experience_Activity_Param.dis;
					if(dis!=null && dis!=-1){
						searchParam.Add("d",Search_Org_Course_Experience_Activity_Param.dis);
					}
				}
				
				searchParam.Add("rows",Search_Org_Course_Experience_Activity_Param.searchRows);
				searchParam.Add("page",Search_Org_Course_Experience_Activity_Param.page);
				
				Http.Post<SearchRequestModel>("","search/q.do",searchParam,Search_Org_Course_Experience_Activity_Param.succCallback,
				                       Search_Org_Course_Experience_Activity_Param.failCallback,Search_Org_Course_Experience_Activity_Param.errorCallback,useCache);
				// The loading indicator is shown after the request is issued, on every page and
				// not only the first.
				YXFrame.Instanse().ShowLoading("正在搜索");
		}
}
