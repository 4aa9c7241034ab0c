// Stand-in for the Unity engine (UnityEngine): animation. Nothing moves; Animator keeps its
// parameters, the legacy Animation keeps the play state of its (blank, length 0) clips.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object {}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController;

		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		// No state machine consumes a trigger, so it stays set (GetBool reads it).
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public class AnimationState
	{
		public float length;
		internal float time;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The state of a clip; the scene's animation had its clips, so a name gives a blank clip.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) { s = new AnimationState(); states[name] = s; }
				return s;
			}
		}

		// Plays the clip once from its start, stopping the others.
		public bool Play(string animation)
		{
			foreach (AnimationState o in states.Values) o.playing = false;
			AnimationState s = this[animation];
			s.playing = true; s.time = 0f;
			return true;
		}
		public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) { s.playing = false; s.time = 0f; } }

		protected internal override void EngineUpdate()
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += Time.deltaTime;
				if (s.time >= s.length) { s.playing = false; s.time = 0f; }
			}
		}
	}
}
