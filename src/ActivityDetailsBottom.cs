/*
 * Switches a single apply button between clickable and greyed states by setting its collider,
 * sprite tint and caption together, and can also rebind its click handler.
 */
using UnityEngine;

public class ActivityDetailsBottom : MonoBehaviour {
	public GameObject applyBtn;
    

    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    /// <param name="enable"></param>
    /// <param name="text"></param>
	public void SetBtnEnable(bool enable,string text,UIEventListener.VoidDelegate clickDelegate = null){
        // 按钮可以点击
		if (enable){
			applyBtn.GetComponent<BoxCollider>().enabled = true;
			applyBtn.GetComponent<UISprite>().color = new Color32(81,210,190,255);
			applyBtn.transform.FindChild("text").GetComponent<UILabel>().text=text;
		}
        // 按钮置灰
        else
        {
			applyBtn.GetComponent<BoxCollider>().enabled = false;
			applyBtn.GetComponent<UISprite>().color = new Color32(65,163,148,255);
			applyBtn.transform.FindChild("text").GetComponent<UILabel>().text=text;
		}
        // A null delegate leaves the previously bound onClick handler in place, so callers can
        // change the state alone. A non-null delegate replaces the handler rather than adding to
        // it.
        if (clickDelegate != null)
        {
            // 绑定事件
            UIEventListener.Get(applyBtn).onClick = clickDelegate;
        }
	}

}
