/*
 * Creates the menu sound effects and music from prefabs and lets the player mute each one
 * separately. The choices are saved to PlayerPrefs, and AudioManager also reads the MuteSoundFX
 * key.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManagerMenu : MonoBehaviour {
	public GameObject[] soundFX ; 
	public GameObject menuMusic ; 
	public AudioSource[] soundFXSource ; 
	public AudioSource menuMusicSource ; 
	public bool muteSound ; 
	public bool muteMusic ; 
	public virtual void Awake () {
		muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) != 0;
		muteMusic = PlayerPrefs.GetInt("MuteMusic", 0) != 0;
		// Unlike in AudioManager, the sources are always created and only muted, so the toggles
		// below can unmute them later. soundFXSource needs a slot for each prefab.
		for(int i = 0; i < soundFX.Length; i++) {
			GameObject soundFXObj = Instantiate(soundFX[i], Vector3.zero, Quaternion.identity) as GameObject;
			soundFXObj.name = soundFX[i].name;
			soundFXSource[i] = (AudioSource)soundFXObj.GetComponent(typeof(AudioSource));
			soundFXSource[i].mute = muteSound;			
		}			
		GameObject menuMusicObj = Instantiate(menuMusic, Vector3.zero, Quaternion.identity) as GameObject;
		menuMusicSource = (AudioSource)menuMusicObj.GetComponent(typeof(AudioSource));	
		menuMusicSource.mute = muteMusic;
	}
	
	public virtual void MuteSoundFX () {
		muteSound = !muteSound;
		for(int numOfSound = 0; numOfSound < soundFXSource.Length; numOfSound++) { 
			soundFXSource[numOfSound].mute = muteSound;
		} 	
		// Saved as 1 when muted and 0 when not, matching how Awake reads the key.
		int intMute = !muteSound? 0 : 1;
		PlayerPrefs.SetInt("MuteSoundFX", intMute);
	}
	public virtual void MuteMusic () {
		muteMusic = !muteMusic;
		menuMusicSource.mute = muteMusic;
		int intMute = !muteMusic? 0 : 1;
		PlayerPrefs.SetInt("MuteMusic", intMute);
	}
	public virtual void Main () {
	}
}
