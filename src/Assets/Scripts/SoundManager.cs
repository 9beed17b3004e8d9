using UnityEngine;
using System.Collections;

// The game's music and interface sounds, kept across scenes; the volumes are kept in SaveData.
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	//Music
	//--------
	public AudioSource menuMusic;
	public AudioSource characterMenuMusic;
	public AudioSource gameMusic;
	public AudioSource standsMusic;

	//Effects
	//--------
	public AudioSource winSFX;
	public AudioSource buttonSFX;
	public AudioSource buttonBackSFX;
	public AudioSource buttonAcceptSFX;
	public AudioSource cameraSFX;

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}

	private AudioSource[] allMusic () {
		return new AudioSource[] { menuMusic, characterMenuMusic, gameMusic, standsMusic };
	}

	// stops the music playing and plays this one (left playing if it already is)
	public void playMusic (AudioSource music) {
		foreach (AudioSource other in allMusic ()) {
			if (other != null && other != music) {
				other.Stop ();
			}
		}
		music.volume = volumeMusic ();
		if (!music.isPlaying) {
			music.Play ();
		}
	}

	public void playSFX (AudioSource sfx) {
		sfx.volume = volumeSound ();
		sfx.Play ();
	}

	public void playButtonSFX () {
		playSFX (buttonSFX);
	}

	public void playCameraSFX () {
		playSFX (cameraSFX);
	}

	// the Async ones play on the next frame: the button's own work (often a scene change) goes first
	public void playButtonSFXAsync () {
		StartCoroutine (playSFXNextFrame (buttonSFX));
	}

	public void playButtonBackSFXAsync () {
		StartCoroutine (playSFXNextFrame (buttonBackSFX));
	}

	public void playButtonAcceptSFXAsync () {
		StartCoroutine (playSFXNextFrame (buttonAcceptSFX));
	}

	private IEnumerator playSFXNextFrame (AudioSource sfx) {
		yield return null;
		playSFX (sfx);
	}

	public float volumeMusic () {
		return SaveData.Instance.MusicVolume;
	}

	public float volumeSound () {
		return SaveData.Instance.SFXVolume;
	}

	public void volumeMusicChanged (float volume) {
		SaveData.Instance.MusicVolume = volume;
		SaveData.Instance.Save ();
		foreach (AudioSource music in allMusic ()) {
			if (music != null) {
				music.volume = volume;
			}
		}
	}

	public void volumeSFxChanged (float volume) {
		SaveData.Instance.SFXVolume = volume;
		SaveData.Instance.Save ();
	}
}
