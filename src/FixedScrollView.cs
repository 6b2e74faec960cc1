/*
 * On start, removes any YXBodyScrollViewDrag and every UIDragScrollView except dragScrollView,
 * which is pointed at scrollView and enabled, so drags here drive only that view.
 */
using UnityEngine;

public class FixedScrollView : MonoBehaviour {

    public UIDragScrollView dragScrollView;
    public UIScrollView scrollView;

    // Use this for initialization
    void Start()
    {
        if (GetComponent<YXBodyScrollViewDrag>() != null)
        {
            Destroy(GetComponent<YXBodyScrollViewDrag>());
        }
        this.dragScrollView.scrollView = this.scrollView;
        this.dragScrollView.enabled = true;
        var scrollAtches = GetComponents<UIDragScrollView>();
        //把其他scrollview都删除
        foreach (var scrollview in scrollAtches)
        {
            if (scrollview != this.dragScrollView)
            {
                Destroy(scrollview);
            }
        }
    }
}
