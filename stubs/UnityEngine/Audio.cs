// Stand-in for the Unity engine (UnityEngine): sound. Nothing is heard; clips are blank (length 0)
// and a source keeps its play state: playing from Play until Stop, or until a clip that does not
// loop has run its length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public bool ignoreListenerVolume;
		bool playing;
		float delay, time;
		bool oneShot;

		public bool isPlaying { get { return playing; } }

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay)
		{
			if (clip == null) return;
			playing = true; time = 0f; this.delay = delay;
		}
		public void Stop() { playing = false; time = 0f; }

		/// <summary>Plays a clip once at a point: a new object "One shot audio" with a source, which goes
		/// when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.oneShot = true;
			s.Play();
		}

		protected internal override void EngineUpdate()
		{
			if (!playing) return;
			float dt = Time.deltaTime;
			if (delay > 0f) { delay -= dt; return; }
			time += dt;
			float length = clip != null ? clip.length : 0f;
			if (time >= length)
			{
				if (loop && length > 0f) time %= length;
				else if (!loop) { playing = false; time = 0f; if (oneShot) Object.Destroy(gameObject); }
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
