/*
 * Works like the sign-up bar, but for uploading work. One view has a single upload button; the
 * other pairs upload and pay buttons under a price label. ShowSignUp and ShowPayAndSignup switch
 * which view is active. SetSelectState greys out and disables all three buttons, and
 * SetGameObjectUnabel applies the same treatment to one given object.
 */
using UnityEngine;

public class ActivityUploadWorkBottom : MonoBehaviour
{
	//保存用户上传作业的活动信息
	//有一个按钮的显示状态
	//用户可以查看自己的主页
	//显示缴费
	//两种状态
	public GameObject onlyUplaodBtn;
	public GameObject payAndUpload;

	public UILabel amount;
	public GameObject uploadbtn;
	public GameObject paybtn;

	/// <summary>
	/// 显示上传按钮
	/// </summary>
	public void ShowSignUp ()
	{
		// The null checks let this switch work when either container is unassigned.
		// ShowPayAndSignup dereferences both without checking.
		if (onlyUplaodBtn!=null) {
			//打开
			onlyUplaodBtn.SetActive (true);

		}
		if (payAndUpload!=null) {
			//关闭
			payAndUpload.SetActive (false);

		}
	}

	public void ShowPayAndSignup (float? price)
	{
		//不显示单个报名界面
		onlyUplaodBtn.SetActive (false);
		//显示双报名界面
		payAndUpload.SetActive (true);
		
		amount.text = string.Format ("支付{0}元", price);
		
	}
	
	/// <summary>
	///  是否选择事件的监听
	/// </summary>
	/// <param name="select"></param>
	public void SetSelectState (bool select = true)
	{
		if (!select) {
			onlyUplaodBtn.GetComponent<UISprite> ().color = new Color32 (65, 163, 148, 255);
			// 禁止事件监听
			onlyUplaodBtn.GetComponent<BoxCollider> ().enabled = false;
			//字体颜色的设置
			onlyUplaodBtn.transform.FindChild ("name").GetComponent<UILabel> ().color = new Color32 (81, 210, 190, 255);
			uploadbtn.GetComponent<UISprite> ().color = new Color32 (65, 163, 148, 255);
			uploadbtn.GetComponent<BoxCollider> ().enabled = false;
			uploadbtn.transform.FindChild ("name").GetComponent<UILabel> ().color = new Color32 (81, 210, 190, 255);
			paybtn.GetComponent<UISprite> ().color = new Color32 (65, 163, 148, 255);
			paybtn.GetComponent<BoxCollider> ().enabled = false;
			paybtn.transform.FindChild ("name").GetComponent<UILabel> ().color = new Color32 (81, 210, 190, 255);

		}
	}

	/// <summary>
	/// The object must carry a UISprite, a BoxCollider and a child named "name" with a UILabel.
	/// This is the same dimming as one block of SetSelectState.
	/// </summary>
	public void SetGameObjectUnabel (GameObject go)
	{
		go.GetComponent<UISprite> ().color = new Color32 (65, 163, 148, 255);
		go.GetComponent<BoxCollider> ().enabled = false;
		go.transform.FindChild ("name").GetComponent<UILabel> ().color = new Color32 (81, 210, 190, 255);
	}


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
