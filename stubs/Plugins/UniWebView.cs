// Stand-in for the UniWebView plug-in (a native web view over the app): Load fetches the page over
// HTTP (the engine's WWW) and raises OnLoadComplete in the frame it arrives; `show` prints the URL
// and the page's <title> while it is shown. WebViewDone is the native message for the user closing
// the view: OnWebViewShouldClose decides, and the view goes when it says yes.
using System.Text.RegularExpressions;
using UnityEngine;

public class UniWebView : MonoBehaviour, IShown
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public bool zoomEnable;
	public bool backButtonEnable = true;
	/// <summary>A UniWebViewEdgeInsets (declared in the app's own code, which this assembly cannot see).</summary>
	public object insets;

	string mUrl;
	string mTitle;
	bool mShown;
	WWW mLoading;

	public void SetShowSpinnerWhenLoading(bool show) { }

	public void Load(string aUrl)
	{
		mUrl = aUrl;
		mTitle = null;
		mLoading = new WWW(aUrl);
	}

	public void Show() { mShown = true; }

	void Update()
	{
		if (mLoading == null || !mLoading.isDone) return;
		WWW done = mLoading;
		mLoading = null;
		bool ok = done.error == null;
		if (ok)
		{
			Match m = Regex.Match(done.text, @"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			mTitle = m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[1].Value.Trim()) : "";
		}
		if (OnLoadComplete != null) OnLoadComplete(this, ok, done.error);
	}

	/// <summary>Native message: the user closed the web view.</summary>
	public void WebViewDone(string unused)
	{
		if (OnWebViewShouldClose != null && !OnWebViewShouldClose(this)) return;
		mShown = false;
		Destroy(this);
	}

	public string Shown()
	{
		if (!mShown || mUrl == null) return null;
		return mLoading != null ? mUrl + " (loading)" : mUrl + " " + mTitle;
	}
}
