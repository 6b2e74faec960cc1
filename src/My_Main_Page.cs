/*
 * Runs the account's main page. OnOpen builds the bars, wires the avatar, counters, menu items and
 * exit button, and asks for my/myIndex.do after a short delay. The reply fills the four counters
 * and reloads the avatar, while UpdateInterface later refreshes only the first two. Menu clicks
 * map each item's list position to a page name and optional data for YXFrame.
 */
using UnityEngine;
using System.Collections.Generic;

public class My_Main_Page : YXPage {

	public UITexture face;
	public UILabel labelName;

	public List<UILabel> numLabels;
	public GameObject kongjianYulan;

	public List<GameObject> mainClickItem;

	public GameObject exitButton;

	/// <summary>
	/// Set when the info page is opened, so that OnEnable downloads the avatar again on the way
	/// back.
	/// </summary>
	private bool refreshHeadPhoto;

	void Start () {

	}

	void Update () {
		// Copies the name every frame, so edits made on other pages show here.
		labelName.text = UserAccountInformation.name;
	}
	
	void OnEnable() {
		if(this.refreshHeadPhoto) {
			StartCoroutine(DownLoadPic.GetImg(UserAccountInformation.faceImg, this.face));
			refreshHeadPhoto = false;
		}
	}

	public override void OnOpen(Dictionary<string, object> data = null) {
		AddTopBarChild("TopBtnMenu");
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("我的");
		AddBottomBarChild("BottomMenuBar").GetComponent<BottomMenuBar>().select(BottomMenuBar.MenuBarItem.Mine);
		AddTopBarChild("TopBtnMsg");

		labelName.text = UserAccountInformation.name;
		UIEventListener.Get(face.gameObject).onClick = KongjianYulan;
		UIEventListener.Get(kongjianYulan).onClick = KongjianYulan;
		UIEventListener.Get(exitButton).onClick = ExitAccount;

		// The first two counters lead to the fans page and the fourth to the rank list; the third
		// gets no handler, and numLabels needs at least four entries.
		UIEventListener.Get(numLabels[0].gameObject.transform.GetChild(0).gameObject).onClick = NumberClick;
		UIEventListener.Get(numLabels[1].gameObject.transform.GetChild(0).gameObject).onClick = NumberClick;
		
		UIEventListener.Get(numLabels[3].gameObject.transform.GetChild(0).gameObject).onClick = ToRankList;
		
		// Needs at least ten menu items, in the order of My_Main_Page_MainItemEnum, as
		// MainItemClick casts the list index.
		for(int i=0; i<=9; i++) {
			UIEventListener.Get(this.mainClickItem[i]).onClick = MainItemClick;
		}
		bool openMessageCenter = false;
		if (data != null && data.ContainsKey("openMessageCenter")) {
			openMessageCenter = (bool)data["openMessageCenter"];
		}
		if (openMessageCenter) {
			YXFrame.Instanse().ShowMsgCenter();
		}
		Invoke("RequestInterface", 0.02f);
	}

	private void ExitAccount(GameObject obj) {
		ObletroTool.ExitAccount();
	}

	private void RequestInterface() {
		Http.Post<MyIndexModel>(string.Empty, "my/myIndex.do", null, this.SuccCallback, this.FailCallback, this.ErrCallback);
	}

	private void SuccCallback(MyIndexModel result) {
		try{
			if(result.result != 1) {
				return;
			}
			StartCoroutine(DownLoadPic.GetImg(UserAccountInformation.faceImg, face));
			numLabels[0].text = result.fansCount.ToString();
			numLabels[1].text = result.attentionCount.ToString();
			// Whole hours of step.time: 7,200,000 / 1000 / 3600 = 2, which GetLv turns into the
			// level shown.
			numLabels[2].text = ObletroTool.GetLv((int)(result.step.time/1000/3600)).ToString();
			string rank = "0";
			if(result.last != null && result.last.rank != null) {
				rank = result.last.rank.ToString();
			}
			numLabels[3].text = rank;
		}catch(MissingReferenceException ex) {
			UnityEngine.Debug.LogWarning(ex.Message);
		}
	}

