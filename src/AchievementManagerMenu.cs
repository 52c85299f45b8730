/*
 * Resends achievement progress that AchievementManager saved while the player wasn't signed in to
 * Game Center, and unlocks the credits achievement, ID 22. Awake starts authentication and reads
 * whether 22 is already unlocked. When playerAuthenticatedEvent fires, CheckAllAchievement goes
 * through IDs 1 to 22 and resends each one marked HasNotSended using its saved percentage. The
 * mark is cleared once the progress is sent. It uses the same Achievement_NN PlayerPrefs keys as
 * AchievementManager.
 */
using System;
using UnityEngine;
using System.Collections;
using Prime31;

[Serializable]
public class AchievementManagerMenu : MonoBehaviour {
	private string achievementNamePrefix = "Achievement_" ; 
	private bool readAllCreditsInfo ; 
	public virtual void Awake () {
		GameCenterBinding.authenticateLocalPlayer();
		GameCenterBinding.showCompletionBannerForAchievements();
		readAllCreditsInfo = CheckAchievement(22);
	}
	public virtual void Start () {
		// CheckAllAchievement runs each time this event fires while it is subscribed; OnDisable
		// removes it.
		GameCenterManager.playerAuthenticatedEvent += CheckAllAchievement;
	}
	public virtual void OnDisable () {
		GameCenterManager.playerAuthenticatedEvent -= CheckAllAchievement;
	}
	public virtual void CheckAllAchievement () {
		CheckAndPostAchievement(1);
		CheckAndPostAchievement(2);
		CheckAndPostAchievement(3);
		CheckAndPostAchievement(4);
		CheckAndPostAchievement(5);
		CheckAndPostAchievement(6);
		CheckAndPostAchievement(7);
		CheckAndPostAchievement(8);
		CheckAndPostAchievement(9);
		CheckAndPostAchievement(10);
		CheckAndPostAchievement(11);
		CheckAndPostAchievement(12);
		CheckAndPostAchievement(13);
		CheckAndPostAchievement(14);
		CheckAndPostAchievement(15);
		CheckAndPostAchievement(16);
		CheckAndPostAchievement(17);
		CheckAndPostAchievement(18);
		CheckAndPostAchievement(19);
		CheckAndPostAchievement(20);
		CheckAndPostAchievement(21);
		CheckAndPostAchievement(22);
	}
	/// <summary>
	/// The unlock key and 100% are written before sending. If the player isn't signed in, the
	/// HasNotSended key lets CheckAllAchievement send it later. The flag stops this from repeating
	/// during the session, and because the body runs on call, the returned enumerator is empty.
	/// </summary>
	public virtual IEnumerator ReadAllCreditsInfo () {
		if(!readAllCreditsInfo) {
			readAllCreditsInfo = true;
			int achievementID = 22;
			string paddedID = (achievementID >= 10)? achievementID.ToString() : ("0" + achievementID.ToString());
			string achievementName = achievementNamePrefix + paddedID;
			string hasNotSendedName = (achievementName + "_HasNotSended");
			string percentageName = (achievementName + "_Percentage");
			PlayerPrefs.SetInt(achievementName, 1);
			PlayerPrefs.SetInt(percentageName, 100);
			if (!PostAchievement(22)) {
				PlayerPrefs.SetInt(hasNotSendedName, 1);
			}
	    }
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	public virtual void CheckAndPostAchievement(int achievementID ) {
		if (CheckAchievementHasNotSended(achievementID)) {

        	PostAchievement(achievementID);
        }
	}
	public virtual bool CheckAchievement(int achievementID ) {
		string paddedID = (achievementID >= 10)? achievementID.ToString() : ("0" + achievementID.ToString());
		string achievementName = achievementNamePrefix + paddedID;

        return PlayerPrefs.HasKey(achievementName);
	}
	public virtual bool CheckAchievementHasNotSended(int achievementID ) {
		string paddedID = (achievementID >= 10)? achievementID.ToString() : ("0" + achievementID.ToString());
		string achievementName = achievementNamePrefix + paddedID;
		string hasNotSendedName = (achievementName + "_HasNotSended");
        // A missing key reads as 0, which means nothing is waiting to be sent.
        return PlayerPrefs.GetInt(hasNotSendedName, 0) != 0;
	}
	public virtual int CheckAchievementPercentage(int achievementID ) {
		string paddedID = (achievementID >= 10)? achievementID.ToString() : ("0" + achievementID.ToString());
		string achievementName = achievementNamePrefix + paddedID;
		string percentageName = (achievementName + "_Percentage");
		return PlayerPrefs.GetInt(percentageName, 0);
	}
	/// <summary>
	/// Sends the saved percentage, or 0 if none was saved, and clears the pending key only when the
	/// player is signed in. Otherwise it returns false and leaves the key set for the next pass.
	/// </summary>
	public virtual bool PostAchievement(int achievementID ) {
		bool achievementSent = false;
		string paddedID = (achievementID >= 10)? achievementID.ToString() : ("0" + achievementID.ToString());
		string achievementName = achievementNamePrefix + paddedID;
		int achievementPercentage = CheckAchievementPercentage(achievementID);
		string hasNotSendedName = (achievementName + "_HasNotSended");

          if (GameCenterBinding.isPlayerAuthenticated()) {
        	GameCenterBinding.reportAchievement(paddedID , achievementPercentage);
        	PlayerPrefs.SetInt(hasNotSendedName, 0);
        	achievementSent = true;
        }
        return achievementSent;
	}
	public virtual void GameCenter () {
		GameCenterBinding.showAchievements();
	}
	public virtual void Main () {
	}
}
