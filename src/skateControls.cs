using UnityEngine;

public class skateControls : MonoBehaviour 
{
	//All the audio files
	public AudioClip jumpSound;
	

	//All the animations
	public AnimationClip jumpStartAnim;
	public AnimationClip jumpEndAnim;
	public AnimationClip slideStartAnim;
	public AnimationClip slideEndAnim;
	public AnimationClip boostAnim;
	public AnimationClip skateAnim;
	public AnimationClip stunt;
	public AnimationClip stunt2;
	public AnimationClip levelClearAnimation;
	

	//Other variables to control bike jumps and slides and Deaths
	private bool isJumping;
	private bool isSliding;
	private Vector3 fp;
	private Vector3 lp;
	
	public BoxCollider boxCol;
	public Transform ragdoll;
	
	public camFollow camFollowScript;
	
	public Transform child;
	
	private bool deathOnce;
	
	private bool onRampOnce;
	
	private Transform ragdoll_rigid;
	
	private void Awake()
	{
		//If we don't have Halo as a vehicle disable this script
		if(PlayerPrefs.GetInt("vehicles") != 2)
		{

			gameObject.SetActive(false);
		}
	}
	
	/*
	 * Set the wrap mode to animations and play starting animation
	 */
	private void Start ()
	{
		//Set the wrap mode for the skateboard looping animation
		child.animation[skateAnim.name].wrapMode = WrapMode.Loop;

		//To prevent playing the skateboard starting animation again
		//When starting on a ramp
		onRampOnce = true;

		//Set the values to false
		isJumping = isSliding = false; 
		
		//set the speed of Jump and Slide to make them faster
		child.transform.animation[jumpStartAnim.name].speed = 2.0f; 
		child.transform.animation[slideStartAnim.name].speed = 2.0f; 

		//To allow us only once when death
		deathOnce = true;
		
		//InvokeRepeating the performStunt function
		InvokeRepeating("performStunt",1.5f,20f);
	}
	
	/*
	 * Called every 20 sec to play an animation for 
	 * Stunt on the skateboard equipped to boss 
	 */
	public void performStunt()
	{
		//If my skateboard is not dead and is not sliding or jumping
		if(!playerBikeControls.isdead && !isSliding && !isJumping)
		{		
			//Random 0 to 9
			int randomNo = Random.Range(0,10);
			
			//Divisible by 2 gives stunt2
			if(randomNo % 2 == 0) 
			{
				randomNo = 1;
			}
			
			//Otherwise Stunt1
			else
			{
				randomNo = 0;
			}
			
			//Play Stunt1 animation 
			if(randomNo == 0)
			{
				child.transform.animation.Play(stunt.name, PlayMode.StopAll);
				
				//Call the skateFtn after Stunt animation 
				//to play normal skateboarding animation
				Invoke("skateFtn", stunt.length);	
			}
			
			//Play Stunt2 animation
			else if(randomNo == 1)
			{
				child.transform.animation.Play(stunt2.name, PlayMode.StopAll);
				
				//Call the skateFtn after Stunt animation 
				//to play normal skateboarding animation
				Invoke("skateFtn", stunt2.length);	
			}
		}
		
		//Play the sound no matter what for game like feel
		audio.PlayOneShot(jumpSound);
	}
	
	//Any funciton you need to play when level clear
	public void levelClearFtn()
	{
		//To stop the IntervalRepeating function
		//performStunt 
		CancelInvoke("performStunt");
		
		//Play the level clear animation
		child.transform.animation.Play(levelClearAnimation.name, PlayMode.StopAll);
	}

	/*
	 * This function is called from the continue game page 
	 */
	public void revive()
	{
		//Enable the child back
		child.gameObject.SetActive(true);

		//Set the box collider center back
		boxCol.center = new Vector3(boxCol.center.x,1.21f,boxCol.center.z);

		//Reset the parent to its starting position
		transform.localPosition = new Vector3(transform.localPosition.x, 0,transform.localPosition.z);

		//Allow death to play once again
		deathOnce = true;
		
		//Set the jump and slide booleans to false
		isJumping = false;
		isSliding = false;
		
		//Start the skateFtn to play skating animation
		skateFtn();	
	}
	
	//Boost and slide animation are same so calling this in boost Function
	public void boostFtn()
	{
		//Play the boost animation
		child.transform.animation.Play(boostAnim.name, PlayMode.StopAll);
	}
	
	
	/*
	 * Called when boost time is completed to play the 
	 * animation this is called from the speedBoost.cs
	 */
	public void boostEndFtn()
	{
		//To play the normal skateboard animation
		skateFtn();	
	}
	
	/*
	 * Player is at the ramp so we need to play 
	 * sliding animation while at the ramp
	 */
	public void RampStarted()
	{
		//If onRampOne is true
		if(onRampOnce)
		{
			//Set it to false i.e. already playing slide
			onRampOnce = false;
			
			//Play the slide animation for the ramp
			child.transform.animation.Play(slideStartAnim.name, PlayMode.StopAll);
		}
	}
	
	//Called from ramp.cs script when the ramp time is over
	public void rampEnded()
	{
		//Calling the sliding end funciton
		slideEnd();	
		
		//So that we can use this ramp again
		onRampOnce = true;
	}
		
