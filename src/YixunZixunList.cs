/*
 * Shows news for one category at a time, with a carousel banner above tab labels and a paged list.
 * PreOpen sets up the bar, a placeholder banner, the list and the tab handlers, then requests the
 * carousel and the category dictionary side by side. When the categories arrive they name the
 * tabs, and the first tab's list is requested. Each list response is cached in requestDatas under
 * its category with the first response's total, and it is shown only if that category is still
 * selected; switching tabs replays the cache or requests page 1. UIListRefresh fetches further
 * pages until isEnd, with isRequestList keeping one list request in flight.
 */
using UnityEngine;
using System.Collections.Generic;

public class YixunZixunList : YXPage
{

    private const int requestRows = 50;                             //分页数量
    /// <summary>
    /// Per category id: Key is the total from that category's first response, and Value holds every
    /// row received so far.
    /// </summary>
    private Dictionary<long, KeyValuePair<int?, List<UIListItemDataStruct>>> requestDatas = new Dictionary<long, KeyValuePair<int?, List<UIListItemDataStruct>>>();       //请求数据

    public GameObject listContainer;
    public GameObject listRowPrefab;
    public GameObject PageContainer;

    public List<UILabel> titleLabels;

    //轮播图片等对象
    List<LoopPicForHomePageRequestModel.LoopPic> loopDatas;
    List<Serachcity> typeAndString;

    int selectTab;
    /// <summary>
    /// Starts at 1 and is recomputed from the cache when returning to a tab.
    /// </summary>
    int currmentRequestPage = 1;                                    //当前请求页

    GameObject bannerObject;

    void Start()
    {

    }

    void Update()
    {
        // Counts down the display time set in ShowLoading and hides the bar once it runs out;
        // titleClick also clears it on a tab change.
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

    //获取当前搜索的分类类型
    private long GetCurrmentSearchType()
    {
        // Returns -1 before the dictionary response arrives, which RequestYixunzixunListInterface
        // treats as nothing to request; selectTab starts at 0, the first category.
        if (typeAndString != null)
        {
            return typeAndString[selectTab].id;
        }
        return -1;
    }

    public override bool PreOpen(Dictionary<string, object> data = null)
    {
        currmentRequestPage = 1;
        //topbar
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("艺讯资讯");

        //添加广告图片
        bannerObject = AddBanner(100 + 3 + 210, BananerClick);
        bannerObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);

        //初始化UIList
        YixunzixunList_UIList uiList = listContainer.GetComponent<YixunzixunList_UIList>();
        uiList.Init(this, 124, 0);
        uiList.SetPrefab(listRowPrefab, 2, requestRows, false, 30);

        //初始化标题事件

        for (int i = 0; i < titleLabels.Count; i++)
        {
            UIEventListener.Get(titleLabels[i].gameObject).onClick = titleClick;
        }

        //首先请求轮播接口
        RequestLoopInterface();
        return true;
    }

    private void titleClick(GameObject o)
    {
        YixunzixunList_UIList uiList = listContainer.GetComponent<YixunzixunList_UIList>();
        // Taps are ignored while the list reports an action in progress, and when the tab is
        // already selected.
        if (uiList != null && !uiList.GetListActionFinished())
        {
            return;
        }
        int index = titleLabels.IndexOf(o.GetComponent<UILabel>());
        if (selectTab == index)
        {
            return;
        }

        for (int i = 0; i < titleLabels.Count; i++)
        {
            // Child 0 of each label is shown only on the selected one.
            titleLabels[i].gameObject.transform.GetChild(0).gameObject.SetActive(i == index);
        }
        selectTab = index;
        currmentRequestPage = 1;

        // Hides any "loaded all" bar left over from the previous tab.
        if (loadingObj != null)
        {
            loadingObjShowTime = 0;
            loadingObj.SetActive(false);
            loadingObjShowFinishedState = false;
        }

        long categoryId = GetCurrmentSearchType();
        if (requestDatas.ContainsKey(categoryId))
        {
            uiList.SetListActionFinished(false);
            uiList.AddData(requestDatas[categoryId].Value, (int)requestDatas[categoryId].Key, true);
            int dataCount = requestDatas[categoryId].Value.Count;
            // The page is the cached row count divided by 50, rounded up: 120 rows gives 2 with
            // remainder 20, so 3.
            currmentRequestPage = dataCount / requestRows;
            if (dataCount % requestRows != 0)
            {
                currmentRequestPage++;
            }
        }
        else
        {
            RequestYixunzixunListInterface();
        }

    }

