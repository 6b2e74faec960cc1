/*
 * Shows one activity's details page: OnOpen builds the top and bottom bars, reads the activity id
 * and posts a detail request, and GetActivityDetailCallBack then fills labels, the timeline
 * layout, a row of student photos and the sign-up button state from the reply. Depending on the
 * activity's phase, the lower list shows either poster images split from a comma string or a paged
 * video list that UIListRefresh extends one page at a time. Buttons that leave for the apply or
 * payment page set refreshFlag, so OnEnable reloads the details when this page is shown again.
 * BeforeClose reports which endpoints changed while the page was open.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ActivityDetail : YXPage
{
    public GameObject Title;
    public GameObject News;
    public GameObject LoginLeftTime;
    public GameObject Process;
    public GameObject StudyList;
    public GameObject PostList;
    public GameObject MovieList;
    public GameObject Comment;

    public UIScrollView PostListScrollView;
    public GameObject postGrid;

    public UIScrollView MovieListScrollVIew;
    public GameObject MovieGrid;

    public GameObject StudyListScrollView;
    public GameObject StudyListLeftBtn;
    public GameObject StudyListRightBtn;
    private Vector3 StudyListCurrentPos;

    public GameObject StartSign;
    public GameObject CommentBtn;

    public GameObject HeadPhotoPrefab;
    public GameObject MovieItemPrefab;
    public GameObject PostPrefab;

    public UILabel TitleNameLabel;
    public UILabel NewsNumLabel;
    public UILabel LoginLeftTimeMonthLabel;
    public UILabel LoginLeftTimeDaysLabel;
    public UILabel CommentNumLabel;
    public UILabel StudyListLabel;

    public UILabel LoginStartTimeMonth;
    public UILabel LoginStartTimeDay;
    public UILabel LoginStartHight;
    public UILabel LoginEndTimeDay;

    public UILabel GoingStartTimeMonth;
    public UILabel GoingStartTimeDay;
    public UILabel GoingStartHight;
    public UILabel GoingEndTimeDay;

    public UILabel EndTimeMonth;
    public UILabel EndTimeDay;
    public UILabel EndTimeHeight;

    private PlatActivityDetail activityDetailData;
    private long activityId;

    /// <summary>
    /// Paging state for the video list: page is 1-based and reset in OnOpen, rows is the page size
    /// sent to the server, and Total is the server's full count, which isEnd compares against rows
    /// * page.
    /// </summary>
    private int page;
    private int rows;
    private int Total;
    private List<UIListItemDataStruct> UIDatalist;
    private UIListItemDataStruct uiListItemDataStruct;
    public MovieList uiList;
    private List<ActivityVideo> videoList;
    private GameObject loadingObj;
    private bool loadingFinishedState;
    private float loadingShowTime;

    /// <summary>
    /// Set false when a detail request goes out and true once its callback finishes, so
    /// UIListRefresh does not fetch another video page while the details are still being loaded.
    /// </summary>
    private bool GetMovieListFinished = true;

    private string platTelNumber = "4000000000";
    private ActivityBottomBar bottomBar;

    private bool refreshFlag = false;

    /// <summary>
    /// Layout positions for the Process, StudyList and Comment blocks; SetProcess picks one of the
    /// three sets from the time phase and the activity phase.
    /// </summary>
    private Vector3 LoginProcessPos = new Vector3(0f, -257f, 0f);
    private Vector3 LoginStudyListPos = new Vector3(0f, -293f, 0f);
    private Vector3 LoginCommentPos = new Vector3(0f, -440f, 0f);

    private Vector3 GoingProcessPos = new Vector3(0f, -165f, 0f);
    private Vector3 GoingStudyListPos = new Vector3(0f, -218f, 0f);
    private Vector3 GoingCommentPos = new Vector3(0f, -365f, 0f);

	private Vector3 processPos3 = new Vector3(0f,-237f,0f);
	private Vector3 studyListPos3 = new Vector3(0f,-273f,0f);
	private Vector3 commentPos3 = new Vector3(0f,-410f,0f);

    private long studyId;
    private bool isNeedReash = false;

    private TopShare topShare;
    private TopBtnCollection tBC;

    /// <summary>
    /// Runs each time the page becomes active; it reloads only after a sign-up or payment button
    /// set refreshFlag, and clears the flag so the next activation does not reload again.
    /// </summary>
    void OnEnable()
    {
        if (refreshFlag)
        {
            GetActivityDetail();
            refreshFlag = false;
        }
    }

    /// <summary>
    /// Bar children are added before any request, because GetActivityDetailCallBack writes to
    /// topShare and bottomBar and would fail if they were still unset.
    /// </summary>
    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopBtnBack");
        topShare = AddTopBarChild("TopShare").GetComponentInChildren<TopShare>();
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("活动详情");

        bottomBar = AddBottomBarChild("ActivityBottomBar").GetComponent<ActivityBottomBar>();
        bottomBar.SetName("电话咨询", "报名");

        // Both scroll panels are anchored to the bottom bar so their visible area ends where the
        // bar begins.
        UIPanel itemsScrollView =  PostListScrollView.GetComponent<UIPanel>();
        UIPanel movieScrollView = MovieListScrollVIew.panel;
        itemsScrollView.bottomAnchor.target = pageRoot.YXBottombar.transform;
        itemsScrollView.bottomAnchor.Set(1, 0);
        movieScrollView.bottomAnchor.target = pageRoot.YXBottombar.transform;
        movieScrollView.bottomAnchor.Set(1, 0);

        // The left bottom button passes platTelNumber to the native "Phone" function.
        UIEventListener.Get(bottomBar.LeftBtn).onClick = delegate(GameObject go)
        {
            UIRootInit.rootInstance.CallAndroidFunction("Phone", platTelNumber);
        };

        EnabledScrollView(false);
        // data must hold a boxed long under "id"; unboxing a boxed int with this cast throws
        // InvalidCastException, and a null data throws before any request is made.
        activityId = (long) data["id"];
        GetActivityDetail();

        UIEventListener.Get(CommentBtn).onClick = delegate(GameObject go)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("activityId", activityId);
            PageJump.ToPage("Activity/PinLunPage", dic);
        };

        UIEventListener.Get(News).onClick = delegate(GameObject go)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("activityId", activityId);
            PageJump.ToPage("Activity/ActivityTimer/ActivityTimerShaft", dic);
            // The tip is hidden after a tap, and it is also hidden at open until SetData finds a
            // news count above zero.
            News.transform.Find("Tip").gameObject.SetActive(false);
        };
        News.transform.Find("Tip").gameObject.SetActive(false);

        // Paging and the list helper are set here, after GetActivityDetail is called, which works
        // only because the detail reply arrives asynchronously, before any video page is fetched.
        page = 1;
        rows = 30;
        Total = 0;
        UIDatalist = new List<UIListItemDataStruct>();
        uiList.Init(this, 182, 18);
        uiList.SetPrefab(MovieItemPrefab, 1, rows, true, 20);
        GameObject tBCObj = AddTopBarChild("TopBtnCollection");
        // The collection button is shown only to logged-in users, and tBC stays null otherwise,
        // which BeforeClose checks before asking whether the collection state changed.
        if (UserAccountInformation.isLogin)
        {
            tBCObj.SetActive(true);
            tBC = tBCObj.transform.GetChild(0).GetComponent<TopBtnCollection>();
            tBC.GetCollectionState(activityId,2);
        }
        else
        {
            tBCObj.SetActive(false);
        }
    }

    /// <summary>
    /// The detail request is posted for the current activityId; the reply goes to
    /// GetActivityDetailCallBack, and failures go to the shared FailCallback and ErrCallback.
    /// </summary>
    private void GetActivityDetail()
    {
        Dictionary<string,object> param = new Dictionary<string, object>();
        param.Add("activityId",activityId);

        Http.Post<PlatActivityDetail>(string.Empty, "activity/listInfo.do", param,
            this.GetActivityDetailCallBack, this.FailCallback, this.ErrCallback);
        GetMovieListFinished = false;
    }

    /// <summary>
    /// Order matters here: SetProcess must run before SetData, and ShowStudyList and SetList read
    /// the same activityDetailData that is stored on the first line.
    /// </summary>
    private void GetActivityDetailCallBack(PlatActivityDetail result)
    {
        activityDetailData = result;
        topShare.contentText="星河推荐活动："+result.activity.title;
        SetProcess(activityDetailData.timePhase);
        ShowStudyList();
        SetData();
        SetList(activityDetailData.activity.phase);

        // The button state is chosen in this order: regState 2 means already signed up; otherwise
        // any timePhase other than 0 closes sign-up; otherwise regState 0 opens the apply page,
        // regState 1 opens the unpaid order, and any other value shows signed up.
        if (activityDetailData.regState == 2)
        {
            bottomBar.SetName("电话咨询", "已报名");
            bottomBar.SetSelectState(true);
        }
        else
        {
            if (activityDetailData.timePhase != 0)
            {
                bottomBar.SetName("电话咨询", "停止报名");
                bottomBar.SetSelectState(true);
            }
            else
            {
                if (activityDetailData.regState == 0)
                {
                    // Assigning onClick replaces the earlier handler instead of adding one, so
                    // reloads through OnEnable do not stack several jump handlers on the button.
                    UIEventListener.Get(bottomBar.RightBtn).onClick = delegate(GameObject go)
                    {
                        if (UserAccountInformation.isLogin)
                        {
                            Dictionary<string, object> dic = new Dictionary<string, object>();
                            dic.Add("activity", activityDetailData.activity);
                            dic.Add("regState", activityDetailData.regState);
                            dic.Add("orgList", activityDetailData.orgList);
                            dic.Add("pageType", 1L);
                            PageJump.ToPage("Activity/ApplyActivity/ApplyActivity", dic);
                            // Set after the jump so that when this page becomes active again,
                            // OnEnable fetches fresh details and the new registration or payment
                            // state is shown.
                            refreshFlag = true;
                        }
                        else
                        {
                            YXFrame.Instanse().ShowMsgBox("请先登录");
                            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
                            // The login page opens after a 0.2 second delay, by method name
                            // through Invoke, so the message box and button sound come first.
                            Invoke("LevelInvoking", 0.2f);
                        }
                    };
                }
                else if (activityDetailData.regState == 1)
                {
                    bottomBar.SetName("电话咨询", "未支付");
                    UIEventListener.Get(bottomBar.RightBtn).onClick = delegate(GameObject go)
                    {
                        if (UserAccountInformation.isLogin)
                        {
                            Dictionary<string, object> dic = new Dictionary<string, object>();
                            dic.Add("sn", activityDetailData.sn);
                            dic.Add("title", activityDetailData.activity.title);
                            dic.Add("amount", activityDetailData.activity.amount);
                            // The type is a boxed int here, while pageType on the apply page is a
                            // boxed long, so any reader on the other page must unbox each with its
                            // own type.
                            dic.Add("type", 1);
                            dic.Add("activityId", activityId);
                            PageJump.ToPage("Payment/OrderInfo", dic);
                            refreshFlag = true;
                        }
                        else
                        {
                            YXFrame.Instanse().ShowMsgBox("请先登录");
                            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
                            Invoke("LevelInvoking", 0.2f);
                        }
                    };
                }
                else
                {
                    bottomBar.SetName("电话咨询", "已报名");
                    bottomBar.SetSelectState(true);
                }
            }
        }
        // Re-enables UIListRefresh paging only after every step above has run.
        GetMovieListFinished = true;
    }

    void LevelInvoking()
    {
        ObletroTool.ShowLoginpage();
    }

    /// <summary>
    /// Requests one page of videos using the current page and rows; UIListRefresh raises page
    /// before calling this for later pages.
    /// </summary>
    private void GetActivityVideoList()
    {
        Dictionary<string,object> param = new Dictionary<string, object>();
        param.Add("activityId",activityId);
        param.Add("rows",rows);
        param.Add("page",page);
        Http.Post<ActivityVideoModel>(string.Empty, "activityVideo/listApp.do", param,
            this.GetActivityVideoListCallBack, this.FailCallback, this.ErrCallback);
    }

    private void GetActivityVideoListCallBack(ActivityVideoModel result)
    {
        if(result == null)
        {
            return;
        }
        // total is a nullable count; .Value throws if the server leaves it out.
        videoList = result.rows;
        Total = result.total.Value;

        // UIDatalist holds only the page just received, since uiList.AddData receives the new rows
        // together with the full total.
        UIDatalist.Clear();

        for (int i = 0; i < videoList.Count; i++)
        {
            uiListItemDataStruct = new UIListItemDataStruct();
            uiListItemDataStruct.img = videoList[i].img;
            uiListItemDataStruct.data = videoList[i];
            UIDatalist.Add(uiListItemDataStruct);
        }
        // The third argument is true only for page 1, which tells the list helper whether this is
        // the first page or a later one to be added.
        uiList.AddData(UIDatalist, result.total.Value, page == 1 ? true : false);
    }

    private void SetData()
    {
        TitleNameLabel.text = activityDetailData.activity.title;
        // The tip and count are set only when news is above zero, and neither is reset here, so an
        // earlier count stays on screen after a reload that reports zero.
        if (activityDetailData.news > 0 )
        {
            News.transform.Find("Tip").gameObject.SetActive(true);
            NewsNumLabel.text = activityDetailData.news.ToString();
        }
        if (activityDetailData.activity.labelStar == 0)
        {
            StartSign.SetActive(true);
        }
        else
        {
            StartSign.SetActive(false);
        }
        // The label joins the comment count with a fixed suffix, for example 12 gives "12条评论".
        CommentNumLabel.text = activityDetailData.commentsCount+"条评论";

        // Each timeline stage shows the month of its own start time, with the day of that start
        // time set on two labels; the end-day label shows the day of the next stage's start.
        LoginStartTimeMonth.text = TimeUtil.GetMonthNum(activityDetailData.activity.timeReg) + "月";
        LoginStartTimeDay.text = TimeUtil.GetDayNum(activityDetailData.activity.timeReg)+"";
        LoginStartHight.text = TimeUtil.GetDayNum(activityDetailData.activity.timeReg)+"";
        LoginEndTimeDay.text = TimeUtil.GetDayNum(activityDetailData.activity.timeRace)+"";

        GoingStartTimeMonth.text = TimeUtil.GetMonthNum(activityDetailData.activity.timeRace) + "月";
        GoingStartTimeDay.text = TimeUtil.GetDayNum(activityDetailData.activity.timeRace) + "";
        GoingStartHight.text = TimeUtil.GetDayNum(activityDetailData.activity.timeRace) + "";
        GoingEndTimeDay.text = TimeUtil.GetDayNum(activityDetailData.activity.timeResult) + "";


        EndTimeMonth.text = TimeUtil.GetMonthNum(activityDetailData.activity.timeResult) + "月";
        EndTimeDay.text = TimeUtil.GetDayNum(activityDetailData.activity.timeResult) + "";
        EndTimeHeight.text = TimeUtil.GetDayNum(activityDetailData.activity.timeResult) + "";
    }

    /// <summary>
    /// timeparse picks the layout: 0 uses the Login positions, or the third set when the activity
    /// phase is not 0, and shows the countdown; 1 and 2 use the Going positions and only differ in
    /// which timeline toggle is turned on. Any other value leaves the blocks where they were and
    /// the countdown hidden.
    /// </summary>
    private void SetProcess(int timeparse)
    {
        LoginLeftTime.SetActive(false);
        if (timeparse == 0)
        {
            Process.transform.localPosition = LoginProcessPos;
            StudyList.transform.localPosition = LoginStudyListPos;
            Comment.transform.localPosition = LoginCommentPos;
            
			if(activityDetailData.activity.phase!=0)
			{
				Process.transform.localPosition = processPos3;
            	StudyList.transform.localPosition = studyListPos3;
            	Comment.transform.localPosition = commentPos3;
			}

            LoginStartTimeDay.gameObject.GetComponent<UIToggle>().value = true;
            LoginLeftTime.SetActive(true);
            // Hours are split into whole days and leftover hours: for example 50 hours gives 2 and
            // 2. Zero or negative hours leaves both labels at 0.
            Int64 hours = TimeUtil.GetAllHours(activityDetailData.time);
            Int64 monthDays = 0;
            Int64 tailDays = 0;
            if (hours > 0)
            {
                monthDays = hours / (24);
                tailDays = hours % 24;
            }
            LoginLeftTimeMonthLabel.text = monthDays.ToString();
            LoginLeftTimeDaysLabel.text = tailDays.ToString();
        }
        if (timeparse == 1)
        {
            Process.transform.localPosition = GoingProcessPos;
			StudyList.transform.localPosition = GoingStudyListPos;
			Comment.transform.localPosition = GoingCommentPos;
            GoingStartTimeDay.gameObject.GetComponent<UIToggle>().value = true;
        }
        if (timeparse == 2)
        {
            Process.transform.localPosition = GoingProcessPos;
			StudyList.transform.localPosition = GoingStudyListPos;
			Comment.transform.localPosition = GoingCommentPos;
            EndTimeDay.gameObject.GetComponent<UIToggle>().value = true;
        }
    }

    /// <summary>
    /// Phase 0 shows the poster grid from the detail data, with no further request. Phases 1 and 2
    /// both show the video list and start fetching its current page. Any other value changes
    /// nothing.
    /// </summary>
    private void SetList(byte parse)
    {
        if (parse == 0)
        {
            PostList.SetActive(true);
            MovieList.SetActive(false);
            MovieListScrollVIew.gameObject.SetActive(false);
            ShowPostList();
        }
        if (parse == 1)
        {
            PostList.SetActive(false);
            MovieList.SetActive(true);
            MovieListScrollVIew.gameObject.SetActive(true);
            GetActivityVideoList();
        }
        if (parse == 2)
        {
            PostList.SetActive(false);
            MovieList.SetActive(true);
            MovieListScrollVIew.gameObject.SetActive(true);
            GetActivityVideoList();
        }
    }

    private void ShowPostList()
    {
        // Returns early when the poster list is inactive, so SetList must activate PostList before
        // calling this.
        if(!PostList.activeSelf)
        {
            return;
        }
        // Split always returns at least one element, so an empty imgs string yields one empty
        // entry, and one tile is still created and asked to load it.
        string[] imgArr = activityDetailData.activity.imgs.Split(',');

        // Rebuilds only when there are more images than tiles already in the grid; for example,
        // three images against three existing tiles keeps the current grid as it is.
        if(imgArr.Length <= postGrid.transform.childCount)
        {
            return;
        }

        ObletroTool.ClearChildren(postGrid);
        for (int i = 0; i < imgArr.Length; i++)
        {
            GameObject newPic = NGUITools.AddChild(postGrid, PostPrefab);
            newPic.GetComponent<UIDragScrollView>().scrollView = PostListScrollView;
            // Repositioning after each new child keeps the grid laid out as it grows; the image
            // itself loads later through the coroutine.
            postGrid.GetComponent<UIGrid>().Reposition();

            UITexture tex = newPic.GetComponent<UITexture>();
            StartCoroutine(DownLoadPic.GetImg(imgArr[i], tex, null,null));
        }
    }

    /// <summary>
    /// A rank list takes priority over recent sign-ups. One ranked entry is shown centred as the
    /// champion. Several are laid out left to right, 87 units apart from x = -174, so the first
    /// five land at -174, -87, 0, 87 and 174. A reload first drops the photos shown before.
    /// </summary>
    private void ShowStudyList()
    {
        // Both the child objects and the StudyList component's cache are cleared, because AddCache
        // below records every new photo and a reload would otherwise keep stale entries.
        ObletroTool.ClearChildren(StudyListScrollView);
        StudyListScrollView.GetComponent<StudyList>().ClearCache();
        // A non-null but empty rankList takes the ranked branch, shows the multi-entry label and
        // adds no photos, and the recent sign-ups are not shown.
        if (activityDetailData.rankList != null)
        {
            if (activityDetailData.rankList.Count == 1)
            {
                StudyListLabel.text = "冠军";

                GameObject picParent = NGUITools.AddChild(StudyListScrollView, HeadPhotoPrefab);
                picParent.transform.localPosition = new Vector3(0, 0, 0);
                picParent.GetComponent<UIDragScrollView>().scrollView = StudyListScrollView.GetComponent<UIScrollView>();
                StudyListScrollView.GetComponent<StudyList>().AddCache(picParent);

                // The download starts only for a non-empty URL; without it the prefab's default
                // image stays.
                if (activityDetailData.rankList[0].img != null && activityDetailData.rankList[0].img != string.Empty)
                {
                    StartCoroutine(DownLoadPic.GetImg(activityDetailData.rankList[0].img,
                        picParent.transform.GetChild(0).gameObject.GetComponentInChildren<UITexture>(), null, null));
                }
                // The user id is stored as the name of the photo's first child, and JumpToSpace
                // reads it back from there when the photo is tapped.
                picParent.transform.GetChild(0).name = activityDetailData.rankList[0].id.ToString();
                UIEventListener.Get(picParent).onClick = JumpToSpace;
            }
            else
            {
                StudyListLabel.text = "前十名";
                for (int i = 0; i < activityDetailData.rankList.Count; i++)
                {
                    GameObject picParent = NGUITools.AddChild(StudyListScrollView, HeadPhotoPrefab);
                    picParent.transform.localPosition = new Vector3(-174 + i * 87, 0, 0);
                    picParent.GetComponent<UIDragScrollView>().scrollView = StudyListScrollView.GetComponent<UIScrollView>();
                    StudyListScrollView.GetComponent<StudyList>().AddCache(picParent);

                    if (activityDetailData.rankList[i].img != null && activityDetailData.rankList[i].img != string.Empty)
                    {
                        StartCoroutine(DownLoadPic.GetImg(activityDetailData.rankList[i].img,
                            picParent.transform.GetChild(0).gameObject.GetComponentInChildren<UITexture>(), null, null));
                    }
                    picParent.transform.GetChild(0).name = activityDetailData.rankList[i].id.ToString();
                    UIEventListener.Get(picParent).onClick = JumpToSpace;
                }
            }
        }
        else
        {
            StudyListLabel.text = "最近报名的学生";
            // With no sign-up list the label is still set, and the row stays empty after the clear
            // above.
            if (activityDetailData.regList == null)
            {
                return;
            }
            for (int i = 0; i < activityDetailData.regList.Count; i++)
            {
                GameObject picParent = NGUITools.AddChild(StudyListScrollView, HeadPhotoPrefab);
                picParent.transform.localPosition = new Vector3(-174 + i * 87, 0, 0);
                picParent.GetComponent<UIDragScrollView>().scrollView = StudyListScrollView.GetComponent<UIScrollView>();
                StudyListScrollView.GetComponent<StudyList>().AddCache(picParent);

                if (activityDetailData.regList[i].img != null && activityDetailData.regList[i].img != string.Empty)
                {
                    StartCoroutine(DownLoadPic.GetImg(activityDetailData.regList[i].img,
                        picParent.transform.GetChild(0).gameObject.GetComponentInChildren<UITexture>(), null, null));
                }
                picParent.transform.GetChild(0).name = activityDetailData.regList[i].id.ToString();
                UIEventListener.Get(picParent).onClick = JumpToSpace;
            }
        }
    }

    /// <summary>
    /// Parses the id stored in the first child's name as an int and widens it to long for the space
    /// page; an id outside the int range makes int.Parse throw. Users who are not logged in get the
    /// same message and delayed login jump as the sign-up button.
    /// </summary>
    private void JumpToSpace(GameObject go)
    {
        if(UserAccountInformation.isLogin)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("id", (long)(int.Parse(go.transform.GetChild(0).name)));
            PageJump.ToPage("Mine/MySpace", dic);
        }
        else
        {
            YXFrame.Instanse().ShowMsgBox("请先登录");
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
            Invoke("LevelInvoking", 0.2f);
        }
    }

    /// <summary>
    /// Reports more pages only when the server gave a positive total beyond the rows already
    /// requested: with rows 30 and Total 75, pages 1 and 2 are not the end (30 and 60 are below 75)
    /// but page 3 is (90). A total of 0 always counts as the end.
    /// </summary>
    public override bool isEnd()
    {
        if(Total > 0 && (rows * page < Total))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A None state means the list wants the next page: it fetches only when isEnd is false and no
    /// detail reload is running. Any other state is passed to ShowLoading.
    /// </summary>
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
            {
                return;
            }
            else
            {
                if (GetMovieListFinished)
                {
                    page++;
                    GetActivityVideoList();
                }
            }
        }
        else
        {
            ShowLoading(loadingState);
        }
    }

    /// <summary>
    /// 显示底部加载完毕
    /// </summary>
    private void ShowLoading(LoadingStateEnum state)
    {
        // The finished banner is shown at most once for this page's lifetime, since
        // loadingFinishedState is set here and never cleared; the banner object is created on
        // first use under the object found by the name "YXBottombar".
        if(state == LoadingStateEnum.LoadAll && !loadingFinishedState)
        {
            if (loadingObj == null)
            {
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                loadingObj.transform.localPosition = new Vector3(0, 30, 0);
            }
            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";
            loadingFinishedState = true;
            // HideLoading runs two seconds later by method name; loadingObj exists by then because
            // it was created or reused just above.
            Invoke("HideLoading", 2f);
        }
    }

    private void HideLoading()
    {
        loadingObj.SetActive(false);
    }

    /// <summary>
    /// Remembers that the payment log endpoint changed while this page was open, so BeforeClose can
    /// report it.
    /// </summary>
    public override void UpdateInterface(List<string> list)
    {
        if(list.Contains("payLog/my.do"))
        {
            isNeedReash = true;
        }
    }

    /// <summary>
    /// Returns the endpoints to refresh after closing: the payment log if one was reported here,
    /// and the collection list if the collection button's state changed. Returns null instead of an
    /// empty list when there is nothing to report.
    /// </summary>
    public override List<string> BeforeClose()
    {
        List<string> listStr = new List<string>();
        if (isNeedReash)
        {
            listStr.Add("payLog/my.do");
        }
        if (tBC!=null&&tBC.CollectStatedChanged())
        {
            listStr.Add("my/colAct.do");
        }
        if(listStr.Count>0)
        {
            return listStr;
        }
        return null;
    }
}
