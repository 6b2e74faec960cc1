/*
 * Lists the interview places handed in as "orgPlace" and sorts them nearest first. After 0.5 s it
 * gives the whole list to placeUIList as one page. isEnd treats that first page as complete, so
 * only the "加载完毕" notice remains for refresh calls. ShowLoading and Update share
 * loadingFinishedState and loadingShowTime to show that notice for two seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class InterviewPlaceList : YXPage
{
    public GameObject ItemContainer;
    public GameObject PlaceItem;
    public PlaceUIList placeUIList;
    int page;
    int rows;
    int Total;
    private List<UIListItemDataStruct> UIDatalist;
    private UIListItemDataStruct uiListItemDataStruct;
    //Loading,全部加载完成
    private GameObject loadingObj;
    private bool loadingFinishedState;
    private float loadingShowTime;

    List<OrgPlace> orgList;
    public double tempDouble;

    void Update()
    {
        // The "加载完毕" notice hides itself once its time has run out.
        if (this.loadingFinishedState)
        {
            this.loadingShowTime -= Time.deltaTime;
            if (this.loadingShowTime <= 0)
            {
                this.loadingObj.SetActive(false);
                this.loadingFinishedState = false;
            }
        }
    }
    public override void OnOpen(Dictionary<string, object> data = null)
    {
        this.AddTopBarChild("TopBtnBack");
        this.AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("选择活动面试地点");

        // The "orgPlace" key must exist, and DistanceSort needs the list to be non-null.
        if ((List<OrgPlace>)data["orgPlace"] != null)
        {
            orgList = (List<OrgPlace>)data["orgPlace"];
            Total = orgList.Count;

        }


        page = 1;
        // page and rows only feed isEnd and SetPrefab; all places are added at once regardless of
        // rows.
        rows = 40;
        this.UIDatalist = new List<UIListItemDataStruct>();
        this.placeUIList.Init(this.gameObject.GetComponent<InterviewPlaceList>(), 183);
        this.placeUIList.SetPrefab(this.PlaceItem, 1, rows);
        this.uiListItemDataStruct = new UIListItemDataStruct();
        DistanceSort();
        Invoke("DoPost", 0.5f);
    }
    private void DistanceSort()
    {
        for (int i = 0; i < orgList.Count; i++)
        {
            // Fills each place's distance field through the out argument before sorting.
            ObletroTool.GetOrgDistance(orgList[i].longitude, orgList[i].latitude, out orgList[i].distance);
        }
        for (int i = 0; i < orgList.Count; i++)
        {
            // Bubble sort, ascending by distance. Each pass moves the farthest remaining place to
            // the end, and equal distances keep their order. Example: 5, 2, 9 becomes 2, 5, 9
            // after the first pass.
            for (int j = 0; j < orgList.Count - i - 1; j++)
            {
                if (orgList[j + 1].distance < orgList[j].distance)
                {
                    OrgPlace tempOrgPlace = orgList[j + 1];
                    orgList[j + 1] = orgList[j];
                    orgList[j] = tempOrgPlace;
                }
            }
        }
    }
    private void DoPost()
    {
        for (int i = 0; i < orgList.Count; i++)
        {

            uiListItemDataStruct.img = orgList[i].img;
            uiListItemDataStruct.data = orgList[i];
            this.UIDatalist.Add(this.uiListItemDataStruct);
        }
        // page == 1 marks this as the first load to the list.
        this.placeUIList.AddData(this.UIDatalist, this.Total, page == 1);
    }


    public override bool isEnd()
    {
        // Example: Total 12 gives 1*40 >= 12, so true. Total 0 gives false, as does Total 55.
        bool isEnd = page * rows >= Total && Total > 0;
        return isEnd;
    }

    /// <summary>
    /// UIList加载数据
    /// </summary>
    /// <param name="loadingState">Loading多种状态</param>
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {

        // A plain refresh returns early at the end; any other state goes to ShowLoading, which
        // acts only on LoadAll.
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
            {
                return;
            }
        }
        else
        {
            this.ShowLoading(loadingState);
        }

    }
    private void ShowLoading(LoadingStateEnum state)
    {

        // While the "加载完毕" notice shows, a second report neither restarts its time nor adds
        // another.
        if (state == LoadingStateEnum.LoadAll && !loadingFinishedState)
        {
            if (this.loadingObj == null)
            {
                // Created once under the bottom bar object, 20 pixels up, then reused.
                this.loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"),
                 ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                this.loadingObj.transform.localPosition = new Vector3(0, 20, 0);
            }
            this.loadingObj.SetActive(true);
            this.loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";

            //开启消失定时器
            this.loadingFinishedState = true;
            // Update hides the notice after 2 seconds.
            this.loadingShowTime = 2;
        }
    }
}
