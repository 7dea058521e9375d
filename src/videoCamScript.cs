/*
 * Switches between the riding camera and the ramp camera: RampStartFtn hands the view to the ramp
 * camera, RampEndFtn back to the main one.
 */
using UnityEngine;

public class videoCamScript : MonoBehaviour
{
	public Camera mainCamera;
	public Camera rampCamera;

	public void RampStartFtn ()
	{
		rampCamera.enabled = true;
		mainCamera.enabled = false;
	}

	public void RampEndFtn ()
	{
		mainCamera.enabled = true;
		rampCamera.enabled = false;
	}
}
