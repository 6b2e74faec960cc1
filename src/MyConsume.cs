/*
 * Shows the user's orders in one ConsumeUIList, with top-bar tabs whose positions are cast
 * straight to ConsumeTypeEnum. Pages come from "Orders/my.do" and are cached per type under the
 * enum name in requestDatas, with next stored under the name plus "next", so returning to a tab
 * redraws its cached rows without a request. Every request disables all tabs until it succeeds or
 * fails. UIListRefresh either shows a "加载完毕" label for two seconds at the end or asks for the next
 * page. UpdateInterface drops the caches and reloads the current tab when "payLog/my.do" is
 * reported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class MyConsume : YXPage
{
    //List
    public ConsumeUIList consumUIList;
    List<GameObject> topTabList;
    //订单Item
    public GameObject ConsumeItem;
    

    List<MyConsumeInfo> consumeInfoList;

    int postType;
    //订单state
    public ConsumeTypeEnum consumeType;

    /// <summary>
    /// The type whose rows are shown; it starts as Delate, and TopTabChange returns early when the
    /// clicked tab's type equals it.
    /// </summary>
    ConsumeTypeEnum tempType;

    int page;
    int rows;

    List<UIListItemDataStruct> UIDatalist;
    private UIListItemDataStruct uiListItemDataStruct;
    private GameObject loadingObj;
    bool loadingFinishedState;
    float loadingShowTime;

    Dictionary<string, List<UIListItemDataStruct>> requestDatas;
    Dictionary<string, int> nextDatas;
    int next;
    bool isReash;
    /// <summary>
    /// Records which type the open request is for, so a reply arriving after a tab switch is cached
    /// under its own type.
    /// </summary>
    ConsumeTypeEnum HttpType;
    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("我的订单");
        page = 1;
        rows = 15;
        tempType = ConsumeTypeEnum.Delate;
        isReash = false;
        UIDatalist = new List<UIListItemDataStruct>();
        consumUIList.Init(this, 271);
        consumUIList.SetPrefab(ConsumeItem, 1, rows, true, 15);                
        requestDatas = new Dictionary<string, List<UIListItemDataStruct>>();
        nextDatas = new Dictionary<string, int>();
        GameObject topTab = AddTopBarChild("MyConsumeTopBar");
        My_TopBarTabList tabListScript =  topTab.GetComponent<My_TopBarTabList>();
        topTabList = tabListScript.TabList;
        for ( int i = 0; i < topTabList.Count; i++)
        {
            UIEventListener.Get(topTabList[i]).onClick = TopTabChange;
        }
        uiListItemDataStruct = new UIListItemDataStruct();
        consumeInfoList = new List<MyConsumeInfo>();       
        
        TopTabChange(topTabList[0]);
    }
    void TopTabChange( GameObject go)
    {
        int index = topTabList.IndexOf(go);
        // Each tab index is cast to the enum value with that number.
        consumeType = (ConsumeTypeEnum)index;
        if ( tempType == consumeType )
        {
            return;
        }
        page = 1;
        tempType = consumeType;
        consumeInfoList.Clear();
        if (requestDatas.ContainsKey(tempType.ToString()))
        {
            consumUIList.AddData(requestDatas[tempType.ToString()],page == 1);
            // The tab's cached rows give the paging cursor for its next page.
            consumeInfoList.AddRange(requestDatas[tempType.ToString()].ConvertAll(d => (MyConsumeInfo)d.data));
            next = nextDatas[tempType.ToString() + "next"];
        }
        else
        {
            TypePost(tempType);
        }
        for(int i = 0; i < topTabList.Count; i++)
        {
            // Only the clicked tab shows its first child.
            topTabList[i].gameObject.transform.GetChild(0).gameObject.SetActive(i == index);
        }
    }

    void TypePost(ConsumeTypeEnum type)
    {
        SetEnable(false);
        HttpType = type;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("rows", rows);
        // NoPay, Pay and Delate send state 1, 2 and 3; any other type, such as All, sends no
        // state.
        switch (type)
        {
            case ConsumeTypeEnum.NoPay:
                postType = 1;
                data.Add("state", postType);
                break;
            case ConsumeTypeEnum.Pay:
                postType = 2;
                data.Add("state", postType);
                break;
            case ConsumeTypeEnum.Delate:
                postType = 3;
                data.Add("state", postType);
                break;
        }

        // Cleared at the start of each request, so UIListRefresh can't ask for another page until
        // this one succeeds.
        isReash = false;
        // From page 2 on, the id of the last order held is sent as the cursor; page 1 never sends
        // one.
        if (consumeInfoList.Count > 0 && page != 1)
        {
            data.Add("id", consumeInfoList[consumeInfoList.Count - 1].id);
        }
        YXFrame.Instanse().ShowLoading();
        Http.Post<MyConsumeModel>(string.Empty, "Orders/my.do", data, new Http.HttpRequestSuccCallback<MyConsumeModel>(ConsumeSuccessCallBack), ConsumeFailCallBack, ConsumeFailCallBack);
    }
    // A failed request shows its message and enables the tabs again.
    void ConsumeFailCallBack(string message)
    {
        FailCallback(message);
        SetEnable(true);
    }
    void ConsumeSuccessCallBack(MyConsumeModel result)
    {
        YXFrame.Instanse().HideLoading();
        // A null reply hides the loading overlay and changes nothing else.
        if (result == null)
        {
            return;
        }
        isReash = true; 
        UIDatalist.Clear();
        // Holds only this page, whose last order is the cursor for the next request.
        consumeInfoList.Clear();
 
        next = result.next;
        if (result.list != null)
        {
            consumeInfoList.AddRange(result.list);
        }

        for (int i = 0; i < consumeInfoList.Count; i++)
        {
            uiListItemDataStruct = new UIListItemDataStruct();
            uiListItemDataStruct.img = consumeInfoList[i].aimg;
            uiListItemDataStruct.data = consumeInfoList[i];
            UIDatalist.Add(uiListItemDataStruct);
        }
        if (requestDatas.ContainsKey(HttpType.ToString()))
        {
            List<UIListItemDataStruct> li = new List<UIListItemDataStruct>();
            li.AddRange(UIDatalist);
            // Later pages are appended to the type's cache, so the cache holds every page loaded
            // for it.
            requestDatas[HttpType.ToString()].AddRange(li);
        }
        else
        {
            List<UIListItemDataStruct> li = new List<UIListItemDataStruct>();
            li.AddRange(UIDatalist);
            requestDatas.Add(HttpType.ToString(), li);
        }
        if (nextDatas.ContainsKey(HttpType.ToString() + "next"))
        {
            nextDatas[HttpType.ToString() + "next"] = next;
        }
        else
        {
            nextDatas.Add(HttpType.ToString() + "next", next);
        }
        // A reply for a tab the user has since left is cached but not drawn.
        if (consumeType == HttpType)
        {
            consumUIList.AddData(UIDatalist, page == 1);
        }
        SetEnable( true );
    }
    /// <summary>
    /// 重新刷新未支付Item
    /// </summary>
    public void ReashNoPayList()
    {
        // Dropping the NoPay cache makes the next visit to that tab fetch it again.
        if (requestDatas.ContainsKey(ConsumeTypeEnum.NoPay.ToString()))
        {
            requestDatas.Remove(ConsumeTypeEnum.NoPay.ToString());
        }
    }

    void RemoveData()
    {
        // Drops the NoPay, All and Pay caches; the Delate cache is kept.
        if (requestDatas.ContainsKey(ConsumeTypeEnum.NoPay.ToString()))
        {
            requestDatas.Remove(ConsumeTypeEnum.NoPay.ToString());
        }
        if (requestDatas.ContainsKey(ConsumeTypeEnum.All.ToString()))
        {
            requestDatas.Remove(ConsumeTypeEnum.All.ToString());
        }
        if (requestDatas.ContainsKey(ConsumeTypeEnum.Pay.ToString()))
        {
            requestDatas.Remove(ConsumeTypeEnum.Pay.ToString());
        }

    }

    void SetEnable( bool flag)
    {
        for(int i = 0; i < topTabList.Count;i++)
        {
            topTabList[i].GetComponent<BoxCollider>().enabled = flag;
        }
    }
    
    void Update()
    {
        // Hides the end label once the two seconds set in UIListRefresh have passed.
        if (loadingFinishedState)
        {
            loadingShowTime -= Time.deltaTime;
            if (loadingShowTime <= 0f)
            {
                loadingObj.SetActive(false);
                loadingFinishedState = false;
            }
        }
    }
    /// <summary>
    /// 是否加载结束
    /// </summary>
    /// <returns></returns>
    public override bool isEnd()
    {
        // next equal to 1 means more pages; any other value ends paging.
        return next != 1;
    }
    /// <summary>
    /// UIList刷新
    /// </summary>
    /// <param name="loadingState"></param>
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
            {
                // The end label is created once under YXBottombar and reused.
                if (loadingObj == null)
                {
                    loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"),
                    ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                    loadingObj.transform.localPosition = new Vector3(0, 20, 0);
                }
                loadingObj.SetActive(true);
                loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";

                loadingFinishedState = true;
                loadingShowTime = 2;

            }
            else
            {
                if (isReash)
                {
                    // tempType is the tab on screen, so the next page is for the current tab.
                    page++;
                    TypePost(tempType);
                }
            }
        }
    }

    void ShowLoading(LoadingStateEnum state)
    {
        if (next == 0)
        {
        }
    }

    public override void UpdateInterface(List<string> list)
    {
        // When "payLog/my.do" is in the list, the cleared caches and page 1 make the current tab
        // reload from its first page.
        if (list != null && list.Contains("payLog/my.do"))
        {
            RemoveData();
            page = 1;
            TypePost(consumeType);
        }
    }
    
}
