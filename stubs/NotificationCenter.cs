// Replacement for the NotificationCenter messaging script: an observer registers for a
// notification's name, and a post sends that name to each observer's object with SendMessage.
// Observers whose object is gone are dropped.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NotificationCenter
{
	internal static NotificationCenter defaultCenter;
	readonly List<KeyValuePair<Component, string>> observers = new List<KeyValuePair<Component, string>>();

	public static NotificationCenter DefaultCenter()
	{
		if(defaultCenter == null) defaultCenter = new NotificationCenter();
		return defaultCenter;
	}

	public void AddObserver(Component observer, string name)
	{
		observers.Add(new KeyValuePair<Component, string>(observer, name));
	}

	public void PostNotification(Component aSender, string aName)
	{
		Engine.Print("notification " + aName);
		observers.RemoveAll(o => !o.Key.gameObject.alive);
		foreach(KeyValuePair<Component, string> observer in observers.Where(o => o.Value == aName).ToList()) observer.Key.SendMessage(aName);
	}
}
