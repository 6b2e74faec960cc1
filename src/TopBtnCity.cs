/*
 * City button for the top bar. The label shows the stored city name when enabled or when set, and
 * null names leave it unchanged. Tapping the icon opens city search, passing isMenu along.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopBtnCity : MonoBehaviour {
    public UILabel lab;
    public bool isMenu;
	// Use this for initialization
	void Start () {
        UIEventListener.Get (transform.FindChild ("Icon").gameObject).onClick = CityClick;
	}
	
    public void SetCity(string name)
    {
        if (name != null)
        {
            lab.text = name;
        }
    }

    public void OnEnable()
    {
        if (UserAccountInformation.currentCityName != null)
        {
            lab.text = UserAccountInformation.currentCityName;
        }
    }

    void CityClick(GameObject go)
    {
        Dictionary<string, object> data = new Dictionary<string, object> ();
        data.Add("isMenu", isMenu);
        PageJump.ToPage("Home/SearchCity",data);
    }
}
