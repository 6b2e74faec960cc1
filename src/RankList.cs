/*
 * Page showing the 趣学排名 list. OnOpen sets up the top bar and RankUIList with page 1 and 50 rows,
 * and 0.5 s later posts to person/findRank.do. The reply's rows are wrapped as list item data and
 * handed to runkUIList in one batch. Refresh requests from the list stop at isEnd, a LoadAll state
 * shows a one-time finished label, and a my/myIndex.do refresh request received while open is
 * passed on when the page closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankList : YXPage
{
	public GameObject RankItem;

	public RankUIList runkUIList;

	int page;

	int rows;

	int Total;

	List<UIListItemDataStruct> UIDatalist;

	UIListItemDataStruct uiListItemDataStruct;

	GameObject loadingObj;
	bool loadingFinishedState = false;
	float loadingShowTime = 0;

	//趣学排名
	List<Fan> list;
	bool isReash = false;

	public double tempDouble;
	public override void OnOpen (Dictionary<string, object> data = null)
	{
		//初始化TopBar
		AddTopBarChild("TopBtnBack");
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("趣学排名");

		//初始化UI列表
		page = 1;
		rows = 50;
		Total = 50;
		UIDatalist = new List<UIListItemDataStruct> ();
		runkUIList.Init (this, 183, 0);
		runkUIList.SetPrefab (RankItem, 1, rows, true, 20);
		uiListItemDataStruct = new UIListItemDataStruct ();

		//获取趣学排名
		this.Invoke ("DoPost", 0.5f);
	}


	private void DoPost(){
		Http.Post<MineFansModel>(string.Empty,"person/findRank.do",null,GetRankListCallBack,FailCallback,ErrCallback,true);
	}

	/// <summary>
	/// 趣学排名的回调
	/// </summary>
	/// <param name="result">Result.</param>
	/// 
	private void GetRankListCallBack(MineFansModel result){
		list = result.rows;

		for (int i = 0;i < list.Count; i++) {
			uiListItemDataStruct.img = list [i].img;
			uiListItemDataStruct.data = list [i];
			UIDatalist.Add (uiListItemDataStruct);
		}
		// Total stays 50 whatever the reply holds; page == 1 is passed to AddData as its last
		// argument.
		runkUIList.AddData (UIDatalist, Total,page == 1);
	}

	public override bool isEnd ()
	{
		// With the values from OnOpen, 1 * 50 >= 50 and Total > 0, so this returns true; a Total
		// of 0 always gives false.
		bool r = this.page * this.rows >= this.Total && this.Total > 0;
		return r;
	}

	public override void UIListRefresh (LoadingStateEnum loadingState = LoadingStateEnum.None)
	{
		if (loadingState == LoadingStateEnum.None) {
			if (this.isEnd()) {
				return;
			}
		} else {
			this.ShowLoading (loadingState);
		}
	}

	void ShowLoading (LoadingStateEnum state)
	{
		if (state == LoadingStateEnum.LoadAll) {
			// loadingFinishedState makes this run only once; the loading item is created under
			// YXBottombar on first use and reused after that.
			if (!loadingFinishedState) {
				if (loadingObj == null) {
					loadingObj = NGUITools.AddChild (GameObject.Find ("YXBottombar"), ResourcesManager.LoadResource<GameObject> ("CommonPrefabs/LoadingItems"));
					loadingObj.transform.localPosition = new Vector3 (0f, 20f, 0f);
				}
				loadingObj.SetActive (true);
				loadingObj.GetComponentInChildren<UILabel> ().text = "加载完毕";
				loadingFinishedState = true;
				loadingShowTime = 2f;
			}
		}
	}





	/// <summary>
	/// 层切换前的页面数据刷新
	/// </summary>
	/// <param name="list">页面路径列表</param>
	public override void UpdateInterface(List<string> list)
	{
		// Records that my/myIndex.do needs a refresh so BeforeClose can pass that path on.
		if(list != null && list.Contains("my/myIndex.do"))
		{
			this.isReash = true;
		}
	}

	/// <summary>
	/// 关闭页面前，返回一个页面数组，传递页面路径给需要刷新的页面
	/// </summary>
	/// <returns></returns>
	public override List<string> BeforeClose()
	{
		List<string> list = new List<string>();
		if (this.isReash)
		{
			list.Add("my/myIndex.do");
		}
		return list;
	}
}
