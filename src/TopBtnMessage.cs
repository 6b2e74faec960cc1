/*
 * Shows the new-message marker when any count stored under "newMessageCount" is positive, and
 * hides it when the key is missing or all counts are zero.
 */
using UnityEngine;
using System.Collections.Generic;


public class TopBtnMessage : MonoBehaviour {

	public GameObject spriteState;
	
	void OnEnable(){
		// Checked again on each enable, so the marker reflects counts stored while the object was
		// inactive.
		ResetMsgState();
	}
	
	public void ResetMsgState(){
		Dictionary<int,int> dic = null; 
		if(NativeStorage.HasKey("newMessageCount")){
			dic = NativeStorage.GetObject<Dictionary<int,int>>("newMessageCount");
		}else{
			spriteState.SetActive(false);
			return ;
		}
		foreach(KeyValuePair<int,int> kvP in dic){
			if(kvP.Value > 0){
				spriteState.SetActive(true);return ;
			}
		}
		spriteState.SetActive(false);
	}
}
