/*
 * Turns mostly horizontal drags on a page into sliding of the shared YXFrame transform toward a
 * side bar or the message center. It also shrinks the frame camera's viewport in proportion to how
 * far the frame has moved. OnDragStart records the touch start and flags the body scroll view as
 * dragging, and each OnDrag hands off to MoveYXFrame, which disables the page scroll view so
 * vertical scrolling does not compete. OnDragEnd uses the final frame x and the swipe length to
 * snap a panel open, snap back, or hide a panel, then re-enables scrolling if the page allows it.
 * Update restores a full viewport whenever the frame rests idle at x = 0.
 */
using UnityEngine;

public class YXBodyScrollViewDrag : MonoBehaviour {
    private const float dragDelayTime = 0.02f;
    public GameObject scrollView;
    private UIScrollView pageScrollView;
    private float scrollBarHoldTime = 0.5f;
    //执行判断的时间
    private const float moveSpeed = 0.8f;
    private bool multiScroll = false;
    //用来解决二级联动滚动的问题
    private MultiScrollType currentScrollType = MultiScrollType.FrameBody;
    private UIDragScrollView selfDragScript;
    //当前页面的拖动脚本
    private UIDragScrollView bodyDragScript;
    //页面控制器的拖动脚本
    public enum MultiScrollType
    {
        Self, FrameBody
    }
    //是否拖动
    private bool draging = false;

    private Vector2 startPos = new Vector2(0,0);

    

    private float deltaTime = 0;

    private GameObject scrollBar;
    private UISprite scrollBarSprite;

    private Transform yxFrame_transfrom;
    private YXPage yxPage;

    /// <summary>
    /// Direction of the latest OnDrag step: Right for positive delta.x, otherwise Left. OnDragEnd
    /// combines it with the sign of the frame's x to choose between opening and closing.
    /// </summary>
    private YXPage.ScrollDirection side;
    /// <summary>
    /// Keeps its last value when a drag travels 30 pixels or less either way, so FrameBodyScroll
    /// then receives the previous direction, or the enum default before any long drag.
    /// </summary>
    private YXPage.ScrollDirection endside;

    private Camera camera;
    /// <summary>
    /// scrollView falls back to the nearest parent UIScrollView only when it was not assigned;
    /// YXFrame.AddMarkNoBg assigns it before Start runs. The camera is found by the GameObject name
    /// "Camera", so the scene must contain one.
    /// </summary>
    void Start()
    {
        if (scrollView == null)
        {
            scrollView = GetComponentInParent<UIScrollView>().gameObject;
        }
        yxFrame_transfrom = YXFrame.Instanse().transform;
        yxPage = scrollView.gameObject.GetComponentInChildren<YXPage>();

        camera = GameObject.Find("Camera").GetComponent<Camera>();

        pageScrollView = scrollView.GetComponent<UIScrollView>();
    }

    /// <summary>
    /// The two drag scripts are stored only when multiScrollV is true; passing false leaves any
    /// previously stored scripts in place.
    /// </summary>
    public void setMultiScrollParam(bool multiScrollV,UIDragScrollView selfDragScriptV = null, UIDragScrollView bodyDragScriptV = null)
    {
        this.multiScroll = multiScrollV;
        if (multiScroll)
        {
            this.selfDragScript = selfDragScriptV;
            this.bodyDragScript = bodyDragScriptV;
        }
    }

	void OnClick()
	{
		// Disabling the scroll view's SpringPanel on a tap halts any spring motion that is still
		// running.
		scrollView.GetComponent<SpringPanel> ().enabled = false;
	}

