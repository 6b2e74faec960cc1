/*
 * Stretches the banner panel to the UI root's width. If PlayerPrefs lacks the flag key it stores
 * true; otherwise it loads scene 1 when the stored flag is true. TurnToLogin loads scene 1
 * directly.
 */
using UnityEngine;


public class LodingAdt:MonoBehaviour
{
	private bool IsShowAdt;

	public UIPanel banner;

	public void Awake()
	{
		var UIRoot = GameObject.Find("UI Root").transform;
		banner.leftAnchor.target=UIRoot;
		banner.leftAnchor.Set(0f,0f);
		banner.rightAnchor.target=UIRoot;
		banner.rightAnchor.Set(1f,0f);

		if (!PlayerPrefs.HasKey("IsShowAdt"))
		{
			Debug.Log("Write");
			NativeStorage.PutObject("IsShowAdt", true);
		}
		else
		{
			Debug.Log("Read");
			IsShowAdt = NativeStorage.GetObject<bool>("IsShowAdt");
			if (IsShowAdt)
			{
				Application.LoadLevel(1);
			}
		}
	}

	public void TurnToLogin()
	{
		Debug.Log("Login");
		Application.LoadLevel(1);
	}
}
