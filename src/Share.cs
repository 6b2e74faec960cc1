/*
 * Wraps ShareSDK for screenshot sharing and for social login. To share, it captures the screen,
 * optionally with the QR overlay erWeima shown, saves a PNG under the persistent data path and
 * uploads JPG bytes to the server. The URL the server returns goes into upLoadPicUrl, and the
 * share menu is then opened with that content; the outcome is shown in a message box. To log in,
 * it fetches WeChat or QQ user info, maps the fields into a request to personAccount/sso.do and
 * passes the caller's callback through. The platform is remembered so ExitLogin can cancel its
 * authorisation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using cn.sharesdk.unity3d;
using UnityEngine;

public class Share : MonoBehaviour {

    /// <summary>
    /// Hands the captured texture from Screenshot to UploadScreenshot, which destroys it after
    /// encoding.
    /// </summary>
    private Texture2D _ScreenShot;
    private string fileName;
    /// <summary>
    /// Set by UploadScreenshot only when the upload succeeds, read by the share coroutines, and
    /// cleared after the menu opens.
    /// </summary>
    private string upLoadPicUrl;
    private string path;
    private long id;
    private Http.HttpRequestSuccCallback<PersionAccountHttpPostModel> loginSuccCallback;
    private PlatformType? loginPlatForm;
    private bool QuXueShare;

    void Start() {
        path = Application.persistentDataPath + "/Share/";
        // ShareSDK reports its results to the GameObject with this name, which must be the one
        // carrying this component; ShareBtn looks Share up under the same name.
        ShareSDK.setCallbackObjectName("Camera");
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");
        Hashtable temp = new Hashtable();
        temp.Add("app_key", "YOUR_SINAWEIBO_APP_KEY");
        temp.Add("app_secret", "YOUR_SINAWEIBO_APP_SECRET");
        temp.Add("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, temp);
        Hashtable temp1 = new Hashtable();
        temp1.Add("app_key", "YOUR_TENCENTWEIBO_APP_KEY");
        temp1.Add("app_secret", "YOUR_TENCENTWEIBO_APP_SECRET");
        temp1.Add("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.TencentWeibo, temp1);
        Hashtable qqtemp = new Hashtable();
        qqtemp.Add("app_id", "YOUR_QQ_APP_ID");
        qqtemp.Add("app_key", "YOUR_QQ_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QZone, qqtemp);
        Hashtable wechattemp = new Hashtable();
        wechattemp.Add("app_id", "YOUR_WECHAT_APP_ID");
        wechattemp.Add("app_secret", "YOUR_WECHAT_APP_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.WeChat, wechattemp);
        // WeChat Moments reuses the same WeChat table.
        ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, wechattemp);

        Hashtable qqtemporaryConversationtemp = new Hashtable();
        qqtemporaryConversationtemp.Add("app_id", "YOUR_QQ_APP_ID");
        qqtemporaryConversationtemp.Add("app_key", "YOUR_QQ_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QQ, qqtemporaryConversationtemp);
    }

    private IEnumerator ReadTexture(Texture2D t, Rect rect)
    {
        t.ReadPixels(rect, 0, 0);
        yield return true;
    }
    private IEnumerator Screenshot() {
        if(!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        fileName = path + "/selbevex" + (System.DateTime.Now.Millisecond) + ".png";
        // Waiting for the end of the frame lets ReadPixels read the fully rendered frame.
        yield return new WaitForEndOfFrame();
        Rect rect = new Rect(0, 0, 720, 1280);
        int width = Screen.width;
        int height = Screen.height;
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Captures the whole screen at its current resolution.
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        _ScreenShot = screenShot;
        screenShot.Apply();
        byte[] bytes = screenShot.EncodeToPNG();
        File.WriteAllBytes(fileName, bytes);
        // The QR overlay is hidden right after the capture, so it only appears in the saved image.
        YXFrame.Instanse().erWeima.SetActive(false);
        yield return screenShot;
    }
    public void ShowShareMenu(string contentText, long actId)
    {
        this.id = actId;
        Dictionary<string, object> sParam = new Dictionary<string, object>();
        // Reports the share of this activity to the server; ShareCallBack ignores the reply, and
        // the screenshot share runs alongside it.
        sParam.Add("activityId", id);
        Http.Post<ResultModel>(string.Empty, "activity/share.do", sParam, ShareCallBack);
        StartCoroutine(DoShare(true,contentText));
    }
    /// <summary>
    /// ShowShareMenu
    /// </summary>
    /// <param name="WithQR">是否加二维码,默认是加</param>
    /// <returns></returns>
    IEnumerator DoShare(bool WithQR,string contentText) {
        // Waits for the upload so that upLoadPicUrl is set, or left null on failure, before the
        // menu opens.
        yield return StartCoroutine(UploadScreenshot(WithQR));
        Hashtable content = new Hashtable();
        content["content"] = contentText;
        content["title"] = "garrivio";
        content["url"] = upLoadPicUrl;
        content["type"] = Convert.ToString((int)ContentType.News);
        content["image"] = fileName;
        ShareResultEvent evt = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, evt);
        upLoadPicUrl = null;
    }

    public void QuXueShowShareMenu() {
        StartCoroutine(DoQuXueShare());
    }

    IEnumerator DoQuXueShare() {
        QuXueShare = true;
        // Uploads a capture with the QR overlay to ShTemp.do for the share; after the menu opens,
        // a second capture without it goes to saveShaPho.do.
        yield return StartCoroutine(UploadScreenshot(true));
        Hashtable content = new Hashtable();
        content["content"] = "使用艺讯手机端，有惊喜！";
        content["title"] = "garrivio";
        content["description"] = "使用艺讯手机端，有惊喜！";
        content["url"] = upLoadPicUrl;
        content["type"] = Convert.ToString((int)ContentType.Image);
        content["image"] = fileName;
        ShareResultEvent evt = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, evt);
        yield return StartCoroutine(UploadScreenshot(false));
        upLoadPicUrl = null;
    }

    /// <summary>
    /// Public coroutine the caller must start itself; it uploads a capture with the QR overlay but
    /// shares the given url, and leaves upLoadPicUrl as set.
    /// </summary>
    public IEnumerator ShareUrl(string url) {
        yield return StartCoroutine(UploadScreenshot(true));
        Hashtable content = new Hashtable();
        content["content"] = "使用艺讯手机端，有惊喜！";
        content["title"] = "garrivio";
        content["description"] = "使用艺讯手机端，有惊喜！";
        content["type"] = Convert.ToString((int)ContentType.News);
        content["url"] = url;
        content["image"] = fileName;
        ShareResultEvent evt = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, evt);
    }

    /// <summary>
    /// UploadScreenshot
    /// </summary>
    /// <param name="WithQR">是否加二维码,默认是加</param>
    /// <returns></returns>
    private IEnumerator UploadScreenshot(bool WithQR = false) {
        // The overlay state is set before the capture, so WithQR decides whether the QR code is in
        // the image.
        if (!WithQR)
        {
            YXFrame.Instanse().erWeima.SetActive(false);
        }
        else
        {
            YXFrame.Instanse().erWeima.SetActive(true);
        }
        yield return StartCoroutine(Screenshot());
        byte[] imageData = _ScreenShot.EncodeToJPG();
        Destroy(_ScreenShot);
        WWWForm form = new WWWForm();
        form.AddBinaryData("file", imageData, "screenShot.jpg", "image/png");
        string url;
        // The endpoint depends on WithQR: saveShaPho.do without the overlay, ShTemp.do with it.
        if (!WithQR)
        {
            url = "http://" + Http.Instance().host + "saveShaPho.do";
        }
        else
        {
            url = "http://" + Http.Instance().host + "ShTemp.do";
        }
        
        YXFrame.Instanse().ShowLoading("正在处理");
        HTTP.Request postwww = new HTTP.Request("post",url, form);
        // Sends the stored session cookie so the server ties the upload to the logged-in user.
        postwww.AddHeader("Cookie", Http.Instance().session);
        postwww.Send();
        float? timeOut = null;
        // Yields one frame at a time until the request finishes.
        while (!postwww.isDone)
        {
            if (timeOut != null)
            {
                timeOut -= Time.deltaTime;
                if (timeOut != null && timeOut <= 0)
                {
                    YXFrame.Instanse().StopAllCoroutines();
                    postwww.Send();
                }
            }
            yield return null;
        }
        // The URL is stored only for HTTP 200 with result 1; in every case the loading screen is
        // hidden afterwards.
        if (postwww.response != null && postwww.response.status == 200)
        {
            UpLoadPicModle result = (UpLoadPicModle)JsonConvert.DeserializeObject(postwww.response.Text, typeof(UpLoadPicModle));
            if (result.result == 1)
            {
                upLoadPicUrl = DownLoadPic.path + result.ImgUrl;
            }
        }
        YXFrame.Instanse().HideLoading();
    }
    void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo,
          Hashtable error, bool end) { //分享回调
        // Each result state gets its own message box; any other state shows nothing.
        if (state == ResponseState.Success) {
            YXFrame.Instanse().ShowMsgBox("分享成功");
        }
        else if (state == ResponseState.Fail) {
            YXFrame.Instanse().ShowMsgBox("分享失败");
        }
        else if (state == ResponseState.Cancel) {
            YXFrame.Instanse().ShowMsgBox("取消分享");
        }
    }


    void ShareCallBack(ResultModel result)
    {
    }
    
    /// <summary>
    /// 微信登陆
    /// </summary>
    /// <param name="callback"></param>
    public void WXPlatfromLogin(Http.HttpRequestSuccCallback<PersionAccountHttpPostModel> callback) {
        // The callback is kept for GetUserInfoResultHandler, so a second login request before the
        // first answers replaces it.
        loginSuccCallback = callback;
        ShareSDK.getUserInfo(PlatformType.WeChat, new GetUserInfoResultEvent(GetUserInfoResultHandler));
    }

    /// <summary>
    /// qq登录
    /// </summary>
    /// <param name="callback"></param>
    public void QQPlatfromLogin(Http.HttpRequestSuccCallback<PersionAccountHttpPostModel> callback)
    {
        loginSuccCallback = callback;
        ShareSDK.getUserInfo(PlatformType.QQ, new GetUserInfoResultEvent(GetUserInfoResultHandler));
    }
    void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            P.LogGreen("AuthResultHandler: success");
        }
        else if (state == ResponseState.Fail)
        {
            P.LogGreen("AuthResultHandler: false");
        }
    }
    void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            // The platform is recorded even when no callback is set, so ExitLogin can still cancel
            // it.
            loginPlatForm = type;
            if (loginSuccCallback == null) return;
            Dictionary<string, object> _param = new Dictionary<string, object>();
            // openid is preferred, with uid as the fallback, and both are sent under the key
            // openid.
            if (user.ContainsKey("openid"))
            {
                _param.Add("openid", user["openid"]);
                P.LogGreen("openid=" + _param["openid"]);
            }
            else if (user.ContainsKey("uid"))
            {
                _param.Add("openid", user["uid"]);
                P.LogGreen("openid=" + _param["openid"]);
            }

            if (user.ContainsKey("nickname"))
            {
                _param.Add("name", user["nickname"]);
            }

            // Type 0 is sent for QQ and QZone, 1 for WeChat; a QQ gender of "男" becomes sex 0 and
            // any other gender becomes 1.
            if (type == PlatformType.QQ || type == PlatformType.QZone)
            {
                _param.Add("type", 0);
                if (user.ContainsKey("gender"))
                {
                    string sex = user["gender"].ToString();
                    int _sex = 1;
                    if (sex == "男")
                    {
                        _sex = 0;
                    }
                    _param.Add("sex", _sex);
                }
                if (user.ContainsKey("figureurl_qq_2"))
                {
                    _param.Add("img", user["figureurl_qq_2"]);
                }
            }
            else if (type == PlatformType.WeChat)
            {
                _param.Add("type", 1);
                if (user.ContainsKey("sex"))
                {
                    // WeChat sex 0 becomes 1 and any other value becomes 0, e.g. 1 and 2 both map
                    // to 0; a non-numeric value makes int.Parse throw.
                    int sex = int.Parse(user["sex"].ToString());
                    if (sex == 0) { sex = 1; }
                    else { sex = 0; }
                    _param.Add("sex", sex);
                }

                if (user.ContainsKey("headimgurl"))
                {
                    _param.Add("img", user["headimgurl"]);
                }
            }
            P.LogGreen(JsonConvert.SerializeObject(_param));
            // The server's login reply goes straight to the caller's callback.
            Http.Post<PersionAccountHttpPostModel>(string.Empty, "personAccount/sso.do", _param, loginSuccCallback);
        }
        else if (state == ResponseState.Fail)
        {
            P.LogGreen("GetUserInfoResultHandler: fail");
        }
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    public void ExitLogin()
    {
        // Authorisation is cancelled only when the user is logged in and a platform was recorded
        // by a successful login here.
        if (UserAccountInformation.isLogin)
        {
            if (loginPlatForm != null)
            {
                ShareSDK.cancelAuthorie((PlatformType)loginPlatForm);
                loginPlatForm = null;
            }
        }
    }
}
