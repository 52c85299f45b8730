using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

/// <summary>
/// Holds the level's star values and their thresholds, read by MissionsBoardManager through the
/// "scoreManager" tag.
/// </summary>
public class ScoreManager : MonoBehaviour{

	public float star_1;
	public float star_2;
	public float star_3;
	
	public int star_1_Threshold;
	public int star_2_Threshold;
	public int star_3_Threshold;
	
}
