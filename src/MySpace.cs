/*
 * Shows a person's profile space, either the signed-in user's or another person's. When the page
 * opens it sends one profile request and four one-row section requests, for a course, a discounted
 * course, an activity and an organisation. Each request has its own success callback, which fills
 * its own widget group and stores that item's Id on the matching MySpaceItemInfo. JumpToPage
 * routes every "more" and item tap by the button's GameObject name and treats a section Id of zero
 * as nothing loaded. Follow and unfollow adjust the fan count locally, and BeforeClose returns the
 * list of data names for other pages to refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MySpace : YXPage
{
    public GameObject UserInfo;
    public UITexture photo;
    public UILabel name;
    public UILabel speciality;
    public UILabel yiAge;
    public UILabel fance;
    public UILabel attention;
    public UILabel lv;
    public UILabel rank;
    public GameObject AttBtn;
    public GameObject CalAttBtn;
    public GameObject Map;
    /// <summary>
    /// Every entry is routed to JumpToPage, which switches on the GameObject's name, so renaming
    /// one of these objects in the scene silently disables its navigation.
    /// </summary>
    public List<GameObject> moreBtn;
    /// <summary>
    /// Thumbnail slots filled by index from the profile's photo rows. There must be at least as
    /// many slots as photos returned, or indexing throws in SpaceSuccessCallBack.
    /// </summary>
    public List<UITexture> textureList;
    public UITexture GroupUp;
    public MySpaceItemInfo OrgInfo;
    public MySpaceItemInfo CourseInfo;
    public MySpaceItemInfo ActivityInfo;
    public MySpaceItemInfo FreeInfo;
    private KechenModel.Kechen tehuiKechenInfo;
    /// <summary>
    /// Person whose space is shown. OnOpen sets it, and it is sent as personId to every request and
    /// as attentionId when following or unfollowing.
    /// </summary>
    private long id = 0L;
    /// <summary>
    /// Follow state from the profile response; it decides which of AttBtn and CalAttBtn starts
    /// visible.
    /// </summary>
    private bool isAttent;
    private TopTitle title;
    /// <summary>
    /// Built as "latitude,longitude,name" by OrgSuccessCallback; it stays null when no organisation
    /// is returned, and then MapInvoking does nothing.
    /// </summary>
    private string openMapParam;
    /// <summary>
    /// Full-size photo textures in the same order as the profile's photo rows. Entries are null
    /// placeholders until GetTexture stores each download.
    /// </summary>
    private List<Texture> photoList;
    private bool needReash;
    /// <summary>
    /// numPhoto is the photo count of the profile response and postPhoto counts finished full-size
    /// downloads; GetTexture compares the two.
    /// </summary>
    private int numPhoto;
    private int postPhoto;
    /// <summary>
    /// Full-size URLs only for rows with a non-empty img, so this can be shorter than photoList.
    /// </summary>
    private List<string> photoHttpList;
    private JumpTypeEnum backPageRush;
    /// <summary>
    /// Flipped on every successful follow or unfollow, so an even number of changes leaves it false
    /// and BeforeClose skips the fans refresh.
    /// </summary>
    private bool isReash;
    private static Dictionary<string, int> jc;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        this.title = base.AddTopBarChild("TopTitle").GetComponent<TopTitle>();
        // Another person's space is shown only when an "id" is passed and differs from the
        // signed-in account; otherwise the signed-in id is used and the fixed own-space title is
        // set. The cast unboxes, so the value must be a boxed long; a boxed int throws
        // InvalidCastException.
        if (data != null && data.ContainsKey("id") && data["id"] != null && (((long) data["id"]) != UserAccountInformation.id))
        {
            this.id = (long) data["id"];
        }
        else
        {
            this.id = UserAccountInformation.id;
            this.title.SetTitle("我的空间");
        }
        // FindGameObj must run before any response arrives, because the callbacks append to the
        // lists it creates.
        this.FindGameObj();
        base.AddTopBarChild("TopBtnBack");
        // Invoke looks the method up by name string, so renaming DoHttpPost breaks this call
        // without a compile error.
        base.Invoke("DoHttpPost", 0.2f);
    }

    private void FindGameObj()
    {
        this.photoHttpList = new List<string>();
        this.photoList = new List<Texture>();
        // The rank tap target is the "bg" child of the rank label's parent, not the label itself.
        UIEventListener.Get(this.rank.transform.parent.FindChild("bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.ToRankList);
        for (int i = 0; i < this.moreBtn.Count; i++)
        {
            UIEventListener.Get(this.moreBtn[i]).onClick = new UIEventListener.VoidDelegate(this.JumpToPage);
        }
        this.photoList = new List<Texture>();
    }

    private void DoHttpPost()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Falls back to the signed-in id if id is still zero.
        if (this.id == 0L)
        {
            parameters.Add("personId", UserAccountInformation.id);
        }
        else
        {
            parameters.Add("personId", this.id);
        }
        // The profile request and the four section requests below are all sent at once without
        // waiting, so their callbacks can complete in any order. Each writes only its own widgets,
        // and all share the inherited failure and error handlers.
        Http.Post<MySpaceModel>(string.Empty, "my/v2/otherSpace.do", parameters, new Http.HttpRequestSuccCallback<MySpaceModel>(this.SpaceSuccessCallBack), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
        // The section requests send this.id as it is, without the zero fallback used for the
        // profile request.
        this.RequestKechen();
        this.RequestTehuiKechen();
        this.RequestActivity();
        this.RequestOrg();
    }

    private void RequestKechen()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Only the first row is requested because the page shows one preview item; the "more"
        // buttons open the full list.
        parameters.Add("rows", 1);
        parameters.Add("page", 1);
        parameters.Add("personId", this.id);
        // Type 0 fetches ordinary courses from the same endpoint that RequestTehuiKechen calls
        // with type 1.
        parameters.Add("type", 0);
        Http.Post<KechenModel>(string.Empty, "my/v2/joinCB.do", parameters, new Http.HttpRequestSuccCallback<KechenModel>(this.KechenSuccessCallback), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
    }

    private void KechenSuccessCallback(KechenModel result)
    {
        if ((result.rows != null) && (result.rows.Count != 0))
        {
            this.CourseInfo.Id = result.rows[0].id;
            // Long names are cut to 12 characters plus "...". For example, a 15-character name
            // shows its first 12 characters followed by the ellipsis. Here name must be non-null,
            // unlike orgName below.
            if (result.rows[0].name.Length > 12)
            {
                this.CourseInfo.MainTitle.text = result.rows[0].name.Substring(0, 12) + "...";
            }
            else
            {
                this.CourseInfo.MainTitle.text = result.rows[0].name;
            }
            if (result.rows[0].orgName != null && result.rows[0].orgName.Length > 12)
            {
                this.CourseInfo.SubTitle.text = result.rows[0].orgName.Substring(0, 12) + "...";
            }
            else
            {
                this.CourseInfo.SubTitle.text = result.rows[0].orgName;
            }
            if ((result.rows[0].img != null) && (result.rows[0].img != string.Empty))
            {
                base.StartCoroutine(DownLoadPic.GetImg(result.rows[0].img, this.CourseInfo.Photo, null, null));
            }
            // The distance text is computed from the item's coordinates.
            this.CourseInfo.Distance.text = ObletroTool.GetOrgDistance(result.rows[0].longitude, result.rows[0].latitude);
            this.CourseInfo.numSee.text = result.rows[0].click + "人浏览";
            long? priceInt = result.rows[0].priceInt;
            // Only levels 0 to 3 map to yearly price-band labels. A missing or out-of-range level
            // leaves the Time label as it was.
            if (priceInt.HasValue)
            {
                long priceLevel = priceInt.Value;
                if (priceLevel >= 0L && priceLevel <= 3L)
                {
                    switch ((int) priceLevel)
                    {
                        case 0:
                            this.CourseInfo.Time.text = "5000元以下/年";
                            break;

                        case 1:
                            this.CourseInfo.Time.text = "5001-10000元/年";
                            break;

                        case 2:
                            this.CourseInfo.Time.text = "10001-20000元/年";
                            break;

                        case 3:
                            this.CourseInfo.Time.text = "20000元以上/年";
                            break;
                    }
                }
            }
        }
    }

    private void RequestOrg()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("rows", 1);
        parameters.Add("page", 1);
        parameters.Add("personId", this.id);
        Http.Post<OrgModel>(string.Empty, "my/joinOrg.do", parameters, new Http.HttpRequestSuccCallback<OrgModel>(this.OrgSuccessCallback), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
    }

    private void OrgSuccessCallback(OrgModel result)
    {
        if ((result.rows != null) && (result.rows.Count != 0))
        {
            this.OrgInfo.Id = result.rows[0].id;
            if (result.rows[0].name.Length > 12)
            {
                this.OrgInfo.MainTitle.text = result.rows[0].name.Substring(0, 12) + "...";
            }
            else
            {
                this.OrgInfo.MainTitle.text = result.rows[0].name;
            }
            // The address is shown untruncated, unlike the name.
            this.OrgInfo.SubTitle.text = result.rows[0].addr;
            this.OrgInfo.Distance.text = ObletroTool.GetOrgDistance(result.rows[0].longitude, result.rows[0].latitude);
            this.OrgInfo.numSee.text = result.rows[0].click + "人浏览";
            int? labelVip = result.rows[0].labelVip;
            bool isVip = false;
            // The first mark is shown only when labelVip is present and equals 0; a missing value
            // hides it.
            if ((labelVip != null) && (labelVip.Value == 0))
            {
                isVip = true;
            }
            this.OrgInfo.Mark[0].SetActive(isVip);
            long? countPre = result.rows[0].countPre;
            bool hasPre = false;
            // The second mark shows only for a positive countPre; null and zero both hide it.
            if (countPre != null)
            {
                if ((countPre ?? 0L) > 0L)
                {
                    hasPre = true;
                }
            }
            this.OrgInfo.Mark[1].SetActive(hasPre);
            long? countStar = result.rows[0].countStar;
            bool hasStar = false;
            // The third mark follows the same rule for countStar.
            if ((countStar != null) && ((countStar ?? 0L) > 0L))
            {
                hasStar = true;
            }
            this.OrgInfo.Mark[2].SetActive(hasStar);
            if ((result.rows[0].img != null) && (result.rows[0].img != string.Empty))
            {
                base.StartCoroutine(DownLoadPic.GetImg(result.rows[0].img, this.OrgInfo.Photo, null, null));
            }
            // Example: latitude 31.2, longitude 121.5 and name "A" give "31.2,121.5,A", passed
            // as-is to the Android openMap call.
            this.openMapParam = result.rows[0].latitude + "," + result.rows[0].longitude + "," + result.rows[0].name;
        }
        else
        {
            // With no organisation, the map entry and the separator line are hidden, and
            // openMapParam stays null.
            this.Map.SetActive(false);
            this.OrgInfo.transform.FindChild("SpriteSeparateLine").gameObject.SetActive(false);
        }
    }

    private void RequestTehuiKechen()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("rows", 1);
        parameters.Add("page", 1);
        parameters.Add("personId", this.id);
        // Type 1 selects discounted courses from the shared joinCB endpoint.
        parameters.Add("type", 1);
        Http.Post<KechenModel>(string.Empty, "my/v2/joinCB.do", parameters, new Http.HttpRequestSuccCallback<KechenModel>(this.TehuiKechenSuccessCallback), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
    }

    private void TehuiKechenSuccessCallback(KechenModel result)
    {
        if ((result.rows != null) && (result.rows.Count != 0))
        {
            this.tehuiKechenInfo = result.rows[0];
            this.FreeInfo.Id = result.rows[0].id;
            if (result.rows[0].name.Length > 12)
            {
                this.FreeInfo.MainTitle.text = result.rows[0].name.Substring(0, 12) + "...";
            }
            else
            {
                this.FreeInfo.MainTitle.text = result.rows[0].name;
            }
            if ((result.rows[0].img != null) && (result.rows[0].img != string.Empty))
            {
                base.StartCoroutine(DownLoadPic.GetImg(result.rows[0].img, this.FreeInfo.Photo, null, null));
            }
            // The price line is set only when oldAmount is present; otherwise the label keeps its
            // scene text.
            if (result.rows[0].oldAmount != null)
            {
                this.FreeInfo.SubTitle.text = "价格" + result.rows[0].oldAmount + "元";
            }
            // The first mark is always shown for this section.
            this.FreeInfo.Mark[0].SetActive(true);
            if (result.rows[0].click != null)
            {
                this.FreeInfo.numSee.text = result.rows[0].click + "人浏览";
            }
            this.FreeInfo.Distance.text = ObletroTool.GetOrgDistance(result.rows[0].longitude, result.rows[0].latitude);
            // Both discountType and discount must be present, because .Value on an empty nullable
            // throws InvalidOperationException.
            this.FreeInfo.Time.text = ObletroTool.GetPriceYouhuiDescription(result.rows[0].discountType.Value, result.rows[0].discount.Value);
        }
    }

    private void RequestActivity()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("rows", 1);
        parameters.Add("page", 1);
        parameters.Add("personId", this.id);
        Http.Post<SearchRequestModel>(string.Empty, "my/v2/joinAct.do", parameters, new Http.HttpRequestSuccCallback<SearchRequestModel>(this.ActivitySuccessCallback), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
    }

    private void ActivitySuccessCallback(SearchRequestModel result)
    {
        if ((result.rows != null) && (result.rows.Count != 0))
        {
            // The activity id must be present for the same reason. The name is shown untruncated.
            this.ActivityInfo.Id = result.rows[0].id.Value;
            this.ActivityInfo.MainTitle.text = result.rows[0].name;
            if ((result.rows[0].img != null) && (result.rows[0].img != string.Empty))
            {
                base.StartCoroutine(DownLoadPic.GetImg(result.rows[0].img, this.ActivityInfo.Photo, null, null));
            }
        }
    }

    private void SpaceSuccessCallBack(MySpaceModel result)
    {
        this.isAttent = result.isAtt;
        if (result.person != null)
        {
            // The fan and following taps are wired only once profile data arrives, so tapping
            // before then does nothing.
            UIEventListener.Get(this.fance.transform.parent.FindChild("bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.FanceClick);
            UIEventListener.Get(this.attention.transform.parent.FindChild("bg").gameObject).onClick = new UIEventListener.VoidDelegate(this.AttentionClick);
            this.name.text = result.person.name;
            this.speciality.text = result.person.speciality;
            this.yiAge.text = result.person.yiAge + "年";
            this.fance.text = result.person.fansCount.ToString();
            this.attention.text = result.person.attentionCount.ToString();
            // result.last must be non-null here. A missing rank is shown as "0".
            if (!result.last.rank.HasValue)
            {
                this.rank.text = "0";
            }
            else
            {
                this.rank.text = result.last.rank.ToString();
            }
            // step.time is in milliseconds, so dividing by 1000 and then 3600 gives whole hours.
            // For example, 36,000,000 ms is 10 hours, and GetLv(10) returns "4".
            this.lv.text = this.GetLv((int) (((result.step.time / 1000L) / 3600L)));
            base.StartCoroutine(DownLoadPic.GetImg(result.person.img, this.photo, null, null));
            // The follow and unfollow buttons are shown and wired only when the viewed person is
            // not the signed-in user.
            if (this.id != UserAccountInformation.id)
            {
                this.AttBtn.SetActive(!this.isAttent);
                this.CalAttBtn.SetActive(this.isAttent);
                UIEventListener.Get(this.AttBtn).onClick = new UIEventListener.VoidDelegate(this.AttClick);
                UIEventListener.Get(this.CalAttBtn).onClick = new UIEventListener.VoidDelegate(this.CalAttClick);
                this.title.SetTitle(result.person.name + "的空间");
            }
        }
        if ((result.rowsPhoto != null) && (result.rowsPhoto.Count > 0))
        {
            this.numPhoto = result.rowsPhoto.Count;
            for (int i = 0; i < result.rowsPhoto.Count; i++)
            {
                // A null placeholder is added first, so GetTexture can assign by index whatever
                // order the downloads finish in.
                this.photoList.Add(null);
                if ((result.rowsPhoto[i].scaleimg != null) && (result.rowsPhoto[i].scaleimg != string.Empty))
                {
                    // The thumbnail goes straight into the slot with the same index; rows with an
                    // empty scaleimg leave their slot untouched.
                    base.StartCoroutine(DownLoadPic.GetImg(result.rowsPhoto[i].scaleimg, this.textureList[i], null, null));
                }
                if ((result.rowsPhoto[i].img != null) && (result.rowsPhoto[i].img != string.Empty))
                {
                    this.photoHttpList.Add(result.rowsPhoto[i].img);
                }
                // The full-size download is started even when img is empty, so every row goes
                // through GetTexture.
                base.StartCoroutine(DownLoadPic.GetImg(result.rowsPhoto[i].img, i, new DownLoadPic.CallBack(this.GetTexture)));
            }
        }
        // The growth image always comes from the signed-in account, not from the viewed person.
        base.StartCoroutine(DownLoadPic.GetImg(UserAccountInformation.groupUpImg, this.GroupUp, null, null));
    }

    private void GetTexture(int index, Texture t)
    {
        // Counts finished downloads. When every photo has reported, all slots become tappable at
        // once, so a viewer only opens the gallery with every texture stored.
        this.postPhoto++;
        this.photoList[index] = t;
        if (this.postPhoto >= this.numPhoto)
        {
            for (int i = 0; i < this.photoList.Count; i++)
            {
                UIEventListener.Get(this.textureList[i].gameObject).onClick = new UIEventListener.VoidDelegate(this.PhotoClick);
            }
        }
    }

    private void ShowMap(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // Invoke calls MapInvoking by name after a 0.2 s delay.
        base.Invoke("MapInvoking", 0.2f);
    }

    private void MapInvoking()
    {
        if ((this.openMapParam != null) && (UIRootInit.rootInstance != null))
        {
            // The "latitude,longitude,name" string is handed to the native Android side.
            UIRootInit.rootInstance.CallAndroidFunction("openMap", this.openMapParam);
        }
    }

    /// <summary>
    /// Returns the largest n with 0+1+...+n not above Hours. For 10: 10, 9, 7, 4, 0, giving 4. For
    /// 12: 12, 11, 9, 6, 2, then -3 at i=5, giving 4. Zero or negative hours give 0.
    /// </summary>
    private string GetLv(int Hours)
    {
        int level = 0;
        int remaining = Hours;
        for (int i = 0; i <= Hours; i++)
        {
            remaining -= i;
            if (remaining < 0)
            {
                level = i - 1;
                break;
            }
            if (remaining == 0)
            {
                level = i;
                break;
            }
        }
        return level.ToString();
    }

    private void AttClick(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // The collider is disabled so repeated taps cannot send duplicate follow requests.
        // CalAttSuccessCallBack turns it back on.
        this.AttBtn.GetComponent<BoxCollider>().enabled = false;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("attentionId", this.id);
        Http.Post<ResultModel>(string.Empty, "attention/payAttention.do", parameters, new Http.HttpRequestSuccCallback<ResultModel>(this.AttSuccessCallBack), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
    }

    private void AttSuccessCallBack(ResultModel result)
    {
        this.AttBtn.SetActive(false);
        this.CalAttBtn.SetActive(true);
        this.CalAttBtn.GetComponent<BoxCollider>().enabled = true;
        // Adjusts the fan count locally instead of refetching; this relies on the label holding an
        // integer, as set by SpaceSuccessCallBack.
        this.fance.text = (int.Parse(this.fance.text) + 1).ToString();
        this.isReash = !this.isReash;
    }

    private void CalAttClick(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // Same double-tap guard as AttClick, mirrored for unfollow.
        this.CalAttBtn.GetComponent<BoxCollider>().enabled = false;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("attentionId", this.id);
        Http.Post<ResultModel>(string.Empty, "attention/cancelAttention.do", parameters, new Http.HttpRequestSuccCallback<ResultModel>(this.CalAttSuccessCallBack), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
    }

    private void CalAttSuccessCallBack(ResultModel result)
    {
        this.AttBtn.SetActive(true);
        this.CalAttBtn.SetActive(false);
        this.AttBtn.GetComponent<BoxCollider>().enabled = true;
        // Decrements the displayed fan count; the same integer-label requirement applies.
        this.fance.text = (int.Parse(this.fance.text) - 1).ToString();
        this.isReash = !this.isReash;
    }

    private void ToRankList(GameObject go)
    {
        YXFrame.Instanse().ToPage("Mine/RankList", null, false);
    }

    private void FanceClick(GameObject go)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("personId", this.id);
        parameters.Add("name", this.name.text);
        // Type 0 opens the fans list and type 1, in AttentionClick, opens the following list on
        // the same page.
        parameters.Add("type", 0);
        PageJump.ToPage("Mine2.0/MineFans", parameters, false, true);
    }

    private void AttentionClick(GameObject go)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("personId", this.id);
        parameters.Add("name", this.name.text);
        parameters.Add("type", 1);
        PageJump.ToPage("Mine2.0/MineFans", parameters, false, true);
    }

    private void PhotoClick(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // The tapped slot's position in textureList is used as the starting index in photoList, so
        // both lists must keep the same order.
        YXFrame.Instanse().ShowPhotoGround(this.photoList, this.textureList.IndexOf(go.transform.GetComponent<UITexture>()), true);
    }

    public void JumpToPage(GameObject btn)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string targetPage = null;
        // The case labels must match the scene object names exactly; an unmatched name leaves
        // targetPage null and nothing happens.
        switch (btn.name)
        {
            case "morePhoto":
                // The owner can always open their album. Others open it only when photos exist;
                // photoList counts placeholders, so this holds before downloads finish.
                if (this.id == UserAccountInformation.id)
                {
                    parameters.Add("personId", this.id);
                    parameters.Add("personName", this.name.text);
                    targetPage = "Mine2.0/MineAlbum";
                }
                else if (this.photoList.Count == 0)
                {
                    YXFrame.Instanse().ShowMsgBox("没有更多了");
                }
                else
                {
                    parameters.Add("personId", this.id);
                    parameters.Add("personName", this.name.text);
                    targetPage = "Mine2.0/MineAlbum";
                }
                break;

            case "moreGroupUp":
            {
                string host = Http.Instance().host;
                if (!host.StartsWith("http://"))
                {
                    host = "http://" + host;
                }
                parameters.Add("url", host + "growUp.do?personId=" + this.id);
                if (this.id == UserAccountInformation.id)
                {
                    parameters.Add("title", "我的成长记录");
                }
                else
                {
                    parameters.Add("title", this.name.text + "的成长记录");
                }
                targetPage = "Webpage";
                break;
            }
            case "moreOrg":
                // A zero Id means the organisation callback has not filled this section or found
                // no row, so the empty message is shown instead.
                if (this.OrgInfo.Id != 0L)
                {
                    parameters.Add("pageType", My_Org_Tiyan_Kechen_Page_PageTypeEnum.Org);
                    // The list page receives the viewed person's id, and also their name when they
                    // are not the signed-in user.
                    parameters.Add("id", this.id);
                    parameters.Add("from", My_Org_Tiyan_Kechen_Page_PageFromEnum.Space);
                    if (this.id != UserAccountInformation.id)
                    {
                        parameters.Add("name", this.name.text);
                    }
                    targetPage = "My_Org_Tiyan_KechenPage_FromSpace";
                }
                else
                {
                    YXFrame.Instanse().ShowMsgBox("没有更多了");
                }
                break;

            case "moreCourse":
                if (this.CourseInfo.Id != 0L)
                {
                    parameters.Add("pageType", My_Org_Tiyan_Kechen_Page_PageTypeEnum.Kechen);
                    parameters.Add("from", My_Org_Tiyan_Kechen_Page_PageFromEnum.Space);
                    parameters.Add("id", this.id);
                    if (this.id != UserAccountInformation.id)
                    {
                        parameters.Add("name", this.name.text);
                    }
                    targetPage = "My_Org_Tiyan_KechenPage_FromSpace";
                }
                else
                {
                    YXFrame.Instanse().ShowMsgBox("没有更多了");
                }
                break;

            case "moreActivity":
                if (this.ActivityInfo.Id != 0L)
                {
                    // For the signed-in user no id is passed, so the activity page gets an empty
                    // parameter set.
                    if (this.id != UserAccountInformation.id)
                    {
                        parameters.Add("id", this.id);
                        parameters.Add("name", this.name.text);
                    }
                    targetPage = "My_activity";
                }
                else
                {
                    YXFrame.Instanse().ShowMsgBox("没有更多了");
                }
                break;

            case "moreTehuiKechen":
                // Both this case and "moreFree" gate on FreeInfo.Id, the discounted-course item,
                // but they pass different page types.
                if (this.FreeInfo.Id != 0L)
                {
                    parameters.Add("pageType", My_Org_Tiyan_Kechen_Page_PageTypeEnum.TehuiKechen);
                    parameters.Add("from", My_Org_Tiyan_Kechen_Page_PageFromEnum.Space);
                    parameters.Add("id", this.id);
                    if (this.id != UserAccountInformation.id)
                    {
                        parameters.Add("name", this.name.text);
                    }
                    targetPage = "My_Org_Tiyan_KechenPage_FromSpace";
                }
                else
                {
                    YXFrame.Instanse().ShowMsgBox("没有更多了");
                }
                break;

            case "moreFree":
                if (this.FreeInfo.Id != 0L)
                {
                    parameters.Add("pageType", My_Org_Tiyan_Kechen_Page_PageTypeEnum.Mianfeitiyan);
                    parameters.Add("from", My_Org_Tiyan_Kechen_Page_PageFromEnum.Space);
                    parameters.Add("id", this.id);
                    if (this.id != UserAccountInformation.id)
                    {
                        parameters.Add("name", this.name.text);
                    }
                    targetPage = "My_Org_Tiyan_KechenPage_FromSpace";
                }
                else
                {
                    YXFrame.Instanse().ShowMsgBox("没有更多了");
                }
                break;

            case "userGroupUp":
            {
                string host = Http.Instance().host;
                if (!host.StartsWith("http://"))
                {
                    host = "http://" + host;
                }
                parameters.Add("url", host + "growUp.do?personId=" + this.id);
                if (this.id == UserAccountInformation.id)
                {
                    parameters.Add("title", "我的成长记录");
                }
                else
                {
                    parameters.Add("title", this.name.text + "的成长记录");
                }
                targetPage = "Webpage";
                break;
            }
            case "userOrg":
                // The item taps open a detail page for the previewed item's own Id; with Id zero
                // they do nothing and show no message.
                if (this.OrgInfo.Id != 0L)
                {
                    parameters.Add("id", this.OrgInfo.Id);
                    targetPage = "Org/OrgDetail2.0/OrgDetail2.0";
                }
                break;

            case "userCourse":
                if (this.CourseInfo.Id != 0L)
                {
                    parameters.Add("id", this.CourseInfo.Id);
                    targetPage = "Org/CourseDetail2.0/CourseDetail2.0";
                }
                break;

            case "userActivity":
                if (this.ActivityInfo.Id != 0L)
                {
                    parameters.Add("id", this.ActivityInfo.Id);
                    targetPage = "ActivityDetail/ActivityDetail2";
                }
                break;

            case "userTehuiKechen":
                if (this.FreeInfo.Id != 0L)
                {
                    parameters.Add("id", this.FreeInfo.Id);
                    targetPage = "TehuiKechenXiangqin_Page";
                }
                break;

            case "userFree":
                if (this.FreeInfo.Id != 0L)
                {
                    parameters.Add("id", this.FreeInfo.Id);
                    targetPage = "Org/OrgFree/OrgFree";
                }
                break;
        }
        if (targetPage != null)
        {
            PageJump.ToPage(targetPage, parameters, false, true);
        }
    }

    public override void UpdateInterface(List<string> list)
    {
        // Runs only when the received names include the space endpoint, and it refetches from the
        // non-v2 path just to refresh the two counts.
        if ((list != null) && (list.Contains("my/otherSpace.do")))
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            if (this.id == 0L)
            {
                parameters.Add("personId", UserAccountInformation.id);
            }
            else
            {
                parameters.Add("personId", this.id);
            }
            Http.Post<MySpaceModel>(string.Empty, "my/otherSpace.do", parameters, new Http.HttpRequestSuccCallback<MySpaceModel>(this.SuccCallback), new Http.HttpRequestFailCallback(this.FailCallback), new Http.HttpRequestErrorCallback(this.ErrCallback), false, null);
        }
    }

    private void SuccCallback(MySpaceModel result)
    {
        // Counts are updated only when the response result equals 1; any other value leaves the
        // labels unchanged.
        if (result.result == 1)
        {
            this.fance.text = result.person.fansCount.ToString();
            this.attention.text = result.person.attentionCount.ToString();
        }
    }

    public override List<string> BeforeClose()
    {
        List<string> list = new List<string>();
        // "my/myIndex.do" is always returned. The fans list is added only when isReash shows an
        // odd number of follow changes on this visit.
        list.Add("my/myIndex.do");
        if (this.isReash)
        {
            list.Add("attention/listFans.do");
        }
        return list;
    }
}

/// <summary>
/// Widget group for one preview section. An Id of zero is read by JumpToPage as "no item loaded".
/// </summary>
public class MySpaceItemInfo : MonoBehaviour
{
    public long Id;
    public UILabel MainTitle;
    public UILabel SubTitle;
    public UILabel Distance;
    public UILabel Time;
    public UILabel numSee;
    public UITexture Photo;
    /// <summary>
    /// Badge objects by index. The organisation callback uses indexes 0 to 2 and the
    /// discounted-course callback uses index 0, so the lists need at least that many entries.
    /// </summary>
    public List<GameObject> Mark;
}
