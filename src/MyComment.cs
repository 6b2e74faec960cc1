/*
 * Shows the user's own comments in two tabs: group comments (request type 0) and activity comments
 * (type 3), each drawn by its own CommentUIList. Pages come from "comment/my.do" and are cached
 * per type in requestDatas under the type's string, and the last next value is stored under the
 * type plus "next", so returning to a tab redraws its cached rows without a request. UIListRefresh
 * either shows a "加载完毕" label, which Update hides after two seconds, or asks for the next page.
 * While a request for one tab is open, the other tab's collider is disabled. ReashCommentList
 * drops a tab's cache so that its next visit fetches it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class MyComment : YXPage
{
    //我的团评论
    //第一个列表显示
    public CommentUIList commentUIList_org;
    //第二个列表显示
    public CommentUIList commentUIList_activity;

    public GameObject commentItem_org;
    public GameObject commentItem_activity;
    List<GameObject> tabList;

    /// <summary>
    /// page counts the pages loaded for the current tab; only whether it equals 1 matters, as the
    /// first-page flag passed to AddData.
    /// </summary>
    int page;
    int rows;
    /// <summary>
    /// next is the server's paging flag: 1 means more pages remain, and isEnd treats any other
    /// value as the end.
    /// </summary>
    int next;

    bool isReash;

    int type;
    List<OrgCommet_my> commentList_org;
    List<OrgCommet_my> commentList_activity;
    /// <summary>
    /// Holds the rows of the last response, or all cached rows after a tab switch; its last entry
    /// gives the paging cursor.
    /// </summary>
    List<OrgCommet_my> tempList;

    List<UIListItemDataStruct> UIDatalist;
    private UIListItemDataStruct uiListItemDataStruct;
    /// <summary>
    /// Keyed by the type as a string, "0" or "3"; nextDatas uses keys such as "0next".
    /// </summary>
    Dictionary<string, List<UIListItemDataStruct>> requestDatas;
    Dictionary<string, int> nextDatas;
    private GameObject loadingObj;
    bool loadingFinishedState;
    float loadingShowTime;
    private long activityId;
    long itemId;
    /// <summary>
    /// Index of the selected tab; -1 until the first ChangeTabs, so that call is never skipped.
    /// </summary>
    private int index;

    bool httpPostIsSucess;
    public override void OnOpen( Dictionary<string, object> data = null )
    {
        AddTopBarChild("TopBtnBack");
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("我的评论");

        page = 1;
        rows = 15;
        isReash = false;
        index = -1;
        commentList_org = new List<OrgCommet_my>();
        commentList_activity = new List<OrgCommet_my>();
        tempList = new List<OrgCommet_my>();
        requestDatas = new Dictionary<string, List<UIListItemDataStruct>>();
        nextDatas = new Dictionary<string, int>();
        UIDatalist = new List<UIListItemDataStruct>();
        commentUIList_org.Init(this,450);
        commentUIList_org.SetPrefab( commentItem_org, 1, rows, true, 15 );    
        commentUIList_activity.Init(this, 223);
        commentUIList_activity.SetPrefab(commentItem_activity, 1, rows, true, 15);  

       
		GameObject bar = AddTopBarChild("MyCommentTopBar");		
		My_TopBarTabList topBar = bar.GetComponent<My_TopBarTabList>();
		tabList = topBar.TabList;
		// Every tab in the top bar sends its clicks to ChangeTabs, which identifies the tab by its
		// position in tabList.
		for (int i = 0; i < tabList.Count;i++ )
		{
            UIEventListener.Get(tabList[i]).onClick = ChangeTabs;
		}
        
        // Opening selects the first tab, which has no cache yet and so sends the first request.
        ChangeTabs( tabList[0]);
    }

    void ChangeTabs(GameObject go)
    {
        // Clicking the tab already selected does nothing, keeping its rows and paging state.
        if ( tabList.IndexOf(go) == index)
        {
            return;
        }
        index = tabList.IndexOf(go);
        // Each tab starts at its first page and sends no cursor until it pages on.
        page = 1;
        itemId = 0;
        switch (tabList.IndexOf(go))
        {
            //团评论
            case 0:
                type = 0;
                if ( requestDatas.ContainsKey( type.ToString()) )
                {
                    // Cached rows are shown without a request, as the tab's first page; they give
                    // the paging cursor for its next page.
                    commentUIList_org.AddData(requestDatas[type.ToString()],page == 1);
                    tempList.Clear();
                    tempList.AddRange(requestDatas[type.ToString()].ConvertAll(d => (OrgCommet_my)d.data));
                    next = nextDatas[type.ToString() + "next"];
                }
                else
                {
                    // The activity tab can't be clicked until this request ends; either callback
                    // enables it again.
                    tabList[1].gameObject.GetComponent<BoxCollider>().enabled = false;
                    DoPost();
                }
                tabList[0].transform.GetChild(0).gameObject.SetActive(true);
                tabList[1].transform.GetChild(0).gameObject.SetActive(false);
             
                break;
            //活动评论
            case 1:
                type = 3;
                if (requestDatas.ContainsKey(type.ToString()))
                {
                    commentUIList_activity.AddData(requestDatas[type.ToString()],page == 1);
                    tempList.Clear();
                    tempList.AddRange(requestDatas[type.ToString()].ConvertAll(d => (OrgCommet_my)d.data));
                    next = nextDatas[type.ToString() + "next"];
                }
                else
                {
                    tabList[0].gameObject.GetComponent<BoxCollider>().enabled = false;
                    DoPost();
                }
                tabList[0].transform.GetChild(0).gameObject.SetActive(false);
                tabList[1].transform.GetChild(0).gameObject.SetActive(true);
              
                break;           
        }
        // Only the active list's rows stay visible; Update repeats this every frame.
        SetListEnable( commentUIList_org.gameObject, type == 0 );
        SetListEnable( commentUIList_activity.gameObject, type == 3 );
       
    }
    /// <summary>
    /// 设置列表显示与否
    /// </summary>
    /// <param name="go"></param>
    /// <param name="flag"></param>
    void SetListEnable(GameObject go, bool flag)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(flag);
        }
    }

    void DoPost ()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();           
        // The request carries the user id, the comment type (0 or 3) and the page size of 15.
        data.Add("pid", UserAccountInformation.id);
        data.Add("t", type);
        data.Add("rows", rows);
        // For a later page itemId is the last comment shown, the paging cursor.
        if (itemId != 0)
        {
            data.Add("id", itemId);
        }

        YXFrame.Instanse().ShowLoading();
        Http.Post<MyCommetModel>(string.Empty, "comment/my.do", data, new Http.HttpRequestSuccCallback<MyCommetModel>(CommetSuccessCallBack), CommetFailCallBack, CommetFailCallBack);
       
    }

    // A failed request shows its message and enables the other tab again.
    void CommetFailCallBack(string message)
    {
        FailCallback(message);
        // type still names the tab whose request failed, so the other tab is the one enabled
        // again.
        tabList[type == 0 ? 1 : 0].gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    void CommetSuccessCallBack(MyCommetModel result)
    {
        // UIDatalist is rebuilt from this response only, so the list receives just the new page.
        UIDatalist.Clear();
        tempList.Clear();
        isReash = true;
        YXFrame.Instanse().HideLoading();
        if (type == 0 )
        {
            // Type 0 reads the o part of the response and type 3 reads the a part; a missing part
            // leaves next unchanged and adds no rows.
            if (result.o != null)
            {
                next = result.o.next;
                if (result.o.list != null)
                {
                    tempList.AddRange(result.o.list);
                }

            }
            tabList[1].gameObject.GetComponent<BoxCollider>().enabled = true;
           
        }
        else if ( type == 3 )
        {
            if (result.a != null)
            {
                next = result.a.next;
                if (result.a.list != null)
                {
                    tempList.AddRange(result.a.list);
                }
                
            }
            tabList[0].gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        
      

        // Each comment is wrapped with its img value and kept as the row's data, which ChangeTabs
        // later casts back to OrgCommet_my.
        for (int i = 0; i < tempList.Count; i++)
        {
            uiListItemDataStruct = new UIListItemDataStruct();
            uiListItemDataStruct.img = tempList[i].img;
            uiListItemDataStruct.data = tempList[i];
            UIDatalist.Add(uiListItemDataStruct);
        }
        // A later page is appended to the tab's cache, so a tab switch redraws every page loaded
        // so far.
        if (requestDatas.ContainsKey(type.ToString()))
        {
            List<UIListItemDataStruct> li = new List<UIListItemDataStruct>();
            li.AddRange(UIDatalist);
            requestDatas[type.ToString()].AddRange(li);
        }
        else
        {
            List<UIListItemDataStruct> li = new List<UIListItemDataStruct>();
            li.AddRange(UIDatalist);
            requestDatas.Add(type.ToString(), li);
        }
        if (nextDatas.ContainsKey(type.ToString() + "next"))
        {
            nextDatas[type.ToString() + "next"] = next;
        }
        else
        {
            nextDatas.Add(type.ToString() + "next", next);
        }

        // The first page is passed with the flag true, and later pages with false.
        if (type == 0)
        {
            commentUIList_org.AddData(UIDatalist, page == 1);
        }
        else if (type == 3)
        {
            commentUIList_activity.AddData(UIDatalist, page == 1);    
        }

    }
    /// <summary>
    /// 重新刷新List
    /// </summary>
    public void ReashCommentList(int type)
    {
        // Called after a deletion; dropping the cache makes the next visit to that tab fetch again
        // from page one.
        if (requestDatas.ContainsKey(type.ToString()))
        {
            requestDatas.Remove(type.ToString());
        }
    }
    void Update ()
    {
        // Counts down the two seconds set in UIListRefresh, then hides the end label.
        if (loadingFinishedState)
        {
            loadingShowTime -= Time.deltaTime;
            if (loadingShowTime <= 0f)
            {
                loadingObj.SetActive(false);
                loadingFinishedState = false;
            }
        }
        
        // Reapplied every frame so that rows the lists create later also follow the selected tab.
        SetListEnable(commentUIList_org.gameObject, type == 0);
        SetListEnable(commentUIList_activity.gameObject, type == 3);
    }
    /// <summary>
    /// 判断是结加载完成
    /// </summary>
    /// <returns></returns>
    public override bool isEnd()
    {       
        // With next equal to 1 more pages exist; any other value ends paging.
        return next != 1;
    }
    /// <summary>
    ///刷新布局
    /// </summary>
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
            {

                // The end label is built once under the YXBottombar object and reused afterwards.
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
                // isReash becomes true after a successful response; the next page is asked for
                // after the last comment shown, one request at a time.
                if (isReash)
                {
                    page++;
                    isReash = false;
                    itemId = tempList[tempList.Count - 1].id;
                    // The other tab is locked while this page loads, as in ChangeTabs.
                    tabList[type == 0 ? 1 : 0].gameObject.GetComponent<BoxCollider>().enabled = false;
                    DoPost();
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
}
