// Stand-in for the Unity engine (UnityEngine): animation. Nothing moves; Animator keeps its
// parameters, the legacy Animation keeps the play state of its (blank, length 0) clips.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class RuntimeAnimatorController : Object {}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;
		string state;

		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		// No state machine consumes a trigger, so it stays set until reset.
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		public bool playAutomatically = true;

		/// <summary>The state of a clip; the scene's animation had its clips, so a name gives a blank clip.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) { s = new AnimationState { name = name }; states[name] = s; }
				return s;
			}
		}

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }

		public bool Play() { return false; }
		public bool Play(string animation)
		{
			foreach (AnimationState o in states.Values) o.enabled = false;
			AnimationState s = this[animation];
			s.enabled = true; s.time = 0f; s.weight = 1f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) { s.enabled = false; s.time = 0f; } }

		protected internal override void EngineUpdate()
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if ((m == WrapMode.Default || m == WrapMode.Once) && s.time >= s.length) { s.enabled = false; s.time = 0f; }
			}
		}
	}
}
