/*
 * Switches among three tabs, each with a content container. Child 2 of a tab takes the tap, child
 * 1 is the selected look and child 0 is the normal one. InitStart must be called to wire the taps
 * and show the first tab.
 */
using UnityEngine;

public class TabPrefbs : MonoBehaviour {

	public GameObject[] Contanier;
	public GameObject[] Tabs;
	public UILabel[] TabLabel;

	public int index;

	public void InitStart () {
		index = 0;
		UIEventListener.Get(Tabs[0].transform.GetChild(2).gameObject).onClick = Tab1OnClick;
		UIEventListener.Get(Tabs[1].transform.GetChild(2).gameObject).onClick = Tab2OnClick;
		UIEventListener.Get(Tabs[2].transform.GetChild(2).gameObject).onClick = Tab3OnClick;
		ChangeTab();
	}

	public void Tab1OnClick(GameObject go){
		index = 0;
		ChangeTab();
	}

	public void Tab2OnClick(GameObject go){
		index = 1;
		ChangeTab();
	}
	
	public void Tab3OnClick(GameObject go){
		index = 2;
		ChangeTab();
	}

	public void ChangeTab(){
		// Contanier and TabLabel are indexed by the Tabs loop, so each needs at least as many
		// entries as Tabs.
		for(int i = 0; i < Tabs.Length; i++){
			if(i == index){
				Contanier[i].gameObject.SetActive(true);
				Tabs[i].transform.GetChild(1).gameObject.SetActive(true);
				Tabs[i].transform.GetChild(0).gameObject.SetActive(false);
				TabLabel[i].color = new Color32(81,210,190 ,255);
			}else{
				Contanier[i].gameObject.SetActive(false);
				Tabs[i].transform.GetChild(1).gameObject.SetActive(false);
				Tabs[i].transform.GetChild(0).gameObject.SetActive(true);
				TabLabel[i].color = new Color32(181, 181, 181,255);
			}
		}
	}
}
