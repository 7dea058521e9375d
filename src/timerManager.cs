using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class timerManager : MonoBehaviour 
{
	public AudioClip timeOverSound;

	//Timer is out
	public GameObject timOverText;

	//Timer close to 0 or chaged
	public AnimationClip timerAnim;
	
	//Timer color green or red to inform the player
	public Color green;
	public Color red;
	
	//Game object which stores this script and timerImage 
	//so that i can disable in certain situation
	public GameObject timerObject;
	
	//The timer image GameObject
	public GameObject timerImage;
	
	//Timer close to 0 is also ticking the audio
	public AudioSource timerSound;
	
	//CheckPoint gameobject which moves 
	//the timer so that the timer is displayed
	public GameObject checkPointGameObject;
	
	//Player script 
	public playerBikeControls playerBikeScript;
	
	//The timerImage foreground used for timer bar
	public Image timerFG;

	//The Time text countdown timer
	public Text timerUI;

	//String is used for timerUI i.e. Text based timer
	private string timeLeft;

	//Float that is used to update the Image based timerBar
	private float timerValue;

	//Float value that is added when player collects the token
	private float addedTime;

	//Distance that is added when the player has collected tokens 3 time
	private float distanceAdded;

	//int value that is used for timerText based timer, coverting float to int
	private int secs;

	//int value that is used for timerText based timer, coverting float to int
	private int mins;
	
	//Seconds and minuted accumulated together
	private float updatedValue;
	private float startedValue;

	private bool timeOverOnce;

	//Total distance of this level
	private float distance;
	
	
	//At the start of the level i set every variable 
	//to default
	private void Start()
	{	
		timeOverOnce = false;

		//Get the current selected vehicle
		int currentVehicle = PlayerPrefs.GetInt("vehicles");

		//Enable the script
		enabled = true;
		
		timerObject.SetActive(true);
		timerUI.gameObject.SetActive(true);
		checkPointGameObject.SetActive(true);
		
		//On the start of the game set the starting timer always to 30 seconds.
		startedValue = timerValue = 30;
		
		//The starting time depends on the level as in higher levels player has more distance to cover
		//The startedValue is used for updating the timerbar Image
		if(PlayerPrefs.GetInt("Level") == 1)
		{
			startedValue = timerValue = 50;

			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 90;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 2)
		{
			startedValue = timerValue = 60;
			
			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 100;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 3)
		{
			startedValue = timerValue = 70;
			
			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 110;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 4)
		{
			startedValue = timerValue = 80;
			
			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 120;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 5)
		{
			startedValue = timerValue = 100;
			
			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 130;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 6)
		{
			startedValue = timerValue = 110;
			
			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 140;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 7)
		{
			startedValue = timerValue = 120;
			
			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 150;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 8)
		{
			startedValue = timerValue = 130;
			
			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 160;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 9)
		{
			startedValue = timerValue = 130;

			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 170;
			}
		}

		if(PlayerPrefs.GetInt("Level") == 10)
		{
			startedValue = timerValue = 140;

			//We change distance for certain players ass they have so much speed
			if(currentVehicle == 2 || currentVehicle == 3) 
			{
				startedValue = timerValue = 180;
			}
		}

		updatedValue = 0f;		
		
		//Added time after collecting time token
		addedTime = 25;

		//Distance added after collecting time token 3 times
		distanceAdded = 450;
	}
	
	//Reduce timer after certain amount of time
	IEnumerator reduceTimer()
	{
		while(true)
		{	
			distanceAdded += 50;			
			
			if(addedTime > 20)
			{
				addedTime -= 4;
			}

			yield return new WaitForSeconds(10f);
		}
	}

	/*
	 * Called when player choose to continue after game ended the revive returns player back on track
	 */
	public void revive()
	{
		timeOverOnce = false;

		//Added some time to the current time
		timerValue += 25f;

		startedValue = timerValue;

		//reinitiated the current timer foreground to 1
		timerFG.fillAmount = 1;
		
		playerBikeControls.timeOver = false;
		
		CancelInvoke("showTimeOver");

		timOverText.SetActive(false);
	}
	
	/*
	 * Change the timer colors and animation based on timer value
	 */
	private void checkTimerAnimation()
	{	
		//If less than 7 seconds left we make the clock animation and text change color to red
		if(timerValue<7)
		{			
			timerUI.color = red;
			
			//Play the timer animation
			if(!timerImage.animation.IsPlaying(timerAnim.name))
			{
				timerImage.animation.Play(timerAnim.name,PlayMode.StopAll);
			}
		}
		
		else
		{
			//We stop the Timer animation
			timerImage.animation.Stop();
			timerImage.transform.localScale = new Vector3(1, 1, 1);
			timerUI.color = green;
		}
	}
	
	//Show time over animation
	private void showTimeOver()
	{
		timOverText.SetActive(true);
	}
	
	
	//Take the Timer value and force the timer image and text to update
	private void Update()
	{
		//Check for the start of the race and Game mode not revive and Level not clear
		if(playerBikeControls.startRace && playerBikeControls.gameMode != "Revive" && !playerBikeControls.levelClear && !playerBikeControls.timeOver)
		{
			//When value drops below 10 we enable the audio attached playing timer sound
			if(timerValue<10)
			{
				timerSound.gameObject.SetActive(true);
			}
			
			else
			{
				timerSound.gameObject.SetActive(false);
			}
			
			//Reduce the timer value
			
			if(timerValue>0)
			{
				timerValue -= Time.deltaTime;
				
				//Texture value is between 0 to 1 so we divide it by the staring value
				//Timer value already starts at the level it begins so it keeps reducing 
				//the bar by using its minutes and seconds.

				updatedValue = (1/startedValue) * timerValue;
				
				// Set fill amout of our timerbar image
				timerFG.fillAmount = updatedValue;
				
				checkTimerAnimation();
			}
			
			else if(timerValue<=0 && !timeOverOnce)
			{
				audio.PlayOneShot(timeOverSound);
				
				timeOverOnce = true;
				
				timerValue = 0;
				
				//Call player script to play gameover function
				playerBikeControls.timeOver = true;	
				
				//Disable the sound object attached to this script
				timerSound.gameObject.SetActive(false);
				
				//Show time over text after 0.05f so that animation of car Dies in 0.05f
				//inorder to fit time over text we increased this to 6f
				Invoke("showTimeOver",6f);
			}

			//Updating the timer text based on the seconds and minute values.
			secs = (int) timerValue % 60;
			mins = (int) timerValue / 60;
			
			timeLeft = string.Format("{0:00} : {1:00}", mins, secs);

			//Showing the timer value in the UI text of the timer
			timerUI.text = timeLeft;
		}
		else
		{
			//If its Game Over or level clear disable the sound attached to this script
			timerSound.gameObject.SetActive(false);
		}
	}
}
