/*
 * Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
 * Behaviour and MonoBehaviour with Invoke and coroutines. It keeps state only; the frame loop that
 * calls the messages lives in Host.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) Host.DestroyObject (go);
			else if (obj is Component && !(obj is Transform)) Host.DestroyComponent ((Component)obj);
		}

		public static Object Instantiate (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Host.Clone (source);
			if (original is GameObject) return copy;
			return original is Transform ? copy.transform : (Object)copy.components[source.components.IndexOf ((Component)original)];
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate (original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		internal Object CloneMembers () { return (Object)MemberwiseClone (); }
		public override string ToString () { return name; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Host.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Host.ActivationChanged (this, !was);
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof (T)); }

		internal Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			Host.ComponentAdded (c);
			return c;
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.objects.ToArray ())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in Host.objects.ToArray ())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		/// <summary>
		/// Only a direct child with that exact name matches; Unity's also accepts a path such as
		/// "a/b" down to grandchildren.
		/// </summary>
		public Transform FindChild (string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		/// <summary>
		/// Local position and rotation stay as they are, so the world pose moves with the new
		/// parent; Unity's SetParent (parent) keeps the world position and rotation by default.
		/// </summary>
		public void SetParent (Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 position
		{
			// Parent scale is not applied here, unlike Unity, where a child's world position also
			// includes the parents' localScale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }

		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle); }

		static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && script.awoken && gameObject.activeInHierarchy) Host.Send (script, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal object waitingFor;
		internal double resumeAt;
		internal int lastFrame = -1;
	}

	internal class PendingInvoke
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal double due;
		internal float repeatRate = -1;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Host.invokes.Add (new PendingInvoke { owner = this, methodName = methodName, due = Time.time + time }); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new PendingInvoke { owner = this, methodName = methodName, due = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke (string methodName) { Host.invokes.RemoveAll (i => i.owner == this && i.methodName == methodName); }
		public void CancelInvoke () { Host.invokes.RemoveAll (i => i.owner == this); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }

		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo method = Host.FindMethod (GetType (), methodName);
			object[] args = method.GetParameters ().Length == 0 ? null : new object[] { value };
			return Host.StartCoroutine (this, (IEnumerator)method.Invoke (this, args), methodName);
		}

		public void StopCoroutine (string methodName) { Host.coroutines.RemoveAll (c => c.owner == this && c.methodName == methodName); }
		public void StopCoroutine (IEnumerator routine) { Host.coroutines.RemoveAll (c => c.owner == this && c.routine == routine); }

		public static void print (object message) { Debug.Log (message); }
	}
}
