/*
 * When enabled, grows the object from near-zero scale at local (360, 640) to full size at the
 * origin, either every time or only on the first enable.
 */
using UnityEngine;

public class RightTopToLeftBottom : MonoBehaviour {

	Transform mTransform;
	public bool everyTimes = true;
	bool once;
	void Awake()
	{
		mTransform = transform;
	}
	
	void OnEnable()
	{
		if(everyTimes)
		{
			mTransform.localScale = new Vector3(0.01f, 0.01f, 1);
			mTransform.localPosition = new Vector3(360, 640, 0);
			// RTopToLBottom repeats every 0.02 s after a 0.01 s delay.
			InvokeRepeating("RTopToLBottom", 0.01f, 0.02f);
		}
		
		else{
			if(!once){
				mTransform.localScale = new Vector3(0.01f, 0.01f, 1);
				mTransform.localPosition = new Vector3(360, 640, 0);
				InvokeRepeating("RTopToLBottom", 0.01f, 0.02f);
				once = true;
			}
		}
		 
	}
	
	void RTopToLBottom()
	{
		
		// Position and scale each move 5% of the remaining gap per step. Only the position
		// distance ends the loop, so scale is forced to 1 once the position is within 5 units.
		mTransform.localPosition = Vector3.Lerp (mTransform.localPosition, Vector3.zero, 0.05f);
		mTransform.localScale = Vector3.Lerp (mTransform.localScale, new Vector3 (1, 1, 1), 0.05f);
		
	     if (Vector3.Distance (mTransform.localPosition, Vector3.zero) <= 5) 
		{
						mTransform.localPosition = new Vector3 (0, 0, 0);
						mTransform.localScale = new Vector3 (1, 1, 1);
						CancelInvoke ("RTopToLBottom");
				}
	}
	
}
