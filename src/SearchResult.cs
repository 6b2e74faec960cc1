/*
 * Shows paged search results of one search type, fetching 50 rows per page into a
 * SearchResultUIList. OnOpen reads the type, keyword and back target from the page data, builds
 * the top and bottom bars, sets the list up with the prefab for that type, and sends the first
 * request slightly later. Every request goes through ObletroTool.Search with the current filter
 * fields and page, and SearchSuccCallback appends the returned rows. The list then calls
 * UIListRefresh to fetch the next page until isEnd reports all rows loaded. isRequest keeps page
 * requests from overlapping.
 */
using System.Collections.Generic;
using UnityEngine;

public class SearchResult : YXPage
{
    /// <summary>
    /// 1-based; UIListRefresh increments it before asking for the next page.
    /// </summary>
    private int currentPage = 1;//当前页
    private const int searchRows = 50;//一页请求数据的行数
    private SearchTopBar2 topSearchScript;

    /// <summary>
    /// Passed to the list with the 9-unit gap, so each row takes 192 units.
    /// </summary>
    private const int searchResultOneItemHeight = 183;

    public GameObject listContainer;
    public GameObject searchOrgPrefab;
    public GameObject searchKechenPrefab;
    public GameObject searchShitingPrefab;
    public GameObject searchTehuiKechenPrefab;

    public GameObject lowEmptyGameObject;
    private const int searchResultOneItemDistance = 9;

    private SearchResultUIList listScript;

    /// <summary>
    /// Set when a request is sent and cleared in both callbacks; while true, UIListRefresh sends
    /// nothing.
    /// </summary>
    bool isRequest = false;//是否正在请求中/

    private SearchTypeEnum currmentSearchType;//搜索的类型，机构，课程，试听课程

    /// <summary>
    /// Null means no age filter; OnOpen defaults it to 5 and clears it for keyword searches.
    /// </summary>
    private int? currmentSearchAge;
    private int? currmentSearchSubjectId;
    private string currmentSearchKeyword;
    private int? currmentPrice;
    private int? currmentForm;
    private string currmentOrder;
    private int? currmentDist = null;

    /// <summary>
    /// Server total from the last successful page; 0 keeps isEnd false.
    /// </summary>
    private int? dataTotalCount = 0;

    private const int defaultGameObjectCount = 16;

    /// <summary>
    /// Only set when the page data holds "ToPage"; read by OnBtnBack.
    /// </summary>
    private int backToPage;

    /// <summary>
    /// Resets paging to page 1, total to 0, stops any pending "loaded all" hide timer and clears
    /// the list children. It sends no request itself, so the caller must start the next search.
    /// </summary>
    public void ReSetCurrmentSearchType(SearchTypeEnum type, int? age, int? subjectId, string keyWord, int? price, int? form, string order, int? dist = null)
    {
        currentPage = 1;
        currmentSearchType = type;
        currmentSearchAge = age;
        currmentSearchSubjectId = subjectId;
        currmentSearchKeyword = keyWord;
        currmentPrice = price;
        currmentForm = form;
        currmentOrder = order;
        currmentDist = dist;
        dataTotalCount = 0;
        loadingObjShowFinishedState = false;

        ObletroTool.ClearChildren(listContainer);
    }

    /// <summary>
    /// Does nothing until OnOpen has created the top bar. Org and kechen map to their own tabs;
    /// every other type, tehuikechen included, selects Activity.
    /// </summary>
    private void SelectTopSearch()
    {
        if (topSearchScript == null)
        {
            return;
        }

        if (currmentSearchType == SearchTypeEnum.org)
        {
            topSearchScript.Select(SearchTopBar2.MenuInfo.Org);
        }
        else if (currmentSearchType == SearchTypeEnum.kechen)
        {
            topSearchScript.Select(SearchTopBar2.MenuInfo.Course);
        }
        else
        {
            topSearchScript.Select(SearchTopBar2.MenuInfo.Activity);
        }
    }

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        // Missing data or a missing "type" key falls back to an org search.
        if (data == null || !data.ContainsKey("type"))
        {
            this.currmentSearchType = SearchTypeEnum.org;
        }
        else
        {
            this.currmentSearchType = (SearchTypeEnum)data["type"];
        }

