// Stand-in for NGUI's UIProgressBar and its kinds UISlider and UIScrollBar: a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	[SerializeField] float mValue;

	public float value
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; }
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