    private void YixunzixunSuccCallback(YixunzixunListRequestModel result)
    {
        YXFrame.Instanse().HideLoading();
        //恢复显示
        PageContainer.SetActive(true);

        // Cleared before the result check, so a response whose result is not 1 still allows the
        // next request.
        isRequestList = false;

        if (result.result != 1)
        {
            return;
        }

        List<UIListItemDataStruct> addList = new List<UIListItemDataStruct>();
        for (int i = 0; i < result.rows.Count; i++)
        {
            UIListItemDataStruct data = new UIListItemDataStruct();
            data.data = result.rows[i];
            addList.Add(data);
        }

        // The category is taken from the first row (an empty result is the current tab's); rows are
        // filed under this category even if the user has switched tabs.
        long categoryId = result.rows.Count > 0 ? result.rows[0].category : GetCurrmentSearchType();
        bool removeChild = false;
        // The first response for a category creates the entry with its total and passes true to
        // AddData; later pages append and pass false, and the stored total keeps its first value.
        if (requestDatas.ContainsKey(categoryId))
        {
            requestDatas[categoryId].Value.AddRange(addList);
            removeChild = false;
        }
        else
        {
            requestDatas.Add(categoryId, new KeyValuePair<int?, List<UIListItemDataStruct>>(result.total, addList));
            removeChild = true;
        }
        // Rows for a category that is no longer selected stay cached but are not shown.
        if (categoryId == GetCurrmentSearchType())
        {
            YixunzixunList_UIList uiList = listContainer.GetComponent<YixunzixunList_UIList>();
            if (uiList != null)
            {
                uiList.AddData(addList, (int)result.total, removeChild);
            }
        }
    }

    private void BananerClick(int index)
    {
        YixunzixunList_UIList uiList = listContainer.GetComponent<YixunzixunList_UIList>();
        // Opens the tapped slide only when the list is idle and the index has carousel data;
        // informationId is passed as id.
        if (uiList != null && uiList.GetListActionFinished() && index < loopDatas.Count)
        {
            //切换页面
            Dictionary<string, object> dictData = new Dictionary<string, object>();
            dictData.Add("id", loopDatas[index].informationId);
            dictData.Add("title", loopDatas[index].title);
            string pageClassName = "WebPage";
            YXFrame.Instanse().ToPage(pageClassName, dictData, true);
        }
    }

    //轮播接口，请求成功回调
    private void LoopSuccCallback(LoopPicForHomePageRequestModel result)
    {
        if (result.result != 1)
            return;
        if (bannerObject != null)
            Destroy(bannerObject);
        // The placeholder is destroyed and a new banner is built with the same 313 value.
        GameObject banner = AddBanner(100 + 3 + 210, BananerClick);
        BannerSelectState state = banner.GetComponent<BannerSelectState>();
        if (state == null)
        {
            // Without a BannerSelectState, loopDatas stays unset and no images load.
            return;
        }
        int count = result.rows.Count;
        loopDatas = result.rows;
        state.SetNum(count);
        for (int i = 0; i < count; i++)
        {
            LoopPicForHomePageRequestModel.LoopPic data = result.rows[i];
            // Each image downloads into the slot with its row's index, which BananerClick later
            // maps back to loopDatas.
            state.DownLoadTexture(i, data.img);
        }
    }

    //请求轮播接口
    private void RequestLoopInterface()
    {
        //请求轮播信息
        Http.Post<LoopPicForHomePageRequestModel>(string.Empty, "informationImg/informationImgListAPP.do", null, LoopSuccCallback, FailCallback, ErrCallback, false);
        // Started right after the carousel post without waiting for it, so the two responses can
        // arrive in either order.
        GetZixunTypeAndString();
    }

