/*
 * Loads an activity list from the server in pages of requestRows items and feeds each successful
 * page to a PictureList. PreOpen reads the activity type, builds the title bar and list, and
 * schedules the first request. Scroll refreshes arrive through UIListRefresh, which advances the
 * page and requests it unless a request is already in flight. Both callbacks clear that in-flight
 * flag, and failure steps the page back. Once every row is loaded, a "loaded" label is shown and
 * Update hides it after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityPictureListPage : YXPage {

	private const int requestRows = 50;

	/// <summary>
	/// 列表容器
	/// </summary>
	public GameObject listContainer;

	/// <summary>
	/// 列表子项容器
	/// </summary>
	public GameObject itemPrefabContainer;

	/// <summary>
	/// Gets each successful page's rows appended in arrival order; this class never clears it.
	/// </summary>
	private List<UIListItemDataStruct> requestDatas = new List<UIListItemDataStruct> ();

	//当前加载页码
	private int currmentPage = 1;

	//正在加载中的状态标识
	private bool isRequestList = false;

	
	GameObject loadingObj;
	//加载完毕的提示消息
	bool loadingObjShowFinishedState = false; 
	float loadingObjShowTime = 0;

	/// <summary>
	/// Stays null until the first successful response, so isEnd reports false before any total is
	/// known.
	/// </summary>
	private int? dataTotalCount = null;

	private int type = 1;



	/// <summary>
	/// Counts down the display time set in ShowLoading and hides the label when it reaches zero.
	/// </summary>
	void Update(){
		if (loadingObjShowFinishedState) {
			loadingObjShowTime -= Time.deltaTime;
			if (loadingObjShowTime <= 0) {
				loadingObj.SetActive (false);
				loadingObjShowFinishedState = false;
			}
		}
	}

	#region Override method

	public override bool PreOpen(Dictionary<string, object> data = null){
		if (data != null && data.ContainsKey ("type")) {
			this.type = (int)data ["type"];
		}

		// 添加标题栏
		AddTopBarChild ("TopBtnBack");
		AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle (GetTitle());

		//设置列表容器和子项容器
		PictureList list = this.listContainer.GetComponent<PictureList> ();
		list.Init (this, 374, 60);
		list.SetPrefab (this.itemPrefabContainer, 1, requestRows, true, 20);

		this.currmentPage = 1;
        // Invoke finds the method by its string name, so renaming RequestList without updating
        // this string stops the first load.
        this.Invoke("RequestList", 0.02f);
		return true;
	}

    private string GetTitle()
    {
        if (type == 1)
        {
            return "我要当童星";
        }
        else if (type == 2)
        {
            return "艺术生训练营";
        }
        // Any type other than 1 or 2 passes a null title to SetTitle.
        return null;

    }

    #endregion

    #region delegate method
    /// <summary>
    /// 请求列表
    /// </summary>
    private void RequestList() {
        isRequestList = true;
        //发起请求
        ObletroTool.RequestActivityList(type, currmentPage, requestRows, RequestSuccCallback, true, RequestErrorOrFail, RequestErrorOrFail);
	}

    /// <summary>
    /// 请求失败或出错响应
    /// </summary>
    private void RequestErrorOrFail(string message)
    {
        // Clearing the flag lets the next scroll refresh start another request, for the failed
        // page again.
        isRequestList = false;
        if (currmentPage > 1)
        {
            currmentPage--;
        }
    }

    /// <summary>
    /// 请求成功响应
    /// </summary>
    private void RequestSuccCallback(ActivityListModel result)
    {
        isRequestList = false;
        // A non-1 result returns without changing the stored total or the list.
        if (result.result != 1)
        {
            return;
        }
        dataTotalCount = result.total;

        // Rows are sorted within this page only, so order across pages follows request order.
        result.rows.Sort(new ActivityListSortRegular());
        List<UIListItemDataStruct> lastRequestList = new List<UIListItemDataStruct>();
        for (var i = 0; i < result.rows.Count; i++) {

            var tempData = new UIListItemDataStruct ();
            tempData.data = result.rows[i];
            tempData.img = result.rows[i].img;
            lastRequestList.Add (tempData);
        }
        requestDatas.AddRange (lastRequestList);
        PictureList list = this.listContainer.GetComponent<PictureList> ();
        if (list != null) {
            // The last argument is true only for page 1.
            list.AddData(lastRequestList, result.total.Value, currmentPage == 1);
        }
        
	}
	#endregion

	#region public

	/// <summary>
	/// 判断列表请求是否结束
	/// </summary>
	public override bool isEnd() {
		// With a total of 120 and 50 rows per page, page 2 gives 100 < 120 (not ended) and page 3
		// gives 150 >= 120 (ended); a total of 0 never counts as ended.
		if (dataTotalCount != null && currmentPage * requestRows >= dataTotalCount.Value && dataTotalCount.Value > 0) {
			//已全部加载
			return true;
		}else{
            return false;
        }
	}

    /// <summary>
    /// 列表刷新
    /// </summary>
    /// <param name="loadingState"></param>
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        if (loadingState == LoadingStateEnum.None)
        {
            if (isEnd())
            {
                ShowLoading(LoadingStateEnum.LoadAll);
            }
            else
            {
                if (!isRequestList)
                {
                    isRequestList = true;
                    // The page is advanced before the request, and RequestErrorOrFail undoes it if
                    // the request fails.
                    currmentPage++;
                    RequestList();
                }
            }
        }
        else
        {
            ShowLoading(loadingState);
        }
    }
    #endregion

    #region private

    private void ShowLoading(LoadingStateEnum state)
    {

        if (state == LoadingStateEnum.LoadAll)
        {
            // Skipped while the label is already counting down, so repeated refreshes do not
            // restart the two-second timer.
            if (loadingObjShowFinishedState == false)
            {
                if (loadingObj == null)
                {
                    // Created once under the object named YXBottombar and reused on later calls.
                    loadingObj = NGUITools.AddChild(GameObject.Find("YXBottombar"), ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
                    loadingObj.transform.localPosition = new Vector3(0, 20, 0);
                }
                loadingObj.SetActive(true);
                loadingObj.GetComponentInChildren<UILabel>().text = "加载完毕";
                loadingObjShowFinishedState = true;
                loadingObjShowTime = 2;
            }
        }
    }


    #endregion
}
