using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page for the terms and privacy text, with the Android back button handled in Update.
/// </summary>
public class Confirm : YXPage {
	public override void OnOpen (Dictionary<string, object> data = null)
	{
			AddTopBarChild("TopBtnBack");
			AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("使用条款和隐私政策");

	}	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			YXFrame.Instanse().AndroidButtonBack();
	}
}
