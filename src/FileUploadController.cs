/*
 * Uploads one file at a time to a given address and keeps the ids of successful uploads. Init
 * checks httpStatus, names the file with a timestamp plus the original extension and calls
 * UploadFile, which reads the file into b on a background thread. Update polls: once the read flag
 * is set and status is 0 it starts the upload coroutine, and it advances a progress value while
 * uploading and after success. Instanse finds or creates the single component, whose httpStatus,
 * existWorkListString and reset methods the sign-up page uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;
using System.IO;
using System;

public class FileUploadController : MonoBehaviour
{
    public static event DelCallBack OnAsnyCallBack;

    public delegate void DelCallBack(byte[] b);

    private static FileUploadController instanse;



    /// <summary>
    /// 上传状态,1:上传中,2:上传完成,3:上传失败
    /// </summary>
    [HideInInspector]
    public int httpStatus = 0;

    /// <summary>
    /// Grows per frame rather than with bytes sent: +0.0003 while uploading up to about 0.99, then
    /// +0.01 after success.
    /// </summary>
    [HideInInspector]
    public float progress = 0;

    private byte[] b;


    /// <summary>
    /// Set by the reader thread once b is filled; Update starts the upload when it sees it.
    /// </summary>
    private bool fileReadFinish = false;

    public string address = string.Empty;
    public string filePath = string.Empty;
    public string fileName = string.Empty;

    [HideInInspector]
    public int readSize;
    [HideInInspector]
    public long totalSize;

    public UploadWorkModel resultData = new UploadWorkModel();

    public long activityId;
    public int worknum;
    public int workType;


    public long? personId;



    /// <summary>
    /// Comma-separated ids of uploaded works, e.g. "12,34"; read and cleared by the sign-up page.
    /// </summary>
    public string existWorkListString = string.Empty;



    /// <summary>
    /// Creates a new GameObject with the component when no instance exists; Awake also registers an
    /// instance placed in a scene.
    /// </summary>
    public static FileUploadController Instanse()
    {
        if (instanse == null)
        {
            GameObject g = new GameObject("uploadFile");
            instanse = g.AddComponent<FileUploadController>();
        }
        return instanse;
    }
    void Awake()
    {
        instanse = this;
    }
    void Update()
    {
        if (fileReadFinish && httpStatus == 0)
        {
            P.LogGreen("is running http.......");
            StartCoroutine(upload(b));
        }

        if (httpStatus == 1)
        {
            if (progress <= 0.99f)
                progress += 0.0003f;
        }
        if (httpStatus == 2)
        {
            if (progress <= 1f)
                progress += 0.01f;
        }
    }

    public void ResetController()
    {
        httpStatus = 0;
        address = string.Empty;
        fileName = string.Empty;
        resultData = new UploadWorkModel();
        progress = 0;

        b = null;
        fileReadFinish = false;
    }



    /// <summary>
    /// 此方法值允许上传完成或未上传调用
    /// </summary>
    /// <param name="_address"></param>
    public void Init(string _address, UISlider _progressBar = null)
    {

        if (httpStatus == 1)
        {
            YXFrame.Instanse().ShowMsgBox("正在上传中，请等待上传完成");
            return;
        }

        if (httpStatus == 0 || httpStatus == 3)
        {
            httpStatus = 0;
            address = _address;
            // filePath must be set and contain a dot, or Substring throws; "photo.jpg" becomes the
            // timestamp followed by ".jpg".
            fileName = TimeUtil.GetTimeStamp(DateTime.Now) + filePath.Substring(filePath.LastIndexOf('.'));

            resultData = null;

            UploadFile();
        }
        if (httpStatus == 2)
        {
            YXFrame.Instanse().ShowMsgBox("上传完成，不需要重复上传");
            return;

        }
    }

    public void UploadFile()
    {
        // Together with httpStatus 0 from Init, a true flag lets the next Update start the upload.
        fileReadFinish = b != null;
        // The bytes from an earlier read are reused when b is still set, so a retry after failure
        // does not read the file again.
        if (b == null)
        {
            if (File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);

                // Oversized files are refused before any buffer is allocated, so b stays null.
                if (fs.Length > 31457280L)
                {
                    fs.Close();
                    YXFrame.Instanse().ShowMsgBox("上传文件不能超过30M");
                    return;
                }
                b = new byte[fs.Length];

                totalSize = fs.Length;

                // The read runs off the main thread, which only learns of the result through
                // fileReadFinish in Update.
                System.Threading.Thread a = new System.Threading.Thread(() =>
                 {
                     fileReadFinish = false;
                     readSize = fs.Read(b, 0, (int)fs.Length);
                     fs.Close();
                     fileReadFinish = true;

                 });
                a.Start();
            }
            else
            {
                YXFrame.Instanse().ShowMsgBox("文件获取失败，请重新获取");
            }
        }



    }


    IEnumerator upload(byte[] b)
    {

        // Clearing the flag and setting status 1 first stops Update from starting another
        // coroutine on later frames.
        fileReadFinish = false;
        httpStatus = 1;
        P.LogGreen("result b length: " + b.Length);
        WWWForm form = new WWWForm();
        P.LogGreen("file length: " + b.Length);
        form.AddBinaryData("myfile", b, fileName, "application/octet-stream");
        HTTP.Request postwww = new HTTP.Request("post", address, form);
        // Sends the session cookie held by the Http helper with the upload.
        postwww.AddHeader("Cookie", Http.Instance().session);
        postwww.Send();
        P.LogGreen(333);
        while (!postwww.isDone)
        {
            yield return null;
        }
        if (postwww.response != null && postwww.response.status == 200)
        {
            UploadWorkModel result = (UploadWorkModel)Newtonsoft.Json.JsonConvert.DeserializeObject(postwww.response.Text, typeof(UploadWorkModel));
            P.LogGreen("result:" + postwww.response.Text);
            P.LogGreen("result.path:" + result.path);
            P.LogGreen("result.id:" + result.id);
            // Result 1 stores the reply, drops the buffer and appends the new id; results 2 and 3
            // mark failure and keep b, so a retry reuses the bytes.
            if (result.result == 1)
            {
                httpStatus = 2;
                resultData = result;

                fileReadFinish = false;
                this.b = null;

                AddWorkList(result.id.ToString());
            }
            else if (result.result == 2)
            {
                httpStatus = 3;
                YXFrame.Instanse().ShowMsgBox("上传失败，请重新上传图片");
            }
            else if (result.result == 3)
            {
                httpStatus = 3;
                YXFrame.Instanse().ShowMsgBox("登录已过期。");
            }
        }
        else
        {
            httpStatus = 3;
            P.LogGreen("response is null");
        }

    }

    /// <summary>
    /// Example: starting from "" adding 12 gives "12"; adding 34 then gives "12,34".
    /// </summary>
    public void AddWorkList(string id)
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder();
        if (existWorkListString.Equals(string.Empty))
        {
            s.Append(id);
        }
        else
        {
            s.Append(existWorkListString + ',' + id);
        }
        existWorkListString = s.ToString();
    }

    public void ClearWorkList()
    {
        existWorkListString = string.Empty;
    }
}
