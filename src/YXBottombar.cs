/*
 * Sizes a page's bottom bar. InitShow picks a height from the page info, anchors the widget's
 * bottom to the UIRoot and its top that many units above it, and returns the height; resize later
 * moves only the top anchor.
 */
using System;
using UnityEngine;

public class YXBottombar : YXBar
{
    // Use this for initialization
    void Start()
    {
    }

    public override float InitShow(YXPageInfo info)
    {
        // Hiding the bar takes priority over a custom height; otherwise the default is used.
        float height = FrameConst.bottombarDefaultHeight;

        if (info.hideBottombar)
        {
            //底部导航栏大小为0 防止因为大小为0报错
            height = 2;
        }
        else if (info.bottombarCustomHeight)
        {
            height = info.bottombarHeight;
        }

        UIRoot uiRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        widget.bottomAnchor.target = uiRoot.transform;
        widget.bottomAnchor.absolute = 0;
        widget.bottomAnchor.relative = 0;
        widget.topAnchor.target = uiRoot.transform;
        widget.topAnchor.absolute = (int)height;
        widget.topAnchor.relative = 0;

        return height;
    }

    public void resize(int height)
    {
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        widget.topAnchor.absolute = height;
    }
}
