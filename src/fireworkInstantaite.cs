/*
 * While enabled, spawns a fireworks copy at a fixed point every 0.75 seconds; disabling the object
 * ends the loop.
 */
using UnityEngine;
using System.Collections;

public class fireworkInstantaite : MonoBehaviour {
	public GameObject fireworks;
	private Vector3 position;

	void OnEnable () {
		position = new Vector3(5.75f,-0.11f,1.59f);
		StartCoroutine("startFireworks");
	}

	IEnumerator startFireworks()
	{
		while(true)
		{
			Instantiate(fireworks,position,Quaternion.identity); 
			yield return new WaitForSeconds(0.75f);
		}
	}

}
