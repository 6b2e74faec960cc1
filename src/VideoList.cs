/*
 * Shows a paged video list under a header video. OnOpen sets up the header texture, the list and
 * the paging state, then posts the first request. The first response's first video becomes the
 * header (image, title bar and click target) and is left out of the list; the rest of that page,
 * and each row of later pages, go to VideoUIList. UIListRefresh advances the page while isEnd
 * allows it, and a LoadAll state shows a "loaded all" bar that Update hides after two seconds.
 * VideoUIList sizes the visible window, decides when to prefetch and fills each row from a
 * VideoInfo.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class VideoList : YXPage
{

    private UITexture TopTexture;

    public GameObject VideoItem;
    public VideoUIList uiList;
    private List<VideoInfo> videoList;
    private int page;
    private int rows;
    private int Total;
    private List<UIListItemDataStruct> UIDatalist;
    private UIListItemDataStruct uiListItemDataStruct;

    private bool isFirst = false;
    private GameObject zhezhao;
    private VideoInfo info;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopBtnBack");

        TopTexture = this.transform.FindChild("TopVideoTexture").FindChild("TopTexture").GetComponent<UITexture>();
        // The overlay stays hidden until the header image has downloaded.
        zhezhao = TopTexture.transform.parent.FindChild("zhezhao").gameObject;
        zhezhao.SetActive(false);
        UIEventListener.Get(TopTexture.gameObject).onClick = TopTextureClick;

        videoList = new List<VideoInfo>();
        // Blank until the first response, so an early header tap sends this blank record's path
        // and title.
        info = new VideoInfo();

        page = 1;
        rows = 40;
        Total = 0;
        UIDatalist = new List<UIListItemDataStruct>();

        isFirst = true;

        uiList.Init(this.gameObject.GetComponent<VideoList>(), 182, 0);
        uiList.SetPrefab(VideoItem, 1, rows, true, 20);
        Invoke("DoPost", 0.35f);
    }

    private void Update()
    {
        // Counts down the two seconds set by ShowLoading, then hides the bar once.
        if (loadingFinishedState)
        {
            loadingShowTime -= Time.deltaTime;
            if (loadingShowTime <= 0)
            {
                loadingObj.SetActive(false);
                loadingFinishedState = false;
            }
        }
    }

    private void DoPost()
    {
        Dictionary<string, object> paramDic = new Dictionary<string, object>();
        paramDic.Add("page", page);
        paramDic.Add("rows", rows);

        Http.Post<VideoInfoModel>(string.Empty, "video/listVideo.do", paramDic, VideoInfoSuccessCallBack, FailCallback, ErrCallback);
    }

    private void VideoInfoSuccessCallBack(VideoInfoModel result)
    {
        videoList = result.rows;
        // Total counts the header video too, so isEnd compares against all rows, not only the
        // listed ones.
        Total = (int)result.total;

        if (result == null)
            return;

        // Cleared on every response, so AddData only receives the new page's items.
        UIDatalist.Clear();

        //第一次请求数据赋值顶部视频信息
        if (isFirst)
        {

            try
            {
                if (videoList[0].topImg != null)
                    StartCoroutine(DownLoadPic.GetImg(videoList[0].topImg, TopTexture, () => TopTextureSucessBack()));

                if (videoList[0].title != null)
                    AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle(videoList[0].title);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.Message);
            }

            info = videoList[0];

            // Starts at 1 because index 0 went to the header.
            for (int i = 1; i < videoList.Count; i++)
            {
                uiListItemDataStruct = new UIListItemDataStruct();
                uiListItemDataStruct.img = videoList[i].img;
                uiListItemDataStruct.data = videoList[i];
                UIDatalist.Add(uiListItemDataStruct);
            }
            isFirst = false;
        }
        else
        {
            for (int j = 0; j < videoList.Count; j++)
            {
                uiListItemDataStruct = new UIListItemDataStruct();
                uiListItemDataStruct.img = videoList[j].img;
                uiListItemDataStruct.data = videoList[j];
                UIDatalist.Add(uiListItemDataStruct);
            }


        }
        // The last argument is true only for page 1.
        uiList.AddData(UIDatalist, (int)result.total, page == 1);

    }

    private void TopTextureClick(GameObject go)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("url", info.path);
        dic.Add("title", info.title);
        YXFrame.Instanse().ToPage("WebPage", dic, true);
    }

    private void TopTextureSucessBack()
    {
        zhezhao.SetActive(true);
    }

    public override bool isEnd()
    {
        // E.g. Total 95 with 40 rows: page 2 gives 80, not ended; page 3 gives 120, ended. While
        // Total is 0 the list never counts as ended.
        bool isE = (page * rows >= Total && Total > 0);
        return isE;
    }


    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
                return;

            // Advanced before posting, so DoPost sends the new page number.
            page++;
            DoPost();
        }
        else
        {
            ShowLoading(loadingState);
        }
    }

    GameObject loadingObj;
    bool loadingFinishedState = false; //是否处于已加载完状态
    float loadingShowTime;

    private void ShowLoading(LoadingStateEnum state)
    {
        // Only the LoadAll state does anything, and only while the bar is not already counting
        // down.
        if (state == LoadingStateEnum.LoadAll && !loadingFinishedState)
        {
            if (loadingObj == null)
            {
                // Created once on first use under the bottom bar and reused afterwards.
                loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                loadingObj.transform.localPosition = new Vector3(0, 20, 0);
            }

            loadingObj.SetActive(true);
            loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";

            //加载完标志设为true
            loadingFinishedState = true;
            loadingShowTime = 2f;
        }

    }
}

public class VideoUIList : UIList
{
    private VideoInfo info;

    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo topAndBottombar = (gameObject.transform.parent).GetComponent<YXPageInfo>();
        float panelCurrmentY = panel.transform.localPosition.y;
        float showHeight = FrameConst.screenHeight - topAndBottombar.topbarHeight - topAndBottombar.bottombarHeight;
        // Until the panel has moved 362 units from its start, the part not yet moved is
        // subtracted: moved 100 gives 262 less height.
        if (panelCurrmentY - panelStartY < 362)
        {
            showHeight = FrameConst.screenHeight - topAndBottombar.topbarHeight - topAndBottombar.bottombarHeight - 362 + (panelCurrmentY - panelStartY);
        }
        // Whole rows, plus one when more than 15 units are left over, e.g. height 1000 with 202
        // per row gives 4 rows and 192 left, so 5.
        int count = (int)showHeight / (oneItemHeight + oneItemVDistance);
        if (Mathf.Abs(showHeight - count * (oneItemHeight + oneItemVDistance)) > 15)
        {
            count++;
        }
        return count;
    }

    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        // True when fewer than half a page of items lie past the first visible row, e.g. 40 items,
        // start row 25, lineItemCount 1, searchRows 40: 40 - 1 - 25 = 14 < 20.
        return (requestDatas.Count - 1 - screenShowStartIndex * lineItemCount) < searchRows / 2;
    }


    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        info = (VideoInfo)data;
        if (info.title != null)
            itemFrefab.transform.FindChild("title").GetComponent<UILabel>().text = info.title;

        if (info.detail != null)
            itemFrefab.transform.FindChild("detail").GetComponent<UILabel>().text = info.detail;

        // A null field leaves that label's existing text unchanged.
        if (info.period != null)
            itemFrefab.transform.FindChild("period").GetComponent<UILabel>().text = "第" + info.period + "期";

        // The yyy pattern pads the year to at least three digits, so four-digit years print in
        // full.
        itemFrefab.transform.FindChild("publishTime").GetComponent<UILabel>().text = TimeUtil.GetDateTime(info.publishTime).ToString("yyy-MM-dd");

        // The click handler sits on the item's parent, not on the item itself.
        itemFrefab.transform.parent.GetComponent<VideoItemClick>().SetUrl(info.title, info.path);
    }
}
