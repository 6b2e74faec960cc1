/*
 * Checks the app version against a JSON config fetched from a fixed server path at startup, and
 * unlocks the main frame or offers an update. GetText shows a dialog while it waits, stores the
 * response in the static configText and calls Done, or shows a failure text and quits after five
 * seconds. Done parses the text into IpSettings and compares its v field with the stored "Vision"
 * preference. A mismatch shows the update panel, whose button starts OnperUrl; a match sets the
 * HTTP host, picture path and Settings.st, then enables YXFrame or shows loadOnce. isOnce, msgbox
 * and configText are static, so they carry over to later instances.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;
using System.Text;

public class DownloadText : MonoBehaviour {
	
	/// <summary>
	/// Set only on a successful request, so Done reads the body of the most recent successful
	/// GetText.
	/// </summary>
	private static string configText;
	public YXFrame yxf;

	public GameObject UpdateVersion;
	private IpSettings ipSettings;
	
    public TipDialog mbox;
	/// <summary>
	/// GetText is static and reaches the dialog only through this field, so Awake must assign it
	/// before starting the coroutine.
	/// </summary>
	private static TipDialog msgbox;

	public GameObject loadOnce;

    private UILabel processBar;
    private BoxCollider DownloadBtn;

    public static string path = "http://203.0.113.10:80/";
	private string filename = "c.txt";
	private static string localPath = Application.persistentDataPath + "/ImageCache/";
    
    /// <summary>
    /// Done clears this only after the config deserializes, so a failed or empty response lets a
    /// later Awake run the check again.
    /// </summary>
    private static bool isOnce = true;
    public static IEnumerator GetText(string actionName, Action CallBack = null)
	{
        WWW www = new WWW(path + actionName);
        Debug.Log("download " + path + actionName);
        // Keeps the dialog visible with its checking label every frame until the request finishes.
        while (!www.isDone)
		{
		    msgbox.lab.text = "检查更新";
		    msgbox.gameObject.SetActive(true);
            yield return null;
		}
		if (www.error == null)
        {
            msgbox.gameObject.SetActive (false);
            configText = www.text;
	        Debug.LogWarning (configText);
	        if (CallBack != null) {
		        CallBack ();

	        }
		}
        else
        {
            Debug.LogWarning(www.error);
            msgbox.lab.text = "无法连接到服务器,程序自动关闭";
            msgbox.gameObject.SetActive(true);
            // Leaves the failure message on screen for five seconds before quitting.
            yield return new WaitForSeconds(5);
            Application.Quit();
        }
    }
    void Awake()
    {
		TouchScreenKeyboard.hideInput=false;

        // Runs on every Awake, even after the check passed; it requires an UpdateVersion component
        // whose Now object carries a BoxCollider.
        processBar = UpdateVersion.GetComponent<UpdateVersion>().processBar;
        DownloadBtn = UpdateVersion.GetComponent<UpdateVersion>().Now.GetComponent<BoxCollider>();
        loadOnce.SetActive(false);
     
        if (isOnce)
        {
            msgbox = mbox;
            Application.targetFrameRate = 25;
            Application.runInBackground = false;
            // The frame stays disabled until Done finds matching versions and a stored LoadOnce
            // key.
            yxf.enabled = false;
            // If Settings.vision is null, Done compares against whatever "Vision" value was stored
            // before, or the empty default of GetString.
            if(Settings.vision != null)
            {
               PlayerPrefs.SetString("Vision", Settings.vision);
            }
            StartCoroutine(GetText(filename, Done));
           
        }
    }
        

    void Done()
    {
        // An empty or missing body skips everything, leaving the frame disabled with no message.
        if (configText != null && configText != string.Empty)
        {
            try
            {
                ipSettings = (IpSettings)Newtonsoft.Json.JsonConvert.DeserializeObject(configText, typeof(IpSettings));
                isOnce = false;
                if (ipSettings.v != PlayerPrefs.GetString("Vision"))
                {
                    Debug.LogWarning("版本不匹配!");
                    UpdateVersion.GetComponent<UpdateVersion>().textLabel.text = "有新版本" + ipSettings.v + "版，请下载更新！";
                    UpdateVersion.SetActive(true);
                }
                else 
                {
                    Http.Instance().host = ipSettings.wi + ":" + ipSettings.wp + "/" + ipSettings.wn + "/";
                    DownLoadPic.path = "http://" + ipSettings.pi + ":" + ipSettings.pp + "/";					
					Settings.st = ipSettings.st;
                    // Without a stored LoadOnce key the loadOnce object is shown instead and the
                    // frame is not enabled here.
                    if(!PlayerPrefs.HasKey("LoadOnce"))
                    {
                        loadOnce.SetActive(true);
                    }
                    else
                    {
                         msgbox.lab.text = "版本检测OK，正在进入";
                        // The zero-delay Invoke defers enabling the frame rather than doing it
                        // inside this call.
                        Invoke("EnableYXFrame",0);
					    Destroy(loadOnce);
                    }
                }
            }
            catch (Exception e)
            {
                // A parse failure is only logged; isOnce stays true and the frame stays disabled.
                Debug.LogWarning(e.Message);
            }
        }
    }

	private void EnableYXFrame()
	{
		yxf.enabled = true;
	}
    /// <summary>
    /// Both branches below do the same work; the first one also creates the cache directory.
    /// </summary>
    private System.Collections.IEnumerator DownLoadUpdate()
    {
        WWW WW = new WWW(ipSettings.u);
        while (!WW.isDone)
        {
            // progress runs from 0 to 1, so 0.375 shows "37%" after truncation.
            processBar.text = ((int)(WW.progress * 100f)).ToString() + "%";
            yield return null;
        }
        if (WW.error == null)
        {
            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
                processBar.text = "100%";
                yield return null;
                // The bytes are copied out before Dispose releases the request.
                byte[] bas = WW.bytes;

                WW.Dispose();
                File.WriteAllBytes(localPath + "yixun.apk", bas);
                processBar.text = "准备安装";
                yield return null;
                Application.OpenURL(localPath + "yixun.apk");
                processBar.gameObject.SetActive(false);
            }
            else
            {
                processBar.text = "100%";
                yield return null;
                byte[] bas = WW.bytes;

                WW.Dispose();
                File.WriteAllBytes(localPath + "yixun.apk", bas);
                processBar.text = "准备安装";
                yield return null;
                Application.OpenURL(localPath + "yixun.apk");
                processBar.gameObject.SetActive(false);
            }
        }
        else
        {
            // On error the button is enabled again so the download can be retried.
            YXFrame.Instanse().ShowMsgBox(WW.error);
            DownloadBtn.enabled = true;
        }
    }

    public void OnperUrl()
    {
        StartCoroutine(DownLoadUpdate());
        // The coroutine has already started, so this disables the button against a second
        // download.
        DownloadBtn.enabled = false;
    }

	/// <summary>
	/// City id is refreshed from the current city name when known, then the hot organization list
	/// is requested for page 1 with 20 entries.
	/// </summary>
	private void DoHomeRequest()
	{
		Http.Post<LoopPicForHomePageRequestModel>(string.Empty, "indexImg/appQuery.do");
		Http.Post<HomeGuanggaoRequestModel>(string.Empty, "indexAdv/appQuery.do");
		if(UserAccountInformation.currentCityName != null)
		{
            UserAccountInformation.cityId = ObletroTool.GetCityId(UserAccountInformation.currentCityName);
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
				
        data.Add("CurrentPage", 1);	
		data.Add("PageSize", 20);
		data.Add("city", UserAccountInformation.cityId);
		
		//获取热门机构列表
        Http.Post<SearchHotOrgModel>(string.Empty, "organization/hotOrganization.do", data);
	}

}
