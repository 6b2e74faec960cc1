/*
 * Opens a timeline item's detail in the in-app "WebPage" when the item is tapped. The address is
 * built from the shared HTTP host and the relative url and title that TimerShaftUIList stores on
 * this component.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class TimerShaftItemClick : MonoBehaviour {
	public UILabel  Details;
	public string   DetailsTxt;			//描述
	public GameObject ShowDetails;
	private GameObject showObj;
	public int length;
	public string url;
	public string title;
	
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get (gameObject).onClick = Click;
	}
	
	//点击事件
	private void Click(GameObject obj){
		Dictionary<string, object> data = new Dictionary<string, object>();
		// url is appended straight after the host with no separator, so it must be in the relative
		// form the host string expects.
		data.Add("url","Http://" + Http.Instance().host + url);
		Debug.LogError(data["url"]);
		data.Add ("title",title);
		YXFrame.Instanse().ToPage("WebPage",data,false);
	}
	
	//点击事件关闭
	private void DestroyThis(GameObject go){
		Destroy(showObj);
	}
}