        currentPage = 1;
        currmentSearchAge = 5;
        string keyWord = null;
        if (data != null && data.ContainsKey("KeyWord"))
        {
            keyWord = (string)data["KeyWord"];
            // Age defaults to 5 unless a keyword arrives with the page data.
            currmentSearchAge = null;//搜索跳转过来时 年龄不做限制
        }
        currmentSearchKeyword = keyWord;
        AddTopBarChild("TopBtnCity").GetComponent<TopBtnCity>().SetCity(UserAccountInformation.currentCityName);
        GameObject backobj = AddTopBarChild("TopBtnBack");
        // The back button only gets the jump-to-page handler when "ToPage" is given; otherwise it
        // keeps its default behaviour.
        if (data != null && data.ContainsKey("ToPage"))
        {
            backToPage = (int)data["ToPage"];
            backobj.GetComponentInChildren<TopBtnBack>().OnBtnClik = OnBtnBack;
        }

        TopInputSearch topDefaultSearchScript = AddTopBarChild("TopInputSearch").GetComponent<TopInputSearch>();
        topDefaultSearchScript.SetSearchCallback(this, SearchSuccCallback);

        AddBottomBarChild("BottomMenuBar").GetComponent<BottomMenuBar>().select(BottomMenuBar.MenuBarItem.Home);

        // Must be assigned before SelectTopSearch, which returns early while this is null.
        topSearchScript = AddTopBarChild("SearchTopBar2.0").GetComponent<SearchTopBar2>();

        SelectTopSearch();

        topSearchScript.SetSearchCallback(this, SearchSuccCallback);

        listScript = listContainer.GetComponent<SearchResultUIList>();

        listScript.Init(this, searchResultOneItemHeight, searchResultOneItemDistance);

        listScript.SetListTopHight(18);

        // Set here for the initial type and again on each page-1 success, because the type may
        // have changed through ReSetCurrmentSearchType.
        listScript.SetPrefab(GetValidPrefab(), 1, searchRows, true, defaultGameObjectCount);

