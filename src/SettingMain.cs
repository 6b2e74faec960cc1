/*
 * Settings page that shows the stored version text and offers a log-out.
 */
using UnityEngine;
using System.Collections.Generic;

	

public class SettingMain : YXPage {
		public UILabel label_vision;
		#region override
		public override void OnOpen (Dictionary<string, object> data = null)
		{
				AddTopBarChild("TopBtnBack");
				AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("设置");
				label_vision.text = PlayerPrefs.GetString("Vision");


		}
		#endregion

		// Update is called once per frame
		void Update () {
				YXFrame.Instanse().AndroidButtonBack();
		}
	

		public void Quit(){
				ButtonAudio.Instanse().Play();
				// Loads the first scene, then clears the cached message and its stored copy.
				Application.LoadLevel(0);


				UserAccountInformation.message =null;
				NativeStorage.DeleteKey("message");
		}
		
}
