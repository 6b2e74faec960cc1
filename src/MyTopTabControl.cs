/*
 * Makes the buttons in topButtons a tab bar: a click turns on only the clicked button's first
 * child and sends its index to the target given by SetTarget, if one is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyTopTabControl : MonoBehaviour {

	public List<GameObject> topButtons;

	private ITopTabControlClicked target;

	void Start () {
		if(topButtons == null) {
			return;
		}
		for(int i=0; i<topButtons.Count; i++) {
			UIEventListener.Get(topButtons[i]).onClick = new UIEventListener.VoidDelegate(Click);
		}
	}

	public void SetTarget(ITopTabControlClicked t) {
		this.target = t;
	}

	private void Click(GameObject obj) {
		int index = topButtons.IndexOf(obj);
		for(int i=0; i<topButtons.Count; i++) {
			topButtons[i].transform.GetChild(0).gameObject.SetActive(index == i);
		}
		if(target != null) {
			target.Selected(index);
		}
	}
}
