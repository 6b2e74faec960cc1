/*
 * Shows a paged, searchable list of vote entries for one activity. OnOpen reads the activity id,
 * adds the back button, the user search box and the bottom bar, sets 40 rows per page and requests
 * page 1. Each search input resets to page 1 and posts after a 0.2 second delay. HttpPost sends
 * the name filter, page, rows and activityId. The success callback passes count and order to the
 * bottom bar and hands the rows to the list. Scrolling calls UIListRefresh, which advances the
 * page until isEnd reports that every row is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
///  投票 
/// </summary>

public class VotePage : YXPage
{
    public GameObject VotePrefab;
    public UILabel emptylabel;
    private VoteUIList uiList;
    private List<VoteInfo> voteInfoList;
    private VoteInfo info;
    private List<UIListItemDataStruct> UIDatalist;
    private UIListItemDataStruct uiListItemDataStruct;
    private int page;
    private int rows;
    private int Total;
    [HideInInspector]
    public long activityId;
    public override void OnOpen(Dictionary<string, object> data = null)
    {

        if (data != null && data.ContainsKey("id"))
        {
            // The cast unboxes, so the stored value must be a boxed long; any other numeric type
            // throws InvalidCastException.
            activityId = (long)data["id"];
        }
        uiList = GetComponentInChildren<VoteUIList>();
        UIDatalist = new List<UIListItemDataStruct>();
        voteInfoList = new List<VoteInfo>();
        info = new VoteInfo();
        AddTopBarChild("TopBtnBack");
        searchMenu = AddTopBarChild("TopInputSearchUser").GetComponent<TopInputSearchMenu>();
        searchMenu.SetMsg("搜索用户");
        searchMenu.OnSearchInput += DoPost;
        voteBottom = AddBottomBarChild("VoteBottom").GetComponent<VoteBottom>();
        page = 1;
        rows = 40;
        Total = 0;
        uiList.Init(this, 183, 0);
        uiList.SetPrefab(VotePrefab, 1, rows, true, 20);
        // The first request has no name filter.
        DoPost(null);
    }
    bool isFirst = true;
    /// <summary>
    /// 输入用户名字
    /// </summary>
    /// <param name="value"></param>
    private void DoPost(string value)
    {
        keyValue = value;
        page = 1;
        // Invoke finds the method by its string name, so HttpPost must keep that name. Resetting
        // page makes a new search start from its first page.
        Invoke("HttpPost", 0.2f);
    }
    /// <summary>
    /// 请求投票列表数据 
    /// </summary>
    public void HttpPost()
    {
        Dictionary<string, object> toSend = new Dictionary<string, object>();
        // Null and empty input both send no name key, so the server returns the unfiltered list.
        if (keyValue != null && keyValue != string.Empty)
        {
            toSend.Add("name", keyValue);
        }
        toSend.Add("page", page);
        toSend.Add("rows", rows);
        toSend.Add("activityId", activityId);
        UIDatalist.Clear();
        Http.Post<VoteInfoModel>(
         "",
         "activity/vote/list.do",
         toSend,
        VoteInfoSuccessCallBack,
        FailCallback,
        ErrCallback);
    }
    void VoteInfoSuccessCallBack(VoteInfoModel result)
    {
       

        // The bottom text is hidden when order or count is missing.
        if (result.order==null||result.count==null) 
        {
            voteBottom.ShowOrHideText(false);
        }
        else
        {
            // Both nullables hold values here, and they are narrowed to int before reaching the
            // bottom bar.
            voteBottom.SetMyNumber((int)result.count.Value,(int)result.order.Value);
            voteBottom.ShowOrHideText(true);
        }
        voteInfoList = result.rows;
        // Total is kept for isEnd, which decides when paging stops.
        Total = result.total.Value;
        if (result != null)
        {
            UIDatalist.Clear();
            if (voteInfoList.Count >= 0)
            {
 
                // The first response with rows also keeps its first entry in info.
                if (isFirst == true && voteInfoList.Count != 0)
                {
           
                    info = voteInfoList [0];
                    for (int i = 0; i < voteInfoList.Count; i++)
                    {
                     
                        uiListItemDataStruct = new UIListItemDataStruct();
                        uiListItemDataStruct.img = voteInfoList[i].img;
                        uiListItemDataStruct.data = voteInfoList [i];
                        UIDatalist.Add(uiListItemDataStruct);
            
                    }
                    isFirst = false;
                }
                else
                {
                 
                    for (int i = 0; i < voteInfoList.Count; i++)
                    {
                        uiListItemDataStruct = new UIListItemDataStruct();
                        uiListItemDataStruct.img = voteInfoList[i].img;
                        uiListItemDataStruct.data = voteInfoList [i];
                        UIDatalist.Add(uiListItemDataStruct);
                  
                    }
                }
                // The third argument tells the list whether this response is page 1 or a further
                // page.
                uiList.AddData(UIDatalist, result.total.Value, (page == 1));
            }
        }
    }
  

    public override bool isEnd()
    {
        // With 40 rows and Total 95, page 2 gives 80 < 95, so paging continues; page 3 gives 120 ≥
        // 95, so paging ends. While Total is 0, this never reports an end.
        bool isEnd = (page * rows >= Total) && (Total > 0);
        return isEnd;
    }
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            // At the end, no page increment and no request happen.
            if (isEnd()) return;
            page++;
            HttpPost();
        }
        else
        {
            ShowLoading(loadingState);
        }
    }

    private bool loadingFinishedState;
    private float loadingShowTime;
    private GameObject loadingObj;
    private VoteBottom voteBottom;

    private void ShowLoading(LoadingStateEnum state)
    {

        // Nothing in this class resets the flag, so the finished notice shows at most once while
        // this page instance exists.
        if (state == LoadingStateEnum.LoadAll && loadingFinishedState == false)
        {
            if (loadingObj == null)
            {
                // The notice is created lazily under the object named YXBottombar, placed 70 units
                // up, and reused on later calls.
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                loadingObj.transform.localPosition = new Vector3(0, 70, 0);
            }
            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";
            loadingFinishedState = true;
            loadingShowTime = 2;

        }
    }
    public override void UIListCurrmentLowPosition(Vector3 p)
    {
        // The empty-state label follows the position that the list reports.
        emptylabel.transform.localPosition = p;
    }
    private string keyValue;
    private TopInputSearchMenu searchMenu;
}
