/*
 * Slides this object forward along local z at 5 units per second, only while gameMode is "Play".
 */
using UnityEngine;

public class rampScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
				if(playerBikeControls.gameMode.Equals("Play"))
				{
			transform.localPosition+= new Vector3(0,0,5f * Time.deltaTime);
				}
	}
}
