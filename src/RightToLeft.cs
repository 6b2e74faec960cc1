/*
 * Slides the object in from x = 1000 to x = 0 when it is enabled, either every time or only on the
 * first enable.
 */
using UnityEngine;

public class RightToLeft : MonoBehaviour {
	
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
			mTransform.localPosition = new Vector3(1000, mTransform.localPosition.y, 0);
			// RtoL starts 0.01 s after enabling and then runs every 0.02 s.
			InvokeRepeating("RtoL", 0.01f, 0.02f);
		}
		
		else{
			if(!once){
				mTransform.localPosition = new Vector3(1000, mTransform.localPosition.y, 0);
				InvokeRepeating("RtoL", 0.01f, 0.02f);
				once = true;
			}
		}
	}
	
	void RtoL()
	{
        // Each step covers 7% of the remaining distance, so from 1000 the first step lands at 930.
        // Within 5 units the object snaps to 0 and the repeat stops.
        mTransform.localPosition = Vector3.Lerp(mTransform.localPosition, new Vector3(0, mTransform.localPosition.y, 0),0.07f);
		if(Vector3.Distance(mTransform.localPosition, new Vector3(0, mTransform.localPosition.y, 0)) <= 5 )
		{
			mTransform.localPosition = new Vector3(0, mTransform.localPosition.y, 0);
			CancelInvoke("RtoL");
		}
	}
	
	
}
