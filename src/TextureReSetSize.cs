/*
 * Sizes this UITexture to the UI Root panel plus a small margin, places it by i in a horizontal
 * row and passes its width to a parent UIWrapContent. If doClick is set, a click, or dragging past
 * the last page, sets LoadOnce, enables YXFrame and destroys parentRoot.
 */
using UnityEngine;

public class TextureReSetSize : MonoBehaviour {

    public int i = 0;
    public bool doClick;
    public GameObject parentRoot;

	// Use this for initialization
	void Start () {
        UIPanel p=GameObject.Find("UI Root").GetComponent<UIPanel>();
        GetComponent<UITexture>().width = (int)p.width + 2;
        GetComponent<UITexture>().height = (int)p.height + 5;
        // i of 999 keeps the current position; otherwise x = i times width, e.g. i = 2 and width
        // 722 gives 1444.
        if (i != 999)
        {
            transform.localPosition = new Vector3(i * GetComponent<UITexture>().width, 0, 0);
        }
        UIWrapContent tran = GetComponentInParent<UIWrapContent>();
        if (tran!=null)
        {
            tran.itemSize = GetComponent<UITexture>().width;
            tran.enabled = true;
        }
        if (doClick)
        {
            UIEventListener.Get(gameObject).onClick = Click;
            GetComponentInParent<UICenterOnChild>().DragTheLastOneHandle = Click;
        }
	}
    void Click(GameObject go)
    {
        //第once次进网站引导
        PlayerPrefs.SetInt("LoadOnce", 1);
        YXFrame.Instanse().enabled = true;
        Destroy(parentRoot);
    }
}
