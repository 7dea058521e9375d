/*
 * Hides the lock image when PlayerPrefs holds "true" under the object's name plus "Unlocked";
 * "level1Unlocked" is set first.
 */
using UnityEngine;

public class levelPreferences : MonoBehaviour
{
	public GameObject lockImage;
	private int levelNumberINT;


	void Awake ()
	{

		// int.Parse throws if the object's name contains no digits.
		levelNumberINT = int.Parse(System.Text.RegularExpressions.Regex.Match (transform.name, @"\d+").Value);

		PlayerPrefs.SetString ("level1Unlocked", "true");
		if (PlayerPrefs.GetString (transform.name + "Unlocked").Equals ("true")) {
			lockImage.SetActive (false);
		} else {
			lockImage.SetActive (true);
		}

	}

}
