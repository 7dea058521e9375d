/*
 * Reacts to the player's contacts with traffic, hurdles, side walls and ramp triggers. A traffic
 * hit plays a sound chosen by the stored "vehicles" value (and by shopManager.bikeType when that
 * value is 4), shakes the camera and runs carHitFtn, which either uses up the shield or drops
 * playerBikeControls.currentPower. Every slowdown stores the earlier power in originalValue and
 * schedules resetPower, cancelling any pending restore first so back-to-back hits extend one
 * slowdown instead of restoring early. Wall hits named leftSide or rightSide force a lane change
 * and flash the opposite side's friction effect for half a second.
 */
using UnityEngine;

public class playerCollisionManager : MonoBehaviour
{
		public AudioClip bikeHitSound;
		public AudioClip quadBikeHitSound;
		public AudioClip carHitSound;
		public AudioClip hurdleHitSound;
		public AudioClip skateHitSound;
		public AudioClip bicycleHitSound;

		public playerBikeControls playerBikeScript;
		public laneChangeManager laneControls;
		public Transform tallguy;
		public Transform fatguy;
		public Transform skateGuy;
		public skateControls skateControlScript;
		public bicycleControl bicycleScript;

		public Transform childPlayer;
		public cameraShake camShakeScript;
		private int originalValue;

		public GameObject frictionEffect;
		public GameObject shieldEffect;
		public GameObject LeftFrictionEffect;
		public GameObject rightFrictionEffect;
		private Transform carCollider;


		void Start ()
		{
				// Plays the hit animation at double speed; carHitFtn switches back to race or
				// boost after 0.584 s through resetAnim.
				tallguy.animation ["bikejump"].speed = 2f;
				fatguy.animation ["bikejump"].speed = 2f;
		}

		void skaterDeath ()
		{
				// Freezes every position and rotation axis and zeroes velocity, so the body stays
				// where it crashed before the skate or bicycle death routine runs.
				transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
				transform.rigidbody.velocity = Vector3.zero;
				if (PlayerPrefs.GetInt ("vehicles") == 2) {
						skateControlScript.deathFtn ();
				} else if (PlayerPrefs.GetInt ("vehicles") == 3) {
						bicycleScript.deathFtn ();
				}
				playerBikeScript.collisionFtn ();
				playerBikeScript.camShakeFtn (0.1f, 0.25f, 1f);
		}

		void reducePlayerSpeed ()
		{
				// Keeps the power to return to. A power of 50 is stored as is, while at 35 or less,
				// as during an earlier slowdown, the stored power stays unless it is below 35, so the
				// restore after 1.5 s never goes below 35 nor below the power before that slowdown.
				if (playerBikeControls.currentPower > 35) {
						originalValue = playerBikeControls.currentPower;
				} else if (originalValue < 35) {
						originalValue = 35;
				}
				playerBikeControls.currentPower = 10;

				CancelInvoke ("resetPower");
				Invoke ("resetPower", 1.5f);
				print ("reduce player speed: " + playerBikeControls.currentPower);
		}

		void OnCollisionEnter (Collision col)
		{
				if (col.transform.tag.Equals ("Cars")) {
						if (PlayerPrefs.GetInt ("vehicles") == 2) {
								transform.audio.PlayOneShot (skateHitSound);
						} else if (PlayerPrefs.GetInt ("vehicles") == 3) {
								transform.audio.PlayOneShot (bicycleHitSound);
						}
						if (PlayerPrefs.GetInt ("vehicles") == 4) {
								if (shopManager.bikeType == 2 || shopManager.bikeType == 1) {
										transform.audio.PlayOneShot (bikeHitSound);
								} else if (shopManager.bikeType == 3) {
										transform.audio.PlayOneShot (quadBikeHitSound);
								}
						}

						if (PlayerPrefs.GetInt ("vehicles") == 5) {
								transform.audio.PlayOneShot (carHitSound);
						}
							
						// For skate and bicycle, the shield case skips the camera shake; carHitFtn
						// then uses up the shield.
						if (PlayerPrefs.GetInt ("vehicles") == 2 || PlayerPrefs.GetInt ("vehicles") == 3) {
								if (playerBikeControls.shieldOn) {
										carHitFtn (col.transform);
								} else {
										carHitFtn (col.transform);
										playerBikeScript.camShakeFtn (0.1f, 0.25f, 1f);
								}
						} else if (PlayerPrefs.GetInt ("vehicles") > 3) {
								carHitFtn (col.transform);
								playerBikeScript.camShakeFtn (0.15f, 0.25f, 1f);
						}
				}
				if (col.transform.tag.Equals ("hurdles")) {
						if (PlayerPrefs.GetInt ("vehicles") == 2 || PlayerPrefs.GetInt ("vehicles") == 3) {
	
								transform.audio.PlayOneShot (hurdleHitSound);
								// A hurdle hit with the shield on only costs the shield; power is
								// not touched.
								if (playerBikeControls.shieldOn) {
										playerBikeControls.shieldOn = false;
										shieldEffect.SetActive (false);
										playerBikeScript.camShakeFtn (0.12f, 0.25f, 1f);
								} else {
										playerBikeScript.camShakeFtn (0.12f, 0.25f, 1f);
										reducePlayerSpeed ();
								}
						}
				}

				if (col.transform.name.Equals ("leftSide")) {
						laneControls.laneChangeOnRampCollision ();
						playerBikeScript.camShakeFtn (0.15f, 0.25f, 1f);
						// Hitting the left wall lights the right effect and vice versa;
						// sidefrictionOff turns both off.
						rightFrictionEffect.SetActive (true);
						Invoke ("sidefrictionOff", 0.5f);
				}

				if (col.transform.name.Equals ("rightSide")) {
						laneControls.laneChangeOnRampCollision ();
						playerBikeScript.camShakeFtn (0.15f, 0.25f, 1f);
						LeftFrictionEffect.SetActive (true);
						Invoke ("sidefrictionOff", 0.5f);
				}
				
		}

