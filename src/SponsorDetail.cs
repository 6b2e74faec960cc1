/*
 * Shows the sponsor of an activity. PreOpen reads actId, adds a back button and title, and posts
 * the id to two endpoints. One reply fills the address, contact, brief and page title, skipping
 * null fields. The other lists similar activities, reusing the existing prefab for the first row
 * and cloning it for the rest. The contact label's parent works as a call button only when a
 * contact is present.
 */
using UnityEngine;
using System.Collections.Generic;

public class SponsorDetail : YXPage
{
    public UILabel address;
    public UILabel tel;
    public UILabel sponsorIntro;
    public GameObject actItemPrefab;
    public UISprite itemBg;

    private string telNum;
    private string openMapParam;
    private long actId;
    private TopTitle topTitle;

    public override bool PreOpen(Dictionary<string, object> data = null)
    {
        // The indexer throws if the "actId" key is missing; a null value leaves actId at 0.
        if (data["actId"] != null)
        {
            actId = (long)data["actId"];

        }
        AddTopBarChild("TopBtnBack");
        topTitle = AddTopBarChild("TopTitle").GetComponent<TopTitle>();
        // Both requests are sent before base.PreOpen runs.
        DoHttpPost();
        return base.PreOpen(data);
    }

    private void DoHttpPost()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("actId", actId);
        Http.Post<SponsorDetailModel>(string.Empty, "activity/act.do", param, SponsorDtlSucessCallBack, FailCallback, ErrCallback);
        // The two replies are handled on their own, and neither callback depends on the other.
        Http.Post<SimilaActrivityModel>(string.Empty, "activity/act/listAct.do", param, SimilaActSucessCallBack, FailCallback, ErrCallback);
    }

    private void SponsorDtlSucessCallBack(SponsorDetailModel result)
    {
        if (result.address != null)
        {
            address.text = result.address;
        }if (result.contact != null)
        {
            UIEventListener.Get(tel.transform.parent.gameObject).onClick = TelClick;
            tel.text = result.contact;
            telNum = result.contact;
        }
        if (result.brief != null)
        {
            sponsorIntro.text = result.brief;
        }
        if (result.name != null)
        {
            topTitle.SetTitle(result.name);
        }
    }
    private void SimilaActSucessCallBack(SimilaActrivityModel result)
    {
        if (result.rows != null && result.rows.Count != 0)
        {
            actItemPrefab.SetActive(true);
            GameObject act;
            for (int i = 0; i < result.rows.Count; i++)
            {
                // The scene's own prefab holds the first row; each clone is placed 228 units
                // lower, so the row at i = 2 sits at y = -456.
                if (i == 0)
                {
                    act = actItemPrefab;
                }
                else
                {
                    act = NGUITools.AddChild(actItemPrefab.transform.parent.gameObject, actItemPrefab);
                    Vector3 pos = act.transform.localPosition;
                    pos.y = -228 * i;
                    act.transform.localPosition = pos;
                }

                act.GetComponent<SimilarActItemInfo>().SetItemDate(result.rows[i]);

                // After the last row, the background's bottom anchor moves to that row, and the
                // widget is toggled off and on so it picks up the new anchor.
                if (i == result.rows.Count - 1)
                {
                    itemBg.bottomAnchor.target = act.transform;
                    itemBg.bottomAnchor.Set(0, 0);
                    itemBg.enabled = false;
                    itemBg.enabled = true;
                }
            }
        }
    }

    void ShowMap(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // MapInvoking runs 0.2 s after the click sound, found by its name through Invoke.
        Invoke("MapInvoking", 0.2f);
    }

    void MapInvoking()
    {
        // Does nothing unless openMapParam and the root instance are both set.
        if (openMapParam != null && UIRootInit.rootInstance != null)
        {
            UIRootInit.rootInstance.CallAndroidFunction("openMap", openMapParam);
        }
    }

    void TelClick(GameObject go)
    {
        // Logged-in users with a known contact trigger the native "Phone" call; users who are not
        // logged in get a message and the login page.
        if (UserAccountInformation.isLogin)
        {
            if (telNum != null)
            {
                UIRootInit.rootInstance.CallAndroidFunction("Phone", telNum);
            }
        }
        else
        {
            YXFrame.Instanse().ShowMsgBox("请先登录");
            ObletroTool.ShowLoginpage();
        }
    }
}
