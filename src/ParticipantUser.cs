/*
 * Shows the participant list of one activity, with paging and a name search. PreOpen sets up the
 * search bar and the list, then calls DoPost, which resets to page 1 and runs HttpPost shortly
 * after. Each response is reshaped into UIListItemDataStruct entries and handed to the list. The
 * list calls UIListRefresh either to fetch the next page until isEnd holds or to report a loading
 * state. ShowLoading and Update together show a finished notice for about two seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//参赛选手列表
public class ParticipantUser : YXPage
{
    public ParticipantUserUIList participantUserUIList;//列表

    public GameObject ItemPrefab;//Item列表

    private int page;//页数
    private int rows;//每页显示条目
    private int Total;//数据总条数

    private List<UIListItemDataStruct> UIDatalist;//网络数据列表
    private UIListItemDataStruct uiListItemDataStruct;//Item数据

    private bool loadingFinishedState;//状态
    private float loadingShowTime;//显示时间
    private GameObject loadingObj;//显示对象

    private long actId;//活动ID

    /// <summary>
    /// 搜索
    /// </summary>
    private TopInputSearchMenu searchMenu;
    private string keyValue = null;//搜索关键字
    #region 重载方法
	public override bool PreOpen(Dictionary<string,object> data=null)
    {
        //标题栏
        AddTopBarChild("TopBtnBack");
        searchMenu = AddTopBarChild("TopInputSearchUser").GetComponent<TopInputSearchMenu>();
        searchMenu.SetMsg("搜索用户");
        // Every search submission goes through DoPost, so a new keyword always restarts from page
        // 1.
        searchMenu.OnSearchInput += DoPost;

        //读取传到界面的数据
        if (data != null && data.ContainsKey("activityId") && data["activityId"] != null)
        {
            // The unboxing cast needs a boxed long, and any other numeric type throws. Without
            // this key, actId stays 0 and 0 is what gets sent.
            actId = (long)data["activityId"];//活动ID
            participantUserUIList.actId = actId;
        }
        
        page = 1;
        rows = 80;//每页显示条目
        UIDatalist = new List<UIListItemDataStruct>();

        //初始化ITEM
        participantUserUIList.Init(GetComponent<ParticipantUser>(), 206, 58);
        participantUserUIList.SetPrefab(prefabContainer: ItemPrefab, prefabCount: 4, searchRows: rows, haveImg: true, createPrefabDefaultCount: 20);

        // Loads the first page with no keyword.
        DoPost(null);

		return base.PreOpen(data);
	}
	#endregion
    private void DoPost(string value)
    {
        keyValue = value;
        page = 1;

        // The request runs 0.2 seconds later rather than at once, so a second DoPost inside that
        // window schedules a second request.
        this.Invoke("HttpPost", 0.2f);
    }
    /// <summary>
    /// 用户资料请求
    /// </summary>
    private void HttpPost()
    {
        Dictionary<string, object> pDict = new Dictionary<string, object>();
        pDict.Add("activityId", actId);//活动ID
        pDict.Add("page", page);//页数
        pDict.Add("rows", rows);//显示条目
        // A null or empty keyword sends no name parameter.
        if (keyValue != null && keyValue != string.Empty)
        {
            pDict.Add("name", keyValue);//搜索关键字
        }
            
        Http.Post<ParticipantUserModel>(String.Empty, "activity/player/list.do", pDict,
        this.UserSucessCallBack, this.FailCallback, this.ErrCallback, false);
    }
    /// <summary>
    /// 用户资料返回处理
    /// </summary>
    /// <param name="result"></param>
    private void UserSucessCallBack(ParticipantUserModel result)
    {
        Total = (int)result.total;
        // Total feeds isEnd. The same list instance is cleared and refilled on every response, and
        // AddData is told through page == 1 whether this response is a first page.
        UIDatalist.Clear();
        //格式化数据到需要显示的数据类型
        for (int i = 0; i < result.rows.Count; i++)
        {
            uiListItemDataStruct = new UIListItemDataStruct();
            uiListItemDataStruct.img = result.rows[i].img;           
            uiListItemDataStruct.data = result.rows[i];
            UIDatalist.Add(uiListItemDataStruct);
        }
        //显示数据
        participantUserUIList.AddData(UIDatalist, Total, page == 1);
    }

    private void Update()
    {
        if (loadingFinishedState)
        {
            // Counts the notice down by frame time and hides it once two seconds have passed.
            loadingShowTime -= Time.deltaTime;
            if (loadingShowTime <= 0)
            {
                loadingObj.SetActive(false);
                loadingFinishedState = false;
            }
        }
    }
    public override bool isEnd()
    {
        // Example: page 2, rows 80 and Total 150 give 160 >= 150, so the end is reached. With
        // Total 0 it returns false.
        bool left=page * rows >= Total && Total > 0;
        return left;
    }

    /// <summary>
    /// 滑动刷新
    /// </summary>
    /// <param name="loadingState"></param>
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        // None means the list wants more data, so the next page is fetched unless isEnd holds. Any
        // other state only affects the notice.
        if (loadingState == LoadingStateEnum.None)
        {
            //数据总数小于当前总页数
            if (this.isEnd())
            {
                return;
            }
            //页数加1
            page = page + 1;
            //下一页
            this.HttpPost();
           
        }
        else
        {
            this.ShowLoading(loadingState);
        }
    }

    private void ShowLoading(LoadingStateEnum state)
    {
        // Only LoadAll shows the notice, and it is not restarted while one is counting down. The
        // object is created once under the object named YXBottombar and then reused.
        if (state == LoadingStateEnum.LoadAll && loadingFinishedState == false)
        {
            if (loadingObj == null)
            {
                loadingObj = NGUITools.AddChild(
                    GameObject.Find("YXBottombar"),
                    ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems")
                    );
                loadingObj.transform.localPosition = new Vector3(0, 20, 0);
            }
            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";
            loadingFinishedState = true;
            loadingShowTime = 2.0f;

        }
    }
}
