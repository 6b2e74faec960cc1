/*
 * Drives a row of tab labels and a drop-down list in a top bar. SetTouchCallback and
 * SetDropdownSelectCallback wire the NGUI click handlers and store the callbacks. Click highlights
 * the chosen tab and closes the drop-down. DropDownSelect updates the shown text and reports an
 * index only when it differs from the last one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class My_TopBarTabList : MonoBehaviour
{

	public List<GameObject> TabList ;
	public Color32 unSelectedTextColor ;
	public Color32 selectedTextColor ;

	public GameObject dropdownArrow ;
	public UILabel selectText ;

	Select tabSelectCallback;
	public List<GameObject> dropDownItems;

	/// <summary>
	/// Starts at 0, which matches the first item's text shown by SetDropdownSelectCallback, so
	/// picking item 0 first fires no callback.
	/// </summary>
	int dropDownSelectIndex ;


	Select dropDownSelectCallback;
	
	public delegate void Select(int index);



	
	public void SetTouchCallback(Select select){
		for (int i = 0; i < TabList.Count; i++) {
			UIEventListener.Get(TabList[i]).onClick = Click;
		}
		tabSelectCallback = select;
	}

	public void SetDropdownSelectCallback(Select select){
		UIEventListener.Get(dropdownArrow).onClick = DropDownArrowClick;

		dropDownSelectCallback = select;
		for (int i = 0; i < dropDownItems.Count; i++) {
			UIEventListener.Get(dropDownItems[i]).onClick = DropDownSelect;
		}
		// Needs at least one drop-down item, whose first child label supplies the initial text.
		UILabel selItem = dropDownItems[0].transform.GetChild(0).GetComponent<UILabel>();


		selectText.text = selItem.text;
	}

	void Click(GameObject obj){
		int index = TabList.IndexOf(obj);
		obj.GetComponent<UILabel>().color = selectedTextColor;
		for (int i = 0; i < TabList.Count; i++) {
			// Each tab's first child, and that child's first child, are shown only for the
			// selected tab.
			TabList[i].transform.GetChild(0).gameObject.SetActive(i == index);
			TabList[i].transform.GetChild (0).GetChild(0).gameObject.SetActive(i == index);
			if(i != index){
				TabList[i].GetComponent<UILabel>().color = unSelectedTextColor;
			}
		}



		if(tabSelectCallback != null)
			tabSelectCallback(index);
		// Any tab click also hides the open drop-down panel.
		dropdownArrow.transform.GetChild(0).gameObject.SetActive(false);


	}

	void DropDownArrowClick(GameObject obj){
		// The arrow's first child is the drop-down panel, and each click flips its visibility.
		bool dropDownShow = obj.transform.GetChild(0).gameObject.activeSelf;
		obj.transform.GetChild (0).gameObject.SetActive (!dropDownShow);
	}

	void DropDownSelect(GameObject obj){
		int index = dropDownItems.IndexOf(obj);
		dropdownArrow.transform.GetChild(0).gameObject.SetActive(false);

		// The text is updated even when the same item is picked again; only the callback is
		// skipped.
		selectText.text = dropDownItems[index].transform.GetChild(0).GetComponent<UILabel>().text;

		if(index == dropDownSelectIndex) return;

		dropDownSelectIndex = index;


		if(dropDownSelectCallback != null)
			dropDownSelectCallback(index);
	}
}
