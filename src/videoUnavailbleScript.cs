/*
 * The notice that no video is available: show makes it visible.
 */
using UnityEngine;

public class videoUnavailbleScript : MonoBehaviour
{
	public GameObject notice;

	public void show ()
	{
		notice.SetActive (true);
	}
}
