/*
 * Creates one audio source per sound-effect prefab at startup and plays or changes the pitch of
 * each by index, unless sound effects were muted in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AudioManager : MonoBehaviour {
	public GameObject[] soundFX ; 
	public AudioSource[] soundFXSource ; 
	public bool muteSound ; 
	public virtual void Awake () {
		muteSound = PlayerPrefs.GetInt("MuteSoundFX", 0) != 0;
		// When sound is muted at startup, no sources are created, and every method below checks
		// muteSound before using an index. soundFXSource needs at least as many slots as soundFX.
		if(muteSound == false)	 {
			for(int i = 0; i < soundFX.Length; i++) {
				GameObject soundFXObj = Instantiate(soundFX[i], Vector3.zero, Quaternion.identity) as GameObject;
				soundFXObj.name = soundFX[i].name;
				soundFXSource[i] = (AudioSource)soundFXObj.GetComponent(typeof(AudioSource));
				soundFXSource[i].mute = muteSound;					
			}		
		}
	}
	
	public virtual IEnumerator PlaySound(int numOfSound) {
		if (!muteSound) soundFXSource[numOfSound].PlayOneShot(soundFXSource[numOfSound].clip);
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	public virtual void RandomPitchRate(int numOfSound , float minPitch , float maxPitch ) {
		if (!muteSound) soundFXSource[numOfSound].pitch = UnityEngine.Random.Range(minPitch , maxPitch);
	}
	/// <summary>
	/// Any rate other than 1 is added to the current pitch, so 1.0 plus 0.1 gives 1.1. A rate of
	/// exactly 1 resets the pitch to 1.
	/// </summary>
	public virtual void IncreasePitchRate(int numOfSound , float rate ) {
		if (!muteSound) {
			if (rate != 1) soundFXSource[numOfSound].pitch = soundFXSource[numOfSound].pitch + rate;
			else soundFXSource[numOfSound].pitch = rate;
		}
	}
	public virtual void Main () {
	}
}
