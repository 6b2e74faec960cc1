/*
 * Drives an activity sign-up form: OnOpen reads the activity id, apply state, required-field flags
 * and optional amount and title from the page data, builds the top and bottom bars, and lays out
 * only the rows the activity requires, plus the upload button when works are needed. The form is
 * pre-filled from UserAccountInformation, while server calls fetch the remaining work quota, the
 * interview places and the profession list. Either bottom button validates the form and posts it
 * to activity/reg.do. On success the page either goes back or asks activity/pay.do for an order
 * number and opens the payment page. Uploaded work ids come from the FileUploadController
 * singleton as a comma-separated string, which this page clears on open and after a successful
 * sign-up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Linq;

/// <summary>
/// 报名
/// </summary>
public class ActivitySignUp : YXPage
{
    /// <summary>
    /// 必选个人信息rule
    /// </summary>
    public UILabel stuName, sex, brithdy, contact, height, city, speciality, idNum, QQ, mail, introduction, teaName, teaContact, teaWork, fax, postcode, place, leftWorkNum;
    
    /// <summary>
    /// 弹窗按钮
    /// </summary>
    public GameObject selectSex, selectSpeciality, selectBrithdy, selectPlace, uploadWork;
    /// <summary>
    /// 弹窗
    /// </summary>
    public GameObject showSex, showSpecialityPrefab, showBrithdyPrefab, showPlace, mask;
    /// <summary>
    /// Selector popups created from the prefabs on first use and reused on later taps.
    /// </summary>
    private GameObject showSpeciality, showBrithdy;


    /// <summary>
    /// Row objects, each the grandparent of a field label, that are shown and must be filled; built
    /// in setApplyField and checked in ShowTip.
    /// </summary>
    List<GameObject> requisiteField = new List<GameObject>();// 要求信息rule

    /// <summary>
    /// Comma-separated flags where position i matches the i-th label in the list inside
    /// setApplyField; "1" makes that row required.
    /// </summary>
    string regField;// 要求信息rule名字

    long pageType = 1;// 页面类型 1:报名页 2:直接跳转详情页面
    private List<ActivityPlace> actiPlace;
    ActivitySignUpBottom bottomBar;
    long activityId;
    /// <summary>
    /// Interview places from joinActivity/regPlace.do; it stays empty until the callback brings
    /// non-null rows, and it is what the place-list page receives.
    /// </summary>
    List<OrgPlace> activityPlaceList = new List<OrgPlace>();
    ApplyStateEnum applyState;
    /// <summary>
    /// worknum is the number of uploads left and stays null until activity/role.do answers;
    /// worktype is only passed on to the upload page.
    /// </summary>
    int? worknum, worktype;
    /// <summary>
    /// Price shown on the bottom bar and sent for payment; null when the page data has no "amount".
    /// </summary>
    float? amount;
    int isExportOrg;
    /// <summary>
    /// sn holds the order number from activity/pay.do; title is only forwarded to payment.
    /// </summary>
    string title, sn = null;

    /// <summary>
    /// 退出此页面发送的消息
    /// </summary>
    List<string> returnlist;

    /// <summary>
    /// Expects activityId (long), applyState (int), regField (string) and isExportOrg (int) in
    /// data; a missing key or a different boxed type throws at the cast. bottomBar must exist
    /// before InitPage wires its buttons, and setApplyField needs regField and isExportOrg, hence
    /// this order.
    /// </summary>
    public override void OnOpen(Dictionary<string, object> data = null)
    {
        returnlist = new List<string>();


        pageType = 1;
        returnlist = new List<string>();
        activityId = (long)data["activityId"];
        applyState = (ApplyStateEnum)(int)data["applyState"];
        regField = (string)data["regField"];
        isExportOrg = (int)data["isExportOrg"];
        P.LogGreen(applyState);
        if (data.ContainsKey("amount"))
        {
            P.LogGreen("amount");
            // The boxed value must be a float or null for this unboxing cast to succeed.
            amount = (float?)data["amount"];
        }
        if (data.ContainsKey("title"))
        {
            P.LogGreen("title");
            title = (string)data["title"];
        }

        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("申请报名");
        bottomBar = AddBottomBarChild("ActivitySignUpBottom").GetComponent<ActivitySignUpBottom>();
        // Walks four parents up to the page container to set its background sprite, so the page
        // must sit at that depth.
        transform.parent.parent.parent.parent.FindChild("Background").
        GetComponent<UISprite>().spriteName = "背景-白色";
        InitPage();
        setApplyField();

        if (pageType == 1)
        {
            ApplyPage(data);
        }
        else
        {
            mask.SetActive(true);
            ShowPage();
        }

        // Drops upload state and work ids left from an earlier visit so the submission starts
        // fresh.
        FileUploadController.Instanse().ResetController();
        FileUploadController.Instanse().ClearWorkList();
    }

    /// <summary>
    /// Asks activity/role.do for this user's work quota and type; the answer lands in
    /// UserAuthorSucessCallBack.
    /// </summary>
    private void getWorkNum()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("activityId", activityId);
        Http.Post<UserAuthorityModel>(string.Empty, "activity/role.do", data, UserAuthorSucessCallBack, FailCallback, ErrCallback);
    }


    private void UserAuthorSucessCallBack(UserAuthorityModel result)
    {
        P.LogGreen(result.workNum);
        P.LogGreen(result.workType);
        worknum = result.workNum;
        worktype = result.workType;
        // When reg is 0, works already uploaded count against the quota: workNum 5 with
        // existWorkListString "12,34" leaves 5 − 2 = 3.
        if (result.reg == 0 && !FileUploadController.Instanse().existWorkListString.Equals(string.Empty))
            worknum = result.workNum - FileUploadController.Instanse().existWorkListString.Split(',').Length;

        // A null worknum formats as an empty value in the text.
        leftWorkNum.text = string.Format("您还可以上传{0}个作品", worknum);

    }

    /// <summary>
    /// Hooks the selectors and both bottom buttons to ShowTip, so bottomBar must already be set;
    /// Both and Pay states show the pay-and-sign-up bar with the amount, other states the plain
    /// sign-up bar.
    /// </summary>
    void InitPage()
    {
        UIEventListener.Get(selectSex).onClick = ShowSex;
        UIEventListener.Get(selectSpeciality).onClick = ShowSpeciality;
        UIEventListener.Get(selectBrithdy).onClick = ShowBrithdy;
        UIEventListener.Get(bottomBar.signBtn).onClick = ShowTip;
        UIEventListener.Get(bottomBar.btn).onClick = ShowTip;


        if (applyState == ApplyStateEnum.Both || applyState == ApplyStateEnum.Pay)
        {
            bottomBar.ShowPayAndSignup(amount);
        }
        else
        {
            bottomBar.ShowSignUp();
        }
    }

    /// <summary>
    /// 报名页
    /// </summary>
    void ApplyPage(Dictionary<string, object> data)


    {
        GetUserInfo();

        // Unity's Invoke finds DoApplyPost by its name after 0.2 s, so renaming that method breaks
        // the call without a compile error.
        Invoke("DoApplyPost", 0.2f);
    }
    /// <summary>
    /// 信息显示页
    /// </summary>
    void ShowPage()
    {
    }

    /// <summary>
    /// Turns the regField flags into visible rows, stacks them 80 units apart from y = −335, and
    /// decides whether the interview place and upload button take part.
    /// </summary>
    void setApplyField()
    {
        string[] applyField = regField.Split(',');

        // Flag i refers to list[i], so this order must match the server's flag order; a regField
        // with more than 12 entries throws here.
        List<UILabel> list = new List<UILabel> { height, city, speciality, idNum, QQ, mail, introduction, teaName, teaContact, teaWork, fax, postcode };

        for (int i = 0; i < applyField.Length; i++)
        {
            if (applyField[i].Equals("1"))
            {
                // The label sits two levels below its row, so the label's grandparent is what gets
                // shown, positioned and checked.
                requisiteField.Add(list[i].transform.parent.parent.gameObject);
            }
        }


        // isExportOrg 0 adds the interview place as a required row after the flagged ones and
        // starts fetching the places.
        if (isExportOrg == 0)
        {
            requisiteField.Add(place.transform.parent.parent.gameObject);
            GetActivityPlaceList();
            UIEventListener.Get(selectPlace).onClick = (GameObject go) =>
            {
                // Blocks the jump until GetActivityPlaceListCallBack has run; that sets the flag
                // even when rows came back null, in which case the empty list is sent.
                if (!getplaceFinished)
                {
                    YXFrame.Instanse().ShowMsgBox("正在获取活动地点，请稍等！");
                    return;
                }
                P.LogGreen(activityPlaceList.Count);
                var data = new Dictionary<string, object>();
                data.Add("orgPlace", activityPlaceList);

                // OnEnable reads UserAccountInformation.placeName for the label, and ShowTip
                // checks regPlace before submitting.
                PageJump.ToPage("Activity/InterviewPlace/InterviewPlaceList", data);
            };
        }

        for (int i = 0; i < requisiteField.Count; i++)
        {
            requisiteField[i].SetActive(true);
            Vector3 pos = new Vector3(-253f, -335f, 0);
            // Example: the third row (i = 2) goes to y = −80·2 − 335 = −495, with x kept at −253.
            pos.y = -80 * i - 335;
            requisiteField[i].transform.localPosition = pos;
        }
        P.LogGreen(applyState);
        if (applyState.Equals(ApplyStateEnum.Work) || applyState.Equals(ApplyStateEnum.Both))
        {
            uploadWork.SetActive(true);
            getWorkNum();
            // Places the upload button 100 units below the last shown row; with no row shown it
            // keeps its place.
            if (requisiteField.Count > 0)
            {
                Vector3 pos = requisiteField[requisiteField.Count - 1].transform.localPosition;
                pos.y -= 100;
                uploadWork.transform.localPosition = pos;
            }
            UIEventListener.Get(uploadWork).onClick = OpenUploadWorkPage;
        }
        else
        {
            uploadWork.SetActive(false);
        }
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure with a message: upload state and
    /// works, city, every required row, student phone, teacher phone, then interview place. Only
    /// when all pass is the mask shown and ActivityReg called.
    /// </summary>
    void ShowTip(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (applyState.Equals(ApplyStateEnum.Work) || applyState.Equals(ApplyStateEnum.Both))
        {
            // httpStatus 1 means FileUploadController still has an upload in flight.
            if (FileUploadController.Instanse().httpStatus == 1)
            {
                YXFrame.Instanse().ShowMsgBox("请等待上传完成");
                return;
            }
            P.LogGreen(FileUploadController.Instanse().existWorkListString);
            if (FileUploadController.Instanse().existWorkListString.Equals(string.Empty))
            {
                YXFrame.Instanse().ShowMsgBox("请先上传作品");
                return;
            }
        }

        if (city.gameObject.activeInHierarchy)
        {
            if (city.text == null || city.text.Equals(string.Empty))
            {
                YXFrame.Instanse().ShowMsgBox("请输入城市");
                return;
            }
            // The city must resolve to an id through ObletroTool.GetCityId; ActivityReg sends the
            // same lookup's result.
            if (!ObletroTool.GetCityId(city.text).HasValue)
            {
                YXFrame.Instanse().ShowMsgBox("城市输入错误");
                return;
            }
        }

        // Accepts 11 digits starting with 1 and then 3, 4, 5, 7 or 8.
        Regex mobileRegex = new Regex(@"^1[34578]\d{9}$");

        foreach (GameObject g in requisiteField)
        {
            // Reads the label at child 0 of child 0 of the row, so the row layout must keep the
            // value label there.
            string s = g.transform.GetChild(0).GetChild(0).gameObject.GetComponent<UILabel>().text;
            if (s == null || s == string.Empty)
            {
                YXFrame.Instanse().ShowMsgBox("请填写完整信息");
                return;
            }
        }

        // Example: 13812345678 passes, while 12812345678 fails on its second digit.
        if (!mobileRegex.IsMatch(contact.text) || contact.text.Length != 11)
        {
            YXFrame.Instanse().ShowMsgBox("请输入正确的手机号码");
            return;
        }

        if (teaContact.gameObject.activeInHierarchy)
        {
            if (!mobileRegex.IsMatch(teaContact.text) || teaContact.text.Length != 11)
            {
                YXFrame.Instanse().ShowMsgBox("请输入正确的指导老师手机号码");
                return;
            }
        }

        // regPlace null means no interview place has been picked yet.
        if (selectPlace.activeInHierarchy)
        {
            if (UserAccountInformation.regPlace == null)
            {
                YXFrame.Instanse().ShowMsgBox("请选择面试地点");
                return;
            }
        }
        mask.SetActive(true);
        ActivityReg();
    }

    /// <summary>
    /// Name, sex, birth and contact are always sent; each other field only when its label is active
    /// in the hierarchy, so the visibility set in setApplyField decides the request body.
    /// </summary>
    void ActivityReg()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("activityId", activityId);
        data.Add("name", stuName.text);
        string tSex = sex.text;
        // Any other text, including an unchanged label, sends 1.
        if (tSex.Equals("男"))
        {
            data.Add("sex", 0);
        }
        else
        {
            data.Add("sex", 1);
        }
        // applyBirth must be non-null here or the cast throws; GetUserInfo copies it from the
        // profile only when the profile birth is non-zero.
        data.Add("birth", (long)UserAccountInformation.applyBirth);
        data.Add("contact", contact.text);
        if (height.gameObject.activeInHierarchy)
        {
            data.Add("height", height.text);
        }
        if (city.gameObject.activeInHierarchy)
        {
            data.Add("city", ObletroTool.GetCityId(city.text));//预处理数据
        }
        if (speciality.gameObject.activeInHierarchy)
        {
            // The label only displays; the value sent is UserAccountInformation.advantage.
            data.Add("speciality", UserAccountInformation.advantage.ToString());
        }
        if (idNum.gameObject.activeInHierarchy)
        {
            data.Add("idNum", idNum.text);
        }
        if (QQ.gameObject.activeInHierarchy)
        {
            data.Add("qq", QQ.text);
        }
        if (mail.gameObject.activeInHierarchy)
        {
            data.Add("email", mail.text);
        }
        if (teaName.gameObject.activeInHierarchy)
        {
            data.Add("teaName", teaName.text);
        }
        if (teaContact.gameObject.activeInHierarchy)
        {
            data.Add("teaContact", teaContact.text);
        }
        if (teaWork.gameObject.activeInHierarchy)
        {
            data.Add("teaWork", teaWork.text);
        }
        if (fax.gameObject.activeInHierarchy)
        {
            data.Add("fax", fax.text);
        }
        if (selectPlace.activeInHierarchy)
        {
            data.Add("regPlace", (long)UserAccountInformation.regPlace);
        }



        if (postcode.gameObject.activeInHierarchy)
        {
            data.Add("postcode", postcode.text);
        }
        if (applyState.Equals(ApplyStateEnum.Work) || applyState.Equals(ApplyStateEnum.Both))
        {
            // Sends the comma-joined ids of the uploaded works, e.g. "12,34".
            data.Add("workId", FileUploadController.Instanse().existWorkListString);
        }

        Http.Post<ResultModel>(string.Empty, "activity/reg.do", data, ActivityRegCallBack, FailCallback, ErrCallback);
    }

    /// <summary>
    /// 报名回调
    /// </summary>
    /// <param name="result"></param>
    void ActivityRegCallBack(ResultModel result)
    {
        YXFrame.Instanse().ShowMsgBox("报名成功");
        // BeforeClose hands this list out when the page closes.
        returnlist.Add("activity/role.do");
        FileUploadController.Instanse().ResetController();
        FileUploadController.Instanse().ClearWorkList();
        // Both and Pay states go on to activity/pay.do for an order number; other states close the
        // page with Back.
        if (applyState == ApplyStateEnum.Both || applyState == ApplyStateEnum.Pay)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            d.Add("activityId", activityId);
            // sn is null on the first request and only set from a pay.do reply.
            d.Add("sn", sn);
            d.Add("title", title);
            d.Add("amount", amount);
            d.Add("type", 2);
            Http.Post<ActivitySnModel>(string.Empty, "activity/pay.do", d, ActSnCallBack, FailCallback, ErrCallback);
        }
        else
        {
            YXFrame.Instanse().Back();
        }
    }

    /// <summary>
    /// Keeps an earlier sn when the reply has none and opens the payment page only once some sn
    /// exists.
    /// </summary>
    private void ActSnCallBack(ActivitySnModel result)
    {

        if (result.sn != null)
        {
            sn = result.sn;
        }

        if (sn != null)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("type", 2);
            data.Add("sn", sn);
            data.Add("activityId", activityId);
            data.Add("title", title);
            data.Add("amount", amount);

            PageJump.ToPage("Payment/OrderInfo", data);
        }
    }


    /// <summary>
    /// Runs each time the page is enabled, refreshing the place label from
    /// UserAccountInformation.placeName, which OnDestroy clears.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (UserAccountInformation.placeName != null)
        {
            place.text = UserAccountInformation.placeName.ToString();
        }
    }


    private void GetActivityPlaceList()
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d.Add("aid", activityId);
        Http.Post<ActivityPlaceModel>(string.Empty, "joinActivity/regPlace.do", d, GetActivityPlaceListCallBack, FailCallback, ErrCallback);
    }


    /// <summary>
    /// Set only in the place callback; the selectPlace handler refuses to navigate until it is
    /// true.
    /// </summary>
    bool getplaceFinished = false;
    private void GetActivityPlaceListCallBack(ActivityPlaceModel result)
    {
        getplaceFinished = true;
        // Null rows leave the empty list made at construction, so the place page still gets a
        // list.
        if (result.rows != null)
        {
            activityPlaceList = result.rows;
        }

    }

    //读取用户资料
    void GetUserInfo()
    {
        // Name and contact are written through the parent UIInput rather than to the label.
        if (UserAccountInformation.name != null)
            stuName.transform.parent.GetComponent<UIInput>().value = UserAccountInformation.name;
        if (UserAccountInformation.contact != null)
            contact.transform.parent.GetComponent<UIInput>().value = UserAccountInformation.contact;

        // Profile sex 0 shows "男", anything else the other text; ActivityReg maps the text back to
        // 0 or 1.
        if (UserAccountInformation.sex == 0)
        {
            sex.text = "男";
        }
        else
        {
            sex.text = "女";
        }

        if (UserAccountInformation.speciality != null)
        {
            speciality.text = UserAccountInformation.speciality;
        }

        if (UserAccountInformation.birth != null)
        {
            // A birth of 0 counts as unset: the label is left alone and applyBirth keeps whatever
            // it held.
            if (UserAccountInformation.birth != 0)
            {

                brithdy.text = TimeUtil.GetDateTime((long)UserAccountInformation.birth).ToString("yyyy-MM-dd");
                UserAccountInformation.applyBirth = UserAccountInformation.birth;
            }
        }


        UIEventListener.Get(selectSex).onClick = ShowSex;
        UIEventListener.Get(selectSpeciality).onClick = ShowSpeciality;
        UIEventListener.Get(selectBrithdy).onClick = ShowBrithdy;

        // Only the first two children of showSex are wired to SetSex.
        for (int i = 0; i < 2; i++)
        {

            UIEventListener.Get(showSex.transform.GetChild(i).gameObject).onClick = SetSex;
        }
    }

    //活动专业请求专业数据
    void DoApplyPost()
    {
        // Sends no parameters; the reply's rows replace UserAccountInformation.listProfession.
        Http.Post<ProfessionModel>(string.Empty, "profession/appQuery.do", null, ProSuccCallback, FailCallback, ErrCallback);
    }

    void ProSuccCallback(ProfessionModel result)
    {
        UserAccountInformation.listProfession = result.rows;
    }
    /// <summary>
    /// Toggles the popup, so a second tap closes it.
    /// </summary>
    public void ShowSex(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (!showSex.activeInHierarchy)
        {
            showSex.SetActive(true);
        }
        else
        {
            showSex.SetActive(false);
        }

    }
    void SetSex(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // The clicked child's own UILabel text becomes the value, so it must match the text
        // ActivityReg compares.
        sex.text = go.GetComponent<UILabel>().text;
        showSex.SetActive(false);
    }

    /// <summary>
    /// The selector is created once under the YXFrame object, then pointed at the speciality label
    /// each time before it is shown.
    /// </summary>
    void ShowSpeciality(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (showSpeciality == null)
        {
            showSpeciality = NGUITools.AddChild(YXFrame.Instanse().gameObject, showSpecialityPrefab);
            showSpeciality.transform.localPosition = new Vector3(-260, 550, 0);
        }
        showSpeciality.GetComponent<SelectAdvantage>().AdvantageLabel = speciality;
        showSpeciality.SetActive(true);

    }

    void ShowBrithdy(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (showBrithdy == null)
        {
            showBrithdy = NGUITools.AddChild(YXFrame.Instanse().gameObject, showBrithdyPrefab);
            showBrithdy.transform.localPosition = new Vector3(-230, 400, 0);
        }

        // Hands the birthday label to the selector before showing it.
        showBrithdy.GetComponent<SelectBrithday>().Date = brithdy;
        showBrithdy.SetActive(true);
    }

    /// <summary>
    /// A null worknum, meaning the quota is not known yet, lets the user through; only a known
    /// count of 0 or less stops them.
    /// </summary>
    void OpenUploadWorkPage(GameObject go)
    {
        if (worknum != null && worknum <= 0)
        {
            YXFrame.Instanse().ShowMsgBox("上传作品数达到上限");
            return;
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", worktype);
        data.Add("activityId", activityId);
        data.Add("num", worknum);
        PageJump.ToPage("Activity/ActivitySignUp/UploadWork", data);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// After a successful sign-up this list contains "activity/role.do".
    /// </summary>
    public override List<string> BeforeClose()
    {
        return returnlist;
    }

    public override void UpdateInterface(List<string> list)
    {
        if (list != null)
        {
            // A "activity/signup" entry triggers a new quota fetch so the remaining count reflects
            // new uploads.
            if (list.Contains("activity/signup"))
            {
                getWorkNum();
            }
        }
    }

    /// <summary>
    /// 组件被摧毁时
    /// </summary>
    protected override void OnDestroy()
    {
        // Clears the chosen place name so a later sign-up page does not show it.
        UserAccountInformation.placeName = null;
        base.OnDestroy();
    }
}
