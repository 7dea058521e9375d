/*
 * The example program plays the engine's part: it registers the scenes built in code, starts on
 * the splash scene and reads commands from standard input, one a line, until end of input or quit.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.RegisterAll ();
		Host.LoadScene ("splash");
		string line;
		while ((line = Console.ReadLine ()) != null && Commands.Run (line)) {
		}
		PlayerPrefs.Save ();
	}
}
