/*
 * Switches between two tutor pages: select activates the chosen object and deactivates the other,
 * so one is on and one is off after each call.
 */
using UnityEngine;

/// 导师页面菜单栏脚本
public class TBottomMenu : MonoBehaviour
{
    // 导师主页，消息页面按钮
    public GameObject tHome;
    public GameObject tMsg;
    
    // 导师页面菜单栏  枚举
	public enum TMenuItem
	{
        Home = 1,
        Msg = 2,
	}
    /// <summary>
    /// 根据选择的页面，切换当前页面状态
    /// </summary>
    /// <param name="item"></param>
	public void select(TMenuItem item)
	{
        GameObject i;
        GameObject j;
		switch (item)
		{
			case TMenuItem.Home:
                i = tHome;
                j = tMsg;
				break;

			case TMenuItem.Msg:
                i = tMsg;
                j = tHome;
				break;
			// Any value other than Msg, including an undefined cast, shows Home.
			default:
                i = tHome;
                j = tMsg;
				break;
		}
        i.SetActive(true);
        j.SetActive(false);
	}
	
}
