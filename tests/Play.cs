using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host as a player would: a new world, then commands.
/// </summary>
static class Play
{
	public static void Menu()
	{
		Engine.Reset();
		Program.Start();
	}

	/// <summary>
	/// The Level scene straight from a new world, so Game Center is signed out.
	/// </summary>
	public static void Level()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load("Level");
		Engine.Step();
	}

	public static void Do(params string[] commands)
	{
		foreach(string command in commands) Program.Command(command);
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static int Count(string line)
	{
		return Engine.Log.Count(l => l == line);
	}

	public static object Pref(string key)
	{
		object value;
		return Engine.Prefs.TryGetValue(key, out value) ? value : null;
	}
}
