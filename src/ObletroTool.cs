/*
 * Static helpers shared by the app's pages: they call the Android side through
 * UIRootInit.rootInstance.CallAndroidFunction for distance, position, city name and status-bar
 * height, build and post search and activity requests through Http.Post, and fill NGUI labels and
 * game objects. Global user and location state lives in UserAccountInformation; GetMyPosition
 * writes the coordinates there and Search reads them back, so the position is refreshed each time
 * a search is built. ParseCityCode fills UserAccountInformation.cityList, which GetCityId needs
 * before it can return anything. Logout is two steps: ExitAccount clears stored credentials and
 * posts the exit request, and ExitSuccCallback resets the profile and loads the Index scene.
 */
using UnityEngine;
using System;
using System.Security;
using System.Security.Cryptography;
using System.Collections.Generic;

/** 
	模块名: ObletroTool 类.
	模块功能: 工具类 
*/
public class ObletroTool{


		//搜索每次返回的条数
		public const int searchRows=50;
		//显示文本的最大显示长度
		public const int textShowMaxLength = 14;

		/** 
			方法名: ObletroTool(构造方法).
			功能描述: 初始化工具类
			输入参数：无 
		*/
		public ObletroTool(){

		} 

		/** 
			方法名: GetOrgDistance.
			功能描述: 获取一个机构离自己的距离
			输入参数：双精度 longitude,双精度 latitude 
			输出参数：双精度 dis
		*/
		public static void GetOrgDistance(double? longitude,double? latitude, out double dis){
				// Without both coordinates there is nothing to send, so the distance is reported
				// as 0 rather than left unset.
				if (longitude == null || latitude == null) {
						dis = 0;
						return;
				}
				// Without the Android root the distance is also 0; the request string puts
				// latitude first, as "latitude,longitude".
				if (UIRootInit.rootInstance) {
						string request=latitude + "," + longitude;
						string response=null;
						UIRootInit.rootInstance.CallAndroidFunction("getDistance", request,out response);
						if(response!=null){
							// double.Parse throws if the native reply is not a number; a null
							// reply gives 0.
							dis=double.Parse(response);
						}else{
							dis=0;
						}
				}else{
					dis=0;
				}
	
		}

		//返回km,方便显示
		public static string GetOrgDistance(double? longitude,double? latitude){
				double dis;
				ObletroTool.GetOrgDistance(longitude,latitude,out dis);
				// Divides by 1000 and keeps one decimal: a reported 2340 becomes "2.3km", and
				// missing coordinates give "0.0km".
				return string.Format("{0:F1}",dis/1000)+"km";
		}

		/**
			方法名: GetMyPosision.
			功能描述: 获取我的当前位置.
			输入参数：无
			输出参数：无 
		*/
		public static void GetMyPosition(){
				// Does nothing without the Android root, so UserAccountInformation keeps whatever
				// coordinates it held before.
				if (UIRootInit.rootInstance != null) {
						try{
								string response;		
							UIRootInit.rootInstance.CallAndroidFunction("getMyPos","",out response);
								// A null reply is treated as GPS being off: the user is told, and
								// the stored coordinates stay unchanged.
								if(response ==null){
									YXFrame.Instanse().ShowMsgBox("请确认GPS是否已开启");	
									return;
								}
						
								// The reply is split on commas, the first part read as longitude
								// and the second as latitude; any parse or index error is
								// swallowed by the empty catch, again keeping the old values.
								string[] strs=response.Split(',');
								UserAccountInformation.longitude=double.Parse(strs[0]);
								UserAccountInformation.latitude=double.Parse(strs[1]);
						}catch{}
				}
		}

		/// <summary>
		/// Refreshes the position, then formats it as "latitude,longitude". If this refresh failed
		/// but an earlier one succeeded, the older coordinates are returned; jwd is null only when
		/// no longitude has been stored yet.
		/// </summary>
		public static void GetMyPosition(out string jwd){
				ObletroTool.GetMyPosition();
				if(UserAccountInformation.longitude!=null){
						jwd=UserAccountInformation.latitude+","+UserAccountInformation.longitude;
				}else{
					jwd=null;
				}
		}

