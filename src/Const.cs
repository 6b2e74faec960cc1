/*
 * Shared enums, a struct and a callback interface used across the app's screens. Enums without
 * explicit values number their members from 0 in declaration order, so ApplyStateEnum.Neither is
 * 3. Enums declared without an access modifier are internal and visible only inside this assembly.
 * None of these types holds logic.
 */
using UnityEngine;

public enum LoadingStateEnum{
	Loading,LoadAll,None
}
public enum RequestType {
	JSON ,TEXT
}
/// <summary>
/// A value type: assigning it copies img and the data reference, and data can hold any object,
/// boxing value types.
/// </summary>
public struct UIListItemDataStruct {
	public string img;
	public object data;
}

////[添加tab选择器回调]
public interface ITopTabControlClicked{
	void Selected(int index);
}


public enum ActivityZuopinSort { Liulancishu, UploadDate}


public enum ActivityProductionType
{
	Picture,Video,Audio,Text
}
enum Top_Select_Type
{
	Join, // 0 报名
	Collect// 1 收藏
}
public enum ApplyStateEnum{
	Work,//0作品 
	Pay,//1支付
	Both,//2都有
	Neither//3都没有
}
public enum ConsumeTypeEnum
{
	All,//0全部
	Pay,//1已支付
	NoPay,//2未支付
	Delate,//3已删除
}
public enum YouHuiEnum
{
	JianJia,//减价
	XianJia,//现价
	DaZhe//折扣
}
public enum CrownType
{
	Gold,
	Silver,
	Copper,
	None
}
public enum UniWebViewOrientation {
	Portrait,
	LandScape
}
public enum JumpTypeEnum{
	Fans,Photo,GroupUp,Org,Course,Activity,Free
}

public enum OrderInfoPageType{
	ActivityPay,TehuikechenPay
}

public enum SearchTypeEnum{
	org,kechen,tehuikechen
}
public enum ApplyType{
	JoinOrg,MianfeitiyanBaomin,KechenBaomin,TehuiKechenBaomin
}
public enum MyOrderType {
	Org,Kechen,TehuiKechen,Mianfeitiyan
}

public enum MyCommentTypeEnum{
	/// <summary>
	/// Org is 0 and Activity is 3, so casts give 0 or 3, and the values 1 and 2 have no name.
	/// </summary>
	Org,Activity = 3
}

public enum MarkType {
	/// <summary>
	/// Numbering starts at 1, so default(MarkType), which is 0, matches no named member.
	/// </summary>
	Org = 1, AuditionCource=2, OrgActivity = 3
}

public enum SideMenuType {YixunZixun,Comment,Set,TiaoKuan,AboutMe}

public enum YXMarkType{
	None,LeftSideBar,MsgCenter
}

public enum SceneType{
	LoginScene,IndexScene
}
public enum PageType{
	HomePage,SubPage
}
//广告类型 0.视频广告 1.活动广告 2.去学广告 3资讯广告 4活动H5(1期) 5活动H5(2期) 6活动H5(3期) 
enum GuanggaoType{
	/// <summary>
	/// Implicit values run from Shipin = 0 to Activity3 = 6, in step with the numbering in the
	/// comment above.
	/// </summary>
	Shipin,Jihui,Quxue,Zixun,
	Activity1,Activity2,Activity3
}
enum YixunzixunContentFromPage{
	HOME,YIXUNZIXUNLIST
}

enum Top_tab_type{
	Org,Kechen,Tehui,Tiyan,Ganxing,Tingyan,Vote
}

#region 推送类
//消息推送类型
enum PushNotificeType{
	SHITING_NOTIFICETYPE,JIGOU_NOTIFICETYPE
}
#endregion


#region
enum LoopType{
	Org,Kechen,Tiyan,Huodong,Zixun
}

#endregion
enum My_Main_Page_NumItemEnum{
	Fensi,Guanzhu,Lv,QuxuePaimin
}
enum My_Main_Page_MainItemEnum{
	Myinfo,Myphoto,ChengzhangJilu,MyOrg,MyKechen,MyTehuiKechen,MyHuodong,MyXiaofei,MyPinjia,MimaXiugai
}
enum My_Org_Tiyan_Kechen_Page_PageTypeEnum{
	Org,Kechen,TehuiKechen,Mianfeitiyan
}
enum My_Org_Tiyan_Kechen_Page_PageFromEnum{
	Mine,
	Space, ClassList
}
enum Top_type{
	Org,Tiyan,Kechen,TehuiKechen
}
enum InputType{
	username,password
}
