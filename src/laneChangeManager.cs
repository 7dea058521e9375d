/*
 * Steers the rider between five lanes, numbered 1 to 5 in counter, at x values of -6.5, -3.5, 0,
 * 3.25 and 6. leftLaneFtn or rightLaneFtn starts a coroutine that steps counter one lane every
 * 0.15 seconds until the matching end call stops it. Meanwhile Update slides this object's x
 * toward the chosen lane and tilts childPlayer into the turn. A ramp collision cancels input and
 * bounces the rider back toward the lane it left.
 */
using UnityEngine;
using System.Collections;

public class laneChangeManager : MonoBehaviour {

	public Transform childPlayer;
	public Transform player;
	bool changingLeftLane;
	bool changingRightLane;
	public int counter;
	float xPosition;
	public Transform leftButton;
	public Transform rightButton;
	public AnimationClip resizeBtn;
	private bool collided;
	/// <summary>
	/// Lane before the last step; laneChangeOnRampCollision compares it with counter to tell which
	/// way the rider was moving.
	/// </summary>
	int previousLane; 

	// Use this for initialization
	void Start () {
		counter = 3;
		previousLane = 3;
		collided = false;
	}
	
	// Update is called once per frame
	void Update () {

		// With controls off, time over or the rider dead, both lane changes are ended every frame
		// and x stops moving.
		if(!playerBikeControls.disableControls && !playerBikeControls.timeOver && !playerBikeControls.isdead)
		{
			if(playerBikeControls.bikeStatus == 0)
			{
				// bikeStatus 1 tilts the rider by 1 degree of roll instead of 10; yaw stays at 15
				// either way.
				checkForLaneChange(-15f, 10f, 15f, -10f);
			}
			else if(playerBikeControls.bikeStatus == 1)
			{
				checkForLaneChange(-15f, 1f, 15f, -1f);
			}
		}
		else
		{
			rightLaneEndFtn();
			leftLaneEndFtn();
		}
	}

