/*
 * Builds a missions board in Awake. It reads three star values from the ScoreManager found by tag,
 * loads one mission panel prefab per value from Resources, and stacks them in the order 3, 2, 1.
 * Each panel after the first spawns at the NextMissionSpawnPoint child of the one before, so the
 * board is a nested chain, and each copy gets its threshold through MissionThresholdValue.
 */
using UnityEngine;

public class MissionsBoardManager : MonoBehaviour 
{
	ScoreManager scoreManager;
	
	Transform mission_1_Point;
	Transform mission_2_Point;
	Transform mission_3_Point;
	
	GameObject mission_1_Panel;
	GameObject mission_2_Panel;
	GameObject mission_3_Panel;
	
	

	
	
	public void Awake () 
	{																						
										// Find Score Manager on scene and assign to External Score Manager Variable //			
							//----------------------------------------------------------------------------------// 
		scoreManager = (ScoreManager)GameObject.FindGameObjectWithTag("scoreManager").GetComponent(typeof(ScoreManager));


		
										// Load Missions Panels According To Levels Star Counts //			
							//----------------------------------------------------------------------------------//
		int star_1 = (int)scoreManager.star_1;						
		int star_2 = (int)scoreManager.star_2;						
		int star_3 = (int)scoreManager.star_3;						
										
		// A star value of 3 loads MissionsPanel/Mission_3_Panel; a name with no asset makes
		// Resources.Load return null, and Instantiate then throws.
		string loadedPanel_1 = "MissionsPanel/" + "Mission_" + star_1.ToString() + "_Panel";
		string loadedPanel_2 = "MissionsPanel/" + "Mission_" + star_2.ToString() + "_Panel";
		string loadedPanel_3 = "MissionsPanel/" + "Mission_" + star_3.ToString() + "_Panel";
		
		mission_1_Panel = Resources.Load(loadedPanel_1) as GameObject;
		mission_2_Panel = Resources.Load(loadedPanel_2) as GameObject;
		mission_3_Panel = Resources.Load(loadedPanel_3) as GameObject;				
		

		
		Transform spawnPoint_1 = GameObject.Find("Mission_3_Point").transform;

		Transform createdPoint_1 = InstantiateMissionsPanel(mission_3_Panel, spawnPoint_1, scoreManager.star_3_Threshold);	
		
		// Transform.Find checks direct children only, so every mission prefab needs a top-level
		// NextMissionSpawnPoint child for the chain to continue.
		Transform spawnPoint_2 = createdPoint_1.Find("NextMissionSpawnPoint");

		Transform createdPoint_2 = InstantiateMissionsPanel(mission_2_Panel, spawnPoint_2, scoreManager.star_2_Threshold);	
		
	
	Transform spawnPoint_3 = createdPoint_2.Find("NextMissionSpawnPoint");
		
		InstantiateMissionsPanel(mission_1_Panel, spawnPoint_3, scoreManager.star_1_Threshold);	

		
		
	}
	
	
	
	
	
	/// <summary>
	/// Returns the new instance's transform so the caller can find the next spawn point inside it;
	/// parenting after Instantiate keeps the world position.
	/// </summary>
	public Transform InstantiateMissionsPanel(GameObject missionPanelObj, Transform instantiatedTransform, int thresholdVal)
	{
		GameObject instance = Instantiate(missionPanelObj, instantiatedTransform.position, Quaternion.identity) as GameObject;
		
		MissionThresholdValue missionThresholdValue = (MissionThresholdValue)instance.GetComponent(typeof(MissionThresholdValue));
		missionThresholdValue.missionThresholdValue = thresholdVal;
		
		instance.transform.parent = instantiatedTransform;
		
		return instance.transform;
	}
	
}
