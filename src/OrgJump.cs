using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 机构详情界面报名提交完后后的一个跳转操作
/// </summary>
public class OrgJump : MonoBehaviour {
	public string path;
	public GameObject bg;
	public Dictionary<string, object> data;
	/// <summary>
	/// The delay is in seconds; with the default of 10 the background shows for ten seconds before
	/// the jump.
	/// </summary>
	public float second = 10;
	
	/// <summary>
	/// 点击时显示背景并延时跳转
	/// </summary>
	public void OnClick ()
	{
		Debug.Log(second);
		bg.SetActive(true);
		StartCoroutine(ShowBg());                  //启动延时跳转的协程
	}
	
	
	/// <summary>
	/// 协程操作
	/// </summary>
	/// <returns></returns>
	IEnumerator ShowBg ()
	{
		yield return new WaitForSeconds(second);  //等待指定的秒数
		PageJump.ToPage(path, data, false, true);  //调用PageJump类里的ToPage方法进行跳转
		// Hidden only after the jump, so it stays visible for the whole delay.
		bg.SetActive(false);
	}
}
