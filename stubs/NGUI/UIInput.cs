// Stand-in for NGUI's UIInput: a text field holding its value and showing it (or its default
// text) on its label. `type NAME TEXT` types into it: each character passes onValidate as a key
// press would. Submit runs onSubmit (what the Enter key does).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour, IShown, ITypeTarget
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	static UIInput selection;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public OnValidate onValidate;

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText;
	int mCursor;

	void Awake()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
		UpdateLabel();
	}

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			mCursor = mValue.Length;
			UpdateLabel();
		}
	}

	public string defaultText
	{
		get { return mDefaultText ?? ""; }
		set { mDefaultText = value; UpdateLabel(); }
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value) selection = this;
			else if (selection == this) selection = null;
			UpdateLabel();
		}
	}

	public int cursorPosition
	{
		get { return mCursor; }
		set { mCursor = System.Math.Max(0, System.Math.Min(value, mValue.Length)); }
	}

	public void RemoveFocus() { isSelected = false; }

	public void Submit()
	{
		if (NGUITools.GetActive(this)) EventDelegate.Execute(onSubmit);
	}

	void OnDisable()
	{
		if (selection == this) selection = null;
	}

	void UpdateLabel()
	{
		if (label == null) return;
		label.text = string.IsNullOrEmpty(mValue) && !isSelected ? defaultText : mValue;
	}

	public string Shown() { return mValue; }

	public void TypeText(string text)
	{
		isSelected = true;
		string typed = "";
		foreach (char c in text ?? "")
		{
			char ch = onValidate != null ? onValidate(typed, typed.Length, c) : c;
			if (ch != 0) typed += ch;
		}
		value = typed;
		isSelected = false;
	}
}
