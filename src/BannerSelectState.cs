/*
 * Init has to run before SetNum, because each slide takes the height that Init stored. SetNum then
 * rebuilds every slide and the textures list. DownLoadTexture and the click handler both look
 * slides up by their position in that list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picture carousel added by YXPage.AddBanner. SetNum makes one picture and one focus dot per slide,
/// and tapping a picture reports its index.
/// </summary>
public class BannerSelectState : MonoBehaviour
{
    public delegate void ClickDelegate(int index);

    public GameObject bannerContainer;//图片的父物体，带裁剪的UIScrollView的第一个子物体
    public GameObject bannerItemPrefab;//一张图片(UITexture和BoxCollider)
    public BannerFocusScript bannerFocus;//焦点

    private ClickDelegate clickDelegate;
    private List<UITexture> textures = new List<UITexture>();
    private int height;

    public void Init(int height, ClickDelegate click)
    {
        this.height = height;
        clickDelegate = click;
    }

    public void SetNum(int count)
    {
        ObletroTool.ClearChildren(bannerContainer);
        textures.Clear();
        for (int i = 0; i < count; i++)
        {
            GameObject item = NGUITools.AddChild(bannerContainer, bannerItemPrefab);
            // Slides sit side by side one standard screen width apart, so slide 2 starts at x = 2
            // × standardWidth.
            item.transform.localPosition = new Vector3(i * FrameConst.standardWidth, 0, 0);
            UITexture texture = item.GetComponent<UITexture>();
            texture.width = (int)FrameConst.standardWidth;
            texture.height = height;
            UIEventListener.Get(item).onClick = ItemClick;
            textures.Add(texture);
        }
        bannerFocus.SeFocus(count);
    }

    public void DownLoadTexture(int index, string url)
    {
        // The index must be below the count last passed to SetNum, or textures[index] throws.
        StartCoroutine(DownLoadPic.DownLoadTexture(index, url, textures[index], ImageLoading.IconType.ICON_BIG));
    }

    private void ItemClick(GameObject go)
    {
        if (clickDelegate != null)
        {
            // The slide's index is the position of its UITexture in textures. IndexOf gives -1 for
            // an object that is not there.
            clickDelegate(textures.IndexOf(go.GetComponent<UITexture>()));
        }
    }
}
