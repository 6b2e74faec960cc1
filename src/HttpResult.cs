/*
 * Holds a generic response: a code, a payload of type T, a message and an error string.
 */
using UnityEngine;

public class HttpResult<T>
{
    //<summary>返回码</summary>
    public int response_code;

    //<summary>响应内容</summary>
    public T results;
    
    //<summary>消息</summary>
    public string msg;

    //<summary>错误信息</summary>
    public string error;

    public HttpResult()
    {
    }

    /// <summary>
    /// The err argument goes into msg, and error goes into error.
    /// </summary>
    public HttpResult(int result, T data, string err, string error)
    {
        this.response_code = result;
        this.results = data;
        this.msg = err;
        this.error = error;
    }

    public enum ResType
    {
        SUCCESS = 0, FAILED = 2, NEED_AUTH = -2
    }
}
