/*
 * Builds the main-menu level select: 30 level buttons, five per panel across six panels. In each
 * world, the first five levels sit in a row above the camera's height and the next five sit in a
 * row below it. Each button is named Level_N and given its level number. It also gets a click
 * sound chosen by its unlock state, and is then parented to its panel.
 */
using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

public class InstantiateLevelObj : MonoBehaviour{

	public GameObject levelObj;
	
	private Transform world_1_First5_Panel;
	private Transform world_1_Second5_Panel;
	private Transform world_2_First5_Panel;
	private Transform world_2_Second5_Panel;
	private Transform world_3_First5_Panel;
	private Transform world_3_Second5_Panel;

	private LevelManager levelManager;
	private Transform mainMenuCamera;

	/// <summary>
	/// Rows sit this far above the camera's y, or this far below it once negated.
	/// </summary>
	private float yOffsetFirstLine = 0.628f;
	private float yOffsetSecondLine = 0.838f;
	private float xOffset = 1.2f;
	private float zOffset = -72.00f;

	public void Awake(){

		world_1_First5_Panel = GameObject.Find("World_1_First5").transform;
		world_1_Second5_Panel = GameObject.Find("World_1_Second5").transform;
		world_2_First5_Panel = GameObject.Find("World_2_First5").transform;
		world_2_Second5_Panel = GameObject.Find("World_2_Second5").transform;
		world_3_First5_Panel = GameObject.Find("World_3_First5").transform;
		world_3_Second5_Panel = GameObject.Find("World_3_Second5").transform;
		
		mainMenuCamera = GameObject.Find("MainMenuCamera").transform;

		var LEVEL_COUNT = 30;
		float startPositionX = -2.4f;

		// Each row restarts at x = -2.4 and steps by 1.2, which gives -2.4, -1.2, 0, 1.2 and 2.4
		// for its five buttons.
		for(var i = 1;i<6;i++){
			if(i==1) startPositionX = -2.4f;
			InstantiateLevelObject(startPositionX, yOffsetFirstLine, i, world_1_First5_Panel);
			startPositionX += xOffset; 
		}
		for(var j = 6;j<11;j++){
			if(j==6) startPositionX = -2.4f;
			InstantiateLevelObject(startPositionX, -yOffsetSecondLine, j, world_1_Second5_Panel);
			startPositionX += xOffset; 
		}

		for(var k = 11;k<16;k++){
			if(k==11) startPositionX = -2.4f;
			InstantiateLevelObject(startPositionX, yOffsetFirstLine, k, world_2_First5_Panel);
			startPositionX += xOffset; 
		}
		for(var m = 16;m<21;m++){
			if(m==16) startPositionX = -2.4f;
			InstantiateLevelObject(startPositionX, -yOffsetSecondLine, m, world_2_Second5_Panel);
			startPositionX += xOffset; 
		}

		for(var n = 21;n<26;n++){
			if(n==21) startPositionX = -2.4f;
			InstantiateLevelObject(startPositionX, yOffsetFirstLine, n, world_3_First5_Panel);
			startPositionX += xOffset; 
		}
		for(var p = 26;p<LEVEL_COUNT+1;p++){
			if(p==26) startPositionX = -2.4f;
			InstantiateLevelObject(startPositionX, -yOffsetSecondLine, p, world_3_Second5_Panel);
			startPositionX += xOffset; 
		}


	}

	/// <summary>
	/// The xOffset parameter hides the field of the same name; here it is the button's absolute x
	/// position, not the spacing.
	/// </summary>
	public void InstantiateLevelObject(float xOffset, float yOffset, int levelNumber, Transform panelToParent){

		var unlockLevelToString = "Level_"+levelNumber+"Unlock";
		var unlockLevel = PlayerPrefs.GetInt(unlockLevelToString, 0);
		var toPosYLevelObj = mainMenuCamera.position.y + yOffset;

		var levelObjInstantiated = Instantiate(levelObj,new Vector3(xOffset, toPosYLevelObj, zOffset),Quaternion.identity) as GameObject;
		levelObjInstantiated.name = "Level_"+levelNumber;

		string buttonClickObjName = null;
		// Level 1 always gets the normal sound. Any other level whose Level_NUnlock key is missing
		// or zero gets the error sound, so a missing Level_7Unlock gives ButtonClickError.
		if(unlockLevel == 0){
			if(levelNumber!=1){
				buttonClickObjName = "ButtonClickError";
			}
			else{
				buttonClickObjName = "ButtonClickNormal";
			}
		}
		else{
			buttonClickObjName = "ButtonClickNormal";
		}

		levelObjInstantiated.GetComponent<UIButton>().soundOnClick = GameObject.Find(buttonClickObjName).GetComponent<AudioSource>();

		// The field is overwritten on every call and ends up holding the last button's
		// LevelManager.
		levelManager = levelObjInstantiated.GetComponent<LevelManager>();

		levelManager.levelNum = levelNumber;

		// Parenting after placement keeps the world position computed from the camera.
		levelObjInstantiated.transform.parent = panelToParent;

	}
	
}
