using UnityEngine;

public class swipeControls : MonoBehaviour 
{	
	private int counter;

	public AnimationClip rightToward4;
	public AnimationClip rightToward5;
	public AnimationClip rightToward3;
	public AnimationClip rightToward2;
	
	public AnimationClip leftToward1;
	public AnimationClip leftToward2;
	public AnimationClip leftToward3;
	public AnimationClip leftToward4;
	
	public Transform childPlayer;

	private bool move;
	
	private void Start()
	{
		counter = 3;

		move = true;
	}

	private void Update()
	{
	}

	/*
	 * Called when player clicks/touches the Right Arrow UI button 
	 */
	public void moveRightFtn()
	{	
		//We don't want the counter and animation to increase when its at the 5th lane

		if(counter != 5 && move)
		{
			move = false;

			Invoke("resetBool",0.4f);

			//Increment the Counter which tracks the Lane number
			if(counter<5)
			counter++;
			
			//To Play the Animation for the lane when at lane number 2 = index 1
			if(counter == 2)
			{
				childPlayer.animation.Play(rightToward2.name, PlayMode.StopAll);
			}
			
			//To Play the Animation for the lane when at lane number 3 = index 2
			else if(counter == 3)
			{
				childPlayer.animation.Play(rightToward3.name, PlayMode.StopAll);
			}
			
			//To Play the Animation for the lane when at lane number 4 = index 3
			else if(counter == 4)
			{
				childPlayer.animation.Play(rightToward4.name, PlayMode.StopAll);
			}

			//To Play the Animation for the lane when at lane number 5 = index 4
			else if(counter == 5)
			{
				childPlayer.animation.Play(rightToward5.name, PlayMode.StopAll);
			}
		}
	}

	/*
	 * Called when player clicks/touches the Left Arrow UI button 
	 */
	public void moveLeftFtn()
	{			
		//We don't want the counter and animation to decrease when its at the 1st lane
		if(counter != 1 && move)
		{
			move = false;

			Invoke("resetBool",0.4f);

			//Decrement the counter by 1
			if(counter >= 2)
			counter--;
			
			//Play the animation of the left motion for lane 1
			if(counter == 1)
			{
				childPlayer.animation.Play(leftToward1.name, PlayMode.StopAll);
			}
			
			//Play the animation of the left motion for lane 2
			else if(counter == 2)
			{
				childPlayer.animation.Play(leftToward2.name, PlayMode.StopAll);
			}
			
			//Play the animation of the left motion for lane 3
			else if(counter == 3)
			{
				childPlayer.animation.Play(leftToward3.name, PlayMode.StopAll);
			}
			
			//Play the animation of the left motion for lane 4 or Index3
			else if(counter == 4)
			{
				childPlayer.animation.Play(leftToward4.name, PlayMode.StopAll);
			}
		}
	}

	private void resetBool()
	{
		move = true;
	}
	
	/*
	 * Called while lane change is happening to rotate the car to left or right
	 */
	public void laneChangeFtn()
	{
		//Rotate the car on Z axis to left
		childPlayer.localEulerAngles = new Vector3(childPlayer.localEulerAngles.x, childPlayer.localEulerAngles.y, Mathf.LerpAngle(childPlayer.localEulerAngles.z, -15,8f * Time.deltaTime));
			
		//Rotate the car on Y axis slighty to left
		childPlayer.transform.localEulerAngles = new Vector3(childPlayer.localEulerAngles.x,Mathf.LerpAngle(childPlayer.localEulerAngles.y,15,5f * Time.deltaTime), childPlayer.localEulerAngles.z);
	}
	
	/*
	 * Called when car is moved left or right to get back to normal position
	 */
	public void laneChangeEndFtn()
	{
		//roate the car back on Z to normal
		childPlayer.localEulerAngles = new Vector3(childPlayer.localEulerAngles.x, childPlayer.localEulerAngles.y, Mathf.LerpAngle(childPlayer.localEulerAngles.z, 0,8f * Time.deltaTime));
	
		//Rotate the car on Y back to normal
		childPlayer.transform.localEulerAngles = new Vector3(childPlayer.localEulerAngles.x,Mathf.LerpAngle(childPlayer.localEulerAngles.y,0,5f * Time.deltaTime), childPlayer.localEulerAngles.z);
	}
}
