/*
 * Holds the one sound source: SetAudioVolume mutes or unmutes all audio through
 * AudioListener.volume and records it in isMusicMuted, and Play(PACK) puts clip_pack on
 * audioSource and plays it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	private static SoundManager refrence;
	public static bool isMusicMuted;

	public enum E_AUDIO{
		PACK
	}
	public AudioSource audioSource;
	public AudioClip clip_pack;

	void Awake(){
		refrence = this;
	}

	public static void SetAudioVolume(bool _on){
		AudioListener.volume = _on ? 1 : 0;
		isMusicMuted = !_on;
	}

	public static void Play(E_AUDIO _audio){
		if (_audio == E_AUDIO.PACK) {
			refrence.audioSource.clip = refrence.clip_pack;
			refrence.audioSource.Play();
		}
	}
}
