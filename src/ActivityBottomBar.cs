/*
 * Drives a two-button bottom bar. SetName writes caption text onto each button's child named
 * "name", and SetSelectState dims and disables either button. Both methods act only on the sides
 * passed in, so a null name or a true flag leaves that button as it is.
 */
using UnityEngine;

public class ActivityBottomBar : MonoBehaviour {
	public GameObject LeftBtn;
	public GameObject RightBtn;
	
	/// <summary>
	/// 设置名称
	/// </summary>
	/// <param name="leftName"></param>
	/// <param name="rightName"></param>
	public void SetName(string leftName=null,string rightName=null){
		// A null name keeps the current caption, but an empty string still overwrites it.
		if (leftName!=null){
			LeftBtn.transform.FindChild("name").GetComponent<UILabel>().text = leftName;
		}
		if (rightName!=null){
			RightBtn.transform.FindChild("name").GetComponent<UILabel>().text = rightName;
		}
	}
	
	/// <summary>
	///  设置选择状态 
	/// </summary>
	/// <param name="leftSelect"></param>
	/// <param name="rightSelect"></param>
	public void SetSelectState(bool leftSelect=true,bool rightSelect=true){
		// Only false is handled. Passing true does not turn a button back on after an earlier call
		// disabled it, because nothing here restores the collider or colors.
		if (!leftSelect){
			LeftBtn.GetComponent<UISprite>().color = new Color32(65,163,148,255);
			LeftBtn.GetComponent<BoxCollider>().enabled=false;
			LeftBtn.transform.FindChild("name").GetComponent<UILabel>().color = new Color32(81,210,190,255);
		}
		if (!rightSelect){
			RightBtn.GetComponent<UISprite>().color = new Color32(65,163,148,255);
			RightBtn.GetComponent<BoxCollider>().enabled=false;
			RightBtn.transform.FindChild("name").GetComponent<UILabel>().color = new Color32(81,210,190,255);
		}
	}
}
