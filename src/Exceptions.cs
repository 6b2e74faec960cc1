using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Page for the disclaimer text, with the Android back button handled in Update.
/// </summary>
public class Exceptions : YXPage {
	public override void OnOpen (Dictionary<string, object> data = null)
	{
			AddTopBarChild("TopBtnBack");
			AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("免责条款");
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			YXFrame.Instanse().AndroidButtonBack();
	
	}
}