		/** 
			方法名: Search.
			功能描述: 搜索
			输入参数：无 
		*/
		public static void Search(Http.HttpRequestSuccCallback<SearchRequestModel> succCallback=null,
		                          Http.HttpRequestFailCallback failCallback=null,Http.HttpRequestErrorCallback errorCallback=null,
		                          int? age=null, string searchType="org", int? subjectId=null, 
		                          int? dis = null, string keyWord=null, int? price=null, int? form=null, string order=null, int page=1, int rows=searchRows, bool useCache=true){

				// The loading indicator is shown only for the first page, so later pages load
				// without it.
				if (page == 1) {
						YXFrame.Instanse ().ShowLoading ("正在搜索");
				}

				Dictionary<string,object> searchParam=new Dictionary<string, object>();
				long? cityId;
				cityId=null;
				string jwd;
				// A search needs the current city; without it the indicator is hidden again and no
				// request is made.
				if (UserAccountInformation.cityId == null) {
						YXFrame.Instanse().HideLoading();
						YXFrame.Instanse().ShowMsgBox("城市参数错误");
						return;
				}

				cityId=UserAccountInformation.cityId;
				searchParam.Add("city",cityId);

				// Here and below, -1 and null both mean "no filter", so the key is left out of the
				// request.
				if(age!=null && age!=-1){
					searchParam.Add("age",age);
				}
				
				jwd=null;
				// The position is refreshed on every search, and "pt" is added even when it is
				// null.
				ObletroTool.GetMyPosition(out jwd);
				searchParam.Add("pt",jwd);


				// Other search types carry a one-digit subtype at the end: for "abc3" the request
				// gets t="abc" and type=3. A last character that is not a digit makes int.Parse
				// throw, and an empty string makes Substring throw.
				if(searchType=="org" || searchType=="act"){
					searchParam.Add("t",searchType);
				}else{
					searchParam.Add("t",searchType.Substring(0,searchType.Length-1));
					searchParam.Add("type",int.Parse(searchType[searchType.Length-1]+""));
				}

				if(subjectId!=null && subjectId!=-1){
					searchParam.Add("prof",subjectId);
				}
				
				// Empty keywords and the all-sub-specialties placeholder are not sent as search
				// text.
				if(keyWord!=null && keyWord.Length>0 && keyWord!="全部子专业"){
					searchParam.Add("kw",keyWord);
				}
				
				if(price!=null && price!=-1){
					searchParam.Add("priceInt",price);
				}

				if(form!=null && form!=-1){
					searchParam.Add("form",form);
				}
				if(order!=null){
					searchParam.Add("order",order);
				}

				if(dis!=null && dis!=-1){
					searchParam.Add("d",dis);
				}
				
				searchParam.Add("page",page);
				searchParam.Add("rows",rows);
				
				Http.Post<SearchRequestModel>("","search/q.do",searchParam,succCallback,
				                       failCallback,errorCallback,useCache);
		}


		/**
			方法名: ClearChildren.
			功能描述: 销毁某个物体的所有子物体，不会销毁自己
			输入参数：无 
		*/
		public static void ClearChildren(GameObject parentObj){
			// Destroy takes effect only at the end of the frame, so child indices stay valid
			// during the loop; DetachChildren then removes the children from the hierarchy at
			// once, so childCount reads 0 immediately.
			try{
				int count =parentObj.transform.childCount;
				for(int i=0;i<count;i++){
						GameObject obj =parentObj.transform.GetChild(i).gameObject;
						GameObject.Destroy(obj);	
				}
				parentObj.transform.DetachChildren();
			}catch(MissingReferenceException e){
			    Debug.LogWarning(e.Message);
			}
		}

		/**
			方法名: GetCityId.
			功能描述: 根据城市名称获取ID
			输入参数：cityName  
		*/
		public static long? GetCityId(string cityName){
			// Returns null until ParseCityCode has filled cityList.
			if (UserAccountInformation.cityList == null || cityName == null)
				return null;
			
			// The name is looked up with a suffix added, first 市 then 区, so "上海" finds "上海市"; a
			// name that already carries its suffix, or has no entry, yields null.
			if (UserAccountInformation.cityList.ContainsKey(cityName+"市")) {
				return UserAccountInformation.cityList[cityName+"市"];
			}else if(UserAccountInformation.cityList.ContainsKey(cityName+"区")) {
				return UserAccountInformation.cityList[cityName+"区"];
			}
			
			return null;
		}

		//把经纬度信息给Android地图打开组件
		public static void InitMapScript(GameObject obj,string jwd,string name){
			// The coordinates and name are passed on only when obj carries an OpenMap component;
			// otherwise nothing happens.
			if (obj != null) {
					OpenMap openMap = obj.GetComponent<OpenMap>();
					if(openMap){
						openMap.SetData(jwd,name);
					}
			}
		}

		//获取Android系统文件返回的城市信息 
		public static void GetCityNameFormAndroid(){
				if (UIRootInit.rootInstance != null) {
						string response;
						UIRootInit.rootInstance.CallAndroidFunction("GetCityName","",out response);		
						// The reply is stored as is, so a null reply clears currentCityName.
						UserAccountInformation.currentCityName=response;
				}
		}
		

