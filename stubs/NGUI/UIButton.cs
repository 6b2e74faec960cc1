// Stand-in for NGUI's UIButton (and UIButtonColor, its base): a clickable that can be disabled;
// isEnabled turns its collider on or off, and a click runs its onClick list while enabled (with the button
// as the sender).
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get { return enabled && NGUITools.IsColliderEnabled(gameObject); }
		set
		{
			Collider c = NGUITools.Existing<Collider>(gameObject);
			if (c != null) c.enabled = value;
			else enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick, gameObject);
	}
}
