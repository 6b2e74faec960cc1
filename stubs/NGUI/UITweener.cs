// Stand-in for NGUI's tweens (UITweener and TweenPosition, TweenAlpha, TweenHeight, TweenColor,
// TweenScale): an enabled tween moves its value from `from` to `to` over `duration` seconds of the
// engine's frames, after `delay`; a Once tween then stops and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mElapsed;

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = mElapsed - delay;
		if (t < 0f) return;
		float f = duration > 0f ? t / duration : 1f;
		if (f < 1f) Sample(f);
		else
		{
			Sample(1f);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void PlayForward() { enabled = true; }

	public void ResetToBeginning()
	{
		mElapsed = 0f;
		Sample(0f);
	}

	/// <summary>Applies the value at factor (0: from, 1: to).</summary>
	protected abstract void Sample(float factor);

	protected static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float f)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Lerp(from, to, f);
	}
}

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.height = (int)System.Math.Round(Lerp(from, to, f));
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f), Lerp(from.b, to.b, f), Lerp(from.a, to.a, f));
	}
}
