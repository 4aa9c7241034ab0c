// Stand-in for iTween (the tweening package): the static calls the scripts make (Hash, MoveTo,
// RotateTo, RotateAdd, ValueTo). Each call adds an iTween component to the target, which runs the
// tween in its Update over "time" after "delay" (scaled time), then sends "oncomplete". A new tween
// of the same kind on the same object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad, easeOutExpo }

	string kind;
	Hashtable args;
	bool started, done;
	float elapsed, duration, delay, lastFactor;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotateadd", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind && !old.done)
			{
				old.done = true;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.duration = tween.Arg("time") != null ? Convert.ToSingle(tween.Arg("time")) : 1f;
		tween.delay = tween.Arg("delay") != null ? Convert.ToSingle(tween.Arg("delay")) : 0f;
	}

	// Keys are matched without regard to case ("easetype" and "easeType" both work).
	object Arg(string key)
	{
		foreach (DictionaryEntry entry in args)
			if (string.Equals(entry.Key as string, key, StringComparison.OrdinalIgnoreCase))
				return entry.Value;
		return null;
	}

	bool IsLocal { get { return Arg("islocal") is bool && (bool)Arg("islocal"); } }

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started)
		{
			started = true;
			Begin();
		}
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Apply(Ease(t));
		if (t >= 1f) Complete();
	}

	void Begin()
	{
		switch (kind)
		{
			case "move":
				from = IsLocal ? transform.localPosition : transform.position;
				to = (Vector3)Arg("position");
				break;
			case "rotate":
				from = IsLocal ? transform.localEulerAngles : transform.eulerAngles;
				Vector3 target = Arg("rotation") != null ? (Vector3)Arg("rotation") : from;
				// Each angle turns the short way round.
				to = from + new Vector3(Mathf.DeltaAngle(from.x, target.x), Mathf.DeltaAngle(from.y, target.y), Mathf.DeltaAngle(from.z, target.z));
				break;
			case "rotateadd":
				to = (Vector3)Arg("amount");
				break;
			case "value":
				from = new Vector3(Convert.ToSingle(Arg("from")), 0f, 0f);
				to = new Vector3(Convert.ToSingle(Arg("to")), 0f, 0f);
				break;
		}
	}

	void Apply(float f)
	{
		Vector3 current = from + (to - from) * f;
		switch (kind)
		{
			case "move":
				if (IsLocal) transform.localPosition = current;
				else transform.position = current;
				if (Arg("looktarget") != null) transform.LookAt((Vector3)Arg("looktarget"));
				break;
			case "rotate":
				if (IsLocal) transform.localEulerAngles = current;
				else transform.eulerAngles = current;
				break;
			case "rotateadd":
				// Added a step at a time, so other scripts may turn the object meanwhile.
				transform.Rotate(to * (f - lastFactor));
				lastFactor = f;
				break;
			case "value":
				if (Arg("onupdate") != null) gameObject.SendMessage((string)Arg("onupdate"), current.x, SendMessageOptions.DontRequireReceiver);
				break;
		}
	}

	void Complete()
	{
		done = true;
		Destroy(this);
		if (Arg("oncomplete") != null)
		{
			GameObject receiver = Arg("oncompletetarget") as GameObject ?? gameObject;
			receiver.SendMessage((string)Arg("oncomplete"), SendMessageOptions.DontRequireReceiver);
		}
	}

	// The default curve is easeOutExpo; the end of the tween lands exactly on the target.
	float Ease(float t)
	{
		if (t >= 1f) return 1f;
		object ease = Arg("easetype");
		if (ease is EaseType && (EaseType)ease == EaseType.easeInOutQuad)
			return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		return 1f - Mathf.Pow(2f, -10f * t);
	}
}
