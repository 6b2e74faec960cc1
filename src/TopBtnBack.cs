/*
 * Back button: it plays the button sound and asks YXFrame to go back, unless a handler is assigned
 * to OnBtnClik, which then replaces the click.
 */
using UnityEngine;



public class TopBtnBack : MonoBehaviour {
	
	public UIEventListener.VoidDelegate OnBtnClik;
	bool setEvent=false;
	void Awake(){
		UIEventListener.Get(gameObject).onClick=Click;
	}
	void Click(GameObject go){

        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        YXFrame .Instanse().Back();
	}
	/// <summary>
	/// Checked every frame: the first non-null OnBtnClik is installed once, and later changes to it
	/// are not picked up.
	/// </summary>
	void Update(){
        if (OnBtnClik != null)
        {
            if (!setEvent)
            {
                UIEventListener.Get(gameObject).onClick = OnBtnClik;
                setEvent = true;
            }
		}
	}
}
