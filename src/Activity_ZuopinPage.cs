using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Activity_Zuopin 的作品列表页
/// </summary>
public class Activity_ZuopinPage : YXPage
{
    /// <summary>
    /// Page size for every list request; the cached page number is rebuilt from cached count
    /// divided by this, so changing it invalidates that arithmetic.
    /// </summary>
    const int requestRows = 50;    //一次请求50条
    public GameObject listContainer;    //作品列表
    public GameObject zuopinTextItemContainer;  //文字作品的子项特殊处理
    public GameObject zuopinPicItemContainer;  //图片作品的子项特殊处理
    public GameObject emptyLabel;        //empty label

    private int currmentPage;//几页
    private ActivityProductionType currmentSelectType = ActivityProductionType.Picture;//全部/文字/图片/视频/音频/……作品
    private bool isRequestList = false;
    private ActivityZuopinSort sortRegular = ActivityZuopinSort.Liulancishu;//默认选手作品以 入围时间 排序
    private long? activityId = null;
    private string keyWord = null;//搜索关键字，每次请求都带上

    /// <summary>
    /// 作品列表数据缓存，按 作品类型*2+排序方式 取下标
    /// (int?, List) int?:数据总数  List:已加载的列表数据
    /// </summary>
    List<KeyValuePair<int?, List<UIListItemDataStruct>>> requestDatas = new List<KeyValuePair<int?, List<UIListItemDataStruct>>>();

	/// <summary>
	/// [打开] 当前页面
	/// </summary>
	public override void OnOpen(Dictionary<string,object> data = null)
	{
        AddTopBarChild("TopBtnBack");

        var objectBtnSearchUser = AddTopBarChild("TopInputSearchUser");
		var SearchUserSchript = objectBtnSearchUser.GetComponent<TopInputSearchMenu>();
        SearchUserSchript.SetMsg("搜索用户作品");
        SearchUserSchript.OnSearchInput += OnSearchInput;

        GameObject topBarControl = AddTopBarChild("XuanshouZuopinTopControl");
        My_TopBarTabList tabList = topBarControl.GetComponent<My_TopBarTabList>();
        tabList.SetTouchCallback(ListSelect);
        tabList.SetDropdownSelectCallback(DropDownControlSelect);

        if(data!=null&&data.ContainsKey("activityId"))
        {
            activityId = (long?)data["activityId"];
        }

        // Eight cache slots cover index type*2+sort; this assumes type values 0..3 and sort values
        // 0..1, otherwise GetDataIndex runs past the list.
        for(int i = 0; i<8;i++)
        {
            requestDatas.Add(new KeyValuePair<int?, List<UIListItemDataStruct>>(null, null));
        }
        
        currmentPage=1;
        // The first request is deferred by 0.1 seconds rather than made inside OnOpen.
        Invoke("FirstRequest", 0.1f);
	}   
    void FirstRequest()
    {
        RequestInterface(null);
    }
    private void OnSearchInput(string inputText)
    {
        // A search always restarts at page 1, so the reply replaces the cached slot instead of
        // appending to it; the other slots were not filtered by it and are dropped.
        currmentPage = 1;
        keyWord = inputText;
        for (int i = 0; i < requestDatas.Count; i++)
        {
            requestDatas[i] = new KeyValuePair<int?, List<UIListItemDataStruct>>(null, null);
        }
        RequestInterface(inputText);
    }
    int GetDataIndex(ActivityProductionType zuopinType)
    {
        // Slot index for the current type and sort, e.g. type 2 with sort 1 gives 2*2+1 = 5.
        return ((int)zuopinType) * 2 + (int)sortRegular;
    }
    void ShowFirstPageData(List<UIListItemDataStruct> data,int totalCount)
    {
        var mList = listContainer.GetComponent<Activity_XuanshouZuopin_UIList>();

        var wrapC = listContainer.GetComponent<WrapC>();
        if (mList == null||wrapC == null) return;

        //隐藏ui loading
        GetComponent<UIListPageShowLoading>().HiddenLoading();
        mList.SetProductionType(currmentSelectType);

        // Video and audio entries pass false to SetPrefab; all other types pass true.
        bool isChange = true;
        if(currmentSelectType == ActivityProductionType.Video || currmentSelectType == ActivityProductionType.Audio)
        {
            isChange = false;
        }

        //根据类型创建不同类型的ul
        if (currmentSelectType == ActivityProductionType.Text)
        {
            wrapC.itemSize = 184;//动态调整item大小
            // Text rows use a 182 spacing against a 184 item size, leaving a 2px overlap.
            mList.Init(this, 182, 2);//item尺寸是184但是有2px离不开
            mList.SetPrefab(zuopinTextItemContainer,1, requestRows, isChange, 20);
        }
        else
        {
            wrapC.itemSize = 359;//动态调整item大小
            mList.Init(this, 359, 0); //图片作品item尺寸
            mList.SetPrefab(zuopinPicItemContainer,3, requestRows, isChange, 20);
        }

        mList.SetListActionFinished(false);
        //增加数据
        mList.AddData(data, totalCount, true);
    }
    /// <summary>
    /// 根据是否有缓存数据决定是否请求即可
    /// </summary>
	void ChangedTypeOrChangedSortRegular()
	{
        var cachedData = requestDatas[GetDataIndex(currmentSelectType)];

		// A null total marks a slot not loaded (or dropped by a search); a loaded slot always has a
		// non-null list, because it is only written on page 1.
		if (cachedData.Key.HasValue)//这个key是数据总数，如果有数据总数说明有数据
		{
			int count = cachedData.Value.Count;
			// Rebuild the page counter from what is cached, rounding up: 120 cached rows give
			// 120/50 = 2, plus 1 for the remainder, so page 3.
			currmentPage = count / requestRows;

			if (count % requestRows != 0)
			{
				currmentPage += 1;
			}

			//加载现有数据
            ShowFirstPageData(cachedData.Value, (int)cachedData.Key);
		}
		else//没有则去请求
		{
            currmentPage = 1;
			RequestInterface(keyWord);
		}
	}
    void DropDownControlSelect(int index)
    {
        // Picking the sort already in use does nothing, which avoids clearing and reloading the
        // list.
        if ((int)sortRegular == index)
        {
            return;
        }
        sortRegular = (ActivityZuopinSort)index;

        //更改类型
        ChangedTypeOrChangedSortRegular();
    }
    /// <summary>
    /// 类型（所有/文字/图片……）改变 的时候调用
    /// </summary>
    /// <param name="index">Index.</param>
    void ListSelect(int index)
    {
        if ((int)currmentSelectType == index)
        {
            return;
        }
        currmentSelectType = (ActivityProductionType)index;

        //更改类型
        ChangedTypeOrChangedSortRegular();
    }
   
