/*
 * Makes a news row clickable: SetUrl stores a title and a relative path, and a click opens WebPage
 * with both, only after both are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class YixunzixunListItemClick : MonoBehaviour
{

    private string title;
    private string url;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = Click;
    }

    public void SetUrl(string t, string path)
    {
        title = t;
        url = path;
    }

    private void Click(GameObject obj)
    {
        if (url != null && title != null)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("url", "http://" + Http.Instance().host + url);
            dic.Add("title", this.title);
            YXFrame.Instanse().ToPage("WebPage", dic, true);
        }
    }
}
