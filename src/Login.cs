/*
 * Drives one page that holds the login, registration and password-reset panels. SetPage switches
 * between them, and a stack of earlier states lets the back button return step by step. Each
 * submit checks the phone number and password on the device, shows a loading label and posts to
 * the server. Its callbacks then hide the label, report through the tip dialog or move to the next
 * state. Registration and reset share an SMS-code step with a 60-second countdown driven by
 * InvokeRepeating. A successful login saves the credentials to NativeStorage, fills the static
 * UserAccountInformation, starts Android push messages and then opens the page given to OnOpen or
 * goes back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Ionic.Zlib;

public class Login : YXPage
{
    /// <summary>
    /// Label shown by ShowLoading; loadingObject1 is the second label used by ShowLoading1, and
    /// HideLoading turns off both of them.
    /// </summary>
    public GameObject loadingObject;
    public GameObject loadingObject1;

    public UILabel pageTitle;
    public GameObject backButton;
    //登陆页面的gameobject对象
    public InputLabelMoveupScript inputLabelMoveupScript;
    public GameObject loginButton;  //登陆
    public GameObject registerButton;  //注册页面btn
    public GameObject forgetPasswordButton;  // 忘记密码btn
    public GameObject tipDialog;//提示框

    public GameObject passWord;

    //注册页面的gameobject对象
    public GameObject registerSendYanzhenma;//发送验证码
    public GameObject registerInputYanzhenma;//验证码输入
    public GameObject registerStatePage;//正常状态
    public GameObject afterRegisterSuccPage;//注册成功后的状态页面
    public GameObject registerResetBtn;//注册确认
    public GameObject registerCancelBtn;//注册取消

    public GameObject jump;
    public GameObject userInfo;

    //忘记密码页面
    public GameObject findPasswordSendYanzhenma;//发送验证码界面
    public GameObject findPasswordInputYanzhenma;//验证码输入界面
    public GameObject findPasswordInputUserName;//手机号输入界面
    public GameObject findPasswordCancelBtn;//忘记页面的取消按钮
    public GameObject findPasswordResetBtn;//忘记密码二级页面的确认按钮

    public GameObject findPasswordInputMima1;
    public GameObject findPasswordInputMima2;

    //页面切换列表
    public GameObject findPasswordPageYanzhenmaPanel;//获取验证码页面
    public GameObject findPasswordPageCommitPasswordPanel;//提交密码界面

    //记录当前页面状态
    LoginPageState currmentPageState;

    /// <summary>
    /// Phone number read from the login page when entering the reset flow and handed to SetPage to
    /// prefill the reset page's phone label.
    /// </summary>
    string findPasswordPagePhoneNo;
    /// <summary>
    /// Seconds left on the SMS countdown: SendYanzhenmaToPhone sets it to 60, TimerCallback lowers
    /// it, and SetPage re-enables a send button only when it is zero or less.
    /// </summary>
    int validTime;
    HttpLoading httpLoading;

    string headPhotoPath;
    string headPhotoName = "image.png";

    /// <summary>
    /// Set after a successful registration so the next switch to the login state empties two inputs
    /// and restores their placeholders, then it is cleared again.
    /// </summary>
    bool isClear = false;

    public GameObject AppText;

    //是否选中
    bool isCheck = false;
    /// <summary>
    /// Tick image inside CheckBox, found in the LoginState branch of SetPage; CheckBoxClick depends
    /// on that branch having run, which Start does.
    /// </summary>
    GameObject select;
    /// <summary>
    /// Agreement text object, found only in the RegisterState branch of SetPage, so ShowAppText
    /// works only after the register page has been shown.
    /// </summary>
    GameObject yixunTxt;

    /// <summary>
    /// Each value selects which boxes and panels SetPage turns on.
    /// </summary>
    private enum LoginPageState
    {
        LoginState,
        RegisterState,
        RegisterSucc,
        FindPasswordGetYanzhenma,
        FindPasswordCommitPassword
    }

    /// <summary>
    /// Stack of states to return to: every jump pushes the state being left, OnBack pops the last
    /// one, and an empty stack makes Back leave the whole page.
    /// </summary>
    List<LoginPageState> pageState = new List<LoginPageState>();

    public GameObject CheckBox;

    void Start()
    {
        // Hides the phone keyboard's own text field while this page is live; OnDisable turns it
        // back on.
        TouchScreenKeyboard.hideInput = true;
        // Stretches the title background to the width of the UI root panel.
        GameObject.Find("SpriteTitleBg").GetComponent<UISprite>().width = (int)GameObject.Find("UI Root").GetComponent<UIPanel>().width;
        UIEventListener.Get(backButton).onClick = OnBack;
        UIEventListener.Get(findPasswordCancelBtn).onClick = OnBack;
        UIEventListener.Get(registerCancelBtn).onClick = OnBack;
        UIEventListener.Get(userInfo).onClick = GoToUserInfo;//个人信息
        UIEventListener.Get(loginButton).onClick = LoginCommit;//登录事件
        UIEventListener.Get(registerButton).onClick = JumpToRegisterPage;//注册事件
        UIEventListener.Get(jump).onClick = Jump;
        UIEventListener.Get(forgetPasswordButton).onClick = JumpToForgetPasswordPage;//忘记密码
        UIEventListener.Get(registerResetBtn).onClick = RegisterCommit;//注册提交按钮
        UIEventListener.Get(registerSendYanzhenma).onClick = SendYanzhenmaToPhone;//注册获取验证码（右侧）
        UIEventListener.Get(findPasswordSendYanzhenma).onClick = SendYanzhenmaToPhone;//忘记密码获取验证码
        UIEventListener.Get(findPasswordResetBtn).onClick = FindPasswordCommit;//忘记密码按钮
        UIEventListener.Get(AppText).onClick = ShowAppText;
        UIEventListener.Get(CheckBox).onClick = CheckBoxClick;

        UIEventListener.Get(GameObject.Find("TextureQQLogin")).onClick = QQLoginClick;
        UIEventListener.Get(GameObject.Find("TextureWXLogin")).onClick = WXLoginClick;

        SetPage(LoginPageState.LoginState);

        // Prefills the saved credentials when PlayerPrefs has a userName key; the values
        // themselves are read from NativeStorage.
        if (PlayerPrefs.HasKey("userName"))
        {
            GameObject.Find("SpriteUserNameBg").GetComponent<UIInput>().value = NativeStorage.GetString("userName");
            GameObject.Find("LoginSpriteMimaBg").GetComponent<UIInput>().value = NativeStorage.GetString("password");
        }
    }
    /// <summary>
    /// QQ and WX logins hand LoginSuccCallback to Share, so their success takes the same path as a
    /// phone login, including saving whatever the login page fields hold.
    /// </summary>
    void QQLoginClick(GameObject obj)
    {
        P.LogGreen("qq login ");
        GameObject.Find("Camera").GetComponent<Share>().QQPlatfromLogin(LoginSuccCallback);
    }
    void WXLoginClick(GameObject obj)
    {
        P.LogGreen("wx login ");
        GameObject.Find("Camera").GetComponent<Share>().WXPlatfromLogin(LoginSuccCallback);
    }
    /// <summary>
    /// Set from OnOpen; LoginSuccCallback opens the page named by its first key with its value as
    /// parameters, or goes back when this is null.
    /// </summary>
    Dictionary<string, object> loginSuccToPageParam;//记录登陆成功后要跳转到哪个页面
    public override void OnOpen(Dictionary<string, object> data = null)
    {
        loginSuccToPageParam = data;
    }

    /// <summary>
    /// Handles the reset button in two steps. In FindPasswordGetYanzhenma it reads the phone number
    /// into phoneNo and posts the SMS code for checking. In FindPasswordCommitPassword it checks
    /// both passwords and posts the new one for that phoneNo. The button is disabled after posting,
    /// and each of the four callbacks re-enables it.
    /// </summary>
    void FindPasswordCommit(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (currmentPageState == LoginPageState.FindPasswordCommitPassword)
        {
            string mima1 = findPasswordInputMima1.GetComponent<UIInput>().value;
            string mima2 = findPasswordInputMima2.GetComponent<UIInput>().value;

            // Length is checked before equality, so "12345" typed twice is still refused as too
            // short.
            if (mima1.Length < 6)
            {
                ShowServerResponseState("密码少于6位");
                return;
            }

            if (!mima1.Equals(mima2))
            {
                ShowServerResponseState("两次输入的密码不同");
                return;
            }

            ShowLoading("正在提交密码");

            Dictionary<string, object> param = new Dictionary<string, object>();
            // phoneNo holds the number saved by the earlier code-check step.
            param.Add("accountNo", phoneNo);
            param.Add("password", mima1);
            Http.Post<SearchRequestModel>(string.Empty, "personAccount/resetPassword.do", param, FindPasswordCommitPasswordSucc, FailCallback, ErrorCallback, false);
            // Blocks repeated submits until a callback runs.
            obj.GetComponent<BoxCollider>().enabled = false;
        }

        else
        {
            // Reads the label text rather than an input value; SetPage filled it from the login
            // page.
            phoneNo = findPasswordInputUserName.GetComponentInChildren<UILabel>().text;
            string yanzhenma = findPasswordInputYanzhenma.GetComponent<UIInput>().value;

            if (yanzhenma.Length == 0)
            {
                ShowServerResponseState("验证码为空");
                return;
            }
            ShowLoading1("正在提交验证码");
            P.LogGreen(phoneNo);
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("accountNo", phoneNo);
            param.Add("smsCode", yanzhenma);
            Http.Post<ResultModel>(string.Empty, "personAccount/smsCodeValidate.do", param, FindPassowrdYanzhenmaCommitSucc, FailCallback, ErrorCallback, false);
            obj.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Used by SendYanzhenmaToPhone and TimerCallback to pick the register or the reset page's
    /// controls.
    /// </summary>
    bool IsRegisterPage()
    {
        return currmentPageState == LoginPageState.RegisterState;
    }

    /// <summary>
    /// Runs once per second after SendYanzhenmaToPhone. With validTime 60 it shows 60, 59 … 1 on
    /// the send button. On the 61st call, with validTime 0, it restores the button text, re-enables
    /// it and stops repeating. The page is checked on every tick, so switching pages mid-countdown
    /// changes which button is updated.
    /// </summary>
    void TimerCallback()
    {
        bool isRegisterPage = IsRegisterPage();

        if (validTime <= 0)
        {
            if (isRegisterPage)
            {
                registerSendYanzhenma.GetComponent<BoxCollider>().enabled = true;
                registerSendYanzhenma.transform.FindChild("LabelTime").GetComponent<UILabel>().text = "发送验证码";
            }
            else
            {
                findPasswordSendYanzhenma.GetComponent<BoxCollider>().enabled = true;
                findPasswordSendYanzhenma.transform.FindChild("LabelTime").GetComponent<UILabel>().text = "发送验证码";
            }
            CancelInvoke("TimerCallback");
        }
        else
        {
            if (isRegisterPage)
            {
                registerSendYanzhenma.GetComponent<BoxCollider>().enabled = false;
                registerSendYanzhenma.GetComponentInChildren<UILabel>().text = validTime.ToString();
            }
            else
            {
                // The reset page's button is only updated while it is visible, but the count still
                // drops either way.
                if (findPasswordSendYanzhenma.activeInHierarchy)
                {
                    findPasswordSendYanzhenma.GetComponent<BoxCollider>().enabled = false;
                    findPasswordSendYanzhenma.GetComponentInChildren<UILabel>().text = validTime.ToString();
                }
            }
            validTime--;
        }
    }

    /// <summary>
    /// ErrorCallback and FailCallback serve only the reset flow: both hide loading, show the
    /// message and re-enable the reset button.
    /// </summary>
    void ErrorCallback(string message)
    {
        HideLoading();
        ShowServerResponseState(message);
        findPasswordResetBtn.GetComponent<BoxCollider>().enabled = true;

    }
    void FailCallback(string message)
    {
        HideLoading();
        ShowServerResponseState(message);
        findPasswordResetBtn.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Only result 1 counts as success. The commit-password state is pushed before switching to
    /// login, so Back from login reopens that panel. SetPage hides loading first, so the success
    /// text shown afterwards stays until the next HideLoading.
    /// </summary>
    void FindPasswordCommitPasswordSucc(ResultModel r)
    {
        HideLoading();
        findPasswordResetBtn.GetComponent<BoxCollider>().enabled = true;
        if (r.result == 1)
        {
            pageState.Add(LoginPageState.FindPasswordCommitPassword);
            SetPage(LoginPageState.LoginState);
            ShowLoading("修改成功");
        }
    }

    /// <summary>
    /// On result 1 the code step is pushed so Back from the new-password panel returns to it; any
    /// other result only re-enables the button.
    /// </summary>
    void FindPassowrdYanzhenmaCommitSucc(ResultModel r)
    {
        HideLoading();
        findPasswordResetBtn.GetComponent<BoxCollider>().enabled = true;
        if (r.result == 1)
        {
            pageState.Add(LoginPageState.FindPasswordGetYanzhenma);
            SetPage(LoginPageState.FindPasswordCommitPassword);
        }
    }

    /// <summary>
    /// Reads the phone number from the register or reset page label and checks it. It then starts
    /// the 60-second countdown before posting, so the countdown runs whether the request succeeds
    /// or fails.
    /// </summary>
    void SendYanzhenmaToPhone(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        string un = null;
        bool isRegisterPage = IsRegisterPage();
        if (isRegisterPage)
        {
            un = GetLabelText("LabelUserNameRegisterPage");
        }
        else
        {
            un = GetLabelText("UserNameFindPage");
        }
        // Accepts 11 digits starting with 1 and then 3, 4, 5, 7 or 8: "13812345678" passes,
        // "12812345678" and "1381234567" fail.
        Regex r = new Regex(@"^1[34578]\d{9}$");
        if (!r.IsMatch(un) || un == null || un.Length != 11)
        {
            ShowServerResponseState("用户名格式不正确");
            return;
        }

        obj.GetComponent<BoxCollider>().enabled = false;
        validTime = 60;
        // First tick at once, then every second.
        InvokeRepeating("TimerCallback", 0, 1);

        ShowLoading1("正在发送验证码");

        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("mobile", un);
        param.Add("type", 0);

        Http.Post<ResultModel>(string.Empty, "sendSMSVerification.do", param, GetYanzhenmaSucc, GetYanzhenmaFail, GetYanzhenmaError, false);
    }

    /// <summary>
    /// All three SMS callbacks clear the reset page's code input and hide loading; only the two
    /// failures show a message.
    /// </summary>
    void GetYanzhenmaSucc(ResultModel result)
    {
        findPasswordInputYanzhenma.GetComponent<UIInput>().value = string.Empty;
        HideLoading();
    }

    void GetYanzhenmaFail(string message)
    {
        findPasswordInputYanzhenma.GetComponent<UIInput>().value = string.Empty;
        HideLoading();
        ShowServerResponseState(message);
    }

    void GetYanzhenmaError(string message)
    {
        findPasswordInputYanzhenma.GetComponent<UIInput>().value = string.Empty;
        HideLoading();
        ShowServerResponseState(message);
    }


    /// <summary>
    /// Turns on one top-level box per state: RegisterBox for register and register-success,
    /// LoginBox for login, ForgetPassWord for the two reset states. extraParam is used only for
    /// FindPasswordGetYanzhenma, to fill the phone label. It also caches select, yixunTxt and
    /// inputLabelMoveupScript, which other handlers rely on.
    /// </summary>
    void SetPage(LoginPageState state, string extraParam = null)
    {
        // Any loading label still showing is cleared on every page switch.
        HideLoading();
        currmentPageState = state;

        GameObject registerBox = base.gameObject.transform.FindChild("RegisterBox").gameObject;
        registerBox.SetActive(state == LoginPageState.RegisterState || state == LoginPageState.RegisterSucc);
        registerStatePage.SetActive(state == LoginPageState.RegisterState);
        afterRegisterSuccPage.SetActive(state == LoginPageState.RegisterSucc);

        GameObject loginBox = base.gameObject.transform.FindChild("LoginBox").gameObject;
        loginBox.SetActive(state == LoginPageState.LoginState);

        GameObject findPasswordBox = base.gameObject.transform.FindChild("ForgetPassWord").gameObject;
        findPasswordBox.SetActive(state == LoginPageState.FindPasswordGetYanzhenma || state == LoginPageState.FindPasswordCommitPassword);

        // Reset sub-panels are switched only for the reset states; for the rest they keep their
        // last setting inside the hidden box.
        if (state != LoginPageState.RegisterState && state != LoginPageState.LoginState && state != LoginPageState.RegisterSucc)
        {
            findPasswordPageYanzhenmaPanel.SetActive(state == LoginPageState.FindPasswordGetYanzhenma);
            findPasswordPageCommitPasswordPanel.SetActive(state == LoginPageState.FindPasswordCommitPassword);
        }

        if (state == LoginPageState.LoginState)
        {
            pageTitle.text = "登录";

            select = CheckBox.transform.FindChild("select").gameObject;
            select.SetActive(false);

        }
        else if (state == LoginPageState.RegisterState)
        {
            pageTitle.text = "注册";

            yixunTxt = AppText.transform.FindChild("AppText").gameObject;

            // Replaces the Inspector value with the register box's script, which the register
            // callbacks and the isClear branch below then use.
            inputLabelMoveupScript = registerBox.GetComponent<InputLabelMoveupScript>();
            inputLabelMoveupScript.ClearValue();
            // A countdown still running from an earlier send keeps the button disabled.
            if (validTime <= 0)
            {
                registerSendYanzhenma.GetComponent<BoxCollider>().enabled = true;
                registerSendYanzhenma.transform.FindChild("LabelTime").GetComponent<UILabel>().text = "发送验证码";
            }

            yixunTxt.SetActive(false);
        }
        else if (state == LoginPageState.FindPasswordGetYanzhenma)
        {
            pageTitle.text = "忘记密码";
            findPasswordInputUserName.GetComponentInChildren<UILabel>().text = extraParam;
            findPasswordInputYanzhenma.transform.GetComponentInChildren<UILabel>().text = "请输入验证码";
            findPasswordResetBtn.transform.GetComponentInChildren<UILabel>().text = "重置密码";

            if (validTime <= 0)
            {
                findPasswordSendYanzhenma.GetComponent<BoxCollider>().enabled = true;
                findPasswordSendYanzhenma.transform.FindChild("LabelTime").GetComponent<UILabel>().text = "发送验证码";
            }
        }
        else if (state == LoginPageState.FindPasswordCommitPassword)
        {
            pageTitle.text = "重置密码";
            findPasswordResetBtn.transform.GetComponentInChildren<UILabel>().text = "提交";
            findPasswordResetBtn.transform.GetComponent<BoxCollider>().enabled = true;
        }

        // Once after registration, empties the first two inputs of inputLabelMoveupScript and
        // restores their placeholder texts.
        if (state == LoginPageState.LoginState)
        {
            if (isClear)
            {
                UIInput un = inputLabelMoveupScript.inputs[0];
                un.value = string.Empty;
                un.transform.GetChild(0).GetComponent<UILabel>().text = "请输入您的手机号";

                UIInput mm = inputLabelMoveupScript.inputs[1];
                mm.value = string.Empty;
                mm.transform.GetChild(0).GetComponent<UILabel>().text = "请输入您的密码";
                isClear = false;
            }

        }
    }

    /// <summary>
    /// Pops the previous state and passes phoneNo, so a return to the code step refills the phone
    /// label. An empty stack clears the login flag and initPagePath and leaves through YXFrame.
    /// </summary>
    void OnBack(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        HideLoading();
        tipDialog.SetActive(false);
        if (pageState.Count > 0)
        {
            SetPage(pageState[pageState.Count - 1], phoneNo);
            pageState.RemoveAt(pageState.Count - 1);
        }
        else
        {
            UserAccountInformation.isLogin = false;
            UserAccountInformation.initPagePath = null;
            YXFrame.Instanse().Back();
        }
    }

    string GetLabelText(string key)
    {
        return GameObject.Find(key).GetComponent<UILabel>().text;
    }
    string GetPassword(string key)
    {
        return GameObject.Find(key).GetComponent<UIInput>().value;
    }
    void setButton(GameObject btnObj, bool isEnable)
    {

    }

    /// <summary>
    /// Checks phone number, password length and a non-empty code in that order, stopping at the
    /// first failure with a tip, then posts the registration.
    /// </summary>
    void RegisterCommit(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        string un = GetLabelText("LabelUserNameRegisterPage");
        Regex r = new Regex(@"^1[34578]\d{9}$");
        if (!r.IsMatch(un) || un.Length != 11)
        {
            ShowServerResponseState("账号不是手机号码");
            return;
        }

        string mm = GetPassword("RegisterSpriteMimaBg");
        if (mm.Length < 6)
        {
            ShowServerResponseState("密码少于6位");
            return;
        }

        string yzm = GameObject.Find("SpriteYanzhenMaBg").GetComponent<UIInput>().value;
        if (yzm.Length == 0)
        {
            ShowServerResponseState("验证码为空");
            return;
        }

        ShowLoading("正在提交注册");

        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("accountNo", un);
        param.Add("password", mm);
        param.Add("smsCode", yzm);
        param.Add("type", 0);
        Http.Post<PersionAccountHttpPostModel>(string.Empty, "personAccount/reg.do", param, RegisterSuccCallback, RegisterFailCallback, RegisterErrCallback, false);
    }

    /// <summary>
    /// Overwrites any message already shown in the tip dialog.
    /// </summary>
    void ShowServerResponseState(string state)
    {
        tipDialog.SetActive(true);
        tipDialog.transform.FindChild("LabelState").GetComponent<UILabel>().text = state;
    }

    void RegisterFailCallback(string message)
    {
        inputLabelMoveupScript.ClearValue();
        HideLoading();
        ShowServerResponseState(message);
    }
    /// <summary>
    /// Line breaks are removed first so a message split across lines still matches. The wrong-code
    /// message clears only the code input and its placeholder; any other error clears every
    /// register input.
    /// </summary>
    void RegisterErrCallback(string message)
    {
        message = message.Replace("\r", string.Empty);
        message = message.Replace("\n", string.Empty);

        int start = message.IndexOf("验证码不正确，请重新获取");

        if (start == -1)
        {
            inputLabelMoveupScript.ClearValue();
        }
        else
        {
            registerInputYanzhenma.GetComponent<UIInput>().value = string.Empty;
            registerInputYanzhenma.transform.GetChild(0).GetComponent<UILabel>().text = "请输入验证码";
        }

        HideLoading();
        ShowServerResponseState(message);
    }

    /// <summary>
    /// Saves the new credentials for Start and Jump, sets isClear and switches to the success
    /// panel. The success tip stays up because SetPage does not touch tipDialog.
    /// </summary>
    void RegisterSuccCallback(PersionAccountHttpPostModel result)
    {
        HideLoading();

        ShowServerResponseState("注册成功！");

        NativeStorage.Put("userName", GetLabelText("LabelUserNameRegisterPage"));
        NativeStorage.Put("password", GetPassword("RegisterSpriteMimaBg"));

        inputLabelMoveupScript.ClearValue();

        isClear = true;

        SetPage(LoginPageState.RegisterSucc);
    }

    /// <summary>
    /// Both login failure callbacks reset the register button's tint to opaque white.
    /// </summary>
    void LoginFailCallback(string message)
    {
        HideLoading();
        ShowServerResponseState(message);
        registerButton.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
    }
    void LoginErrCallback(string message)
    {
        HideLoading();
        ShowServerResponseState(message);
        registerButton.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
    }
    /// <summary>
    /// Also used for QQ and WX logins. Saves the login page fields to NativeStorage, copies the
    /// server's person record into UserAccountInformation, deletes the cached head image and starts
    /// push messages before navigating.
    /// </summary>
    public void LoginSuccCallback(PersionAccountHttpPostModel result)
    {
        P.LogGreen(result.person.name);
        this.HideLoading();

        NativeStorage.Put("userName", GetLabelText("LabelUserNameLoginPage"));
        NativeStorage.Put("password", GameObject.Find("LoginSpriteMimaBg").GetComponent<UIInput>().value);

        UserAccountInformation.isLogin = true;
        // Persists the flag as the text "True".
        NativeStorage.Put("isLogin", UserAccountInformation.isLogin.ToString());

        UserAccountInformation.id = result.person.id;
        UserAccountInformation.name = result.person.name;
        UserAccountInformation.sex = result.person.sex;
        UserAccountInformation.contact = result.person.contact;
        UserAccountInformation.address = result.person.place;//居住地
        UserAccountInformation.speciality = result.person.speciality;
        UserAccountInformation.yiAge = result.person.yiAge;
        UserAccountInformation.height = result.person.height;
        UserAccountInformation.weight = result.person.weight;
        UserAccountInformation.birth = result.person.birth;

        UserAccountInformation.faceImg = result.person.img;

        DeleteNativeHead();
        StartPushMessage();

        // Only the first entry is used because the loop returns after opening it; its value must
        // be a Dictionary<string, object> or null, or the cast throws.
        if (loginSuccToPageParam != null)
        {
            foreach (var item in loginSuccToPageParam)
            {
                YXFrame.Instanse().ToPage(item.Key, (Dictionary<string, object>)item.Value, false);
                return;
            }
        }
        YXFrame.Instanse().Back();
    }

    /// <summary>
    /// Deletes the head image file under persistentDataPath if present; nothing happens when it is
    /// absent.
    /// </summary>
    void DeleteNativeHead()
    {
        headPhotoPath = Application.persistentDataPath + "//" + headPhotoName;
        if (File.Exists(headPhotoPath))
        {
            File.Delete(headPhotoPath);
        }
    }

    void StartPushMessage()
    {
        if (UserAccountInformation.isLogin)
        {
            try
            {
                String userId = UserAccountInformation.id.ToString();

                String localHost = Http.Instance().host;
                String interfacePath = "messagePush/messagepush.do";
                String timeOut = "7200";

                string pushParam = userId + ";" + localHost + interfacePath + ";" + timeOut;

                // Any exception from the Java bridge is swallowed, so login carries on without
                // push.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("OnNotificationStart", pushParam);
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Schedules the Index scene load 0.2 s later through ScenceInvoking and ends after one frame.
    /// </summary>
    IEnumerator IndexScene()
    {
        Invoke("ScenceInvoking", 0.2f);
        yield return null;
    }
    void ScenceInvoking()
    {
        Application.LoadLevel("Index");
    }

    /// <summary>
    /// Checks the phone number and password length, stopping with a tip at the first failure, then
    /// posts the login; LoginSuccCallback takes over on success.
    /// </summary>
    void LoginCommit(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        //用户名的正则验证
        string un = GetLabelText("LabelUserNameLoginPage");
        Regex r = new Regex(@"^1[34578]\d{9}$");
        if (!r.IsMatch(un) || un.Length != 11)
        {

            ShowServerResponseState("账号不是手机号码");
            return;
        }

        string mm = GetPassword("LoginSpriteMimaBg");
        if (mm.Length < 6)
        {
            ShowServerResponseState("密码少于6位");
            return;
        }

        ShowLoading("正在登录，请稍等");
        setButton(loginButton, false);
        setButton(registerButton, false);
        //向服务器发出请求
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("accountNo", GetLabelText("LabelUserNameLoginPage"));
        param.Add("password", mm);
        param.Add("type", 0);

        Http.Post<PersionAccountHttpPostModel>(string.Empty, "personAccount/login.do", param, LoginSuccCallback, LoginFailCallback, LoginErrCallback, false);
    }

    /// <summary>
    /// Pushes the login state so Back returns to it.
    /// </summary>
    void JumpToRegisterPage(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        pageState.Add(LoginPageState.LoginState);
        SetPage(LoginPageState.RegisterState);
    }

    /// <summary>
    /// Logs in with the credentials saved in NativeStorage rather than the form, and on success
    /// loads the Index scene instead of navigating within YXFrame.
    /// </summary>
    void Jump(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("accountNo", NativeStorage.GetString("userName"));
        param.Add("password", NativeStorage.GetString("password"));
        param.Add("type", 0);
        Http.Post<PersionAccountHttpPostModel>(string.Empty, "personAccount/login.do", param, LoginSuccCallback_, LoginFailCallback, LoginErrCallback, false);
    }

    /// <summary>
    /// Fills UserAccountInformation like LoginSuccCallback but saves no credentials. It also skips
    /// persisting isLogin, head deletion and push, then loads Index after 0.2 s.
    /// </summary>
    void LoginSuccCallback_(PersionAccountHttpPostModel result)
    {
        UserAccountInformation.isLogin = true;
        UserAccountInformation.id = result.person.id;
        UserAccountInformation.faceImg = result.person.img;
        UserAccountInformation.name = result.person.name;
        UserAccountInformation.sex = result.person.sex;
        UserAccountInformation.contact = result.person.contact;
        UserAccountInformation.address = result.person.place;//居住地
        UserAccountInformation.speciality = result.person.speciality;
        UserAccountInformation.yiAge = result.person.yiAge;
        UserAccountInformation.height = result.person.height;
        UserAccountInformation.weight = result.person.weight;
        UserAccountInformation.birth = result.person.birth;

        UserAccountInformation.faceImg = result.person.img;

        Invoke("ScenceInvoking", 0.2f);
    }

    /// <summary>
    /// Same stored-credential login as Jump, after copying initPagePath into tempPagePath and
    /// setting it to "Mine/PersonInfo".
    /// </summary>
    void GoToUserInfo(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("accountNo", NativeStorage.GetString("userName"));
        param.Add("password", NativeStorage.GetString("password"));
        param.Add("type", 0);

        UserAccountInformation.tempPagePath = UserAccountInformation.initPagePath;
        UserAccountInformation.initPagePath = "Mine/PersonInfo";
        Http.Post<PersionAccountHttpPostModel>(string.Empty, "personAccount/login.do", param, LoginSuccCallback_, LoginFailCallback, LoginErrCallback, false);
    }

    string phoneNo;
    /// <summary>
    /// Carries the typed phone number to the reset page; phoneNo itself is set only when the code
    /// is submitted.
    /// </summary>
    void JumpToForgetPasswordPage(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        pageState.Add(LoginPageState.LoginState);
        findPasswordPagePhoneNo = GetLabelText("LabelUserNameLoginPage");

        SetPage(LoginPageState.FindPasswordGetYanzhenma, findPasswordPagePhoneNo);
    }

    /// <summary>
    /// Needs yixunTxt from the register state; each click re-registers the close handler on its bg
    /// child.
    /// </summary>
    void ShowAppText(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        yixunTxt.SetActive(true);
        UIEventListener.Get(yixunTxt.transform.FindChild("bg").gameObject).onClick = EnabledText;
    }

    void EnabledText(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        yixunTxt.SetActive(false);
    }

    /// <summary>
    /// Flips the agreement state. The tick image and registerResetBtn's collider follow isCheck,
    /// and the button is tinted grey (213, 213, 213) when unchecked.
    /// </summary>
    void CheckBoxClick(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        isCheck = !isCheck;
        select.SetActive(isCheck);
        registerResetBtn.GetComponent<BoxCollider>().enabled = isCheck;
        registerResetBtn.GetComponent<UISprite>().color = isCheck ? new Color32(255, 255, 255, 255) : new Color32(213, 213, 213, 255);
    }

    public void ShowLoading(string txt)
    {
        loadingObject.SetActive(true);
        loadingObject.GetComponent<UILabel>().text = txt;
    }

    public void ShowLoading1(string txt)
    {
        loadingObject1.SetActive(true);
        loadingObject1.GetComponent<UILabel>().text = txt;
    }

    public void HideLoading()
    {
        loadingObject.SetActive(false);
        loadingObject1.SetActive(false);
    }

    /// <summary>
    /// Restores the keyboard text field hidden in Start.
    /// </summary>
    void OnDisable()
    {
        TouchScreenKeyboard.hideInput = false;
    }

    public override List<string> BeforeClose()
    {
        return new List<string> { "showCollection" };
    }
}
