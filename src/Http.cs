using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Requests to the app server at "http://" + host + url + action, with the parameters as form fields
/// and the session as the Cookie header. A JSON reply with result 1 goes to the success callback,
/// one with another result to the fail callback with the reply's msg, and a transport error, a
/// status other than 2xx or a reply that is not JSON to the error callback. Requests run as
/// coroutines on a GameObject of their own, so StopAllLoad can drop them all at once.
/// </summary>
public class Http
{
    public delegate void HttpRequestSuccCallback<T>(T result);
    public delegate void HttpRequestFailCallback(string message);
    public delegate void HttpRequestErrorCallback(string message);

    //默认超时(秒)
    private const float defaultTimeOut = 15f;

    private static Http instance;

    //服务器地址，形如 ip:port/name/ (不含http://)
    public string host;
    //会话cookie(name=value)，取自服务器回复的SET-COOKIE
    public string session;

    private HttpLoader loader;
    private List<WWW> loadings = new List<WWW>();

    public static Http Instance()
    {
        if (instance == null)
        {
            instance = new Http();
        }
        return instance;
    }

    /// <summary>
    /// A request made with useCache and no success callback only fills Cache (a prefetch); the next
    /// request for the same address and parameters with useCache is answered from there, once.
    /// </summary>
    public static void Post<T>(string url, string action, Dictionary<string, object> param = null,
        HttpRequestSuccCallback<T> succ = null, HttpRequestFailCallback fail = null, HttpRequestErrorCallback err = null,
        bool useCache = true, float? timeOut = null) where T : ResultModel
    {
        Instance().Request(url + action, param, true, succ, fail, err, useCache, timeOut);
    }

    public static void Get<T>(string url, string action, Dictionary<string, object> param = null,
        HttpRequestSuccCallback<T> succ = null, HttpRequestFailCallback fail = null, HttpRequestErrorCallback err = null) where T : ResultModel
    {
        Instance().Request(url + action, param, false, succ, fail, err, false, null);
    }

    //取消所有未完成的请求，它们的回调不再执行
    public static void StopAllLoad()
    {
        Http http = Instance();
        if (http.loader != null)
        {
            http.loader.StopAllCoroutines();
        }
        for (int i = 0; i < http.loadings.Count; i++)
        {
            http.loadings[i].Dispose();
        }
        http.loadings.Clear();
    }

    private void Request<T>(string action, Dictionary<string, object> param, bool post,
        HttpRequestSuccCallback<T> succ, HttpRequestFailCallback fail, HttpRequestErrorCallback err,
        bool useCache, float? timeOut) where T : ResultModel
    {
        // The loader goes with its scene, so a new one is made after a scene load.
        if (loader == null)
        {
            loader = new GameObject("Http").AddComponent<HttpLoader>();
        }
        loader.StartCoroutine(Load(action, param, post, succ, fail, err, useCache, timeOut == null ? defaultTimeOut : timeOut.Value));
    }

    private IEnumerator Load<T>(string action, Dictionary<string, object> param, bool post,
        HttpRequestSuccCallback<T> succ, HttpRequestFailCallback fail, HttpRequestErrorCallback err,
        bool useCache, float timeOut) where T : ResultModel
    {
        string cacheKey = action + JsonConvert.SerializeObject(param);
        T cached = useCache ? Cache.Instanse().GetObject(cacheKey) as T : null;
        if (cached != null)
        {
            Cache.Instanse().DeleteKey(cacheKey);
            // Answered a frame later, as a request would be, so StopAllLoad drops it too.
            yield return null;
            if (succ != null)
            {
                succ(cached);
            }
            yield break;
        }

        Dictionary<string, string> headers = new Dictionary<string, string>();
        WWW www;
        if (post)
        {
            WWWForm form = new WWWForm();
            if (param != null)
            {
                foreach (KeyValuePair<string, object> p in param)
                {
                    if (p.Value != null)
                    {
                        form.AddField(p.Key, Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                    }
                }
            }
            headers = form.headers;
            AddSession(headers);
            www = new WWW("http://" + host + action, form.data, headers);
        }
        else
        {
            AddSession(headers);
            www = new WWW("http://" + host + action, null, headers);
        }
        loadings.Add(www);
        while (!www.isDone && timeOut > 0)
        {
            timeOut -= Time.deltaTime;
            yield return null;
        }
        loadings.Remove(www);
        if (!www.isDone)
        {
            www.Dispose();
            if (err != null)
            {
                err("网络连接超时");
            }
            yield break;
        }
        string setCookie;
        if (www.responseHeaders != null && www.responseHeaders.TryGetValue("SET-COOKIE", out setCookie))
        {
            session = setCookie.Split(';')[0];
        }
        string text = www.text;
        string error = www.error;
        www.Dispose();
        Deliver(text, error, cacheKey, succ, fail, err, useCache);
    }

    private void Deliver<T>(string text, string error, string cacheKey,
        HttpRequestSuccCallback<T> succ, HttpRequestFailCallback fail, HttpRequestErrorCallback err, bool useCache) where T : ResultModel
    {
        if (error != null)
        {
            if (err != null)
            {
                err(string.IsNullOrEmpty(text) ? error : text);
            }
            return;
        }
        JObject json;
        T result;
        try
        {
            json = JObject.Parse(text);
            result = json.ToObject<T>();
        }
        catch (Exception)
        {
            if (err != null)
            {
                err(text);
            }
            return;
        }
        if (result.result != 1)
        {
            if (fail != null)
            {
                fail((string)json["msg"]);
            }
            return;
        }
        if (useCache && succ == null)
        {
            Cache.Instanse().PutInCache(cacheKey, result);
        }
        if (succ != null)
        {
            succ(result);
        }
    }

    private void AddSession(Dictionary<string, string> headers)
    {
        if (session != null)
        {
            headers["Cookie"] = session;
        }
    }

    /// <summary>
    /// Runs the requests' coroutines.
    /// </summary>
    private class HttpLoader : MonoBehaviour
    {
    }
}
