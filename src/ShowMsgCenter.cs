/*
 * On tap, plays the button sound, hides the first child, deletes the stored newMessageCount and
 * asks YXFrame to open the message centre.
 */
using UnityEngine;

public class ShowMsgCenter : MonoBehaviour{
	
	GameObject go;
	YXFrame yxframe;
	
	void Start(){
		go = gameObject;
		yxframe = YXFrame.Instanse();
		UIEventListener.Get(go).onClick = OpenMsgCenter;
	}
	
	
	void OpenMsgCenter(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		go.transform.GetChild(0).gameObject.SetActive(false);
		NativeStorage.DeleteKey("newMessageCount");
		this.yxframe.ShowMsgCenter();
	}
}
