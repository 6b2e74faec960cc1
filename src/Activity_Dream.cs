/*
 * Shows one activity picture at a time, with left and right arrows that wrap around, and loads the
 * activity list page by page. Each page's rows are sorted and stored in dicPicData under a running
 * index, and a download callback fills in each picture's texture later. ShowIndex draws the
 * current entry, starts its download if needed, and requests the next page when fewer than 15
 * loaded entries lie ahead; isRequest keeps one page request in flight. Tapping the picture opens
 * the activity detail page for the shown entry's id.
 */
using System.Collections.Generic;
using UnityEngine;

public class Activity_Dream : YXPage
{
    const bool needShowTemp = false;
    //梦想基金当前图片索引
    private int currmentIndex = 0;
    //请求第i页数据
    private int currmentPage = 1;
    //每页数量
    public const int requestRows = 30;

    //i对应的图片数据，数据格式：[url,图片,活动id,星标标志，发布标志]
    private Dictionary<int, List<object>> dicPicData = new Dictionary<int, List<object>>();
    //一共多少条数据
    private int? totalDataCount = 0;

    public GameObject spriteLeft;
    public GameObject spriteRight;
    public UITexture picture;
    public GameObject star;
    private bool isRequest = false;

    public override void OnOpen(Dictionary<string, object> pageParam = null)
    {
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("梦想基金");

        UIEventListener.Get(spriteLeft).onClick = LeftPicture;
        UIEventListener.Get(spriteRight).onClick = RightPicture;
        UIEventListener.Get(picture.gameObject).onClick = onPressPicture;

        // Deferred briefly by Invoke, so the first page is requested after OnOpen has returned.
        Invoke("RequestInterface", 0.02f);
    }

    //请求成功回调函数
    private void RequestSuccCallback(ActivityListModel result)
    {
        if (result.result != 1)
        {
            return;
        }

        totalDataCount = result.total;
        // The arrows appear only when the total exceeds one; a null total hides them.
        spriteLeft.SetActive(totalDataCount != null && totalDataCount > 1);
        spriteRight.SetActive(totalDataCount != null && totalDataCount > 1);
        // Sorting is per page: rows from later pages are appended after the earlier ones, not
        // merged into their order.
        result.rows.Sort(new ActivityListSortRegular());
        for (int i = 0; i < result.rows.Count; i++)
        {
            // Running index across pages, e.g. page 2, row 3 gives (2 - 1) * 30 + 3 = 33.
            int globalIndex = (currmentPage - 1) * requestRows + i;

            List<object> dataList = new List<object>();
            dataList.Add(result.rows[i].img);
            // The texture slot stays null until DownLoadPicSuc fills it.
            dataList.Add(null);
            dataList.Add(result.rows[i].id);
            dataList.Add(result.rows[i].labelStar);
            dataList.Add(result.rows[i].phase);
            // Dictionary.Add throws on an index already present, so each page must be stored only
            // once.
            dicPicData.Add(globalIndex, dataList);
        }

        //如果是第一页，赋值当前图片索引为0
        if (currmentPage == 1)
        {
            currmentIndex = 0;
            ShowIndex();
        }

        isRequest = false;
    }
    //请求失败或者错误回调函数
    private void RequestErrorOrFailCallback(string messsgae)
    {
        isRequest = false;
        // The next request asks for the failed page again, so the slots stay contiguous.
        if (currmentPage > 1)
        {
            currmentPage--;
        }
    }

    //请求网络接口
    private void RequestInterface()
    {
        isRequest = true;

        ObletroTool.RequestActivityList(0, currmentPage, requestRows, RequestSuccCallback, true
            , RequestErrorOrFailCallback, RequestErrorOrFailCallback);
    }

    private void onPressPicture(GameObject obj)
    {
        Dictionary<string, object> dictData = new Dictionary<string, object>();
        // Needs an entry at currmentIndex; slot 2 is the row id, passed on as id.
        dictData.Add("id", dicPicData[currmentIndex][2]);

        YXFrame.Instanse().ToPage("ActivityDetail/ActivityDetail", dictData);
    }

    //获取当前图片
    private Texture GetCurrmentTexture()
    {
        if (dicPicData.ContainsKey(currmentIndex))
        {
            return (Texture)dicPicData[currmentIndex][1];
        }
        return null;
    }


    //左箭头按下
    private void LeftPicture(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        if (dicPicData == null || dicPicData.Count == 0 || dicPicData.Count <= 1)
        {
            return;
        }

        currmentIndex--;
        // Wraps to the last loaded entry, e.g. with 30 loaded, 0 goes to 29.
        if (currmentIndex < 0)
        {
            currmentIndex = dicPicData.Count - 1;
        }

        ShowIndex();

    }
    //右箭头按下
    private void RightPicture(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        if (dicPicData == null || dicPicData.Count == 0 || dicPicData.Count <= 1)
        {
            return;
        }

        currmentIndex++;
        if (currmentIndex == dicPicData.Count)
        {
            currmentIndex = 0;
        }

        ShowIndex();
    }

    private void ShowTemp()
    {
    }
    //展示当前索引下的图片
    private void ShowIndex()
    {
        Texture texture = GetCurrmentTexture();
        if (texture == null)
        {
            ShowTemp();
            // The download reports back with this currmentIndex as picIndex, so a later arrow
            // press does not misplace the texture.
            StartCoroutine(DownLoadPic.GetImg((string)dicPicData[currmentIndex][0], currmentIndex, DownLoadPicSuc));
        }
        else
        {
            picture.width = 600;
            picture.height = 860;
        }
        // Null while downloading, which clears the previous picture.
        picture.mainTexture = texture;

        //如果是已报名和已满员，则显示成灰色

        if (dicPicData[currmentIndex][4] != null && (byte)dicPicData[currmentIndex][4] == 2)
        {
            picture.color = new Color(0.4f, 0.4f, 0.4f);
            picture.gameObject.GetComponent<WidgetPressColor>().SetColor(new Color(0.4f, 0.4f, 0.4f), new Color(0.9f, 0.8f, 0.6f));
        }
        else
        {
            picture.color = new Color(1, 1, 1);
            picture.gameObject.GetComponent<WidgetPressColor>().SetColor(new Color(1, 1, 1), new Color(0.9f, 0.8f, 0.6f));
        }


        if (texture != null)
        {
            // The star shows only once the texture is loaded and slot 3 unboxes as byte 0.
            star.SetActive(dicPicData[currmentIndex][3] != null && (byte)dicPicData[currmentIndex][3] == 0);
        }
        else
        {
            star.SetActive(false);
        }

        //图片数量小于15个，再请求图片
        if (dicPicData.Count - currmentIndex < 15)
        {
            if (totalDataCount != null && dicPicData.Count < totalDataCount && !isRequest)
            {
                isRequest = true;
                currmentPage++;
                RequestInterface();
            }
        }
    }
    //图片下载成功
    private void DownLoadPicSuc(int picIndex, Texture texture)
    {
        // Stored by picIndex, so the texture lands on the right entry even if the user has moved
        // on.
        dicPicData[picIndex][1] = texture;
        Texture currTexture = GetCurrmentTexture();
        if (currTexture != null)
        {
            picture.width = 600;
            picture.height = 860;
            picture.mainTexture = currTexture;
            if (picIndex == currmentIndex)
            {
                picture.mainTexture = currTexture;
            }
        }
        // The star is recomputed for the shown entry, not for picIndex.
        star.SetActive(dicPicData[currmentIndex][3] != null && (byte)dicPicData[currmentIndex][3] == 0);
    }
}
