/*
 * Drives the top filter bar of an activity search: four tabs (major, area, age, sort) each open a
 * dropdown, and choices write into the static Search_Org_Course_Experience_Activity_Param and
 * rerun its search from page 1. Awake wires the tabs and sort items, reads the passed-in activity
 * type and city, and requests profession and activity-type data, whose callbacks fill
 * list_profession and the type list. The major dropdown is built lazily as up to three levels of
 * generated grids, each level built from list_childProfession, which SrarchProfession refills on
 * every step. All tab clicks share isOpen and the last clicked tabInfo, and every open or close
 * goes through setActive.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchActivityTopBar : MonoBehaviour {

    //tab
    public GameObject[] tabList;

    //Level1
    public GameObject LevelArea1;
    //Level1-2
    public GameObject LevelArea2_1;
    public GameObject LevelArea2_2;
    //Levle1-3
    public GameObject LevelArea3;

    //----------arts预制体----------//
    //Level1
    public GameObject LevelItem1;
    //Level2-1
    public GameObject LevelItem2_1;
    //Level2-2
    public GameObject LevelItem2_2;
    //Levle3
    public GameObject LevelItem3;

    //部门层级
    public GameObject LevelPanl2_1;
    public GameObject LevelPanl2_2;
    public GameObject LevelPanl3;

    //专业label
    public UILabel MajorName;

    //Level1 Grid
    public UIGrid LeftGrid;
    //Level2 Grid
    public GameObject LevelGrid2;
    //Level3 Grid
    public GameObject LevelGrid3;

    /// <summary>
    /// Current level-2 and level-3 grids; each is destroyed and rebuilt when a different parent
    /// item is chosen, and null until first built.
    /// </summary>
    UIGrid Grid2;
    UIGrid Grid3;

    //遮罩
    public GameObject ZheZhao;

    SearchBarShort BarShort;

    //级别-1
    List<GameObject> LevelList1;     //切换list
    //级别-2
    List<GameObject> LevelList2;
    //级别-3
    List<GameObject> LevelList3;

    //点击切换时记录状态
    TabInfo tabInfo;
    /// <summary>
    /// Scratch reference to the item being handled; overwritten by most click handlers, so it does
    /// not reliably hold the current selection.
    /// </summary>
    ItemInfo itemInfo;

    //切换到哪个标页
    bool isOpen;

    UILabel label;

    #region 专业
    /// <summary>
    /// Full flat profession list, linked by parentId; stays null until the cached list exists or
    /// the profession request succeeds.
    /// </summary>
    List<Profession> list_profession;       //专业
    /// <summary>
    /// Reused buffer for the children of one parent, refilled by SrarchProfession before each level
    /// is built.
    /// </summary>
    List<Profession> list_childProfession;  //子专业

    #endregion

    public GameObject year; //年龄
    SearchResult target;
    //排序
    public List<GameObject> ShortList;
    /// <summary>
    /// False until the first ShowRight call, so that call plays no sound and later calls do.
    /// </summary>
    bool isFirst;
    long cityId;
    bool isClarShort;
    public int Age;

    #region 活动类型
    public GameObject ActivityTypeAll;
    List<GameObject> TypeList;
    string Advantage;
    /// <summary>
    /// Activity type id to preselect, taken from UserAccountInformation.tempActType; -1 means none
    /// was given.
    /// </summary>
    int actTypeId;//记录活动类型id（其他页面跳转过来）
    #endregion
    /// <summary>
    /// Reruns the search when the account city differs from the one last used. Awake runs before
    /// the first OnEnable and copies the city, so the first enable normally does not search.
    /// </summary>
    void OnEnable()
    {
        if (cityId != UserAccountInformation.cityId)
        {
            if (UserAccountInformation.cityId != null)
            {
                cityId = (long)UserAccountInformation.cityId;
            }
            Search_Org_Course_Experience_Activity_Param.cityId = cityId;
            Search_Org_Course_Experience_Activity_Param.page = 1;
            Search_Org_Course_Experience_Activity_Param.Search(false);

        }
    }

    /// <summary>
    /// Wiring order matters: the tab handlers rely on TabInfo components on tabList[0..3], and
    /// TypeList must hold ActivityTypeAll before ActTypeSuccCallback appends the loaded types.
    /// </summary>
    void Awake()
    {
        if (UserAccountInformation.cityId != null)
        {
            cityId = (long)UserAccountInformation.cityId;
        }
        Search_Org_Course_Experience_Activity_Param.cityId = cityId;

		Vector3 pos = transform.localPosition;
		transform.localPosition = pos;

        // Index order fixes which tab opens which dropdown: 0 major, 1 area, 2 age, 3 sort.
        tabList[0].GetComponent<UIEventListener>().onClick = ShowArt;
        tabList[1].GetComponent<UIEventListener>().onClick = ShowArea;
        tabList[2].GetComponent<UIEventListener>().onClick = ShowYear;
        tabList[3].GetComponent<UIEventListener>().onClick = ShowShort;        

        LevelList1 = new List<GameObject>();
        LevelList2 = new List<GameObject>();
        LevelList3 = new List<GameObject>();
        list_childProfession = new List<Profession>();

        TypeList = new List<GameObject>();
        TypeList.Add(ActivityTypeAll);
        foreach (var item in ShortList)
        {
            UIEventListener.Get(item).onClick = ShortItemClick;
        }

        isClarShort = false;
        // A value set elsewhere before this page opened selects that activity type once the type
        // list loads.
        if (UserAccountInformation.tempActType != null)
        {
            actTypeId = (int)UserAccountInformation.tempActType;
        }
        else
        {
            actTypeId = -1;
        }
        // Profession data is fetched only when no cached list exists and the success callback
        // stores it in UserAccountInformation, so later instances reuse it; the activity types are
        // requested every time.
        if (UserAccountInformation.listProfession == null)
        { //加载专业信息
            Http.Post<ProfessionModel>(string.Empty, "profession/appQuery.do", null, ProSuccCallback, FailCallback, ErrCallback, false);
        }
        else
        {
            list_profession = UserAccountInformation.listProfession;
        }
        // 活动类型
        Http.Post<ActivityTypeModel>(string.Empty, "activityType/all.do", null, ActTypeSuccCallback, FailCallback, ErrCallback, true);
    }
    /// <summary>
    /// Clones ActivityTypeAll once per returned type, stacks the clones below it, hooks every item
    /// to TypeItemClick and highlights either the preselected type or the "all" item.
    /// </summary>
    private void ActTypeSuccCallback(ActivityTypeModel result)
    {
        // MissingReferenceException is swallowed so a response that arrives after these objects
        // were destroyed ends silently.
        try
        {
            for (int i = 0; i < result.rows.Count; i++)
            {
                // Clones are made only while the list's grandparent is active in the hierarchy;
                // otherwise TypeList keeps only the "all" item.
                if (ActivityTypeAll.transform.parent.parent.gameObject.activeInHierarchy)
                {
                    GameObject item = NGUITools.AddChild(ActivityTypeAll.transform.parent.gameObject, ActivityTypeAll);
                    Vector3 pos = item.transform.localPosition;
                    // Rows sit 68 units apart below the template: with the template at y = 0, row
                    // 0 goes to -68 and row 2 to -204.
                    pos.y = ActivityTypeAll.transform.localPosition.y - 68 * (i + 1);
                    item.transform.localPosition = pos;
                    TypeList.Add(item);
                    ItemInfo info = item.GetComponent<ItemInfo>();
                    info.name.text = result.rows[i].name.ToString();
                    info.ItemId = (int)result.rows[i].id;
                    // If actTypeId matches no returned id, no item is highlighted, because the
                    // "all" fallback below runs only for -1.
                    if (actTypeId != -1 && info.ItemId == actTypeId)
                    {
                        info.GetComponent<UISprite>().color = info.selectColor;
                        info.name.color = new Color32(255, 255, 255, 255);
                        info.isSelect = true;
                    }
                }
            }
            foreach (var item in TypeList)
            {
                UIEventListener.Get(item).onClick = TypeItemClick;
            }

            if (actTypeId == -1)
            { //没有传入活动类型
                ItemInfo item = TypeList[0].GetComponent<ItemInfo>();
                item.GetComponent<UISprite>().color = item.selectColor;
                item.name.color = new Color32(255, 255, 255, 255);
                item.isSelect = true;
            }
        }
        catch (MissingReferenceException)
        {
            
        }

    }
    private void ForTest()
    {
        Profession pro1 = new Profession();
        pro1.id = 1;
        pro1.isLeaf = 1;
        pro1.name = "舞蹈";
        pro1.parentId = 0;
        list_profession.Add(pro1);

        Profession pro2 = new Profession();
        pro2.id = 2;
        pro2.isLeaf = 1;
        pro2.name = "声乐a";
        pro2.parentId = 0;
        list_profession.Add(pro2);

        Profession pro3 = new Profession();
        pro3.id = 3;
        pro3.isLeaf = 1;
        pro3.name = "器乐";
        pro3.parentId = 0;
        list_profession.Add(pro3);

        Profession pro4 = new Profession();
        pro4.id = 4;
        pro4.isLeaf = 0;
        pro4.parentId = 1;
        list_profession.Add(pro4);

        Profession pro5 = new Profession();
        pro5.id = 5;
        pro5.isLeaf = 0;
        pro5.parentId = 1;
        list_profession.Add(pro5);

        Profession pro6 = new Profession();
        pro6.id = 6;
        pro6.isLeaf = 0;
        pro6.parentId = 1;
        list_profession.Add(pro6);

        Profession pro7 = new Profession();
        pro7.id = 7;
        pro7.isLeaf = 0;
        pro7.parentId = 1;
        list_profession.Add(pro7);

        Profession pro8 = new Profession();
        pro8.id = 8;
        pro8.isLeaf = 0;
        pro8.parentId = 2;
        list_profession.Add(pro8);

        Profession pro9 = new Profession();
        pro9.id = 9;
        pro9.isLeaf = 0;
        pro9.parentId = 2;
        list_profession.Add(pro9);

        Profession pro10 = new Profession();
        pro10.id = 10;
        pro10.isLeaf = 0;
        pro10.parentId = 2;
        list_profession.Add(pro10);

        Profession pro11 = new Profession();
        pro11.id = 11;
        pro11.isLeaf = 1;
        pro11.name = "西洋乐";
        pro11.parentId = 3;
        list_profession.Add(pro11);

        Profession pro12 = new Profession();
        pro12.id = 12;
        pro12.isLeaf = 1;
        pro12.name = "民乐";
        pro12.parentId = 3;
        list_profession.Add(pro12);

        Profession pro13 = new Profession();
        pro13.id = 13;
        pro13.isLeaf = 0;
        pro13.parentId = 11;
        list_profession.Add(pro13);

        Profession pro14 = new Profession();
        pro14.id = 14;
        pro14.isLeaf = 0;
        pro14.parentId = 11;
        list_profession.Add(pro14);

        Profession pro15 = new Profession();
        pro15.id = 15;
        pro15.isLeaf = 0;
        pro15.parentId = 12;
        list_profession.Add(pro15);
    }

    /// <summary>
    /// Caches the professions globally so that later instances skip the request in Awake.
    /// </summary>
    private void ProSuccCallback(ProfessionModel result)
    {        
		UserAccountInformation.listProfession = result.rows;
		list_profession = UserAccountInformation.listProfession;        
    }

    private void FailCallback(string msg)
    {
        Debug.LogError(msg);
    }

    private void ErrCallback(string msg)
    {
        Debug.LogError(msg);
    }

    #region 点击方法

    /// <summary>
    /// Linear scan that copies every profession with the given parentId into list_childProfession,
    /// in list order; 0 selects the top level.
    /// </summary>
    void SrarchProfession(int parentId)
    {
        list_childProfession.Clear();
        for (int i = 0; i < list_profession.Count; i++)
        {
            if (list_profession[i].parentId == parentId)
            {
                list_childProfession.Add(list_profession[i]);
            }
        }
    }

    /// <summary>
    /// Opens or closes the major dropdown. On its first real opening it builds level 1 from the
    /// top-level professions plus a leading "all majors" item. After that, setActive has set
    /// tabInfo.isFirst, so later clicks only toggle the panel.
    /// </summary>
    void ShowArt(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        // A click on any tab while a dropdown is open only closes that dropdown.
        if (isOpen)
        {
            setActive(false);
            return;
        }

        // Stored so that setActive and the delayed CloseItem act on this tab.
        tabInfo = go.GetComponent<TabInfo>();

        if (tabInfo.isFirst)
        {
            setActive(true);
        }
        else
        {
            if (tabInfo.isOpen)
            {
                setActive(false);
            }
            else
            {
                // Reads list_profession, so the profession data must be loaded before this first
                // opening.
                SrarchProfession(0);
                setActive(true);

                LevelArea1.SetActive(true);

                //添加全部专业，作为默认
                GameObject item = NGUITools.AddChild(LeftGrid.gameObject, LevelItem1);
                // The leading item commits "all majors"; the rest open their children on the right
                // through ShowRight.
                UIEventListener listenter = item.GetComponent<UIEventListener>();
                listenter.onClick = AllMajorClick;

                itemInfo = item.GetComponent<ItemInfo>();
                item.transform.FindChild("Name").GetComponent<UILabel>().text = "全部专业";
                // -1 is the id AllMajorClick writes into subjectId for "all majors".
                itemInfo.ItemId = -1;
                LevelList1.Add(item);

                for (int i = 0; i < list_childProfession.Count; i++)
                {//添加子专业
                    GameObject item2 = NGUITools.AddChild(LeftGrid.gameObject, LevelItem1);
                    UIEventListener listenter2 = item2.GetComponent<UIEventListener>();
                    listenter2.onClick = ShowRight;

                    itemInfo = item2.GetComponent<ItemInfo>();
                    item2.transform.FindChild("Name").GetComponent<UILabel>().text = list_childProfession[i].name;
                    itemInfo.ItemId = list_childProfession[i].id;
                    LevelList1.Add(item2);
                }


                LeftGrid.Reposition();
                // Starts with "all majors" highlighted.
                setIsSelect(item, LevelList1);
            }
        }

    }
    /// <summary>
    /// 专业右侧
    /// </summary>
    /// <param name="go"></param>
    void ShowRight(GameObject go)
    {
        // The first call of this component's life plays no sound.
        if (isFirst)
        {//如果有移动则切换音乐
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        }

        isFirst = true;

        // The child list is refilled even when the item is already selected; the grid rebuild
        // below is skipped in that case.
        itemInfo = go.GetComponent<ItemInfo>();
        SrarchProfession(itemInfo.ItemId);

        // Clicking the already-selected item keeps the existing level-2 grid.
        if (!itemInfo.isSelect)
        {//未被选中时才重新建立表
            //先清空
            if (Grid2 != null)
            {
                Destroy(Grid2.gameObject);
                LevelList2.Clear();
            }

            //第二级没有children情况
            if (list_childProfession.Count == 0 || list_childProfession[0].isLeaf == 0)
            {
                // The isLeaf of the first child alone picks the layout. No children, or 0, gives
                // an icon grid whose clicks commit the search. Any other value gives a text list
                // whose clicks open a third level.
                LevelArea2_1.SetActive(true);
                LevelArea2_2.SetActive(false);
                LevelArea3.SetActive(false);

                // The grid is a fresh child instance each time so the Destroy above can discard
                // the previous contents in one call.
                Grid2 = NGUITools.AddChild(LevelPanl2_1, LevelGrid2).GetComponent<UIGrid>();
                Grid2.transform.localPosition = new Vector3(-112, 272, 0);

                for (int i = 0; i < list_childProfession.Count; i++)
                {
                    GameObject item = NGUITools.AddChild(Grid2.gameObject, LevelItem2_1);
                    LevelList2.Add(item);
                    UIEventListener listenter = item.GetComponent<UIEventListener>();
                    listenter.onClick = LevelClick2_1;

                    ItemInfo info = item.GetComponent<ItemInfo>();
                    info.ItemId = list_childProfession[i].id;
                    info.value = list_childProfession[i].name;

                    // Icons load asynchronously by coroutine, so a texture can appear after the
                    // grid is shown.
                    if (list_childProfession[i].icon != null && list_childProfession[i].icon != string.Empty)
                    {
                        StartCoroutine(DownLoadPic.GetImg(list_childProfession[i].icon, item.GetComponent<UITexture>(), null, null));
                    }
                }



                // Resets the level-2 panel's vertical position to a fixed value each time the grid
                // is rebuilt.
                Vector3 pos = LevelPanl2_1.transform.localPosition;
                pos.y = -437f;
                LevelPanl2_1.transform.localPosition = pos;
            }
            else
            {
                LevelArea2_1.SetActive(false);
                LevelArea2_2.SetActive(true);
                LevelArea3.SetActive(false);

                // The level-2 text list reuses the level-3 grid prefab, with the cell height set
                // to 70.
                Grid2 = NGUITools.AddChild(LevelPanl2_2, LevelGrid3).GetComponent<UIGrid>();
                Grid2.transform.localPosition = new Vector3(0, 350, 0);
                Grid2.cellHeight = 70f;

                for (int i = 0; i < list_childProfession.Count; i++)
                {
                    GameObject item = NGUITools.AddChild(Grid2.gameObject, LevelItem2_2);
                    UIEventListener listenter = item.GetComponent<UIEventListener>();

                    LevelList2.Add(item);                   

                    listenter.onClick = LevelClick2_2;

                    item.transform.FindChild("Name").GetComponent<UILabel>().text = list_childProfession[i].name;
                    
                    item.GetComponent<ItemInfo>().ItemId = list_childProfession[i].id;
                    item.GetComponent<ItemInfo>().value = list_childProfession[i].name;
                }

            }

            // Reposition lays out the newly added children; the highlight then moves within level
            // 1.
            Grid2.Reposition();
            setIsSelect(go, LevelList1);
        }


    }
    /// <summary>
    /// 选中2—1
    /// </summary>
    /// <param name="go"></param>
    void LevelClick2_1(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        
        // The chosen level-2 item becomes the search subject and the shown major name.
        ItemInfo info = go.GetComponent<ItemInfo>();
        MajorName.text = info.value;
        Search_Org_Course_Experience_Activity_Param.subjectId = info.ItemId;
        Search_Org_Course_Experience_Activity_Param.page = 1;
        Search_Org_Course_Experience_Activity_Param.Search(false);
        // Invoke looks the method up by name, so renaming CloseItem breaks the delayed close
        // without a compile error.
        Invoke("CloseItem", 0.3f);
    }
    /// <summary>
    /// 选中2—2
    /// </summary>
    /// <param name="go"></param>
    void LevelClick2_2(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);


        // Level 3 is shown on every click, even when the existing grid is kept.
        LevelArea3.SetActive(true);
        itemInfo = go.GetComponent<ItemInfo>();
        SrarchProfession(itemInfo.ItemId);
        // As in ShowRight, only a newly chosen item rebuilds the level-3 grid.
        if (!itemInfo.isSelect)
        {//未被选中时才重新建立表
            //先清空
            if (Grid3 != null)
            {
                Destroy(Grid3.gameObject);
                LevelList3.Clear();
            }

            // Level-3 items are built from the children that SrarchProfession just loaded for the
            // clicked level-2 id.
            Grid3 = NGUITools.AddChild(LevelPanl3, LevelGrid3).GetComponent<UIGrid>();
            Grid3.transform.localPosition = new Vector3(-2, 226, 0);

            for (int i = 0; i < list_childProfession.Count; i++)
            {
                GameObject item = NGUITools.AddChild(Grid3.gameObject, LevelItem3);
                UIEventListener listenter = item.GetComponent<UIEventListener>();

                LevelList3.Add(item);

                listenter.onClick = LevelClick3;
                ItemInfo info = item.GetComponent<ItemInfo>();
                info.ItemId = list_childProfession[i].id;
                info.value = list_childProfession[i].name;
                if (list_childProfession[i].icon != null && list_childProfession[i].icon != string.Empty)
                {
                    StartCoroutine(DownLoadPic.GetImg(list_childProfession[i].icon, item.GetComponent<UITexture>(), null, null));
                }
            }

            Grid3.Reposition();
            // The highlight moves within level 2, the list the clicked item belongs to.
            setIsSelect(go, LevelList2);
        }

        // The level-3 panel's position is reset on every click.
        Vector3 pos = LevelPanl3.transform.localPosition;
        pos.y = -428;
        LevelPanl3.transform.localPosition = pos;
    }
    /// <summary>
    /// 选中3
    /// </summary>
    /// <param name="go"></param>
    void LevelClick3(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        ItemInfo info = go.GetComponent<ItemInfo>();
        // An item with id -1 leaves the previous subject and label in place but still reruns the
        // search.
        if (info.ItemId != -1)
        {
            Search_Org_Course_Experience_Activity_Param.subjectId = info.ItemId;
            MajorName.text = info.value;
        }        
        Search_Org_Course_Experience_Activity_Param.page = 1;
        Search_Org_Course_Experience_Activity_Param.Search(false);
        Invoke("CloseItem", 0.3f);
    }
    /// <summary>
    /// 全部专业
    /// </summary>
    /// <param name="go"></param>
    void AllMajorClick(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        ItemInfo info = go.GetComponent<ItemInfo>();
        // The subject is set to the item's id (-1 when built by ShowArt) before the selection
        // check, so it is updated even on a repeat click.
        Search_Org_Course_Experience_Activity_Param.subjectId = info.ItemId;
        MajorName.text = "全部专业";
        // The search runs only when "all majors" was not already selected; the dropdown closes in
        // both cases.
        if (!info.isSelect)
        {
            // Deeper levels are torn down and hidden only if a level-2 grid exists. Grid3 is
            // hidden but kept.
            if (Grid2 != null)
            {
                Destroy(Grid2.gameObject);
                LevelList2.Clear();
                LevelArea2_1.SetActive(false);
                LevelArea2_2.SetActive(false);
                LevelArea3.SetActive(false);
            }
            setIsSelect(go, LevelList1);
            Search_Org_Course_Experience_Activity_Param.page = 1;
            Search_Org_Course_Experience_Activity_Param.Search(false);
        }
        Invoke("CloseItem", 0.3f);
    }

    /// <summary>
    /// 改变选中状态
    /// </summary>
    /// <param name="go"></param>
    void setIsSelect(GameObject go, List<GameObject> list)
    {
        // Clears only the first selected item it finds, so the list is expected to have at most
        // one selected at a time.
        for (int i = 0; i < list.Count; i++)
        {
            ItemInfo info = list[i].GetComponent<ItemInfo>();
            if (info.isSelect)
            {
                info.isSelect = false;
                info.Select.SetActive(false);
                info.name.color = info.unSelectColor;
                break;
            }
        }

        // The new item is marked last, so when it was already selected it ends up selected.
        ItemInfo newInfo = go.GetComponent<ItemInfo>();
        newInfo.isSelect = true;

        newInfo.Select.SetActive(true);
        newInfo.name.color = newInfo.selectColor;
    }

    /// <summary>
    /// Area tab: only opens or closes its dropdown.
    /// </summary>
    void ShowArea(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        if (isOpen)
        {
            setActive(false);
            return;
        }

        tabInfo = go.GetComponent<TabInfo>();
        if (tabInfo.isOpen)
        {
            setActive(false);
        }
        else
        {
            setActive(true);
        }

    }

    /// <summary>
    /// Age tab: same toggle as the area tab; the age is committed in Confirm.
    /// </summary>
    void ShowYear(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        if (isOpen)
        {
            setActive(false);
            return;
        }

        tabInfo = go.GetComponent<TabInfo>();
        if (tabInfo.isOpen)
        {
            setActive(false);
        }
        else
        {
            setActive(true);
        }
    }
    /// <summary>
    /// Commits the age shown in the centre of the slide selector and closes the dropdown.
    /// </summary>
    public void Confirm()
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // The text is either the "unlimited" entry or an integer. Any other text makes int.Parse
        // throw.
        string select = year.GetComponent<SlideSelect>().CenterLabel.text;
        if(!select.Equals("不限")) {
            Age = int.Parse(select);
        } else {
            Age = -1;
        }
        // -1 stands for "unlimited" and is sent as a null age. For example, "6" sets age to 6.
        if (Age != -1) {
            Search_Org_Course_Experience_Activity_Param.age = Age;
        }
        else {
            Search_Org_Course_Experience_Activity_Param.age = null;
        }
        Search_Org_Course_Experience_Activity_Param.page = 1;
        Search_Org_Course_Experience_Activity_Param.Search(false);
        setActive(false);
    }

    /// <summary>
    /// Sort tab: toggles its dropdown and clears isClarShort when opening.
    /// </summary>
    void ShowShort(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        if (isOpen)
        {
            setActive(false);
            return;
        }

        tabInfo = go.GetComponent<TabInfo>();
        if (tabInfo.isOpen)
        {
            setActive(false);
        }
        else
        {
            setActive(true);
            if (isClarShort)
            {
                isClarShort = false;
            }
        }
    }

    void ShortItemClick(GameObject go)
    {
        ItemInfo info = go.GetComponent<ItemInfo>();
        ChangeSelectState(info, ShortList);
        // A value of the literal text "null" clears the sort order; any other value is sent as the
        // order.
        if (info.value != "null")
        {
            Search_Org_Course_Experience_Activity_Param.order = info.value;
        }       
        else
        {
            Search_Org_Course_Experience_Activity_Param.order = null;
        }
        Search_Org_Course_Experience_Activity_Param.page = 1;
        Search_Org_Course_Experience_Activity_Param.Search(false);

        Invoke("CloseItem", 0.3f);
    }

    /// <summary>
    /// Activity type choice: an item whose ItemId is -1 clears the type filter, and any other id is
    /// sent as activityType.
    /// </summary>
    void TypeItemClick(GameObject go)
    {
        ItemInfo info = go.GetComponent<ItemInfo>();
        ChangeSelectState(info, TypeList);
        if (info.ItemId != -1)
        {
            Search_Org_Course_Experience_Activity_Param.activityType = info.ItemId;
        }       
        else
        {
            Search_Org_Course_Experience_Activity_Param.activityType = null;
        }   
        Search_Org_Course_Experience_Activity_Param.page = 1;
        Search_Org_Course_Experience_Activity_Param.Search(false);
        // Closes after 0.4 s, a little later than the 0.3 s used by the other lists.
        Invoke("CloseItem", 0.4f);
    }


    /// <summary>
    /// Single-select highlight using the item's sprite colour and white text.
    /// </summary>
    void ChangeSelectState(ItemInfo info, List<GameObject> list)
    {
        info.gameObject.GetComponent<UISprite>().color = info.selectColor;
        info.name.color = new Color32(255, 255, 255, 255);
        info.isSelect = true;

        // Unlike setIsSelect, every other selected item in the list is cleared, not just the
        // first.
        foreach (var item in list)
        {
            ItemInfo itemInfo = item.GetComponent<ItemInfo>();
            if (itemInfo != info && itemInfo.isSelect)
            {
                itemInfo.gameObject.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                itemInfo.name.color = itemInfo.unSelectColor;
                itemInfo.isSelect = false;
            }
        }
    }

    /// <summary>
    /// Public and called by name through Invoke after a delay; it closes whatever tab tabInfo last
    /// pointed to.
    /// </summary>
    public void CloseItem()
    {
        setActive(false);
    }

    /// <summary>
    /// The one place that opens or closes a dropdown: it syncs the tab's highlight, its open flag,
    /// the shared isOpen flag, the arrow sprite and the mask.
    /// </summary>
    void setActive(bool flag)
    {
        if (tabInfo.Select != null)
        {
            tabInfo.Select.SetActive(flag);
        }
        tabInfo.isOpen = flag;
        // Set on both opening and closing, so after the first toggle ShowArt no longer rebuilds
        // level 1.
        tabInfo.isFirst = true;
        isOpen = flag;
        if (flag)
        {
            tabInfo.ArrowsDown.spriteName = "箭头-机构搜索-上";
        }
        else
        {
            tabInfo.ArrowsDown.spriteName = "箭头-机构搜索-下";
        }

        // The mask is shown together with the open dropdown and hidden with it.
        ZheZhao.SetActive(flag);
    }
    #endregion

}