	/*
	 * Calls different functions as per swipe up and swipe down
	 */
	private void Update()
	{
		swipeControl();

		if(Input.GetKeyDown(KeyCode.W))
		{
			jumpFtn();
		}
		
		if(Input.GetKeyDown(KeyCode.X))
		{
			slideFtn();
		}
		
		if(isJumping)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 1f, 3f * Time.deltaTime), transform.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 0, 3f * Time.deltaTime), transform.localPosition.z);

		}
	}
	
	/*
	 * Plays the jump animation and calls jumpEnd function
	 */
	private void jumpFtn()
	{
		//If jumping and sliding is false
		if(!isJumping && !isSliding)
		{
			//Cancel skateFtn from invoking before animation is complete
			CancelInvoke("skateFtn");
			
			//Play jump sound
			audio.PlayOneShot(jumpSound);
			
			//Play jumpStart animation
			child.transform.animation.Play(jumpStartAnim.name,PlayMode.StopAll);
			
			//Changed the box collider center Y = 2.0 for jump so that boss doesn't hit obstacles while jumping
			boxCol.center = new Vector3(boxCol.center.x,2.0f,boxCol.center.z);
			
			//Call jumpEnd function after animation is complete
			Invoke("jumpEnd",1f);
			
			//Set the jumping boolean to true for making the character rise in air
			isJumping = true;	
		}
	}
	
	/*
	 * Play jumpEnd function and call skateFtn which plays the normal skateboard animation
	 */
	private void jumpEnd()
	{
		//Set the jump boolean to false
		isJumping = false;

		//Play jump End Animation
		child.transform.animation.Play(jumpEndAnim.name,PlayMode.StopAll);

		//Reset the boxCollider current bound to original
		boxCol.center = new Vector3(boxCol.center.x,1.21f,boxCol.center.z);

		//Calls the skatesFtn to play the skating animation back
		Invoke("skateFtn",jumpEndAnim.length);		
	}
	
	/*
	 * Play Slide animation and call slideEnd function to make the player normal
	 */
	private void slideFtn()
	{
		//Check if we are already sliding or jumping
		if(!isSliding && !isJumping)
		{
			//Cancel skateFtn from invoking before animation is complete
			CancelInvoke("skateFtn");
			
			//Set the boolean for slide to true
			isSliding = true;
			
			//Play the slide animation
			child.transform.animation.Play(slideStartAnim.name, PlayMode.StopAll);
			
			//Reset the boxCollider bounds for sliding
			boxCol.center = new Vector3(boxCol.center.x,0.66f,boxCol.center.z);
			
			//Calls the slideEnd function after animation is complete
			Invoke("slideEnd",0.75f);
		}
	}
	
	/*
	 * Play slide end animation
	 */
	private void slideEnd()
	{
		//Set it to false
		isSliding = false;

		//Play the slide end animation
		child.transform.animation.Play(slideEndAnim.name, PlayMode.StopAll);

		//Call the skateFtn to playskateboarding animation
		Invoke("skateFtn",slideEndAnim.length);
		
		//Reset the boxCollider bounds to normal
		boxCol.center = new Vector3(boxCol.center.x,1.21f,boxCol.center.z);
	}
	
	/*
	 * Play the Skateboarding animation
	 */
	private void skateFtn()
	{
		//As long as game is not over Give a normal  skate boarding animation
		if(!playerBikeControls.levelClear)
		{
			//If boost is used twist the skateboard
			if(playerBikeControls.boostbool)
			{
				child.transform.animation.Play(boostAnim.name, PlayMode.StopAll);
			}
			
			//Normal skateboard
			else
			{
				child.transform.animation.Play(skateAnim.name, PlayMode.StopAll);
			}
		}
	}
	
	/*
	 * Enable the boss ragdoll and disbale the normal boss
	 */
	public void deathFtn()
	{
		if(deathOnce)
		{
			deathOnce = false;
			
			playerBikeControls.isdead = true;
			
			//Creating a new gameobject from the original one intitiaing its current position
			//So that the ragdoll follows the player current position
			ragdoll_rigid = Instantiate(ragdoll, transform.root.position + new Vector3(0, 0.5f, 0),Quaternion.identity) as Transform;
				
			//Enable the ragdoll
			ragdoll_rigid.gameObject.SetActive(true);
			
			//reset the y axis + 0.5f to lift up the ragdoll
			ragdoll_rigid.position = new Vector3(transform.root.position.x, transform.root.position.y + 0.5f, transform.root.position.z + 0.5f);
			
			//Giving a velocity to the spine rigidbody of the ragdoll boss
			ragdoll_rigid.GetChild(0).rigidbody.velocity = new Vector3(0, 0, 20);
			
			//Add force to the spine rigidbody of the ragdoll boss
			ragdoll_rigid.GetChild(0).rigidbody.AddForce(new Vector3(0,0, 20),ForceMode.VelocityChange);

			transform.GetChild(0).root.rigidbody.velocity = Vector3.zero;
			
			//Freeze all transform of the bossbike rigidbody so it doesn't follow the boss
			transform.root.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			
			//Disable the original player which is the child of the parent of this script
			child.gameObject.SetActive(false);
		}
	}

	/*
	 * Check the touch input for swipe when on Device
	 */
	public void swipeControl()
	{	
		//To detect the touches on the device
		foreach (Touch touch in Input.touches)
		{
			//When touches begins set the first point and last point
			if(touch.phase == TouchPhase.Began)
			{
				fp = touch.position;
				lp = touch.position;
			}

			//Set the last point when its moved
			if(touch.phase == TouchPhase.Moved)
			{
				lp = touch.position;
			}
				
			//Calculate the swipe when touch ends
			if(touch.phase== TouchPhase.Ended)
			{
				//If we had a really long slide up call the jump function 
				if((fp.y - lp.y)<-80)
				{
					jumpFtn();
				}
				//If we had a really long slide down call the slide function 
				else if((fp.y - lp.y)>80) 
				{
					slideFtn();
				}
			}	    
		}
	}
}
