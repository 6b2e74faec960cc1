/*
 * Loads images for NGUI textures and callbacks through coroutines that the callers start. The
 * GetImg overloads first look for a copy on disk in the ImageCache folder and otherwise download
 * from the static base path; they write the JPG-encoded bytes to that cache on a background
 * thread. DownLoadTexture always downloads and shows a loading indicator, while
 * SearchResultPageDownLoadTexture uses the in-memory Cache instead of the disk. Results arrive
 * either as uiTexture.mainTexture with a fade-in tween or through the given delegate.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Threading;



public class DownLoadPic
{
    public delegate void CallBack(int index, Texture pic);
    /// <summary>
    /// Base prefix put before relative image paths. Only the UITexture overload of GetImg skips it,
    /// and only for paths that contain "http:".
    /// </summary>
    public static string path = "http://192.168.2.228:8081/";
    /// <summary>
    /// Cache folder under Application.persistentDataPath. Each cached file is named after the image
    /// path with '/' turned into '-', so "img/a.jpg" is stored as "img-a.jpg".
    /// </summary>
    private static string localPath = Application.persistentDataPath + "/ImageCache/";




    public delegate void DownLoadTextureDelegate(Texture t);

    public delegate void DownLoadTextureSucDelegate(int index, string actionName, Texture t);

    public delegate void SearchResultPageDownLoadTextureSucDelegate(int index, Texture t);

    /// <summary>
    /// 获得图片
    /// </summary>
    /// <param name="actionName">图片url</param>
    public static IEnumerator GetImg(string actionName,
        UITexture uiTexture,
        System.Action SuccessCallBack = null,
        System.Action ErrorCallBack = null)
    {
        // The texture is made almost transparent while it loads. Success paths fade it in with a
        // tween and the download-error path restores full alpha, while the early null or
        // short-path exits leave it faint.
        uiTexture.color = new Color(1f, 1f, 1f, 0.01f);
        if (actionName == null || actionName == string.Empty)
        {
            if (ErrorCallBack != null)
                ErrorCallBack();
            yield break;
        }
        // Paths of three characters or fewer count as invalid and are reported through
        // ErrorCallBack.
        if (actionName.Length <= 3)
        {
            if (ErrorCallBack != null)
                ErrorCallBack();
            yield break;
        }
        string picName = actionName.Replace("/", "-");
        // When the folder has to be created, the cache is known to be empty, so the else-if skips
        // the file check and control falls through to the download.
        if (!Directory.Exists(localPath))
        {
            Directory.CreateDirectory(localPath);
        }
        else if (File.Exists(localPath + picName))
        {
            string filePath = "file:///" + localPath + picName;
            WWW wwwloc = new WWW(filePath);
            while (!wwwloc.isDone)
            {
                yield return null;
            }

            Texture te = wwwloc.texture;
            //添加动画
            TweenAlpha talpha = uiTexture.gameObject.GetComponent<TweenAlpha>();
            if (talpha != null)
            {
                Object.Destroy(talpha);
            }
            talpha = uiTexture.gameObject.AddComponent<TweenAlpha>();
            talpha.from = 0;
            talpha.to = 1;
            talpha.delay = 0.0f;
            talpha.duration = 0.5f;

            uiTexture.mainTexture = te;
            yield return null;
            talpha.PlayForward();
            // The tween destroys itself when it finishes, so the object is left without a
            // TweenAlpha.
            EventDelegate.Set(talpha.onFinished, delegate
            {
                Object.Destroy(talpha);
            });
            Resources.UnloadUnusedAssets();
            wwwloc.Dispose();
            if (SuccessCallBack != null)
                SuccessCallBack();
            yield break;
        }

        WWW www;
        // Absolute URLs are used as they are; anything without "http:" is appended to the base
        // path.
        if (!actionName.Contains("http:"))
        {
            www = new WWW(path + actionName);
        }
        else
        {
            www = new WWW(actionName);
        }

        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error == null)
        {

            Texture2D tex = www.texture;

            // The bytes are encoded before Compress, so the cached file comes from the
            // uncompressed texture while the compressed texture is the one displayed.
            byte[] pngData = tex.EncodeToJPG();
            tex.Compress(true);
            //添加动画
            TweenAlpha talpha = uiTexture.gameObject.AddComponent<TweenAlpha>();
            talpha.from = 0;
            talpha.to = 1;
            talpha.delay = 0.0f;
            talpha.duration = 0.5f;

            uiTexture.mainTexture = tex;
            yield return null;
            talpha.PlayForward();

            // The disk write runs on a separate thread so the coroutine does not wait on it; the
            // byte array holds JPG data.
            Thread newThread = new Thread(delegate ()
            {
                File.WriteAllBytes(localPath + picName, pngData);
            });
            newThread.Start();

            if (SuccessCallBack != null)
                SuccessCallBack();
        }
        else
        {
            Debug.LogWarning(path + actionName + "      " + www.error);
            // On failure, full alpha is restored so the texture is not left faint.
            uiTexture.color = new Color(1f, 1f, 1f, 1f);
            if (ErrorCallBack != null)
                ErrorCallBack();
        }
        // Runs after both success and failure to free assets that are no longer referenced, then
        // releases the request.
        Resources.UnloadUnusedAssets();
        www.Dispose();
    }



    /// <summary>
    /// Texture-only overload that uses the same disk cache key but has no UI and no error callback.
    /// If reading the cached file fails, it ends without downloading.
    /// </summary>
    public static IEnumerator GetImg(string actionName, DownLoadTextureDelegate CallBack = null)
    {
        if (actionName.Length <= 3)
        {
            yield break;
        }
        string picName = actionName.Replace("/", "-");
        if (!Directory.Exists(localPath))
        {
            Directory.CreateDirectory(localPath);
        }
        else if (File.Exists(localPath + picName))
        {
            string filePath;
            if (!picName.Contains("http:"))
            {
                filePath = "file:///" + localPath + picName;
            }
            else{
                filePath = picName;
            }
            WWW wwwloc = new WWW(filePath);
            while (!wwwloc.isDone)
            {
                yield return null;
            }

            if (wwwloc.error == null)
            {
                Texture2D t1 = wwwloc.texture;
                if (CallBack != null)
                    CallBack(t1);
                yield break;
            }
        }
        else{
            // Here the download always uses the base prefix, and it runs only when no cached file
            // exists.
            WWW www = new WWW(path + actionName);
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.error == null)
            {
	            Texture2D tex = www.texture;
                byte[] pngData = tex.EncodeToJPG();
                tex.Compress(true);


                Thread newThread = new Thread(delegate ()
                {
                    File.WriteAllBytes(localPath + picName, pngData);
                });
                newThread.Start();
                if (CallBack != null)
                    CallBack(tex);
            }
            else
            {
                Debug.LogWarning(www.error);
            }
            Resources.UnloadUnusedAssets();
            www.Dispose();
        }

    }
    /// <summary>
    /// 获得图片
    /// </summary>
    /// <param name="actionName">图片url</param>
    public static IEnumerator GetImg(string actionName, int index, CallBack callBack = null)
    {
        // This overload returns the texture together with the caller's index, so one callback can
        // serve a list of slots. Null or short paths end silently without calling it.
        if (actionName == null)
        {
            yield break;
        }
        if (actionName.Length <= 3)
        {
            yield break;
        }
        string picName = actionName.Replace("/", "-");
        Texture texture;

        if (!Directory.Exists(localPath))
        {
            Directory.CreateDirectory(localPath);
        }
        else if (File.Exists(localPath + picName))
        {
            string filePath = "file:///" + localPath + picName;
            WWW wwwloc = new WWW(filePath);
            // Unlike the other overloads, this one yields the WWW object itself to wait for the
            // cached file.
            yield return wwwloc;

            Texture2D te = wwwloc.texture;
            // Cached textures are compressed here before they go to the callback, as on the
            // download path.
            te.Compress(true);

            texture = te;
            if (callBack != null)
                callBack(index, texture);
            wwwloc.Dispose();
            yield break;
        }

        WWW www = new WWW(path + actionName);
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error == null)
        {

            Texture2D tex = www.texture;

            byte[] pngData = tex.EncodeToJPG();
            tex.Compress(true);


            texture = tex;

            Thread newThread = new Thread(delegate ()
            {
                File.WriteAllBytes(localPath + picName, pngData);
            });
            newThread.Start();
            if (callBack != null)
                callBack(index, texture);

        }
        else
        {
            Debug.LogWarning(path + actionName + "      " + www.error);
        }
        Resources.UnloadUnusedAssets();
        texture = null;
        www.Dispose();
    }

    /// <summary>
    /// 首页下载获得图片
    /// </summary>
    /// <param name="actionName">图片url</param>
    public static IEnumerator DownLoadTexture(int index, string actionName, UITexture uiTexture, ImageLoading.IconType iconType = ImageLoading.IconType.ICON_SMALL, DownLoadTextureSucDelegate CallBack = null)
    {
        // Always downloads from the base path with no disk or memory cache, and passes index and
        // actionName back to the callback.
        if (actionName.Length <= 3)
        {
            yield break;
        }

        WWW www = new WWW(path + actionName);
        //增加动画效果
        GameObject container = new GameObject();
        GameObject loading = NGUITools.AddChild(uiTexture.gameObject, container);
        ImageLoading imageLoading = loading.AddComponent<ImageLoading>();
        imageLoading.showLoading(uiTexture, iconType);
        NGUITools.Destroy(container);

        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error == null)
        {
            NGUITools.Destroy(loading);
            TweenAlpha talpha = uiTexture.gameObject.AddComponent<TweenAlpha>();
            // Alpha is set to zero and faded in after a 0.3 s delay; the tween duration keeps its
            // default.
            uiTexture.color = new Color(1f, 1f, 1f, 0f);
            talpha.from = 0;
            talpha.to = 1;
            talpha.delay = 0.3f;

            Texture2D tex = www.texture;
            byte[] pngData = tex.EncodeToPNG();
            uiTexture.mainTexture = tex;
            talpha.PlayForward();

            if (CallBack != null)
                CallBack(index, actionName, tex);
        }
        else
        {
            Debug.LogWarning(path + actionName + ";" + www.error);
        }
        www.Dispose();
    }

    /// <summary>
    /// 机构搜索 获得机构名称前的那个图标
    /// </summary>
    /// <param name="actionName">图片url</param>
    public static IEnumerator SearchResultPageDownLoadTexture(int index, string actionName, ImageLoading.IconType iconType = ImageLoading.IconType.ICON_SMALL, SearchResultPageDownLoadTextureSucDelegate CallBack = null)
    {
        // Serves the search-result icon from the in-memory Cache when it is there, in the same
        // frame. Otherwise it downloads the icon and stores it in the Cache for later calls.
        if (Cache.Instanse().HasPicture(actionName))
        {
            if (CallBack != null)
                CallBack(index, (Texture2D)Cache.Instanse().GetTexture(actionName));
        }
        else
        {
            WWW www = new WWW(path + actionName);
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.error == null)
            {
                Texture2D tex = www.texture;
                byte[] pngData = tex.EncodeToPNG();
                Cache.Instanse().PutPictureInCache(actionName, tex);
                if (CallBack != null)
                    CallBack(index, tex);
            }
            else
            {
                Debug.LogWarning(path + actionName + ";" + www.error);
            }
            www.Dispose();
        }
    }
}
