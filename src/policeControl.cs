/*
 * Chase vehicle that copies the player's lane x in every LateUpdate and drives forward at its own
 * speed. While matching, it sets its speed to the player's speed plus 1 whenever it falls more
 * than 5 units behind. startReducing stops the matching and sets the speed to the player's speed
 * minus 1 every 2 s, so the vehicle drops back.
 */
using UnityEngine;
using System.Collections;

public class policeControl : MonoBehaviour {

	public Transform player;
	private float speed;

	bool matchSpeed;
	// Use this for initialization
	void Start () {
		matchSpeed = true;
	}

	void startReducing ()
	{
	StartCoroutine( "reduceSpeed" );
	}

	void FixedUpdate () {
		if(matchSpeed)
		{
		manageSpeed();
		}
		transform.Translate(Vector3.forward * speed* Time.deltaTime);
	}

	void LateUpdate () {
		transform.position = new Vector3 (player.position.x,transform.position.y,transform.position.z);
	}

	IEnumerator reduceSpeed()
	{
		while(true)
		{
		matchSpeed = false;
		speed =  player.rigidbody.velocity.magnitude-1f;
		yield return new WaitForSeconds(2f);
		}
	}

	void manageSpeed()
	{
		if(transform.position.z < player.position.z-5f)
		{
		speed =  player.rigidbody.velocity.magnitude+1f;
		}
	}
}