        // The first request runs 0.05 s later and uses the keyword stored above.
        Invoke("OpenPageRequest", 0.05f);
    }

    private void OnBtnBack(GameObject go)
    {
        YXFrame.Instanse().BackToPage(backToPage);
    }

    GameObject loadingObj;


    bool loadingObjShowFinishedState = false;
    float loadingObjShowTime;

    /// <summary>
    /// Counts down only after a "loaded all" message. With loadingObjShowTime at 2, the label hides
    /// after about two seconds.
    /// </summary>
    private void Update()
    {
        if (loadingObjShowFinishedState)
        {
            loadingObjShowTime -= Time.deltaTime;

            if (loadingObjShowTime <= 0)
            {
                loadingObj.SetActive(false);
                loadingObjShowFinishedState = false;
            }
        }
    }

    /// <summary>
    /// Shared by both failure paths: hides the paging label, zeroes the total so isEnd turns false,
    /// frees further requests and empties the list.
    /// </summary>
    private void SearchFailOrErrorCallback(string message)
    {
        if (loadingObj != null)
        {
            loadingObj.SetActive(false);
        }

        dataTotalCount = 0;

        isRequest = false;

        ObletroTool.ClearChildren(listContainer);
    }

    /// <summary>
    /// A result code other than 1 or missing rows returns after hiding the label, appending
    /// nothing. Page 1 resets the prefab, and the list is told whether this is the first page.
    /// </summary>
    private void SearchSuccCallback(SearchRequestModel result)
    {
        isRequest = false;

        if (loadingObj != null)
        {
            loadingObj.SetActive(false);
        }

        if (result.result != 1 || result.rows == null)
        {
            return;
        }

        if (currentPage == 1)
        {
            listScript.SetPrefab(GetValidPrefab(), 1, searchRows, true, defaultGameObjectCount);
        }

        // Stored before AddData so isEnd sees the new total; a null total casts to int and throws.
        dataTotalCount = result.total;

        List<UIListItemDataStruct> items = new List<UIListItemDataStruct>();

        for (int i = 0; i < result.rows.Count; i++)
        {
            UIListItemDataStruct itemData = new UIListItemDataStruct();
            itemData.data = result.rows[i];
            itemData.img = result.rows[i].img;
            items.Add(itemData);
        }

        listScript.AddData(items, (int)dataTotalCount, currentPage == 1);

        // Dismisses the full-screen loading shown by RequestDefaultSearchInterface.
        YXFrame.Instanse().Invoke("HideLoading", 0.05f);
    }

    /// <summary>
    /// Maps the type to the server's search type string; any type other than the three listed
    /// becomes "act".
    /// </summary>
    private string GetStringSearchType(SearchTypeEnum type)
    {
        if (type == SearchTypeEnum.org)
        {
            return "org";
        }
        else if (type == SearchTypeEnum.kechen)
        {
            return "cou0";
        }
        else if (type == SearchTypeEnum.tehuikechen)
        {
            return "cou1";
        }
        else
        {
            return "act";
        }
    }

    private void OpenPageRequest()
    {
        RequestDefaultSearchInterface(this.currmentSearchKeyword);
    }

    /// <summary>
    /// Initial search for the current page, with the given keyword. Unlike paging, it shows the
    /// full-screen "正在搜索" loading through YXFrame.
    /// </summary>
    private void RequestDefaultSearchInterface(string keyWord = null)
    {
        string type = GetStringSearchType(currmentSearchType);
        if (type != null)
        {
            isRequest = true;
            ObletroTool.Search(SearchSuccCallback,
                        SearchFailOrErrorCallback,
                        SearchFailOrErrorCallback,
                            age: currmentSearchAge,
                            searchType: type,
                            subjectId: currmentSearchSubjectId,
                            dis: currmentDist,
                            keyWord: keyWord,
                            price: currmentPrice,
                            form: currmentForm,
                            order: currmentOrder,
                            page: currentPage,
                            rows: searchRows,
                            useCache: true);

            YXFrame.Instanse().ShowLoading("正在搜索");
        }
    }

    /// <summary>
    /// Falls back to the shiting prefab for any other type, matching the "act" fallback above.
    /// </summary>
    private GameObject GetValidPrefab()
    {
        if (currmentSearchType == SearchTypeEnum.org)
        {
            return searchOrgPrefab;
        }
        else if (currmentSearchType == SearchTypeEnum.kechen)
        {
            return searchKechenPrefab;
        }
        else if (currmentSearchType == SearchTypeEnum.tehuikechen)
        {
            return searchTehuiKechenPrefab;
        }

        return searchShitingPrefab;
    }

    /// <summary>
    /// Creates the label lazily under the object named YXBottombar, 70 units up, and reuses it
    /// afterwards. LoadAll shows "加载完毕" and starts a 2-second hide timer. Any other state shows
    /// "加载中..." and cancels the timer, so the label stays until a callback hides it.
    /// </summary>
    void ShowLoading(LoadingStateEnum state)
    {
        if (state == LoadingStateEnum.LoadAll)
        {
            if (loadingObj == null)
            {
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                loadingObj.transform.localPosition = new Vector3(0, 70, 0);
            }

            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";

            loadingObjShowFinishedState = true;
            loadingObjShowTime = 2;
        }
        else
        {
            if (loadingObj == null)
            {
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                loadingObj.transform.localPosition = new Vector3(0, 70, 0);
            }

            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载中...";

            loadingObjShowFinishedState = false;
        }
    }

    /// <summary>
    /// None is the list asking for more rows. Nothing happens once every row is loaded or while a
    /// request is pending. Otherwise currentPage is raised first, so the search fetches the next
    /// page. Other states only update the label.
    /// </summary>
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
            {
                return;
            }

            if (!isRequest)
            {
                currentPage++;
                isRequest = true;

                ShowLoading(LoadingStateEnum.Loading);

                ObletroTool.Search(SearchSuccCallback,
                    SearchFailOrErrorCallback,
                    SearchFailOrErrorCallback,
                        age: currmentSearchAge,
                        searchType: GetStringSearchType(currmentSearchType),
                        subjectId: currmentSearchSubjectId,
                        dis: currmentDist,
                        keyWord: currmentSearchKeyword,
                        price: currmentPrice,
                        form: currmentForm,
                        order: currmentOrder,
                        page: currentPage,
                        rows: searchRows,
                        useCache: true);
            }
        }
        else
        {
            ShowLoading(loadingState);
        }
    }

    /// <summary>
    /// Logs rather than throws when lowEmptyGameObject has been destroyed.
    /// </summary>
    public override void UIListCurrmentLowPosition(Vector3 p)
    {
        try
        {
            lowEmptyGameObject.transform.localPosition = p;
        }
        catch (MissingReferenceException ee)
        {
            Debug.LogWarning(ee.Message);
        }
    }

    /// <summary>
    /// Example: page 2 of 50 rows gives 100 &gt;= 87 total, so true. A total of 0 always gives
    /// false.
    /// </summary>
    public override bool isEnd()
    {
        return currentPage * searchRows >= dataTotalCount && dataTotalCount > 0;
    }

    List<string> listForUpdate = null;

    /// <summary>
    /// A null list is ignored and the earlier list is kept.
    /// </summary>
    public override void UpdateInterface(List<string> list)
    {
        if (list != null)
        {
            listForUpdate = list;
        }
    }

    /// <summary>
    /// Hands back the last list given to UpdateInterface, or null if none was given.
    /// </summary>
    public override List<string> BeforeClose()
    {
        if (listForUpdate != null)
        {
            return listForUpdate;
        }

        return null;
    }
}
