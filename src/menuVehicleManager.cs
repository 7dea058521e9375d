/*
 * Reveals the first three vehicles one by one, half a second apart, through a coroutine started in
 * Start. The array needs at least three entries.
 */
using UnityEngine;
using System.Collections;

public class menuVehicleManager : MonoBehaviour {

	public GameObject[] vehicles;

	// Use this for initialization
	void Start () {
		StartCoroutine ("showVehicle");
	}


	IEnumerator showVehicle()
	{
				yield return new WaitForSeconds(0.5f);
				vehicles [0].SetActive (true);

				yield return new WaitForSeconds(0.5f);
				vehicles [1].SetActive (true);

				yield return new WaitForSeconds(0.5f);
				vehicles [2].SetActive (true);

				yield return new WaitForSeconds(0.5f);

	}
	// Update is called once per frame
	void Update () {

	}
}
