/*
 * Change-password page: it checks the three inputs, posts the old and new password to the server,
 * and on success stores the new password locally and navigates back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 修改密码
/// </summary>
public class ChangePassword : YXPage {

	public UIInput oldPwd;
	public UIInput newPwd;
	public UIInput confirmPwd;
	public GameObject confirmBtn;
	
	public override void OnOpen(Dictionary<string, object> data = null)
	{
        AddTopBarChild("TopBtnBack");
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("修改密码");
		
		UIEventListener.Get(confirmBtn).onClick = Confirm;
        // Swaps the sprite on a "Background" child found four parents up, so the page must keep
        // this hierarchy depth.
        transform.parent.parent.parent.parent.FindChild("Background").GetComponent<UISprite>().spriteName =  "背景-白色";
	}
	
	private void Confirm(GameObject go)
	{
		// Checks run in order and stop at the first failure: each field empty, then any field
		// under six characters, then new and confirm differing. Example: old "abc" with new
		// "abcdef" fails the length check.
		if (oldPwd.value.Length == 0)
		{
            YXFrame.Instanse().ShowMsgBox("请输入旧密码");
			return;
		}
		if (newPwd.value.Length == 0)
		{
            YXFrame.Instanse().ShowMsgBox("请输入新密码");
			return;
		}
        if (confirmPwd.value.Length == 0)
        {
            YXFrame.Instanse().ShowMsgBox("请再次输入密码");
			return;
		}
		if (oldPwd.value.Length < 6 || newPwd.value.Length < 6 || confirmPwd.value.Length < 6)
		{
            YXFrame.Instanse().ShowMsgBox("密码少于六位");
			return;
		}
		if (newPwd.value != confirmPwd.value)
		{
            YXFrame.Instanse().ShowMsgBox("两次输入的密码不一致");
			return;
		}
		
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("oldPass", oldPwd.value);
		param.Add("newPass", newPwd.value);
		Http.Post<ResultModel>(string.Empty, "personAccount/editPassword.do", param, PwdSuccCallback, FailCallback, ErrCallback);
	}
	
	private void PwdSuccCallback(ResultModel result)
	{
		YXFrame.Instanse().ShowMsgBox("修改成功");

        NativeStorage.Put("password", newPwd.value);
		
		YXFrame.Instanse().Back();
	}

}
