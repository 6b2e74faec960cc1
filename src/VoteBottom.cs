using UnityEngine;

/// <summary>
/// Vote详情页面底下的选手票数和名次显示
/// </summary>
public class VoteBottom : MonoBehaviour
{
    private GameObject Item;//颜色边条gameobject
    public UILabel Label_num;//票数
    public UILabel Label_rank;//名次

	// Use this for initialization
	void Start ()
    {
        // The colour bar must be the first child; ShowOrHideText needs Start to have run first.
        Item = this.transform.GetChild(0).gameObject;
	}
	
	/// <summary>
    /// 边条和文字根据show状态show出来或隐藏
	/// </summary>
    /// <param name="show">If set to <c>true</c> show.</param>
    public void ShowOrHideText(bool show)
    {
        Item.SetActive(show);
    }
    /// <summary>
    /// 设置选手的票数和名次
    /// </summary>
    /// <param name="votes">Votes.</param>
    /// <param name="ranks">Ranks.</param>
    public void SetMyNumber(int votes,int ranks)
    {
        // The vote and rank labels are plain numbers followed by the unit text.
        Label_num.text = votes.ToString()+"票";
        Label_rank.text = ranks.ToString()+"名";
    }
	
}
