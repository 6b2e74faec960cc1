/*
 * Share button: a click plays the button sound and opens the share menu of the Share component on
 * the object named Camera, passing contentText and actId.
 */
using UnityEngine;

public class TopShare : MonoBehaviour {

	public string contentText;
	public long actId;
	

	void Start()
	{
		// Needs a UIEventListener component already on the object, since GetComponent does not add
		// one.
		GetComponent<UIEventListener>().onClick = ToShare;
	}
	
	void ToShare(GameObject go)
	{
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        Share share =  GameObject.Find("Camera").GetComponent<Share>();
		if(share != null)
		{
			share.ShowShareMenu(contentText,actId);
		}
	}

}
