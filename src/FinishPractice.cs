/*
 * Practice-finished panel. On each enable it binds the close button and shows the elapsed time,
 * which is the ColockRunningState counter i plus one. It then starts a coroutine that turns off
 * drag scrolling on Mask and ClosedSprite.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 完成练琴界面
/// </summary>
public class FinishPractice : MonoBehaviour
{
    public GameObject close_Btn;
    public UILabel Time;
    public GameObject Step2;
	public GameObject Mask;
	public GameObject ClosedSprite;

    void OnEnable()
    {
        UIEventListener.Get(close_Btn).onClick = CloseApply;

        int totalTime = Step2.GetComponentInChildren<ColockRunningState>().i + 1;
        // Under an hour only whole minutes are shown. Example: 3725 seconds gives 1 hour and 2
        // minutes.
        if (totalTime < 3600)
        {
            Time.text = (totalTime / 60).ToString() + " 分钟";
        }
        else
        {
            Time.text = (totalTime / 3600).ToString() + " 小时" + (totalTime % 3600 / 60).ToString() + " 分钟";
        }

		StartCoroutine ("EnableScroll");
    }
	
	private IEnumerator EnableScroll(){
		// Waits one physics step at a time until both objects carry a UIDragScrollView.
		while (Mask.GetComponent<UIDragScrollView>() == null || ClosedSprite.GetComponent<UIDragScrollView>()== null) {
						yield return new WaitForFixedUpdate ();	
				}
				Mask.GetComponent<UIDragScrollView> ().enabled = false;
				ClosedSprite.GetComponent<UIDragScrollView> ().enabled = false;
	}

    private void CloseApply(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }

}
