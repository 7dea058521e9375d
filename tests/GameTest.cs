/*
 * The base of every test: a fresh run of the game (script statics as at start-up, empty
 * PlayerPrefs in a file of the test run's own, engine state reset), then the example's scenes and
 * typed commands, as the example program joins them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>The scripts' static fields as a new run of the game has them.</summary>
	static readonly (FieldInfo field, object value)[] startValues = typeof (playerBikeControls).Assembly.GetTypes ()
		.Where (t => t.Namespace == null && typeof (MonoBehaviour).IsAssignableFrom (t))
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly).Select (f => (f, f.GetValue (null))).ToArray ();

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "game-tests-prefs-" + Environment.ProcessId + ".txt"));
		foreach (var start in startValues) start.field.SetValue (null, start.value);
		Scenes.RegisterAll ();
		Host.Reset ();
		PlayerPrefs.DeleteAll ();
	}

	public void Dispose ()
	{
		Assert.Empty (Host.Errors);
	}

	/// <summary>Runs typed commands as the example program does.</summary>
	protected static void Run (params string[] lines)
	{
		foreach (string line in lines) Commands.Run (line);
	}

	/// <summary>Loads a scene and lets its scripts start.</summary>
	protected static void Load (string scene)
	{
		Host.LoadScene (scene);
		Host.Frame ();
	}

	/// <summary>Starts a race on the scene the shop loads for the vehicle and lets the start animation end, so that controls are open.</summary>
	protected static void Race (int level = 1, int vehicles = 4, int life = 1)
	{
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("vehicles", vehicles);
		PlayerPrefs.SetInt ("Life", life);
		Load (vehicles > 3 ? "gamePlay" : "gamePlay 1");
		Run ("wait 2.1");
	}

	protected static GameObject Obj (string name) { return Commands.Find (name); }
	protected static T Get<T> (string name) where T : Component { return Obj (name).GetComponent<T> (); }
	protected static string TextOf (string name) { return Get<Text> (name).text; }
	protected static float Fill (string name) { return Get<Image> (name).fillAmount; }
	protected static bool Active (string name) { return Obj (name).activeInHierarchy; }
	protected static bool Reported (string line) { return Host.Reports.Any (r => r.Contains (line)); }
}
