/*
 * Drives one row of a fans list. SetInfo copies a Fan record into the labels, picks which follow
 * button shows and registers the click handlers, so it must run before any tap can reach them. The
 * person id it keeps is what the follow and unfollow posts and the jump to the space page send.
 * Each post turns its button's collider off, and the success or failure callbacks turn colliders
 * back on, so a button carries one request at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class FanItem : MonoBehaviour {

	[HideInInspector]
	public Fan FanData;
	
	public UITexture PhotoTexture;
	public UILabel name;
	public UILabel yiAge;
	public UILabel Rank;
	public UILabel time;
	public UILabel duration;
	
	public GameObject AttBtn;
	public GameObject CalAttBtn;
	
	private MineFans pageScript;
	private long id;


	void Start () {
	}

	public void SetInfo(Fan data, MineFans scrpit){
		// isAtt 0 shows only CalAttBtn, 1 shows only AttBtn and 2 shows neither; any other value
		// leaves both buttons as they were.
		switch (data.isAtt) {
		case 0:
			AttBtn.SetActive(false);
			CalAttBtn.SetActive(true);
			break;
		case 1:
			AttBtn.SetActive(true);
			CalAttBtn.SetActive(false);
			break;
		case 2:
			AttBtn.SetActive(false);
			CalAttBtn.SetActive(false);
			break;
		default:
			break;
		}
		
		// personId must hold a value, since Value on an empty nullable throws before any label is
		// filled.
		this.id = data.personId.Value;
		FanData = data;
		pageScript = scrpit;
		name.text = FanData.name;
		yiAge.text = FanData.yiAge;
		
		if(!FanData.rank.HasValue){
			Rank.text = "0";
		} else{
			Rank.text = FanData.rank.ToString();
		}
		
		if(FanData.duration.HasValue){
			// Duration is in milliseconds and is cut to whole hours by integer division, so
			// 7,200,000 ms gives 2 hours; a missing duration leaves the label untouched.
			duration.text = "Lv" + GetLv((int)(FanData.duration.Value / 1000 / 3600));
		}
		
		// Handlers are assigned, not added, so calling SetInfo again on a reused row replaces
		// them.
		UIEventListener.Get(AttBtn).onClick = AttBtnClick;
		UIEventListener.Get(CalAttBtn).onClick = CalBtnClick;
		UIEventListener.Get(PhotoTexture.gameObject).onClick = JumpToSpace;
	}
	/// <summary>
	/// 根据用户时长计算等级
	/// </summary>
	/// <param name="Hours">用户时长/1000/3600</param>
	private string GetLv(int Hours){
		// The level is the largest i with 0+1+...+i not above Hours. For 7, time goes 7, 6, 4, 1
		// and then -3 at i=4, so the level is 3; for 6 it reaches 0 at i=3, also 3. Zero gives 0,
		// and a negative value skips the loop and gives 0.
		int lv = 0;
		int time = Hours;
		for(int i = 0; i <= Hours; i++){
			time -= i;
			if(time < 0 )
			{
				lv = i - 1;
				break;
			}
			else if(time == 0)
			{
				lv = i;
				break;
			}
		}
		return lv.ToString();
	}

	private void JumpToSpace(GameObject go){
		if ( UserAccountInformation.isLogin) {
			Dictionary<string, object> hashtable = new Dictionary<string, object>();
			hashtable.Add("id", id);
			PageJump.ToPage ("Mine/MySpace",hashtable);
		}else{
			YXFrame.Instanse().ShowMsgBox("请先登录");
			SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
			// Invoke finds LevelInvoking by its string name, so renaming that method stops the
			// login page from opening.
			Invoke ("LevelInvoking",0.2f);
			return;
		}
	}

	private void LevelInvoking(){
		ObletroTool.ShowLoginpage();
	}
	/// <summary>
	///  关注 
	/// </summary>
	private void AttBtnClick(GameObject go){
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
		// The collider stays off until the request answers, which blocks repeat taps.
		AttBtn.GetComponent<BoxCollider> ().enabled = false;
		Dictionary<string, object> hashtable = new Dictionary<string, object>();
		hashtable.Add("attentionId",id);
		Http.Post<ResultModel> (string.Empty, "attention/payAttention.do", hashtable, AttSuccessCallBack, _FailCallback, _ErrCallback);
	}
	/// <summary>
	/// 取消关注
	/// </summary>
	private void CalBtnClick(GameObject go){
		Debug.LogError("calbtn");
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
		CalAttBtn.GetComponent<BoxCollider> ().enabled = false;
		Dictionary<string, object> hashtable = new Dictionary<string, object>();
		hashtable.Add("attentionId",id);
		Http.Post<ResultModel> (string.Empty, "attention/cancelAttention.do", hashtable, CalAttSuccessCallBack, _FailCallback, _ErrCallback);
	}
	/// <summary>
	///关注成功回调函数 
	/// </summary>
	/// <param name='result'>
	/// Result.
	/// </param>
	private void AttSuccessCallBack(ResultModel result){
		// Only the newly shown cancel button gets its collider back; AttBtn's collider stays off
		// while hidden until an unfollow succeeds.
		AttBtn.SetActive(false);
		CalAttBtn.SetActive(true);
		CalAttBtn.GetComponent<BoxCollider> ().enabled = true;

	}
	/// <summary>
	/// 取消关注成功回调
	/// </summary>
	/// <param name="result"></param>
	private void CalAttSuccessCallBack(ResultModel result){
		AttBtn.SetActive(true);
		CalAttBtn.SetActive(false);
		AttBtn.GetComponent<BoxCollider> ().enabled = true;

	}
	/// <summary>
	/// 请求失败
	/// </summary>
	/// <param name="message">Message.</param>
	void _FailCallback(string message)
	{
		// A null message skips the box but still reaches the lines that re-enable both colliders.
		if(message!=null)
		{
			Debug.LogWarning(message);
			if(this.gameObject != null)
				YXFrame.Instanse().ShowMsgBox(message);
		}
		// The button tapped can be tapped again.
		AttBtn.GetComponent<BoxCollider> ().enabled = true;
		CalAttBtn.GetComponent<BoxCollider> ().enabled = true;
	}
	/// <summary>
	/// 请求错误
	/// </summary>
	/// <param name="message">Message.</param>
	void _ErrCallback(string message)
	{
		if(message!=null)
		{
			Debug.LogWarning(message);
			if(this.gameObject != null)
				YXFrame.Instanse().ShowMsgBox(message);
		}
		AttBtn.GetComponent<BoxCollider> ().enabled = true;
		CalAttBtn.GetComponent<BoxCollider> ().enabled = true;
	}
}
