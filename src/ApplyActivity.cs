/*
 * Runs a page with two modes, chosen by "pageType" in the open arguments. Mode 1 is a sign-up
 * form: it prefills from the static UserAccountInformation, validates on the bottom button,
 * confirms through a shared dialog, then posts joinActivity/join.do and goes to payment or shows
 * the signed-up state. Any other mode shows an existing order: it hides parts of the form, loads
 * payLog/info.do after a short delay and rebinds the bottom button to payment. The chosen
 * interview place reaches this page through UserAccountInformation.regPlace and placeName, which
 * the place list sets, and OnEnable reads placeName back. After a sign-up succeeds, BeforeClose
 * reports payLog/my.do.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;


public class ApplyActivity : YXPage
{
    //显示的信息
    public UILabel Name;
    public UILabel Sex;
    public UILabel Brithdy;
    public UILabel Phone;
    public UILabel Advantage;
    public UILabel Year;
    public UILabel Place;


    //显示选项
    public GameObject selectSex;
    public GameObject selectAdvantage;
    public GameObject selectBrithdy;
    public GameObject selectPlace;
    public GameObject showSex;
    public GameObject showAdvantage;
    public GameObject showBrithdy;

    //部分隐藏控件
    //隐藏的exchange需要也隐藏性别选择
    //隐藏活动面试地点
    public long id;         //传过来的标识
    /// <summary>
    /// Objects turned off in order-view mode by ShowPage.
    /// </summary>
    public List<GameObject> DontShowObj;
    /// <summary>
    /// Sprites disabled in order-view mode by ShowPage.
    /// </summary>
    public List<UISprite> DotShowSprite;

    private Registration registration;
    private int type;
    private long studyTime;
    private ActivityBottomBar BottomBar;
    private Activity activity;
    string sn;
    List<OrgPlace> orgPlace;

    /// <summary>
    /// Shared confirm dialog taken from DownloadText. Init rebinds its buttons to this page, so it
    /// must be hidden again when the page goes away.
    /// </summary>
    private UpdateVersion updateVersion;
    public GameObject zhezhao;      //弹层覆盖的阴影  

    private long pageType;  //pagetype=1为申请报名  pagetype=2为查看订单
    private string title;
    /// <summary>
    /// Order amount and activity name stored by OrderSuccCallback and used only by JumpToPay.
    /// </summary>
    private float amount;

    //是否需要调用Reach() 接口
    private bool isNeedReash = false;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        //data["pageType"]pagetype=1为申请报名  pagetype=2为查看订单
        pageType =(long) data["pageType"];

        this.BottomBar = this.AddBottomBarChild("ActivityBottomBar").GetComponent<ActivityBottomBar>();
        this.AddTopBarChild("TopBtnBack");
        // Walks four parents up to the page background and switches it to the white sprite.
        this.transform.parent.parent.parent.parent.FindChild("Background").GetComponent<UISprite>().spriteName = "背景-白色";
        if (pageType == 1) //申请报名页面
        {
            ApplyPage(data);
        }
        else
        {
            // Order view needs "id" as a boxed long (sent as rid) and "sn" (passed on to payment).
            id = (long) data["id"];
            sn = (string) data["sn"];
            this.zhezhao.SetActive(true);
            ShowPage();
        }
    }
    /// <summary>
    /// 填写申请信息页面
    /// </summary>
    /// <param name="data"></param>
    private void ApplyPage(Dictionary<string, object> data)
    {

        // Both "orgList" and "activity" keys must exist in the arguments; indexing a missing key
        // throws. The activity must be non-null, because isFree is read right below.
        if ((List<OrgPlace>)data["orgList"] != null)
        {
            orgPlace = (List<OrgPlace>)data["orgList"];
        }

        if ((Activity)data["activity"] != null)
        {
            activity = (Activity)data["activity"];
        }

        // Both branches set the same button state; only the right-button label differs between
        // free and paid.
        if (activity.isFree == 0)
        {
            this.BottomBar.SetName("实际支付￥" + activity.amount, "报名");
            this.BottomBar.SetSelectState(false, true);
        }
        else
        {
            this.BottomBar.SetName("实际支付￥" + activity.amount, "报名付款");
            this.BottomBar.SetSelectState(false, true);
        }
        //获得专业列表，用于绑定userInfo上的专业数据
        if (UserAccountInformation.advantage == 0)
        {
            // Uses the profession list already stored in UserAccountInformation. If several
            // entries match the speciality name, the last one's id is kept.
            for (int i = 0; i < UserAccountInformation.listProfession.Count; i++)
            {
                if (UserAccountInformation.listProfession[i].name.Equals(UserAccountInformation.speciality))
                {
                    UserAccountInformation.advantage = UserAccountInformation.listProfession[i].id;
                }
            }
        }

        UIEventListener.Get(this.BottomBar.RightBtn).onClick = ShowTishi;

        this.AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("申请报名");

        //面试地点初始化
        if (activity.exportOrg != 1)
        {
            selectPlace.SetActive(true);
            UIEventListener.Get(selectPlace).onClick = GoToSelectPlace;
        }

        registration = new Registration();
        GetUserInfo();
        Init();
        // Loads the profession list after 0.2 s rather than during OnOpen.
        Invoke("DoApplyPost", 0.2f);
    }
    /// <summary>
    /// 查看详情订单信息页面
    /// </summary>
    private void ShowPage()
    {
        this.AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("订单详情");
        for (int i = 0; i < DotShowSprite.Count; i++)
        {
            DotShowSprite[i].enabled = false;
        }
        for (int i = 0; i < DontShowObj.Count; i++)
        {
            DontShowObj[i].SetActive(false);
        }
        Invoke("DoShowPost", 0.2f);

    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Takes over the global dialog. Its confirm button submits via Apply, and both its cancel
        // and close buttons only hide it and the mask.
        updateVersion = SelbeVexAudio.Instanse().gameObject.GetComponent<DownloadText>().UpdateVersion.GetComponent<UpdateVersion>();
        updateVersion.SetLabel("确认", "取消", "提示", "确认提交后不能修改订单信息");
        updateVersion.flag = true;
        UIEventListener.Get(updateVersion.Now).onClick = Apply;
        UIEventListener.Get(updateVersion.Next).onClick = CancleBtn;
        UIEventListener.Get(updateVersion.Close).onClick = CancleBtn;
    }
    /// <summary>
    /// 消除弹框
    /// </summary>
    /// <param name="go"></param>
    private void CancleBtn(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        this.updateVersion.gameObject.SetActive(false);
        this.zhezhao.SetActive(false);
    }
    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="go"></param>
    private void ShowTishi(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // Eleven digits, starting with 1 and a second digit from 3, 4, 5, 7 or 8. Example:
        // 13800000000 passes, 12800000000 fails.
        Regex rx = new Regex(@"^1[34578]\d{9}$");
        // Checks are ordered: missing fields first, then phone format, then a missing place. Only
        // the first failure is reported.
        if (this.Name.text == null || this.Sex.text == null || this.Brithdy.text == null || this.Phone.text == null || this.Advantage.text == null || this.Year.text == null || this.Name.text == string.Empty || this.Sex.text == string.Empty || this.Brithdy.text == string.Empty || this.Phone.text == string.Empty || this.Advantage.text == string.Empty || this.Year.text == string.Empty)
        {

            YXFrame.Instanse().ShowMsgBox("请填写完整信息");

        }
        else if(!rx.IsMatch(this.Phone.text)||this.Phone.text.Length!=11)
        {
            YXFrame.Instanse().ShowMsgBox("请输入正确的手机号码");
        }
        else if (this.selectPlace.activeInHierarchy && !UserAccountInformation.regPlace.HasValue)
        {
            YXFrame.Instanse().ShowMsgBox("请选择面试地点");
        }
        else
        {
            // All checks passed. The submit happens only from the dialog's confirm button.
            this.updateVersion.gameObject.SetActive(true);
            this.zhezhao.SetActive(true);
        }

    }
    /// <summary>
    /// 获取本地存储的个人信息
    /// </summary>
    private void GetUserInfo()
    {
        if (UserAccountInformation.name != null)
        {
            // Writes through the parent UIInput so the input's stored value and its label stay in
            // step. Writing the label alone would be lost on edit.
            this.Name.transform.parent.GetComponent<UIInput>().value = UserAccountInformation.name;
        }
        if (UserAccountInformation.contact != null)
        {
            this.Phone.transform.parent.GetComponent<UIInput>().value = UserAccountInformation.contact;
        }
        // Sex 0 shows 男; every other value shows 女. Apply maps it back the same way.
        if (UserAccountInformation.sex == 0)
        {
            this.Sex.text = "男";
        }
        else
        {
            this.Sex.text = "女";
        }
        if (UserAccountInformation.speciality != null)
        {
            this.Advantage.text = UserAccountInformation.speciality;
        }
        if (UserAccountInformation.yiAge != null)
        {
            this.Year.transform.parent.GetComponent<UIInput>().value = UserAccountInformation.yiAge;
        }
        // A null or 0 birth leaves the label untouched. Otherwise the formatted date is shown and
        // copied to applyBirth, which Apply sends.
        if (UserAccountInformation.birth == null || UserAccountInformation.birth == 0)
        {
        }
        else
        {
            this.Brithdy.text = TimeUtil.GetDateTime((long)UserAccountInformation.birth).ToString("yyyy-MM-dd");
            UserAccountInformation.applyBirth = UserAccountInformation.birth;
        }
        UIEventListener.Get(selectSex).onClick = ShowSex;
        UIEventListener.Get(selectAdvantage).onClick = ShowAdvantage;
        UIEventListener.Get(selectBrithdy).onClick = ShowBrithdy;
        // Binds only the first two children of the sex popup as options. Their label text becomes
        // the chosen sex.
        for (int i = 0; i < 2; i++)
        {
            UIEventListener.Get(this.showSex.transform.GetChild(i).gameObject).onClick = SetSex;
        }

    }
    #region
    /// <summary>
    /// 获取专业的回调方法
    /// </summary>
    private void ProSuccCallback(ProfessionModel result)
    {
        UserAccountInformation.listProfession = result.rows;
    }
    #endregion
    //获取专业列表
    private void DoApplyPost()
    {
        Http.Post<ProfessionModel>(string.Empty, "profession/appQuery.do", null, ProSuccCallback, this.FailCallback, this.ErrCallback);
    }

    private void DoShowPost()
    {
        var param = new Dictionary<string, object> {{"rid", this.id}};
        // rid is the id passed in OnOpen for order view.
        Http.Post<OrderModel>(string.Empty, "payLog/info.do", param, OrderSuccCallback, this.FailCallback, this.ErrCallback);
    }

    private void OrderSuccCallback(OrderModel result)
    {
        amount = result.amount;
        if (result.aname != null)
        {
            title = result.aname;
        }
        if (result.name != null)
        {
            this.Name.transform.parent.GetComponent<UIInput>().value = result.name;
        }
        if (result.contact != null)
        {
            this.Phone.transform.parent.GetComponent<UIInput>().value = result.contact;
        }
        if (result.sex == 0)
        {
            this.Sex.text = "男";
        }
        else
        {
            this.Sex.text = "女";
        }
        if (result.speciality != null)
        {
            this.Advantage.text = result.speciality;
        }
        if (result.yiAge != null)
        {
            this.Year.transform.parent.GetComponent<UIInput>().value = result.yiAge;
        }
        // A birth of 0 means no date and leaves the label as it is.
        if (result.birth != 0)
        {
            this.Brithdy.text = TimeUtil.GetDateTime(result.birth).ToString("yyyy-MM-dd");
        }

        // A non-null place name shows the selector with that name. Null hides it.
        if (result.regName != null)
        {
            selectPlace.SetActive(true);
            Place.text = result.regName;
        }
        else if (result.regName == null || result.regName == string.Empty)
        {
            selectPlace.SetActive(false);
        }


        this.BottomBar.SetName("实际支付￥" + result.amount, "支付");
        this.BottomBar.SetSelectState(false, true);
        // Replaces the sign-up handler; in order view the bottom button only opens payment.
        UIEventListener.Get(BottomBar.RightBtn).onClick = JumpToPay;
    }
    /// <summary>
    /// 跳转到Oder页面
    /// </summary>
    /// <param name="go"></param>
    private void JumpToPay(GameObject go)
    {
        var param = new Dictionary<string, object>();
        param.Add("sn", sn);
        param.Add("title", title);
        param.Add("amount", amount);
        param.Add("activityId", id);
        // type 2 is passed to the payment page here and in ApplySucessBack alike.
        param.Add("type", 2);

        PageJump.ToPage("Payment/OrderInfo", param);
    }
    /// <summary>
    /// 弹框提交按钮
    /// </summary>
    public void Apply(GameObject go)
    {
        registration = new Registration();
        registration.personId = UserAccountInformation.id;
        registration.type = (byte)this.type;
        registration.contact = this.Phone.text;
        registration.name = this.Name.text;
        registration.id = this.activity.id;
        if (selectPlace.activeInHierarchy)
        {
            // Casting the nullable regPlace throws if it has no value. ShowTishi blocks submission
            // in that case while the selector is visible.
            registration.regPlace = (long)UserAccountInformation.regPlace;

        }
        var sexText = this.Sex.text;
        if (sexText.Equals("男"))
        {
            registration.sex = 0;
        }
        else
        {
            registration.sex = 1;
        }
        registration.yiAge = this.Year.text;
        // applyBirth is set only by GetUserInfo from a stored birth, or elsewhere through the
        // birthday popup.
        registration.birth = (long)UserAccountInformation.applyBirth;
        // Sends the profession id resolved in ApplyPage, not the speciality text shown in the
        // label.
        registration.speciality = UserAccountInformation.advantage.ToString();
        var param = new Dictionary<string, object>();
        param.Add("pid", registration.personId);
        param.Add("sex", registration.sex);
        param.Add("name", registration.name);
        param.Add("yiAge", registration.yiAge);
        param.Add("birth", registration.birth);
        param.Add("type", 2);
        param.Add("contact", registration.contact);
        param.Add("speciality", registration.speciality);
        param.Add("rid", registration.id);
        if (this.selectPlace.activeInHierarchy)
        {
            param.Add("regPlace", registration.regPlace);
        }
        // The request is only started here. The message box and hiding the dialog happen at once,
        // and the mask stays on until the reply.
        Http.Post<ActivityModels>(string.Empty, "joinActivity/join.do", param, ApplySucessBack, FailCallback, ErrCallback);
        YXFrame.Instanse().ShowMsgBox("正在生成订单");
        updateVersion.gameObject.SetActive(false);
    }
    /// <summary>
    /// 申请成功回调
    /// </summary>
    /// <param name="result"></param>
    private void ApplySucessBack(ActivityModels result)
    {
        // Set before the state is checked, so any success reply makes BeforeClose report
        // payLog/my.do.
        isNeedReash = true;
        zhezhao.SetActive(true);
        // joinState 1 returns an order number and goes on to payment. joinState 2 completes
        // without payment and disables the button. Any other value only leaves the mask shown.
        if (result.joinState == 1)
        {
            sn = result.sn;
            var param = new Dictionary<string, object>();
            param.Add("sn", sn);
            param.Add("title", activity.title);
            param.Add("amount", activity.amount);
            param.Add("activityId", activity.id);
            param.Add("type", 2);

            PageJump.ToPage("Payment/OrderInfo", param);
        }
        else if (result.joinState == 2)
        {
            YXFrame.Instanse().ShowMsgBox("报名成功");
            BottomBar.SetName(null, "已报名");
            BottomBar.SetSelectState(false, false);
        }
    }




    /// <summary>
    /// 性别选项弹出
    /// </summary>
    /// <param name="go"></param>
    public void ShowSex(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // Toggles the sex popup: a second tap closes it.
        if (!this.showSex.activeInHierarchy)
        {
            this.showSex.SetActive(true);
        }
        else
        {
            this.showSex.SetActive(false);
        }
    }
    /// <summary>
    /// 性别赋值
    /// </summary>
    /// <param name="go"></param>
    private void SetSex(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // Sex options carry their value as their own label text, 男 or 女.
        this.Sex.text = go.GetComponent<UILabel>().text;
        this.showSex.SetActive(false);
    }
    /// <summary>
    /// 专业选项弹出
    /// </summary>
    /// <param name="go"></param>
    private void ShowAdvantage(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        this.showAdvantage.SetActive(true);
    }
    /// <summary>
    /// 生日选项
    /// </summary>
    /// <param name="go"></param>
    private void ShowBrithdy(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        this.showBrithdy.SetActive(true);
    }
    /// <summary>
    /// 面试地点所在页面跳转
    /// </summary>
    private void GoToSelectPlace(GameObject go)
    {
        Dictionary<string, object> pageArgs = new Dictionary<string, object>();
        pageArgs.Add("orgPlace", orgPlace);
        // Hands the place list to the selection page. The choice comes back through
        // UserAccountInformation and OnEnable.
        PageJump.ToPage("Activity/InterviewPlace/InterviewPlaceList", pageArgs);
    }
    /// <summary>
    /// Runs each time the page object becomes active, so a place name picked on the place list
    /// shows up here.
    /// </summary>
    void OnEnable()
    {
        if (UserAccountInformation.placeName != null)
        {
            Place.text = UserAccountInformation.placeName.ToString();
        }

    }

    void OnDestroy()
    {
        // Clears the shared place name so the next sign-up page does not start with it, and hides
        // the shared dialog left open (the order view never takes the dialog).
        UserAccountInformation.placeName = null;
        if (updateVersion != null && updateVersion.gameObject.activeInHierarchy)
        {
            updateVersion.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Returns the endpoint list only after a successful sign-up. Otherwise it returns null.
    /// </summary>
    public override List<string> BeforeClose()
    {
        if (this.isNeedReash)
        {
            return new List<string>()
            {
                "payLog/my.do",
            };
        }
        else
        {
            return null;
        }
    }
}
