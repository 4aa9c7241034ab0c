// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (coroutines),
// Coroutine and the yield instructions. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject go;
		internal bool awoken, started, filled;
		internal System.Reflection.MethodInfo[] loop;

		// Components made by AddComponent know their object already in their constructor.
		public Component() { go = Engine.creating; }

		public GameObject gameObject { get { return go; } }
		internal void Attach(GameObject g) { go = g; }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }

		// Unity 4's shortcut properties: the object's component of that kind.
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool live; // OnEnable sent and OnDisable not yet

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && awoken && !dead && gameObject.activeInHierarchy)
				{
					if (value) Engine.Enable(mb); else Engine.Disable(mb);
				}
			}
		}

		/// <summary>Called by the frame loop each frame on enabled, active Behaviours that are not scripts.</summary>
		protected internal virtual void EngineUpdate() {}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
		Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			object routine;
			if (!Engine.Call(this, methodName, value, hasValue, out routine) || !(routine is IEnumerator))
			{
				Engine.Error("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)routine);
		}
	}

	public class YieldInstruction {}

	/// <summary>A running coroutine: a stack of iterators (nested ones on top) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
		internal object wait;     // null: next frame; WaitForSeconds, WaitForEndOfFrame, Coroutine, or an object with isDone
		internal double until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {}
}
