using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicController : MonoBehaviour
{
		static MusicController instance;

		float prevSoundsVolume;

		public static MusicController GetInstance()
		{
				return instance;
		}

		void Awake()
		{
				AudioSource audioSource = GetComponent<AudioSource>();
				// Music ignores AudioListener.volume, so zeroing that on focus loss silences the
				// other sounds only. Music is muted separately.
				audioSource.ignoreListenerVolume = true;
		
				// Only the first instance survives scene loads. Any later copy destroys itself.
				if(instance != null && instance != this)
				{
						GameObject.Destroy(gameObject);
						
						return;
				}
				
				instance = this;
				GameObject.DontDestroyOnLoad(gameObject);
		}
		
		void Update()
		{
				// The setting is divided by ten, so a setting of 7 gives volume 0.7.
				audio.volume = SettingsManager.musicVolume / 10f;
		}
		
		void OnApplicationFocus(bool focusStatus)
		{
				if(focusStatus)
				{
						// Only a volume kept at a focus loss is given back; a gain with no loss
						// before it leaves the volume as it is.
						if(audio.mute)
						{
								AudioListener.volume = prevSoundsVolume;
						}
						audio.mute = false;
				}else
				{
						audio.mute = true;
						prevSoundsVolume = AudioListener.volume;
						AudioListener.volume = 0;
				}
		}
}
