/*
 * Shows one loading item under the YXBottombar object for list pages: a loading message that stays
 * until HiddenLoading or the next finished message, or a finished message that Update hides on its
 * own after a set number of seconds. The item is created on first use and reused after that.
 */
using UnityEngine;

/// <summary>
/// 列表页加载显示加载中，加载完毕状态
/// </summary>
public class UIListPageShowLoading : MonoBehaviour
{
	//加载显示的物体
	private GameObject loadingObj;
	//加载完毕停留2秒以上
	private bool loadingObjShowFinishedState=false;
	/// <summary>
	/// Seconds left before the finished message is hidden; counted down in Update.
	/// </summary>
	private float loadingObjShowTime=0;
	private float onceTime  =2;
	private void Update(){
		if (loadingObjShowFinishedState && loadingObj!=null) {
				loadingObjShowTime-=Time.deltaTime;
				if(loadingObjShowTime<=0){
						loadingObj.SetActive(false);
						loadingObjShowFinishedState=false;
				}
		}	
	}

	/// <summary>
	/// pos is used only when the item is first created, so later calls keep its position; s always
	/// replaces the finished display time.
	/// </summary>
	public void ShowLoading(LoadingStateEnum state,int pos,int s=2){
		onceTime = s;
			if (state == LoadingStateEnum.LoadAll) {
				// While a finished message is still counting down, another LoadAll call neither
				// restarts the countdown nor changes anything else.
				if(!loadingObjShowFinishedState){	
					if (loadingObj == null) {
							loadingObj=NGUITools.AddChild(GameObject.Find("YXBottombar"),ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
							loadingObj.transform.localPosition=new Vector3(0,pos,0);
					}
					loadingObj.SetActive(true);
					loadingObj.GetComponentInChildren<UILabel>().text="加载完毕";
					loadingObjShowFinishedState=true;
					loadingObjShowTime=onceTime;
				}
			}else{
					if (loadingObj == null) {
						loadingObj=NGUITools.AddChild(GameObject.Find("YXBottombar"),ResourcesManager.LoadResource<GameObject>("CommonPrefabs/LoadingItems"));
						loadingObj.transform.localPosition=new Vector3(0,pos,0);
					}
					loadingObj.SetActive(true);
					loadingObj.GetComponentInChildren<UILabel>().text ="加载中...";
					// Leaving the finished state stops Update from hiding the loading message.
					loadingObjShowFinishedState=false;
			}
	}

	public void HiddenLoading(){
			if (loadingObj != null) {
				loadingObjShowTime=0;
				loadingObj.SetActive(false);
				loadingObjShowFinishedState=false;
			}	
	}
}
