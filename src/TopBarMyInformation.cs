/*
 * Top bar of the user's pages: shows name and avatar, switches between My_Main and MineCollect
 * through two toggles, and opens MineInformation from a separate button.
 */
using UnityEngine;

public class TopBarMyInformation : MonoBehaviour
{

	public enum MenuItem
	{
		MyMainPage = 1,
		MyCollection = 2
	}

	public UILabel lab_name;
	public UITexture texture_user;
	public UIToggle[] toggles; //0 我的主页 1我的收藏
	public GameObject setMoreInformation;

	private Vector2 startPos;

	void  Start ()
	{
		UIEventListener.Get (this.setMoreInformation).onClick = TrunToSetInformation;
		for (int i = 0; i < this.toggles.Length; i++) {
			// += keeps other click handlers on the toggles; TrunToOtherPage routes by
			// toggles[0].value alone, true to My_Main and anything else to MineCollect.
			UIEventListener.Get (this.toggles [i].gameObject).onClick += TrunToOtherPage;
		}
	}

	private void TrunToOtherPage (GameObject go)
	{
		if (this.toggles [0].value) {
			PageJump.ToPage ("Mine/My_Main");
		} else {
			PageJump.ToPage ("Mine/MineCollect");
		}
	}

	private void TrunToSetInformation (GameObject go)
	{
		PageJump.ToPage ("Mine/MineInformation");
	}

	public void  SetUser (string userName, Texture2D userTexture)
	{
		this.lab_name.text = userName;
		this.texture_user.mainTexture = userTexture;
	}

	/// <summary>
	/// Sets both toggles to match item; a value outside the two members changes nothing.
	/// </summary>
	public void select (TopBarMyInformation.MenuItem item)
	{
		switch (item) {
			case TopBarMyInformation.MenuItem.MyMainPage:
				this.toggles [0].value = true;
				this.toggles [1].value = false;
				break;
			case TopBarMyInformation.MenuItem.MyCollection:
				this.toggles [0].value = false;
				this.toggles [1].value = true;
				break;
		}
	}
}
