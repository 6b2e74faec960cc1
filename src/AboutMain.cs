using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page with the "about" title. Update forwards the Android back button every frame.
/// </summary>
public class AboutMain : YXPage {

		public override void OnOpen (Dictionary<string, object> data = null)
		{
				AddTopBarChild("TopBtnBack");
				AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("关于艺讯");
		}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
			
			YXFrame.Instanse().AndroidButtonBack();
		
	}
}
