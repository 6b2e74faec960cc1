/*
 * Drives one row of a vote list. Tapping the photo or the opus label opens a detail page with the
 * row's activity and player ids, and the vote button posts a vote for that same pair. After a
 * successful post it shows a message and asks the parent VotePage to reload, so the refreshed data
 * decides the button's state.
 */
using System.Collections.Generic;
using UnityEngine;

public class VotePageItem : MonoBehaviour
{
	[HideInInspector]
	public long? playerId;

	[HideInInspector]
	public long activityId;

	public UITexture Photo;

	public UILabel lab_name;

	public UILabel lab_voteNum;

	public UILabel lab_ranking;

	public GameObject btn_vote;

	public GameObject lab_Opus;

	private BoxCollider bc;

	private VotePage votePage;

	[HideInInspector]
	public int isVote = 1;

	private void Start()
	{
		UIEventListener.Get(btn_vote).onClick = Btn_voteOnClick;
		UIEventListener.Get(Photo.gameObject).onClick = PhotoOnClick;
		UIEventListener.Get(lab_Opus).onClick = Lab_OpusOnClick;
		bc = btn_vote.GetComponent<BoxCollider>();
		// Looked up once here; OnSuccCallback uses it without a null check.
		votePage = GetComponentInParent<VotePage>();
	}

	private void Lab_OpusOnClick(GameObject go)
	{
		PageJump.ToPage("Activity_XuanshouXiangqingPage", new Dictionary<string, object> { { "activityId", activityId }, { "playerId", playerId } }, false, true);
	}

	private void PhotoOnClick(GameObject go)
	{
		PageJump.ToPage("Activity_XuanshouXiangqingPage", new Dictionary<string, object> { { "activityId", activityId }, { "playerId", playerId } }, false, true);
	}

	private void Btn_voteOnClick(GameObject go)
	{
		// The collider is switched off before the request to block repeat taps, and nothing in
		// this class turns it back on.
		bc.enabled = false;
		Http.Post<ResultModel>(string.Empty, "activity/vote.do", new Dictionary<string, object>
		{
			{ "activityId", activityId },
			{ "playerId", playerId }
		}, OnSuccCallback);
	}

	private void OnSuccCallback(ResultModel result)
	{
		YXFrame.Instanse().ShowMsgBox("投票成功");
		votePage.HttpPost();
	}
}
