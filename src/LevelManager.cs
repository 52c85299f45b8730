using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

/// <summary>
/// Holds the number of the level a main menu level button stands for; set by InstantiateLevelObj.
/// </summary>
public class LevelManager : MonoBehaviour{

	public int levelNum;
	
}
