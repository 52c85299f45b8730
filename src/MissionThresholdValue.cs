using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

/// <summary>
/// Holds the threshold of one mission panel; set by MissionsBoardManager.
/// </summary>
public class MissionThresholdValue : MonoBehaviour{

	public int missionThresholdValue;
	
}
