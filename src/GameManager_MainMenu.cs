using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

/// <summary>
/// Holds only the selected level index for the main menu.
/// </summary>
public class GameManager_MainMenu : MonoBehaviour{

	public int currentLevelIndex;
	
}
