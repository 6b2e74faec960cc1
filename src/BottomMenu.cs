/*
 * Marks one of four bottom-menu entries as selected by enabling its "Select" child and hiding its
 * "UnSelect" child. Only the chosen entry changes; the other entries are not reset here.
 */
using UnityEngine;

public class BottomMenu : MonoBehaviour
{
    // 选择页面总菜单
    public GameObject goHome;
    public GameObject goOrg;
    public GameObject goChance;
    public GameObject goMine;


    public enum MenuItem
    {
        Home = 1,       // 主页
        Org = 2,        // 机构
        Chance = 3,     // 活动
        Mine = 4        // 我的

    }

    /// 选择菜单栏按钮
    public void select(MenuItem item)
    {
        GameObject i;
        switch (item)
        {
            case MenuItem.Home:
                i = goHome;
                break;

            case MenuItem.Chance:
                i = goChance;
                break;
            case MenuItem.Org:
                i = goOrg;
                break;
            case MenuItem.Mine:
                i = goMine;
                break;
            // Any value outside the four members, such as a cast 0, falls back to Home.
            default:
                i = goHome;
                break;
        }
        i.transform.FindChild("Select").gameObject.SetActive(true);
        i.transform.FindChild("UnSelect").gameObject.SetActive(false);
    }

}
