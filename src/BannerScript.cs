/*
 * Sets a banner's height and reports which image is centred, both to a click delegate and as the
 * highlighted focus dot. A centred image becomes an index by looking it up in imgList, and an
 * object not found there gives -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class BannerScript : MonoBehaviour
{
    public GameObject bannerScrollViewer;//banner框架
    public GameObject bannerContainer;//列表
    public GameObject bannerFocus;//焦点
    public List<GameObject> imgList = new List<GameObject>();//banner列表
    /// <summary>
    /// Number of focus dots created, fixed at three whatever the number of banner images.
    /// </summary>
    int focusCount = 3;
    //设定焦点
    private void SetFocous()
    {
            bannerFocus.GetComponent<BannerFocusScript>().SeFocus(focusCount);
            // Each time centring finishes, the centred child's position in imgList picks the dot
            // to switch on; ChangeStatus ignores -1.
            bannerContainer.GetComponent<UICenterOnChild>().onFinished = () =>
            {
                GameObject obj = bannerContainer.GetComponent<UICenterOnChild>().centeredObject;
                int index = imgList.IndexOf(obj);
                bannerFocus.GetComponent<BannerFocusScript>().ChangeStatus(index);
            };     
    }
    //点击banner图片
    public void FocuClick(GameObject obj)
    {
        if (clickDelegate != null)
        {
            GameObject centerObj = bannerContainer.GetComponent<UICenterOnChild>().centeredObject;
            // When the centred object is missing from imgList, the -1 reaches the delegate
            // unchanged.
            int index = imgList.IndexOf(centerObj);
            P.LogGreen("index = " + index+"imgListcount = "+imgList.Count);
            clickDelegate(index);
        }
    }


    BannerSelectState.ClickDelegate clickDelegate;
    public void SetBanner(float height = 0f,  BannerSelectState.ClickDelegate click =null)
    {
        clickDelegate = click;
        if (height == 0)
        {
            height = 300f;
        }
        imgList.Clear();
        float x, y, z, w = 0;
        // Keeps only the clip width (z), recentres the clip at 0,0 and makes it as high as the
        // banner; a height of 0 gives a 300-high clip.
        var clipRang = bannerScrollViewer.GetComponent<UIPanel>().clipRange;//改变声明裁剪范围
        x = 0;
        y = 0;
        z = clipRang.z;
        w = height;
        bannerScrollViewer.GetComponent<UIPanel>().clipRange = new Vector4(x, y, z, w);

        bannerScrollViewer.GetComponent<UIScrollView>().ResetPosition();
        for (int i = 0; i < bannerContainer.transform.childCount; i++)
        {
            GameObject bannerImg = bannerContainer.transform.GetChild(i).gameObject;
            UITexture ban1Texture = bannerImg.GetComponent<UITexture>();
            ban1Texture.height = (int)height;
        }
        // Turning the object off and on runs its disable and enable handlers again after the
        // resize.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
    public UITexture GetTexture(int index)
    {
        GameObject bannerImg = bannerContainer.transform.GetChild(index).gameObject;
        UITexture banTexture = bannerImg.GetComponent<UITexture>();
        return banTexture;
    }

}
