/*
 * Builds a home page that fetches activity types and a banner list when opened. When the banner
 * reply arrives, it may log in with stored credentials, requests the first page of hot
 * organisations for the current city and fetches advert entries. The first four adverts fill the
 * advert buttons and entries 4 to 6 go to the bottom menu bar. Hot organisations are appended
 * twenty per request into listContainer at computed offsets. PanelMove then reactivates rows near
 * the visible window and reapplies their downloaded textures from hotOrgTexture, keyed by child
 * index. currmentSearchHotOrgPage links the request, which increments it, to the list builder,
 * which clears and positions rows from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Home : YXPage
{
	/// <summary>
	/// Seconds left before Update hides loadingObj; ShowLoading resets it to 2.
	/// </summary>
	private float loadingObjShowTime = 2f;
	/// <summary>
	/// True while that countdown runs.
	/// </summary>
	private bool loadingObjShowFinishedState = false;
	/// <summary>
	/// Downloaded row textures keyed by child index in listContainer. This lets PanelMove put them
	/// back on a reactivated row. It is cleared together with the rows on page 1.
	/// </summary>
	private Dictionary<int, Texture> hotOrgTexture = new Dictionary<int, Texture>();
	
	/// <summary>
	/// Static, so it outlives the page. It stays true until a login succeeds, which keeps the
	/// stored-credential login running on each banner reply until then. It also decides whether
	/// GuanggaoSuccCallback hides the loading view.
	/// </summary>
	private static bool LoadOnce = true;
	private GameObject cityNameControl;
	public GameObject searchOrgBtn;
	public GameObject xuanKeBtn;
	public GameObject shitingBtn;
	public List<GameObject> guangGaoButtons;
	public GameObject liulanGenduoObj; //浏览更多的obj
	public GameObject yiwuGenduoObj;   //义务更多的obj

	public GameObject listContainer;
	public GameObject searchOrgPrefab;
	/// <summary>
	/// Rows per request, sent as PageSize and used in the row position formula.
	/// </summary>
	public const int searchHotOrgRows = 20;
	/// <summary>
	/// Row height and gap in pixels; one row plus gap is a 192-pixel stride.
	/// </summary>
	const int searchHotOrgOneHeight = 183;
	const int searchHotOrgOneItemDistance = 9;
	List<LoopPicForHomePageRequestModel.LoopPic> loopDatas;
	private List<HomeGuanggaoRequestModel.HomeGuanggaoItem> guangGaoDatas;
	private GameObject loadingObj;
	/// <summary>
	/// Last page requested; 0 means none. RequestHotOrgInterface increments it before sending, so
	/// the first request asks for page 1.
	/// </summary>
	private int currmentSearchHotOrgPage = 0;
	private float panelStartY;
	private float panelLastY;
	/// <summary>
	/// Built by GuanggaoSuccCallback from adverts 4 to 6. It is handed to the menu bar and to the
	/// activity page.
	/// </summary>
	private Dictionary<string, object> activityParam;
	private BannerSelectState bannerScript;
	
	public override void OnOpen(Dictionary<string, object> data = null)
	{

		AddTopBarChild("TopBtnMenu");
		AddTopBarChild("TopInputSearchMenu");
		AddBottomBarChild("BottomMenuBar").GetComponent<BottomMenuBar>().select(BottomMenuBar.MenuBarItem.Home);
		// Sends the first requests 0.02 s later instead of inside OnOpen.
		Invoke("RequestLoopPicInterface", 0.02f);
		//button
		UIEventListener.Get(searchOrgBtn).onClick = SearchOrg;
		UIEventListener.Get(xuanKeBtn).onClick = Xuanke;
		UIEventListener.Get(shitingBtn).onClick = Shiting;
		UIEventListener.Get(liulanGenduoObj).onClick = LiulanGenduoClick;
		// guangGaoButtons needs at least four entries, or this loop indexes past its end.
		for (int i = 0; i < 4; i++)
		{
			UIEventListener.Get(guangGaoButtons[i]).onClick = GuangGaoButtonsClick;
		}
		
		// The page sits two levels below the scroll view; that object's UIPanel reports clip moves
		// to PanelMove.
		GameObject scrollViewObj = gameObject.transform.parent.parent.gameObject;
		UIPanel panel = scrollViewObj.GetComponent<UIPanel>();
		panel.onClipMove = PanelMove;
		panelStartY = scrollViewObj.transform.localPosition.y;
		panelLastY = panelStartY;
	}
	
	/// <summary>
	/// Runs on every clip move. It activates rows around the scrolled position and shows the
	/// end-of-list label when the last row comes into range during a downward move.
	/// </summary>
	private void PanelMove(UIPanel panel)
	{
		float resultY = GameObject.Find("ScrollView").transform.localPosition.y;
		YXPageInfo yxPage = this.GetComponent<YXPageInfo> ();
		float screenHeight = FrameConst.screenHeight - yxPage.topbarHeight - yxPage.bottombarHeight;
		// The int cast applies to screenHeight before dividing. For example, 1000 / 192 = 5 rows;
		// 1000 − 5·183 = 85 > 20, so one more row gives 6.
		int rows = (int)screenHeight / (searchHotOrgOneHeight + searchHotOrgOneItemDistance);
		int moreOne = Mathf.Abs (screenHeight - rows * searchHotOrgOneHeight) > 20 ? 1 : 0;
		rows = rows + moreOne;
		
		// Rows scrolled past. For example, a scroll of 960 gives 5, and with 6 visible rows
		// children −1 to 6 are activated; rows outside that range are not changed here.
		int listContainerIndex = (int)(resultY - panelStartY) / (searchHotOrgOneHeight + searchHotOrgOneItemDistance);
		 
		int childCount = listContainer.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			GameObject child = listContainer.transform.GetChild(i).gameObject;
			if (i >= listContainerIndex- rows && i <= listContainerIndex + 1) {
				child.SetActive(true);
				if (hotOrgTexture.ContainsKey(i))
				{
					child.GetComponentInChildren<UITexture>().mainTexture = hotOrgTexture[i];
				}
				// Fires only on the last child, and only when the scroll rose more than 19.2
				// pixels (stride/10) since the previous call.
				if (resultY > panelLastY + ((searchHotOrgOneHeight + searchHotOrgOneItemDistance) / 10f) && i == childCount - 1) {
					ShowLoading();
				}
			}
		}
		// Kept for the next call's movement test.
		panelLastY = resultY;
	}
	
	private void ListContainerAddItems(List<SearchHotOrgModel.SearchOneData> datas)
	{
		try {
			// Page 0 or 1 starts a fresh list: old textures and rows are removed first.
			if (currmentSearchHotOrgPage <= 1) {
				hotOrgTexture.Clear();
				ObletroTool.ClearChildren(listContainer);
			}
			
			int count = 0;
			//添加子孩子
			for (int i = 0; i < datas.Count; i++) {
				// If the page is deactivated, adding stops; the container height is then not
				// updated.
				if (gameObject.activeInHierarchy == false) {
					return;
				}
				var searObj = NGUITools.AddChild(listContainer, searchOrgPrefab);
				int searObjHeight = searObj.GetComponent<UIWidget>().height;
				// For global row n = (page−1)·20 + i, the centre is −h·(n + 0.5) − 9·n. For
				// example, page 2, i = 0, h = 183 gives n = 20 and −3751.5 − 180 = −3931.5.
				float offsetY = searObjHeight * (-i - (currmentSearchHotOrgPage - 1) * searchHotOrgRows - 1f / 2) - searchHotOrgOneItemDistance * ((currmentSearchHotOrgPage - 1) * searchHotOrgRows + i);
				searObj.transform.localPosition = new Vector3(0f, offsetY, 0f);
				
				searObj.GetComponent<SearchItemDataScript>().InitData(datas[i]);
				// A picture that comes back after the list was cleared (another city) belongs to a
				// removed item, whose index may be taken or gone: it is dropped.
				StartCoroutine(DownLoadPic.GetImg(datas[i].img, listContainer.transform.childCount - 1, (index, texture) => {
					if (searObj != null && searObj.transform.parent == listContainer.transform) {
						DownLoadHotOrgPicSuc(index, texture);
					}
				}));
				// Bottom edge of the latest row; h/2 is integer division. For example, 3931.5 + 91
				// gives 4022, which ends up as the container height.
				count = (int)(-offsetY + searObjHeight / 2);
			}
			
			listContainer.GetComponent<UIWidget>().height = count;
		} catch (MissingReferenceException
			) {}
		
	}
	
	private void DownLoadHotOrgPicSuc(int index, Texture texture)
	{
		// Stored even when the row is inactive, so PanelMove can apply it later.
		hotOrgTexture.Add(index, texture);
		GameObject go = listContainer.transform.GetChild(index).gameObject;
		// Inactive rows receive the texture from PanelMove once they come back into range.
		if (go != null && go.activeInHierarchy) {
			go.GetComponentInChildren<UITexture>().mainTexture = texture;
		}
		
	}
	
	void LiulanGenduoClick(GameObject obj)
	{
		// Requests the next page; the button stays hidden until UpdateInterface shows it again.
		RequestHotOrgInterface();
		obj.SetActive(false);
	}
	
	void ProSuccCallback(ProfessionModel result)
	{
		UserAccountInformation.listProfession = result.rows;
	}
	
	void LoopPicSuccCallback(LoopPicForHomePageRequestModel result)
	{
		// Dragging gets momentum and spring only once banner data has arrived.
		m_ScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
		/// 登录
		if (NativeStorage.HasKey("userName") && LoadOnce) {
			YXFrame.Instanse().ShowLoading("加载中");
			Dictionary<string, object> postData = new Dictionary<string, object>();
			postData.Add("accountNo", NativeStorage.GetString("userName"));
			postData.Add("password", NativeStorage.GetString("password"));
			postData.Add("type", 0);
			Http.Post<PersionAccountHttpPostModel>(string.Empty, "personAccount/login.do", postData, LoginSuccCallback, null, null, false, 5f);
		}
		
		// The first hot-organisation page is requested whatever the banner result is.
		RequestHotOrgInterface();
		
		// Professions are fetched while the shared static list is still null.
		if (UserAccountInformation.listProfession == null)
		{
			Http.Post<ProfessionModel>(string.Empty, "profession/appQuery.do", null, ProSuccCallback, FailCallback, ErrCallback, false);
		}
		
		// A result other than 1 skips the adverts and the banner; the hot-organisation request is
		// already out.
		if (result.result != 1) {
			return;
		}
		// 添加banner
		RequesetGuanggaoInterface();
		GameObject banner = AddBanner(240, BananerClick);
		BannerSelectState bannerScript = banner.GetComponent<BannerSelectState>();
		if (bannerScript == null) {
			return;
		}
		// The banner is given the picture count, and each picture is downloaded into its slot by
		// index.
		int length = result.rows.Count;
		bannerScript.SetNum(length);
		for (int i = 0; i < length; i++) {
			var data = result.rows[i];
			bannerScript.DownLoadTexture(i, data.img);
		}
		// Kept for BananerClick, which maps a banner index to this list.
		loopDatas = result.rows;
	}
	
	private void RequestLoopPicInterface()
	{
		// Both requests go out together, so their replies can arrive in either order.
		YXFrame.Instanse().ShowLoading("加载中");
		Http.Post<ActivityTypeModel>(string.Empty, "activityType/all.do", null, ActTypeSuccCallback, FailCallback, ErrCallback);
		Http.Post<LoopPicForHomePageRequestModel>(string.Empty, "indexImg/appQuery.do", null, LoopPicSuccCallback, FailCallback, ErrCallback);
	}
	
	private void ActTypeSuccCallback(ActivityTypeModel result)
	{
		UserAccountInformation.actTypeList = result.rows;
	}
	
	private void RequesetGuanggaoInterface()
	{
		Http.Post<HomeGuanggaoRequestModel>(string.Empty, "indexAdv/appQuery.do", null, GuanggaoSuccCallback, FailCallback, ErrCallback);
	}
	
	private void GuanggaoSuccCallback(HomeGuanggaoRequestModel result)
	{
		if (result.result != 1) {
			return;
		}
		
		// The first four rows fill the four buttons in order; with fewer rows, the remaining
		// buttons keep their images.
		for (int i = 0; i < 4 && i < result.rows.Count; i++) {
			StartCoroutine(DownLoadPic.GetImg(result.rows[i].img, guangGaoButtons[i].GetComponent<UITexture>()));
		}
		// The menu bar is found by the name of its instantiated clone; if it is missing, no
		// activity parameters are built.
		GameObject menuBar = GameObject.Find("BottomMenuBar(Clone)");
		if (menuBar != null) {
			activityParam = new Dictionary<string, object>();
			List<HomeGuanggaoRequestModel.HomeGuanggaoItem> data = new List<HomeGuanggaoRequestModel.HomeGuanggaoItem>();
			// Rows at indexes 4, 5 and 6 that exist become the activity data.
			for (int i = 4; i <= 6; i++) {
				if (i < result.rows.Count) {
					data.Add(result.rows[i]);
				}
			}
			activityParam.Add("data", data);
			// The row whose position is 7 supplies groupUpImg; if several match, the last one
			// wins.
			for (int i = 0; i < result.rows.Count; i++) {
				if (result.rows[i].position == 7) {
					UserAccountInformation.groupUpImg = result.rows[i].img;
				}
			}
			menuBar.GetComponent<BottomMenuBar>().SetParam(BottomMenuBar.MenuBarItem.Activity, activityParam);
			
		}
		
		// GuangGaoButtonsClick indexes this list by button index.
		guangGaoDatas = result.rows;
		// Before any login succeeds, LoginSuccCallback or HotOrgSuccCallback hides the loading
		// view instead.
		if (!LoadOnce) {
			YXFrame.Instanse ().HideLoading ();
		}
	 
	}
	
	private void RequestHotOrgInterface()
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData.Add("CurrentPage", ++currmentSearchHotOrgPage);
		postData.Add("PageSize", searchHotOrgRows);
		// The city comes from shared account state, set by SetCityId or elsewhere.
		postData.Add("city", UserAccountInformation.cityId);

		Http.Post<SearchHotOrgModel>(string.Empty, "organization/hotOrganization.do", postData, HotOrgSuccCallback, FailCallback, ErrCallback);
	}
	
	/// <summary>
	/// A city chosen on the city page: the organisations of that city from page 1, with 浏览更多 again.
	/// </summary>
	public override void UpdateInterface(List<string> list)
	{
		if (list.Contains("organization/hotOrganization.do")) {
			// Resetting to 0 makes the request ask for page 1, so ListContainerAddItems clears the
			// old city's rows.
			currmentSearchHotOrgPage = 0;
			liulanGenduoObj.SetActive(true);
			RequestHotOrgInterface();
		}
	}
	
	private void HotOrgSuccCallback(SearchHotOrgModel result)
	{
		// Hidden before the result check, so a failed reply also removes the loading view.
		YXFrame.Instanse().HideLoading();
		if (result.result != 1) {
			return;
		}
		ListContainerAddItems(result.rows);
	}
	
	private void BananerClick(int index)
	{
		// Indexes beyond the stored banner list are ignored.
		if (index < loopDatas.Count) {
			var data = loopDatas[index];
			
			// The item's type picks the target page and relationId is passed as the id. News items
			// also pass a title and their origin. Unmatched types open nothing.
			LoopType type = (LoopType)data.type;
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("id", data.relationId);
			String pageName = null;
			switch (type)
			{
			case LoopType.Zixun:
				pageName = "WebPage";
				param.Add("title", loopDatas[index].title);
				param.Add("from", YixunzixunContentFromPage.HOME);
				break;
			case LoopType.Org:
				pageName ="Org/OrgDetail2.0/OrgDetail2.0";
				break;
			case LoopType.Kechen:
				pageName ="Org/CourseDetail2.0/CourseDetail2.0";
				break;
			case LoopType.Tiyan:
				pageName = "Org/OrgFree/OrgFree";
				break;
			case LoopType.Huodong:
				pageName = "ActivityDetail/ActivityDetail";
				break;
			default:
				break;
			}
			
			if (pageName != null) {
				YXFrame.Instanse().ToPage(pageName, param);
			}
		}
	}
	
	private void SearchOrg(GameObject button)
	{
		
		// Without a city control or with an empty city label, the user is sent to city selection
		// with a message, and no search is opened.
		if (cityNameControl == null || cityNameControl.GetComponent<TopBtnCity>().lab.text == null || cityNameControl.GetComponent<TopBtnCity>().lab.text == string.Empty) {
			YXFrame.Instanse().ToPage("Home/SearchCity");
			YXFrame.Instanse().ShowMsgBox("请选择城市");
			return;
		}
		
		Dictionary<string, object> param = new Dictionary<string, object>();
		// The type tells the result page which search to run; Xuanke and Shiting below differ only
		// in this value.
		param.Add("type", SearchTypeEnum.org);
		YXFrame.Instanse().ToPage("Home/SearchResultPage", param);
	}

	private void Xuanke(GameObject button)
	{
		
		if (cityNameControl == null || cityNameControl.GetComponent<TopBtnCity>().lab.text == null || cityNameControl.GetComponent<TopBtnCity>().lab.text == string.Empty) {
			YXFrame.Instanse().ToPage("Home/SearchCity");
			YXFrame.Instanse().ShowMsgBox("请选择城市");
			return;
		}
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("type", SearchTypeEnum.kechen);
		YXFrame.Instanse().ToPage("Home/SearchResultPage", param);
	}
	private void Shiting(GameObject button)
	{
		if (cityNameControl == null || cityNameControl.GetComponent<TopBtnCity>().lab.text == null || cityNameControl.GetComponent<TopBtnCity>().lab.text == string.Empty) {
			YXFrame.Instanse().ShowMsgBox("请选择城市");
			YXFrame.Instanse().ToPage("Home/SearchCity");
			return;
		}
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("type", SearchTypeEnum.tehuikechen);
		YXFrame.Instanse().ToPage("Home/SearchResultPage", param);
	}
	
	private void GuangGaoButtonsClick(GameObject button)
	{
		// The button's position in guangGaoButtons selects the advert row.
		int index = guangGaoButtons.IndexOf(button);
		if (index >= guangGaoDatas.Count) {
			return;
		}
		Dictionary<string, object> param = new Dictionary<string, object>();
		String pageName = null;
		// The row's position field, not the button index, chooses the page. The three activity
		// types open the activity page with activityParam.
		GuanggaoType type = (GuanggaoType)guangGaoDatas[index].position;
		switch (type)
		{
		case GuanggaoType.Shipin:
			pageName = "YixunZixun/VideoList";
			break;
		case GuanggaoType.Jihui:
		case GuanggaoType.Quxue:
		case GuanggaoType.Zixun:
			pageName = "YixunZixun/YixunZixunList";
			break;
		case GuanggaoType.Activity1:
		case GuanggaoType.Activity2:
		case GuanggaoType.Activity3:
			pageName ="Activity/ActivityMainPage";
			param = activityParam;
			break;
		default:
			break;
		}
		
		if (pageName != null) {
			YXFrame.Instanse().ToPage(pageName, param);
		}
	}
	
	//从城市列表取出城市id
	private void SetCityId()
	{
		// Without a current city name, cityId is left unchanged.
		if (UserAccountInformation.currentCityName != null) {
			UserAccountInformation.cityId = ObletroTool.GetCityId(UserAccountInformation.currentCityName);
		}
	}
	
	public void SHSuccCallback(SearcityHttpGetModel result)
	{
		ObletroTool.ParseCityCode(result.rows);
		
		SetCityId();
	}
	
	private void RequestCityListInterface()
	{
		// The in-memory map is tried first, then stored data, then the server.
		if (UserAccountInformation.cityList != null) return;
		if (NativeStorage.HasKey("cityList")) {
			Dictionary<string, long> cityList = NativeStorage.GetObject<Dictionary<string, long>>("cityList");
			UserAccountInformation.cityList = cityList;
			SetCityId();
			return;
		}
		
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData.Add("code", "CITY");
		
		Http.Post<SearcityHttpGetModel>(string.Empty, "dataDicDetail/getDic.do", postData, SHSuccCallback, FailCallback, ErrCallback, false);
	}
	
	public override bool PreOpen(Dictionary<string, object> data = null)
	{
		// No callbacks are passed, so this reply is not handled here.
		Http.Post<MineFansModel>(string.Empty, "person/findRank.do");//获取会员vip等级
		
		cityNameControl = AddTopBarChild("TopBtnCity");
		String name = null;
		if (UserAccountInformation.currentCityName != null) {
			name = UserAccountInformation.currentCityName;
		}
		// SetCity receives null when no city has been chosen.
		cityNameControl.GetComponent<TopBtnCity>().SetCity(name);
		cityNameControl.GetComponent<TopBtnCity>().isMenu = true;
		
		RequestCityListInterface();
		return base.PreOpen(data);
	}
	
	private void LoginSuccCallback(PersionAccountHttpPostModel result)
	{
		UserAccountInformation.isLogin = true;
		UserAccountInformation.id = result.person.id;
		UserAccountInformation.faceImg = result.person.img;
		UserAccountInformation.name = result.person.name;
		UserAccountInformation.sex = result.person.sex;
		UserAccountInformation.contact = result.person.contact;
		UserAccountInformation.address = result.person.place;
		UserAccountInformation.speciality = result.person.speciality;
		UserAccountInformation.yiAge = result.person.yiAge;
		UserAccountInformation.height = result.person.height;
		UserAccountInformation.weight = result.person.weight;
		UserAccountInformation.birth = result.person.birth;
		// Clearing it stops further automatic logins for the rest of the run.
		LoadOnce = false;
		YXFrame.Instanse().HideLoading();
	}

	private void ShowLoading()
	{
		if (loadingObj == null) {
			// Created once under the YXBottombar object and reused after that.
			loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
			loadingObj.transform.localPosition = new Vector3(0f, 70f, 0);
		}
		loadingObj.SetActive(true);
		loadingObj.GetComponentInChildren<UILabel>().text = "没有更多了";
		// Each call restarts the 2-second countdown in Update.
		loadingObjShowFinishedState = true;
		loadingObjShowTime = 2f;
		
	}

	void Update()
	{
		// Counts down by frame time; once the countdown reaches 0, the label is hidden.
		if (loadingObjShowFinishedState) {
			loadingObjShowTime -= Time.deltaTime;
		}
		if (loadingObjShowFinishedState && loadingObjShowTime <= 0f) {
			loadingObj.SetActive(false);
			loadingObjShowFinishedState = false;
		} 
	}
}
