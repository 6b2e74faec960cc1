/*
 * Runs a four-entry bottom navigation bar that shows the current selection and routes taps to
 * pages. Start binds each entry's second child to a handler. Helper and Mine require login: when
 * the user is logged out, they play the button sound and, after a 0.2 second Invoke, open the
 * login page with the target page path as the key of its dictionary. A static dictionary, shared
 * by every instance, holds per-entry page parameters written by SetParam and read by the static
 * GetParam.
 */
using UnityEngine;
using System.Collections.Generic;

public class BottomMenuBar : MonoBehaviour
{
	// 选择页面总菜单
	// 主页、小助手、活动、我的
	public GameObject goHome;
	public GameObject goHelper;
	public GameObject goActivity;
	public GameObject goMine;

	// 页面参数
	static private Dictionary<MenuBarItem, Dictionary<string, object>> pageParam = null;

	public enum MenuBarItem
	{
		Home = 1,// 主页
		Helper = 2,// 小助手
		Activity = 3,// 活动
		Mine = 4,// 我的
	}

	// Use this for initialization
	public void Start ()
	{
		// Each entry needs at least two children, and the tappable object must be second. A
		// different hierarchy order binds the wrong object or throws.
		UIEventListener.Get (goHome.transform.GetChild (1).gameObject).onClick = GoHome;
		UIEventListener.Get (goHelper.transform.GetChild (1).gameObject).onClick = GoHelper;
		UIEventListener.Get (goActivity.transform.GetChild (1).gameObject).onClick = GoActivity;
		UIEventListener.Get (goMine.transform.GetChild (1).gameObject).onClick = GoMine;		
	}

	/// 选择菜单栏按钮
	public void select (MenuBarItem item)
	{
		GameObject i;
		switch (item) {
		case MenuBarItem.Home:
			i = goHome;
			break;

		case MenuBarItem.Helper:
			i = goHelper;
			break;
		case MenuBarItem.Activity:
			i = goActivity;
			break;
		case MenuBarItem.Mine:
			i = goMine;
			break;
		// Undefined values fall back to Home.
		default:
			i = goHome;
			break;
		}
		i.transform.FindChild ("Select").gameObject.SetActive (true);
		i.transform.FindChild ("UnSelect").gameObject.SetActive (false);
	}
	
	//事件
	private void GoHome (GameObject go)
	{
		YXFrame.Instanse ().ToPage ("Home/Home", null);
	}
	
	// 进入小助手界面
	// 未登录的情况，转到登录界面
	private void GoHelper (GameObject go)
	{
		if (UserAccountInformation.isLogin == false) {
			
			SelbeVexAudio.Instanse ().Play (SelbeVexAudio.MusicType.Button);
			// 设置0.2秒延迟
			
			//进入登录界面
			Invoke ("LevelInvokingHelper", 0.2f);
			
		} else {
			YXFrame.Instanse ().ToPage ("StudyHepler/StudyHelper", null);
		}
	}
	
	private void LevelInvokingHelper ()
	{
		// Passes the target page path as the only key, with a null value, to the login call.
		ObletroTool.ShowLoginpage (new Dictionary<string, object> (){{ "StudyHepler/StudyHelper", null }});
	}
	
	private void GoActivity (GameObject go)
	{
		YXFrame.Instanse ().ToPage ("Activity/ActivityMainPage", null);
	}
	
	//设置到我的界面
	private void GoMine (GameObject go)
	{
		string pageName = "My_MainPage";
		if (UserAccountInformation.isLogin == false) {
			
			SelbeVexAudio.Instanse ().Play (SelbeVexAudio.MusicType.Button);
			// Invoke finds the method by its name string, so renaming LevelInvokingMyMainpage or
			// LevelInvokingHelper breaks the delayed call without a compile error.
			Invoke ("LevelInvokingMyMainpage", 0.2f);
			
		} else {
			YXFrame.Instanse ().ToPage (pageName, null);
		}
	}
	
	private void LevelInvokingMyMainpage ()
	{
		ObletroTool.ShowLoginpage (new Dictionary<string, object> (){{ "My_MainPage", null }});
	}

    /// <summary>
    /// 设置页面参数
    /// </summary>
    /// <param name="item"></param>
    /// <param name="param"></param>
    public void SetParam(MenuBarItem item, Dictionary<string, object> param)
    {
        // pageParam is static and created lazily here, so values set through any bar instance
        // persist until they are replaced.
        if (pageParam == null)
        {
            pageParam = new Dictionary<MenuBarItem, Dictionary<string, object>>();
        }
        // The last SetParam for an item wins. Storing null makes GetParam return null, just as it
        // does for a missing entry.
        if (!pageParam.ContainsKey(item))
        {
            pageParam.Add(item, param);
        }
        else
        {
            pageParam[item] = param;
        }
    }
    /// <summary>
    /// 获得页面参数
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public static Dictionary<string, object> GetParam(MenuBarItem item)
    {
        // Returns null both before any SetParam call and for items never set.
        return (pageParam != null && pageParam.ContainsKey(item)) ? pageParam[item] : null;
    }
}
