/*
 * Shows a rating popup for an organisation, an audition course or an activity, with rows of star
 * buttons for environment, teacher and course. Open creates the prefab under the frame and fills
 * its public fields before Start runs, so Start can read the title and the close handler. Each
 * star click stores a score counted from 1 and repaints its row. ApplButton either shows a refusal
 * message and closes when the user has not joined, or posts the three scores, doubled, to the
 * endpoint chosen by type.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 机构详情给机构、试听课、活动打分的评价弹窗
/// </summary>
public class OrgEva : MonoBehaviour {
	public string titleName = string.Empty;
	public GameObject btnClose;
	public UIEventListener.VoidDelegate CloseEva;
	string spriteName = "图标-星级";
	public GameObject titleLabel;					// 评价对象的标题
	public List<GameObject> environment;			// 评价满意度
	public List<GameObject> teacher;				// 教师满意度
	public List<GameObject> course;					// 课程满意度
	/// <summary>
	/// Scores start at 3, so a row that is never tapped is sent as 6.
	/// </summary>
	int environmentScore = 3;
	int teacherScore = 3;
	int courseScore = 3;
	[HideInInspector]
	public long markId;                     //评价对象的id
	[HideInInspector]
	public bool joinState = false;			// 是否参与了评分
	public StateCallback callback;			// 评分成功后的回调
	[HideInInspector]
	public MarkType type;					//标记类型给机构标记或者给活动标记的类型标示
	
	/// <summary>
	/// 评分回调
	/// </summary>
	public delegate void StateCallback(int result);

	/// <summary>
	/// Opens the popup over the frame for a target of the organisation pages; its close button
	/// removes it again.
	/// </summary>
	public static void Open(MarkType type, long markId, bool joinState, string titleName, StateCallback callback)
	{
		// The fields are set right after AddChild, before Start runs, which is why Start can use
		// titleName and CloseEva.
		OrgEva eva = NGUITools.AddChild(YXFrame.Instanse().gameObject, ResourcesManager.LoadResource<GameObject>("Org/OrgEva")).GetComponent<OrgEva>();
		eva.type = type;
		eva.markId = markId;
		eva.joinState = joinState;
		eva.titleName = titleName;
		eva.callback = callback;
		// Closing destroys the whole popup object, not just the close button.
		eva.CloseEva = delegate(GameObject go) { Destroy(eva.gameObject); };
	}

	void Start ()
	{
		UILabel titleLabel1 = titleLabel.GetComponent<UILabel>();
		titleLabel1.text = titleName;
		// The close button, and the star buttons below, are only wired here in Start, so they
		// depend on Open having set CloseEva first.
		UIEventListener.Get(btnClose).onClick = CloseEva;
		foreach (GameObject item in environment)
		{
			if (item != null)
			{
				UIEventListener.Get(item).onClick = EnvironmentOnClick;
			}
		}
		foreach (GameObject item in teacher)
		{
			if (item != null)
			{
				UIEventListener.Get(item).onClick = TeacherOnClick;
			}
		}
		foreach (GameObject item in course)
		{
			if (item != null)
			{
				UIEventListener.Get(item).onClick = CourseOnClick;
			}
		}
	}
	
	
	/// <summary>
	/// 对课程打分的5个星标
	/// </summary>
	/// <param name="go"></param>
	void CourseOnClick (GameObject go)
	{
		// IndexOf gives the tapped star's position, counted from 0. Example: tapping the third of
		// five stars gives 3, so stars 0 to 2 get the "2" sprite and stars 3 and 4 get the "1"
		// sprite.
		courseScore = course.IndexOf(go) + 1;
		for (int i = 0; i < course.Count; i++)
		{
			if (i < courseScore)
			{
				course[i].GetComponent<UISprite>().spriteName = spriteName + "2";
			}
			else
			{
				course[i].GetComponent<UISprite>().spriteName = spriteName + "1";
			}
		}
	}
	
	/// <summary>
	/// 对老师打分的5个星标
	/// </summary>
	/// <param name="go"></param>
	void TeacherOnClick (GameObject go)
	{
		// Same rule as the course row: the tapped index plus 1 becomes the score, and every star
		// up to it is lit.
		teacherScore = teacher.IndexOf(go) + 1;
		for (int i = 0; i < teacher.Count; i++)
		{
			if (i < teacherScore)
			{
				teacher[i].GetComponent<UISprite>().spriteName = spriteName + "2";
			}
			else
			{
				teacher[i].GetComponent<UISprite>().spriteName = spriteName + "1";
			}
		}
	}
	
	/// <summary>
	/// 给环境打分的5个星星
	/// </summary>
	/// <param name="go"></param>
	void EnvironmentOnClick (GameObject go)
	{
		// Same rule again, for the environment row.
		environmentScore = environment.IndexOf(go) + 1;
		for (int i = 0; i < environment.Count; i++)
		{
			if (i < environmentScore)
			{
				environment[i].GetComponent<UISprite>().spriteName = spriteName + "2";
			}
			else
			{
				environment[i].GetComponent<UISprite>().spriteName = spriteName + "1";
			}
		}
	}
	
	
	/// <summary>
	/// 点击提交按钮提交数据
	/// </summary>
	public void ApplButton ()
	{
		//判断是否加入给机构评价的状态
		if (!joinState)
		{
			// When the user has not joined, nothing is sent; only a message for the type is shown.
			ButtonAudio.Instanse().Play();
			// Any type that is neither Org nor AuditionCource falls to the activity message.
			if (type == MarkType.Org)
			{
				YXFrame.Instanse().ShowMsgBox("只有加入该机构的用户才能对机构打分");
			}
			else if(type == MarkType.AuditionCource)					//判断是否加入给试听课程评价的状态
			{
				YXFrame.Instanse().ShowMsgBox("只有报名了该课程的用户才能对课程打分");
			}
			else                                                       //判断是否加入给活动评价的状态
			{
				YXFrame.Instanse().ShowMsgBox("只有参加了该活动的用户才能对活动打分");
			}
			// The popup closes straight after the message, using the handler that Open set.
			CloseEva(gameObject);
		}
		else 
		{
			//判断是否是给机构评价的状态--提交信息
			if (type == MarkType .Org)
			{
				// The three branches differ only in the id key name and the endpoint.
				Dictionary<string, object>data = new Dictionary<string, object>();
				data.Add("organizationId", markId);
				// Scores are doubled before sending, so 4 stars are sent as 8.
				data.Add("environmentStar", environmentScore * 2);  //像服务器提交给机构评价的信息
				data.Add("teacherStar", teacherScore * 2);
				data.Add("courceStar", courseScore * 2);
				Http.Post<ResultModel>(string.Empty, "organizationGrade/perGraOrg.do",
                                       data, SuccessCallBack, FailCallback, ErrorCallback, false);
			}
			else if (type == MarkType .AuditionCource)                    //判断是否是给课程评价的状态--提交信息
			{
				Dictionary<string, object>data = new Dictionary<string, object>();
				data.Add("acId", markId);
				data.Add("environmentStar", environmentScore * 2);                  //像服务器提交给课程评价的信息
				data.Add("teacherStar", teacherScore * 2);
				data.Add("courceStar", courseScore * 2);
				Http.Post<ResultModel>(string.Empty, "acGrade/perGraAC.do",
                                       data, SuccessCallBack, FailCallback, ErrorCallback, false);
			}
			else                                                        //给活动评价的状态--提交信息
			{
				Dictionary<string, object>data = new Dictionary<string, object>();
				data.Add("oaId", markId);
				data.Add("environmentStar", environmentScore * 2);          //像服务器提交给活动评价的信息
				data.Add("teacherStar", teacherScore * 2);
				data.Add("courceStar", courseScore * 2);
				Http.Post<ResultModel>(string.Empty, "oaGrade/perGraOrgAc.do",
                                       data, SuccessCallBack, FailCallback, ErrorCallback, false);
			}
		}
	}
	
	//提交评分的错误返回、失败返回
	void ErrorCallback (string message)
	{
		YXFrame.Instanse().ShowMsgBox(message);
	}
	void FailCallback (string message)
	{
		YXFrame.Instanse().ShowMsgBox(message);
	}
	/// <summary>
	/// 提交分数的成功回调
	/// </summary>
	/// <param name="result">Result.</param>
	void SuccessCallBack (ResultModel result)
	{
		// The caller's callback runs only when the server returns result 1 and a callback was
		// given; the special-offer page passes null here.
		if (result.result == 1 && callback != null)	// 服务器返回来的提交成功
		{
			callback(1);	// 将结果发出回调
		}
		// This message is shown whatever result value comes back.
		YXFrame.Instanse().ShowMsgBox("评分成功");
	}
}
