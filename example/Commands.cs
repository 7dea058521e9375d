/*
 * The example's typed commands: each line presses a button, moves a slider, sends a key, a swipe
 * or a contact, places an object, lets time pass, loads a scene or shows the state. The tests
 * drive the game through the same lines.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Runs one command line; false once the program should stop.</summary>
	public static bool Run (string line)
	{
		// Words are split on single spaces with empty entries dropped, so extra spaces between
		// words don't shift the positions read below.
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank line or one starting with # is skipped without being echoed, and it keeps the
		// program running.
		if (w.Length == 0 || w[0].StartsWith ("#")) return true;
		Console.WriteLine ("> " + line.Trim ());
		switch (w[0]) {
		case "press":
			// From the fifth word on, the words are joined back with single spaces into one
			// argument, so "press - panel setName big car" passes "big car"; with only four words
			// the argument is null.
			Press (w[1], w[2], w[3], w.Length > 4 ? string.Join (" ", w.Skip (4)) : null);
			break;
		case "slider":
			Find (w[1]).GetComponent<Slider> ().value = Number (w[2]);
			break;
		case "key":
			Input.QueueKey ((KeyCode)Enum.Parse (typeof (KeyCode), w[1]));
			break;
		case "swipe":
			// An "up" swipe runs from y 200 to y 300 (500 minus 200); any other direction word
			// runs from 300 down to 200, both at x 640, as a Began, a Moved and an Ended touch.
			float from = w[1] == "up" ? 200 : 300, to = 500 - from;
			Input.QueueTouches (new[] { new Touch { phase = TouchPhase.Began, position = new Vector2 (640, from) } });
			Input.QueueTouches (new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2 (640, to) } });
			Input.QueueTouches (new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2 (640, to) } });
			break;
		case "trigger":
		case "untrigger":
			// One case serves both words; the last argument is true only for "trigger", which
			// gives an enter rather than an exit.
			Host.Trigger (Find (w[1]), Find (w[2]), w[0] == "trigger");
			break;
		case "hit":
			Host.Collide (Find (w[1]), Find (w[2]));
			break;
		case "place":
			Find (w[1]).transform.position = new Vector3 (Number (w[2]), Number (w[3]), Number (w[4]));
			break;
		case "wait":
			Host.Wait (Number (w[1]));
			break;
		case "load":
			Host.LoadScene (string.Join (" ", w.Skip (1)));
			break;
		case "show":
			Show ();
			break;
		case "prefs":
			// Pairs are printed in key order, so the listing doesn't depend on how the stored
			// preferences are ordered.
			foreach (var pair in PlayerPrefs.All.OrderBy (p => p.Key)) Console.WriteLine ("  " + pair.Key + " = " + pair.Value);
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine ("unknown command: " + w[0]);
			break;
		}
		// A handled command still stops the loop when a script asked the host to quit during it.
		return !Host.QuitRequested;
	}

	/// <summary>The scene object of that name, an active one first.</summary>
	public static GameObject Find (string name)
	{
		GameObject found = Lookup (name);
		if (found == null) throw new ArgumentException ("no object named " + name);
		return found;
	}

	/// <summary>
	/// An object GameObject.Find doesn't return is then looked for by exact name among the host's
	/// objects, and the first match is taken.
	/// </summary>
	static GameObject Lookup (string name) { return GameObject.Find (name) ?? Host.Objects.FirstOrDefault (o => o.name == name); }

	/// <summary>
	/// Invariant culture makes "0.5" parse as one half whatever the machine's locale.
	/// </summary>
	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	/// <summary>Selects the button and calls the method as the button's onClick does; "script.method" names the script where several have it.</summary>
	static void Press (string button, string target, string method, string arg)
	{
		// A button of "-" clears the selection; a name not found in the scene still gets a new
		// object of that name, so the selection always carries the given name.
		EventSystem.current.currentSelectedGameObject = button == "-" ? null : Lookup (button) ?? new GameObject (button);
		// With a dotted name, only components whose type name equals the first piece are tried,
		// and the last piece is the method name; a bare name tries every component.
		string[] named = method.Split ('.');
		foreach (Component c in Find (target).components) {
			if (named.Length > 1 && c.GetType ().Name != named[0]) continue;
			// Only public instance methods count, and components are tried in their order on the
			// target.
			MethodInfo m = c.GetType ().GetMethod (named[named.Length - 1], BindingFlags.Instance | BindingFlags.Public);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters ();
			// Only the first parameter is filled, from the joined argument converted to that
			// parameter's type.
			object[] args = ps.Length == 0 ? null : new object[] { Convert (arg, ps[0].ParameterType) };
			try {
				m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				// What the method throws is logged through the host and the command goes on.
				Host.Fail (e.InnerException, target + "." + method);
			}
			// The first component that has the method is the only one called, whether or not the
			// call threw.
			return;
		}
		Console.WriteLine ("no method " + method + " on " + target);
	}

	static object Convert (string arg, Type type)
	{
		// A GameObject parameter takes the scene object of that name, so a missing one throws from
		// Find; other types go through ChangeType, so "3" becomes the int 3.
		if (type == typeof (GameObject)) return Find (arg);
		if (type == typeof (string)) return arg;
		return System.Convert.ChangeType (arg, type, CultureInfo.InvariantCulture);
	}

	static void Show ()
	{
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "scene {0}  timeScale {1}  volume {2}", Host.SceneName, Time.timeScale, AudioListener.volume));
		// Only objects active in the hierarchy are listed, each with any text, image fill and
		// slider value it carries.
		foreach (GameObject go in Host.Objects.Where (o => o.activeInHierarchy)) {
			string ui = "";
			Text text = go.GetComponent<Text> ();
			Image image = go.GetComponent<Image> ();
			Slider slider = go.GetComponent<Slider> ();
			if (text != null) ui += " text \"" + text.text + "\"";
			if (image != null) ui += " fill " + image.fillAmount.ToString (CultureInfo.InvariantCulture);
			if (slider != null) ui += " slider " + slider.value.ToString (CultureInfo.InvariantCulture);
			Console.WriteLine ("  " + go.name + ui);
		}
	}
}
