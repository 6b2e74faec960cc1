/*
 * Lists an activity's comments in pages of 50 and lets the user post new ones through a bottom
 * send bar. PreOpen reads the activity id, points the send bar back at this page and initialises
 * the list, then RequestList loads page 1 after a short delay. Scrolling calls UIListRefresh for
 * further pages, and isRequestList keeps that path to one request at a time. A failed request
 * steps the page back. A successful post reloads from page 1, which clears the stored rows and
 * replaces the list content.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Activity_Pinlun : YXPage
{
	private const int requestRows = 50;
	
	public GameObject listContainer;
	public GameObject itemPrefabContainer;
	public GameObject emptylabel;
	
	/// <summary>
	/// Stays null if PreOpen got no "activityId". In that case SendPinLun returns without posting.
	/// </summary>
	private long? activityId;
	private GameObject loadingObj;
	private bool loadingObjShowFinishedState;
	private float loadingObjShowTime;
	
	private bool isRequestList;
	private int currmentPage = 1;
	
	private List<UIListItemDataStruct> requestDatas = new List<UIListItemDataStruct> ();
	
	/// <summary>
	/// Stays null until the first successful reply. Comparisons with null are false, so isEnd
	/// returns false until a total is known.
	/// </summary>
	private int? dataTotalCount;
	
	private BottomSendMessageCtrl bottomBarScript;
	
	public long? GetActivityId ()
	{
		return activityId;
	}
	
	void Update ()
	{
		if (loadingObjShowFinishedState) {
			loadingObjShowTime -= Time.deltaTime;
			if (loadingObjShowTime <= 0) {
				loadingObj.SetActive (false);
				loadingObjShowFinishedState = false;
			}
		}
	}

	
	public override bool PreOpen (Dictionary<string, object> data = null)
	{
		if (data != null && data.ContainsKey ("activityId")) {
			activityId = (long?)data ["activityId"];
		}
		AddTopBarChild ("TopBtnBack");
		AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ("评论");
		
		bottomBarScript = AddBottomBarChild ("BottomSendMessageCtrl").GetComponent<BottomSendMessageCtrl> ();
		bottomBarScript.SetTargetPage (this);
		
		PinlunList_UIList uilist = listContainer.GetComponent<PinlunList_UIList> ();
		uilist.Init (this, 183, 0);
		uilist.SetPrefab (itemPrefabContainer, 1, requestRows, true, 20);
		currmentPage = 1;
		// Invoke finds RequestList by its name string, so the method name and this string must
		// match.
		Invoke ("RequestList",0.02f);
		return true;
	}
	
	private void RequestList ()
	{
		isRequestList = true;
		ObletroTool.RequestActivityPinlun (activityId, currmentPage, requestRows,RequestSuccCallback,false,RequestErrorOrFail,RequestErrorOrFail);
	}

	
	public void SendPinLun (string message)
	{
		if (activityId == null) {
			return;
		}
		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add ("aid", activityId);
		data.Add ("cot", message);
		Http.Post<ResultModel> (string.Empty, "comment/addActivity.do", data, SendPinlunSuccCallback);
	}
	
	private void  SendPinlunSuccCallback (ResultModel result)
	{
		YXFrame.Instanse ().ShowMsgBox ("评论成功");
		// Resetting to page 1 makes RequestSuccCallback clear requestDatas and tells the list to
		// replace its rows, so the new comment shows in a fresh list.
		currmentPage = 1;
		RequestList ();
	}
	
	private void RequestErrorOrFail (string message)
	{
		isRequestList = false;
		// The next scroll asks for the failed page again.
		if (currmentPage > 1) {
			currmentPage--;
		}
	}
	
	private void RequestSuccCallback (ActivityPinlunModel result)
	{
		isRequestList = false;
		if (result.result != 1) {
			return;
		}
		if (currmentPage == 1) {
			requestDatas.Clear ();
		}
		dataTotalCount = result.total;
		
		// Every successful reply passes its state on to the send bar.
		bottomBarScript.SetState (result.state);
		
		List<UIListItemDataStruct> list = new List<UIListItemDataStruct> ();
		for (int i =0; i < result.rows.Count; i++) {
			UIListItemDataStruct tmp = new UIListItemDataStruct ();
			ActivityPinlunModel.ActivityPinLunItemData item = result.rows [i];
			// Floors count down from the total across pages. With total 120, page 1 row 0 gets 120
			// and row 49 gets 71. On page 2, requestDatas already holds 50 rows, so row 0 gets 70.
			// The rows are only added to requestDatas after this loop.
			item.floor = (int)dataTotalCount - requestDatas.Count - i;
			tmp.data = result.rows [i];
			tmp.img = result.rows [i].img;
			list.Add (tmp);
		}
		requestDatas.AddRange (list);
			
		PinlunList_UIList uilist = listContainer.GetComponent<PinlunList_UIList> ();
		if (uilist != null) {
			uilist.AddData (list, (int)result.total, currmentPage == 1);
		}
	}
	
	public override bool isEnd ()
	{
		// With a total of 120, page 2 gives 100 < 120 and page 3 gives 150 >= 120, which is the
		// end.
		return currmentPage * requestRows >= dataTotalCount && dataTotalCount > 0;
	}
	
	public override void UIListRefresh (LoadingStateEnum loadingState = LoadingStateEnum.None)
	{
		if (loadingState == LoadingStateEnum.None) {
			if (isEnd ()) {
				return;
			}
			if (isRequestList == false) {
				// The flag is set before the page is incremented, so a second scroll event
				// arriving before the reply cannot skip a page.
				isRequestList = true;
				currmentPage++;
				RequestList ();
			}
		} else {
			ShowLoading (loadingState);
		}
	}
	
	private void ShowLoading (LoadingStateEnum state)
	{
		if (state == LoadingStateEnum.LoadAll) {
			if (!loadingObjShowFinishedState) {
				if (loadingObj == null) {
					loadingObj = NGUITools.AddChild (GameObject.Find ("YXBottombar"), ResourcesManager.LoadResource<GameObject> ("CommonPrefabs/LoadingItems"));
					loadingObj.transform.localPosition= new Vector3(0,80,0);
				}
				loadingObj.SetActive (true);
				loadingObj.GetComponentInChildren<UILabel> ().text = "加载完毕";
				loadingObjShowFinishedState = true;
				loadingObjShowTime = 2;
			}
		}
	}
	
	public override void UIListCurrmentLowPosition (Vector3 p)
	{
		// Places the empty label at the low position the list reports.
		emptylabel.transform.localPosition = p;
	}
}
