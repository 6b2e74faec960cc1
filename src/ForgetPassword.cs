using UnityEngine;

public class ForgetPassword : YXPage {
	public GameObject commitButton;
	// Use this for initialization
	void Start () {
		// Only the top bar title is set here.
		AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ("忘记密码");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
