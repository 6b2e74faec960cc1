/*
 * Treats a drag of at least 50 pixels that is mostly horizontal as a swipe: leftward hides the
 * side bar, rightward hides the message center, each only if its flag is set.
 */
using UnityEngine;

public class MaskDrag : MonoBehaviour
{
	Vector3 startPos,endPos;
	public bool isLeftSideBar;
	public bool isMsgCenter;
	void OnDragStart(){
		startPos = UICamera.currentTouch.pos;
	}
	void OnDragEnd(){
		Vector3 currentPos = UICamera.currentTouch.pos;
		if(Mathf.Abs(startPos.x-currentPos.x)>=50 || Mathf.Abs(startPos.y-currentPos.y)>=50){
			// Horizontal travel must exceed twice the vertical: 120 across by 50 down counts, 80
			// by 50 does not.
			if(Mathf.Abs(startPos.x-currentPos.x)> Mathf.Abs(startPos.y-currentPos.y)*2){
				if(startPos.x>currentPos.x){
					if(isLeftSideBar){
						YXFrame.Instanse().HideSideBar();
					}
				}else{
					if(isMsgCenter){
						YXFrame.Instanse().HideMsgCenter();
					}
				}
			}
		}
	}
}
