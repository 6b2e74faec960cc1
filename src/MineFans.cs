/*
 * OnOpen reads the list type and person, then asks attention/listFans.do for page 1.
 * FansSuccCallback adds the rows to fansItemList and records hasNext. When the list is dragged to
 * its end, UIListRefresh asks for the next page. isRequest stays true from the time a request is
 * sent until its reply or failure arrives. UpdateInterface starts again from page 1 when a page
 * above reports a follow change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page "Mine2.0/MineFans": the fans (type 0) or the followed users (type 1) of the person in
/// "personId" (the signed-in user when it is absent), loaded a page at a time from
/// attention/listFans.do.
/// </summary>
public class MineFans : YXPage
{
    public GameObject fanItemPrefab;
    public FansItemList fansItemList;

    private const int rows = 20;
    private int page;
    private int type;
    private long personId;
    private bool hasNext;
    private bool isRequest;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        // "type" must be present as a boxed int and "personId" as a boxed long. The unboxing casts
        // fail for any other type.
        type = (int)data["type"];
        personId = data.ContainsKey("personId") ? (long)data["personId"] : UserAccountInformation.id;
        string title = type == 0 ? "粉丝" : "关注";
        // For example, with no "name" and type 1 the title is "我的关注".
        title = (data.ContainsKey("name") ? (string)data["name"] + "的" : "我的") + title;
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle(title);

        fansItemList.type = type;
        fansItemList.Init(this, 183);
        fansItemList.SetPrefab(fanItemPrefab, 1, rows);
        RequestPage(1);
    }

    private void RequestPage(int requestPage)
    {
        isRequest = true;
        // page is set before the reply comes back, so FansSuccCallback knows whether to replace
        // the list (page 1) or add to it.
        page = requestPage;
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("personId", personId);
        param.Add("type", type);
        param.Add("page", page);
        param.Add("rows", rows);
        YXFrame.Instanse().ShowLoading();
        // With useCache false, every page is fetched fresh. Failure and transport error share one
        // handler, and both clear isRequest.
        Http.Post<MineFansModel>(string.Empty, "attention/listFans.do", param, FansSuccCallback, RequestFailCallback, RequestFailCallback, false);
    }

    private void FansSuccCallback(MineFansModel result)
    {
        YXFrame.Instanse().HideLoading();
        isRequest = false;
        // The server sends hasNext 1 when there are more pages after this one.
        hasNext = result.hasNext == 1;
        List<UIListItemDataStruct> list = new List<UIListItemDataStruct>();
        for (int i = 0; i < result.rows.Count; i++)
        {
            UIListItemDataStruct item = new UIListItemDataStruct();
            item.img = result.rows[i].img;
            item.data = result.rows[i];
            list.Add(item);
        }
        // True on page 1 replaces the rows already shown. Later pages are added after them.
        fansItemList.AddData(list, page == 1);
    }

    private void RequestFailCallback(string message)
    {
        isRequest = false;
        FailCallback(message);
    }

    public override bool isEnd()
    {
        return !hasNext;
    }

    //列表滑到底部时加载下一页
    public override void UIListRefresh(LoadingStateEnum loadingState = LoadingStateEnum.None)
    {
        // isRequest stops a second drag from asking for the same next page while one is still
        // loading.
        if (!isRequest && hasNext)
        {
            RequestPage(page + 1);
        }
    }

    //关注或取消关注后，返回的个人空间和我的页面重新读取粉丝和关注数
    public override List<string> BeforeClose()
    {
        return new List<string> { "my/otherSpace.do", "my/myIndex.do" };
    }

    //从个人空间返回且关注状态改变时重新加载
    public override void UpdateInterface(List<string> list)
    {
        if (list.Contains("attention/listFans.do"))
        {
            // Starts again from page 1, so the first page replaces the whole list.
            RequestPage(1);
        }
    }
}
