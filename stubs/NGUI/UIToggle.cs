// Stand-in for NGUI's UIToggle (and its base UIWidgetContainer): an on/off state. Toggles sharing
// a non-zero group are exclusive: turning one on turns the others off, and a tap cannot turn off
// the one that is on. Before Start the value is the starting state (startsActive).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIToggle : UIWidgetContainer, IShown
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;

	bool mIsActive;
	bool mStarted;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		Set(startsActive);
	}

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	void Set(bool state)
	{
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != null && t != this && t.group == group && t.mIsActive) t.Set(false);
		mIsActive = state;
	}

	void OnClick()
	{
		if (enabled && NGUITools.IsColliderEnabled(gameObject)) value = !value;
	}

	public string Shown() { return value ? "on" : "off"; }
}
