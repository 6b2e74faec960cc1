/*
 * Menu button: a click plays the button sound and opens the side bar through YXFrame.
 */
using UnityEngine;

public class TopBtnMenu : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (gameObject).onClick = ShowLeftBar;
	}
	
	void ShowLeftBar (GameObject obj)
	{

        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        YXFrame .Instanse().ShowSideBar ();
	}
}
