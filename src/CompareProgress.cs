/*
 * Comparison page that picks a random percentage and shows it with a band icon, colored labels and
 * a matching encouragement line. preView rolls the number, finds its band in dataList and takes
 * the colors from textDic. setView then loads the band's texture and fills the labels. OnOpen
 * builds the top bar and runs this once per opening.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CompareProgress : YXPage
{
    public UITexture iconTextrue;
    public UILabel progressLabel;
    public UILabel descLabel;
    public UILabel upLabel;
    public UILabel downLabel;
    public UITexture bgUITexture;

    private Dictionary<int, List<string>> textDic;
    private int random = 0;
    private int iconIndex;
    private const string GRAY = "gray";
    private const string WHITE = "white";

    private string colorUp;
    private string colorProgress;
    private string colorDown;

    private string up_gray = "[9b9999]练习时间超出[-]";
    private string up_white = "[ffffff]练习时间超出[-]";
    private string down_gray = "[9b9999]其他学生练习时间[-]";
    private string down_white = "[ffffff]其他学生练习时间[-]";

    private List<string> descList = new List<string>() { "好好加油啊！赶上去！", "还有差距啊，要更努力！", "再加把劲，冲出去！", "我们真的为你骄傲，继续努力的你会更棒！", "太厉害了，持之以恒才行！" };
    /// <summary>
    /// Band edges: band i covers dataList[i] up to, but not including, dataList[i + 1].
    /// </summary>
    private List<int> dataList = new List<int>() { 0, 15, 30, 60, 80, 100 };

    void Start()
    {

    }

    void Update()
    {
        // Runs the frame's Android back-button handling on every frame while this page is active.
        YXFrame.Instanse().AndroidButtonBack();
    }

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        GameObject go = AddTopBarChild("ShareBtn");
        go.transform.localPosition = new Vector3(300, -50, 0);
        UIEventListener.Get(go).onClick = clickHandler;

        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle(string.Empty);

        preView();
    }

    private void resizeBG()
    {
        GameObject go = GameObject.Find("ViewAnchor");
        bgUITexture.topAnchor.target = go.transform;
        // Pins the top edge 100 units below the top of ViewAnchor and the bottom edge to its
        // bottom.
        bgUITexture.topAnchor.Set(1, -100);
        bgUITexture.bottomAnchor.target = go.transform;
        bgUITexture.bottomAnchor.Set(0, 0);
    }

    private void preView()
    {

        // Each entry holds the up, progress and down label colors for one band, in that order.
        textDic = new Dictionary<int, List<string>>()
        {
            {0,new List<string>(){GRAY,GRAY,GRAY}},
            {1,new List<string>(){GRAY,GRAY,WHITE}},
            {2,new List<string>(){GRAY,GRAY,GRAY}},
            {3,new List<string>(){GRAY,WHITE,WHITE}},
            {4,new List<string>(){WHITE,WHITE,WHITE}},
        };

        // Next(1, 100) yields 1 to 99, which always falls in one band. iconIndex therefore ends as
        // 1 to 5, and setView's descList[iconIndex - 1] stays in range. Example: 42 lands in 30 to
        // 60, giving i 2 and iconIndex 3.
        int random = new System.Random().Next(1, 100);
        int iconIndex = 0;
        for (int i = 0; i < dataList.Count - 1; i++)
        {
            if (random >= dataList[i] && random < dataList[i + 1])
            {
                iconIndex = i + 1;
                var tempList = textDic[i];
                colorUp = tempList[0];
                colorProgress = tempList[1];
                colorDown = tempList[2];
                Debug.Log("preView i:" + i + ":iconIndex:" + iconIndex + "::" + tempList);
                break;
            }
        }

        setView(random, iconIndex);
    }

    private void setView(float progress, int iconIndex)
    {
        Debug.Log("setView:" + iconIndex);
        var temp = Resources.Load("Textures/tempData/CompareProgeress/" + iconIndex);
        var tempTT = (Texture2D)temp;
        Resources.UnloadAsset(temp);
        iconTextrue.mainTexture = tempTT;

        progressLabel.text = progress + "%";
        progressLabel.color = Color.white;
        // The [rrggbb]...[-] tags are NGUI color markup that picks gray or white text for this
        // band.
        if (colorProgress == GRAY)
        {
            progressLabel.text = "[9b9999]" + progress + "%[-]";
        }
        else
        {
            progressLabel.text = "[ffffff]" + progress + "%[-]";
        }
        upLabel.color = Color.white;
        if (colorUp == GRAY)
        {
            upLabel.text = up_gray;
        }
        else
        {
            upLabel.text = up_white;
        }
        downLabel.color = Color.white;
        if (colorDown == GRAY)
        {
            downLabel.text = down_gray;
        }
        else
        {
            downLabel.text = down_white;
        }
        // Band index 1 to 5 maps to descList entries 0 to 4.
        descLabel.text = descList[iconIndex - 1];
    }

    private void clickHandler(GameObject go)
    {
    }

}
