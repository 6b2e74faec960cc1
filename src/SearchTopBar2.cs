/*
 * Drives a search filter bar with four tabs: speciality, search mode, age, and sorting/filters.
 * Each tab click opens or closes one dropdown through setActive, which always acts on the last
 * clicked tab's TabInfo. Choices are stored in shared fields (Age, AdvantageId, SearchType,
 * BarShort). Every applied change then calls target.ReSetCurrmentSearchType followed by
 * ObletroTool.Search with searchCallback. The speciality tree is a flat parentId list, filtered
 * one level at a time into up to three grids that are rebuilt on each click.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchTopBar2 : MonoBehaviour
{
	/// <summary>
	/// Awake wires indexes 0 to 3, so at least four tabs are required. Index 1 shows the current
	/// mode name and index 2 shows the chosen age.
	/// </summary>
	public GameObject[] tabList;

	public GameObject LevelArea1;
	public GameObject LevelArea2_1;
	public GameObject LevelArea2_2;
	public GameObject LevelArea3;

	public GameObject LevelItem1;
	public GameObject LevelItem2_1;
	public GameObject LevelItem2_2;
	public GameObject LevelItem3;

	public GameObject LevelPanl2_1;
	public GameObject LevelPanl2_2;
	public GameObject LevelPanl3;

    public UILabel MajorName;

	public UIGrid LeftGrid;

	public GameObject LevelGrid2;
	public GameObject LevelGrid3;

	/// <summary>
	/// Built from the LevelGrid2/LevelGrid3 prefabs on demand, and destroyed before each rebuild of
	/// their level.
	/// </summary>
	private UIGrid Grid2;
	private UIGrid Grid3;

	public GameObject TabItem_1;

	public GameObject TabItem_2;

	public GameObject ZheZhao;
	/// <summary>
	/// Starts as an instance made with new and given defaults in Awake. ShowShort replaces it with
	/// the sort panel's component, so later searches read that component's values.
	/// </summary>
	private SearchBarShort BarShort;

	/// <summary>
	/// Spawned items per level, so setIsSelect can find and clear the previously selected item of
	/// that level.
	/// </summary>
	private List<GameObject> LevelList1;
	private List<GameObject> LevelList2;
	private List<GameObject> LevelList3;
	private List<GameObject> CenterList;

	/// <summary>
	/// The tab clicked most recently; setActive, CloseItem and every confirm handler open or close
	/// this tab's dropdown.
	/// </summary>
	private TabInfo tabInfo;
	private ItemInfo itemInfo;

	/// <summary>
	/// Index 0 is the current mode, shown on tabList[1]; indexes 1 and 2 are the other two modes,
	/// shown on TabItem_1 and TabItem_2.
	/// </summary>
	private string[] ItemNames;

	/// <summary>
	/// Numbering starts at 1, so an unset infoType (0) falls into Select's default branch and
	/// GetSearchType's else branch, both meaning Org.
	/// </summary>
	public enum MenuInfo
	{
		Org=1,
		Course=2,
		Activity=3,
	}

	public SearchTopBar2.MenuInfo infoType;

	/// <summary>
	/// True while any dropdown is open. Every Show handler then only closes it, so switching tabs
	/// takes two clicks.
	/// </summary>
	private bool isOpen=false;

	private UILabel label;

	/// <summary>
	/// Flat tree in which top-level entries have parentId 0. It stays null until the request in
	/// Awake succeeds.
	/// </summary>
	private List<Profession> list_profession;

	/// <summary>
	/// Shared buffer overwritten by every SrarchProfession call, so each caller must finish reading
	/// it before the next call.
	/// </summary>
	private List<Profession> list_childProfession;

    private string Advantage;

	/// <summary>
	/// -1 means all specialities; the default level-1 item carries ItemId -1.
	/// </summary>
	public int AdvantageId=-1;

	/// <summary>
	/// Confirm sets -1 when the age picker shows 不限, and the parsed number otherwise.
	/// </summary>
	public int Age=5;

	/// <summary>
	/// Mode string passed to ObletroTool.Search; Select keeps it paired with searchTypeEnum ("org",
	/// "cou0", "cou1").
	/// </summary>
	public string SearchType="org";

	public SearchTypeEnum searchTypeEnum;

	public GameObject year;
	/// <summary>
	/// Awake records cityId before the first OnEnable, so that call searches nothing. Later enables
	/// re-run the current search once the account city differs, then store the new city so it is
	/// not repeated.
	/// </summary>
	void OnEnable()
	{
		if(cityId!=UserAccountInformation.cityId)
		{
			target.ReSetCurrmentSearchType(GetSearchType(),Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
			ObletroTool.Search(searchCallback,null,null,Age,SearchType
				,AdvantageId,BarShort.DistanceValue,null,BarShort.PriceValue
				,BarShort.FormValue,BarShort.ShortValue);
			cityId=(long)UserAccountInformation.cityId;
		}
	}
	//请求机构列表
	private SearchResult target;
	/// <summary>
	/// Set only through SetSearchCallback; every search path passes it to ObletroTool.Search.
	/// </summary>
	private Http.HttpRequestSuccCallback<SearchRequestModel> searchCallback;
	/// <summary>
	/// Makes the first ShowRight call silent; every later one plays the button sound.
	/// </summary>
	private bool isFirst=false;
	private long cityId;
	/// <summary>
	/// Set by each mode switch so that the next opening of the sort tab calls ClearAll on the panel
	/// before using it.
	/// </summary>
	private bool isClarShort=false;
	private TopInputSearch topInputSearch;
	/// <summary>
	/// Order matters: collections and BarShort defaults must exist before Select(infoType) sets
	/// labels and the mode. The speciality tree is then taken from the cache or requested.
	/// GameObject.Find must locate "TopInputSearch(Clone)" here, or GetComponent on the null result
	/// throws.
	/// </summary>
	void Awake()
	{
		cityId=(long)UserAccountInformation.cityId;
		tabList[0].GetComponent<UIEventListener>().onClick=ShowArt;
		tabList[1].GetComponent<UIEventListener>().onClick=ShowArea;
		tabList[2].GetComponent<UIEventListener>().onClick=ShowYear;
		tabList[3].GetComponent<UIEventListener>().onClick=ShowShort;

		LevelList1=new List<GameObject>();
		LevelList2=new List<GameObject>();
		LevelList3=new List<GameObject>();
		CenterList=new List<GameObject>();

		list_childProfession=new List<Profession>();
		CenterList.Add(TabItem_1);
		CenterList.Add(TabItem_2);

		//初始化选择的状态类
		BarShort=new SearchBarShort();
		BarShort.PriceValue=-1;
		BarShort.FormValue=-1;
		BarShort.ShortValue=null;
		BarShort.DistanceValue=5000;
		isClarShort=false;

		AdvantageId=-1;
		Age=5;
		SearchType="org";
        Select(infoType);
        #region 专业数据
        // The speciality tree is cached in UserAccountInformation, so only the first bar instance
        // requests it. Until the reply arrives, list_profession stays null and the tab opens nothing.
        if(UserAccountInformation.listProfession==null)
		{
			Http.Post<ProfessionModel>(string.Empty, "profession/appQuery.do",null,ProSuccCallback,FailCallback,ErrCallback);
		}
		else
		{
			list_profession=UserAccountInformation.listProfession;
		}
		#endregion
		topInputSearch=GameObject.Find("TopInputSearch(Clone)").GetComponent<TopInputSearch>();
	}

	/// <summary>
	/// Appends a sample tree to list_profession, so the list must already exist. Ids 1 to 3 are top
	/// level. Children 4 to 7 of id 1 have isLeaf 0, so ShowRight gives them the icon grid.
	/// Children 11 and 12 of id 3 have isLeaf 1, so they get the text list, whose item 11 opens
	/// level 3 with ids 13 and 14.
	/// </summary>
	void ForTest()
	{

		Profession p=new Profession();
		p.id=1;
		p.isLeaf=1;
		p.name="舞蹈";
		p.parentId=0;
		list_profession.Add(p);

		Profession p1=new Profession();
		p1.id=2;
		p1.isLeaf=1;
		p1.name="声乐a";
		p1.parentId=0;
		list_profession.Add(p1);

		Profession p4=new Profession();
		p4.id=3;
		p4.isLeaf=1;
		p4.name="器乐";
		p4.parentId=0;
		list_profession.Add(p4);

		Profession p2=new Profession();
		p2.id=4;
		p2.isLeaf=0;
		p2.parentId=1;
		list_profession.Add(p2);

		Profession p3=new Profession();
		p3.id=5;
		p3.isLeaf=0;
		p3.parentId=1;
		list_profession.Add(p3);


		Profession p5=new Profession();
		p5.id=6;
		p5.isLeaf=0;
		p5.parentId=1;
		list_profession.Add(p5);

		Profession p6=new Profession();
		p6.id=7;
		p6.isLeaf=0;
		p6.parentId=1;
		list_profession.Add(p6);

		Profession p7=new Profession();
		p7.id=8;
		p7.isLeaf=0;
		p7.parentId=2;
		list_profession.Add(p7);

		Profession p8=new Profession();
		p8.id=9;
		p8.isLeaf=0;
		p8.parentId=2;
		list_profession.Add(p8);

		Profession p9=new Profession();
		p9.id=10;
		p9.isLeaf=0;
		p9.parentId=2;
		list_profession.Add(p9);

		Profession p12=new Profession();
		p12.id=11;
		p12.isLeaf=1;
		p12.name="西洋乐";
		p12.parentId=3;
		list_profession.Add(p12);

		Profession p13=new Profession();
		p13.id=12;
		p13.isLeaf=1;
		p13.name="民乐";
		p13.parentId=3;
		list_profession.Add(p13);

		Profession p14=new Profession();
		p14.id=13;
		p14.isLeaf=0;
		p14.parentId=11;
		list_profession.Add(p14);

		Profession p15=new Profession();
		p15.id=14;
		p15.isLeaf=0;
		p15.parentId=11;
		list_profession.Add(p15);

		Profession p16=new Profession();
		p16.id=15;
		p16.isLeaf=0;
		p16.parentId=12;
		list_profession.Add(p16);
	}

	/// <summary>
	/// Storing rows in UserAccountInformation lets later bar instances skip the request. A
	/// speciality tab clicked before this arrives did nothing and must be clicked again.
	/// </summary>
	private void ProSuccCallback(ProfessionModel result)
	{
		UserAccountInformation.listProfession=result.rows;
		list_profession=UserAccountInformation.listProfession;
	}

	private void FailCallback(string msg)
	{
	}

	private void ErrCallback(string msg)
	{
	}

	/// <summary>
	/// Sets the search callback.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="d">D.</param>
	public void  SetSearchCallback(SearchResult target,Http.HttpRequestSuccCallback<SearchRequestModel> d)
	{
		// Must run before any filter is applied: only the three mode-switch handlers check target
		// for null, while every other search path dereferences it.
		this.target=target;
		this.searchCallback=d;
	}


	/// <summary>
	/// 根据进入的方式不同选择不同的选项
	/// </summary>
	/// <param name="type">Type.</param>
	public void  Select(SearchTopBar2.MenuInfo type)
	{
		// Each mode points the two dropdown entries at the other two modes. For example, Course
		// gives TabItem_1 OrgClick and TabItem_2 AuditionClick, with labels ItemNames[1] and
		// ItemNames[2].
		UIEventListener ue_1=TabItem_1.GetComponent<UIEventListener>();
		UIEventListener ue_2=TabItem_2.GetComponent<UIEventListener>();

		infoType=type;
		
		switch (infoType) {
			case SearchTopBar2.MenuInfo.Org:
				ItemNames=new string[]{"找机构","找课程","特惠课程"};
				ue_1.onClick=CourseClick;
				ue_2.onClick=AuditionClick;
				SearchType="org";
				searchTypeEnum=SearchTypeEnum.org;
				break;
			case SearchTopBar2.MenuInfo.Course:
				ItemNames=new string[]{"找课程","找机构","特惠课程"};
				ue_1.onClick=OrgClick;
				ue_2.onClick=AuditionClick;
				SearchType="cou0";
				searchTypeEnum=SearchTypeEnum.kechen;
				break;
			case SearchTopBar2.MenuInfo.Activity:
				ItemNames=new string[]{"特惠课程","找机构","找课程"};
				ue_1.onClick=OrgClick;
				ue_2.onClick=CourseClick;
				SearchType="cou1";
				searchTypeEnum=SearchTypeEnum.tehuikechen;
				break;
			default:
				ItemNames=new string[]{"找机构","找课程","特惠课程"};
				ue_1.onClick=CourseClick;
				ue_2.onClick=AuditionClick;
				SearchType="org";
				searchTypeEnum=SearchTypeEnum.org;
				break;
		}
		tabList[1].transform.FindChild("Name").gameObject.GetComponent<UILabel>().text=ItemNames[0];
		TabItem_1.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text=ItemNames[1];
		TabItem_2.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text=ItemNames[2];
		// Every mode change also resets the bar's local position to (0,-119,0).
		transform.localPosition=new Vector3(0,-119,0);
	}


	/// <summary>
	/// 搜索专业
	/// </summary>
	private void SrarchProfession(int parentId)
	{
		// Linear scan that keeps the list's order. An id with no children leaves the buffer empty;
		// parentId 0 yields the top level.
		list_childProfession.Clear();
		for(int i=0;i<list_profession.Count;i++)
		{
			if(list_profession[i].parentId==parentId)
			{
				list_childProfession.Add(list_profession[i]);
			}
		}
	}

	/// <summary>
	/// 选择专业类型后的事件处理
	/// </summary>
	/// <param name="go">Go.</param>
	private void ShowArt(GameObject go)
	{
		// Closes whatever is open first; otherwise it opens this tab, building the level-1 list
		// only on the first opening.
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		if(isOpen)
		{
			setActive(false);
			return;
		}
		// Until the specialities have come (or when their request failed) there is nothing to show.
		if(list_profession==null)
		{
			return;
		}
		tabInfo=go.GetComponent<TabInfo>();
		// setActive sets isFirst on this tab whenever it runs, so after the first opening the tab
		// only re-shows the items built then.
		if(tabInfo.isFirst) 
		{
			setActive(true);
		}
		else
		{
			if(tabInfo.isOpen)
			{
				setActive(false);
			}
			else
			{
				#region 专业
				SrarchProfession(0);
				#region 默认显示

				setActive(true);
				LevelArea1.SetActive(true);
				// The first item is "all specialities" with ItemId -1, handled by AllMajorClick
				// and marked selected by default at the end.
				GameObject defalt=NGUITools.AddChild(LeftGrid.gameObject,LevelItem1);
				UIEventListener de=defalt.GetComponent<UIEventListener>();
				de.onClick=AllMajorClick;
				itemInfo=defalt.GetComponent<ItemInfo>();
				defalt.transform.FindChild("Name").GetComponent<UILabel>().text="全部专业";
				itemInfo.ItemId=-1;
				LevelList1.Add(defalt);
				#endregion

				// One item per top-level speciality; its ItemId is the parentId that ShowRight
				// searches for the next level.
				for(int i=0;i<list_childProfession.Count;i++)
				{
					GameObject go1=NGUITools.AddChild(LeftGrid.gameObject,LevelItem1);
					UIEventListener ue1=go1.GetComponent<UIEventListener>();
					ue1.onClick=ShowRight;
					itemInfo=go1.GetComponent<ItemInfo>();
					go1.transform.FindChild("Name").GetComponent<UILabel>().text=list_childProfession[i].name;
					itemInfo.ItemId=list_childProfession[i].id;
					LevelList1.Add(go1);
				}
				LeftGrid.Reposition();
				setIsSelect(defalt,LevelList1);
				#endregion
			}
		}
	}

	private void ShowRight(GameObject go)
	{
		// Clicking the already selected item does nothing, so the existing level-2 grid stays as
		// it is.
		if(isFirst)
		{
			SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		}
		isFirst=true;
		itemInfo=go.GetComponent<ItemInfo>();
		SrarchProfession(itemInfo.ItemId);
		if(!itemInfo.isSelect)
		{
			if(Grid2!=null)
			{
				Destroy(Grid2.gameObject);
				LevelList2.Clear();
			}
			if(list_childProfession.Count>0)
			{
				// The layout is chosen by the first child alone. isLeaf 0 gives the icon grid
				// whose items search directly; otherwise a text list whose items open level 3.
				if(list_childProfession[0].isLeaf==0)
				{
					LevelArea2_1.SetActive(true);
					LevelArea2_2.SetActive(false);
					LevelArea3.SetActive(false);

					// A fresh grid is spawned under the panel and placed at (-112,272,0) before
					// items are added.
					Grid2=NGUITools.AddChild(LevelPanl2_1,LevelGrid2).GetComponent<UIGrid>();		
					Grid2.transform.localPosition=new Vector3(-112,272,0);						
					for(int i=0;i<list_childProfession.Count;i++)
					{
						GameObject go2_1=NGUITools.AddChild(Grid2.gameObject,LevelItem2_1);	
						LevelList2.Add(go2_1);															
						UIEventListener ue2_1=go2_1.GetComponent<UIEventListener>();
						ue2_1.onClick=LevelClick2_1;
						ItemInfo item=go2_1.GetComponent<ItemInfo>();
						item.ItemId=list_childProfession[i].id;
                        item.value=list_childProfession[i].name;
                        if(!string.IsNullOrEmpty(list_childProfession[i].icon))
                        {
                            // The icon loads asynchronously through a coroutine into the item's
                            // UITexture; items without an icon keep the prefab look.
                            StartCoroutine(DownLoadPic.GetImg(list_childProfession[i].icon,go2_1.GetComponent<UITexture>()));
                        }

					}
					// Only y is changed (to -437); x and z of the panel are kept.
					Vector3 Level3pos=LevelPanl2_1.transform.localPosition;
					Level3pos.y=-437;
					LevelPanl2_1.transform.localPosition=Level3pos;
				}
				else
				{
					LevelArea2_1.SetActive(false);
					LevelArea2_2.SetActive(true);
					LevelArea3.SetActive(false);



					Grid2=NGUITools.AddChild(LevelPanl2_2,LevelGrid3).GetComponent<UIGrid>();
					Grid2.transform.localPosition=new Vector3(0,350,0);
					// Text rows are spaced 70 units apart before Reposition lays them out.
					Grid2.cellHeight=70;
					for(int i=0;i<list_childProfession.Count;i++)
					{
						GameObject go3=NGUITools.AddChild(Grid2.gameObject,LevelItem2_2);
						UIEventListener ue3=go3.GetComponent<UIEventListener>();
						LevelList2.Add(go3);	
						ue3.onClick=LevelClick2_2;
						go3.transform.FindChild("Name").GetComponent<UILabel>().text=list_childProfession[i].name;
						go3.GetComponent<ItemInfo>().ItemId=list_childProfession[i].id;
						go3.GetComponent<ItemInfo>().value=list_childProfession[i].name;
					}
				}
			}
			if(Grid2!=null)
			{
				Grid2.Reposition();
			}
			// Runs even when the item has no children, so the selection still moves to it.
			setIsSelect(go,LevelList1);

		}
	}

	/// <summary>
	/// Only opens or closes the mode dropdown; its two entries were wired in Select.
	/// </summary>
	private void ShowArea(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		if(isOpen)
		{
			setActive(false);
			return;
		}
		tabInfo=go.GetComponent<TabInfo>();
		if(tabInfo.isOpen)
		{
			setActive(false);
		}
		else
		{
			setActive(true);
		}
	}

	/// <summary>
	/// Only toggles the age picker; the chosen value is applied in Confirm.
	/// </summary>
	private void ShowYear(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		if(isOpen)
		{
			setActive(false);
			return;
		}
		tabInfo=go.GetComponent<TabInfo>();
		if(tabInfo.isOpen)
		{
			setActive(false);
		}
		else
		{
			setActive(true);
		}
	}

	private void ShowShort(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		if(isOpen)
		{
			setActive(false);
			return;
		}
		tabInfo=go.GetComponent<TabInfo>();
		if(tabInfo.isOpen)
		{
			setActive(false);
		}
		else
		{
			setActive(true);
			// From here on, BarShort is the component on the first child of the tab's Select
			// panel, so mode switches reset that component's values.
			BarShort=tabInfo.Select.transform.GetChild(0).gameObject.GetComponent<SearchBarShort>();
			if(isClarShort)
			{
				BarShort.ClearAll();
				isClarShort=false;
			}
			// The panel is told the current mode each time it opens, and topInputSearch is given
			// the same instance.
			BarShort.ShortType(infoType);
			topInputSearch.BarShort=BarShort;
		}

	}

	/// <summary>
	/// Reads the picker's centre label. 不限 gives Age -1; any other text must parse as an integer,
	/// or int.Parse throws. For example, "8" gives Age 8, and tabList[2] then shows "8岁". Both
	/// branches search with the current filters before closing.
	/// </summary>
	public void  Confirm()
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		string year_str=year.GetComponent<SlideSelect>().CenterLabel.text;
		if(!year_str.Equals("不限"))
		{
			Age=int.Parse(year_str);
			target.ReSetCurrmentSearchType(GetSearchType(),Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
			ObletroTool.Search(searchCallback,null,null,Age,SearchType
				,AdvantageId,BarShort.DistanceValue,null,BarShort.PriceValue
				,BarShort.FormValue,BarShort.ShortValue);

			year_str=Age.ToString()+"岁";
		}
		else
		{
			Age=-1;
			year_str="不限";
			target.ReSetCurrmentSearchType(GetSearchType(),Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
			ObletroTool.Search(searchCallback,null,null,Age,SearchType
				,AdvantageId,BarShort.DistanceValue,null,BarShort.PriceValue
				,BarShort.FormValue,BarShort.ShortValue);
		}
		tabList[2].transform.FindChild("Name").GetComponent<UILabel>().text=year_str;
		setActive(false);
		topInputSearch.ClearValue();
	}

	public void  ShortCofirm()
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		// Applies whatever the sort panel currently holds, unchanged.
		target.ReSetCurrmentSearchType(GetSearchType(),Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
		ObletroTool.Search(searchCallback,null,null,Age,SearchType
			,AdvantageId,BarShort.DistanceValue,null,BarShort.PriceValue
			,BarShort.FormValue,BarShort.ShortValue);
		setActive(false);
		topInputSearch.ClearValue();
	}

	/// <summary>
	/// 跳转到搜索机构
	/// </summary>
	/// <param name="go">Go.</param>
	private void OrgClick(GameObject go)
	{
		// Select runs first so SearchType is "org" before searching. Price, form, sort and
		// distance then return to their defaults (-1, -1, null, 5000), while Age and AdvantageId
		// are kept. The search runs only if SetSearchCallback has supplied a target.
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		Select(SearchTopBar2.MenuInfo.Org);
		setActive(false);
		BarShort.PriceValue=-1;
		BarShort.FormValue=-1;
		BarShort.ShortValue=null;
		BarShort.DistanceValue=5000;

		if(target!=null)
		{
			target.ReSetCurrmentSearchType(SearchTypeEnum.org,Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
			ObletroTool.Search(searchCallback,null,null,Age,SearchType,AdvantageId,
				BarShort.DistanceValue,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue);
			topInputSearch.ClearValue();
		}
		isClarShort=true;
	}

	/// <summary>
	/// 跳转到搜索课程
	/// </summary>
	/// <param name="go">Go.</param>
	private void CourseClick(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		// Same sequence as OrgClick, but switching to the course mode with SearchType "cou0".
		Select(SearchTopBar2.MenuInfo.Course);
		setActive(false);
		BarShort.PriceValue=-1;
		BarShort.FormValue=-1;
		BarShort.ShortValue=null;
		BarShort.DistanceValue=5000;
		if(target!=null)
		{
			target.ReSetCurrmentSearchType(SearchTypeEnum.kechen,Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
			ObletroTool.Search(searchCallback,null,null,Age,SearchType,AdvantageId,
				BarShort.DistanceValue,null,BarShort.PriceValue,
				BarShort.FormValue,BarShort.ShortValue);
			topInputSearch.ClearValue();
		}
		isClarShort=true;
	}
	/// <summary>
	/// 跳转到搜索试听课
	/// </summary>
	/// <param name="go">Go.</param>
	private void AuditionClick(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		// Same sequence as OrgClick, but switching to the activity mode with SearchType "cou1".
		Select(SearchTopBar2.MenuInfo.Activity);
		setActive(false);
		BarShort.PriceValue=-1;
		BarShort.FormValue=-1;
		BarShort.ShortValue=null;
		BarShort.DistanceValue=5000;
		if(target!=null)
		{
			target.ReSetCurrmentSearchType(SearchTypeEnum.tehuikechen,Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
			ObletroTool.Search(searchCallback,null,null,Age,SearchType,AdvantageId,
				BarShort.DistanceValue,null,BarShort.PriceValue,
				BarShort.FormValue,BarShort.ShortValue);
			topInputSearch.ClearValue();
		}
		isClarShort=true;
	}

	/// <summary>
	/// 切换选择状态
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void ChangeState(GameObject go,bool flag)
	{
		// Acts only on unselected items: flag true stores the item's Name label in the label
		// field, false sets its colour to unSelectColor.
		ItemInfo item=go.GetComponent<ItemInfo>();
		if(!item.isSelect)
		{
			if(flag)
			{
				label=go.transform.FindChild("Name").GetComponent<UILabel>();
			}
			else
			{
				go.transform.FindChild("Name").GetComponent<UILabel>().color=item.unSelectColor;
			}
		}
	}

	/// <summary>
	/// 搜索二级级专业
	/// </summary>
	/// <param name="go">Go.</param>
	private void LevelClick2_1(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		ItemInfo item=go.GetComponent<ItemInfo>();
		// Picking a level-2 icon item applies it at once and shows its name in MajorName.
		AdvantageId=item.ItemId;
        MajorName.text=item.value;
		target.ReSetCurrmentSearchType(GetSearchType(),Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
		ObletroTool.Search(searchCallback,null,null,Age,SearchType
			,AdvantageId,BarShort.DistanceValue,null,BarShort.PriceValue
			,BarShort.FormValue,BarShort.ShortValue);
		topInputSearch.ClearValue();

		// Invoke finds CloseItem by name, so renaming that method silently stops the delayed close
		// after 0.4 seconds.
		Invoke("CloseItem",0.4f);
	}

	/// <summary>
	/// 搜索三级专业
	/// </summary>
	/// <param name="go">Go.</param>
	private void LevelClick2_2(GameObject go)
	{

		// Opens the level-3 area and fills it with the clicked item's children. Re-clicking the
		// selected item skips the rebuild, but the panel is still moved.
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);		LevelArea3.SetActive(true);
		itemInfo=go.GetComponent<ItemInfo>();
		SrarchProfession(itemInfo.ItemId);
		if(!itemInfo.isSelect)
		{
			if(Grid3!=null)
			{
				Destroy(Grid3.gameObject);
				LevelList3.Clear();

			}
			Grid3=NGUITools.AddChild(LevelPanl3,LevelGrid3).GetComponent<UIGrid>();
			Grid3.transform.localPosition=new Vector3(-2,226,0);
			for(int i=0;i<list_childProfession.Count;i++)
			{
				GameObject go3_3=NGUITools.AddChild(Grid3.gameObject,LevelItem3);
				UIEventListener ue3_3=go3_3.GetComponent<UIEventListener>();
				LevelList3.Add(go3_3);
				ue3_3.onClick=LevelClick3;
				ItemInfo item=go3_3.GetComponent<ItemInfo>();
                item.ItemId=list_childProfession[i].id;
                item.value=list_childProfession[i].name;
                if(!string.IsNullOrEmpty(list_childProfession[i].icon))
                {
                    StartCoroutine(DownLoadPic.GetImg(list_childProfession[i].icon,go3_3.GetComponent<UITexture>()));
                }
			}
			Grid3.Reposition();

			// Selection is tracked among level-2 items, independently of level 1.
			setIsSelect(go,LevelList2);
		}
		Vector3 pos=LevelPanl3.transform.localPosition;
		// Only y is changed (to -428), whether or not the grid was rebuilt.
		pos.y=-428;
		LevelPanl3.transform.localPosition=pos;

	}

	private void LevelClick3(GameObject go)
	{

		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		ItemInfo item=go.GetComponent<ItemInfo>();
		AdvantageId=item.ItemId;
        // An id of -1 still searches with AdvantageId -1 but leaves MajorName unchanged.
        if(item.ItemId!=-1)
        {
            MajorName.text=item.value;
        }
		target.ReSetCurrmentSearchType(GetSearchType(),Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
		ObletroTool.Search(searchCallback,null,null,Age,SearchType
			,AdvantageId,BarShort.DistanceValue,null,BarShort.PriceValue
			,BarShort.FormValue,BarShort.ShortValue);
		topInputSearch.ClearValue();
		Invoke("CloseItem",0.4f);
	}

	/// <summary>
	/// 点击全部专业
	/// </summary>
	/// <param name="go">Go.</param>
	private void AllMajorClick(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		ItemInfo item=go.GetComponent<ItemInfo>();
		// Sets AdvantageId to -1. If this item was already selected, nothing is searched and the
		// dropdown only closes.
		AdvantageId=item.ItemId;
        MajorName.text="全部专业";
		if(!item.isSelect)
		{
			if(Grid2!=null)
			{
				Destroy(Grid2.gameObject);
				LevelList2.Clear();
				// The level-2 and level-3 areas are hidden only when a level-2 grid was built
				// earlier.
				LevelArea2_1.SetActive(false);
				LevelArea2_2.SetActive(false);
				LevelArea3.SetActive(false);
			}
			setIsSelect(go,LevelList1);
            target.ReSetCurrmentSearchType(GetSearchType(),Age,AdvantageId,null,BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue,BarShort.DistanceValue);
            ObletroTool.Search(searchCallback,null,null,Age,SearchType,AdvantageId,BarShort.DistanceValue,null,
                BarShort.PriceValue,BarShort.FormValue,BarShort.ShortValue);
			topInputSearch.ClearValue();
		}
		Invoke("CloseItem",0.4f);
	}


	/// <summary>
	/// 给当前点击的item加上选中状态
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="list">List.</param>
	private void setIsSelect(GameObject go,List<GameObject> list)
	{
		// Clears only the first selected item found, which relies on at most one item per list
		// being selected. For example, with items A (selected) and B, clicking B unselects A, then
		// selects B.
		for(int i=0;i<list.Count;i++)
		{
			ItemInfo selectItem=list[i].GetComponent<ItemInfo>();
			if(selectItem.isSelect)
			{
				selectItem.isSelect=false;
				selectItem.Select.SetActive(false);
				selectItem.name.color=selectItem.unSelectColor;
				break;
			}
		}
		ItemInfo info=go.GetComponent<ItemInfo>();
		info.isSelect=true;
		info.Select.SetActive(true);
		info.name.color=info.selectColor;
	}

	/// <summary>
	/// 关闭选择项
	/// </summary>
	public void CloseItem()
	{
		// Called directly and through Invoke after a level choice.
		setActive(false);
	}

	/// <summary>
	/// 是否显示选择项
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void setActive(bool flag)
	{
		// Updates the last clicked tab's panel, flags and arrow sprite together. The bar-wide
		// isOpen and ZheZhao follow the same flag.
		if(tabInfo.Select!=null)
		{
			tabInfo.Select.SetActive(flag);
		}
		tabInfo.isOpen=flag;
		tabInfo.isFirst=true;
		isOpen=flag;
		if(flag)
		{
			tabInfo.ArrowsDown.spriteName="箭头-机构搜索-上";
		}
		else
		{
			tabInfo.ArrowsDown.spriteName="箭头-机构搜索-下";
		}
		ZheZhao.SetActive(flag);
	}

	/// <summary>
	/// Uses the same mapping as Select, and also keeps searchTypeEnum in step with infoType.
	/// </summary>
	private SearchTypeEnum GetSearchType()
	{
		if(infoType==SearchTopBar2.MenuInfo.Course)
		{
			searchTypeEnum=SearchTypeEnum.kechen;
			return SearchTypeEnum.kechen;
		}
		else if(infoType==SearchTopBar2.MenuInfo.Activity)
		{
			searchTypeEnum=SearchTypeEnum.tehuikechen;
			return SearchTypeEnum.tehuikechen;
		}
		else
		{
			searchTypeEnum=SearchTypeEnum.org;
			return SearchTypeEnum.org;
		}
	}
}
