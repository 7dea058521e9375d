/*
 * Helpers that build the scenes in code, standing in for the engine's scene files: objects with
 * names, tags and children, placeholder art (clips, sounds, sprites), and one generic pass that
 * fills every reference field a scene left empty with the scene object of the field's name, or a
 * placeholder of that name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();

	public static void RegisterAll ()
	{
		Host.Register ("splash", () => Build (Splash));
		Host.Register ("MainMenu", () => Build (MainMenu));
		Host.Register ("shop", () => Build (Shop));
		Host.Register ("gamePlay", () => Build (Gameplay));
		Host.Register ("gamePlay 1", () => Build (Gameplay));
	}

	/// <summary>Builds a scene, then fills what it left empty; clips are the scene's own.</summary>
	static void Build (Action scene)
	{
		clips.Clear ();
		scene ();
		Fill ();
	}

	/// <summary>A new object, under a parent if given, with a tag and active state.</summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent.transform);
		if (tag != null) go.tag = tag;
		go.SetActive (active);
		return go;
	}

	static GameObject At (this GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static T Add<T> (this GameObject go) where T : Component, new() { return go.AddComponent<T> (); }

	/// <summary>A placeholder animation clip; one clip a name, so scripts that share a name share its length.</summary>
	static AnimationClip Clip (string name, float length = 1f)
	{
		AnimationClip clip;
		if (!clips.TryGetValue (name, out clip)) clips[name] = clip = new AnimationClip { name = name, length = length };
		return clip;
	}

	static AnimationClip[] Clips (params string[] names) { return Array.ConvertAll (names, n => Clip (n)); }
	static T Art<T> (string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

	/// <summary>
	/// Fills each empty reference field of the scene's scripts: an object of the field's name (any
	/// case) or a placeholder made once under that name, with an Animation and an AudioSource;
	/// component fields take that component of it, or, for scripts and cameras, the scene's own.
	/// </summary>
	static void Fill ()
	{
		foreach (GameObject go in Host.Objects)
			foreach (Component c in go.components) {
				if (!(c is MonoBehaviour) || c.GetType ().Namespace != null) continue;
				foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.GetValue (c) != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null)) continue;
					object value = Placeholder (f.Name, f.FieldType);
					if (value != null) f.SetValue (c, value);
				}
			}
	}

	static object Placeholder (string name, Type type)
	{
		if (type.IsArray) return Array.CreateInstance (type.GetElementType (), 0);
		if (type == typeof (AnimationClip)) return Clip (name);
		if (type == typeof (AudioClip) || type == typeof (Sprite)) {
			UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance (type);
			art.name = name;
			return art;
		}
		if (!typeof (UnityEngine.Object).IsAssignableFrom (type)) return null;
		if (type.Namespace == null || type == typeof (Camera)) {
			foreach (GameObject go in Host.Objects)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c)) return c;
			if (type.Namespace == null) return null;
		}
		GameObject holder = null;
		foreach (GameObject go in Host.Objects)
			if (string.Equals (go.name, name, StringComparison.OrdinalIgnoreCase)) {
				holder = go;
				break;
			}
		if (holder == null) {
			holder = Obj (name, null, type != typeof (GameObject));
			holder.Add<Animation> ();
			holder.Add<AudioSource> ();
		}
		if (type == typeof (GameObject)) return holder;
		if (type == typeof (Transform)) return holder.transform;
		foreach (Component c in holder.components)
			if (type.IsInstanceOfType (c)) return c;
		return holder.AddComponent (type);
	}
}
