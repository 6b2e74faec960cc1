/*
 * Shows a form for completing the user's profile, prefilled from the static UserAccountInformation
 * cache, and submits it to person/personedit.do. OnOpen builds the top and bottom bars, wires the
 * buttons and pickers, fills the labels, and 0.2 s later fetches the profession list if none is
 * cached; ProSuccCallback then maps the cached speciality name to an id. Apply checks the labels,
 * builds a Registration and posts it, and ApplySucessBack copies that same Registration back into
 * the cache. Both a successful submit and the back button set initPagePath from tempPagePath and
 * reload the Index scene after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PersonInfo : YXPage
{
	public UILabel Name;

	public UILabel Sex;

	public UILabel Brithdy;

	public UILabel Phone;

	public UILabel Advantage;

	public UILabel Year;

	public GameObject selectSex;
	public GameObject selectAdvantage;
	public GameObject selectBrithdy;

	public GameObject showSex;
	public GameObject showAdvantage;
	public GameObject showBrithdy;

	public long id;

	//申请报名实体
	private Registration registration;

	//底部导航
	private ActivityBottomBar activityBottomBar;

	//返回按钮
	private GameObject topBtnBack;

	public override void OnOpen (Dictionary<string, object> data = null)
	{
		//设置背景
		this.transform.parent.parent.parent.parent.FindChild ("Background").GetComponent<UISprite> ().spriteName = "背景-白色";

		AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ("完善个人信息");

		//加载返回按钮
		topBtnBack = AddTopBarChild ("TopBtnBack");
		//去掉本页面其他脚本
		topBtnBack.GetComponentInChildren<TopBtnBack> ().enabled = false;

		//加载底部导航栏
		activityBottomBar = AddBottomBarChild ("ActivityBottomBar").GetComponent<ActivityBottomBar> ();
		activityBottomBar.SetName ("重新填写", "提交");
		// ClearValue sets every label to null, so a submit right after it stops at the
		// missing-field check in Apply.
		UIEventListener.Get (activityBottomBar.LeftBtn).onClick = ClearValue;
		UIEventListener.Get (activityBottomBar.RightBtn).onClick = Apply;

		//初始化返回按钮状态
		UIEventListener.Get (topBtnBack.transform.FindChild ("Icon").gameObject).onClick = BtnBack;



		//显示内容
		UIEventListener.Get (selectSex).onClick = ShowSex;
		// ShowAdvantage and ShowBrithdy only activate their panels and wire no selection handler
		// here; Apply submits UserAccountInformation.applyBirth rather than the birthday label
		// text, so whatever sets the date must update that value.
		UIEventListener.Get (selectAdvantage).onClick = ShowAdvantage;
		UIEventListener.Get (selectBrithdy).onClick = ShowBrithdy;

		registration = new Registration ();

		if (UserAccountInformation.name != null) {
			Name.text = UserAccountInformation.name;
		}
		if (UserAccountInformation.contact != null) {
			Phone.text = UserAccountInformation.contact;
		}
		// Any sex value other than 0 shows 女, which matches Apply, where only the text 男 is sent
		// as 0.
		if (UserAccountInformation.sex == 0&&UserAccountInformation.sex!=null) {
			Sex.text = "男";
		} else {
			Sex.text = "女";
		}
		if (UserAccountInformation.speciality!=null) {
			Advantage.text = UserAccountInformation.speciality;
		}
		if (UserAccountInformation.yiAge!=null) {
			Year.text = UserAccountInformation.yiAge;
		}
		// birth is read as DateTime ticks; copying it into applyBirth means a form whose birthday
		// is left unchanged resubmits the cached value.
		if(UserAccountInformation.birth!=null&&UserAccountInformation.birth!=0){
			Brithdy.text = new DateTime((long)UserAccountInformation.birth).ToString ("yyy-MM-dd");
			UserAccountInformation.applyBirth = UserAccountInformation.birth;
		}
		// Invoke finds DoPost by its name after 0.2 s, so renaming DoPost would stop the
		// profession request.
		this.Invoke ("DoPost", 0.2f);
	}

	/// <summary>
	/// Caches the profession rows, then, if no advantage id is set (0), stores the id of the row
	/// whose name equals the cached speciality text; with duplicate names the last match wins, and
	/// with no match advantage stays 0.
	/// </summary>
	private void ProSuccCallback (ProfessionModel result)
	{
		UserAccountInformation.listProfession = result.rows;


		if (UserAccountInformation.advantage == 0) {
			for (int i = 0; i < UserAccountInformation.listProfession.Count; i++) {
				if (UserAccountInformation.listProfession [i].name.Equals (UserAccountInformation.speciality)) {
					UserAccountInformation.advantage = UserAccountInformation.listProfession [i].id;
				}
			}
		}
	}



	private void DoPost ()
	{
		#region 获取专业领域
		// The request is sent only while the list is still null, so a list cached by an earlier
		// visit is reused.
		if (UserAccountInformation.listProfession == null) {
			Http.Post<ProfessionModel> (string.Empty, "profession/appQuery.do", null, ProSuccCallback, FailCallback, ErrCallback);
		}	

		#endregion
	}

	/// <summary>
	/// Nothing is sent if any label is null or empty or the phone text fails the pattern; each
	/// failure shows its own message and returns.
	/// </summary>
	private void Apply (GameObject go)
	{
		// Accepts 11 digits starting with 1 and a second digit of 3, 4, 5, 7 or 8.
		System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex (@"^1[34578]\d{9}$");

		if (Name.text == null || Sex.text == null || Brithdy.text == null || Phone.text == null || Advantage.text == null || Year.text == null || Name.text == string.Empty || Sex.text == string.Empty || Brithdy.text == string.Empty || Phone.text == string.Empty || Advantage.text == string.Empty || Year.text == string.Empty)
		{
			YXFrame.Instanse ().ShowMsgBox ("请填写完整信息");
			return;
		}	
		else if (!rx.IsMatch (Phone.text) || Phone.text.Length != 11) {
			YXFrame.Instanse ().ShowMsgBox ("请输入正确的手机号码");
			return;
		}
		// registration is replaced on every submit and read again by ApplySucessBack, so it must
		// keep the submitted values until the reply arrives.
		registration = new Registration ();
		registration.personId = UserAccountInformation.id;
		registration.contact = Phone.text;
		registration.name = Name.text;
		string sex = Sex.text;
		// Only the exact text 男 maps to 0; any other text, including a picker label with different
		// wording, is sent as 1.
		if (sex.Equals ("男")) {
			registration.sex = 0;
		} else {
			registration.sex = 1;
		}
		registration.yiAge = Year.text;
		// The birthday comes from applyBirth, not from the Brithdy label, which is only checked
		// for being non-empty.
		registration.birth = (long)UserAccountInformation.applyBirth;
		registration.speciality = Advantage.text;

		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add ("id", registration.personId);
		param.Add ("sex", registration.sex);
		param.Add ("name", registration.name);
		param.Add ("yiAge", registration.yiAge);
		param.Add ("birth", registration.birth);
		param.Add ("speciality", registration.speciality);
		param.Add ("contact", registration.contact);
		Http.Post<ActivityModels> (string.Empty, "person/personedit.do", param, ApplySucessBack, FailCallback, ErrCallback);
	}

	private void ClearValue (GameObject go)
	{
		Name.text = null;
		Sex.text = null;
		Brithdy.text = null;
		Phone.text = null;
		Advantage.text = null;
		Year.text = null;
	}


	/// <summary>
	/// Every submitted field is written back to the cache, so later forms show what was saved.
	/// </summary>
	private void ApplySucessBack (ActivityModels result)
	{
        // The cache is refreshed from the Registration built in Apply, not from the server reply.
        YXFrame.Instanse ().ShowMsgBox ("提交成功");
        UserAccountInformation.name = registration.name;
        UserAccountInformation.sex = registration.sex;
        UserAccountInformation.yiAge = registration.yiAge;
        UserAccountInformation.contact = registration.contact;
        UserAccountInformation.speciality = registration.speciality;
        UserAccountInformation.birth = registration.birth;
		// BtnBack makes the same initPagePath assignment before it also reloads Index.
		UserAccountInformation.initPagePath = UserAccountInformation.tempPagePath;

		// ScenceInvoking is found by name and loads the Index scene 0.5 s later.
		this.Invoke ("ScenceInvoking",0.5f);
	}


	/// <summary>
	/// Toggles the sex panel; each open reassigns SetSex with =, so handlers on the option children
	/// do not pile up.
	/// </summary>
	void ShowSex (UnityEngine.GameObject go)
	{
		if (!showSex.activeInHierarchy) {
			showSex.SetActive (true);
			for (int i = 0; i < showSex.transform.childCount; i++) {
				UIEventListener.Get (showSex.transform.GetChild (i).gameObject).onClick = SetSex;
			}
		} else {
			showSex.SetActive (false);
		}

	}

	void SetSex (GameObject go)
	{
		// The tapped option's own label text becomes the sex value, so option labels must read 男
		// or 女 for Apply to map them.
		this.Sex.text = go.GetComponent<UILabel> ().text;
		this.showSex.SetActive (false);
	}

	void ShowAdvantage (GameObject go)
	{
		showAdvantage.SetActive (true);
	}

	void ShowBrithdy (GameObject go)
	{
		showBrithdy.SetActive (true);
	}

	/// <summary>
	///  返回按钮
	/// </summary>
	/// <param name="go">Go.</param>
	/// 
	void BtnBack (UnityEngine.GameObject go)
	{
		//设置启动页为申请报名成功首页
		UserAccountInformation.initPagePath = UserAccountInformation.tempPagePath;
		// The Index scene loads 0.2 s later through ScenceInvoking.
		this.Invoke("ScenceInvoking",0.2f);
	}

	void ScenceInvoking(){
		Application.LoadLevel("Index");
	}
}
