/*
 * Fills an achievement row by setting the icon's UISprite sprite name and the title and
 * description labels.
 */
using UnityEngine;

public class AchieveItem : MonoBehaviour {
	public GameObject iconObj;
	public UILabel titleLable;
	public UILabel descLable;
	
	public void setView(string spriteName,string title,string desc){
		iconObj.transform.GetComponent<UISprite>().spriteName = spriteName;
		titleLable.text = title;
		descLable.text = desc;
	}
}