    /// <summary>
    /// Clears the list before posting page 1, so the visible items vanish until the reply arrives;
    /// a later page is added below them.
    /// </summary>
    void RequestInterface(string nameKeyWord = null)
    {
        if (currmentPage == 1)
        {
            ObletroTool.ClearChildren(listContainer);
        }
        YXFrame.Instanse().ShowLoading();
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("page", currmentPage);
        dict.Add("rows", requestRows);
        dict.Add("activityId", activityId);
        // An empty or null keyword sends no title filter at all.
        if (nameKeyWord != null && nameKeyWord != string.Empty)
        {
            dict.Add("title", nameKeyWord);
        }
        dict.Add("type", (int)currmentSelectType);
        dict.Add("order", (int)sortRegular);//0 时间   1 投票数(入围以后进行排序)
        
        // The reply fills the slot and page it was asked for, even when the tab or sort has
        // changed before it arrives.
        int dataIndex = GetDataIndex(currmentSelectType), page = currmentPage;
        Http.Post<Activity_XuanshouZuopinListModel>("activity/player/work/list.do", string.Empty, dict, result => requestCallback(result, dataIndex, page), RequestErrorOrFail, RequestErrorOrFail);

    }
    void RequestErrorOrFail(string message)
    {
        // A failed later page is asked again by the next scroll.
        if (currmentPage > 1)
        {
            currmentPage--;
        }
        isRequestList = false;
        FailCallback(message);
    }
    void requestCallback(Activity_XuanshouZuopinListModel result, int dataIndex, int page)
    {
        YXFrame.Instanse().HideLoading();
        isRequestList = false;
        if (result.result != 1 ||    result.rows == null)
        {
            return;
        }
        // A later page of a list that a search has dropped since is not kept.
        if (page > 1 && requestDatas[dataIndex].Key == null)
        {
            return;
        }

        var list = new List<UIListItemDataStruct>();
        //返回数据=》整理下，构造ui list数据
        for (int i = 0; i < result.rows.Count; i++)
        {
            UIListItemDataStruct item = new UIListItemDataStruct();

            // Picture rows use content as their image and video rows use img; other types get no
            // image.
            if(result.rows[i].type == (int)ActivityProductionType.Picture)
            {
                item.img = result.rows[i].content;
            }
            else if(result.rows[i].type == (int)ActivityProductionType.Video)
            {
                item.img = result.rows[i].img;
            }

            item.data = result.rows[i];
            list.Add(item);
        }

        //缓存数据
        if(page == 1)//页数位1的请求,覆盖缓存数据
        {
            // A missing total is stored as 0, which keeps isEnd from ever reporting the end for
            // that slot.
            requestDatas[dataIndex] = new KeyValuePair<int?, List<UIListItemDataStruct>>(result.total == null ? 0 : result.total, list);
        }
        else//不是第一页的请求
        {
            // Later pages append to the slot built by page 1.
            requestDatas[dataIndex].Value.AddRange(list);
        }

        //显示数据
        if (dataIndex == GetDataIndex(currmentSelectType))
        {
            var mList = listContainer.GetComponent<Activity_XuanshouZuopin_UIList>();
            mList.SetListActionFinished(false);

            if (page == 1)
            {
                ShowFirstPageData(list, (int)requestDatas[dataIndex].Key);
            }
            else
            {
                mList.AddData(list, (int)requestDatas[dataIndex].Key, false);
            }
        }
    }

    public override bool isEnd()
    {
        // Throws if the current slot has never been loaded, since its total is still null.
        int totalCount = (int)requestDatas[GetDataIndex(currmentSelectType)].Key;

        // A total of 0 never counts as the end. With 50 rows per page and 120 in total, page 3
        // gives 150 >= 120, so loading stops.
        bool isend = currmentPage * requestRows >= totalCount && totalCount > 0;
        return isend;
    }

    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd()) return;
            if (!isRequestList)
            {
                // The page counter is only advanced here, for the next request; the flag keeps a
                // second scroll from asking again before the reply.
                isRequestList = true;
                currmentPage++;

                RequestInterface(keyWord);
            }
        }
        else
        {
            GetComponent<UIListPageShowLoading>().ShowLoading(loadingState, 20, 2);
        }
    }

    public override void UIListCurrmentLowPosition(Vector3 p)
    {
        emptyLabel.transform.localPosition = p;
    }
}
