/*
 * Page that shows web content in a WebviewContainer below the top bar. OnOpen reads the data
 * passed in: with url and title it opens the url directly; with id and title it first asks the
 * server for the item, and SuccessCallBack opens the path from the reply. Goto turns a relative
 * path into a full address on the Http host and sizes the view below the status bar and top bar.
 */
using UnityEngine;
using System.Collections.Generic;

/*
web 页面；
使用本页面的前提是，数据(key)中；1、包含 url 为请求的网址params；2、包含' title 'param：title 为页面title；
*/
public class WebPage : YXPage
{  
	private GameObject topBack;
	public override void OnOpen(Dictionary<string, object> data=null)
	{
		// The back button is added whatever the data holds; with neither key pair present the page
		// shows only this button.
		topBack = AddTopBarChild("TopBtnBack");

			//如果传过来的数据不为空
		if (data != null) {
			//得到的数据中是否包含  url 和  title 
				if (data.ContainsKey ("url") && data.ContainsKey ("title")) {
					//从页头部title预制体中得到组件 
				AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ((string)data ["title"]);
					//前往相应的url
				Goto ((string)data ["url"]);
				} else if (data.ContainsKey ("id") && data.ContainsKey ("title")) {
						// The id is sent as informationId, and the reply's rows.path is opened
						// once it arrives.
						AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ((string)data ["title"]);
						Dictionary<string, object>  param=new Dictionary<string, object>();
						param.Add("informationId",data["id"]);
						Http.Post<YixunzixunDetialModel>("","informationImg/getInformation.do",param,new Http.HttpRequestSuccCallback<YixunzixunDetialModel>(SuccessCallBack),new Http.HttpRequestFailCallback(FailCallback),new Http.HttpRequestErrorCallback(ErrCallback),false);
				}
		}
		
	}
	private void SuccessCallBack(YixunzixunDetialModel restlt){
				Goto(restlt.rows.path);
	}
	//写一个前往相应url的 函数 
	private void Goto(string url){
		if(!url.ToLower().Contains("http://") && !url.ToLower().Contains("https://")){
			url="http://"+Http.Instance().host+url;
		}
		Debug.LogError(url);
		YXPageInfo  pageInfo = GetComponent<YXPageInfo>();
		if (pageInfo == null)
			return;

		//获取安卓系统的状态栏高度
		string response;		
		// Without a status-bar height reply the web view is not opened.
		UIRootInit.rootInstance.CallAndroidFunction("getStatusBarHeight","",out response);
			if (response == null)	return;
					int statusBarHeight = int.Parse (response);

		//打开相应的网址
		WebviewContainer webViewContainer = GetComponent<WebviewContainer>();
		// Unlike ObletroTool.OpenWeb, the WebviewContainer must already be on the page and is not
		// added here; only the top inset is set, from the status bar plus the scaled top bar.
		webViewContainer.OpenUrl(url,statusBarHeight+(int)(pageInfo.topbarHeight * (Screen.width / FrameConst.standardWidth)), 0, 0, 0);		
	}
}
