using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

/// <summary>
/// The kind of EZ GUI control a ButtonInvokeWithScript or MenuButtonInvokeWithScript is attached to.
/// </summary>
public enum ButtonType{

	button,
	toggle,
	scrollList
	
}
