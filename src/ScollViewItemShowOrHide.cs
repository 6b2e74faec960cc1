using UnityEngine;

public class ScollViewItemShowOrHide : MonoBehaviour
{
    private BetterList<Transform> mChildren = new BetterList<Transform>();
    public bool cullContent = true;

    public int itemSize;

    UIScrollView mScroll;
    UIPanel mPanel;
    Transform mTrans;

    bool mHorizontal;
    bool isShow = true;
    // Use this for initialization
    void Start()
    {
        mScroll = GetComponentInParent<UIScrollView>();
        // Assignment replaces any other onClipMove handler on that panel.
        mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
        mPanel = mScroll.gameObject.GetComponent<UIPanel>();
        mTrans = transform;
        // Children are collected once; ones added later are never culled.
        for (int i = 0; i < mTrans.childCount; i++)
        {
            mChildren.Add(mTrans.GetChild(i));
        }
    }

    void OnMove(UIPanel panel)
    {

        WrapContent();
    }

    public void WrapContent()
    {
       
        for (int i = 0; i < mChildren.size; i++)
        {
            Transform t = mChildren[i];

                float distance = Mathf.Abs(t.localPosition.y);

            

            // Figure out the distance of the child from the center; a child more than 700 above or
            // below it is culled
            if (cullContent)
            {
                 // A child at y=-1000 with clip offset y=-800 and list at 0 gives 200, so it stays
                 // active.
                 distance += mPanel.clipOffset.y - mTrans.localPosition.y;
              
                // Pressed children are skipped so an active drag is not cut off.
                if (!UICamera.IsPressed(t.gameObject)) NGUITools.SetActive(t.gameObject,(Mathf.Abs(distance) < 700f), false);
            }
         
        }
       
    }
    /// <summary>
    /// Want to update the content of WrapContent using a callback? Override this function.
    /// </summary>
    protected virtual void UpdateItem(Transform item, int index) { }
}
