/*
 * Hosts a web view on this object. OpenUrl reuses or adds the component, disables zoom and the
 * loading spinner, applies the insets, enables the back button, loads the URL and shows it. When
 * the view asks to close, CloseWebview detaches its handlers, drops the reference and calls
 * YXFrame.Back after a short delay.
 */
using UnityEngine;
using System;

public class WebviewContainer : MonoBehaviour {

    private UniWebView webViewScript;
    private string url;
    

	// Use this for initialization
	void Start () {
	
	}

    public void GoBack()
    {
        
    }

    void ReceiveMessage(UniWebView webView, UniWebViewMessage message)
    {
        // A message whose path is "backToUnity" is routed to GoBack.
        if (String.Equals(message.path, "backToUnity"))
        {
            GoBack();
        }
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show();
        }

	}

    void PageToUnity()
    {

        YXFrame.Instanse().Back();
    }

    /// <summary>
    /// Accepts the close only for the view this container opened; any other view gets false and
    /// stays open.
    /// </summary>
    bool CloseWebview(UniWebView webView) {

        if (webView == webViewScript)
        {
            webViewScript.OnLoadComplete -= OnLoadComplete;
            webViewScript.OnWebViewShouldClose -= CloseWebview;
            webViewScript = null;

            // Going back is deferred by 0.01 s, not done inside the close callback.
            Invoke("PageToUnity", 0.01f);

            return true;
        }
        return false;
    }

    //打开指定链接
    public void OpenUrl(string url, int top = 0, int left = 0, int bottom = 0, int right = 0)
    {

        webViewScript = gameObject.GetComponent<UniWebView>();

        if (webViewScript == null)
        {
            webViewScript = gameObject.AddComponent<UniWebView>();
        }

        webViewScript.zoomEnable = false;
        webViewScript.SetShowSpinnerWhenLoading(false);

        webViewScript.insets = new UniWebViewEdgeInsets(top, left, bottom, right);

        webViewScript.backButtonEnable = true;

        webViewScript.OnWebViewShouldClose += CloseWebview;

        webViewScript.Load(url);
        webViewScript.Show();
    }
}
