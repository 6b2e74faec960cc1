/*
 * Shows an activity's news items as a paged, scrolling timeline. OnOpen reads the activity id,
 * builds the top bar and sets up the list, and DoPost fetches the first page 0.2 s later. Each
 * reply is turned into list item structs and handed to the list. The list calls back into
 * UIListRefresh either to request the next page or to show a "加载完毕" label, which Update hides
 * after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActivityTimerShaft : YXPage
{
	
	public GameObject Details;
	public GameObject ItemPrefab;
	public TimerShaftUIList timerShaftUIList;
	private int page,rows;
	private int Total;
	private long activityId;
	private List<UIListItemDataStruct> UIDatalist;
	private UIListItemDataStruct uiListItemDataStruct;
	private bool loadingFinishedState;
	private float loadingShowTime;
    private GameObject loadingObj;
	private   bool isFirst;
	private List<ActivityNews> activityNews;
	
	public override void OnOpen (Dictionary<string, object> data = null)
	{
		// The caller must pass a data dictionary holding a boxed long under "activityId". A null
		// dictionary or any other boxed type throws here.
		activityId=(long)data["activityId"];
		AddTopBarChild ("TopBtnBack");
		AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ("活动详情");	
		AddTopBarChild ("TopShare");				//转发按钮
		
		transform.parent.parent.parent.parent.FindChild("Background").GetComponent<UISprite> ().spriteName="背景-白色";
		
		
		//返回
		UIEventListener.Get (Details).onClick = PageJumpDetails;		
		page = 1;
		rows = 40;
		isFirst = true;
		
		UIDatalist = new List<UIListItemDataStruct>();
		timerShaftUIList.Init (GetComponent<ActivityTimerShaft>(), 185, 0);
		// rows (40) is also the page size sent to the server, so the list and the paging test in
		// isEnd agree on how many items one page holds.
		timerShaftUIList.SetPrefab (ItemPrefab, 1, rows, true, 20);
		
		Invoke("DoPost",0.2f);
		
	}
	
	void DoPost(){
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("activityId",activityId);
		data.Add ("page", page);
		data.Add ("rows", rows);
		Http.Post<ActivityNewsModels> (string.Empty, "activityNews/listApp.do", data,TimerShaftSuccessCallBack , FailCallback, ErrCallback, false);
	}
	
	private void TimerShaftSuccessCallBack (ActivityNewsModels result){//数据回调
	 
		if(result==null)return;
		Total = (int)(result.total);
		if(result.rows.Count==0)return;//数据为空
		activityNews=result.rows;
		UIDatalist.Clear();
		// Only the first item of the first non-empty reply is flagged. TimerShaftUIList draws the
		// highlighted timeline point for that item.
		if(isFirst){
			activityNews[0].isFirst=true;
			isFirst=false;
		}
		
		for(int i=0;i<activityNews.Count;i++){//转换数据格式
			uiListItemDataStruct=new UIListItemDataStruct();
			uiListItemDataStruct.img=activityNews[i].img;
			uiListItemDataStruct.data=activityNews[i];
			UIDatalist.Add(uiListItemDataStruct);
		}
		
		// page == 1 tells the list this is a fresh first page, not more rows to append.
		timerShaftUIList.AddData (UIDatalist, (int)result.total, page == 1);
	}
	
	 private void PageJumpDetails(GameObject go){//返回详情
		YXFrame.Instanse().Back();
	}
	
	void Update()
	{
		if (loadingFinishedState) {
			loadingShowTime -= Time.deltaTime;
			if (loadingShowTime <= 0) {
				loadingObj.SetActive (false);
				loadingFinishedState = false;
			}
		}
	}
	
	public override bool isEnd ()
	{
		// With Total 85 and rows 40, page 2 gives 80 < 85, so more remains; page 3 gives 120 >=
		// 85, so the end is reached. A Total of 0 never counts as the end.
		bool rt = page * rows >= Total && Total > 0;
		return rt;
	}
		
	public override void UIListRefresh (LoadingStateEnum loadingState = LoadingStateEnum.None)
	{
		if (loadingState == LoadingStateEnum.None) {
			if (isEnd ()) {
				return;
			}
			page ++;
			DoPost();
			
		} else {
			ShowLoading (loadingState);
		}
	}
	
	private void ShowLoading(LoadingStateEnum state)
	{
		if (state == LoadingStateEnum.LoadAll) {
			// While the label is already counting down, further LoadAll calls are ignored, so the
			// two-second timer is not restarted.
			if (!loadingFinishedState) {
				if (loadingObj == null) {
					loadingObj = NGUITools.AddChild (GameObject.Find ("YXBottombar"), ResourcesManager.LoadResource<GameObject> ("CommonPrefabs/LoadingItems"));
					loadingObj.transform.localPosition= new Vector3(0,20,0);
				}
				loadingObj.SetActive (true);
				loadingObj.GetComponentInChildren<UILabel> ().text = "加载完毕";
				loadingFinishedState = true;
				loadingShowTime = 2;
			}
		}
		
	}
}
