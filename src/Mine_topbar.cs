/*
 * Fills the profile header from static account data each time the object is enabled. It loads the
 * avatar only when a face image is set, shows the nickname or the contact, and binds the
 * achievement and profile entries to page navigation.
 */
using UnityEngine;

//登录后，进行初始化查询，方便查看个人详情
public class Mine_topbar : YXPage
{
    //我的成就
    public GameObject MyAch;
    //个人资料
    public GameObject MineInfo;

    public UILabel Name;

    //头像
    public UITexture Headphoto;


    // Use this for initialization
	void Start ()
	{
	
	}
    /// <summary>
    /// 定位数据
    /// </summary>
    void OnEnable()
    {
		// For a null or empty image value, HeadPhoto.init is not called.
		if (UserAccountInformation.faceImg != null && UserAccountInformation.faceImg != string.Empty) {
			Headphoto.gameObject.GetComponent<HeadPhoto> ().init ();
		}
        // Only a null name falls back to the contact; an empty name shows as blank.
        if (UserAccountInformation.name == null)
        {
            //昵称==空,则显示账号
            Name.text = UserAccountInformation.contact;
        }
        else
        {
            Name.text = UserAccountInformation.name;

        }
        // Assigning on every enable replaces the handler instead of stacking another one.
        UIEventListener.Get(MyAch).onClick = GotoAch;
        UIEventListener.Get(MineInfo).onClick = GotoMineInfo;

    }


    //进入我的成就界面
    public void GotoAch(GameObject go)
    {

        YXFrame.Instanse().ToPage("Mine1.0/MyAch", null); 
    }

  //查看个人详情
    public void GotoMineInfo(GameObject go)
    {
        YXFrame.Instanse().ToPage("Mine1.0/MineInfo",null);
    }
	
}
