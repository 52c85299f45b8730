/*
 * Starts Game Center sign-in on Awake and, once the player is authenticated, has the main menu's
 * achievement manager run its CheckAllAchievement; GameCenter opens the achievements screen.
 */
using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

[System.Serializable]
public class GameCenterManagerCUST : MonoBehaviour{

    private AchievementManagerMenu achievementManagerMenu;

    public void Awake(){
        achievementManagerMenu = (AchievementManagerMenu) GameObject.Find("_AchievementManager_MainMenu").GetComponent(typeof(AchievementManagerMenu));
        Prime31.GameCenterBinding.authenticateLocalPlayer();
        
    } 

    public void Start(){
        Prime31.GameCenterManager.playerAuthenticatedEvent += CheckAllAchievement;
    }

    public void OnDestroy(){
        // Unsubscribing stops the static event from calling this component after it is destroyed.
        Prime31.GameCenterManager.playerAuthenticatedEvent -= CheckAllAchievement;
    }

    public void GameCenter (){
        Prime31.GameCenterBinding.showAchievements();
    }

    public void CheckAllAchievement(){
        achievementManagerMenu.CheckAllAchievement();
    }
}
