/*
 * Adds page prefabs under subPageContainer and offsets the scroll view below the top bar. AddPage
 * keeps the new instance in page and passes the key, path, data and root to its
 * YXPage.ExecuteOpen; YXBodyScrollView.Start later reads page from here.
 */
using System.Collections.Generic;
using UnityEngine;

public class YXBody : MonoBehaviour
{
    public GameObject subPageContainer;
    public GameObject scrollView;
    public GameObject page;
    public GameObject DragScrollView;

    public void AddPage(int pageKey, GameObject pagePrefab, string path, Dictionary<string, object> data, YXPageRoot pageRoot)
    {
        page = NGUITools.AddChild(this.subPageContainer, pagePrefab);

        YXPage content = page.GetComponent<YXPage>();
        content.ExecuteOpen(pageKey, path, data, pageRoot);
    }

    public void HeightResize(float topbarHeight)
    {
		// With screenHeight 1280 and a 91 top bar the offset is 640 − 91 = 549.
		float height = FrameConst.screenHeight / 2 - topbarHeight;
        this.scrollView.GetComponent<YXBodyScrollView>().SetOffsetY(height);



    }

}
