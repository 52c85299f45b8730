/*
 * Makes the scene's menu manager the script whose methods this object's button, toggle or scroll
 * list invokes. buttonType decides which one of those components is fetched and set.
 */
using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

public class MenuButtonInvokeWithScript : MonoBehaviour {

	public ButtonType buttonType;

	private MenuManager menuManager;
	private UIButton button;
	private UIStateToggleBtn buttonToggle;
	private UIScrollList buttonScrollList;
	
	public void Awake (){
		// The menu manager must exist and carry the menuManager tag when this Awake runs, or the
		// lookup fails.
		menuManager = (MenuManager)GameObject.FindGameObjectWithTag("menuManager").GetComponent(typeof(MenuManager));
		
		if(buttonType == ButtonType.button){
			button = (UIButton) gameObject.GetComponent(typeof(UIButton));
			button.scriptWithMethodToInvoke = menuManager;
		}
		else if(buttonType == ButtonType.toggle){
			buttonToggle = (UIStateToggleBtn) gameObject.GetComponent(typeof(UIStateToggleBtn));
			buttonToggle.scriptWithMethodToInvoke = menuManager;
		}
		else if(buttonType == ButtonType.scrollList){
			buttonScrollList = (UIScrollList) gameObject.GetComponent(typeof(UIScrollList));
			buttonScrollList.scriptWithMethodToInvoke = menuManager;
		}
		
	}


}
