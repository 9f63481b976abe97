// Stand-in for NGUI's tweens: linear, driven by Update from Time.deltaTime after the delay. A Once
// tween ends on its last value, disables itself and runs onFinished; a PingPong one goes on.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor, mDirection = 1f, mStartTime;
	bool mStarted;

	void Start() { Update(); }
	void OnDisable() { mStarted = false; }

	void Update()
	{
		// Always reads Time.deltaTime, whereas NGUI's tweeners by default step on unscaled time
		// and so keep running when Time.timeScale is 0.
		float delta = Time.deltaTime;
		if (!mStarted) { delta = 0f; mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		mFactor += duration == 0f ? mDirection : mDirection * delta / duration;
		if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor);
	}

	/// <summary>
	/// Maps the factor linearly, whereas NGUI passes it through the tween's method and
	/// animationCurve first.
	/// </summary>
	void Sample(float factor) { OnUpdate(Mathf.Clamp01(factor)); }
	/// <summary>Applies the value at factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);
	protected static float Lerp(float from, float to, float f) { return from * (1f - f) + to * f; }

	public void ResetToBeginning() { mStarted = false; mFactor = mDirection < 0f ? 1f : 0f; Sample(mFactor); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mValue = 1f;
	/// <summary>The alpha of the UIWidget or UIPanel on the same object.</summary>
	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : mValue; }
		set { mValue = value; UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}
	protected override void OnUpdate(float f) { value = Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	Color mValue = Color.white;
	public Color value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mValue; }
		set { mValue = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}
	protected override void OnUpdate(float f)
	{
		value = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f), Lerp(from.b, to.b, f), Lerp(from.a, to.a, f));
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
}
