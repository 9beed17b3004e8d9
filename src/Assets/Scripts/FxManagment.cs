/*
 * Plays athlete sound effects through a small pool of AudioSources created at start, picking a
 * random clip from the requested category and handing the source to SoundManager. Each request
 * takes the first idle source; when every source is busy the sound is skipped rather than cutting
 * one off.
 */
using UnityEngine;

public class FxManagment : MonoBehaviour {

	public AudioClip[] au_Jadeos;
	public AudioClip[] au_Protestas;
	public AudioClip[] au_Running;

	public AudioSource[] audioPlayers;

	public AudioSource fallSound;
	public int emitterAmount;

	// Use this for initialization
	void Start () { 
		// Replaces any inspector-assigned array; emitterAmount sets how many sounds can overlap,
		// and with zero every Play call except the fall sound is skipped.
		audioPlayers = new AudioSource[emitterAmount];
		for(int i = 0; i < audioPlayers.Length; i++){	
			audioPlayers[i] = gameObject.AddComponent<AudioSource>();
			audioPlayers[i].minDistance = 4.0f;			
		}
	}

	public void PlayJadeo(){
		AudioSource au = getFreePlayer();
		if(au == null){
			Log.D("Todos los canales de audio estan ocupados, omito el sonido");
			return;
		}			
		au.clip = au_Jadeos[Random.Range (0,au_Jadeos.Length)];
		SoundManager.Instance.playSFX(au);
	}
	public void PlayProtesta(){
		AudioSource au = getFreePlayer();
		if(au == null){
			Log.D("Todos los canales de audio estan ocupados, omito el sonido");
			return;
		}		
		au.clip = au_Protestas[Random.Range (0,au_Protestas.Length)];

		SoundManager.Instance.playSFX(au);
	}
	public void PlayStep(){
		AudioSource au = getFreePlayer();
		if(au == null){
			Log.D("Todos los canales de audio estan ocupados, omito el sonido");
			return;
		}			
		au.clip = au_Running[Random.Range (0,au_Running.Length)];
		SoundManager.Instance.playSFX(au);
	}

	/// <summary>
	/// Uses its own assigned source, so it does not go through the pool or its busy check.
	/// </summary>
	public void PlayFallSound(){
		SoundManager.Instance.playSFX(fallSound);
	}

	private AudioSource getFreePlayer(){
		for(int i = 0; i < audioPlayers.Length; i++){
			if(!audioPlayers[i].isPlaying){
				return audioPlayers[i];
			}
		}
		return null;
	}
	
}
