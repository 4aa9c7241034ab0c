// Stand-in for the Unity engine (UnityEngine): sound. Nothing is heard; clips are blank (length 0
// unless set) and a source keeps its play state: playing from Play until Stop, or until a clip that
// does not loop has run its length.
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
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool ignoreListenerVolume;
		public bool playOnAwake = true;
		public float time;
		bool playing;
		bool paused;
		float delay;
		bool oneShot;

		public bool isPlaying { get { return playing && !paused; } }

		public void Play() { Play(0f); }
		public void PlayDelayed(float delay) { Play(delay); }
		void Play(float after)
		{
			if (clip == null) return;
			playing = true; paused = false; time = 0f; delay = after;
		}
		public void PlayOneShot(AudioClip clip) {}
		public void PlayOneShot(AudioClip clip, float volumeScale) {}
		public void Stop() { playing = false; paused = false; time = 0f; }
		public void Pause() { if (playing) paused = true; }

		/// <summary>Plays a clip once at a point: a new object "One shot audio" with a source that goes
		/// when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.oneShot = true;
			s.Play();
		}

		protected internal override void EngineUpdate()
		{
			if (!playing || paused) return;
			float dt = Time.deltaTime;
			if (delay > 0f) { delay -= dt; return; }
			time += dt * pitch;
			if (time >= (clip != null ? clip.length : 0f))
			{
				if (loop && clip != null && clip.length > 0f) time %= clip.length;
				else if (!loop) { playing = false; time = 0f; if (oneShot) Object.Destroy(gameObject); }
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
