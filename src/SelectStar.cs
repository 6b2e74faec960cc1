/*
 * Shows a score as lit stars, two points per star. Stars are this object's children and UnStars
 * are the children of its parent's second child, paired by index. Tapping either lights every star
 * up to that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectStar : MonoBehaviour {

	public List<GameObject> Stars;
	public List<GameObject> UnStars;
	
	
	private int _currIndex;

	public int currIndex{
		get{return _currIndex;}
		set{_currIndex = value;}
	}


	void Start () {
		currIndex = 10;
		Init();
	}

	public void Init(){
		for(int i = 0; i < Stars.Count; i++){
			// Entries are overwritten by index, so both lists must already hold that many slots;
			// Stars.Count sets how many children are read.
			Stars[i] = this.gameObject.transform.GetChild(i).gameObject;
			UnStars[i] = this.transform.parent.GetChild(1).GetChild(i).gameObject;
			UIEventListener.Get(Stars[i]).onClick = Select;
			UIEventListener.Get(UnStars[i]).onClick = UnSelect;
		}
	}
	/// <summary>
	/// Sets the star count.
	/// </summary>
	/// <param name="point">Point.</param>
	public void SetStarCount(int point){
		Init();
		// Odd scores round down: 7 lights 3 stars, while currIndex keeps 7.
		int pointCount = point/2;
		for(int i = 0; i < Stars.Count; i++){
			if(i < pointCount){
				Stars[i].GetComponent<UISprite>().enabled = true;
			}else{
				Stars[i].GetComponent<UISprite>().enabled = false;
			}
		}
		currIndex = point;
	}
	/// <summary>
	/// Select the specified stars.
	/// </summary>
	/// <param name="stars">Stars.</param>
	public void Select(GameObject stars){
		int index = Stars.IndexOf(stars);
		for(int i = 0; i < Stars.Count; i++){
			if(i <= index){
				Stars[i].GetComponent<UISprite>().enabled = true;

			}else{
				Stars[i].GetComponent<UISprite>().enabled = false;
			}
		}
		// Tapping the third star (index 2) lights 3 stars and stores 6. An object missing from the
		// list gives index -1, so no stars light and 0 is stored.
		currIndex = 2*(index + 1);
	}
	/// <summary>
	/// Uns the select.
	/// </summary>
	/// <param name="stars">Stars.</param>
	public void UnSelect(GameObject stars){
		int index = UnStars.IndexOf(stars);
		for(int i = 0; i < UnStars.Count; i++){
			if(i <= index){
				Stars[i].GetComponent<UISprite>().enabled = true;
				
			}else{
				Stars[i].GetComponent<UISprite>().enabled = false;
			}
		}
		currIndex = 2*(index + 1);
	}


}
