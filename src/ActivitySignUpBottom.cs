/*
 * Toggles between a plain sign-up button and a pay-then-sign-up panel that shows a price, and can
 * disable both buttons at once. ShowSignUp and ShowPayAndSignup each activate one object and hide
 * the other, so only one view is visible after either call.
 */
using UnityEngine;
/// <summary>
/// 活动报名保存用户的报名信息
/// </summary>
public class ActivitySignUpBottom : MonoBehaviour {
	public GameObject signBtn;//直接报名的按钮
	public GameObject PayAndSignup;
	
	public UILabel amount;//报名的价钱
	public GameObject btn;//缴费报名
	
	
	/// <summary>
	/// 显示普通报名
	/// </summary>
	public void ShowSignUp()
	{
		signBtn.SetActive(true);//显示报名
		PayAndSignup.SetActive(false);   //不显示支付人数
	}
	
	//显示
	public void ShowPayAndSignup (float? price)
	{
		signBtn.SetActive(false);
		PayAndSignup.SetActive(true);
		// A price of 12.5 gives "支付12.5元". A null price formats as an empty string, so the text
		// has no number in it.
		amount.text=  string.Format("支付{0}元",price);
	}
	
	public void SetName(string name)
	{
		if (name!=null){
			signBtn.transform.FindChild("name").GetComponent<UILabel>().text = name;
		}
	}
	
	
	public void SetSelectState(bool select=true){
		// Disables both the direct button and the pay button, whichever view is showing, so they
		// stay unclickable after a later view switch. Passing true does nothing.
		if (!select){
			signBtn.GetComponent<UISprite>().color = new Color32(65,163,148,255);
			signBtn.GetComponent<BoxCollider>().enabled=false;
			signBtn.transform.FindChild("name").GetComponent<UILabel>().color = new Color32(81,210,190,255);
			btn.GetComponent<UISprite>().color = new Color32(65,163,148,255);
			btn.GetComponent<BoxCollider>().enabled=false;
			btn.transform.FindChild("name").GetComponent<UILabel>().color = new Color32(81,210,190,255);

		}
	}


	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
