/*
 * Hides a track's lock image when PlayerPrefs holds "true" under the object's name plus "Unlocked",
 * as levelPreferences does for levels; the shop calls resetTexture again after a video unlocks a
 * track.
 */
using UnityEngine;

public class envPreference : MonoBehaviour
{
	public GameObject lockImage;

	void Awake ()
	{
		resetTexture ();
	}

	public void resetTexture ()
	{
		if (PlayerPrefs.GetString (transform.name + "Unlocked").Equals ("true")) {
			lockImage.SetActive (false);
		} else {
			lockImage.SetActive (true);
		}
	}
}
