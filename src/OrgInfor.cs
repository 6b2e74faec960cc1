using UnityEngine;

/// <summary>
/// 类里只有UILabel引用预设显示机构名称，电话，地址，简介
/// </summary>
public class OrgInfor : MonoBehaviour {
	public UILabel orgName;
	public UILabel[]orgTels;
	public UILabel orgAddress;
	public UILabel orgIntroduction;
	UISprite sp;
	
	/// <summary>
	/// 获取机构信息的背景精灵
	/// </summary>
	void Start ()
	{
		sp = GetComponent<UISprite>();
	}
	
	
	/// <summary>
	/// 机构名称显示
	/// </summary>
	/// <param name="name"></param>
	public void SetOrgName (string name)
	{
		orgName.text = name;
	}
	
	
	/// <summary>
	/// 机构电话的显示
	/// </summary>
	/// <param name="telephones"></param>
	public void SetOrgTels (string[]telephones)
	{
		for (int i = 0; i < telephones.Length; i++)
		{
			// Stops when there are more numbers than labels; the first condition can never hold
			// inside this loop.
			if (i == telephones.Length || i == orgTels.Length)
			{
				return;
			}
			orgTels[i].text = telephones[i];
		}
	}
	
	
	/// <summary>
	/// 机构地址的显示
	/// </summary>
	/// <param name="address"></param>
	public void SetOrgAddress (string address)
	{
		orgAddress.text = address;
	}
	
	/// <summary>
	/// 机构简介的显示
	/// </summary>
	/// <param name="introduction"></param>
	public void SetOrgIntroduction (string introduction)
	{
		orgIntroduction.text = introduction;
	}
}
