/*
 * Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the
 * components hold the values that the scripts set and read; the host selects the pressed button.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	public class RectTransform
	{
		public Vector2 anchoredPosition;
	}

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		readonly RectTransform rect = new RectTransform ();
		public RectTransform rectTransform { get { return rect; } }
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Toggle : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
	/// <summary>One event system for the whole run; the host sets the selected object when a button is pressed.</summary>
	public class EventSystem
	{
		static readonly EventSystem instance = new EventSystem ();
		public static EventSystem current { get { return instance; } }
		public GameObject currentSelectedGameObject { get; set; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>The namespace that shopManager imports; nothing in it is called.</summary>
	internal static class GameCenterPlatformNamespace { }
}
