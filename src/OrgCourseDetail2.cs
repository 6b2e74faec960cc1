/*
 * A course detail page that handles both plain and discounted courses, selected by pageType.
 * OnOpen hides the page, and init builds the top and bottom bars and seeds odb.data. DoPost then
 * sends the course detail request and the sign-up state request at the same time. CBOrgDetail
 * fills the labels, makes the page visible and chains a student-list request that STOrgDetail
 * renders. ApplyStateSuccCallback picks the bottom buttons and may rewrite the order parameters
 * that CBOrgDetail also writes into, and UpdateInterface re-runs these requests when another page
 * reports a change.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrgCourseDetail2 : YXPage
{

    /// <summary>
    /// Chooses between the plain and discounted layouts, bottom-bar data and price display.
    /// </summary>
    public CourseType pageType = CourseType.Kechen;

    public GameObject Hui;

    public GameObject Text;

    public GameObject StudentItem;

    public GameObject Tab;

    public UITexture photo;

    public UILabel Name;

    public UILabel AdjustAge;

    public UILabel Price;

    public UILabel ClassNumbers;

    public UILabel Click;

    public UILabel TeachInfo;

    public UILabel ClassGoodness;

    public UILabel ClassFavorable;

    public GameObject topBtnCollection;

    private long id;

    private long courseId;

    private UIWidget widget;

    public OrgDetailsBottom odb;

    private TopShare topShare;

    public UILabel labelOrgName;

    public UILabel labelOldPrice;

    public UILabel labelYouhuiDescription;

    /// <summary>
    /// Stays null until CBOrgDetail fills it, so ClickToOrg does nothing before the detail response
    /// arrives.
    /// </summary>
    private long? orgId;

    override public void OnOpen(Dictionary<string, object> data)
    {
        this.EnabledScrollView(false);
        this.widget = this.GetComponent<UIWidget>();
        UIEventListener.Get(this.labelOrgName.gameObject).onClick = this.ClickToOrg;
        // A near-zero alpha keeps the page effectively invisible until CBOrgDetail sets it back to
        // 1.
        this.widget.alpha = 0.01f;
        this.id = (long)data["id"];
        // init must run before the delayed DoPost, because both callbacks that DoPost triggers
        // read and write odb.data, which init creates.
        this.init();
        this.Invoke("DoPost", 0.1f);
    }

    private void ClickToOrg(GameObject obj)
    {
        if (this.orgId != null)
        {
            Dictionary<string, object> datas = new Dictionary<string, object>();
            datas.Add("id", this.orgId);
            YXFrame.Instanse().ToPage("Org/OrgDetail2.0/OrgDetail2.0", datas);
        }
    }

    /**
    判断登陆
    **/
    private void RequestApplyState()
    {
        // Only a logged-in user is asked for sign-up state; a guest gets the phone and reservation
        // buttons right away.
        if (UserAccountInformation.isLogin == true)
        {
            Dictionary<string, object> datas = new Dictionary<string, object>();
            // Sends the id from the open data, while the student-list requests use courseId taken
            // from the detail response.
            datas.Add("courseId", this.id);
            Http.Post<TehuiKechenApplyStateModel>(string.Empty, "courseBrief/role.do", datas, this.ApplyStateSuccCallback, this.FailCallback, this.ErrCallback, false);
        }
        else
        {
            odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.YuyueZixun);
        }
    }

    /**
    获取教育机构信息
    **/
    private void DoPost()
    {
        Dictionary<string, object> datas = new Dictionary<string, object>();
        datas.Add("courseId", this.id);
        YXFrame.Instanse().ShowLoading(null, null, null, true);
        Http.Post<CourseBriefDetailModel>(string.Empty, "courseBrief/listInfo.do", datas, this.CBOrgDetail, this.FailCallback, this.ErrCallback, false);
        // Both requests are in flight at once, and their callbacks may finish in either order.
        this.RequestApplyState();
    }

    private void ApplyStateSuccCallback(TehuiKechenApplyStateModel result)
    {
        // Any result other than 1 leaves the bottom bar as init built it.
        if (result.result != 1)
        {
            return;
        }
        // Checks run in order and the first match wins. Example: TehuiKechen with reg 1 and
        // regState 1 skips the first three branches and shows the not-paid button with order type
        // 1. Kechen with reg 1 shows the enrolled button. Kechen with reg 2 and regState 1 falls
        // through to the payment-finished button.
        if (this.pageType == CourseType.Kechen && result.reg == 1)
        {
            odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.KechenYibaomin);
        }
        else if (result.reg == 0)
        {
            if (this.pageType == CourseType.Kechen)
            {
                odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.KechenBaoming);
            }
            else
            {
                ((Dictionary<string, object>)odb.data["orderInfoPageParam"]).Remove("type");
                ((Dictionary<string, object>)odb.data["orderInfoPageParam"]).Add("type", 2);
                odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.TehuiKechenBaoming);
            }
        }
        else if (result.regState == 0)
        {
            if (this.pageType == CourseType.Kechen)
            {
                odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.KechenBaoming);
            }
            else
            {
                odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.TehuiKechenBaoming);
                ((Dictionary<string, object>)odb.data["orderInfoPageParam"]).Remove("type");
                ((Dictionary<string, object>)odb.data["orderInfoPageParam"]).Add("type", 2);
            }
        }
        else if (result.regState == 1 && this.pageType == CourseType.TehuiKechen)
        {
            odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.TehuiKechenNoPay);
            ((Dictionary<string, object>)odb.data["orderInfoPageParam"]).Remove("type");
            ((Dictionary<string, object>)odb.data["orderInfoPageParam"]).Add("type", 1);
        }
        else
        {
            odb.SetButtonType(OrgDetailsBottom.ButtonType.DianhuaZixun, OrgDetailsBottom.ButtonType.TehuiKechenBaomingZhifuFinished);
        }
    }

    public void CBOrgDetail(CourseBriefDetailModel result)
    {
        // Closes the loading overlay that DoPost opened.
        YXFrame.Instanse().HideLoading();
        this.topShare.contentText = "艺讯推荐课程：" + result.cb.name;
        this.widget.alpha = 1;
        this.courseId = result.cb.id;
        this.Name.text = result.cb.name;
        this.AdjustAge.text = result.cb.minAge + "-" + result.cb.maxAge + "岁";
        this.orgId = result.cb.organizationId;
        this.labelOrgName.text = result.cb.organizationName;
        if (pageType == CourseType.Kechen)
        {
            // Maps the price band 0 to 3 to a yearly range text; any other value leaves Price
            // unchanged.
            switch (result.cb.priceInt)
            {
                case 0:
                    this.Price.text = "5000元以下/年";
                    break;
                case 1:
                    this.Price.text = "5001-10000元/年";
                    break;
                case 2:
                    this.Price.text = "10001-20000元/年";
                    break;
                case 3:
                    this.Price.text = "20000元以上/年";
                    break;
            }
        }
        else
        {
            // This is the same dictionary that init created and ApplyStateSuccCallback may edit,
            // so the order page receives title and amount together with activityId and type.
            Dictionary<string, object> odata = (Dictionary<string, object>)odb.data["orderInfoPageParam"];
            odata.Add("title", result.cb.name);
            odata.Add("amount", result.cb.amount);
            this.Price.text = "价格：" + result.cb.amount + "元";
            this.labelOldPrice.text = "原价：" + result.cb.oldAmount + "元";
            // .Value throws InvalidOperationException if discountType or discount is null, so both
            // must be set for discounted courses.
            this.labelYouhuiDescription.text = ObletroTool.GetPriceYouhuiDescription(result.cb.discountType.Value, result.cb.discount.Value) + "（在线报名特惠）";
        }
        this.ClassNumbers.text = result.cb.duration;
        this.Click.text = result.cb.click + "人浏览";
        // Teaching forms 0, 1 and 2 get a label; other values leave TeachInfo unchanged.
        switch (result.cb.form)
        {
            case 0:
                this.TeachInfo.text = "1对1";
                break;
            case 1:
                this.TeachInfo.text = "小班";
                break;
            case 2:
                this.TeachInfo.text = "大班";
                break;
        }
        this.ClassGoodness.text = result.cb.superiority;
        this.ClassFavorable.text = result.cb.preferential;
        StartCoroutine(DownLoadPic.GetImg(result.cb.img, this.photo));
        if (this.pageType == CourseType.Kechen)
        {
            if (result.cb.labelPre == 0)
            {
                // Only plain courses can show this marker, and only when labelPre is 0; it is
                // never hidden again here.
                this.Hui.SetActive(true);
            }
        }
        // Only the first comma-separated contact becomes the phone number, so "a,b" gives "a".
        string phone = result.cb.contact.Split(',')[0];
        odb.telephonenumber = phone;
        odb.data.Add("organizationId", result.cb.organizationId);
        Dictionary<string, object> datas = new Dictionary<string, object>();
        datas.Add("courseId", this.courseId);
        // The student list is requested only after the detail response, because it needs the
        // courseId from that response.
        Http.Post<StudentModel>(string.Empty, "courseStudent/liststudent.do", datas, this.STOrgDetail, this.FailCallback, this.ErrCallback, false);
    }

    public void STOrgDetail(StudentModel result)
    {
        this.Tab.GetComponent<TabPrefbs>().InitStart();
        // Old rows are cleared before the null and empty checks, so an empty response also removes
        // a previous list.
        ObletroTool.ClearChildren(this.Tab.transform.GetChild(1).GetChild(0).gameObject);
        if (result.rows == null)
        {
            return;
        }
        if (result.rows.Count == 0)
        {
            return;
        }
        for (int i = 0; i < result.rows.Count; i++)
        {
            GameObject item = NGUITools.AddChild(this.Tab.transform.GetChild(1).GetChild(0).gameObject, StudentItem);
            // Rows are stacked 182 units apart going down; the row at i = 2 sits at y = -364.
            item.transform.localPosition = new Vector3(0, -i * 182, 0);
            item.transform.GetChild(0).GetComponent<UILabel>().text = result.rows[i].name;
            // The person id is stored as the name of child 6 so that the click handler can read it
            // back from the clicked avatar's grandparent.
            item.transform.GetChild(6).name = result.rows[i].person_id.ToString();
            if (result.rows[i].rank != null)
            {
                item.transform.GetChild(1).GetComponent<UILabel>().text = "趣学本周排名 " + result.rows[i].rank;
            }
            else
            {
                item.transform.GetChild(1).GetComponent<UILabel>().text = "趣学本周排名 " + 0;
            }
            if (result.rows[i].duration != null)
            {
                // Divides duration by 1000, then 60, then 60 before picking a level, so 7200000
                // gives 2.
                item.transform.GetChild(2).GetComponent<UILabel>().text = "Lv" + ObletroTool.GetLv((int)(result.rows[i].duration / 1000 / 60 / 60));
            }
            StartCoroutine(DownLoadPic.GetImg(result.rows[i].img, item.transform.GetChild(3).GetChild(0).GetComponent<UITexture>()));
            UIEventListener.Get(item.transform.GetChild(3).GetChild(0).gameObject).onClick = delegate(GameObject go)
            {
                if (UserAccountInformation.isLogin)
                {
                    Dictionary<string, object> odata = new Dictionary<string, object>();
                    // Parsed with int.Parse and then widened to long for the profile page.
                    odata.Add("id", (long)int.Parse(go.transform.parent.parent.GetChild(6).name));
                    PageJump.ToPage("Mine/MySpace", odata);
                }
                else
                {
                    YXFrame.Instanse().ShowMsgBox("请先登录");
                    SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
                    // Waits 0.2 s after the message and button sound before LevelInvoking opens
                    // the login page.
                    this.Invoke("LevelInvoking", 0.2f);
                    return;
                }
            };
        }
    }

    void LevelInvoking()
    {
        ObletroTool.ShowLoginpage(null);
    }

    public void init()
    {
        // Turns off the scroll view two levels up, on top of the EnabledScrollView(false) call
        // made in OnOpen.
        this.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;
        this.topBtnCollection = this.AddTopBarChild("TopBtnCollection");
        this.odb = this.AddBottomBarChild("OrgDetailsBottom").GetComponent<OrgDetailsBottom>();
        odb.data = new Dictionary<string, object>();
        odb.data.Add("id", this.id);
        if (this.pageType == CourseType.TehuiKechen)
        {
            // The bottom bar's type is 3 for discounted courses and 2 for plain ones, while
            // orderInfoPageParam starts with type 2 in both cases.
            odb.data.Add("type", 3);
            Dictionary<string, object> temp = new Dictionary<string, object>();
            temp.Add("activityId", id);
            temp.Add("type", 2);
            odb.data.Add("orderInfoPageParam", temp);
            AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("特惠课程详情");
            // The two layouts differ only in the bottom offset of the tab panel anchored to the
            // bottom bar, -537 here and -465 for plain courses.
            Tab.transform.GetChild(1).GetComponent<UIPanel>().SetAnchor(odb.gameObject, 10, 80, -10, -537);
        }
        else
        {
            odb.data.Add("type", 2);
            Dictionary<string, object> temp = new Dictionary<string, object>();
            temp.Add("activityId", id);
            temp.Add("type", 2);
            odb.data.Add("orderInfoPageParam", temp);
            AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("课程详情");
            Tab.transform.GetChild(1).GetComponent<UIPanel>().SetAnchor(odb.gameObject, 10, 80, -10, -465);
        }
        this.AddTopBarChild("TopBtnBack");
        this.topShare = AddTopBarChild("TopShare").GetComponentInChildren<TopShare>();
        UIEventListener.Get(this.Text).onClick = this.ShowText;
        if (UserAccountInformation.isLogin == true)
        {
            this.topBtnCollection.SetActive(true);
            // The saved-state lookup passes the page id with category 4 and runs only for
            // logged-in users; guests get a hidden button.
            this.topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().GetCollectionState(id , 4);
        }
        else
        {
            this.topBtnCollection.SetActive(false);
        }
    }

    public void ShowText(GameObject go)
    {
        // Shows the first child of Text as an overlay, and clicking that overlay hides it through
        // ColseText.
        this.Text.transform.GetChild(0).gameObject.SetActive(true);
        UIEventListener.Get(this.Text.transform.GetChild(0).gameObject).onClick = this.ColseText;
    }

    public void ColseText(GameObject go)
    {
        go.SetActive(false);
    }

    public override List<string> BeforeClose()
    {
        List<string> pages = new List<string>();
        // Returns null when the saved state is unchanged, so no refresh key is reported when the
        // page closes.
        if (topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().CollectStatedChanged() == false)
        {
            return null;
        }
        else
        {
            pages.Add("my/colCB.do");
        }
        return pages;
    }

    /**
    刷新报名情况
    **/
    override public void UpdateInterface(List<string> list)
    {
        // A null list means there is nothing to refresh.
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            switch (list[i])
            {
                // A sign-up change refreshes both the button state and the student list.
                case "courseBrief/role.do":
                    this.RequestApplyState();
                    Dictionary<string, object> datas = new Dictionary<string, object>();
                    // courseId is still 0 if this runs before CBOrgDetail has stored it.
                    datas.Add("courseId", courseId);
                    Http.Post<StudentModel>(string.Empty, "courseStudent/liststudent.do", datas, this.STOrgDetail, this.FailCallback, this.ErrCallback, false);
                    break;
                case "courseStudent/liststudent.do":
                    Dictionary<string, object> datas1 = new Dictionary<string, object>();
                    datas1.Add("courseId", courseId);
                    Http.Post<StudentModel>(string.Empty, "courseStudent/liststudent.do", datas1, this.STOrgDetail, this.FailCallback, this.ErrCallback, false);
                    break;
                default:
                    break;
            }
        }
    }

    public enum CourseType
    {

        Kechen = 0,

        TehuiKechen = 1
    }
}
