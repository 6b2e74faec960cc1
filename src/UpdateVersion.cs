/*
 * Version update dialog, moved just below center on Start. Unless flag is set, Now calls OnperUrl
 * on the DownloadText component of the object named AudioSource, while Next and Close both quit
 * the application. SetLabel fills both button captions, the title and the content.
 */
using UnityEngine;

public class UpdateVersion : MonoBehaviour {
	public GameObject Now;
	public GameObject Next;
    public GameObject Close;
	public UILabel textLabel;
	public UILabel titleLabel;
	public UILabel processBar;
	public bool flag;
	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3 (0, -2, 0);
        if (!flag)
        {
            UIEventListener.Get (Now).onClick = NowClick;
            UIEventListener.Get (Next).onClick = NextClick;
            // Close shares NextClick, so dismissing the dialog also quits.
            UIEventListener.Get(Close).onClick = NextClick;
        }
	}

	void NowClick(GameObject go)
	{
		GameObject.Find ("AudioSource").GetComponent<DownloadText>().OnperUrl();
	}

	void NextClick(GameObject go)
	{
        Application.Quit();
	}
	
	public void SetLabel(string leftBtnName, string rightBtnName, string title, string content)
	{
		Now.transform.FindChild ("Label").GetComponent<UILabel> ().text = leftBtnName;
		Next.transform.FindChild ("Label").GetComponent<UILabel> ().text = rightBtnName;
		textLabel.text = content;
		titleLabel.text = title;
	}
}
