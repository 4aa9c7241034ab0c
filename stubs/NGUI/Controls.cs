// Stand-in for the NGUI UI package: the controls that answer clicks (UIButton, UIButtonMessage,
// UIButtonOffset, UIToggle, UIProgressBar/UISlider, UIInput, UIEventTrigger) and UICamera. A click
// arrives as the messages OnPress(true), OnPress(false) and OnClick (Host.Click sends them).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	[SerializeField] string mNormalSprite = "";
	public string hoverSprite = "";
	public string pressedSprite = "";
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[NonSerialized] bool mInit, mOff;
	[NonSerialized] Color mDefaultColor;
	[NonSerialized] UIWidget mWidget;

	// The colours and the sprite are those of the tween target (this object when none is set).
	void Init()
	{
		if (mInit) return;
		mInit = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget[] ws = tweenTarget.GetComponents<UIWidget>();
		mWidget = ws.Length > 0 ? ws[0] : null;
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
		if (string.IsNullOrEmpty(mNormalSprite) && mWidget is UISprite) mNormalSprite = ((UISprite)mWidget).spriteName;
	}

	void Awake() { Init(); }

	public Color defaultColor { get { Init(); return mDefaultColor; } set { Init(); mDefaultColor = value; } }

	public string normalSprite
	{
		get { Init(); return mNormalSprite; }
		set { Init(); mNormalSprite = value; if (isEnabled) SetSprite(value); }
	}

	/// <summary>Off: clicks do nothing. The object's collider follows, as the UI camera only hits enabled colliders.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider[] cs = GetComponents<Collider>();
			return cs.Length > 0 ? cs[0].enabled : !mOff;
		}
		set
		{
			Collider[] cs = GetComponents<Collider>();
			if (cs.Length > 0) cs[0].enabled = value;
			mOff = !value;
			Init();
			SetSprite(mNormalSprite);
		}
	}

	// Off with no collider to turn off: the UI camera passes it over all the same (UICamera.Receives).
	internal bool off { get { return mOff; } }

	void SetSprite(string sprite)
	{
		if (!string.IsNullOrEmpty(sprite) && mWidget is UISprite) ((UISprite)mWidget).spriteName = sprite;
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick, ref current, this);
	}
}

/// <summary>Sends functionName to the target (its own object when none) with the clicked object as the argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName = "";

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Moves the button by the pressed offset while it is held down.</summary>
public class UIButtonOffset : MonoBehaviour
{
	public Vector3 pressed = new Vector3(2f, -2f, 0f);
	[NonSerialized] Vector3 mPos;
	[NonSerialized] bool mStarted;

	void Start() { if (!mStarted) { mStarted = true; mPos = transform.localPosition; } }

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Start();
		transform.localPosition = isPressed ? mPos + pressed : mPos;
	}
}

/// <summary>A check box or, with a group number, a radio button. onChange runs (with current set) each time
/// the value changes, and once when it starts.</summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public bool instantTween;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[NonSerialized] bool mIsActive = true;
	[NonSerialized] bool mStarted;

	static UIToggle() { Host.Resetting += () => { list.Clear(); current = null; }; }

	/// <summary>A grouped toggle that cannot be none is only turned off by another of its group turning on.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted || group == 0 || value || optionCanBeNone) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (!mStarted) { startsActive = state; return; }
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle t in list.ToArray()) if (t != null && t != this && t.group == group) t.Set(false);
		}
		mIsActive = state;
		EventDelegate.Execute(onChange, ref current, this);
	}
}

/// <summary>A value from 0 to 1. onChange runs, with current set, when the value changes after the bar
/// has started, and once when it starts.</summary>
public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;
	[NonSerialized] bool mStarted;

	static UIProgressBar() { Host.Resetting += () => current = null; }

	public float value
	{
		get { return mValue; }
		set
		{
			float before = mValue;
			mValue = Mathf.Clamp01(value);
			if (mStarted && before != mValue) Notify();
		}
	}

	protected void Start()
	{
		mStarted = true;
		Notify();
	}

	void Notify() { EventDelegate.Execute(onChange, ref current, this); }
}

public class UISlider : UIProgressBar {}

/// <summary>A text field: setting value runs onChange, with current set, when the text changes.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mValue = "";

	static UIInput() { Host.Resetting += () => current = null; }

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange, ref current, this);
		}
	}
}

/// <summary>Runs its lists, with current set, on the messages the UI camera sends.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	static UIEventTrigger() { Host.Resetting += () => current = null; }

	void OnPress(bool pressed) { if (pressed) EventDelegate.Execute(onPress, ref current, this); }
	void OnClick() { EventDelegate.Execute(onClick, ref current, this); }
}

/// <summary>The camera that turns the pointer into UI messages. Disabled, or with an eventReceiverMask
/// that leaves out an object's layer, it sends that object nothing.</summary>
public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	public LayerMask eventReceiverMask = -1;

	static UICamera() { Host.Resetting += () => list.Clear(); }

	void Awake() { list.Add(this); }
	void OnDestroy() { list.Remove(this); }

	/// <summary>The camera of the first enabled UI camera.</summary>
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in list) if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c.GetComponent<Camera>();
			return null;
		}
	}

	/// <summary>For Host.Click: whether a click on the object gets through. Where UI cameras exist, one of them
	/// must be enabled and take the object's layer; an object scaled to nothing (it or a parent at zero
	/// width or height, as a closed window is) is not there to hit; an object with colliders needs an
	/// enabled one, and one without needs no UIButton turned off by isEnabled.</summary>
	internal static bool Receives(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (t.localScale.x == 0f || t.localScale.y == 0f) return false;
		}
		bool any = false, taken = false;
		foreach (UICamera c in list)
		{
			if (c == null) continue;
			any = true;
			if (c.enabled && c.gameObject.activeInHierarchy && (c.eventReceiverMask.value & (1 << go.layer)) != 0) taken = true;
		}
		if (any && !taken) return false;
		Collider[] cs = go.GetComponents<Collider>();
		if (cs.Length > 0) return Array.Exists(cs, c => c.enabled);
		return !Array.Exists(go.GetComponents<UIButton>(), b => b.off);
	}
}