    void OnDrag(Vector2 delta)
    {
        draging = true;
        // Only drags whose horizontal part exceeds twice the vertical part move the frame; e.g.
        // delta (10, 4) qualifies and (10, 6) does not. draging is still set for vertical drags.
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)*2)
        {
            // The side bar type picks the travel limits: Left allows 0 to pageMoveToRightX, Right
            // allows pageMoveToLeftX to 0, and Both allows the full range. None never moves the
            // frame.
            switch (yxPage.sideBarType)
            {
                case YXPage.SideBarType.None:
                    break;
                case YXPage.SideBarType.Left:
                    MoveYXFrame(YXFrame.Instanse().pageMoveToRightX, 0, delta);
                    break;
                case YXPage.SideBarType.Right:
                    MoveYXFrame(0, YXFrame.Instanse().pageMoveToLeftX, delta);
                    break;
                case YXPage.SideBarType.Both:
                    MoveYXFrame(YXFrame.Instanse().pageMoveToRightX, YXFrame.Instanse().pageMoveToLeftX, delta);
                    break;
            }
        }
    }

    /// <summary>
    /// MaxX and MinX are the rightmost and leftmost frame x allowed for this drag.
    /// </summary>
    private void MoveYXFrame(int MaxX, int MinX, Vector2 delta)
    {
        // Stays disabled for the rest of the drag; OnDragEnd turns it back on only when
        // yxPage.BodyScrollviewState is true.
        pageScrollView.enabled = false;

        // f is the frame's x before this step, as a signed fraction of the travel on its side. For
        // example, x = 164 with MaxX = 328 gives 0.5, and x = -224 with MinX = -448 gives -0.5.
        float f = 0;
        switch (yxPage.sideBarType)
        {
            case YXPage.SideBarType.Left:
                f = yxFrame_transfrom.localPosition.x / MaxX;
                break;
            case YXPage.SideBarType.Right:
                f = yxFrame_transfrom.localPosition.x / Mathf.Abs(MinX);
                break;
            case YXPage.SideBarType.Both:
                if (yxFrame_transfrom.localPosition.x >= 0)
                {
                    f = yxFrame_transfrom.localPosition.x / MaxX;
                }
                else
                {
                    f = yxFrame_transfrom.localPosition.x / Mathf.Abs(MinX);
                }
                break;
        }

        if (delta.x > 0)
        {
            if (yxFrame_transfrom.localPosition.x < MaxX)
            {
                // The step is capped at 100 units; e.g. delta.x = 150 gives 120, which is cut to
                // 100. A step can carry the frame past MaxX, and the next rightward event then
                // pins it to MaxX.
                float value = delta.x * moveSpeed < 100 ? delta.x * moveSpeed : 100;
                // y and z are forced to 0 on every move.
                yxFrame_transfrom.localPosition = new Vector3(yxFrame_transfrom.localPosition.x + value, 0, 0);
            }
            else
            {
                yxFrame_transfrom.localPosition = new Vector3(MaxX, 0, 0);
                camera.rect = new Rect(0.1f, 0.1f, 1, moveSpeed);
            }
            // The viewport shrinks symmetrically with |f|. For f = 0.5 the rect is (0.05, 0.05, 1,
            // 0.9); for f = -0.5 it is (-0.05, 0.05, 1, 0.9). At |f| = 1 the height reaches 0.8,
            // the same value ShowSideBar sets.
            if (f > 0)
            {
                camera.rect = new Rect(0.1f * f,0.1f * f, 1, 1 - 0.2f * f);
            }
            else
            {
                camera.rect = new Rect(0.1f * f,0.1f * -f, 1, 1 + 0.2f * f);
            }
            side = YXPage.ScrollDirection.Right;
        }
        else
        {
            if (yxFrame_transfrom.localPosition.x > MinX)
            {
                // Mirror of the rightward clamp: e.g. delta.x = -150 gives -120, which is limited
                // to -100.
                float value = delta.x * moveSpeed < -100 ? -100 : delta.x * moveSpeed;
                yxFrame_transfrom.localPosition = new Vector3(yxFrame_transfrom.localPosition.x + value, 0, 0);
            }
            else
            {
                yxFrame_transfrom.localPosition = new Vector3(MinX, 0, 0);
                camera.rect = new Rect(0, 0, 1, 1);
            }
            if (f > 0)
            {
                camera.rect = new Rect(0.1f * f, 0.1f * f , 1, 1 - 0.2f * f);
            }
            else
            {
                camera.rect = new Rect(0.1f * f, 0.1f * -f, 1, 1 + 0.2f * f);
            }
            side = YXPage.ScrollDirection.Left;
        }

    }

    /// <summary>
    /// Records where the touch began so OnDragEnd can measure the total horizontal swipe;
    /// scrollView must carry a YXBodyScrollView.
    /// </summary>
    void OnDragStart()
    {
        scrollView.GetComponent<YXBodyScrollView>().SetDraging(true);
        draging = true;
        startPos = UICamera.currentTouch.pos;

        deltaTime = 0;
    }

    void OnDragEnd()
    {
        scrollView.GetComponent<YXBodyScrollView>().SetDraging(false);
        Vector3 endPos = UICamera.currentTouch.pos;
        // A frame resting exactly at 0, pageMoveToRightX or pageMoveToLeftX is already settled.
        // Any other x means the drag stopped midway and has to be resolved into open or closed.
        if (yxFrame_transfrom.localPosition.x != 0 && yxFrame_transfrom.localPosition.x != YXFrame.Instanse().pageMoveToRightX && yxFrame_transfrom.localPosition.x != YXFrame.Instanse().pageMoveToLeftX)
        {
            // A rightward drag that ends left of 0 is closing the message center, so it is hidden
            // whatever the swipe length.
            if (side == YXPage.ScrollDirection.Right && yxFrame_transfrom.localPosition.x < 0)
            {
                YXFrame.Instanse().HideMsgCenter();
            }
            else if (side == YXPage.ScrollDirection.Right && yxFrame_transfrom.localPosition.x > 0)
            {
                // For Right or None pages a rightward stop at x > 0 is left where it is.
                if (yxPage.sideBarType == YXPage.SideBarType.Left || yxPage.sideBarType == YXPage.SideBarType.Both)
                {
                    // A swipe of at least 50 pixels opens the side bar; a shorter one snaps
                    // straight back to 0 with a full viewport. E.g. start x 100 and end x 130 is
                    // 30 pixels, so it snaps back.
                    if (Mathf.Abs(startPos.x - endPos.x) >= 50)
                    {
                        YXFrame.Instanse().ShowSideBar();
                    }
                    else
                    {
                        yxFrame_transfrom.localPosition = new Vector3(0, 0, 0);
						camera.rect = new Rect(0, 0, 1, 1);
                    }
                }
            }
            else if (side == YXPage.ScrollDirection.Left && yxFrame_transfrom.localPosition.x < 0)
            {
                if (yxPage.sideBarType == YXPage.SideBarType.Right || yxPage.sideBarType == YXPage.SideBarType.Both)
                {
                    if (Mathf.Abs(startPos.x - endPos.x) >= 50)
                    {
                        YXFrame.Instanse().ShowMsgCenter();
                        
                    }
                    else
                    {
                        yxFrame_transfrom.localPosition = new Vector3(0, 0, 0);
                        camera.rect = new Rect(0, 0, 1, 1);
                    }
                }
            }
            else if (side == YXPage.ScrollDirection.Left && yxFrame_transfrom.localPosition.x > 0)
            {
                // A leftward drag that ends right of 0 is closing the side bar.
                YXFrame.Instanse().HideSideBar();
            }
            
        }
        else if (yxFrame_transfrom.localPosition.x == 0)
        {
            // Resting at 0 means no panel is open, so the blocking mask is removed.
            Destroy(YXFrame.Instanse().maskInstence);
        }
        else if (yxFrame_transfrom.localPosition.x == YXFrame.Instanse().pageMoveToRightX)
        {
            // Fully open: a mask is added only if none exists, and its markType records which
            // panel it belongs to.
            if(YXFrame.Instanse().maskInstence == null)
                YXFrame.Instanse().AddMarkNoBg(YXMarkType.LeftSideBar);
        }
        else if (yxFrame_transfrom.localPosition.x == YXFrame.Instanse().pageMoveToLeftX)
        {
            if (YXFrame.Instanse().maskInstence == null)
                YXFrame.Instanse().AddMarkNoBg(YXMarkType.MsgCenter);
        }
        draging = false;


        //滚动二级锚点
        if (currentScrollType == MultiScrollType.FrameBody)
        {
            // This threshold is 30 pixels, lower than the 50 above, so a 40-pixel swipe can scroll
            // the page body without opening a panel.
            if (endPos.x - startPos.x > 30)
            {
                endside = YXPage.ScrollDirection.Right;
            }
            else if (endPos.x - startPos.x < -30)
            {
                endside = YXPage.ScrollDirection.Left;
            }
            // The target is looked up through the frame's current page root rather than yxPage, so
            // the scroll goes to whichever page is current when the drag ends.
            YXFrame.Instanse().GetCurrentYXPageRoot().GetComponent<YXPageRoot>().GetYXBodyScript().page.GetComponent<YXPage>().FrameBodyScroll(endside);
        }
        if (yxPage.BodyScrollviewState)
        {
            pageScrollView.enabled = true;
        }
    
    }

    /// <summary>
    /// While idle at x = 0 the frame camera is reset to a full viewport, clearing any rect left by
    /// a partial drag. On Left-only pages a negative x, which their drag range excludes, is pushed
    /// back to 0 (y kept) unless the message center is open.
    /// </summary>
    void Update()
    {
        if (!draging && (yxFrame_transfrom.localPosition.x == 0))
        {
            YXFrame.Instanse().camera.rect = new Rect(0, 0, 1, 1);
        }
        else
        {
            if (!draging && yxPage.sideBarType == YXPage.SideBarType.Left)
            {
                if (yxFrame_transfrom.localPosition.x < 0 && !YXFrame.Instanse().messageCenterOpened)
                {
                    yxFrame_transfrom.localPosition = new Vector3(0, yxFrame_transfrom.localPosition.y, 0);
                }
            }
        }
    }

}
