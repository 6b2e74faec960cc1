/*
 * Home search box that shows the placeholder only when the input is unfocused and empty. Once a
 * city is chosen, JumpToSrarch opens the search result page with the typed keyword. SetSearchClick
 * instead raises OnSearchInput with the text, and enabling the object clears the field.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopInputSearchMenu : MonoBehaviour {
	public UILabel KeyWord;
	public UILabel TitleMsg;
	
	public delegate void SearchInputDelegate(string msg);
	
	public event SearchInputDelegate OnSearchInput;

	public UnityEngine.GameObject Msg;
	
	UIInput input;
	
	void Awake ()
	{
		input = KeyWord.parent.GetComponent<UIInput> ();
		KeyWord.multiLine = false;
	}
	
	void Update () {
		if(input.isSelected)
		{
			Msg.SetActive(false);
		}
		else if(!input.isSelected)
		{
            if (KeyWord.text == null || KeyWord.text == string.Empty)
			{
				Msg.SetActive (true);
			}
		}
	}
	
	public void JumpToSrarch()
	{
		input.RemoveFocus();
		if (KeyWord.text == string.Empty || KeyWord.text == null) {
			return;
		}
		GameObject cityButton = GameObject.Find ("TopBtnCity(Clone)");
		// When no TopBtnCity clone is found or its label is empty, the user is sent to the city
		// page with a prompt instead of searching.
		if (cityButton == null || cityButton.GetComponent<TopBtnCity>().lab.text == null || 
            cityButton.GetComponent<TopBtnCity>().lab.text == string.Empty) {
			YXFrame.Instanse ().ToPage ("Home/SearchCity");
			YXFrame.Instanse ().ShowMsgBox ("请选择城市");
				} else {

			Dictionary<string, System.Object> dic = new Dictionary<string, object> (); 
			// The result page receives the text under the "KeyWord" key.
			dic.Add ("KeyWord", KeyWord.text);
			YXFrame.Instanse ().ToPage ("Home/SearchResultPage", dic);
				}
	}
	
	public void SetMsg(string msg){
		TitleMsg.text = msg;
	}

    public void SetSearchClick()
    {

        OnSearchInput(KeyWord.text);

    }



    void OnEnable()
    {
        input.RemoveFocus();
        ClearValue();
    }

    public void ClearValue()
    {
        KeyWord.text = string.Empty;
        KeyWord.parent.GetComponent<UIInput>().value = string.Empty;
    }
}
