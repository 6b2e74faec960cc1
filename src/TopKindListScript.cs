/*
 * Builds a horizontal row of category tabs on Awake. Each title becomes a copy of kindTemplate
 * under kindListContainer, tied to that container's scroll view and labelled through KindScript.
 * The first tab is switched to its active state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;
using Ionic.Zlib;

public class TopKindListScript : MonoBehaviour {
	public GameObject kindTemplate;
	public GameObject kindListContainer;
	public GameObject container1;
	public GameObject container2;
	public GameObject container4;
	public List<GameObject> kindTitleList = new List<GameObject> ();
	int id = 2;
	private List<GameObject> containerList = new List<GameObject>();
	private string[] kindTitle={"最新动态","优惠信息","家长课堂"};
	private Dictionary<int,string> titleDic=new Dictionary<int, string>();
	private float wid = 20f;
	private float dw=90f;
	void Awake ()
	{
		SetKindList ();
	}
	
	// Use this for initialization
	void SetKindList ()
	{
		containerList.Add (container1);
		containerList.Add (container2);
		containerList.Add (container4);

		for (int i=0; i<kindTitle.Length; i++) {
						titleDic.Add (i, kindTitle [i]);
				}
		float start = 0f;
		for (int i = 0; i < kindTitle.Length; i++) {
						GameObject go = NGUITools.AddChild (kindListContainer, kindTemplate);
						go.GetComponent<UIDragScrollView> ().scrollView = kindListContainer.GetComponent<UIScrollView> ();
						go.GetComponent<KindScript> ().SetKind (titleDic [i]);
						float wid = go.GetComponent<UIWidget> ().width;
						// Tabs sit 181 units apart starting at x 90: indexes 0, 1 and 2 land at
						// 90, 271 and 452, whatever each tab's width.
						go.transform.localPosition = new Vector3 (i * 181f + 90f, 0f, 0f);
						if (i == 0) {
								go.GetComponent<KindScript> ().ChangeStatus ();
						}
						kindTitleList.Add (go);
						start += wid + this.wid;
				}
	}
}
