/*
 * Shows the user's joined and collected activities as two tabs over one list, filtered by the type
 * chosen in TopActType. Each request sends the same page to the join and collect endpoints, keeps
 * each reply in its tab's list and total, and passes only the shown tab's reply to the list.
 * Switching tabs rebuilds the list from the kept rows without a request, while a type change or a
 * collect update reloads both from page 1. httpCount counts the replies of a pair, so the overlay
 * is hidden and the next scroll allowed only after both answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class My_activity : YXPage, ITopTabControlClicked {

	private const int requestRows = 50; //每页请求的数量

	private const int defaultGameObjectCount = 16; //UIList 中的格子数

	public GameObject listContainer;

	public GameObject listItemContainer;

	public GameObject labelEmpty;//"抱歉，暂无活动"的那个

	/// <summary>
	/// Every row kept per tab across pages; page 1 replaces the list and later pages extend it.
	/// </summary>
	private List<SearchRequestModel.SearchOneData> JoinActivityList;
	private List<SearchRequestModel.SearchOneData> CollectActivityList;

	/// <summary>
	/// Rows handed to the list; cleared and refilled for each page or tab change.
	/// </summary>
	private List<UIListItemDataStruct> Datalist;

	private GameObject loadingObj;
	private bool loadingObjShowFinishedState=false; //控制显示加载完毕图标
	private float loadingObjShowTime=0;
	private bool isRequestList;

	private MyTopTabControl topTabControl;
	private ActiviyUIList listScript;

	private int? totalDataCount;
	private int? joinTotal;
	private int? colTotal;
	/// <summary>
	/// One page number for both tabs, since each request asks both endpoints for the same page.
	/// </summary>
	private int page = 1;

	private TopActType topActType;

	private bool isJoin = true;
	private bool lastState = true;

	/// <summary>
	/// Activity type currently loaded, compared with the clicked object's name.
	/// </summary>
	private string TypeId = "0";

	/// <summary>
	/// Index 0 is the join tab and any other index the collect tab; Show restarts the list with
	/// every kept row of the new tab.
	/// </summary>
	void ITopTabControlClicked.Selected(int index) {
		if(index == 0) {
			this.isJoin = true;
		}else{
			this.isJoin = false;
		}

		if(this.lastState!=isJoin) {
			this.Datalist.Clear();
			this.Show(isJoin);
			this.lastState = isJoin;
		}
	}

	void Update () {
		if(this.loadingObjShowFinishedState) {
			this.loadingObjShowTime -= Time.deltaTime;
			if(this.loadingObjShowTime <= 0f) {
				this.loadingObj.SetActive(false);
				this.loadingObjShowFinishedState = false;
			}
		}
	}
	public override void OnOpen (Dictionary<string, object> data = null) {
		this.topTabControl = AddTopBarChild("MyTopTabControl").GetComponent<MyTopTabControl>();
		this.topTabControl.SetTarget(this);
		
		AddTopBarChild("TopBtnBack");
		this.topActType = AddTopBarChild("TopActType").GetComponent<TopActType>();
		this.topActType.OnChangeSelect = ChangeSelect;
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("我的活动");
		
		this.listScript = this.listContainer.GetComponent<ActiviyUIList>();
		this.listScript.Init(this, 277, 0);
		this.listScript.SetListTopHight(0);
		this.listScript.SetPrefab(this.listItemContainer, 1, My_activity.requestRows, true, My_activity.defaultGameObjectCount);
		this.TypeId = this.topActType.GetID();
		this.httpCount = 0;
		// The request runs 0.1 s later, after Datalist below exists, which the reply handlers use.
		Invoke("RequestInterface", 0.1f);


		this.Datalist = new List<UIListItemDataStruct> ();
	}

	private void ChangeSelect(GameObject go) {
		// The kept lists are not cleared here; the page 1 replies replace them. RequestInterface
		// reads the type from topActType itself, so TypeId can be updated afterwards.
		if(this.TypeId != go.name) {
			this.Datalist.Clear();
			this.page = 1;
			this.RequestInterface();
			this.TypeId = this.topActType.GetID();
		}
	}

	private void RequestInterface() {
		YXFrame.Instanse().ShowLoading(null, null, null, true);
		Dictionary<string, object> vars = new Dictionary<string, object>();
		vars.Add("personId", UserAccountInformation.id);
		vars.Add("type", Convert.ToUInt64(this.topActType.GetID()));
		vars.Add("page", this.page);
		vars.Add("rows", My_activity.requestRows);
		// Reset so the count reaches 2 only when both requests of this pair have answered, by
		// success or failure.
		this.httpCount = 0;
		Http.Post<SearchRequestModel>(string.Empty, "my/v2/joinAct.do", vars, SearchJoinSuccCallback, SearchErrorOrFailedCallback, SearchErrorOrFailedCallback);
		Http.Post<SearchRequestModel>(string.Empty, "my/v2/colAct.do", vars, SearchColSuccCallback, SearchErrorOrFailedCallback, SearchErrorOrFailedCallback);
	}


	private int httpCount;

	private void SearchColSuccCallback (SearchRequestModel result) {
		this.httpCount++;		
		if(this.httpCount>=2) {
			YXFrame.Instanse().HideLoading();
			this.isRequestList = false;
		}
		int total;
		if(result.total != null) {
			total = result.total.Value;
		}else{
			// Without a total, the rows in this reply count as the total.
			total = result.rows.Count;
		}
		this.colTotal = total;
		// The total is stored before the rows are kept, so Show finds a value whenever the list is
		// set.
		if(!this.KeepPage(ref this.CollectActivityList, result.rows)) {
			return;
		}
		if(!isJoin) {
			this.ShowPage(result.rows, total);
		}
	}

	private void SearchJoinSuccCallback (SearchRequestModel result) {
		this.httpCount++;
		if(this.httpCount>=2) {
			YXFrame.Instanse().HideLoading();
			this.isRequestList = false;
		}
		int total;
		if(result.total != null) {
			total = result.total.Value;
		}else{
			total = result.rows.Count;
		}

		this.joinTotal = total;
		if(!this.KeepPage(ref this.JoinActivityList, result.rows)) {
			return;
		}
		if(isJoin) {
			this.ShowPage(result.rows, total);
		}

	}

	// A later page goes after the rows held, unless the list holds it already (asked again after
	// the other request of its pair failed); false when the reply is not kept.
	private bool KeepPage(ref List<SearchRequestModel.SearchOneData> list, List<SearchRequestModel.SearchOneData> rows) {
		// For page 3 the list must hold at most 100 rows to take the reply; with 150 already there
		// it has page 3, and the reply is dropped.
		if(this.page == 1) {
			list = rows;
		}else if(list != null && list.Count <= (this.page - 1) * My_activity.requestRows) {
			list.AddRange(rows);
		}else{
			return false;
		}
		return true;
	}

	// The shown tab's page: its rows are shown as the first page or below the rows shown.
	private void ShowPage(List<SearchRequestModel.SearchOneData> rows, int total) {
		this.totalDataCount = total;
		Datalist.Clear();
		for(int i=0; i<rows.Count; i++) {
			UIListItemDataStruct listItem = new UIListItemDataStruct ();
			listItem.img = rows [i].img;
			listItem.data = rows [i];
			Datalist.Add (listItem);
		}
		this.listScript.AddData(Datalist, total, this.page == 1);
	}

	private void Show(bool join) {
		// A tab with no reply yet shows nothing.
		if(this.isJoin) {
			if(this.JoinActivityList!=null) {
				for(int i=0; i<this.JoinActivityList.Count; i++) {
					UIListItemDataStruct listItem = new UIListItemDataStruct ();
					listItem.img = this.JoinActivityList [i].img;
					listItem.data = this.JoinActivityList [i];
					Datalist.Add (listItem);
				}
				this.totalDataCount = this.joinTotal;
				this.listScript.AddData(Datalist, this.joinTotal.Value, true);
			}
		}else{
			if(this.CollectActivityList!=null) {
				for(int i=0; i<this.CollectActivityList.Count; i++) {
					UIListItemDataStruct listItem = new UIListItemDataStruct ();
					listItem.img = this.CollectActivityList [i].img;
					listItem.data = this.CollectActivityList [i];
					Datalist.Add (listItem);
				}
				this.totalDataCount = this.colTotal;
				this.listScript.AddData(this.Datalist, this.colTotal.Value, true);
			}
		}
	}

	private void SearchErrorOrFailedCallback(string message) {
		this.httpCount++;
		if(this.httpCount>=2) {
			YXFrame.Instanse().HideLoading();
		}
		if(this.loadingObj != null) { //隐藏加载完毕图标
			this.loadingObj.SetActive(false);
		}
		// A failed later page is asked again by the next scroll (once for the pair).
		if(this.isRequestList) {
			this.page --;
		}
		this.isRequestList = false;
	}

	
	/// <summary>
	/// Before any reply totalDataCount is null, so this is false. Page 2 with total 87 gives 100 ≥
	/// 87, the end, while a total of 0 never ends.
	/// </summary>
	public override bool isEnd () {
		// totalDataCount is the shown tab's total; both tabs load the same pages.
		bool re = this.totalDataCount.HasValue
			&& (this.page * My_activity.requestRows >= this.totalDataCount.Value)
			&& (this.totalDataCount.Value > 0);
		return re;
	}
	/// <summary>
	/// The page is raised before asking, and SearchErrorOrFailedCallback lowers it again if the
	/// pair fails.
	/// </summary>
	public override void UIListRefresh(LoadingStateEnum loadingState=LoadingStateEnum.None) {
		if(loadingState == LoadingStateEnum.None) {
			if(this.isEnd()) {
				return;
			}
			if(!this.isRequestList) {
				this.isRequestList = true;
				this.page ++;
				this.RequestInterface();
			}
		}else{
			this.ShowLoading(loadingState);
		}
	}
	
	/// <summary>
	/// A destroyed label only logs a warning.
	/// </summary>
	public override void UIListCurrmentLowPosition (Vector3 p) {
		try {
			this.labelEmpty.transform.localPosition = p;
		}catch(MissingReferenceException ex) {
			UnityEngine.Debug.LogWarning(ex.Message);
		}
	}
	/// <summary>
	/// LoadAll shows the finished text for two seconds, counted down in Update. Other states show
	/// the loading text with no timer, until LoadAll or a failure hides it.
	/// </summary>
	private void ShowLoading(LoadingStateEnum state) {
		if(state == LoadingStateEnum.LoadAll) {
			if(!this.loadingObjShowFinishedState) {
				if(this.loadingObj == null) {
					this.loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
					this.loadingObj.transform.localPosition = new Vector3(0f, 25f, 0f);
				}
				this.loadingObj.SetActive(true);
				this.loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";
				this.loadingObjShowFinishedState = true;
				this.loadingObjShowTime = 2f;
			}
		}else{
			if(this.loadingObj == null) {
				this.loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
				this.loadingObj.transform.localPosition = new Vector3(0f, 25f, 0f);
			}
			this.loadingObj.SetActive(true);
			this.loadingObj.GetComponentInChildren<UILabel>().text = "加载中...";
			this.loadingObjShowFinishedState = false;
		}
	}

	public override void UpdateInterface (List<string> list) {
		// Only a collect change reloads, and it restarts both tabs from page 1.
		if(list.Contains("my/v2/colAct.do")) {
			this.Datalist.Clear();
			this.page = 1;
			this.RequestInterface();
		}
	}
}
