/*
 * Loads the MainMenu scene asynchronously when this object starts, waiting until done.
 */
using UnityEngine;
using System.Collections;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

public class LoadingManager : MonoBehaviour{

	public IEnumerator Start(){
		var async = Application.LoadLevelAsync("MainMenu");
		yield return async;
	}
}
