/*
 * The bicycle rider for the "vehicles" value 3, the counterpart of skateControls (value 2) without
 * jump and slide: it plays the riding, boost and ramp animations on the rider, and on death plays
 * the crash and freezes the vehicle until revive.
 */
using UnityEngine;

public class bicycleControl : MonoBehaviour
{
	public AnimationClip rideAnim;
	public AnimationClip boostAnim;
	public AnimationClip rampAnim;
	public AnimationClip deathAnim;

	public Transform child;

	private bool deathOnce;

	private void Awake ()
	{
		//Only the bicycle uses this script
		if (PlayerPrefs.GetInt ("vehicles") != 3) {
			gameObject.SetActive (false);
		}
	}

	private void Start ()
	{
		child.animation [rideAnim.name].wrapMode = WrapMode.Loop;
		deathOnce = true;
	}

	public void revive ()
	{
		child.gameObject.SetActive (true);
		deathOnce = true;
		rideFtn ();
	}

	public void boostFtn ()
	{
		child.animation.Play (boostAnim.name, PlayMode.StopAll);
	}

	public void boostEndFtn ()
	{
		rideFtn ();
	}

	public void rampStartFtn ()
	{
		child.animation.Play (rampAnim.name, PlayMode.StopAll);
	}

	public void rampEndFtn ()
	{
		rideFtn ();
	}

	public void deathFtn ()
	{
		if (deathOnce) {
			deathOnce = false;
			playerBikeControls.isdead = true;
			child.animation.Play (deathAnim.name, PlayMode.StopAll);
			transform.root.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
	}

	private void rideFtn ()
	{
		if (!playerBikeControls.levelClear) {
			if (playerBikeControls.boostbool) {
				child.animation.Play (boostAnim.name, PlayMode.StopAll);
			} else {
				child.animation.Play (rideAnim.name, PlayMode.StopAll);
			}
		}
	}
}
