/*
 * Shows a special-offer activity page. OnOpen makes the page nearly transparent, builds the top
 * and bottom bars and, after 0.1 s, posts the activity id. The response callback makes the page
 * visible again and chooses what the apply button says and does. It then fills the labels,
 * downloads the poster and picture wall, and gives the bottom bar the first phone number and the
 * organisation id. BeforeClose names a collection endpoint to refresh when the collection state
 * has changed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特惠活动的显示
/// </summary>
public class OrgFree : YXPage {
	public GameObject helpText;					// 帮助文本的按钮
	private GameObject topBtnCollection;		// 收藏的按钮
	private OrgDetailsBottom odb;				// 打电话收藏等按钮的调用
	public GameObject ApplyBtn;					// 报名按钮
	private Dictionary<string, object>_data;
	private ActivityList activityList;			// 活动列表
	private long id;
	private long activityId;
	public UILabel Name;						// 特惠活动名称
	public UILabel OrgName;						// 被推荐的机构
	public UILabel Year;						// 适合人群年龄
	public UILabel Time;						// 特惠时间
	public GameObject Star;						// 显示是否是星级
	public UILabel Details;						// 详情
	public UITexture Img;						// 海报预览大图
	public UITexture Photo;						// 现场图，第二张
	public UILabel Click;						// 点击率
	public UIGrid ImgsGrid;						// 图片墙网格
	private TopShare topShare;					// 分享
	private bool joined;						// 是否报名了(可以打分)


	public override void OnOpen (Dictionary<string, object>data = null)
	{
		// The page stays almost invisible until the response sets alpha back to 1.
		GetComponent<UIWidget>().alpha = 0.01f;
		_data = new Dictionary<string, object>();
		_data = data;
		// The open data must hold "id" boxed as a long, or this unboxing cast throws.
		id = (long) _data["id"];  //活动ID
		init();
		// DoPost is found by its name string, so renaming it stops the request.
		Invoke("DoPost",0.1f);
	}
	
	public void init() 
	{
		// Turns off the scroll view two levels up, which assumes the page sits at that depth in
		// its parent hierarchy.
		transform.parent.parent.GetComponent<UIScrollView>().enabled = false;
		topBtnCollection = AddTopBarChild("TopBtnCollection");
		odb = AddBottomBarChild("OrgDetailsBottom").GetComponent<OrgDetailsBottom>();
		AddTopBarChild("TopBtnBack");
		topShare = AddTopBarChild("TopShare").GetComponentInChildren<TopShare>();
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("特惠课程");
		UIEventListener.Get(helpText).onClick = ShowHelpText;   
		//判断是否用户登录-显示收藏图示
		if (UserAccountInformation.isLogin)
		{
			topBtnCollection.SetActive(true);
			// Type 1 is the type this page passes for the collection state.
			topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().GetCollectionState(id, 1);
		}
		else
		{
			topBtnCollection.SetActive(false);
			// Logged-out users get neither the collection button nor the apply button.
			ApplyBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// 清求特惠课程信息
	/// </summary>
	private void DoPost()
	{
		Dictionary<string, object>data = new Dictionary<string, object>();
		data.Add("oaId", id);
		Http.Post<ActivityDetailModel>(string.Empty,"organizationActivity/listInfo.do", data,
                                       OrgActivitySucessCallBack, FailCallback, ErrCallback, false);
	}
	
	
	/// <summary>
	/// 给特惠活动打分
	/// </summary>
	public void GoEva(GameObject go)
	{
		OrgEva.Open(MarkType.OrgActivity, id, joined, Name.text, null);
	}

	/// <summary>
	/// 请求特惠课程成功后的回调，显示内容
	/// </summary>
	/// <param name="result"></param>
	private void OrgActivitySucessCallBack(ActivityDetailModel result)
	{
		// Restores full opacity as soon as any response arrives.
		GetComponent<UIWidget>().alpha = 1f;
		if (result.oa != null)                          //返回的特惠课程不为空时，话赋值给活动model
		{
			activityList = result.oa;
		}
		
		// joined is what GoEva passes to the rating popup as its join state.
		joined = result.regState == 1;
		// A linked activity id wins: the button turns into a details link whatever regState is.
		if (activityList.activityId != null)							//判断是否已经报名该课程
		{
			activityId = (long) activityList.activityId;
			ApplyBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "详情";
			UIEventListener.Get(ApplyBtn).onClick = GoToActivityDetails;
		}
		else
		{
			// regState 0 offers sign-up; regState 1 only changes the label and sets no click
			// handler here.
			if (result.regState == 0)						//未报名的时候显示报名按钮
			{
				ApplyBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "报名";
				UIEventListener.Get(ApplyBtn).onClick = GoToApply;
			}
			else if (result.regState == 1)              //已报名的时候显示已报名按钮
			{
				ApplyBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已报名";
			}
		}
		//判断是否是精品的特惠活动，是则显示星标
		if (result.star == 0)
		{
			Star.SetActive(true);
		}
		Show();
		//预览大图显示
		if (result.oa.imgs != null)
		{
			// Example: "a,b,c" puts a into Img and adds copies of Img for b and c to the grid.
			string[] imgs = result.oa.imgs.Split(new char[]{','});    //转化为字符串数组
			StartCoroutine(DownLoadPic.GetImg(imgs[0], Img, null, null));
			GameObject go = null;
			for (int i = 1; i < imgs.Length; i++)   //图片墙的加载显示，除了第一张图片
			{
				// Each wall image is a copy of the Img object, so it starts with whatever Img
				// holds at that moment.
				go = NGUITools.AddChild(ImgsGrid.gameObject, Img.gameObject);
				StartCoroutine(DownLoadPic.GetImg(imgs[i], go.GetComponent<UITexture>(), null, null));
			}
			ImgsGrid.Reposition();
			ImgsGrid.gameObject.SetActive(true);
			// With only one image no copy exists, so Details keeps its anchor target but still
			// gets the -37 offset.
			if (go != null)
			{
				Details.topAnchor.target = go.transform;          //预览大图和活动详情的距离
			}
			Details.topAnchor.Set(0, -37);
		}
		//特惠活动详情
		Details.gameObject.SetActive(true);
		if (result.phone != null)
		{
			// Only the first comma-separated phone goes to the bottom bar.
			string phone = result.phone.Split(new char[]{','})[0];
			odb.telephonenumber = phone;
		}
		Dictionary<string, object>data = new Dictionary<string, object>();
		// The organisation id is read from result.oa directly, not from activityList.
		data.Add("organizationId", result.oa.organizationId);        //底部栏用到的机构id
		odb.data = data;
	}
	
	//将活动列表显示到预设的UILabel上
	private void Show()
	{
		if (activityList.organizationName != null)								//机构名称
		{
			ObletroTool.SetLabelText(OrgName, activityList.organizationName, false, 14);
		}
		ObletroTool.SetLabelText(Name, activityList.title, false, 14);                    //活动名称
		// The share text is built from the activity title.
		topShare.contentText = "艺讯推荐体验：" + activityList.title;
		Year.text = activityList.minAge + "-" + activityList.maxAge + "岁";            //适合人群年龄
		// Start and end times go through TimeUtil as long values.
		Time.text = TimeUtil.GetDateTime((long)activityList.startTime).ToString("yyy/MM/dd") +
            "-" + TimeUtil.GetDateTime((long)activityList.endTime).ToString("yyy/MM/dd");//活动时间
		Details.text = activityList.detail;                                             //详情
		Click.text = activityList.click + "人浏览";                                       //点击率
		if (activityList.img != null && activityList.img != string.Empty)                 //第二张图片现场图
		{
			StartCoroutine(DownLoadPic.GetImg(activityList.img, Photo, null, null));
		}
	}
	
	/// <summary>
	/// 帮助文本的显示
	/// </summary>
	/// <param name="go"></param>
	public void ShowHelpText(GameObject go)
	{
		helpText.transform.GetChild(0).gameObject.SetActive(true);
		// Tapping the shown child hides it again, through ColseHelpText.
		UIEventListener.Get(helpText.transform.GetChild(0).gameObject).onClick = ColseHelpText;
	}

	/// <summary>
	/// 关闭帮助文本
	/// </summary>
	/// <param name="go"></param>
	public void ColseHelpText(GameObject go)
	{
		go.SetActive(false);
	}

	/// <summary>
	/// 转跳到报名页面
	/// </summary>
	/// <param name="go"></param>
	private void GoToApply(GameObject go)
	{
		Dictionary<string, object>data = new Dictionary<string, object>();
		// Type 1 and the activity id are what the apply page receives.
		data.Add("type", 1);    
		data.Add("id", id);
		YXFrame.Instanse().ToPage("Org/ApplyOrg/ApplyOrg", data, false);
	}

	/// <summary>
	/// 跳转到特惠课程详情
	/// </summary>
	/// <param name="go"></param>
	private void GoToActivityDetails(GameObject go)
	{
		Dictionary<string, object>data = new Dictionary<string, object>();
		data.Add("id", activityId);
		YXFrame.Instanse().ToPage("ActivityDetail/ActivityDetail", data, false);
	}
	
	//关闭时若收藏状态有变化，返回需要刷新的接口
	public override List<string> BeforeClose ()
	{
		// Returns null when the collection state did not change; otherwise it names the endpoint
		// the caller should refresh.
		if (!topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().CollectStatedChanged())
		{
			return null;
		}
		return new List<string>(){"my/colOA.do"};
	}
}
