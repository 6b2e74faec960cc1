/*
 * Shows one paged list of organizations, courses, discounted courses or free trials for a person,
 * picked by the pageType given to PreOpen. When the viewer opens their own list from Mine, a
 * join/collect tab bar is added and its Selected calls switch topSelectType. Each tab's rows and
 * total are cached in requestDatas, so switching back restores a tab without a request.
 * UIListRefresh with no loading state asks for the next 50-row page until isEnd holds, and the
 * LoadAll state shows a two-second end notice.
 */
using UnityEngine;
using System.Collections.Generic;

public class My_Org_Tiyan_Kechen_Page: YXPage, ITopTabControlClicked {
	private const int requestRows = 50;

	// index is My_Org_Tiyan_Kechen_Page_PageTypeEnum
	public List<GameObject> preFabs;

	public GameObject listContainer;

	public GameObject emptylabel;

	private My_Org_Tiyan_Kechen_Page_PageTypeEnum pageType;

	private Top_Select_Type topSelectType;

	/// <summary>
	/// Per tab: Key is the server total (0 when none came) and Value every row loaded so far, in
	/// page order.
	/// </summary>
	private Dictionary<Top_Select_Type, KeyValuePair<int?, List<UIListItemDataStruct>>> 
		requestDatas = new Dictionary<Top_Select_Type, KeyValuePair<int?, List<UIListItemDataStruct>>>();

	private int currmentPage; //从1开始计数
	
	private GameObject loadingObj;

	private bool loadingObjShowFinishedState; //控制显示加载完毕图标

	/// <summary>
	/// Seconds left before Update hides the end notice; ShowLoading sets it to 2.
	/// </summary>
	private float loadingObjShowTime;

	/// <summary>
	/// True while a scroll-triggered page request is out, so further scrolls do not stack requests.
	/// </summary>
	private bool isRequestList;
	
	private SearchResultUIList listScript;

	private long? id;

	private string name;


	void Update() {
		if(this.loadingObjShowFinishedState) {
			this.loadingObjShowTime -= Time.deltaTime;
			if(this.loadingObjShowTime <= 0f) {
				this.loadingObj.SetActive(false);
				this.loadingObjShowFinishedState = false;
			}
		}
	}