    //请求艺讯资讯列表的接口
    private void RequestYixunzixunListInterface()
    {
        // The children are cleared and the loading overlay is shown before the category check.
        ObletroTool.ClearChildren(listContainer);
        YXFrame.Instanse().ShowLoading("加载中", null, null, true);
        long seachType = GetCurrmentSearchType();
        if (seachType != -1)
        {
            // Set here and cleared in YixunzixunSuccCallback; UIListRefresh skips fetching while
            // it is true.
            isRequestList = true;

            YixunzixunList_UIList uiList = listContainer.GetComponent<YixunzixunList_UIList>();
            if (uiList != null)
            {
                uiList.SetListActionFinished(false);
            }

            Dictionary<string, object> paramDictionary = new Dictionary<string, object>();
            paramDictionary.Add("page", currmentRequestPage);
            paramDictionary.Add("rows", requestRows);
            paramDictionary.Add("category", seachType);
            Http.Post<YixunzixunListRequestModel>(string.Empty, "information/informationListAPP.do", paramDictionary, YixunzixunSuccCallback, FailCallback, ErrCallback, true);
        }
    }

    //获取类型和类型名称类型
    private void GetZixunTypeAndString()
    {
        Dictionary<string, object> paramDictionary = new Dictionary<string, object>();
        // Asks for the dictionary entries under code INF_CATEGORY; their ids serve as category ids
        // and their names as tab text.
        paramDictionary.Add("code", "INF_CATEGORY");
        Http.Post<SearcityHttpGetModel>(string.Empty, "dataDicDetail/getDic.do", paramDictionary, GetZixunTypeAndStringSucc, FailCallback, ErrCallback, false);
    }

    private void GetZixunTypeAndStringSucc(SearcityHttpGetModel result)
    {
        if (result.result == 1)
        {
            typeAndString = result.rows;
            // Names fill at most as many labels as exist; extra labels keep their text.
            for (int i = 0; i < result.rows.Count && i < titleLabels.Count; i++)
            {
                titleLabels[i].text = result.rows[i].name;
            }

            // Marks the first tab, matching the initial selectTab of 0.
            titleLabels[0].gameObject.transform.GetChild(0).gameObject.SetActive(true);

            currmentRequestPage = 1;
            RequestYixunzixunListInterface();
        }
    }

    public override bool isEnd()
    {
        long queryType = GetCurrmentSearchType();
        // No cache yet for the current category counts as ended, so paging waits for its first
        // response.
        if (!requestDatas.ContainsKey(queryType))
        {
            return true;
        }
        int dataCount = (int)requestDatas[queryType].Key;
        // E.g. with a total of 120: page 2 gives 100, not ended; page 3 gives 150, ended. A total
        // of 0 never ends.
        return currmentRequestPage * requestRows >= dataCount && dataCount > 0;
    }

    //请求下一页
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
            {
                return;
            }

            // Skipped while a list request is pending, so the page number does not advance twice
            // for one outstanding request.
            if (!isRequestList)
            {
                currmentRequestPage++;
                RequestYixunzixunListInterface();
            }

        }
        else
        {
            ShowLoading(loadingState);
        }


    }

    GameObject loadingObj;
    bool loadingObjShowFinishedState = false; //是否处于已加载完状态
    float loadingObjShowTime;
    bool isRequestList = false;
    //显示底部
    private void ShowLoading(LoadingStateEnum state)
    {
        if (state == LoadingStateEnum.LoadAll && !loadingObjShowFinishedState)
        {
            if (loadingObj == null)
            {
                // Created on first use under the bottom bar and reused; Update hides it after the
                // two seconds set below.
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                //设置位置
                loadingObj.transform.localPosition = new Vector3(0, 20, 0);
            }

            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";

            //加载完标志设为true
            loadingObjShowFinishedState = true;
            loadingObjShowTime = 2f;
        }
    }
}
