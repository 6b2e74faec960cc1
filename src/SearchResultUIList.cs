/*
 * UIList subclass for search results and the "my" lists. resultType chooses which model each item
 * binds to and how an empty result is shown. It counts how many rows fit between the page bars,
 * minus the list's top offset, and asks for more data when fewer than half a page of items remain
 * past the visible start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchResultUIList : UIList
{
    /// <summary>
    /// Without an empty-result prefab nothing is shown. The search page stretches it over the
    /// visible list area at y 90; other types center it below the list, with a button wired to open
    /// a search.
    /// </summary>
    protected override void SetEmptyResultUI()
    {
        if (searchResultEmptyUi == null)
        {
            return;
        }

        if (resultType == ResultType_Enum.SearchResultPage)
        {
            GameObject obj = NGUITools.AddChild(gameObject, searchResultEmptyUi);

            obj.transform.localPosition = new Vector3(0, 90);


            UISprite sp = obj.GetComponent<UISprite>();

            YXPageInfo pageInfo = pageScript.gameObject.GetComponent<YXPageInfo>();
            // Example: screen 1334, top bar 128, bottom bar 98, top offset 18 gives height 1090.
            sp.height = (int)(FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight - listTopHeight);
        }
        else
        {
            GameObject obj = NGUITools.AddChild(gameObject, searchResultEmptyUi);

            // Places its center half its own height plus 30 units below the origin.
            obj.transform.localPosition = new Vector3(0, -(obj.GetComponent<UIWidget>().height / 2) - 30);

            UIEventListener.Get(obj.transform.FindChild("Btn").gameObject).onClick = MyPage_EmptyResultBtnClick;
        }
    }

    /// <summary>
    /// Without a city, opens city selection with ToPage 2 and shows a prompt. Otherwise opens the
    /// search page, converting the type by numeric value minus one, e.g. MyOrg (1) becomes
    /// SearchTypeEnum value 0.
    /// </summary>
    void MyPage_EmptyResultBtnClick(GameObject btn)
    {
        if (UserAccountInformation.cityId == null)
        {
            Dictionary<string, object> cityData = new Dictionary<string, object>();
            cityData.Add("ToPage", 2);

            YXFrame.Instanse().ToPage("Home/SearchCity", cityData);

            YXFrame.Instanse().ShowMsgBox("请选择城市");
        }
        else
        {
            Dictionary<string, object> data = new Dictionary<string, object>();


            P.LogGreen("type:" + (SearchResultUIList.ResultType_Enum)((int)resultType - 1));

            data.Add("type", (SearchTypeEnum)((int)resultType - 1));

            YXFrame.Instanse().ToPage("Home/SearchResultPage", data);
        }
    }

    private int listTopHeight = 0;

    /// <summary>
    /// Example: 1090 visible over 183 + 9 = 192 gives 5 rows (960). The 130 left over exceeds 15,
    /// so 6 is returned.
    /// </summary>
    protected override int GetScreenCanShowRowCount()
    {
        YXPageInfo info = pageScript.gameObject.GetComponent<YXPageInfo>();

        float p = panel.transform.localPosition.y;

        //显示列表高度 = 整个屏幕高度 - 头部高度 - 底部高度
        float screenHeight = (FrameConst.screenHeight - info.topbarHeight - info.bottombarHeight);

        // Until the panel has scrolled past the top offset, only the scrolled part of that offset
        // is given back; at no scroll the full offset is subtracted.
        if (p - panelStartY < listTopHeight)
        {
            //减去列表额外的高度
            screenHeight = (FrameConst.screenHeight - info.topbarHeight - info.bottombarHeight - listTopHeight) + (p - panelStartY);
        }

        //可显示行数 = 显示列表高度 / 每个Item高度
        int row = (int)screenHeight / (oneItemHeight + oneItemVDistance);

        if (Mathf.Abs(screenHeight - row * (oneItemHeight + oneItemVDistance)) > 15)
        {
            row++;
        }

        return row;
    }

    /// <summary>
    /// Example: 50 items, one per line, start index 30 gives 49 - 30 = 19 &lt; 25, so more data is
    /// requested.
    /// </summary>
    protected override bool PreRefreshCondition(int screenShowStartIndex)
    {
        return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < (searchRows / 2);
    }

    private ResultType_Enum resultType = ResultType_Enum.SearchResultPage;

    public void SetResultType(ResultType_Enum type)
    {
        resultType = type;
    }

    public void SetListTopHight(int height)
    {
        listTopHeight = height;
    }

    /// <summary>
    /// Casts data to the model for resultType; mismatched data throws InvalidCastException, and
    /// unknown types bind nothing.
    /// </summary>
    protected override void InitItemData(GameObject itemFrefab, object data)
    {
        switch (resultType)
        {
            case ResultType_Enum.SearchResultPage:
                itemFrefab.GetComponent<SearchItemDataScript>().InitData((SearchRequestModel.SearchOneData)data);
                break;
            case ResultType_Enum.MyOrg:
                itemFrefab.GetComponent<SearchItemDataScript>().InitMyOrgData((OrgModel.Org)data);
                break;
            case ResultType_Enum.MyKechen:
                itemFrefab.GetComponent<SearchItemDataScript>().InitMyKechenData((KechenModel.Kechen)data);
                break;
            case ResultType_Enum.MyTehuiKechen:
                itemFrefab.GetComponent<SearchItemDataScript>().InitMyTehuiKechenData((KechenModel.Kechen)data);
                break;
            case ResultType_Enum.MyMianfeitiyan:
                itemFrefab.GetComponent<SearchItemDataScript>().InitMyMianfeitiyanData((MianfeitiyanModel.Mianfeitiyan)data);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The "my" values sit one above their SearchTypeEnum values in MyPage_EmptyResultBtnClick.
    /// </summary>
    public enum ResultType_Enum
    {
        SearchResultPage = 0,
        MyOrg = 1,
        MyKechen = 2,
        MyTehuiKechen = 3,
        MyMianfeitiyan = 4,
    }
}
