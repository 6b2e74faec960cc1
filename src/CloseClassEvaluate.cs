/*
 * Destroys its own GameObject; Teacher_Evaluate only shows a placeholder message.
 */
using UnityEngine;

public class CloseClassEvaluate : MonoBehaviour {

	public void DestoryMyself(){
		Destroy (this.gameObject);
	}

	public void Teacher_Evaluate(){
		YXFrame.Instanse().ShowMsgBox("功能开发中");
	}



}
