// The example host: it does the engine's part for the game's scripts and no more. It registers the
// scenes, loads "Loading", runs the clock, and reads one command a line from stdin:
//   tap NAME                      taps a control
//   post NAME                     posts a notification, as the level's own objects would post it
//   send OBJECT METHOD [ARGS...]  a call that a level's pickup or character makes on OBJECT
//   wait SECONDS                  runs the clock
//   load SCENE                    loads a scene
//   pause                         the app goes to the background
// Each command is followed by one frame. At the end of input it prints the saved PlayerPrefs.
// Arguments: [DEVICE [SCREEN_WIDTH SCREEN_HEIGHT]], an iPhoneGeneration name and the screen in pixels.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if(args.Length > 0) iPhone.generation = (iPhoneGeneration)Enum.Parse(typeof(iPhoneGeneration), args[0]);
		if(args.Length > 2)
		{
			Screen.width = int.Parse(args[1]);
			Screen.height = int.Parse(args[2]);
		}
		Start();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch(Exception e)
			{
				Console.WriteLine("cannot do '" + line + "': " + e.Message);
			}
		}
		Console.WriteLine("PlayerPrefs:");
		foreach(var pref in Engine.Prefs) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
	}

	/// <summary>
	/// Registers the scenes, loads "Loading" and runs the clock until the main menu is up.
	/// </summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.Load("Loading");
		Engine.Run(0.25f);
	}

	public static void Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		string name = words.Length > 1 ? words[1] : "";
		switch(words[0])
		{
			case "tap":
				GameObject control = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
				((AutoSpriteControlBase)control.GetComponent(typeof(AutoSpriteControlBase))).Tap();
				break;
			case "post":
				NotificationCenter.DefaultCenter().PostNotification(null, name);
				break;
			case "send":
				MonoBehaviour target = (MonoBehaviour)GameObject.Find(name).GetComponent(typeof(MonoBehaviour));
				MethodInfo method = target.GetType().GetMethods().First(m => m.Name == words[2] && m.GetParameters().Length == words.Length - 3);
				method.Invoke(target, method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
				break;
			case "wait":
				Engine.Run(float.Parse(name, CultureInfo.InvariantCulture));
				return;
			case "load":
				Application.LoadLevelAsync(name);
				break;
			case "pause":
				Engine.Pause();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		Engine.Step();
	}
}
