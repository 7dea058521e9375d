/*
 * Stand-in for the Unity engine's modules that the scripts call: Time, PlayerPrefs, Application,
 * Input, Screen, Debug, physics, audio, animation and camera components, and the yield
 * instructions. Physics, audio and animation hold state only: the host sends the contacts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static float realtime, scaledDelta;
		internal static bool inFixed;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } }
		public static float realtimeSinceStartup { get { return realtime; } }
		internal static double time { get { return now; } }
	}

	/// <summary>Kept in a plain text file (PLAYERPREFS_FILE, default playerprefs.txt): key, type and value per line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		/// <summary>
		/// Unity keeps these values in a platform store such as the registry or a plist; here they
		/// go to a tab-separated text file, and nothing reaches it until Save runs.
		/// </summary>
		static string FilePath { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object> ();
				if (!File.Exists (FilePath)) return data;
				foreach (string line in File.ReadAllLines (FilePath)) {
					string[] part = line.Split ('\t');
					if (part.Length < 3) continue;
					if (part[1] == "int") data[part[0]] = int.Parse (part[2], CultureInfo.InvariantCulture);
					else if (part[1] == "float") data[part[0]] = float.Parse (part[2], CultureInfo.InvariantCulture);
					else data[part[0]] = part[2];
				}
				return data;
			}
		}

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return Data.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { Data[key] = value; }
		public static void SetFloat (string key, float value) { Data[key] = value; }
		public static void SetString (string key, string value) { Data[key] = value; }
		public static bool HasKey (string key) { return Data.ContainsKey (key); }
		public static void DeleteAll () { Data.Clear (); }

		/// <summary>Forgets what was read, so that the next use reads the file again.</summary>
		internal static void Reload () { data = null; }

		public static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> pair in Data) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add (pair.Key + "\t" + type + "\t" + Convert.ToString (pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines (FilePath, lines);
		}

		/// <summary>Every key with its value, for the host's listing.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return Data; } }
	}

	public class AsyncOperation
	{
		internal string sceneName;
		internal int framesAtFull;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// Fixed at false; Unity gives true when the game runs inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return Host.SceneName; } }
		public static int loadedLevel { get { return Host.SceneIndex; } }
		public static void LoadLevel (string name) { Host.RequestLoad (name); }
		public static void LoadLevel (int index) { Host.RequestLoad (Host.SceneAt (index)); }

		public static AsyncOperation LoadLevelAsync (string name)
		{
			Host.pendingAsync = new AsyncOperation { sceneName = name };
			return Host.pendingAsync;
		}

		public static void OpenURL (string url) { Host.Report ("OpenURL " + url); }

		public static void Quit ()
		{
			PlayerPrefs.Save ();
			Host.QuitRequested = true;
			Host.Report ("Application.Quit");
		}
	}

	public enum KeyCode { None, Escape, W, X }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode> (), keys = new HashSet<KeyCode> ();
		static readonly Queue<Touch[]> nextTouches = new Queue<Touch[]> ();
		static Touch[] frameTouches = new Touch[0];

		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
		public static Touch[] touches { get { return frameTouches; } }

		/// <summary>Host side: the key is down in the next frame.</summary>
		public static void QueueKey (KeyCode key) { nextKeys.Add (key); }
		/// <summary>Host side: these touches are seen in the next frame, the one after in the frame after.</summary>
		public static void QueueTouches (Touch[] touchesOfFrame) { nextTouches.Enqueue (touchesOfFrame); }

		internal static void BeginFrame ()
		{
			keys.UnionWith (nextKeys);
			nextKeys.Clear ();
			frameTouches = nextTouches.Count > 0 ? nextTouches.Dequeue () : new Touch[0];
		}

		internal static void EndFrame () { keys.Clear (); }

		internal static void Clear ()
		{
			nextKeys.Clear ();
			keys.Clear ();
			nextTouches.Clear ();
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
		/// <summary>
		/// Fixed size; Unity's Screen.width and height give the current window or display size.
		/// </summary>
		internal const int width = 1280, height = 720;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class ParticleEmitter : Component { }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;
		/// <summary>No simulation here: the force changes nothing.</summary>
		public void AddForce (Vector3 force, ForceMode mode) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct WheelHit { }

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque;
		public float radius = 0.5f;

		/// <summary>Grounded while the wheel is no higher than its radius above the road at y = 0.</summary>
		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit ();
			return transform.position.y <= radius;
		}
	}

	public class Collision
	{
		public Transform transform;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays and nothing clears isPlaying, so it stays true once set; in Unity it
		/// turns false when the clip ends or Stop is called.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void PlayOneShot (AudioClip clip) { Host.Report ("sound " + name + " " + (clip == null ? "none" : clip.name), false); }
	}

	public enum PlayMode { StopSameLayer, StopAll }
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				// An unknown name makes a new state here; Unity's indexer gives null for a clip
				// the component does not have.
				if (!states.TryGetValue (name, out state)) states[name] = state = new AnimationState ();
				return state;
			}
		}

		/// <summary>
		/// Always returns true and never ends on its own; Unity returns false for a missing clip,
		/// and IsPlaying turns false once a non-looping clip finishes.
		/// </summary>
		public bool Play (string animation, PlayMode mode)
		{
			playing = animation;
			Host.Report ("animation " + name + " " + animation, false);
			return true;
		}

		public bool Play () { return Play ("default", PlayMode.StopSameLayer); }
		public void Stop () { playing = null; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects) {
					Camera cam = go.GetComponent<Camera> ();
					if (go.tag == "MainCamera" && go.activeInHierarchy && cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>A plain pinhole projection onto a 1280 x 720 screen.</summary>
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 p = position - transform.position;
			float depth = Math.Max (p.z, 0.01f);
			// Ignores the camera's rotation and field of view, scaling by screen height per unit
			// of depth; Unity projects through the camera's full view and projection.
			return new Vector3 (Screen.width / 2 + p.x / depth * Screen.height, Screen.height / 2 + p.y / depth * Screen.height, p.z);
		}
	}
}