		//由后台返回的城市列表内容转换成一个依照城市名字为KEY,城市ID为值的KeyValuePair
		public static void ParseCityCode(List<Serachcity> listCity){
				// Rebuilds the table from scratch on each call; when the list repeats a name, the
				// first id seen is kept. The fixed entries set after the loop then replace or add
				// their names whatever the list held, and the finished table is saved under
				// "cityList".
				UserAccountInformation.cityList = new Dictionary<string, long>();
				foreach (Serachcity serchCity in listCity) {
						if (!UserAccountInformation.cityList.ContainsKey(serchCity.name)) {
								UserAccountInformation.cityList.Add(serchCity.name,serchCity.id);
						}
				}

				//重要城市需要特殊处理
				UserAccountInformation.cityList["北京市"]=5;
				UserAccountInformation.cityList["天津市"]=6;
				UserAccountInformation.cityList["上海市"]=13;
				UserAccountInformation.cityList["重庆市"]=26;
				UserAccountInformation.cityList["澳门市"]=37;
				UserAccountInformation.cityList["香港市"]=36;

				//保存到本地，以便下次进入系统使用
				NativeStorage.PutObject("cityList",UserAccountInformation.cityList);
		}



		//根据活动类型和城市获取最新活动
		public static void RequestActivityList(long activityType,int page,int rows,Http.HttpRequestSuccCallback<ActivityListModel> succCallback,bool useCache=true,
		                                     Http.HttpRequestFailCallback failCallback=null,Http.HttpRequestErrorCallback errorCallback=null){
				Dictionary<string, object> param = new Dictionary<string, object>();
				param.Add("type",activityType);
				param.Add("page",page);
				param.Add("rows",rows);
				Http.Post<ActivityListModel>("","activity/listApp.do",param,succCallback,failCallback,errorCallback,useCache);
		}


		//查询某个活动评论列表
		public static void RequestActivityPinlun(long? activityId,int page,int rows,Http.HttpRequestSuccCallback<ActivityPinlunModel> succCallback,bool useCache=true,
		                                       Http.HttpRequestFailCallback failCallback=null,Http.HttpRequestErrorCallback errorCallback=null){
				// With no activity id nothing is posted and no callback runs.
				if (activityId == null)
						return;

				Dictionary<string, object> param = new Dictionary<string, object>();
				param.Add("activityId",activityId);
				param.Add("page",page);
				param.Add("rows",rows);
				Http.Post<ActivityPinlunModel>("","comment/activity.do",param,succCallback,failCallback,errorCallback,useCache);
		}
		


		/** 
			方法名: SetChildLabelText.
			功能描述: 设置文本内容.
			输入参数：父预设，子物体名，文本，显示长度是否受限制，受限制时的最大显示长度 
		*/
		public static UILabel SetChildLabelText(GameObject parentPrefab, string childLabelName, string labelText, bool showAll=true, int showMaxLength = textShowMaxLength){

				// Returns null, leaving the label untouched, when there is no text or no parent; a
				// missing child also returns null.
				if (labelText == null || parentPrefab == null) {
						return null;
				}

				Transform labelTransform = parentPrefab.transform.FindChild (childLabelName);

				if (labelTransform == null) {
						return null;
				}
				
				// When limited, longer text is cut and marked: 20 characters with the default
				// limit 14 become the first 14 plus "...", 17 in all.
				if (!showAll && labelText.Length > showMaxLength) {
						labelText = labelText.Substring (0, showMaxLength) + "...";
				}
				
				// A limit of 0 blanks the text entirely, overriding the "..." produced just above.
				if (!showAll && showMaxLength == 0) {
						labelText = "";
				}
				
				UILabel uiLabel = labelTransform.GetComponent<UILabel> ();
				uiLabel.text = "";
				uiLabel.text = labelText;

				return uiLabel;
		}

		/// <summary>
		/// Same length rules as SetChildLabelText, applied to a label the caller already holds; a
		/// null label or text leaves it unchanged.
		/// </summary>
		public static void SetLabelText(UILabel label, string labelText, bool showAll=true, int showMaxLength = textShowMaxLength){
				if (label == null || labelText == null) {
						return;
				}
				
				if (!showAll && labelText.Length > showMaxLength) {
						labelText = labelText.Substring (0, showMaxLength) + "...";
				}
				
				if (!showAll && showMaxLength == 0) {
						labelText = "";
				}
				
				label.text = "";
				label.text = labelText;
		}



		//跑了多少小时得到等级
		public static long GetLv(int Hours){
			// Subtracts 0, 1, 2, ... from Hours and returns the largest n with 1+2+...+n not above
			// Hours. Hours 6 runs 6,5,3,0 and gives 3; Hours 7 runs 7,6,4,1, then -3 at i=4, and
			// gives 3; Hours 0 gives 0, and a negative value skips the loop and also gives 0.
			int hourslv=0;
			int resurt = Hours;
			for(int i=0; i<=Hours; i++){
				resurt = resurt - i;
				if(resurt < 0){
					hourslv = i-1;
					break;
				}else if(resurt == 0){
					hourslv = i;
					break;
				}
			}
			return hourslv;
		}


