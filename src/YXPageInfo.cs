using UnityEngine;

/// <summary>
/// Layout settings of a page, set on the page prefab next to its YXPage. Once the page root has laid
/// the page out, topbarHeight and bottombarHeight hold the real bar heights the lists size
/// themselves by.
/// </summary>
public class YXPageInfo : MonoBehaviour
{
    //一级页面替换整个页面栈，二级页面压栈
    public YXPage.PageType pageType = YXPage.PageType.SubPage;
    public bool hideTopbar;
    public bool hideBottombar;
    //为true时底部栏使用bottombarHeight
    public bool bottombarCustomHeight;
    public float topbarHeight = FrameConst.topbarDefaultHeight;
    public float bottombarHeight = FrameConst.bottombarDefaultHeight;
}
