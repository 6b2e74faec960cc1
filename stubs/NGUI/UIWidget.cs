// Stand-in for NGUI's UIWidget and its sprite kinds (UIBasicSprite, UISprite, UITexture): a
// rectangle centred on its transform with a size and a colour; sprites keep their sprite name, fill
// amount and texture. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
	public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }

	public virtual void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	/// <summary>left, bottom, right, top of the widget in its own space.</summary>
	public Vector4 drawingDimensions
	{
		get { return new Vector4(-mWidth * 0.5f, -mHeight * 0.5f, mWidth * 0.5f, mHeight * 0.5f); }
	}
}

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] float mFillAmount = 1f;
	[SerializeField] bool mInvert;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : value > 1f ? 1f : value; }
	}

	public bool invert { get { return mInvert; } set { mInvert = value; } }
}

public class UISprite : UIBasicSprite, IShown
{
	[SerializeField] string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	// The picture's name is what a sprite shows (icons tell states: collected, selected, arrows), and how much
	// of it is filled when not all (a half star).
	public string Shown()
	{
		return fillAmount < 1f ? mSpriteName + " " + System.Math.Round(fillAmount * 100) + "%" : mSpriteName;
	}
}

public class UITexture : UIBasicSprite, IShown
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public string Shown()
	{
		return mTexture != null && !string.IsNullOrEmpty(mTexture.name) ? mTexture.name : "blank";
	}
}
