/*
 * Sets a quality level once at startup from the device generation. Known models get a fixed index
 * into the project's quality levels list, and unknown phone, player and tablet generations fall
 * back to SetQuality, which chooses by screen width. A generation matched by neither chain leaves
 * the quality setting as it was.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour
{   
	public void Awake()
	{
		if (iPhone.generation ==  iPhoneGeneration.iPodTouch3Gen) 
		{	
			// The false argument skips expensive changes such as anti-aliasing, so only the
			// cheaper settings switch right away.
			QualitySettings.SetQualityLevel(2, false);			// IPOD TOUCH 3G
		}	
		else if (iPhone.generation ==  iPhoneGeneration.iPodTouch4Gen) 
		{	
			QualitySettings.SetQualityLevel(1, false);			// IPOD TOUCH 4G
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPodTouch5Gen) 
		{
			QualitySettings.SetQualityLevel(1, false);			// IPOD TOUCH 5G
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPhone3GS) 
		{
			QualitySettings.SetQualityLevel(2, false);			// IPHONE 3GS
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPhone4) 
		{
			QualitySettings.SetQualityLevel(1, false);			// IPHONE 4
		}		
        
		else if (iPhone.generation ==  iPhoneGeneration.iPhone4S) 
		{
			QualitySettings.SetQualityLevel(1, false);			// IPHONE 4S
		}
		
		else if (iPhone.generation ==  iPhoneGeneration.iPhone5) 
		{
			QualitySettings.SetQualityLevel(1, false);			// IPHONE 5
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPad1Gen) 
		{
			QualitySettings.SetQualityLevel(1, false);			// IPAD 1
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPad2Gen) 
		{
			QualitySettings.SetQualityLevel(1, false);			// IPAD 2
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPad3Gen) 
		{
			QualitySettings.SetQualityLevel(0, false);			// IPAD 3
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPad4Gen) 
		{
			QualitySettings.SetQualityLevel(0, false);			// IPAD 4
		}
		else if (iPhone.generation ==  iPhoneGeneration.iPadMini1Gen) 
		{
			QualitySettings.SetQualityLevel(1, false);			// IPAD MINI
		}

		
		// UNKNOWN DEVICES
		
		if (iPhone.generation == iPhoneGeneration.iPodTouchUnknown) 
		{
			// This second chain matches only the unknown generations, none of which the first
			// chain handled.
			SetQuality();								// IPOD TOUCH UNKNOWN
		}  
		else if (iPhone.generation == iPhoneGeneration.iPhoneUnknown)       
		{
			SetQuality(); 								// IPHONE UNKNOWN
		}
	
		else if (iPhone.generation == iPhoneGeneration.iPadUnknown)    
		{
			SetQuality();								// IPAD UNKNOWN
		}		

	}


	public void SetQuality()
	{
		// Width in pixels picks the level: 640 gives 2, 1024 gives 1, and 1536 gives 0.
		int x = Screen.width;
		
		if (x < 800) 
		{
			QualitySettings.SetQualityLevel(2, false);
		}
		else if (x >= 800 && x < 1200) 
		{
			QualitySettings.SetQualityLevel(1, false);
		}
		else if (x >= 1200) 
		{
			QualitySettings.SetQualityLevel(0, false);
		}

	}


}