	void checkForLaneChange(float leftYangle, float leftZangle, float rightYangle, float rightZangle)
	{
		if(changingLeftLane)
		{
			// Still right of the target: yaw and roll ease toward the turn angles while x closes
			// 5*deltaTime of the gap each frame.
			if(transform.position.x > xPosition)
			{
				childPlayer.localEulerAngles = new Vector3(0,Mathf.LerpAngle(childPlayer.localEulerAngles.y,leftYangle,5* Time.deltaTime),
				                                           Mathf.LerpAngle(childPlayer.localEulerAngles.z,leftZangle,2* Time.deltaTime));
				
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,xPosition,5*Time.deltaTime),
				                                 transform.position.y,transform.position.z);
			}
			else
			{
				// Target reached or passed: x snaps to it and the rider straightens.
				childPlayer.localEulerAngles = new Vector3(0,Mathf.LerpAngle(childPlayer.localEulerAngles.y,0,8* Time.deltaTime),
				                                           Mathf.LerpAngle(childPlayer.localEulerAngles.z,0,8* Time.deltaTime));
				transform.position = new Vector3(xPosition,transform.position.y,transform.position.z);
			}
		}
		else if(changingRightLane)
		{
			if(transform.position.x < xPosition)
			{
				childPlayer.localEulerAngles = new Vector3(0,Mathf.LerpAngle(childPlayer.localEulerAngles.y,rightYangle,5* Time.deltaTime)
				                                           ,Mathf.LerpAngle(childPlayer.localEulerAngles.z,rightZangle,2* Time.deltaTime));
				
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,xPosition,5*Time.deltaTime),
				                                 transform.position.y,transform.position.z);

			}
			else
			{
				childPlayer.localEulerAngles = new Vector3(0,Mathf.LerpAngle(childPlayer.localEulerAngles.y,0,8* Time.deltaTime),
				                                           Mathf.LerpAngle(childPlayer.localEulerAngles.z,0,8* Time.deltaTime));
				
				transform.position = new Vector3(xPosition,transform.position.y,transform.position.z);
				
			}
		}
		else
		{
			// No change in progress: x keeps easing in at 3*deltaTime, which also finishes a step
			// whose change was ended before x arrived.
			transform.position = new Vector3(Mathf.Lerp(transform.position.x,xPosition,3* Time.deltaTime),
			                                 transform.position.y,transform.position.z);
			if(childPlayer.localPosition.x > xPosition-0.05f||childPlayer.localPosition.x <xPosition+0.05f )
			{
				childPlayer.localEulerAngles = new Vector3(0,Mathf.LerpAngle(childPlayer.localEulerAngles.y,0,8* Time.deltaTime),
				                                           Mathf.LerpAngle(childPlayer.localEulerAngles.z,0,8* Time.deltaTime));
			}
		}

	}

	public void laneChangeOnRampCollision()
	{
		collided = true;
		rightLaneEndFtn();
		leftLaneEndFtn();
		// If none of the bands below matches, the target stays at the current x and counter is
		// unchanged.
		xPosition = transform.position.x;
		// The last step went right, so the rider is sent to the nearest lane left of x. For
		// example, moving from lane 3 to 4 and hitting at x 1.8 gives x 0 and counter 3. The else
		// branch mirrors this toward the right.
		if(previousLane < counter)
		{
			if(transform.position.x > 3.25)
			{
				xPosition = 3.25f;
				counter = 4;
			}
			else if(transform.position.x > 0)
			{
				xPosition = 0f;
				counter = 3;
			}
			else if(transform.position.x > -3.5)
			{
				xPosition = -3.5f;
				counter = 2;
			}
			else if(transform.position.x > -6.5)
			{
				xPosition = -6.5f;
				counter = 1;
			}
			
			rightLaneEndFtn();
			collided= false;
			changingLeftLane = true;
			// Cancelling first leaves only one pending end call, so the bounce lasts 0.4 seconds.
			CancelInvoke("leftLaneEndFtn");
			Invoke("leftLaneEndFtn",0.4f);
		}
		else 
		{
			if(transform.position.x < -6.5)
			{
				counter = 1;
				xPosition = -6.5f;
			}
			else if(transform.position.x < -3.5)
			{
				counter = 2;
				xPosition = -3.5f;
			}
			else if(transform.position.x < 0)
			{
				counter = 3;
				xPosition = 0f;
			}
			else if(transform.position.x < 3.25)
			{
				counter = 4;
				xPosition = 3.25f;
			}
			else if(transform.position.x < 6)
			{
				counter = 5;
				xPosition = 6f;
			}
			leftLaneEndFtn();
			collided= false;
			changingRightLane = true;
			CancelInvoke("rightLaneEndFtn");
			Invoke("rightLaneEndFtn",0.4f);
			
			
		}

		collided = false;

	}
	/// <summary>
	/// Ignored while controls are off, while a right change runs, or in lane 1.
	/// </summary>
	public void leftLaneFtn()
	{
		if(!playerBikeControls.disableControls && !collided)
		{
			if(!changingRightLane)
			{
				if( counter != 1)
				{
					leftButton.animation[resizeBtn.name].speed = 1;
					leftButton.animation.Play(resizeBtn.name, PlayMode.StopAll);	
					StartCoroutine("changeLeftLane");
					changingLeftLane = true;
				}

			}
		}
	}

	/// <summary>
	/// The first step happens inside StartCoroutine, before the first wait, so a short press still
	/// moves one lane.
	/// </summary>
	IEnumerator changeLeftLane()
	{
		while(true)
		{
			if(!collided)
			{
				if(counter != 1)
				{
					previousLane = counter;
					counter--;
					if(counter == 4)
					{
						xPosition = 3.25f;
					}
					else if (counter == 3)
					{
						xPosition = 0f;
					}
					else if (counter == 2)
					{
						xPosition = -3.5f;
					}
					else if (counter == 1)
					{
						xPosition = -6.5f;
					}
				}
			}
			yield return new WaitForSeconds(0.15f);
		}
	}

	/// <summary>
	/// Plays the button resize clip backwards and stops the stepping; the rider still finishes
	/// sliding to xPosition in checkForLaneChange.
	/// </summary>
	public void leftLaneEndFtn()
	{
		StopCoroutine("changeLeftLane");
		leftButton.animation[resizeBtn.name].speed = -1;
		leftButton.animation.Play(resizeBtn.name,PlayMode.StopAll);
		changingLeftLane = false;

	}
	

	public void rightLaneFtn()
	{
		if(!playerBikeControls.disableControls && !collided)
		{
			if(!changingLeftLane)
			{
				if( counter != 5)
				{
					rightButton.animation[resizeBtn.name].speed = 1;
					rightButton.animation.Play(resizeBtn.name, PlayMode.StopAll);	
					StartCoroutine("changeRightLane");
					changingRightLane = true;
				}
			}
		}
	}

	/// <summary>
	/// Mirror of changeLeftLane, stepping up toward lane 5.
	/// </summary>
	IEnumerator changeRightLane()
	{

		while(true)
		{
			if(!collided)
			{

				if(counter != 5)
				{
					previousLane = counter;
					counter++;

					if(counter == 5)
					{
						xPosition = 6f;
					}
					else if (counter == 4)
					{
						xPosition = 3.25f;
					}
					else if (counter == 3)
					{
						xPosition = 0f;
					}
					else if (counter == 2)
					{
						xPosition = -3.5f;
					}
					else if (counter == 1)
					{
						xPosition = -6.5f;
					}
				}
				
			}
			yield return new WaitForSeconds(0.15f);

			
		}
	}


	public void rightLaneEndFtn()
	{
		StopCoroutine("changeRightLane");
		rightButton.animation[resizeBtn.name].speed = -1;
		rightButton.animation.Play(resizeBtn.name,PlayMode.StopAll);
		changingRightLane = false;
	}
}
