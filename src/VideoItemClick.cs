/*
 * Makes a list item clickable: SetUrl stores a title and a link, and a click opens the WebPage
 * page with both, doing nothing until both have been set.
 */
using UnityEngine;
using System.Collections.Generic;

public class VideoItemClick : MonoBehaviour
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
            dic.Add("url", this.url);
            dic.Add("title", this.title);
            YXFrame.Instanse().ToPage("WebPage", dic, true);
        }
    }
}
