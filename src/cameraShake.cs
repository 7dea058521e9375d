/*
 * Shakes the camera it sits on while enabled: for shakeDuration seconds its local position jumps
 * around the resting point by up to shakeAmount, then it settles back. Callers set both values and
 * then enable the script.
 */
using UnityEngine;

public class cameraShake : MonoBehaviour
{
	public float shakeAmount;
	public float shakeDuration;
	private Vector3 originalPos;

	void OnEnable ()
	{
		originalPos = transform.localPosition;
	}

	void Update ()
	{
		if (shakeDuration > 0) {
			transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shakeDuration -= Time.deltaTime;
		} else {
			transform.localPosition = originalPos;
		}
	}

	void OnDisable ()
	{
		transform.localPosition = originalPos;
	}
}
