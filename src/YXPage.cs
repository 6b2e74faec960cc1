using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every page. The page root instantiates the page prefab into its body and calls
/// ExecuteOpen, which lays out the bars and runs PreOpen and, when PreOpen allows it, OnOpen. When a
/// page is closed, YXFrame hands the request names from its BeforeClose to the page below through
/// UpdateInterface, so that page can ask again for what changed.
/// </summary>
public class YXPage : MonoBehaviour
{
    public enum PageType
    {
        FirstPage, SubPage
    }

    public enum ScrollDirection
    {
        Left, Right
    }

    public enum SideBarType
    {
        None, Left, Right, Both
    }

    public delegate void FrameBodyScrollDelegate(ScrollDirection sd);
    /// <summary>
    /// Raised when the page body is swiped sideways.
    /// </summary>
    public static event FrameBodyScrollDelegate OnFrameBodyScroll;

    //横向拖动页面可拉出的边栏
    public SideBarType sideBarType = SideBarType.None;
    //是否可以下拉刷新
    public bool canDrag;
    //页面主体是否可以滚动
    [HideInInspector]
    public bool BodyScrollviewState = true;

    protected YXPageRoot pageRoot;
    //页面主体的UIScrollView
    protected UIScrollView m_ScrollView;

    public void ExecuteOpen(int pageKey, string path, Dictionary<string, object> data, YXPageRoot pageRoot)
    {
        this.pageRoot = pageRoot;
        m_ScrollView = pageRoot.GetYXBodyScript().scrollView.GetComponent<UIScrollView>();
        pageRoot.InitShow(GetComponent<YXPageInfo>());
        if (PreOpen(data))
        {
            OnOpen(data);
        }
    }

    /// <summary>
    /// Runs before OnOpen; returning false keeps OnOpen from running.
    /// </summary>
    public virtual bool PreOpen(Dictionary<string, object> data = null)
    {
        return true;
    }

    public virtual void OnOpen(Dictionary<string, object> data = null)
    {
    }

    /// <summary>
    /// Names of the requests the page below should send again, or null.
    /// </summary>
    public virtual List<string> BeforeClose()
    {
        return null;
    }

    public virtual void UpdateInterface(List<string> list)
    {
    }

    /// <summary>
    /// Whether the page's list has everything; a page without a list has nothing more to load.
    /// </summary>
    public virtual bool isEnd()
    {
        return true;
    }

    public virtual void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
    }

    /// <summary>
    /// The lowest point of the page's list, reported after data is added.
    /// </summary>
    public virtual void UIListCurrmentLowPosition(Vector3 p)
    {
    }

    public virtual void FrameBodyScroll(ScrollDirection sd)
    {
        if (OnFrameBodyScroll != null)
        {
            OnFrameBodyScroll(sd);
        }
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    //添加顶部栏控件
    public GameObject AddTopBarChild(string prefabName)
    {
        return pageRoot.YXTopbar.GetComponent<YXBar>().AddChild(ResourcesManager.LoadResource<GameObject>("TopBar/" + prefabName));
    }

    //添加底部栏控件
    public GameObject AddBottomBarChild(string prefabName)
    {
        return pageRoot.YXBottombar.GetComponent<YXBar>().AddChild(ResourcesManager.LoadResource<GameObject>("BottomBar/" + prefabName));
    }

    /// <summary>
    /// Adds a picture carousel of the given height to the page; click gets the tapped picture's index.
    /// </summary>
    public GameObject AddBanner(int height, BannerSelectState.ClickDelegate click)
    {
        GameObject banner = NGUITools.AddChild(gameObject, ResourcesManager.LoadResource<GameObject>("CommonPrefabs/Banner"));
        banner.GetComponent<BannerSelectState>().Init(height, click);
        return banner;
    }

    /// <summary>
    /// Lets drags that start on these colliders scroll the page body and pull out the side bars.
    /// </summary>
    public void AddYXBodyScrollViewDrag(params BoxCollider[] colliders)
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            GameObject go = colliders[i].gameObject;
            UIDragScrollView drag = go.GetComponent<UIDragScrollView>();
            if (drag == null)
            {
                drag = go.AddComponent<UIDragScrollView>();
            }
            drag.scrollView = m_ScrollView;
            YXBodyScrollViewDrag viewDrag = go.GetComponent<YXBodyScrollViewDrag>();
            if (viewDrag == null)
            {
                viewDrag = go.AddComponent<YXBodyScrollViewDrag>();
            }
            viewDrag.scrollView = m_ScrollView.gameObject;
        }
    }

    //页面主体是否可以滚动
    public void EnabledScrollView(bool state)
    {
        BodyScrollviewState = state;
        m_ScrollView.enabled = state;
    }

    /// <summary>
    /// Request failed on the server's side: the loading box goes and the server's message is shown.
    /// </summary>
    protected void FailCallback(string message)
    {
        YXFrame.Instanse().HideLoading();
        if (message != null)
        {
            Debug.LogWarning(message);
            YXFrame.Instanse().ShowMsgBox(message);
        }
    }

    /// <summary>
    /// Request did not reach the server or got no usable reply; shown like a failure.
    /// </summary>
    protected void ErrCallback(string message)
    {
        FailCallback(message);
    }
}
