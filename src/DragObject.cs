/*
 * Turns a finished NGUI drag into navigation. The touch position at drag start is compared with
 * the one at drag end. A swipe that is mostly horizontal and at least 50 pixels long opens the
 * message center when it goes left, or the side bar when it goes right.
 */
using UnityEngine;
/// <summary>
/// This file is attached to the DragObjects to enable dragging
/// </summary>

public class DragObject : MonoBehaviour
{
    private bool draging;
    private Vector2 startPos;
	private float deltaTime;

    void Start()
    {
		
    }
    private void OnDragStart()
    {
        draging = true;
        startPos = UICamera.currentTouch.pos;
		deltaTime=0;		
    }

    private void OnDragEnd()
    {				
		draging = false;
		
		Vector2 currentPos = UICamera.currentTouch.pos;
		
		// Movement under 50 on both axes is treated as a tap and ignored, and swipes that are
		// mostly vertical do nothing.
		if(Mathf.Abs(startPos.x-currentPos.x)>=50.0f || Mathf.Abs(startPos.y-currentPos.y)>=50.0f)
		{
			if( Mathf.Abs(startPos.x-currentPos.x) > Mathf.Abs(startPos.y-currentPos.y) )
			{
				if(startPos.x > currentPos.x)
				{
					YXFrame.Instanse().ShowMsgCenter(null); 
				}
				else
				{
					YXFrame.Instanse().ShowSideBar();
				}
			} 
		}		
    }
    void Update()
    {
		if (draging)
        {
            deltaTime += Time.deltaTime;
			if (deltaTime > Time.deltaTime)
			{				
				Vector3 inputPos = Input.mousePosition;				
				draging = false;			
			}	            
        }      
    }
}
