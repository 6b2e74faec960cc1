/*
 * Drives a filter bar of four groups: distance, price, form and sort. Awake hooks each non-null
 * entry to its group's click handler. A handler plays the button sound, updates highlighting
 * through ChangeSelectState and stores the chosen ItemId, or the string value for sort, in that
 * group's public field. ShortType shows or hides groups and moves the sort group for the menu
 * kind. Every entry needs ItemInfo and UISprite components.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchBarShort : MonoBehaviour {
	public GameObject Distance;
	public GameObject Price;
	public GameObject Form;
	public GameObject Short;
	public List<GameObject> DistanceList;
	public List<GameObject> PriceList;
	public List<GameObject> FormList;
	public List<GameObject> ShortList;
	public int DistanceValue;
	public int PriceValue;
	public int FormValue;
	public string ShortValue;
	void Awake()
	{
		// No sort choice yet; ShortClick later sets the chosen entry's value, or null again.
		ShortValue = null;
		foreach (GameObject go in DistanceList) {
						if (go != null) {
								// Assignment replaces any earlier click handler on the entry
								// rather than adding another.
								UIEventListener.Get (go).onClick = DistanceClick;
						} 
				}
		foreach (GameObject go in PriceList) {
						if (go != null) {
								UIEventListener.Get (go).onClick = PriceClick;
						} 
				}
		foreach (GameObject go in FormList) {
						if (go != null) {
								UIEventListener.Get (go).onClick = FormClick;
						} 
				}
		foreach (GameObject go in ShortList) {
						if (go != null) {
								UIEventListener.Get (go).onClick = ShortClick;
						} 
				}
	}
	/// <summary>
	/// 机构排序
	/// </summary>
	void OrgShortType(){
		Distance.SetActive (true);
		Short.SetActive (true);
		ShortList [1].SetActive (true);
		Price.SetActive (false);
		Form.SetActive (false);
		// With Price and Form hidden, the sort group moves up to y 338.87; the Course layout shows
		// all four groups and puts it at -10.
		ChangePosition (338.87f);
	}
	void ActivityShortType()
	{
		Distance.SetActive (true);
		Short.SetActive (true);
		Price.SetActive (false);
		Form.SetActive (false);
		ShortList [1].SetActive (false);
		ChangePosition (338.87f);
	}
	void AuditionShortType()
	{
		Distance.SetActive (true);
		Price.SetActive (true);
		Form.SetActive (true);
		Short.SetActive (true);
		ShortList [1].SetActive (true);
		ChangePosition (-10f);
	}
	void ChangePosition(float y)
	{
		Vector3 pos = Short.transform.localPosition;
		pos.y = y;
		Short.transform.localPosition = pos;
	}
/// <summary>
/// Shorts the type.
/// </summary>
/// <param name="type">Type.</param>
	public void ShortType(SearchTopBar2.MenuInfo type)
	{
		// A MenuInfo value with no case here leaves the bar as it was.
		switch (type) {
		case SearchTopBar2.MenuInfo.Activity:ActivityShortType();break;
		case SearchTopBar2.MenuInfo.Org:OrgShortType();break;
		case SearchTopBar2.MenuInfo.Course:AuditionShortType();break;
		}
	}
	void DistanceClick(GameObject go)
	{
		SelbeVexAudio.Instanse ().Play (SelbeVexAudio.MusicType.Button);
		ItemInfo item= go.GetComponent<ItemInfo>();
		// Type 0 means a repeat click keeps the entry selected, so DistanceValue always ends as
		// the clicked ItemId.
		ChangeSelectState (item, DistanceList, 0);
		DistanceValue = item.ItemId;
	}
	void PriceClick(GameObject go)
	{
		SelbeVexAudio.Instanse ().Play (SelbeVexAudio.MusicType.Button);
		ItemInfo item = go.GetComponent<ItemInfo> ();
		ChangeSelectState (item, PriceList, 1);
		if (item.isSelect) {
			PriceValue = item.ItemId;
		} else {
			// -1 marks no price filter once the selected entry has been clicked again and turned
			// off.
			PriceValue=-1;
		}
		
	}
	void FormClick(GameObject go)
	{
		SelbeVexAudio.Instanse ().Play (SelbeVexAudio.MusicType.Button);
		ItemInfo item = go.GetComponent<ItemInfo> ();
		ChangeSelectState (item, FormList,1);
		if (item.isSelect) {
			FormValue = item.ItemId;
		} else {
			FormValue=-1;
		}
	}
	void ShortClick(GameObject go)
	{
		SelbeVexAudio.Instanse ().Play (SelbeVexAudio.MusicType.Button);
		ItemInfo item = go.GetComponent<ItemInfo> ();
		ChangeSelectState (item, ShortList,1);
		// Sort stores the entry's string value, not its ItemId, and falls back to null when
		// deselected.
		if (item.isSelect) {
			ShortValue= item.value;
		}
		else{
			ShortValue=null;
		}
	}
/// <summary>
/// Changes the state of the select.
/// </summary>
/// <param name="info">Info.</param>
/// <param name="list">List.</param>
/// <param name="type">0表示最少必须一个被选中，1表示必须全部未被选中</param>
	void ChangeSelectState(ItemInfo info,List<GameObject> list,int type)
	{
		// Only type 1 toggles: a selected entry turns off. With type 0, or for an unselected
		// entry, the entry is selected with white text.
		if (info.isSelect&&type==1) {
			info.GetComponent<UISprite>().color=info.unSelectColor;
			info.name.color= new Color32 (102, 102, 102, 255);
			info.isSelect=false;
		}
		else{
			info.GetComponent<UISprite>().color=info.selectColor;
			info.name.color= new Color32 (255, 255, 255, 255);
			info.isSelect=true;
		}
		// All other entries are deselected, so each list has at most one selection. Every entry
		// needs an ItemInfo; slots left null (as Awake allows) are passed over.
		foreach (GameObject go in list) {
			if (go == null) {
				continue;
			}
			ItemInfo item=go.GetComponent<ItemInfo>();
			// Components are compared by reference, so the clicked entry itself is never changed
			// by this loop.
			if(item!=info&&item.isSelect)
			{
				item.GetComponent<UISprite>().color=item.unSelectColor;
				item.name.color=new Color32(102,102,102,255);
				item.isSelect=false;
			}
			else{
				continue;
			}
		}
	}
	public void ClearAll()
	{
		ClearSelect(DistanceList);
		ClearSelect(PriceList);
		ClearSelect(FormList);
		ClearSelect(ShortList);
		// After clearing, the fourth distance entry (index 3) becomes the default selection; the
		// list needs at least four entries, and that one must be non-null.
		ItemInfo item=DistanceList[3].GetComponent<ItemInfo>();
		item.GetComponent<UISprite>().color=item.selectColor;
		item.name.color= new Color32 (255, 255, 255, 255);
		item.isSelect=true;
	}
	void ClearSelect(List<GameObject> list)
	{
		foreach(GameObject go in list)
		{
			// Null slots are skipped, and inactive entries keep their selection state.
			if(go==null||!go.activeInHierarchy)
			{
				continue;
			}
			else{
				ItemInfo item=go.GetComponent<ItemInfo>();
				if(item.isSelect)
				{
					item.GetComponent<UISprite>().color=item.unSelectColor;
					item.name.color=new Color32(102,102,102,255);
					item.isSelect=false;
				}
			}
		}
	}
}
