// Stand-in for the NGUI UI package: the tweens. A tween runs while enabled, from its tweenFactor 0 (from)
// to 1 (to) over duration seconds after delay, in unscaled time, and applies its value each frame. At the
// end it disables itself and runs onFinished with UITweener.current set to it. A new tween is disabled,
// as the scenes keep theirs until something plays them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut, BounceIn }

	public static UITweener current;

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[NonSerialized] bool mStarted, mReverse;
	[NonSerialized] float mStartTime, mLast, mFactor;

	static UITweener() { Host.Resetting += () => current = null; }
	protected UITweener() { enabled = false; }

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	public AnimationOrTween.Direction direction { get { return mReverse ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

	protected void OnEnable() { mLast = RealTime.time; }
	protected void Start() { Step(); }
	protected void Update() { Step(); }

	void Step()
	{
		float now = RealTime.time;
		if (!mStarted) { mStarted = true; mStartTime = now + delay; mLast = now; }
		float from = Mathf.Max(mLast, mStartTime);
		mLast = now;
		if (now < mStartTime) return;
		float amount = duration > 0f ? 1f / duration : 1000f;
		mFactor += (mReverse ? -amount : amount) * (now - from);
		if (duration > 0f && (mReverse ? mFactor > 0f : mFactor < 1f)) { Sample(mFactor, false); return; }
		mFactor = mReverse ? 0f : 1f;
		Sample(mFactor, true);
		enabled = false;
		EventDelegate.Execute(onFinished, ref current, this);
	}

	public void Play(bool forward)
	{
		mReverse = !forward;
		enabled = true;
		Step();
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Plays the other way from where it is (forward from the start).</summary>
	public void Toggle()
	{
		mReverse = mFactor > 0f ? !mReverse : false;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, the delay to wait again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mReverse ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		if (method == Method.EaseInOut) f = f - Mathf.Sin(f * 2f * Mathf.PI) / (2f * Mathf.PI);
		else if (method == Method.BounceIn) f = 1f - Bounce(1f - f);
		OnUpdate(f, isFinished);
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from * (1f - f) + to * f; }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from * (1f - f) + to * f; }
}

/// <summary>Tweens the local rotation through the Euler angles from and to.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f, bool isFinished) { transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f); }
}

/// <summary>Tweens the alpha of the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f, bool isFinished)
	{
		UIRect[] rects = GetComponents<UIRect>();
		if (rects.Length > 0) rects[0].alpha = from * (1f - f) + to * f;
	}
}

/// <summary>Tweens the height of the widget on its object.</summary>
public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate(float f, bool isFinished) { GetComponent<UIWidget>().height = Mathf.RoundToInt(from * (1f - f) + to * f); }
}
