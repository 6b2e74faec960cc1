/*
 * Handles taps on a mask overlay: Start registers Click with the NGUI event listener, and a tap
 * closes the side bar only for LeftSideBar masks; other types ignore taps.
 */
using UnityEngine;

public class YXMark : MonoBehaviour
{

    public YXMarkType markType;
    // Use this for initialization
    void Start()
    {
        UIWidget uiWidget = gameObject.GetComponent<UIWidget>();
        UIEventListener.Get(gameObject).onClick = Click;
    }

    private void Click(GameObject go)
    {
        if (markType == YXMarkType.LeftSideBar)
        {
            YXFrame.Instanse().HideSideBar();
        }

    }


    public void setSpriteName(string spriteName)
    {
        gameObject.GetComponent<UISprite>().spriteName = spriteName;
    }
    public void setDepth(int depth)
    {
        gameObject.GetComponent<UIPanel>().depth = depth;
    }
}
