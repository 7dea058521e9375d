/*
 * One traffic car of a block that resetTraffic recycles. collisionEffect shows the hit and records
 * the car in the block's collidedChild list, so that the block resets it; once sideCollision is set
 * the car is knocked aside, out of the player's way. While updateScore is set the car adds its
 * points to the score once, when the player passes it; resetTraffic sets it again. reset puts the
 * car back as it started.
 */
using UnityEngine;

public class TrafficControl : MonoBehaviour
{
	public GameObject hitEffect;
	public bool sideCollision;
	public bool updateScore = true;
	public int points = 10;
	private Vector3 startingPos;
	private Vector3 startingAngles;
	private Transform player;
	private resetTraffic blockScript;

	void Start ()
	{
		startingPos = transform.localPosition;
		startingAngles = transform.localEulerAngles;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		blockScript = transform.parent.GetComponent<resetTraffic> ();
	}

	void Update ()
	{
		// Pushed away from the player's side until it stands 8 units from its lane.
		if (sideCollision && Mathf.Abs (transform.localPosition.x - startingPos.x) < 8f) {
			float side = transform.position.x < player.position.x ? -1f : 1f;
			transform.localPosition += new Vector3 (side * 20f * Time.deltaTime, 0, 0);
			transform.Rotate (0, side * 90f * Time.deltaTime, 0);
		}
		if (updateScore && player.position.z > transform.position.z) {
			updateScore = false;
			playerBikeControls.score += points;
		}
	}

	public void collisionEffect ()
	{
		hitEffect.SetActive (true);
		if (!blockScript.collidedChild.Contains (transform)) {
			blockScript.collidedChild.Add (transform);
		}
	}

	public void reset ()
	{
		sideCollision = false;
		transform.localPosition = startingPos;
		transform.localEulerAngles = startingAngles;
		hitEffect.SetActive (false);
	}
}