	public override bool PreOpen(Dictionary<string, object> data = null) {
		if(data != null && data.ContainsKey("pageType") && data.ContainsKey("id") && data.ContainsKey("from")) {

			this.pageType = (My_Org_Tiyan_Kechen_Page_PageTypeEnum)data["pageType"];

			// Unboxing to long? succeeds only when the stored value is a boxed long or null.
			this.id = (long?)data["id"];
			
			//如果是我
			if(this.id == UserAccountInformation.id && (My_Org_Tiyan_Kechen_Page_PageFromEnum)data["from"]==My_Org_Tiyan_Kechen_Page_PageFromEnum.Mine) { 

				// Only the own list from Mine gets the tabs; otherwise topSelectType keeps its
				// default and the list is just moved.
				GameObject topObj = AddTopBarChild("MyTopTabControl");
				topObj.GetComponent<MyTopTabControl>().SetTarget(this);
			
			}else{ //如果不是我
				
				this.listContainer.transform.localPosition = new Vector3(0f, -115f, 0f);
			}

			if(data.ContainsKey("name")) {
				this.name = (string)data["name"];
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the "my" form when no name came and the name's possessive otherwise; an unmatched type
	/// gives null.
	/// </summary>
	private string GetTitle() {
		if(this.pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.Org) {
			if(this.name == null) {
				return "我的机构";
			}else{
				return this.name+"的机构";
			}
		}else if (this.pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.Kechen) {
			if(this.name == null) {
				return "我的课程";
			}else{
				return this.name+"的课程";
			}
		}else if (this.pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.TehuiKechen) {
			if(this.name == null) {
				return "我的特惠课程";
			}else{
				return this.name+"的特惠课程";
			}
		}else if (this.pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.Mianfeitiyan) {
			if(this.name == null) {
				return "我的免费体验";
			}else{
				return this.name+"的免费体验";
			}
		}
		return null;
	}

	public override void OnOpen(Dictionary<string, object> data = null) {
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle(this.GetTitle());
		AddTopBarChild("TopBtnBack");
		
		this.listScript = this.listContainer.GetComponent<SearchResultUIList>();
		this.listScript.Init(this, 183, 0);
		if(data != null && data.ContainsKey("from") && (My_Org_Tiyan_Kechen_Page_PageFromEnum)data["from"]==My_Org_Tiyan_Kechen_Page_PageFromEnum.ClassList) {
			this.listScript.SetListTopHight(25);
		}
		// preFabs is indexed by the page type, and the result type is the page type plus one.
		this.listScript.SetPrefab(this.preFabs[(int)this.pageType], 1, My_Org_Tiyan_Kechen_Page.requestRows, true, 20);
		this.listScript.SetResultType((SearchResultUIList.ResultType_Enum)((int)this.pageType+1));
		this.currmentPage = 1;
		
		Invoke("RequestInterface", 0.02f);
	}
	
	private void RequestInterface() {
		// Marks the list busy; Selected ignores tab clicks until the list reports finished again.
		this.listScript.SetListActionFinished(false);
		Dictionary<string, object> vars = new Dictionary<string, object>();
		vars.Add("page", this.currmentPage);
		vars.Add("rows", My_Org_Tiyan_Kechen_Page.requestRows);
		YXFrame.Instanse().ShowLoading(null, null, null, true);
		
		vars.Add("personId", this.id);

		string url = string.Empty;
		// The join tab picks the join URL, any other tab the collect URL; courses and discounted
		// courses share an endpoint and differ only by type 0 or 1.
		if(this.pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.Org) {
			if(this.topSelectType == Top_Select_Type.Join) {
				url = "my/joinOrg.do";
			}else{
				url = "my/colOrg.do";
			}
			Http.Post<OrgModel>(string.Empty, url, vars, this.OrgSuccCallback, this.RequestErrorOrFail, this.RequestErrorOrFail);
		}else if (pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.Kechen || this.pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.TehuiKechen) {
			if(this.topSelectType == Top_Select_Type.Join) {
				url = "my/v2/joinCB.do";
			}else{
				url = "my/v2/colCB.do";
			}
			if(pageType == My_Org_Tiyan_Kechen_Page_PageTypeEnum.Kechen) {
				vars.Add("type", 0);
			}else{
				vars.Add("type", 1);
			}
			Http.Post<KechenModel>(string.Empty, url, vars, this.KechenSuccCallback, this.RequestErrorOrFail, this.RequestErrorOrFail);
		}else{
			if(this.topSelectType == Top_Select_Type.Join) {
				url = "my/joinOA.do";
			}else{
				url = "my/colOA.do";
			}
			Http.Post<MianfeitiyanModel>(string.Empty, url, vars, this.MianfeitiyanSuccCallback, this.RequestErrorOrFail, this.RequestErrorOrFail);
		}
	}

	// A failed page shows its message; the next scroll asks for it again.
	private void RequestErrorOrFail(string message) {
		this.isRequestList = false;
		if(this.currmentPage > 1) {
			this.currmentPage --;
		}
		this.FailCallback(message);
	}

	/// <summary>
	/// The three success callbacks differ only in model type. Page 1 removes the cached entry
	/// first, so the Add below cannot hit a duplicate key; later pages append to the entry page 1
	/// created.
	/// </summary>
	private void OrgSuccCallback(OrgModel result) {
		YXFrame.Instanse().HideLoading();
		this.isRequestList = false;
		if(result.result != 1) {
			return;
		}
		if(this.currmentPage == 1 && requestDatas.ContainsKey(this.topSelectType)) {
			requestDatas.Remove(this.topSelectType);
		}
		
		List<UIListItemDataStruct> datas = new List<UIListItemDataStruct>();
		if(result.rows != null) {
			for(int i=0; i<result.rows.Count; i++) {
				UIListItemDataStruct t = new UIListItemDataStruct();
				t.data = result.rows[i];
				t.img = result.rows[i].img;
				datas.Add(t);
			}
		}
		
		// A missing total counts as 0, which isEnd never treats as the end.
		int? total = 0;
		if(result.total != null) {
			total = result.total;
		}
		
		if(this.currmentPage == 1) {
			requestDatas.Add(this.topSelectType, new KeyValuePair<int?, List<UIListItemDataStruct>>(total, datas));
		}else{
			requestDatas[this.topSelectType].Value.AddRange(datas);
		}
		
		SearchResultUIList listScript = this.listContainer.GetComponent<SearchResultUIList>();
		if(listScript != null) {
			// The last argument makes page 1 restart the list and later pages go below the rows
			// shown.
			listScript.AddData(datas, total.Value, this.currmentPage==1);
		}
	}

	/// <summary>
	/// Same steps as OrgSuccCallback, for course rows.
	/// </summary>
	private void KechenSuccCallback(KechenModel result) {
		YXFrame.Instanse().HideLoading();
		this.isRequestList = false;
		if(result.result != 1) {
			return;
		}
		if(this.currmentPage == 1 && requestDatas.ContainsKey(this.topSelectType)) {
			requestDatas.Remove(this.topSelectType);
		}
		
		List<UIListItemDataStruct> datas = new List<UIListItemDataStruct>();
		if(result.rows != null) {
			for(int i=0; i<result.rows.Count; i++) {
				UIListItemDataStruct t = new UIListItemDataStruct();
				t.data = result.rows[i];
				t.img = result.rows[i].img;
				datas.Add(t);
			}
		}
		
		int? total = 0;
		if(result.total != null) {
			total = result.total;
		}
		
		if(this.currmentPage == 1) {
			requestDatas.Add(this.topSelectType, new KeyValuePair<int?, List<UIListItemDataStruct>>(total, datas));
		}else{
			requestDatas[this.topSelectType].Value.AddRange(datas);
		}
		
		SearchResultUIList listScript = this.listContainer.GetComponent<SearchResultUIList>();
		if(listScript != null) {
			listScript.AddData(datas, total.Value, this.currmentPage==1);
		}
	}

	/// <summary>
	/// Same steps as OrgSuccCallback, for free-trial rows.
	/// </summary>
	private void MianfeitiyanSuccCallback(MianfeitiyanModel result) {
		YXFrame.Instanse().HideLoading();
		this.isRequestList = false;
		if(result.result != 1) {
			return;
		}
		if(this.currmentPage == 1 && requestDatas.ContainsKey(this.topSelectType)) {
			requestDatas.Remove(this.topSelectType);
		}
		
		List<UIListItemDataStruct> datas = new List<UIListItemDataStruct>();
		if(result.rows != null) {
			for(int i=0; i<result.rows.Count; i++) {
				UIListItemDataStruct t = new UIListItemDataStruct();
				t.data = result.rows[i];
				t.img = result.rows[i].img;
				datas.Add(t);
			}
		}
		
		int? total = 0;
		if(result.total != null) {
			total = result.total;
		}
		
		if(this.currmentPage == 1) {
			requestDatas.Add(this.topSelectType, new KeyValuePair<int?, List<UIListItemDataStruct>>(total, datas));
		}else{
			requestDatas[this.topSelectType].Value.AddRange(datas);
		}
		
		SearchResultUIList listScript = this.listContainer.GetComponent<SearchResultUIList>();
		if(listScript != null) {
			listScript.AddData(datas, total.Value, this.currmentPage==1);
		}
	}

	/// <summary>
	/// The index from MyTopTabControl is cast straight to Top_Select_Type, so the tab order must
	/// match that enum.
	/// </summary>
	public void Selected(int index) {
		if(!this.listScript.GetListActionFinished()) {
			return;
		}

		if((int)this.topSelectType == index) {
			return; //没有变
		}

		this.topSelectType = (Top_Select_Type)index;



		if(this.loadingObj != null) { //隐藏加载完毕图标
			this.loadingObjShowTime = 0f;
			this.loadingObj.SetActive(false);
			this.loadingObjShowFinishedState = false;
		}

		// A cached tab is shown from memory, and currmentPage becomes the pages held, rounded up:
		// 120 rows give 120 / 50 = 2, plus 1 for the remainder 20, so 3. An empty cache gives 0,
		// so the next scroll asks for page 1.
		if(this.requestDatas.ContainsKey(this.topSelectType)) {
			this.listScript.SetListActionFinished(false);
			this.listScript.AddData(this.requestDatas[this.topSelectType].Value, 
			                   this.requestDatas[this.topSelectType].Key.Value, true);
			int ccount = this.requestDatas[this.topSelectType].Value.Count;
			this.currmentPage = ccount / My_Org_Tiyan_Kechen_Page.requestRows;
			if((ccount % My_Org_Tiyan_Kechen_Page.requestRows) != 0) {
				this.currmentPage++;
			}
		}else{
			// An uncached tab starts from page 1 at once.
			this.currmentPage = 1;
			this.RequestInterface();
		}
	}

	/// <summary>
	/// A tab with no cached reply counts as the end, so scrolling asks for nothing. Otherwise page
	/// 2 with total 87 gives 100 ≥ 87, the end.
	/// </summary>
	public override bool isEnd() {
		if(!this.requestDatas.ContainsKey(this.topSelectType)) {
			return true;
		}
		int total = this.requestDatas[this.topSelectType].Key.Value;
		return (this.currmentPage * My_Org_Tiyan_Kechen_Page.requestRows >= total) && (total>0);
	}
	
	/// <summary>
	/// currmentPage is raised before asking, and RequestErrorOrFail lowers it again on failure.
	/// </summary>
	public override void UIListRefresh(LoadingStateEnum loadingState=LoadingStateEnum.None) {
		if(loadingState == LoadingStateEnum.None) {
			if(this.isEnd()) {
				return;
			}

			if(!this.isRequestList) {
				this.isRequestList = true;
				this.currmentPage ++;
				this.RequestInterface();
			}
		}else{
			this.ShowLoading(loadingState);
		}
	}
	
	public override void UIListCurrmentLowPosition (Vector3 p) {
		this.emptylabel.transform.localPosition = p;
	}
	
	/// <summary>
	/// Only LoadAll is handled: the notice is made once under the object named YXBottombar and
	/// shows the finished text until Update hides it; a repeat call while it shows does nothing.
	/// </summary>
	private void ShowLoading(LoadingStateEnum state) {
		if(state == LoadingStateEnum.LoadAll) {
			if(!this.loadingObjShowFinishedState) {
				if(this.loadingObj == null) {
					this.loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
					this.loadingObj.transform.localPosition = new Vector3(0f, 20f, 0f);
				}
				this.loadingObj.SetActive(true);
				this.loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";
				this.loadingObjShowFinishedState = true;
				this.loadingObjShowTime = 2f;
			}
		}
	}

	/// <summary>
	/// Any non-empty change list affects only the collect tab. Another tab being shown drops the
	/// collect cache so it reloads when selected, and the collect tab being shown reloads its page
	/// 1.
	/// </summary>
	public override void UpdateInterface(List<string> list) {
		if(list == null || list.Count == 0) {
			return;
		}
		if(this.topSelectType != Top_Select_Type.Collect && this.requestDatas.ContainsKey(Top_Select_Type.Collect)) {
			this.requestDatas.Remove(Top_Select_Type.Collect);
		}

		if(this.topSelectType == Top_Select_Type.Collect) {
			this.currmentPage = 1;
			this.RequestInterface();
		}
	}
}
