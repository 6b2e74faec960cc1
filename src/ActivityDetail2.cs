/*
 * Shows one activity's details and sets up the bottom action button. PreOpen builds the top and
 * bottom bars, then sends two requests: one for the activity's details and one for related
 * activities. The details callback fills the labels, time list and images. It then stores the
 * result and the end flag and asks for the user's role. The role callback picks the bottom
 * button's label, its target page and the parameters gathered in JumpPathDic. Some registration
 * states need an order number first, so a further request finishes that setup. UpdateInterface and
 * BeforeClose pass refresh keys with other pages, so the role and collection state reload after a
 * page returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ActivityDetail2 : YXPage
{
	public UITexture img;
	public UITexture imgs;
	public UILabel actName;
	public UILabel orgName;
	public UILabel address;
	public UILabel price;
	public UILabel applyState;
	public UILabel actYear;
	public UILabel clickNum;
	public UILabel shareNum;
	public UILabel collectionNum;
	public GameObject dian;
	public GameObject timePrefab;
	public GameObject similarActPrefab;
	public GameObject Vote;
	public GameObject tel;
    public UISprite activityInfo;
	public GameObject picAndTex;
	public GameObject picAndTexTitle;
	public UISprite similarRecommend;
    /// <summary>
    /// Phone number from the details response, dialled by TelClick.
    /// </summary>
    string telNum;
    string openMapParam;
	/// <summary>
	/// BottomBtnJumpPath and JumpPathDic are read by ApplyBtnClick at click time, so the button
	/// opens whatever the latest role or order callback left here.
	/// </summary>
	string BottomBtnJumpPath;
	Dictionary<string, object> JumpPathDic;
    /// <summary>
    /// Copied from the details response; 0 makes the role callback show the ended state whatever
    /// the other flags are.
    /// </summary>
    int end;
	long actId;
	TopShare topShare;
	CollectionTopBar collectionTopBar;
	ActivityDetailsBottom actDetailsBottom;
	ActivityDetailsModel resultInfo;
	UserAuthorityModel userAutInfo;
	/// <summary>
	/// Set once the collection state has been reloaded here, so BeforeClose tells the previous page
	/// to refresh its collection view.
	/// </summary>
	bool needReash = false;
    /// <summary>
    /// Order number returned by activity/pay.do.
    /// </summary>
    string sn;

    public override bool PreOpen(Dictionary<string,object> data = null)
	{
		// data must be non-null and hold an "id" entry whose boxed value is a long, since both the
		// indexer and the unboxing cast throw otherwise.
		if (data ["id"] != null)
        {
            actId = (long)data ["id"];
        }
		AddTopBarChild("TopBtnBack");
        AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ("活动详情");
		topShare = AddTopBarChild ("TopShare").GetComponentInChildren<TopShare>();
		collectionTopBar = AddTopBarChild ("CollectionTopBar").transform.GetChild(0).GetComponent<CollectionTopBar> ();
		actDetailsBottom = AddBottomBarChild ("ActivityDetailsBottom").GetComponent<ActivityDetailsBottom>();
		JumpPathDic = new Dictionary<string, object> ();
		// Guests get no collection toggle; the details callback checks activeInHierarchy before
		// using it, and UpdateInterface shows it again after a login.
		if (!UserAccountInformation.isLogin) {
			collectionTopBar.transform.parent.gameObject.SetActive (false);
		}
        // Both requests go out before base.PreOpen, and their callbacks arrive later in either
        // order.
        DoHttpPost();
        return base.PreOpen(data);
	}

    private void DoHttpPost()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("activityId", actId);
        Http.Post<ActivityDetailsModel>(string.Empty, "activity/v2/listInfo.do", data, ActDetailsSucessCallBack, FailCallback, ErrCallback);
        Http.Post<SimilaActrivityModel>(string.Empty, "activity/listRelation.do", data, SimilaActSucessCallBack, FailCallback, ErrCallback);
    }

	void ActDetailsSucessCallBack(ActivityDetailsModel result)
    {
		resultInfo = result;
        // The role request is only started from here, so end and resultInfo are always set before
        // UserAuthorSucessCallBack reads them.
        end = (int)result.end;
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add ("activityId", actId);
		Http.Post<UserAuthorityModel>(string.Empty, "activity/role.do", data, UserAuthorSucessCallBack, FailCallback, ErrCallback);
		// The news badge appears only for a non-zero count.
		if (result.news != null && result.news != 0) {
			dian.SetActive (true);
			dian.transform.FindChild ("newcount").GetComponent<UILabel> ().text = result.news.ToString();
		}
		if (result.actContact != null) {
			telNum = result.actContact;
			UIEventListener.Get(tel).onClick = TelClick;
		}
		if (result.title != null) {
			topShare.contentText = "艺讯推荐活动：" + result.title;
			topShare.actId = actId;
			actName.text = result.title;
		}
		if (collectionTopBar.gameObject.activeInHierarchy)
        {
			collectionTopBar.ShowCollectState (actId, result.colState == 1);
		}
		if (result.detailUrl != null)
        {
			UIEventListener.Get(picAndTex).onClick = PicAndTexClick;
			UIEventListener.Get(picAndTexTitle).onClick = PicAndTexClick;
		}
		if (result.timeList != null && result.timeList.Count != 0)
        {
            SetTimeList(result.timeList);
        }
		if (result.actName != null) {
			// Names longer than 13 characters are cut to 13 with "..." appended, so a 20-character
			// name shows its first 13 characters plus the dots.
			if (result.actName.Length > 13) {
				orgName.text = result.actName.Substring (0, 13) + "...";
			} else {
				orgName.text = result.actName;
			}
		}
		if (result.city != null) {
			// A city of -1 shows the nationwide label; any other value is looked up in the cached
			// city list.
			if (result.city == -1) {
				address.text = "全国";
			} else {
				foreach (object obj in UserAccountInformation.cityList) {
					// The name field loses its first character and the id field its last, so an
					// entry written as "(A,12)" gives name "A" and id 12. There is no break, so
					// the last match wins; with no match the label keeps its earlier text.
					string[] city = obj.ToString().Split(',');
					long citynum = int.Parse (city[1].Substring(0,city[1].Length -1));
					if(citynum == result.city){
						address.text = city[0].Substring (1, city[0].Length - 1);
					}
			}
		}
		}
		// A missing amount shows as 0.
		if (result.amount != null) {
			price.text = result.amount + "元";
		} else {
			price.text = "0元";
		}
		if (result.phase != null) {
			applyState.text = result.phase;
		}
		if (result.minAge != null && result.maxAge != null) {
			actYear.text = result.minAge.ToString () + "-" + result.maxAge.ToString() + "岁";
		}
		if (result.click != null) {
			clickNum.text = result.click.ToString ();
		}
		if (result.share != null) {
			shareNum.text = result.share.ToString ();
		}
		if (result.collect != null) {
			collectionNum.text = result.collect.ToString ();
		}
		if (result.img != null) {
			StartCoroutine(DownLoadPic.GetImg(result.img, img, null, null));	
		}
		if (result.imgs != null) {
			StartCoroutine(DownLoadPic.GetImg(result.imgs, imgs, null, null));	
		}
    }

	/// <summary>
	/// Lays the periods out in two columns 353 units apart and rows 36 units apart. The template
	/// itself is used for entry 0, and the others are clones. Entry 3, for example, goes to the
	/// second column (x + 353) on the second row (y - 36).
	/// </summary>
	void SetTimeList(List<TimeList> list)
    {
		GameObject obj;
        for (int i = 0; i < list.Count; i++)
        {
			if (i == 0) {
				obj = timePrefab;
			} else {
				obj = NGUITools.AddChild (timePrefab.transform.parent.gameObject, timePrefab);
				Vector3 obj_pos = obj.transform.localPosition;
				obj_pos.x = timePrefab.transform.localPosition.x + 353 * (i % 2);
				obj_pos.y = timePrefab.transform.localPosition.y - 36 * (i / 2);
				obj.transform.localPosition = obj_pos;
			}
			// The last entry becomes the bottom anchor of the info background, 27 units below it,
			// so the background grows with the list; re-enabling the widget makes NGUI pick up the
			// new anchor.
			if (i == list.Count - 1 ) {
				activityInfo.bottomAnchor.target = obj.transform;
                activityInfo.bottomAnchor.Set(0,-27);
				activityInfo.enabled = false;
				activityInfo.enabled = true;
			}
			DateTime start = TimeUtil.GetDateTime((long)list [i].start);
			// This local end is a DateTime and hides the int field of the same name inside the
			// loop.
			DateTime end = TimeUtil.GetDateTime ((long)list [i].end);
			SetTimeDate (obj, list [i].name,start.Year+"."+
				start.Month+"."+start.Day+"-"+
				end.Year+"."+
				end.Month+"."+end.Day);
		}
	}

	void SetTimeDate(GameObject obj,string msg,string time)
    {
		// The template's own label gets the period name and a colon; its child "time" gets the
		// date range.
		obj.GetComponent<UILabel>().text = msg+" :";
		obj.transform.FindChild ("time").GetComponent<UILabel> ().text = time;
	}

	void PicAndTexClick(GameObject go)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // detailUrl is a path appended to the http host of the shared Http instance.
        data.Add("url", "http://" + Http.Instance().host + resultInfo.detailUrl);
        data.Add("title", "图文详情");
		YXFrame.Instanse().ToPage("WebPage", data);
	}

    void SimilaActSucessCallBack(SimilaActrivityModel result)
    {
        // With no related rows, the template is left untouched and nothing is laid out.
        if (result.rows != null && result.rows.Count != 0)
        {
			if (similarActPrefab != null) {
				similarActPrefab.SetActive (true);
			}
			GameObject obj;
            for (int i = 0; i < result.rows.Count; i++)
            {
				if (i == 0) {
					obj = similarActPrefab;
				} else {
					obj = NGUITools.AddChild (similarActPrefab.transform.parent.gameObject, similarActPrefab);
					Vector3 obj_pos = obj.transform.localPosition;
					obj_pos.x = similarActPrefab.transform.localPosition.x;
					// Unlike x, y is absolute, not offset from the template: row i sits at -228 *
					// i, so row 2 is at -456.
					obj_pos.y = -228 * i;
					obj.transform.localPosition = obj_pos;
				}
				if (obj != null) {
					obj.GetComponent<SimilarActItemInfo> ().SetItemDate (result.rows [i]);
				}
				// As in SetTimeList, the last row becomes the bottom anchor of the recommend
				// background.
				if (i == result.rows.Count - 1) {
					similarRecommend.bottomAnchor.target = obj.transform;
	                similarRecommend.bottomAnchor.Set(0,0);
					similarRecommend.enabled = false;
					similarRecommend.enabled = true;
				}
			}
        }
    }

	void UserAuthorSucessCallBack(UserAuthorityModel result)
    {
		userAutInfo = result;
		// Cleared on each role response, because UpdateInterface can request the role again and
		// Dictionary.Add throws on a key already present.
		JumpPathDic.Clear ();
		// A vote value of 0 wires the vote click; any other value only dims the button.
		if (result.vote == 0 && Vote != null) {
			UIEventListener.Get (Vote).onClick = VoteBtnClick;
		} else if (Vote != null) {
			Vote.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 160);
		}
		if (end == 0) {
			actDetailsBottom.SetBtnEnable (false, "已结束");
		}
		else {
			// Registration open (reg 0) with no places left (regLimit at or below 0) shows the
			// full state.
			if (result.reg == 0 && result.regLimit <= 0) {
				actDetailsBottom.SetBtnEnable (false,"报名人数已满");
			}
			else if (result.regState == null || result.regState == 0) {
				if (result.reg == 0) {
					BottomBtnJumpPath = "Activity/ActivitySignUp/ActivitySignUp";
					if (result.work == 0 && result.pay == 0) {
						JumpPathDic.Add ("applyState", ApplyStateEnum.Both);
						JumpPathDic.Add ("title", resultInfo.title);
						JumpPathDic.Add ("amount", resultInfo.amount);
						JumpPathDic.Add ("activityId", actId);
						if (result.uploaded != null) {
							JumpPathDic.Add ("uploaded", result.uploaded);
						} else {
							JumpPathDic.Add ("uploaded", 0);
						}
						JumpPathDic.Add ("regField", resultInfo.regField);
						JumpPathDic.Add ("type", userAutInfo.workType);
						JumpPathDic.Add ("num", userAutInfo.workNum);
						JumpPathDic.Add ("isExportOrg", resultInfo.exportOrg);
					} else if (result.work == 0) {
						JumpPathDic.Add ("type", userAutInfo.workType);
						JumpPathDic.Add ("num", userAutInfo.workNum);
						JumpPathDic.Add ("applyState", ApplyStateEnum.Work);
						JumpPathDic.Add ("activityId", actId);
						JumpPathDic.Add ("regField", resultInfo.regField);
						JumpPathDic.Add ("isExportOrg", resultInfo.exportOrg);
					} else if (result.pay == 0) {
						JumpPathDic.Add ("applyState", ApplyStateEnum.Pay);
                        JumpPathDic.Add("title", resultInfo.title);
						JumpPathDic.Add ("activityId", actId);
						JumpPathDic.Add ("amount", resultInfo.amount);
						JumpPathDic.Add ("regField", resultInfo.regField);
						JumpPathDic.Add ("isExportOrg", resultInfo.exportOrg);
					} else {
						JumpPathDic.Add ("applyState", ApplyStateEnum.Neither);
						JumpPathDic.Add ("activityId", actId);
						JumpPathDic.Add ("regField", resultInfo.regField);
						JumpPathDic.Add ("isExportOrg", resultInfo.exportOrg);
					}
					actDetailsBottom.SetBtnEnable (true, "我要报名", ApplyBtnClick);
				} else {
					actDetailsBottom.SetBtnEnable (false, "活动进行中");
				}
			}
			else if (result.regState == 1) {
				if (result.work == 0 && result.pay == 0) {
					Dictionary<string, object> godata = new Dictionary<string, object> ();
					godata.Add ("activityId", actId);
					Http.Post<ActivitySnModel> (string.Empty, "activity/pay.do", godata, ActWorkSnCallBack, FailCallback, ErrCallback);
				} else if (result.pay == 0) {
					Dictionary<string, object> methoddata = new Dictionary<string, object> ();
					methoddata.Add ("activityId", actId);
					Http.Post<ActivitySnModel> (string.Empty, "activity/pay.do", methoddata, ActPaySnCallBack, FailCallback, ErrCallback);
				}
			}
			else if (result.regState == 2) {
				if (result.work == 0) {
					BottomBtnJumpPath = "Activity/ActivitySignUp/UploadWork";
					JumpPathDic.Add ("applyState", ApplyStateEnum.Work);
					JumpPathDic.Add ("activityId", actId);
					JumpPathDic.Add ("type", userAutInfo.workType);
					JumpPathDic.Add ("num", userAutInfo.workNum);
					actDetailsBottom.SetBtnEnable (true, "上传作品", ApplyBtnClick);
				} else {
					actDetailsBottom.SetBtnEnable (false,"活动参与中");
				}
			}
		}
    }

	/// <summary>
	/// Pay-only order: adds the order number and amount to the parameters left empty by the role
	/// callback, and points the button at the order page.
	/// </summary>
	void ActPaySnCallBack(ActivitySnModel result)
	{
		if (result.sn != null) {
			sn = result.sn;
		}
		// sn keeps its previous value when a response has none, so a number from an earlier
		// response is used; with no number at all the button is not set.
		if (sn != null) {
			BottomBtnJumpPath = "Payment/OrderInfo";
			JumpPathDic.Add ("sn", sn);
            JumpPathDic.Add("title", resultInfo.title);
			JumpPathDic.Add ("amount", resultInfo.amount);
			JumpPathDic.Add ("type", 1);
			JumpPathDic.Add ("activityId", actId);
			actDetailsBottom.SetBtnEnable (true, "立即支付", ApplyBtnClick);
		}
	}

	/// <summary>
	/// Work-and-pay order: like the pay case, but leads to the upload page with the Both state and
	/// the work type, count and upload flag from the role response.
	/// </summary>
	void ActWorkSnCallBack(ActivitySnModel result)
	{
		if (result.sn != null) {
			sn = result.sn;
		}
		if (sn != null) {
			BottomBtnJumpPath = "Activity/ActivitySignUp/UploadWork";
			JumpPathDic.Add ("sn", sn);
            JumpPathDic.Add("title", resultInfo.title);
			JumpPathDic.Add ("amount", resultInfo.amount);
			JumpPathDic.Add ("activityId", actId);
			JumpPathDic.Add ("type", userAutInfo.workType);
			JumpPathDic.Add ("uploaded", userAutInfo.uploaded);
			JumpPathDic.Add ("num", userAutInfo.workNum);
			JumpPathDic.Add ("applyState", ApplyStateEnum.Both);
			actDetailsBottom.SetBtnEnable (true, "上传并支付", ApplyBtnClick);
		}
	}

	void ApplyBtnClick(GameObject go)
	{
		// Guests see a message and the login page instead of the jump.
		if (UserAccountInformation.isLogin) {
			PageJump.ToPage (BottomBtnJumpPath, JumpPathDic);
		} else {
			YXFrame.Instanse().ShowMsgBox("请先登录");
			ObletroTool.ShowLoginpage();
		}
    }

	void VoteBtnClick(GameObject go)
    {
		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add ("id", actId);
		PageJump.ToPage ("VotePage",data);
    }

	/// <summary>
	/// Picks the target page from the clicked object's name, and every target gets activityId; any
	/// other name navigates nowhere.
	/// </summary>
	public void PubilcPageJump(GameObject go)
    {
		string jump = null;
		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add ("activityId", actId);
        switch (go.name)
        {
            case "news":
				// Opening the news page clears the badge locally.
				dian.transform.FindChild("newcount").GetComponent<UILabel>().text = "0";
				dian.SetActive (false);
				jump = "Activity/ActivityTimer/ActivityTimerShaft";
                break;
			case "comment":
				jump = "Activity/PinLunPage";
                break;
			case "joinUser":
				jump = "Activity/ParticipantUser";
                break;
			case "orgName":
				// The sponsor page also gets actId from the details response, which must have
				// arrived before this click.
				data.Add ("actId", resultInfo.actId);
				jump = "Org/OrgDetail2.0/SponsorDetail";
                break;
			case "works":
				jump = "Activity_ZuopinPage";
                break;
            default:
                break;
        }
		if (jump != null) {
			PageJump.ToPage (jump, data);
		}
    }

	void ShowMap(GameObject go)
    {
        // Waits 0.2 seconds before MapInvoking, which calls the Android map only when openMapParam
        // and the root instance both exist.
        Invoke("MapInvoking",0.2f);
    }

    void MapInvoking()
    {
        if (openMapParam != null && UIRootInit.rootInstance != null)
        {
            UIRootInit.rootInstance.CallAndroidFunction("openMap", openMapParam);
        }
    }

	void TelClick(GameObject go)
    {
		if (UserAccountInformation.isLogin) {
			// Dialling goes through the Android bridge and requires a login.
			UIRootInit.rootInstance.CallAndroidFunction("Phone", telNum);
		} else {
			YXFrame.Instanse().ShowMsgBox("请先登录");
			ObletroTool.ShowLoginpage();
		}
    }

	/// <summary>
	/// Other pages pass keys back here. "activity/role.do" disables the button and reloads the
	/// role, which rebuilds the button. "showCollection" shows the collection toggle and reloads
	/// the details only for their collection state.
	/// </summary>
	public override void UpdateInterface(List<string> list)
	{
		if (list != null && list.Contains ("activity/role.do")) {
			Dictionary<string, object> data = new Dictionary<string, object> ();
			data.Add ("activityId", actId);
			actDetailsBottom.SetBtnEnable (false, "我要报名");
			Http.Post<UserAuthorityModel>(string.Empty, "activity/role.do", data, UserAuthorSucessCallBack, FailCallback, ErrCallback);
		}
		if (list != null && list.Contains ("showCollection")) {
			collectionTopBar.transform.parent.gameObject.SetActive (true);
			Dictionary<string, object> data = new Dictionary<string, object> ();
			data.Add ("activityId", actId);
			Http.Post<ActivityDetailsModel>(string.Empty, "activity/v2/listInfo.do", data, GetColStateSucessCallBack, FailCallback, ErrCallback);
		}
	}

	/// <summary>
	/// Returns keys for the previous page: "showCollection" after a collection reload here, and
	/// "my/v2/colAct.do" when the user changed the collection state.
	/// </summary>
	public override List<string> BeforeClose(){
		List<string> list = new List<string> ();
		if (needReash) {
			list.Add ("showCollection");
		}
		if (collectionTopBar.CollectStatedChanged()) {
			list.Add ("my/v2/colAct.do");
	        }
		return list;
	}

	void GetColStateSucessCallBack(ActivityDetailsModel result)
	{
		needReash = true;
		collectionTopBar.ShowCollectState (actId, result.colState == 1);
    }	
}
