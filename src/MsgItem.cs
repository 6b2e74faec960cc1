/*
 * One push-message item. SetInfo fills the title and content, sizes a mask sprite to the content
 * label and places it maskHeight below the content. Tapping the icon toggles the mask height
 * between maskHeight and 0 with a tween, closing on the first tap.
 */
using UnityEngine;

public class MsgItem : MonoBehaviour {
	public UILabel titileLabel;
	public UILabel contentLabel;
	public GameObject Icon;
	public UISprite mask;	
	[HideInInspector]
	public PushMessageData pushData;
	private bool isOpen=true;
	[HideInInspector]
	public int maskHeight = 250;

	void Start () {
		UIEventListener.Get(Icon).onClick=(go)=>{
			if(isOpen){
				P.LogGreen("close");
				closeMessAnim();
				isOpen=false;
			}else{
				P.LogGreen("open");
				openMessAnim();
				isOpen=true;
			}
		};
	}
	
	void Update () {
	
	}

	public void SetInfo(PushMessageData data){
		pushData = data;
		titileLabel.text = pushData.title;
		contentLabel.text = pushData.content;
		// maskHeight must come from the content before either tween uses it; otherwise the default
		// of 250 applies.
		maskHeight = contentLabel.height;
		mask.width = contentLabel.width;
		mask.height = contentLabel.height;
		Vector3 curPos = contentLabel.transform.localPosition;
		mask.transform.localPosition = new Vector3 (curPos.x,curPos.y-maskHeight,curPos.z);              
    }

	public void closeMessAnim(){
		// Each tap adds a new TweenHeight, which removes itself once finished.
		TweenHeight th= mask.gameObject.AddComponent<TweenHeight>();
		th.ResetToBeginning();
		th.from=maskHeight;
		th.to=0;
		th.duration=0.5f;
		th.PlayForward();
		EventDelegate.Add(th.onFinished,delegate{
			Destroy(th);
		});
	}

	public void openMessAnim(){
		TweenHeight th= mask.gameObject.AddComponent<TweenHeight>();
		th.ResetToBeginning();
		th.to=maskHeight;
		th.from=0;
		th.duration=0.5f;
		th.PlayForward();
		EventDelegate.Add(th.onFinished,delegate{
			Destroy(th);
		});
	}

}
