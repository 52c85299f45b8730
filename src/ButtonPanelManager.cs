using UnityEngine;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

/// <summary>
/// The in-level target of the control callbacks, found by ButtonInvokeWithScript through the
/// "buttonPanelManager" tag.
/// </summary>
public class ButtonPanelManager : MonoBehaviour{

}