		void OnTriggerEnter (Collider col)
		{
				if (col.transform.name.Equals ("rampenter")) {
						playerBikeScript.RampStarted ();
				}
		}

		void sidefrictionOff ()
		{
				LeftFrictionEffect.SetActive (false);
				rightFrictionEffect.SetActive (false);
		}

		void OnTriggerExit (Collider col)
		{
				if (col.transform.name.Equals ("rampexit")) {
						playerBikeScript.AirTimeStarted = true;
				}
		}

		void carHitFtn (Transform hit)
		{
				// Side colliders sit two levels under the car root, so their TrafficControl is on
				// the grandparent; a front hit carries it on the hit object itself.
				if (hit.transform.name.Contains ("Side")) {
						carCollider = hit.transform.parent.parent;
						carCollider.GetComponent<TrafficControl> ().sideCollision = true;
				} else {
						carCollider = hit.transform;
				}

				if (playerBikeControls.shieldOn) {
						playerBikeControls.shieldOn = false;
						shieldEffect.SetActive (false);
						carCollider.GetComponent<TrafficControl> ().sideCollision = true;
				} else {
		
						// Example: a power of 40 is kept as 40 and restored after 2.5 s. A power
						// of 15 is replaced by max_power, so the restore lifts the player to full
						// power.
						if (playerBikeControls.currentPower > 20) {
								originalValue = playerBikeControls.currentPower;
						} else {
								originalValue = playerBikeScript.max_power;
						}
						playerBikeControls.currentPower = 20;
						CancelInvoke ("resetPower");
						Invoke ("resetPower", 2.5f);
				}
				tallguy.animation.Play ("bikejump", PlayMode.StopAll);
				fatguy.animation.Play ("bikejump", PlayMode.StopAll);

				Invoke ("resetAnim", 0.584f);
		
				playerBikeScript.camShakeFtn (0.1f, 0.25f, 0.25f);
		
				frictionEffect.SetActive (true);
				// Only x follows the player, which puts the sparks in the rider's lane while
				// height and depth stay as placed.
				frictionEffect.transform.position = new Vector3 (childPlayer.transform.position.x, frictionEffect.transform.position.y, frictionEffect.transform.position.z);
				carCollider.GetComponent<TrafficControl> ().collisionEffect ();
				Invoke ("disableFriction", 0.25f);

		}

		void resetBool ()
		{

		}

		void resetPower ()
		{
				// Stored values below 20 fall back to max_power.
				if (originalValue >= 20) {
						playerBikeControls.currentPower = originalValue;
				} else {
						playerBikeControls.currentPower = playerBikeScript.max_power;
				}
		}

		void resetAnim ()
		{
				// Returns to whichever loop matches the current boost state.
				if (!playerBikeControls.boostbool) {
						tallguy.animation.Play ("race", PlayMode.StopAll);
						fatguy.animation.Play ("race", PlayMode.StopAll);
				} else {
						tallguy.animation.Play ("boost", PlayMode.StopAll);
						fatguy.animation.Play ("boost", PlayMode.StopAll);
				}
		}

		void disableFriction ()
		{
				frictionEffect.SetActive (false);
		}
}
