/*
 * Knocks a hurdle into the air when the player or a car hits it, hides it three seconds later, and
 * lets reset put it back as it started.
 */
using UnityEngine;

public class hurdleflew : MonoBehaviour {
	private bool forceonce;
	public float yForce;
	public float zForce;
	public float waitTime;
	private Vector3 startingPos;
	private Vector3 startingAngles;
	private Transform player; 

	// Use this for initialization
	void Start () {
		forceonce = true;
		startingPos = transform.localPosition;
		startingAngles = transform.localEulerAngles;
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	

	/// <summary>
	/// Restores the local pose saved in Start and removes the Rigidbody added on impact, so the
	/// hurdle is static again.
	/// </summary>
	public void reset()
	{
		forceonce = true;
		gameObject.SetActive(true);
		transform.localPosition = startingPos;
		transform.localEulerAngles = startingAngles;
		Destroy(rigidbody);
	}


	void OnCollisionEnter(Collision col)
	{
		if(col.transform.tag.Equals("Player") || col.transform.tag.Equals("Cars"))
		{
			if(forceonce)
			{
				Rigidbody rb = gameObject.AddComponent<Rigidbody>();
				rb.constraints = RigidbodyConstraints.None;
				// Forward speed is the player's z speed plus 20, so at a player speed of 30 the
				// hurdle leaves at 50, ahead of the rider.
				rb.velocity = new Vector3(0,yForce,player.rigidbody.velocity.z + 20);
				rb.AddForce(new Vector3(0,yForce,player.rigidbody.velocity.z + 20),ForceMode.Force);
				transform.FindChild("shadow").gameObject.SetActive(false);
				forceonce = false;
				Invoke("disable",3f);
				Invoke("enableCollider",waitTime);
			}
		}
	}

	void enableCollider()
	{
		transform.collider.enabled = true;
	}

	void disable()
	{
		transform.gameObject.SetActive(false);
	}
}