	private void KongjianYulan(GameObject obj) {
		YXFrame.Instanse().ToPage("Mine/MySpace");
	}

	private void NumberClick(GameObject obj) {
		string pagename = "Mine2.0/MineFans";
		Dictionary<string, object> data = new Dictionary<string, object>();
		// The first counter opens the list with type 0, any other counter with type 1.
		if (obj.Equals(numLabels[0].gameObject.transform.GetChild(0).gameObject)) {
			data.Add("type", 0);
		} else {
			data.Add("type", 1);
		}
		YXFrame.Instanse().ToPage(pagename, data);
	}

	private void MainItemClick(GameObject obj) {
		My_Main_Page_MainItemEnum t = (My_Main_Page_MainItemEnum)this.mainClickItem.IndexOf(obj);

		string pagename = null;
		Dictionary<string, object> data = null;
		switch(t) {
		case My_Main_Page_MainItemEnum.Myinfo: //我的信息

			pagename = "Mine1.0/MineInfo";
			this.refreshHeadPhoto = true;

			break;
		case My_Main_Page_MainItemEnum.Myphoto: //我的相册

			pagename = "Mine2.0/MineAlbum";
			data = new Dictionary<string, object>();
			data.Add("personId", UserAccountInformation.id);

			break;
		case My_Main_Page_MainItemEnum.ChengzhangJilu: //成长记录

			data = new Dictionary<string, object>();
			string realHost = Http.Instance().host;
			// The scheme is added only when missing; the path is appended right after the host.
			if(!realHost.StartsWith("http://")) {
				realHost = "http://"+realHost;
			}
			data.Add("url", realHost+"growUp.do?personId="+UserAccountInformation.id);
			data.Add("title", "成长记录");
			pagename = "Webpage";

			break;
		case My_Main_Page_MainItemEnum.MyOrg: //我的机构
		case My_Main_Page_MainItemEnum.MyKechen: //我的课程
		case My_Main_Page_MainItemEnum.MyTehuiKechen: //我的课程预订 
			pagename = "My_Org_Tiyan_KechenPage";
			data = new Dictionary<string, object>();
			data.Add("id", UserAccountInformation.id);
			// Subtracting MyOrg gives 0, 1 or 2 for these three items, cast to the page type the
			// target page reads.
			data.Add("pageType", (My_Org_Tiyan_Kechen_Page_PageTypeEnum)(t-My_Main_Page_MainItemEnum.MyOrg));
			data.Add("from", My_Org_Tiyan_Kechen_Page_PageFromEnum.Mine);
			break;
		case My_Main_Page_MainItemEnum.MyHuodong: //我的活动
			pagename = "My_activity";
			break;
		case My_Main_Page_MainItemEnum.MyXiaofei: //我的消费

			pagename = "Mine/MyConsume";
			break;
		case My_Main_Page_MainItemEnum.MyPinjia: //我的评价
			
			pagename = "Mine/MyComment";
			break;
		case My_Main_Page_MainItemEnum.MimaXiugai: //密码修改

			pagename = "Mine/ChangePassword";
			break;
		}
		// An index no case handles leaves pagename null, so nothing opens.
		if(pagename != null) {
			YXFrame.Instanse().ToPage(pagename, data);
		}
	}
	private void ToRankList(GameObject go)
	{
		YXFrame.Instanse().ToPage("Mine/RankList");
	}

	public override void UpdateInterface(List<string> list) {
		labelName.text = UserAccountInformation.name;
		// Only a change to my/myIndex.do sends a request, and _SuccCallback then updates just the
		// fans and attention counts.
		if(list != null && list.Contains("my/myIndex.do")) {
			Http.Post<MyIndexModel>(string.Empty, "my/myIndex.do", null, this._SuccCallback, this.FailCallback, this.ErrCallback);
		}
	}

	private void _SuccCallback(MyIndexModel result) {
		if(result.result != 1) {
			return;
		}
		numLabels[0].text = result.fansCount.ToString();
		numLabels[1].text = result.attentionCount.ToString();
	}
}
