/*
 * On Start, finds the object tagged MusicController and swaps its audio clip for this object's
 * clip, restarting playback only if the clip differs. PlayMusic repeats the same swap later.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
	public AudioClip newAudioClip;
	private GameObject music;
	private void Start ( ) {
		music = GameObject.FindWithTag ( "MusicController" );
		if ( music && music.audio.clip != newAudioClip ) {
			music.audio.clip = newAudioClip;
			music.audio.Play ( );
		}
	}
    public void PlayMusic()
    {
        if (music.audio.clip != newAudioClip)
        {
            music.audio.clip = newAudioClip;
            music.audio.Play();
        }
    }

}
