/*
 * Shows one organization's comments in three tabs and lets a logged-in user post one rated comment
 * for it. OnOpen wires the buttons, sets up the comment box and, after a short delay, requests
 * page 1 of the current tab. GetOrgCommentsCallBack then builds at most ten item objects, and
 * WrapC reuses them for rows in requestDatas as PanelMove reacts to scrolling. Dragging upward
 * requests and appends further pages, and isRequest allows only one such request at a time from
 * the scroll path. Sending runs length checks, a sensitive-word coroutine and a post, and the
 * static ID blocks a second post for the same organization.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrgConmment : YXPage
{
    /// <summary>
    /// Rows asked for per request, and the total above which scrolling fetches further pages.
    /// </summary>
    public int pageRows = 10;
    /// <summary>
    /// Height of one item slot; AddEmptyPrefabs spaces items by it and PanelMove divides the scroll
    /// distance by it to get the first visible row.
    /// </summary>
    private const int searchResultOneItemHeight = 350;
    private const int searchResultOneItemDistance = 0;
    /// <summary>
    /// Upper bound on item objects created; isEnd also uses it as the rows per page.
    /// </summary>
    private const int defaultGameObjectCount = 10;
    private List<GameObject> allItems = new List<GameObject>();
    private List<OrgCommet> requestDatas = new List<OrgCommet>();
    /// <summary>
    /// Total rows the server reports for the current tab; lifted int? comparisons against null
    /// yield false, so a null total never triggers paging.
    /// </summary>
    private int? dataTotalCount = 0;
    private Dictionary<int, Texture> pics = new Dictionary<int, Texture>();
    /// <summary>
    /// Maps a row index in requestDatas to the wrap slot last showing it; rebuilt on page 1 and
    /// updated in UpdateResultItem.
    /// </summary>
    private Dictionary<int, int> dic_DataIndex_GameObjectIndex = new Dictionary<int, int>();
    /// <summary>
    /// Static, so it outlives this page: holds the organization id once a comment post was sent,
    /// and is cleared when that post fails or when a page opens for a different organization.
    /// </summary>
    static long? ID = null;
    public UIInput Comment;
    public GameObject Confirm;
    public GameObject ConfirmDisabled;
    public GameObject GoodTab;
    public GameObject NormalTab;
    public GameObject BadTab;
    public GameObject listContainer;
    public GameObject CommentItemPrefab;
    public SelectStar environment;
    public SelectStar service;
    public SelectStar quality;
    public SelectStar valueOfMonety;
    private int currentPage = 1;
    private long orgId;
    private string commentStatus;
    public int currType = 0; //0：好评、1： 中评、2：差评
    WrapC listWrapScript;
    private UIPanel panel;
    public UIScrollView bodyScrollView;
    private YXBodyScrollView yxBodyScrollView;
    private int showStartIndex;
    /// <summary>
    /// Panel y seen on the previous clip move, used to detect an upward step larger than 35 units.
    /// </summary>
    private float lastPanelY;
    /// <summary>
    /// Panel y at open; positions at or above it count as the list being dragged upward, and
    /// layouts snap back to it.
    /// </summary>
    private float panelStartY;
    private Vector2 panelOffset;
    bool commentStatusChanged = false;
    /// <summary>
    /// True while a next-page request from PanelMove is outstanding; the success callback clears
    /// it.
    /// </summary>
    bool isRequest = false;
    public GameObject lowEmptyGameObject;
    private GameObject loadingObj;
    /// <summary>
    /// While true, Update counts loadingObjShowTime down and hides the loading object at zero.
    /// </summary>
    private bool loadingObjShowFinishedState = false;
    private float loadingObjShowTime = 0;
    public GameObject[] Tabs;
    public UILabel[] TabLabel;
    /// <summary>
    /// data must hold "orgId" as a boxed long and "status" as a string; a boxed value of another
    /// numeric type makes the unboxing cast throw.
    /// </summary>
    public override void OnOpen(Dictionary<string, object> data)
    {
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("评论");
        AddTopBarChild("TopBtnBack");
        GetComponentInParent<UIScrollView>().enabled = false;
        orgId = (long)data["orgId"];
        commentStatus = (string)data["status"];

        // A leftover ID from another organization is dropped so that this organization's box is
        // not locked.
        if(ID!=null)
        {
            if(ID!=orgId)
            {
                ID = null;
                
            }
        }
        // Status "1" on open also clears ID, so CheckStatus then decides from login state and
        // status alone.
        if (commentStatus.Equals("1"))
        {
            ID = null;
        }

        UIEventListener.Get(Confirm).onClick = SendComment;
        UIEventListener.Get(GoodTab).onClick = SelectGoodComment;
        UIEventListener.Get(NormalTab).onClick = SelectNormalComment;
        UIEventListener.Get(BadTab).onClick = SelectBadComment;
        UIPanel bar = bodyScrollView.gameObject.GetComponent<UIPanel>();
        // The list panel's bottom edge follows the object named ViewAnchor, raised by 25 units.
        bar.bottomAnchor.target = GameObject.Find("ViewAnchor").transform;
        bar.bottomAnchor.Set(0, 25f);
        ChangeTab();
        CheckStatus();
        bodyScrollView.dragEffect = UIScrollView.DragEffect.Momentum;
        panel = bodyScrollView.GetComponent<UIPanel>();
        panel.onClipMove = PanelMove;
        lastPanelY = panel.transform.localPosition.y;
        panelStartY = lastPanelY;
        panelOffset = panel.clipOffset;
        // The first request runs 0.2 seconds later through Init instead of directly here.
        Invoke("Init", 0.2f);
        EnabledScrollView(false);
    }

    public void Init()
    {
        GetOrgComments(this.orgId, currType, currentPage, pageRows);
    }

    void Update()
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

    public void GetOrgComments(long orgId, int type, int page, int rows)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("oid", orgId);
        // A negative type leaves out the "g" field entirely.
        if (type >= 0)
        {
            data.Add("g", type);
        }
        data.Add("page", page);
        data.Add("rows", rows);
        Http.Post <OrgCommentsModel>(string.Empty, "comment/org.do", data, GetOrgCommentsCallBack, FailCallback, ErrCallback);
    }

    private void GetOrgCommentsCallBack(OrgCommentsModel result)
    {
        int count = 0;
        List<OrgCommet> commentdata = new List<OrgCommet>();

        // The response carries separate sections g, n and w; only the one matching currType is
        // read, and any other currType leaves count at 0, which clears the list.
        if (currType == 0)
        {
            dataTotalCount = result.g.total;
            count = result.g.rows.Count;
            commentdata = result.g.rows;
        }

        if (currType == 1)
        {
            dataTotalCount = result.n.total;
            count = result.n.rows.Count;
            commentdata = result.n.rows;
        }

        if (currType == 2)
        {
            dataTotalCount = result.w.total;
            count = result.w.rows.Count;
            commentdata = result.w.rows;
        }

        if (count > 0)
        {
            // Page 1 rebuilds the item objects and resets position; later pages reuse the
            // listWrapScript set up here and only append rows and widen the wrap range.
            if (currentPage == 1)
            {
                requestDatas.Clear();
                pics.Clear();
                dic_DataIndex_GameObjectIndex.Clear();
                bodyScrollView.enabled = true;
                bodyScrollView.verticalScrollBar = null;

                int screenCanShowCount = GetScreenCanShowCount();
                // With two or fewer rows the panel snaps back to its start and spring is added so
                // the short list bounces back; with more, momentum alone lets it rest anywhere.
                if (count < screenCanShowCount)
                {
                    panel.transform.localPosition = new Vector3(0, panelStartY, 0);
                    listContainer.transform.localPosition = new Vector3(0, panelStartY, 0);
                    bodyScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                }
                else if (count > screenCanShowCount)
                {
                    bodyScrollView.dragEffect = UIScrollView.DragEffect.Momentum;
                }
                else if (count == screenCanShowCount)
                {
                    panel.transform.localPosition = new Vector3(0, panelStartY, 0);
                    bodyScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                }
                // Example: 4 rows give 4 item objects; 25 rows give 10 that WrapC reuses.
                int gameObjectCount = defaultGameObjectCount;
                if (gameObjectCount > count)
                {
                    gameObjectCount = count;
                }
                AddEmptyPrefabs(gameObjectCount);
                panel.clipOffset = panelOffset;
                listWrapScript = listContainer.GetComponent<WrapC>();
                listWrapScript.onInitializeItem = UpdateResultItem;
                listWrapScript.Init();
              
                showStartIndex = 0;
                for (int i = 0; i < allItems.Count; i++)
                {
                    GameObject go = listContainer.transform.GetChild(i).gameObject;
                    if (i < count)
                    {
                        dic_DataIndex_GameObjectIndex.Add(i, i);
                        go.GetComponent<CommentItem>().Init(commentdata[i]);
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
            }
            requestDatas.AddRange(commentdata);
            // WrapC indexes rows negatively: with 25 rows loaded, minIndex is -24 and maxIndex 0,
            // so realIndex -24..0 maps back to rows 24..0 in UpdateResultItem.
            listWrapScript.maxIndex = 0;
            listWrapScript.minIndex = -requestDatas.Count + 1;
            if (currentPage == 1)
            {
                panel.transform.localPosition = new Vector3(0, panelStartY, 0);
            }
        }
        else
        {
            requestDatas.Clear();
            pics.Clear();
            dic_DataIndex_GameObjectIndex.Clear();
            ObletroTool.ClearChildren(listContainer);
            bodyScrollView.enabled = false;
        }
        // Clearing isRequest lets PanelMove ask for the next page again.
        isRequest = false;
    }


    /// <summary>
    /// Replaces all children of listContainer with n copies of the item prefab stacked downward;
    /// the prefab's drag script is pointed at this scroll view first so every copy carries that
    /// setting. Example: item centres sit at y -175, -525 and -875 for i 0, 1 and 2.
    /// </summary>
    private void AddEmptyPrefabs(int n)
    {
        allItems.Clear();
        ObletroTool.ClearChildren(listContainer);
        var dragScript = CommentItemPrefab.GetComponent<ItemDragScrollView>();
        dragScript.scrollView = this.bodyScrollView;
        dragScript.initPos = new Vector3(0, panelStartY, 0);
        for (int i = 0; i < n; i++)
        {
            GameObject go = NGUITools.AddChild(listContainer, CommentItemPrefab);
            float y = searchResultOneItemHeight * (-i - 0.5f) - i * searchResultOneItemDistance;
            go.transform.localPosition = new Vector3(0, y, 0);
            allItems.Add(go);
        }
    }

    /// <summary>
    /// Rows assumed to fit on screen at once; fixed at 2 and used for the drag effect and to decide
    /// whether wrapping runs.
    /// </summary>
    private int GetScreenCanShowCount()
    {
        return 2;
    }

    /// <summary>
    /// Called by the panel on every clip move; only positions at or above the start are handled.
    /// Example: 800 units above start gives startIndex 2, since 800 / 350 truncates.
    /// </summary>
    void PanelMove(UIPanel panel)
    {
        if (requestDatas.Count == 0)
            return;
        
        float panelCurY = panel.transform.localPosition.y;
        if (panelCurY >= panelStartY)
        {
            int startIndex = (int)(panelCurY - panelStartY) / searchResultOneItemHeight;
            if (!isRequest)
            {
                // A fetch or end check happens only when the panel rose more than 35 units since
                // the previous callback and no page request is outstanding.
                if (panelCurY > lastPanelY + 35)
                {
                    // Paging applies only when the tab holds more than pageRows rows; otherwise,
                    // once every row is loaded, the last row's position is compared with the
                    // visible region's bottom and the finished notice shows when it sits at or
                    // above it.
                    if (dataTotalCount != null && dataTotalCount > pageRows)
                    {
                        DragUpForRefresh(startIndex);
                    }
                    else if (dataTotalCount == requestDatas.Count)
                    {
                        GameObject lastObj = listContainer.transform.GetChild((int)dataTotalCount - 1).gameObject;
                        Vector2 offset = panel.clipOffset;
                        Vector4 region = panel.baseClipRegion;
                        Vector3 localPosition = lastObj.transform.localPosition;
                        Vector3 localPositionParent = lastObj.transform.parent.localPosition;
                        // Lower edge of the visible region in panel space: clip offset plus region
                        // centre minus half the region height.
                        float bottomY = offset.y + region.y - region.w / 2f;
                        float panelOnItemY = localPosition.y + localPositionParent.y;
                        if (panelOnItemY >= bottomY)
                        {
                            ShowLoading(LoadingStateEnum.LoadAll);
                        }
                    }
                }

            }
            // WrapContent runs only once at least two rows are loaded.
            showStartIndex = startIndex;
            if (requestDatas.Count >= GetScreenCanShowCount())
            {
                listWrapScript.WrapContent();
            }
        }
        // Recorded for every handled move, including ones below the start, so the 35-unit test
        // always compares with the latest position.
        lastPanelY = panelCurY;
    }

    /// <summary>
    /// The loading object is created once under YXBottombar and reused, so its height is fixed by
    /// the state of the first call: 20 for LoadAll, 70 otherwise. LoadAll hides itself after 2
    /// seconds through Update; other states set no timer.
    /// </summary>
    private void ShowLoading(LoadingStateEnum state)
    {
        if (state == LoadingStateEnum.LoadAll)
        {
            if (loadingObj == null)
            {
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>(@"CommonPrefabs/LoadingItems"));
				loadingObj.transform.localPosition = new Vector3(0, 20, 0);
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
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>(@"CommonPrefabs/LoadingItems"));
				loadingObj.transform.localPosition = new Vector3(0, 70, 0);
            }
            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载中...";
            loadingObjShowFinishedState = false;
        }
    }

    /// <summary>
    /// Returns true only when a request was sent. Example: 10 rows loaded and startIndex 2 give 10
    /// - 1 - 2 = 7, under 25, so the next page is fetched.
    /// </summary>
    private bool DragUpForRefresh(int startIndex)
    {
        if (isEnd())
        {
            return false;
        }

        if ((requestDatas.Count - 1 - startIndex) < 25)
        {
            this.currentPage++;
            isRequest = true;
            GetOrgComments(orgId, currType, currentPage, this.pageRows);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example: a total of 23 is not the end on page 2 (20 &lt; 23) but is on page 3 (30 ≥ 23); a
    /// null or zero total never counts as the end.
    /// </summary>
    public override bool isEnd()
    {
        return dataTotalCount != null && currentPage * defaultGameObjectCount >= dataTotalCount && dataTotalCount > 0;
    }

    /// <summary>
    /// WrapC callback when a slot is reused; realIndex is zero or negative, so its negation is the
    /// row index, and the slot is refilled with that row.
    /// </summary>
    private void UpdateResultItem(GameObject go, int wrapIndex, int realIndex)
    {
        OrgCommet data = requestDatas[-realIndex];
        if (!dic_DataIndex_GameObjectIndex.ContainsKey(-realIndex))
        {
            dic_DataIndex_GameObjectIndex.Add(-realIndex, wrapIndex);
        }
        else
        {
            dic_DataIndex_GameObjectIndex[-realIndex] = wrapIndex;
        }

        if (-realIndex >= 0 && -realIndex < requestDatas.Count)
        {
            go.GetComponent<CommentItem>().Init(data);
        }
    }

    /// <summary>
    /// Each tab button resets to page 1, requests that tab's first page, then repaints the tabs
    /// through the matching TabNOnClick handler.
    /// </summary>
    public void SelectGoodComment(GameObject go)
    {
        currType = 0;
        currentPage = 1;
        GetOrgComments(orgId, currType, currentPage, pageRows);
        Tab1OnClick(go);
    }

    public void SelectNormalComment(GameObject go)
    {
        currType = 1;
        currentPage = 1;
        GetOrgComments(orgId, currType, currentPage, pageRows);
        Tab2OnClick(go);
    }

    public void SelectBadComment(GameObject go)
    {
        currType = 2;
        currentPage = 1;
        GetOrgComments(orgId, currType, currentPage, pageRows);
        Tab3OnClick(go);
    }

    /// <summary>
    /// Checks run in order: login, which opens the login page after 0.2 seconds, then status "0",
    /// then the static ID, then empty text and a length from 15 to 500 characters. Only after all
    /// pass does the sensitive-word check start as a coroutine that calls CheckRuleCallBack.
    /// </summary>
    void SendComment(GameObject go)
    {
        if (!UserAccountInformation.isLogin)
        {
            YXFrame.Instanse().ShowMsgBox("发表评论请先登录");
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
            Invoke("LevelInvoking", 0.2f);
            return;
        }
        if (commentStatus.Equals("0"))
        {
            YXFrame.Instanse().ShowMsgBox("您已评论");
            return;
        }
        if (ID != null)
        {
            YXFrame.Instanse().ShowMsgBox("您已评论");
            return;
        }

        string comment = Comment.value;
        if (comment==null||comment.Equals(string.Empty))  
        {
            YXFrame.Instanse().ShowMsgBox("评论内容不能为空");
            return;
        }
        if (Comment.value.Length < 15)
        {
            YXFrame.Instanse().ShowMsgBox("请输入15字以上内容");
            return;
        }
        if (Comment.value.Length > 500)
        {
            YXFrame.Instanse().ShowMsgBox("最多输入500字");
            return;
        }
        StartCoroutine(StringRule.CheckRule(Comment.value, CheckRuleCallBack));
    }

    void LevelInvoking()
    {
        ObletroTool.ShowLoginpage(null);
    }

    void CheckRuleCallBack()
    {
        // A true StringRule.result means the text was flagged, so nothing is sent.
        if (StringRule.result == true)
        {
            YXFrame.Instanse().ShowMsgBox("包含敏感词汇!");
            return;
        }
        else
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("pid", UserAccountInformation.id);
            data.Add("cot", Comment.value);
            data.Add("o", environment.currIndex);
            data.Add("s", service.currIndex);
            data.Add("q", quality.currIndex);
            data.Add("c", valueOfMonety.currIndex);
            data.Add("oid", orgId);
            // The four star selectors' currIndex values are sent as the ratings. ID is set right
            // after posting to block repeat sends; both failure handlers clear it so the user can
            // retry.
            Http.Post<ResultModel>(string.Empty, "comment/addOrg.do", data, SendCommentCallBack, s => { Debug.LogWarning(s); ID = null; }, s => { Debug.LogWarning(s); ID = null; }, false);
            ID = orgId;
        }
    }

    /// <summary>
    /// A successful post marks the organization as commented, reloads page 1 of the current tab and
    /// locks the input through CheckStatus.
    /// </summary>
    void SendCommentCallBack(ResultModel result)
    {
        YXFrame.Instanse().ShowMsgBox("评论成功");
        Comment.value = string.Empty;
        commentStatus = "0";
        commentStatusChanged = true;
        currentPage = 1;
        GetOrgComments(orgId, currType, 1, pageRows);
        CheckStatus();
    }

    public void Tab1OnClick(GameObject go)
    {
        currType = 0;
        ChangeTab();
    }

    public void Tab2OnClick(GameObject go)
    {
        currType = 1;
        ChangeTab();
    }

    public void Tab3OnClick(GameObject go)
    {
        currType = 2;
        ChangeTab();
    }

    /// <summary>
    /// Tabs and TabLabel are indexed by currType and must be the same length; the selected tab
    /// shows child 1 with the highlight colour, others show child 0 in grey.
    /// </summary>
    public void ChangeTab()
    {
        for (int i = 0; i < Tabs.Length; i++)
        {
            if (i == currType)
            {
                Tabs[i].transform.GetChild(1).gameObject.SetActive(true);
                Tabs[i].transform.GetChild(0).gameObject.SetActive(false);
                TabLabel[i].color = new Color32(81, 210, 190, 255);
                continue;
            }
            Tabs[i].transform.GetChild(1).gameObject.SetActive(false);
            Tabs[i].transform.GetChild(0).gameObject.SetActive(true);
            TabLabel[i].color = new Color32(181, 181, 181, 255);
        }
    }

    /// <summary>
    /// Picks one of four input states in order: not logged in, status "0", status "1" with ID set,
    /// or open for input; the first three disable the box's collider and swap Confirm for
    /// ConfirmDisabled.
    /// </summary>
    void CheckStatus()
    {
        if (!UserAccountInformation.isLogin)
        {
            Comment.defaultText = "发表评论请先登录";
            Comment.gameObject.GetComponent<BoxCollider>().enabled = false;
            Confirm.SetActive(false);
            ConfirmDisabled.SetActive(true);
        }
       else if (commentStatus.Equals("0"))
        {
            Comment.defaultText = "您已评论";
            Comment.gameObject.GetComponent<BoxCollider>().enabled = false;
            Confirm.SetActive(false);
            ConfirmDisabled.SetActive(true); ;
        }
       else if (commentStatus.Equals("1") && ID != null)
       {
           P.LogGreen("ID: " + ID);
           Comment.defaultText = "您已评论";
           Comment.gameObject.GetComponent<BoxCollider>().enabled = false;
           Confirm.SetActive(false);
           ConfirmDisabled.SetActive(true); ;
       }
       else
       {
           Comment.defaultText = "请最少输入15字，最多500字";
           Comment.gameObject.GetComponent<BoxCollider>().enabled = true;
           Confirm.SetActive(true);
           ConfirmDisabled.SetActive(false);
       }
    }

    /// <summary>
    /// Returns that endpoint path only if a comment was posted while this page was open, otherwise
    /// null.
    /// </summary>
    public override List<string> BeforeClose()
    {
        if (commentStatusChanged)
        {
            return new List<string> { "organization/listInfo.do" };
        }
        return null;
    }
}
