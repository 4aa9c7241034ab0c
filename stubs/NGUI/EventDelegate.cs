// Stand-in for the NGUI UI package: EventDelegate, the callback lists behind onClick, onChange and
// onFinished. A delegate names a method of a target script and calls it by name through reflection,
// non-public ones too, as the inspector-wired events do.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback mCallback;

	public EventDelegate() {}
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	/// <summary>Calls the method; a method with parameters gets their default values. False if there is nothing to call.</summary>
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		MethodInfo found = null;
		for (Type t = target.GetType(); t != null && found == null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == methodName && (found == null || m.GetParameters().Length == 0)) found = m;
			}
		}
		if (found == null) { Debug.LogError("Could not find method '" + methodName + "' on " + target.GetType()); return false; }
		ParameterInfo[] ps = found.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
		try { found.Invoke(target, args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	bool Same(EventDelegate o) { return o != null && (mCallback != null ? mCallback == o.mCallback : o.mCallback == null && target == o.target && methodName == o.methodName); }

	/// <summary>Runs every delegate of the list in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
			if (i >= list.Count) break;
			if (list[i] == del) ++i;
		}
	}

	/// <summary>Runs the list with current (a control's static current) set to sender, then puts back the one before.</summary>
	internal static void Execute<T>(List<EventDelegate> list, ref T current, T sender)
	{
		T before = current;
		current = sender;
		try { Execute(list); }
		finally { current = before; }
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		foreach (EventDelegate d in list) if (ev.Same(d)) return;
		list.Add(ev);
	}
}
