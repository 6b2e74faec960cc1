using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One entry of YXFrame's page stack: a top bar, the body (TaldeVik) that holds the page, a bottom
/// bar and the body's scroll bar. Pages slide in and out sideways by one screen width.
/// </summary>
public class YXPageRoot : MonoBehaviour
{
    public enum MoveType
    {
        Left, Right
    }

    public enum MovedState
    {
        Hide, destroy
    }

    public GameObject YXTopbar;
    public GameObject YXBottombar;
    public GameObject ScrollBar;
    //页面主体
    public GameObject TaldeVik;

    public void AddPage(int pageKey, string path, Dictionary<string, object> data)
    {
        GetYXBodyScript().AddPage(pageKey, ResourcesManager.GetPagePrefab(path), path, data, this);
    }

    /// <summary>
    /// Lays out the bars for the page and moves the body below the top bar; afterwards info holds
    /// the real bar heights.
    /// </summary>
    public void InitShow(YXPageInfo info)
    {
        if (info.hideTopbar)
        {
            info.topbarHeight = 0;
        }
        YXTopbar.SetActive(!info.hideTopbar);
        info.bottombarHeight = YXBottombar.GetComponent<YXBar>().InitShow(info);
        GetYXBodyScript().HeightResize(info.topbarHeight);
    }

    public YXPageInfo GetPageInfo()
    {
        return GetYXBodyScript().page.GetComponent<YXPageInfo>();
    }

    public YXBody GetYXBodyScript()
    {
        return TaldeVik.GetComponent<YXBody>();
    }

    public void DestroyPage()
    {
        Destroy(gameObject);
    }

    public void SetPageVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    //从左边或右边滑入
    public void MoveIn(MoveType type)
    {
        PageEffect.Instance().Execute_Pos(gameObject, new Vector3(SideX(type), 0, 0), Vector3.zero);
    }

    //向左边或右边滑出，然后隐藏或销毁
    public void MoveOut(MoveType type, MovedState state)
    {
        PageEffect.Instance().Execute_Pos(gameObject, transform.localPosition, new Vector3(SideX(type), 0, 0), 0.2f,
            new EventDelegate(this, state == MovedState.Hide ? "MovedHide" : "DestroyPage"));
    }

    private float SideX(MoveType type)
    {
        return type == MoveType.Left ? -FrameConst.standardWidth : FrameConst.standardWidth;
    }

    void MovedHide()
    {
        gameObject.SetActive(false);
    }
}
