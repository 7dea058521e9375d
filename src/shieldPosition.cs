/*
 * Pins this effect to the bike in every LateUpdate, 1.2 units ahead in z when the vehicle value is
 * 5. isCoins is never set true here, so x always follows the bike too.
 */
using UnityEngine;

public class shieldPosition : MonoBehaviour {

	public Transform bike;
	bool isCoins;
	float distance;
	// Use this for initialization
	void Start () {
		distance=0f;
		if(PlayerPrefs.GetInt("vehicles")==5){
			distance = 1.2f;
		}
		isCoins = false;
		if(transform.name.Equals("coin collect Effect")){
		}
	}


	void LateUpdate () {
		if(isCoins)
		{
		transform.position = new Vector3(transform.position.x,bike.position.y,bike.position.z+distance);
		}
		else
		{
		transform.position = new Vector3(bike.position.x,bike.position.y,bike.position.z+distance);
		}
	}
}