		public static void ExitAccount(){
				// Local credentials are cleared before the request is sent, so the stored login is
				// gone even if the server call fails; the in-memory profile is reset only in
				// ExitSuccCallback.
				NativeStorage.DeleteKey("password");
				NativeStorage.Put("isLogin","false");
				Dictionary<string, object> exitParam = new Dictionary<string, object>();
				Http.Post<ResultModel>("","personAccount/exit.do", exitParam, new Http.HttpRequestSuccCallback<ResultModel>(ExitSuccCallback),null,null,false);

		}

		public static void ExitSuccCallback(ResultModel result){
				// Expects an object named "Camera" with a Share component in the scene.
				GameObject.Find("Camera").GetComponent<Share>().ExitLogin();
				// Only these profile fields are reset; location, city data and the other
				// UserAccountInformation fields keep their values.
				UserAccountInformation.isLogin = false;
				UserAccountInformation.id = 0;
				UserAccountInformation.faceImg = null;
				UserAccountInformation.name = null;
				UserAccountInformation.sex = null;
				UserAccountInformation.contact = null;
				UserAccountInformation.address = null;
				UserAccountInformation.speciality = null;
				UserAccountInformation.yiAge = null;
				UserAccountInformation.height = null;
				UserAccountInformation.weight = null;
				UserAccountInformation.birth = null;
				YXFrame.Instanse().ShowMsgBox("您已成功退出登录!");
				Application.LoadLevel("Index");
		}




		/// <summary>
		/// Opens url in a WebviewContainer on page, adding the component when missing; without a
		/// YXPageInfo on page or a status-bar height from Android it returns without opening
		/// anything.
		/// </summary>
		public static void OpenWeb(GameObject page,string url, int top = 0, int left = 0, int bottom = 0, int right = 0){
				YXPageInfo pageInfo = page.GetComponent<YXPageInfo>();
				if (pageInfo == null)
						return;
				
				WebviewContainer webViewContainer=page.GetComponent<WebviewContainer>();
				if (webViewContainer == null) {
						webViewContainer=page.AddComponent<WebviewContainer>();
				}

				int scrW = Screen.width;
				float aspect = scrW / FrameConst.standardWidth;


				//获取安卓系统的状态栏高度
				string response;
				UIRootInit.rootInstance.CallAndroidFunction("getStatusBarHeight","",out response);
				if (response == null)	return;
				int statusBarHeight = int.Parse (response);


				// The top inset is the status-bar height as returned plus the scaled top bar
				// height and extra top; bottom is scaled too, while left and right are passed
				// unscaled.
				webViewContainer.OpenUrl (url, statusBarHeight + (int)((pageInfo.topbarHeight + top) * aspect), left, (int)(bottom * aspect), right);
		}

/** 
			方法名: 展示登录页
			功能描述: 展示登录页.
			输入参数：loginSuccToPageParam 登录成功后跳转的页面; 
*/
		public static void ShowLoginpage(Dictionary<string, object> loginSuccToPageParam=null){
				YXFrame.Instanse().ToPage("Login/LoginPage", loginSuccToPageParam,false);
		}


		//根据生日计算年龄
		public static int GetAge(long birthMillSecond){
				// Only the calendar date counts; the time of day is ignored.
				DateTime birthDateTime=TimeUtil.GetDateTime(birthMillSecond);
				DateTime now =DateTime.Today;
				// Counts year difference, less one while this year's birthday is still to come.
				int result =now.Year - birthDateTime.Year;
				// Born on day 10 of month 5 and checked on day 9 of month 5 twenty-four years
				// later: 24 minus 1 gives 23.
				if(birthDateTime.Month >now.Month
					||(birthDateTime.Month == now.Month
					    &&birthDateTime.Day >now.Day)){
						result --;
				}
				return result;
		}

		public static string GetPriceYouhuiDescription(int discountType,float discount){
				// Any value outside the three handled members returns null, which callers must
				// handle.
				YouHuiEnum type =(YouHuiEnum)discountType;
				if(type==YouHuiEnum.JianJia) //减价
						return "减价"+discount+"元";
				else if(type==YouHuiEnum.XianJia) //现价 例如原价38888 现在5800
						return "现价只要"+discount+"元";
				else if(type==YouHuiEnum.DaZhe) //打折  
						return "打折"+discount+"折";
				else return null;
		}
		public static ShowBigPicturePrefab ShowBigPicture(){
			// Each call adds a new instance under the frame's game object; nothing here reuses or
			// removes an earlier one.
			GameObject prefab = NGUITools.AddChild(YXFrame.Instanse().gameObject,ResourcesManager.GetPagePrefab("ShowBigPicturePrefab"));
			return prefab.GetComponent<ShowBigPicturePrefab>();
		}
		
}
