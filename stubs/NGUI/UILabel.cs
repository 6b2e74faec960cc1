// Stand-in for NGUI's UILabel (and NGUIText.Alignment): holds its text and text settings. A label
// that resizes (ResizeHeight, ResizeFreely) measures its text as fontSize-wide characters, so the
// size callers read back follows the text. `show` prints the text without NGUI's colour tags.
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget, IShown
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	static readonly Regex Tags = new Regex(@"\[(?:[0-9a-fA-F]{6}|-|/?[bisuc]|/?url[^\]]*)\]");

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] bool mMultiline = true;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	public string text { get { return mText; } set { mText = value ?? ""; Measure(); } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; Measure(); } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Measure(); } }
	public bool multiLine { get { return mMultiline; } set { mMultiline = value; Measure(); } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }

	public override void SetDimensions(int w, int h)
	{
		base.SetDimensions(w, h);
		Measure();
	}

	void Measure()
	{
		if (mOverflow != Overflow.ResizeHeight && mOverflow != Overflow.ResizeFreely) return;
		string[] paragraphs = mMultiline ? Tags.Replace(mText, "").Split('\n') : new[] { Tags.Replace(mText, "") };
		int lines = 0, longest = 0;
		foreach (string p in paragraphs)
		{
			longest = System.Math.Max(longest, p.Length);
			int wide = p.Length * mFontSize;
			lines += mOverflow == Overflow.ResizeFreely || mWidth <= 0 ? 1 : System.Math.Max(1, (wide + mWidth - 1) / mWidth);
		}
		if (mOverflow == Overflow.ResizeFreely) mWidth = System.Math.Max(2, longest * mFontSize);
		mHeight = lines * mFontSize;
	}

	public string Shown() { return Tags.Replace(mText, ""); }
}
