/*
 * Builds the activity home page. It adds the menu button, the title and the bottom bar with the
 * activity tab selected, then finds three fixed texture slots. When the opening data carries a
 * "data" list, it schedules DownLoadTexture to load up to three images into those slots. Each
 * slot's click opens a page chosen only by which slot was hit, so the list decides what the slots
 * show but not where they lead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainActivity : YXPage
{
    private Transform TextureA;


    private Transform TextureB;

    private Transform TextureC;

    /// <summary>
    /// 所有活动列表
    /// </summary>
    private List<HomeGuanggaoRequestModel.HomeGuanggaoItem> param;

    public override void OnOpen(Dictionary<string, object> data)
    {
        this.AddTopBarChild("TopBtnMenu");

        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("活动");

        this.AddBottomBarChild("BottomMenuBar").GetComponent<BottomMenuBar>().select(BottomMenuBar.MenuBarItem.Activity);

        

        TextureA = this.gameObject.transform.FindChild("TextureA");
        TextureB = this.gameObject.transform.FindChild("TextureB");
        TextureC = this.gameObject.transform.FindChild("TextureC");

        //get the picture
        //获取要显示的图片数据
        if (data != null)
        {

            if (data.ContainsKey("data"))
            {
                // The cast needs the stored value to be exactly this list type, or it throws.
                // param stays null when no list is passed, and DownLoadTexture is scheduled only
                // when a list was stored.
                param = (List<HomeGuanggaoRequestModel.HomeGuanggaoItem>)data["data"];

                this.Invoke("DownLoadTexture", 0.02f);

            }
        }

        UIEventListener.Get(TextureA.gameObject).onClick = this.OnClick;
        UIEventListener.Get(TextureB.gameObject).onClick = this.OnClick;
        UIEventListener.Get(TextureC.gameObject).onClick = this.OnClick;
    }

    /// <summary>
    /// Downloads the textures.
    /// </summary>
    private void DownLoadTexture()
    {
        // The item index picks the slot: 0 goes to A, 1 to B and 2 to C. A list of 2 fills A and B
        // and leaves C untouched, and items past the third are ignored.
        for (int i = 0; i < 3 && i < param.Count; i++)
        {
            P.LogGreen("i = " + i + param[i].img);
            if (i == 0)
            {
                this.StartCoroutine(DownLoadPic.GetImg(param[i].img, TextureA.gameObject.GetComponent<UITexture>(), null, null));
            }
            else if (i == 1)
            {
                this.StartCoroutine(DownLoadPic.GetImg(param[i].img, TextureB.gameObject.GetComponent<UITexture>(), null, null));
            }
            else
            {

                this.StartCoroutine(DownLoadPic.GetImg(param[i].img, TextureC.gameObject.GetComponent<UITexture>(), null, null));
            }

        }
    }

    /// <summary>
    /// Handles the click.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnClick(GameObject go)
    {
        string page = null;
        Dictionary<string, object> data = null;
        // B and C open the same page and differ only in the title and type passed to it, while A
        // passes no data. A click on any other object leaves page null, so nothing opens.
        if (go.Equals(TextureA.gameObject))
        {
            page = "Activity/Activity_Dream";
        }
        else if (go.Equals(TextureB.gameObject))
        {
            page = "Activity/ActivityPictureListPage";
            data = new Dictionary<string, object>();
            data.Add("title", "我要当童星");
            data.Add("type", 1);
        }
        else if (go.Equals(TextureC.gameObject))
        {
            page = "Activity/ActivityPictureListPage";
            data = new Dictionary<string, object>();
            data.Add("title", "艺术生训练营");
            data.Add("type", 2);
        }
        //if is exist ,jump
        if (page != null)
        {
            YXFrame.Instanse().ToPage(page, data, false);
        }

    }
}
