// Replacement for the EZ GUI controls that the menu uses (UIPanel, UIButton, UIStateToggleBtn,
// UIScrollList, SpriteText, UIManager). A tap on a control plays its sound and calls its method by
// name (methodToInvoke) on scriptWithMethodToInvoke; a toggle changes state first. Transitions,
// states, texts and scrolling are printed.
using System;
using System.Globalization;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public void StartTransition(string transName) { Engine.Print(name + ": " + transName); }
}

/// <summary>
/// What UIButton and UIStateToggleBtn share: the callback they make when tapped.
/// </summary>
public class AutoSpriteControlBase : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	public virtual void Tap()
	{
		if(scriptWithMethodToInvoke != null && methodToInvoke != "") Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
	}

	protected static void Play(AudioSource sound)
	{
		if(sound != null) sound.PlayOneShot(sound.clip);
	}
}

public class UIButton : AutoSpriteControlBase
{
	public AudioSource soundOnClick;

	public override void Tap()
	{
		Play(soundOnClick);
		base.Tap();
	}
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
	public string[] states = new string[0];
	public AudioSource soundToPlay;
	int state;

	public string StateName { get { return states[state]; } }

	public void SetToggleState(int s)
	{
		state = s;
		Engine.Print(name + " shows " + StateName);
	}

	public void ToggleState() { SetToggleState((state + 1) % states.Length); }

	public override void Tap()
	{
		ToggleState();
		Play(soundToPlay);
		base.Tap();
	}
}

public class UIScrollList : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	float position;

	/// <summary>
	/// Printed each time it passes a tenth.
	/// </summary>
	public float ScrollPosition
	{
		get { return position; }
		set
		{
			if(Math.Floor(value * 10) != Math.Floor(position * 10)) Engine.Print(name + " scrolled to " + value.ToString("0.00", CultureInfo.InvariantCulture));
			position = value;
		}
	}
}

public class SpriteText : MonoBehaviour
{
	string text;

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			Engine.Print(name + " reads " + value);
		}
	}
}

public class UIManager : MonoBehaviour
{
	public bool blockInput;
}
