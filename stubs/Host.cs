/*
 * The engine's host side, not Unity API: the scene registry, the simulated frame loop and the
 * lifecycle messages, Invoke and coroutine scheduling, contacts sent by the host, and the log of
 * what the stand-ins report. The example program and the tests drive the engine through this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Real seconds that one simulated frame lasts.</summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly List<string> sceneOrder = new List<string> ();
		static bool building;
		static string pendingLoad;
		internal static AsyncOperation pendingAsync;
		internal static int frameCount;
		static double fixedTime;

		/// <summary>Everything the stand-ins reported, in order; each line is also printed.</summary>
		public static readonly List<string> Reports = new List<string> ();
		/// <summary>Exceptions thrown by scripts; the frame goes on as in the engine.</summary>
		public static readonly List<string> Errors = new List<string> ();
		public static bool QuitRequested;
		public static string SceneName { get; private set; }
		public static int SceneIndex { get { return sceneOrder.IndexOf (SceneName); } }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray (); } }

		public static void Report (string line, bool print = true)
		{
			Reports.Add (line);
			if (print) Console.WriteLine (line);
		}

		public static void Register (string sceneName, Action build)
		{
			if (!scenes.ContainsKey (sceneName)) sceneOrder.Add (sceneName);
			scenes[sceneName] = build;
		}

		internal static string SceneAt (int index) { return sceneOrder[index]; }
		internal static void RequestLoad (string sceneName) { pendingLoad = sceneName; }

		/// <summary>Ends the current scene and builds the named one; its objects wake at once.</summary>
		public static void LoadScene (string sceneName)
		{
			pendingLoad = null;
			pendingAsync = null;
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null && go.activeInHierarchy) ActivationChanged (go, false);
			}
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			SceneName = sceneName;
			building = true;
			try {
				scenes[sceneName] ();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null && go.activeInHierarchy) ActivationChanged (go, true);
			}
		}

		/// <summary>Sets engine-wide state back to a new start: time, volume, input and logs.</summary>
		public static void Reset ()
		{
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			AudioListener.volume = 1;
			Input.Clear ();
			Reports.Clear ();
			Errors.Clear ();
			QuitRequested = false;
		}

		/// <summary>Runs frames until the given real seconds have passed.</summary>
		public static void Wait (float seconds)
		{
			// Every frame here lasts a fixed 0.02 real seconds, whereas Unity's frames vary in
			// length, so one second of waiting is always 50 frames.
			int frames = (int)Math.Round (seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame ();
		}

		public static void Frame ()
		{
			frameCount++;
			Input.BeginFrame ();
			Time.realtime += FrameTime;
			// Scaled frame time is always FrameTime times timeScale, so a timeScale of 0 stops
			// scaled time while real time still advances.
			Time.scaledDelta = FrameTime * Time.timeScale;
			Time.now += Time.scaledDelta;
			foreach (MonoBehaviour b in Live ()) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
			}
			fixedTime += Time.scaledDelta;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime) {
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixed = true;
				SendAll ("FixedUpdate");
				Time.inFixed = false;
			}
			SendAll ("Update");
			RunInvokes ();
			RunCoroutines ();
			SendAll ("LateUpdate");
			Input.EndFrame ();
			if (pendingAsync != null) {
				AsyncOperation op = pendingAsync;
				// Async loading here gains a fixed 0.15 a frame up to 0.9, whatever the work,
				// unlike Unity, where progress follows the real load; the scene then loads on the
				// second frame that finds progress at 0.9.
				if (op.progress >= 0.9f && ++op.framesAtFull > 1) {
					op.progress = 1;
					op.isDone = true;
					LoadScene (op.sceneName);
				} else {
					op.progress = Math.Min (0.9f, op.progress + 0.15f);
				}
			}
			if (pendingLoad != null) LoadScene (pendingLoad);
		}

		static List<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour) list.Add ((MonoBehaviour)c);
			return list;
		}

		static void SendAll (string message)
		{
			foreach (MonoBehaviour b in Live ())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send (b, message);
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo> ();

		internal static MethodInfo FindMethod (Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methodCache.TryGetValue (key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (found == null || m.GetParameters ().Length < found.GetParameters ().Length)) found = m;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message on a script if it has one, catching what it throws as the engine does.</summary>
		internal static void Send (MonoBehaviour target, string message, object argument = null)
		{
			MethodInfo method = FindMethod (target.GetType (), message);
			if (method == null) return;
			object[] args = method.GetParameters ().Length == 0 ? null : new object[] { argument };
			try {
				object result = method.Invoke (target, args);
				if (result is IEnumerator) StartCoroutine (target, (IEnumerator)result, message);
			} catch (TargetInvocationException e) {
				Fail (e.InnerException, target.GetType ().Name + "." + message);
			}
		}

		/// <summary>Logs what a script threw and goes on, as the engine does.</summary>
		internal static void Fail (Exception e, string where)
		{
			Errors.Add (e.ToString ());
			Console.WriteLine (e.GetType ().Name + ": " + e.Message + " (" + where + ")");
		}

		/// <summary>Awake, OnEnable and OnDisable for an object and its children when it turns on or off.</summary>
		internal static void ActivationChanged (GameObject go, bool nowActive)
		{
			if (building) return;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (nowActive) {
					if (!go.activeInHierarchy) return;
					if (!b.awoken) {
						b.awoken = true;
						Send (b, "Awake");
					}
					if (b.enabled && go.activeInHierarchy) Send (b, "OnEnable");
				} else {
					coroutines.RemoveAll (r => r.owner == b);
					if (b.enabled && b.awoken) Send (b, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.active) ActivationChanged (child.gameObject, nowActive);
		}

		internal static void ComponentAdded (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || building || !c.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Send (b, "Awake");
			if (b.enabled) Send (b, "OnEnable");
		}

		internal static void DestroyObject (GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) ActivationChanged (go, false);
			foreach (Transform child in go.transform.children.ToArray ()) DestroyObject (child.gameObject);
			go.destroyed = true;
			go.transform.SetParent (null);
			objects.Remove (go);
			invokes.RemoveAll (i => i.owner.gameObject == go);
		}

		internal static void DestroyComponent (Component c)
		{
			c.gameObject.components.Remove (c);
			invokes.RemoveAll (i => i.owner == c);
			coroutines.RemoveAll (r => r.owner == c);
		}

		/// <summary>A copy of an object with its components and children; references inside the copy point into it.</summary>
		internal static GameObject Clone (GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneTree (source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Object made in map.Values) {
				if (made is Transform || !(made is Component)) continue;
				for (Type t = made.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue (made) as Object;
						if (value != null && map.ContainsKey (value)) f.SetValue (made, map[value]);
					}
			}
			building = wasBuilding;
			if (copy.activeInHierarchy) ActivationChanged (copy, true);
			return copy;
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			copy.transform.SetParent (parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component made = (Component)c.CloneMembers ();
				made.gameObject = copy;
				MonoBehaviour b = made as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
				copy.components.Add (made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) CloneTree (child.gameObject, copy.transform, map);
			return copy;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add (co);
			Step (co);
			return co;
		}

		static void Step (Coroutine co)
		{
			co.lastFrame = frameCount;
			bool more;
			try {
				more = co.routine.MoveNext ();
			} catch (Exception e) {
				Fail (e, co.owner.GetType ().Name + " coroutine");
				more = false;
			}
			if (!more) {
				coroutines.Remove (co);
				return;
			}
			co.waitingFor = co.routine.Current;
			WaitForSeconds wait = co.waitingFor as WaitForSeconds;
			if (wait != null) co.resumeAt = Time.now + wait.seconds;
		}

		static void RunCoroutines ()
		{
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (!coroutines.Contains (co) || co.lastFrame == frameCount) continue;
				if (co.waitingFor is WaitForSeconds && Time.now < co.resumeAt - 1e-6) continue;
				AsyncOperation op = co.waitingFor as AsyncOperation;
				if (op != null && !op.isDone) continue;
				Step (co);
			}
		}

		static void RunInvokes ()
		{
			foreach (PendingInvoke i in invokes.ToArray ()) {
				if (!invokes.Contains (i) || Time.now < i.due - 1e-6) continue;
				if (i.repeatRate > 0) i.due += i.repeatRate;
				else invokes.Remove (i);
				Send (i.owner, i.methodName);
			}
		}

		/// <summary>Delivers OnTriggerEnter or OnTriggerExit to an object's scripts with the other object's collider.</summary>
		public static void Trigger (GameObject target, GameObject other, bool enter)
		{
			// An object without a collider is given a BoxCollider so that the message has one to
			// pass; Unity never adds components for a contact.
			Collider col = other.collider ?? other.AddComponent<BoxCollider> ();
			if (col.enabled) SendToScripts (target, enter ? "OnTriggerEnter" : "OnTriggerExit", col);
		}

		/// <summary>Delivers OnCollisionEnter to an object's scripts with a contact against the other object.</summary>
		public static void Collide (GameObject target, GameObject other)
		{
			// Only the other object's transform is set on the contact, whereas a Unity Collision
			// also reports the collider, contact points and relative velocity.
			SendToScripts (target, "OnCollisionEnter", new Collision { transform = other.transform });
		}

		static void SendToScripts (GameObject target, string message, object argument)
		{
			if (!target.activeInHierarchy) return;
			foreach (Component c in target.components.ToArray ())
				if (c is MonoBehaviour) Send ((MonoBehaviour)c, message, argument);
		}
	}
}
