/*
 * Shows a paged activity list and a player detail page whose works list is split into tabs, each
 * built on a UIList subclass. ActivityListPage.OnOpen sets up the top bar and ActivityItemUIList,
 * then fills the shared static Search_Org_Course_Experience_Activity_Param with filters and
 * callbacks and schedules RequestInterface. Each success callback appends rows to the list, and
 * UIListRefresh asks for the next page when no request is pending and isEnd is false.
 * Activity_XuanshouXiangqinPage posts one request for player details and one for works, and groups
 * the works by type into requestDatas. ShowListData then reconfigures one
 * Activity_XuanshouZuopin_UIList for the selected tab. Both lists count visible rows as screen
 * height minus the top bar, the bottom bar and a header height that shrinks as the panel scrolls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

/// <summary>
/// Binds one SearchOneData per row and sets the state label text and colour from the phase, and
/// measures the screen using the header height given by SetListTopHight.
/// </summary>
public class ActivityItemUIList : UIList
{
	/// <summary>
	/// Height in pixels of the header above the list. SetListTopHight must set it before the list
	/// measures rows; ActivityListPage uses 18.
	/// </summary>
	int listTopHeight;
	
	/// <summary>
	/// State label colours: phase 0 (sign-up), phase 1 (in progress), any other phase (ended).
	/// </summary>
	Color32 baoMingColor = new Color32(255,180,0,255);
	Color32 jinxingzhongColor = new Color32(59,172,20,255);
	Color32 jieshuColor = new Color32(150,150,150,255);
	
	Color32 feiyongColor = new Color32(81,210,190,255);
	Color32 normalColor = new Color32(122,122,122,255);
	
	Color32 nameColor = new Color32(77,77,77,255);

	public void SetListTopHight(int height)
	{
		listTopHeight = height;
	}
	/// <summary>
	/// Adds the empty-result prefab as a child and stretches its sprite to screen height minus top
	/// bar minus listTopHeight. For example, 1136 - 88 - 18 gives 1030. A missing component only
	/// logs a warning.
	/// </summary>
	protected override void SetEmptyResultUI ()
	{
		if(searchResultEmptyUi != null)
		{
			try{
				GameObject item = NGUITools.AddChild (gameObject,searchResultEmptyUi);
				UISprite sprite = item.GetComponent<UISprite>();
				//上下栏
				YXPageInfo pageInfo = pageScript.gameObject.GetComponent<YXPageInfo>();
				
				sprite.height = (int)(FrameConst.screenHeight - pageInfo.topbarHeight-listTopHeight);
			}catch(Exception ex){
				Debug.LogWarning(ex.Source + ":"+ ex.Message);
			}
		}
	}
	/// <summary>
	/// While the panel has scrolled less than listTopHeight from panelStartY, part of the header is
	/// still on screen, so its visible part is subtracted. For example, 1136 - 88 - 98 = 950, and
	/// unscrolled with header 18 that gives 932. With rows of 277 + 10 = 287, 932 / 287 = 3 and 932
	/// - 861 = 71, which is more than 15, so the result is 4.
	/// </summary>
	protected override int GetScreenCanShowRowCount()
	{
		//上下栏
		YXPageInfo pageInfo = pageScript.gameObject.GetComponent<YXPageInfo>();
		
		float pp_y = panel.transform.localPosition.y;
		
		float sh = FrameConst.screenHeight - pageInfo.topbarHeight-pageInfo.bottombarHeight;
		
		if(pp_y - panelStartY < listTopHeight)
		{
			sh = FrameConst.screenHeight - pageInfo.topbarHeight-pageInfo.bottombarHeight - listTopHeight +( pp_y - panelStartY);
		}
		
		// The cast binds to sh alone, so this is integer division and drops the partial row.
		int c = (int)sh / (oneItemHeight + oneItemVDistance);
		// A leftover of more than 15 px counts as one more, partly visible row.
		if((Mathf.Abs(sh - (c*(oneItemHeight + oneItemVDistance))))>15.0f)
		{
			c++;
		}
		return c;
	}
	/// <summary>
	/// Returns true when fewer than half of searchRows loaded items lie past the first shown index.
	/// For example, with 50 items, searchRows 50 and start 25, 49 - 25 = 24 &lt; 25 gives true.
	/// </summary>
	protected override bool PreRefreshCondition(int screenShowStartIndex)
	{
		return ((requestDatas.Count - 1) - screenShowStartIndex) < (searchRows/2);
	}
	/// <summary>
	/// Stores the id for Click, then fills labels by phase. Phase 0 shows the fee and days left,
	/// with a null price shown as 0元. Other phases show news and video counts. Phase 1 also shows
	/// days left, and later phases show 已结束 with an empty remaining label. Month and day in the
	/// time range are not zero-padded.
	/// </summary>
	protected override void InitItemData (GameObject itemFrefab,  object data)
	{
		SearchRequestModel.SearchOneData onedata = (SearchRequestModel.SearchOneData)data;
		//设置其点击回调参数
		itemFrefab.GetComponent<PreFabClickParamScript>().SetClickParam(onedata.id,Click);

		ObletroTool.SetChildLabelText(itemFrefab,"ActivityName",onedata.name,false,32);
		
		UILabel ulabel;

		if(onedata.phase == 0)
		{
			ulabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelState","报名中",true,14);
			ulabel.color = baoMingColor;
	
			ObletroTool.SetChildLabelText(itemFrefab,"LabelVarName","费用：",true,14);
			if(onedata.price != null)
			{
				ulabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelVarContent",onedata.price+"元",true,14);
			}
			else
			{
				ulabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelVarContent","0元",true,14);
			}
			
			// Sign-up rows have no video count, so the label is set to empty text instead of being
			// hidden.
			ObletroTool.SetChildLabelText(itemFrefab,"LabelShipin","",true,14);
			ObletroTool.SetChildLabelText(itemFrefab,"LabelRest","剩余："+onedata.rest+"天",true,14);
		}
		else
		{
			ObletroTool.SetChildLabelText(itemFrefab,"LabelVarName","新闻：",true,14);
			ulabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelVarContent",""+onedata.newsCount,true,14);
			ulabel.color = normalColor;
			
			ObletroTool.SetChildLabelText(itemFrefab,"LabelShipin","视频："+onedata.videoCount,true,14);
			if(onedata.phase == 1)
			{
				ulabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelState","进行中",true,14);
				ulabel.color = jinxingzhongColor;
				
				ObletroTool.SetChildLabelText(itemFrefab,"LabelRest","剩余："+onedata.rest+"天",true,14);
			}else
			{
				ulabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelState","已结束",true,14);
				ulabel.color = jieshuColor;
				
				ObletroTool.SetChildLabelText(itemFrefab,"LabelRest","",true,14);
			}
		}
		
		// Both timestamps are cast to long before TimeUtil converts them.
		DateTime sdt = TimeUtil.GetDateTime((long)onedata.start_time);
		DateTime edt = TimeUtil.GetDateTime((long)onedata.end_time);
		
		ObletroTool.SetChildLabelText(itemFrefab,"LabeTime","时间："+sdt.Year+"-"+sdt.Month+"-"+sdt.Day +"~"+edt.Year+"-"+edt.Month+"-"+edt.Day,true,14);
		
		// A star value of 0 shows the star sprite; any other value hides it.
		if(onedata.star == 0)
		{
			itemFrefab.transform.Find("SpriteStar").gameObject.SetActive(true);
		}else
		{
			itemFrefab.transform.Find("SpriteStar").gameObject.SetActive(false);
		}	
	}
	
	/// <summary>
	/// Reads the id that InitItemData stored on the prefab and opens the activity detail page with
	/// it under the key "id".
	/// </summary>
	void Click(GameObject obj)
	{
		Dictionary<string,object> data = new Dictionary<string, object>();
		data.Add("id",obj.GetComponent<PreFabClickParamScript>().GetClickParam());
		YXFrame.Instanse().ToPage("ActivityDetail/ActivityDetail2",data);
	}
}
/// <summary>
/// Page hosting the activity list. It drives paging through the static search parameters and shows
/// a temporary "loaded all" notice.
/// </summary>
public class ActivityListPage : YXPage
{
	/// <summary>
	/// Page size. It is also passed to SetPrefab and multiplied by page in isEnd.
	/// </summary>
	const int requestRows = 50;
	const int defaultGameObjectCount = 16;
	public GameObject listContainer;
	public GameObject listItemContainer;
	public GameObject labelEmpty;
	List<VoteInfo>	 voteInfoList;
	
	/// <summary>
	/// Notice object created on first use under YXBottombar. The two fields below make Update hide
	/// it after 2 seconds.
	/// </summary>
	GameObject loadingObj = null;
	bool loadingObjShowFinishedState = false;
	float loadingObjShowTime ;
	/// <summary>
	/// Set by RequestInterface and cleared by both callbacks. While it is set, UIListRefresh starts
	/// no new page.
	/// </summary>
	bool isRequestList = false;
	
	ActivityItemUIList listScript;
	/// <summary>
	/// Stays null until the first successful response; isEnd is false while it is null.
	/// </summary>
	int? totalDataCount = null;
	
	SearchActivityTopBar searchActivityTopBar;
	
	/// <summary>
	/// Counts the notice timer down by frame time and hides the notice once it reaches zero or
	/// less.
	/// </summary>
	void Update()
	{
		if(loadingObjShowFinishedState == true)
		{
			loadingObjShowTime -= Time.deltaTime;
			if(loadingObjShowTime <= 0.0f)
			{
				loadingObj.SetActive(false);
				loadingObjShowFinishedState = false;
			}
		}
	}
	
	/// <summary>
	/// Order matters here. InitSearchParam resets the static parameters, so the actType override
	/// has to come after it or the reset would erase it. The list is set up with row height 277,
	/// spacing 10 and header 18 before the first request, which runs 0.02 s later.
	/// </summary>
	public override void OnOpen (Dictionary<string, object> data = null)
	{
		AddTopBarChild("TopBtnBack");
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("活动");

		GameObject cityTopBar = AddTopBarChild("TopBtnCity");
		cityTopBar.GetComponent<TopBtnCity>().SetCity(UserAccountInformation.currentCityName);
		
		searchActivityTopBar = AddTopBarChild("SearchActivityTopBar").GetComponent<SearchActivityTopBar>();
		
		listScript = listContainer.GetComponent<ActivityItemUIList>();
		listScript.Init(this , 277,10);
		listScript.SetListTopHight(18);
		
		listScript.SetPrefab(listItemContainer,1,requestRows,true,defaultGameObjectCount);

		InitSearchParam();
		
		// The unboxing cast requires the stored value to be a boxed int; any other type throws
		// InvalidCastException.
		if(data != null && data.ContainsKey("actType"))
		{
			Search_Org_Course_Experience_Activity_Param.activityType = (int)data["actType"];
		}
		
		Invoke("RequestInterface",0.02f);
	}
	
	/// <summary>
	/// Resets the shared static search parameters, points their callbacks at this page, and sets
	/// page size, search type and the current city.
	/// </summary>
	void InitSearchParam()
	{
		Search_Org_Course_Experience_Activity_Param.ResetDefalult();
		Search_Org_Course_Experience_Activity_Param.succCallback = SearchSuccCallback;
		Search_Org_Course_Experience_Activity_Param.errorCallback = SearchErrorOrFailedCallback;
		Search_Org_Course_Experience_Activity_Param.failCallback = SearchErrorOrFailedCallback;
		Search_Org_Course_Experience_Activity_Param.searchRows = requestRows;
		
		Search_Org_Course_Experience_Activity_Param.searchType = "pact";
		
		Search_Org_Course_Experience_Activity_Param.cityId = UserAccountInformation.cityId;
	}
	
	/// <summary>
	/// Marks a request as pending, then searches with the page number currently in the static
	/// parameters.
	/// </summary>
	void RequestInterface()
	{
		ShowLoading(LoadingStateEnum.Loading);
		isRequestList = true;
			
		Search_Org_Course_Experience_Activity_Param.Search(false);
	}
	/// <summary>
	/// Clears the pending flag before checking the result, so a response with result other than 1,
	/// or with null rows, still lets the next scroll request again without changing the list. The
	/// last AddData argument is true only for page 1.
	/// </summary>
	void SearchSuccCallback(SearchRequestModel result)
	{
		YXFrame.Instanse().HideLoading();
		if(loadingObj!= null)
		{
			loadingObj.SetActive(false);
		}
		
		isRequestList = false;
		if(result.result != 1 || result.rows == null)
		{
			return ;
		}
		
		// Kept so that isEnd can compare the loaded count with the total.
		totalDataCount = result.total;
		
		List<UIListItemDataStruct> ds = new List<UIListItemDataStruct>();
		for(int i=0;i<result.rows.Count;i++)
		{
			UIListItemDataStruct ss ;
		
			ss = new UIListItemDataStruct();
			ss.data = result.rows[i];
			ss.img = result.rows[i].img;

			ds.Add(ss);
		}
		
		listScript.AddData(ds,(int)totalDataCount,Search_Org_Course_Experience_Activity_Param.page == 1);
	}
	/// <summary>
	/// Hides the loading indicators and clears the pending flag, so the failed page can be
	/// requested again.
	/// </summary>
	void SearchErrorOrFailedCallback(string message)
	{
		YXFrame.Instanse().HideLoading();
		if(loadingObj!= null)
		{
			loadingObj.SetActive(false);
		}
		
		isRequestList = false;
		// The next scroll asks for the failed page again.
		if(Search_Org_Course_Experience_Activity_Param.page > 1)
		{
			Search_Org_Course_Experience_Activity_Param.page--;
		}
	}
	/// <summary>
	/// True once page × searchRows reaches the total. For example, page 3 × 50 = 150 ≥ 140 gives
	/// true. A total of 0 or null always gives false, so paging never counts as ended in those
	/// cases.
	/// </summary>
	public override bool isEnd ()
	{
		return (((Search_Org_Course_Experience_Activity_Param.page) * Search_Org_Course_Experience_Activity_Param.searchRows >= totalDataCount)&&(totalDataCount != null)&&(totalDataCount > 0));
	}
	/// <summary>
	/// LoadingStateEnum.None means "load the next page" and is skipped at the end or while a
	/// request is pending. Any other state is passed to ShowLoading.
	/// </summary>
	public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
	{
		if(loadingState == LoadingStateEnum.None)
		{
			if(isEnd())
			{
				return ;
			}
			if(isRequestList)
			{
				return ;
			}
			
			// The page is advanced before the request; SearchErrorOrFailedCallback steps it back
			// on failure.
			Search_Org_Course_Experience_Activity_Param.page++;
			RequestInterface();
			
		}else
		{
			ShowLoading(loadingState);
		}

	}
	/// <summary>
	/// Moves labelEmpty to the position the list reports. If labelEmpty has been destroyed, the
	/// MissingReferenceException is only logged.
	/// </summary>
	public override void UIListCurrmentLowPosition (Vector3 p)
	{
		try{
			labelEmpty.transform.localPosition = p;
		}catch(MissingReferenceException ex)
		{
			Debug.LogWarning(ex.Message);
		}
	}
	/// <summary>
	/// Acts only on LoadAll; the Loading state sent by RequestInterface changes nothing here. While
	/// the 2-second timer runs, further LoadAll calls are ignored.
	/// </summary>
	void ShowLoading(LoadingStateEnum state)
	{
		if(state == LoadingStateEnum.LoadAll)
		{
			if(loadingObjShowFinishedState == false)
			{
				if(loadingObj == null)
				{
					P.LogGreen("selbevexTest: here call");
					GameObject j = ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems");
					loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"),j);
					loadingObj.transform.localPosition = new Vector3(0,20,0);
				}
				loadingObj.SetActive(true);
				// The notice text label is expected on the prefab's first child.
				loadingObj.transform.GetChild(0).gameObject.GetComponent<UILabel>().text = "加载完毕";
				loadingObjShowFinishedState = true;
				loadingObjShowTime = 2.0f; 
			}
		}
	}
	/// <summary>
	/// Clears the static activity type when the page is destroyed.
	/// </summary>
	void OnDestroy()
	{
		UserAccountInformation.tempActType = null;
	}
}

/// <summary>
/// Player detail page. It shows profile labels and a vote button, and lists the player's works in
/// tabs by ActivityProductionType.
/// </summary>
public class Activity_XuanshouXiangqinPage : YXPage
{
	const int requestRows = 100;
	public GameObject listContainer;
	public GameObject zuopinPictureItemContainer;
	public GameObject zuopinTextItemContainer;
	
	public List<GameObject> tabControls;
	public List<UILabel> initLabels;
	public UITexture faceImg;
	
	public GameObject activityButton;
	public GameObject spaceButton;
	
	/// <summary>
	/// One list of works per ActivityProductionType index. It stays empty until ZuopinSuccCallback
	/// adds four lists.
	/// </summary>
	List<List<UIListItemDataStruct>> requestDatas = new List<List<UIListItemDataStruct>>();
	/// <summary>
	/// Starts at the enum's zero value until a tab is clicked.
	/// </summary>
	ActivityProductionType currmentSelectType;
	Activity_XuanshouZuopin_UIList listScript;

	/// <summary>
	/// Id from the detail response, used by PersonSpace. personId defaults to the account id unless
	/// "playerId" is passed in.
	/// </summary>
	long pId;
	long? personId = UserAccountInformation.id;
	long? activityId;
	
	
	GameObject bottomBar;
	GameObject touPiaoButton;
	
	Color32 tabSelectedColor = new Color32(81,219,189,255);
	Color32 tabUnselectedColor = new Color32(121,121,121,255);
	/// <summary>
	/// The bottom bar layout is assumed: child 0's first child is the share button and child 1 is
	/// the vote button. Both requests run 0.1 s later, and only when "activityId" is given.
	/// </summary>
	public override void OnOpen (Dictionary<string, object> data = null)
	{
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("选手详情");
		AddTopBarChild("TopBtnBack");
		bottomBar = AddBottomBarChild("Activity_XuanshouXiangqin_BottomBar");
		
		touPiaoButton = bottomBar.transform.GetChild(1).gameObject;

		UIEventListener.Get(activityButton).onClick = ActivityDetail;
		UIEventListener.Get(spaceButton).onClick = PersonSpace;
		UIEventListener.Get(bottomBar.transform.GetChild(0).GetChild(0).gameObject).onClick = ShareUrl;
		
		UIEventListener.Get(touPiaoButton).onClick = GotoTouPiao;
		
		UIEventListener.Get(faceImg.gameObject).onClick = PersonSpace;
		
		for(int i=0;i<tabControls.Count;i++)
		{
			UIEventListener.Get(tabControls[i]).onClick = tabControlClicked;
		}
		if(data != null)
		{
			if(data.ContainsKey("activityId"))
			{
				// The unboxing cast needs a boxed long, while playerId goes through
				// Convert.ToInt64, which also accepts other numeric types.
				activityId = (long)data["activityId"];
				
				if(data.ContainsKey("playerId"))
				{
					personId = Convert.ToInt64(data["playerId"]);
				}
				Invoke("RequestXiangqin",0.1f);
				Invoke("RequestPlayerZuopin",0.1f);
			}
		}
	}
	void ActivityDetail(GameObject obj)
	{
		Dictionary<string,object> data = new Dictionary<string, object>();
		data.Add("id" , activityId);
		YXFrame.Instanse().ToPage("ActivityDetail/ActivityDetail2",data);
	}
	void PersonSpace(GameObject obj)
	{
		Dictionary<string,object> data = new Dictionary<string, object>();
		data.Add("id" , pId);
		YXFrame.Instanse().ToPage("Mine/MySpace",data);
	}
	void RequestXiangqin()
	{
		Dictionary<string,object> data = new Dictionary<string, object>();
		data.Add("activityId" , activityId);
		data.Add("playerId" , personId);
		Http.Post<Activity_XuanshouXiangqinModel>("activity/player.do", string.Empty, data , XiangqinSuccCallback, FailCallback, ErrCallback);
	}
	
	void RequestPlayerZuopin()
	{
		Dictionary<string,object> data = new Dictionary<string, object>();
		data.Add("activityId" , activityId);
		data.Add("playerId" , personId);
		data.Add("page" , 1);
		data.Add("rows" , requestRows);
		data.Add("order" , 0);
		Http.Post<Activity_XuanshouZuopinListModel>("activity/player/work/list.do", string.Empty, data , ZuopinSuccCallback, FailCallback, ErrCallback);
	}
	
	/// <summary>
	/// A vote value that is not 0, including null, greys out and disables the vote button. The text
	/// becomes 不能投票 only for 1. For null, the default text stays but the button is still disabled,
	/// because the collider is enabled only when vote is 0.
	/// </summary>
	void XiangqinSuccCallback(Activity_XuanshouXiangqinModel result)
	{
		if(result.result != 1)
		{
			return;
		}
		pId = result.personId;
		StartCoroutine(DownLoadPic.GetImg(result.img,faceImg));

		if(result.vote != 0)
		{
			bottomBar.transform.GetChild(1).gameObject.GetComponent<UIWidget>().color = new Color32(180,180,180,150);
			bottomBar.transform.GetChild(1).gameObject.GetComponent<BoxCollider>().enabled = false;
		}	
		InitLabelsValue(result);
			
		if(touPiaoButton != null)
		{
			string s = "我要投票";
	
			if(result.vote != null)
			{
				if(result.vote == 1)
				{
					s = "不能投票";
				}
			}
			
			touPiaoButton.GetComponentInChildren<UILabel>().text = s;
			//根据result.vote 确定投票的可否
			touPiaoButton.GetComponent<BoxCollider>().enabled = (result.vote != null && result.vote == 0);
		}
	}
	
	void GotoTouPiao(GameObject obj)
	{
		Dictionary<string,object> data = new Dictionary<string, object>();
		data.Add("activityId" ,activityId);
		data.Add("playerId" ,personId);
		Http.Post<ResultModel>("activity/vote.do", string.Empty, data, ToupiaoSuccCallback, FailCallback, ErrCallback, true);
	}
	
	/// <summary>
	/// The success message appears only when result is 1, but the vote button is greyed and
	/// disabled whatever the result.
	/// </summary>
	void ToupiaoSuccCallback(ResultModel result)
	{
		if(result.result == 1)
		{
			YXFrame.Instanse().ShowMsgBox("投票成功");
		}
		
		bottomBar.transform.GetChild(1).gameObject.GetComponent<UIWidget>().color = new Color32(180,180,180,150);
		bottomBar.transform.GetChild(1).gameObject.GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// The host is joined directly to "wechat.do" with no separator. An object named Camera must
	/// carry the Share component.
	/// </summary>
	void ShareUrl(GameObject obj)
	{
		string url = "http://" + Http.Instance().host + "wechat.do?page=activity/userdetail&playerId=" + personId + "&activityId=" + activityId;
		Share s =  GameObject.Find("Camera").GetComponent<Share>();
		StartCoroutine(s.ShareUrl(url));
	}
	
	
	/// <summary>
	/// Label order is fixed by index: 0 name, 1 round, 2 votes, 3 sex (0 is male, anything else
	/// female), 4 registration date, 5 age from GetAge, 6 activity name cut to 10 characters, 7 and
	/// 8 headings. Labels past index 8 are left unchanged.
	/// </summary>
	void InitLabelsValue(Activity_XuanshouXiangqinModel data)
	{
		for(int i=0;i<initLabels.Count;i++)
		{
			switch(i)
			{
				//姓名
			case 0:
				initLabels[i].text = data.name;
				break;
				//当前所处阶段
			case 1:
				initLabels[i].text = "入围第"+data.phase+"轮";
				break;
				//得票数
			case 2:
				initLabels[i].text = "得票数："+data.voteCount;
				break;
				//性别
			case 3:
				initLabels[i].text = "性别：" + (data.sex == 0 ? "男" : "女");
				break;
				//报名日期
			case 4:
				DateTime dt = TimeUtil.GetDateTime((long)data.regDate);
				initLabels[i].text = "报名日期："+ dt.Year +"-"+dt.Month+"-"+dt.Day;
				break;
				//年龄
			case 5:
				initLabels[i].text = "年龄："+ ObletroTool.GetAge((long)data.age) +"岁";
				break;
				//正在参加的活动
			case 6:
				initLabels[i].text = "正在参加的活动："+(data.aname.Length > 10 ? data.aname.Substring(0,10) : data.aname);
				break;
				
			case 7:
				initLabels[i].text = data.name +"的个人主页";
				break;
			case 8:
				initLabels[i].text = data.name +"的作品";
				break;
			}
		}
	}
	/// <summary>
	/// The clicked label is coloured as selected even when it is already the current tab. The first
	/// child of each tab is an indicator, active only on the selected tab. The list is rebuilt only
	/// when the tab changes.
	/// </summary>
	void tabControlClicked(GameObject obj)
	{
		obj.GetComponent<UILabel>().color = tabSelectedColor;

		//得到是哪一个tab控件被点击
		int idx = tabControls.IndexOf(obj);
		if((int)currmentSelectType == idx)
		{
			return ;
		}
		
		for(int i=0;i<tabControls.Count;i++)
		{
			tabControls[i].transform.GetChild(0).gameObject.SetActive(i == idx);
			
			if(i != idx)
			{
				tabControls[i].GetComponent<UILabel>().color = tabUnselectedColor;
			}
		}

		currmentSelectType = (ActivityProductionType)idx;
		ShowListData();
	}
	
	/// <summary>
	/// Adds four type lists, then places each work at its type index, so the types must map to 0–3.
	/// Pictures use content as the image, Text uses img, and other types leave img unset.
	/// </summary>
	void ZuopinSuccCallback(Activity_XuanshouZuopinListModel result)
	{
		if(result.result != 1)
		{
			return ;
		}
		
		if(result.rows == null)
		{
			return ;
		}
		
		for(int i=0;i<=3;i++)
		{
			requestDatas.Add(new List<UIListItemDataStruct>());
		}
		
		for(int i=0;i<result.rows.Count;i++)
		{
			Activity_XuanshouZuopinListModel.Zuopin onedata = result.rows[i];
			
			ActivityProductionType type = (ActivityProductionType)onedata.type;
			
			UIListItemDataStruct ss = new UIListItemDataStruct();
			ss.data = result.rows[i];
			
			if(type == ActivityProductionType.Picture)
			{
				ss.img = onedata.content;
			}
			else if(type == ActivityProductionType.Text)
			{
				ss.img = onedata.img;
			}
			
			requestDatas[(int)type].Add(ss);
		}
		
		ShowListData();
	}

	/// <summary>
	/// Does nothing until the works have arrived. Text uses one item per line with item size 184,
	/// row 182 and spacing 2. Other types use three per line with size 359. Video and Audio pass
	/// false for the SetPrefab flag. The whole type list is shown at once, with its own count as
	/// the total.
	/// </summary>
	void ShowListData()
	{
		if(requestDatas.Count == 0)
		{
			return ;
		}
		
		Activity_XuanshouZuopin_UIList listscript = listContainer.GetComponent<Activity_XuanshouZuopin_UIList>();
		WrapC wc = listContainer.GetComponent<WrapC>();
		
		if(listscript == null || wc == null)
		{
			return;
		}
		
		// Set before AddData so that texture lookup and clicks use the new type.
		listscript.SetProductionType(currmentSelectType);
		
		bool cb = true;
		
		if(currmentSelectType == ActivityProductionType.Video || currmentSelectType == ActivityProductionType.Audio)
		{
			cb = false;
		}
		if(currmentSelectType == ActivityProductionType.Text)
		{
			wc.itemSize = 184;
			listscript.Init(this,182,2);
			listscript.SetPrefab(zuopinTextItemContainer,1,requestRows,cb,20);
		}else
		{
			wc.itemSize = 359;
			listscript.Init(this,359,0);
			listscript.SetPrefab(zuopinPictureItemContainer,3,requestRows,cb,20);
		}
		listscript.SetListTopHeight(625);
		listscript.SetListActionFinished(false);
		
		listscript.AddData(requestDatas[(int)currmentSelectType],requestDatas[(int)currmentSelectType].Count,true);
		
	}

}

/// <summary>
/// Grid list for a player's works. It can hold several items per row and chooses click handling and
/// the texture child by production type.
/// </summary>
public class Activity_XuanshouZuopin_UIList : UIList
{
	int listTopHeight;
	
	ActivityProductionType productionType;

	/// <summary>
	/// Uses the same header-aware row count as ActivityItemUIList, with listTopHeight 625 set by
	/// ShowListData.
	/// </summary>
	protected override int GetScreenCanShowRowCount ()
	{
		YXPageInfo pageInfo = pageScript.gameObject.GetComponent<YXPageInfo>();
		
		float pp_y = panel.transform.localPosition.y;
		
		float sh = FrameConst.screenHeight - pageInfo.topbarHeight-pageInfo.bottombarHeight;

		if(pp_y - panelStartY < listTopHeight)
		{
			sh = FrameConst.screenHeight - pageInfo.topbarHeight-pageInfo.bottombarHeight - listTopHeight + (pp_y - panelStartY);
		}
		
		int c =(int)sh / (oneItemHeight + oneItemVDistance);
		
		if((Mathf.Abs(sh - (c*(oneItemHeight + oneItemVDistance))))>15.0f)
		{
			c++;
		}
		return c;
	}
	protected override bool PreRefreshCondition (int screenShowStartIndex)
	{
		// The start row is turned into an item index by multiplying by lineItemCount. For example,
		// with 3 per row, row 10 is item 30; with 100 items, 99 - 30 = 69 is not below 50.
		return ((requestDatas.Count - 1) - screenShowStartIndex*lineItemCount) < (searchRows/2);
	}
	public void SetListTopHeight(int height)
	{
		listTopHeight = height;
	}
	/// <summary>
	/// Text items open the detail from both the title and the whole item. Other types react only to
	/// a title click.
	/// </summary>
	protected override void InitItemData (GameObject itemFrefab,  object data)
	{
		Activity_XuanshouZuopinListModel.Zuopin onedata = (Activity_XuanshouZuopinListModel.Zuopin)data;
		
		
		ActivityProductionType type = (ActivityProductionType)onedata.type;
		
		ObletroTool.SetChildLabelText(itemFrefab,"LabelPlayerName",onedata.name,true,14);
		if(type == ActivityProductionType.Text)
		{
			UILabel titleLabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelTitle",onedata.title,false,20);
			ObletroTool.SetChildLabelText(itemFrefab,"LabelLiulanCishu","浏览次数："+onedata.click,true,14);
			UIEventListener.Get(titleLabel.gameObject).onClick = TextTypeTitleClick;
			
			UIEventListener.Get(itemFrefab).onClick = TextTypePrefabClick;
			
		}
		else
		{
			UILabel titleLabel = ObletroTool.SetChildLabelText(itemFrefab,"LabelTitle",onedata.title,false,20);
			ObletroTool.SetChildLabelText(itemFrefab,"LabelLiulanCishu","浏览次数："+onedata.click,true,14);
			UIEventListener.Get(titleLabel.gameObject).onClick = PictureTypeClick;
		}
	}
	void TextTypePrefabClick(GameObject obj)
	{
		int idx = GetDataIndexFromGameObject(obj);
		if(idx != -1)
		{
			Activity_XuanshouZuopinListModel.Zuopin onedata = (Activity_XuanshouZuopinListModel.Zuopin)requestDatas[idx].data;
			sendViewToServer(onedata.id);
			YXFrame.Instanse().ShowCommentDetail(onedata.title,string.Empty,onedata.content);
		}
	}
	void TextTypeTitleClick(GameObject obj)
	{
		// The title label's parent is the item prefab the list indexes.
		GameObject o = obj.transform.parent.gameObject;
		int idx = GetDataIndexFromGameObject(o);
		
		if(idx != -1)
		{
			Activity_XuanshouZuopinListModel.Zuopin onedata = (Activity_XuanshouZuopinListModel.Zuopin)requestDatas[idx].data;
			sendViewToServer(onedata.id);
			YXFrame.Instanse().ShowCommentDetail(onedata.title,string.Empty,onedata.content);
		}
	}
	
	/// <summary>
	/// A null work id sends nothing.
	/// </summary>
	void sendViewToServer(int? workId)
	{
		if(workId != null)
		{
			Dictionary<string,object> l = new Dictionary<string, object>();
			l.Add("workId" , workId);
			
			// The request is sent without any callbacks, so its result is ignored; without the
			// cache, so a second view of the same work is sent (and counted) too.
			Http.Post<PersionAccountHttpPostModel>(string.Empty,
			                                       "PlayerPhaseWork/view.do"
			                                       ,l
			                                       ,null,null,null,false);
		}
	}
	void viewZuoPinSuccCallback(ResultModel result)
	{
		
	}
	
	/// <summary>
	/// Pictures open the large viewer on content. Other types open WebPage with a play.do URL in
	/// which title and content are inserted as is, without URL encoding.
	/// </summary>
	void PictureTypeClick(GameObject obj)
	{
		GameObject o = obj.transform.parent.gameObject;
		int idx = GetDataIndexFromGameObject(o);
		if(idx == -1)
		{
			return ;
		}
		
		Activity_XuanshouZuopinListModel.Zuopin onedata = (Activity_XuanshouZuopinListModel.Zuopin)requestDatas[idx].data;
		
		sendViewToServer(onedata.id);
		
		if(productionType == ActivityProductionType.Picture)
		{
			ObletroTool.ShowBigPicture().SetImgPath(onedata.content);
		}else
		{
			Dictionary<string,object> l = new Dictionary<string, object>();
			l.Add("title" , onedata.title);
			
			l.Add("url" , "http://" + Http.Instance().host + "play.do?title="+onedata.title+"&path="+onedata.content);
			
			YXFrame.Instanse().ToPage("WebPage",l);
		}
	}
	/// <summary>
	/// Downloads one texture, then shows it in the photo view starting at index 0.
	/// </summary>
	IEnumerator ShowBigPicture(string picPath)
	{
		List<Texture> list = new List<Texture>();
		yield return StartCoroutine(DownLoadPic.GetImg(picPath,delegate (Texture t){
			list.Add(t);
		}));
		
		YXFrame.Instanse().ShowPhotoGround(list,0);
	}
	
	/// <summary>
	/// Text prefabs keep their texture at child 0's first child; other prefabs use the first
	/// UITexture found among their children.
	/// </summary>
	protected override UITexture ItemPrefabGetTexture (GameObject itemPrefab)
	{
		if(productionType ==  ActivityProductionType.Text)
		{
			return itemPrefab.transform.GetChild(0).GetChild(0).gameObject.GetComponent<UITexture>();
		}
		return itemPrefab.GetComponentInChildren<UITexture>();
	}
	public void SetProductionType(ActivityProductionType type)
	{
		productionType = type;
	}
	
}
