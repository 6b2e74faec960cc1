/*
 * Search box in the top bar. Update shows the placeholder Msg only when the input is unfocused and
 * empty, and Srarch runs a search with the current text. SetSearchCallback must be called before
 * Srarch, which passes the stored target and callback on. Enabling the object clears the field.
 */
using UnityEngine;

public class TopInputSearch : MonoBehaviour
{
	public UILabel KeyWord;
	SearchResult target;
	
	Http.HttpRequestSuccCallback<SearchRequestModel> searchCallback;
	
	public SearchBarShort BarShort;
	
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
	
	public void SetEnable(){
		
	}
	
	public void SetSearchCallback (SearchResult target, Http.HttpRequestSuccCallback< SearchRequestModel> d )
	{
		this.target = target;
		this.searchCallback = d;
	}
	
	public void Srarch ()
	{
		input.RemoveFocus ();
		if (KeyWord.text == string.Empty || KeyWord.text == null) {
			return;
		}
		// Reads the search type and AdvantageId from a SearchTopBar2 clone that must exist in the
		// scene; it is found by its instance name.
		SearchTopBar2 bar = GameObject.Find ("SearchTopBar2.0(Clone)").GetComponent<SearchTopBar2> ();
        // Without a SearchBarShort, the price, form and sort values are passed as null; with one,
        // they come from it.
        if (BarShort == null)
        {
            target.ReSetCurrmentSearchType(bar.searchTypeEnum,null, bar.AdvantageId, KeyWord.text, null, null, null, null);
            ObletroTool.Search(searchCallback, null, null, null, bar.SearchType, bar.AdvantageId, null, KeyWord.text, null, null, null, 1, 50,true);
        }
        else
        {
            target.ReSetCurrmentSearchType(bar.searchTypeEnum, null, bar.AdvantageId, KeyWord.text, BarShort.PriceValue, BarShort.FormValue, BarShort.ShortValue, null);
            ObletroTool.Search(searchCallback, null, null, null, bar.SearchType, bar.AdvantageId, null, KeyWord.text, BarShort.PriceValue, BarShort.FormValue, BarShort.ShortValue, 1, 50,true);
        }
	}
	void OnEnable(){
		// input is set in Awake, which runs before the first OnEnable, so focus can be removed
		// here.
		input.RemoveFocus ();
		ClearValue ();
	}

	public void ClearValue(){
		KeyWord.text = string.Empty;
		// Both the label and the UIInput value are cleared, so the input does not bring back the
		// old text.
		KeyWord.parent.GetComponent<UIInput> ().value = string.Empty;
	}
}
