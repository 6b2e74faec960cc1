/*
 * Sex picker popup: both items call Choose on click, which plays a sound, copies the tapped item's
 * label text into sex and hides the popup.
 */
using UnityEngine;

public class MineInfo_choosesex : MonoBehaviour {
    public GameObject ItemA;
    public GameObject ItemB;
    public UILabel sex;
	// Use this for initialization
	public void Start () {
	    UIEventListener.Get(ItemA).onClick = Choose;
        UIEventListener.Get(ItemB).onClick = Choose;
	}
	
    public void Choose(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        sex.text = go.GetComponent<UILabel>().text;
        this.gameObject.SetActive(false);

    }
}
