/*
 * A button that, on click, asks the Share component on the GameObject named Camera to share a
 * screenshot carrying the QR code.
 */
using UnityEngine;
using cn.sharesdk.unity3d;

public class ShareBtn : MonoBehaviour {
    private Share share;
    public string contentText;
	// Use this for initialization
	void Start () {
        share = GameObject.Find("Camera").GetComponent<Share>();
        UIEventListener.Get(gameObject).onClick = ShowShareMenu;
	}

    void ShowShareMenu(GameObject go)
    {
        share.QuXueShowShareMenu();
    }
}
