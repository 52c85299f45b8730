using System;
using UnityEngine;

/// <summary>
/// Menu audio. Sources are always created, even when muted, so the sound and music toggles can flip
/// mute on them live.
/// </summary>
[Serializable]
public class AudioManagerMenu : MonoBehaviour {
	public GameObject[] soundFX ; 
	public GameObject menuMusic ; 
	public AudioSource[] soundFXSource ; 
	public AudioSource menuMusicSource ; 
	public bool muteSound ; 
	public bool muteMusic ; 
	public virtual void Awake () {
		int i0;
		i0 = default(int);
		muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) == 0? false : true;
		muteMusic = PlayerPrefs.GetInt("MuteMusic", 0) == 0? false : true;
		for(i0 = 0; i0 < soundFX.Length; i0++) {
			GameObject cross = Instantiate(soundFX[i0], Vector3.zero, Quaternion.identity) as GameObject;
			cross.name = soundFX[i0].name;
			// soundFXSource must already have at least soundFX.Length slots.
			soundFXSource[i0] = (AudioSource)cross.GetComponent(typeof(AudioSource));
			soundFXSource[i0].mute = muteSound;			
		}			
		GameObject copy  = Instantiate(menuMusic, Vector3.zero, Quaternion.identity) as GameObject;
		menuMusicSource = (AudioSource)copy.GetComponent(typeof(AudioSource));	
		menuMusicSource.mute = muteMusic;
	}
	
	public virtual void MuteSoundFX () {
		muteSound = !muteSound;
		for(int numOfSound = 0; numOfSound < soundFXSource.Length; numOfSound++) { 
			soundFXSource[numOfSound].mute = muteSound;
		} 	
		int intMute;
		intMute = default(int);
		// The value is stored as 1 when muted, 0 otherwise, matching how Awake reads it.
		intMute = !muteSound? 0 : 1;
		PlayerPrefs.SetInt("MuteSoundFX", intMute);
	}
	public virtual void MuteMusic () {
		muteMusic = !muteMusic;
		menuMusicSource.mute = muteMusic;
		int intMute;
		intMute = default(int);
		intMute = !muteMusic? 0 : 1;
		PlayerPrefs.SetInt("MuteMusic", intMute);
	}
	public virtual void Main () {
	}
}
