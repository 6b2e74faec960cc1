using UnityEngine;

/// <summary>
/// Builds its top bar in Start, not in OnOpen, and has no back-button handling in Update.
/// </summary>
public class ToUser : YXPage {


		// Use this for initialization
		void Start () {
				AddTopBarChild("TopBtnBack");
				AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("温馨提示");

		}
		
		// Update is called once per frame
		void Update () {
		
		}
}
