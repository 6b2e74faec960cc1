/*
 * Collect button for one item. GetCollectionState records the item id and type and, 0.2 s later,
 * asks collects/collects.do whether the user already collected it. A click adds or deletes the
 * collection depending on isCollected, and each success updates the sprite and shows a message.
 * The first state reply is kept in startCollectState so CollectStatedChanged reports whether the
 * state now differs from that first reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopBtnCollection : MonoBehaviour
{
	private Collect _collect;
	private bool isCollected;
	private long _relationId;
	private int _type;
	/// <summary>
	/// Collected state from the first state reply, compared with isCollected by
	/// CollectStatedChanged.
	/// </summary>
	bool startCollectState;
	YXPageRoot pageRoot;
	//用于判断是否第一次获取收藏状态
	bool firstGetState = true;
	/**0 大教室  1 音频 2 视频 5 资讯 **/
	
	void Start ()
	{
		firstGetState = true;
		pageRoot = this.GetComponentInParent<YXPageRoot>();
	}
	
	
	/// <summary>
	/// Deleting sends _collect.id, which is set only by a state reply with rows, so a delete relies
	/// on an earlier state query or add having succeeded.
	/// </summary>
	void  OnClick ()
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		if (this.isCollected) {
			CollectDel ();
		} else {
			CollectAdd ();
		}
	}
	
	void ShowCollectState ()
	{
		if (this.isCollected) {
			gameObject.GetComponent<UISprite> ().spriteName = "图标-试听-收藏";
		} else {
			gameObject.GetComponent<UISprite> ().spriteName = "图标-试听-未收藏";
		}	
	}
	
	public void GetCollectionState (long relationId, int type)
	{
		this._relationId = relationId;
		this._type = type;
		this.Invoke("DoRequestCollect",0.2f);
	}
	
	private void DoRequestCollect ()
	{
		Dictionary<string,object> param = new Dictionary<string,object> ();
		param ["personId"] = UserAccountInformation.id;
		param ["relationId"] = this._relationId;
		param ["type"] = this._type;
		
		Http.Post<CollectHttpGetModel> (string.Empty, "collects/collects.do", param, CollectsSuccCallback, FailCallback, ErrCallback);
	}

	private void CollectsSuccCallback (CollectHttpGetModel result)
	{
		// An empty reply leaves isCollected and the sprite unchanged; this callback never sets
		// them to false.
		if (result.rows != null && result.rows.Count > 0) {
			this._collect = result.rows [0];
			this.isCollected = true;
			this.ShowCollectState ();
		}
		// Only the first reply sets startCollectState; Start also resets firstGetState.
		if(firstGetState)
		{
			firstGetState = false;
			startCollectState = isCollected;
		}
	}
	
	public void CollectAdd ()
	{
		Debug.Log (this._relationId);
		Dictionary<string,object> param = new Dictionary<string,object> ();
		param ["personId"] = UserAccountInformation.id;
		param ["relationId"] = this._relationId;
		param ["type"] = this._type;
		Http.Post<CollectHttpGetModel> (string.Empty, "collects/collectsadd.do", param, CollectsAddSuccCallback, FailCallback, ErrCallback);
	}
	
	private void CollectsAddSuccCallback (CollectHttpGetModel result)
	{
		// Re-querying fetches the new record so _collect holds the id that CollectDel sends.
		GetCollectionState(_relationId,_type);
		this.isCollected = true;
		this.ShowCollectState ();
		YXFrame.Instanse().ShowMsgBox("收藏成功");
	}
	
	public void CollectDel ()
	{
		Debug.Log (this._collect.id);
		Dictionary<string,object> param = new Dictionary<string,object> ();
		param ["ids"] = this._collect.id;
		Http.Post<CollectHttpGetModel> (string.Empty, "collects/collectsdelete.do", param, CollectsDelSuccCallback, FailCallback, ErrCallback);
	}


	private void CollectsDelSuccCallback (CollectHttpGetModel result)
	{
		this.isCollected = false;
		this.ShowCollectState ();
		YXFrame.Instanse().ShowMsgBox("取消收藏");
	}

	protected void ErrCallback (string message)
	{
		if (message !=null)
		{
			Debug.LogWarning (message);
		}
		else
		{
			Debug.LogError ("message is null");
		}

	}
	
	protected void FailCallback (string message)
	{
		Debug.LogWarning (message);
	}
	
	public bool CollectStatedChanged()
	{
		// True when the current state differs from the first reply's.
		return startCollectState == isCollected ? false:true;
	}
}
