/*
 * Makes the UI control on this object call its methods on the scene's ButtonPanelManager.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonInvokeWithScript : MonoBehaviour {
	public ButtonType buttonType ; 
	private ButtonPanelManager buttonPanelManager;
	private UIButton button ; 
	private UIStateToggleBtn buttonToggle ; 
	private UIScrollList buttonScrollList ; 
	public virtual void Awake () {
		// An object tagged buttonPanelManager must exist at Awake. Only the component that matches
		// buttonType is looked up, and it must be present; any other buttonType leaves the control
		// unchanged.
		buttonPanelManager = (ButtonPanelManager)GameObject.FindGameObjectWithTag("buttonPanelManager").GetComponent(typeof(ButtonPanelManager));
		if(buttonType == ButtonType.button) {
			button = (UIButton)gameObject.GetComponent(typeof(UIButton));
			button.scriptWithMethodToInvoke = buttonPanelManager;
		} else if (buttonType == ButtonType.toggle) {
			buttonToggle = (UIStateToggleBtn)gameObject.GetComponent(typeof(UIStateToggleBtn));
			buttonToggle.scriptWithMethodToInvoke = buttonPanelManager;
		} else if (buttonType == ButtonType.scrollList) {
			buttonScrollList = (UIScrollList)gameObject.GetComponent(typeof(UIScrollList));
			buttonScrollList.scriptWithMethodToInvoke = buttonPanelManager;
		}
	}
	public virtual void Main () {
	}
}
