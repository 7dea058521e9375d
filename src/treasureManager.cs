using UnityEngine;
using UnityEngine.UI;

using System.Collections;

/* < summary>
 *  Script used for Spinning wheel which gives out a bonsu after clicking the Spin button.
 * </summary>
 **/
public class treasureManager : MonoBehaviour 
{
	//sound when spin button is clicke
	public AudioClip spinBtnSound;

	//Scene manager script to spin when not activated once
	public mainMenuManager menuScript;

	//The Token box collider so that Player cant click on it again
	public Collider Lenscollider;

	//The animation for cover and wheel to open and close respectively
	public Transform topCover;
	public AnimationClip openChest;
	public AnimationClip closeChest;
	public AnimationClip shakeTreasure;

	//The name and amount of the reward to be given to the player
	//make it Global so that we can use it in Invoke call
	private string rewardName;
	private int rewardAmount;
	 
	//String displayed after the spin wheel opens
	private string bonusWonText;
	
	//UI text to display the above text
	public Text rewardText;

	public GameObject firework;

	//AudioClip for rewardEffect
	public AudioClip rewardSound;
	
	//The coin, gems and ticket gameobject which are used to show the reward
	public Transform[] reward;

	//Starting reward position so we can reset
	private Vector3 startingPos;

	//<summary>
	//Ticket coinsTotal and scroeText is used o get the data from player prefs and show it on UI
	//</summary>
	public Text ticketAmount;
	public string textAdded;

	//These timer variables are used to get the current and last time 
	//the game was opened in order to display the time for next spin
	private double hour;
	private double minute;
	private double second;

	private static System.DateTime currentTime;
	private static System.DateTime lastPlayedTime;
	private static System.DateTime nextDay;
	
	private static string lastPlayedstring;
	private static string nextDaystring;
	static System.TimeSpan timeDifference;
	

	//At the start of the game we check the distance to next day so that we
	//can distribute bonus to player once per day.
	private void Start () 
	{
		check();
	}
	
	//To show the current value of the gem and ticket
	private void Update ()
	{
		//show them on UI
		ticketAmount.text =""+ PlayerPrefs.GetInt("ticket");

		}

	//<summary>
	//Called when spin button is clicked to animate the token and give reward.
	//</summary>
	public void spinFtn()
	{		
		//We can only spin when wheel is not spinning and token is clickable
		if(!mainMenuManager.isSpinning)
		{
			//Can't spin when low on tokens
			if(PlayerPrefs.GetInt("ticket")>0)
			{
				//Sound fir spin wheel button
				menuScript.transform.audio.PlayOneShot(spinBtnSound);
				//reduce the count of ticket by 1
				PlayerPrefs.SetInt("ticket",PlayerPrefs.GetInt("ticket") - 1);
				PlayerPrefs.Save();
								
				mainMenuManager.isSpinning = true;
				
				//Play the token wheel so player think its gonna be big reward
				transform.animation.Play(shakeTreasure.name,PlayMode.StopAll);
				
				//Open the Top token after animation
				Invoke("openChestFtn",shakeTreasure.length);
			}
			else
			{
				menuScript.openFtn("insufficient");
			}
		}
	}

	//<summary>
	//Play the token open animation
	//</summary>
	private void openChestFtn()
	{
		//Play the token opening animation
		topCover.animation.Play(openChest.name,PlayMode.StopAll);
		
		Invoke("hidecollider",openChest.length);
	}
	
	/*<summary>
	 * We cant let player click on button while reward is being given out so we disable collider
	 */
	private void hidecollider()
	{	
		//Can't click this token again until all rewards are shown
		Lenscollider.enabled = false;	
		
		//Call give Reward function
		Invoke("giveReward",0.75f);
	}
	
	/*<summary>
	 * Give the reward to player and update the collected coins, score, distance and gems
	 */
	private void giveReward()
	{
		//generate the random number designating different type of rewards
		int randomReward = Random.Range(0,9);

		//lucky numbers 0, 3, 6 will get coins
		if(randomReward %3 == 0)
		{
			//The name used to show this reward in the UI text
			rewardName = "coin";
			
			//Designating 4 different price options
			int pickCashReward = Random.Range(0,15);
			
			//loot c 1 100
			if(pickCashReward %4 == 0)rewardAmount = 100;
			//loot c 2 250
			else if(pickCashReward %4 == 1)rewardAmount = 250;
			//loot c 3 300
			else if(pickCashReward %4 == 2)rewardAmount = 300;
			//loot b 1 500
			else if(pickCashReward %4 == 3)rewardAmount = 500;

			//Set the new cash value
			PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + rewardAmount);
			
			//save the player pref at end
			PlayerPrefs.Save();			
		}
		
		//lucky numbers 1, 4, 7 will get gems
		else if(randomReward%3 == 1)
		{
			//The name of the rewards, used in UI text
			rewardName = "gem";
			
			//Designating 4 reward options
			int pickGemReward = Random.Range(0,15);
			
			if(pickGemReward %4 == 0)rewardAmount = 1;

			else if(pickGemReward %4 == 1)rewardAmount = 2;

			else if(pickGemReward %4 == 2)rewardAmount = 1;

			else if(pickGemReward %4 == 3)rewardAmount = 2;

			//Set the value of the gem
			PlayerPrefs.SetInt("Life",PlayerPrefs.GetInt("Life") + rewardAmount);
			
			//Save the player pref
			PlayerPrefs.Save();
		}
		
		//lucky number 2, 5, 8 will get tickets
		else if(randomReward%3 == 2)
		{
			//The name of the reward and used in UI text
			rewardName = "ticket";		
			
			//Designagin 4 different price options
			int pickTicketReward = Random.Range(0,15);
			
			if(pickTicketReward %4 == 0)rewardAmount = 1;

			else if(pickTicketReward %4 == 1)rewardAmount = 2;

			else if(pickTicketReward %4 == 2)rewardAmount = 1;

			else if(pickTicketReward %4 == 3)rewardAmount = 2;
			
			PlayerPrefs.SetInt("ticket", PlayerPrefs.GetInt("ticket") + rewardAmount);
			
			PlayerPrefs.Save();
		}
		
		//Call reward effect to display the reward
		rewardEffects(rewardName);
	}
	
	
	/*<summary>
	 * Type the reward text letter by letter.
	 * </summary>
	 */
	IEnumerator TypeText()
	{
		//Type the reward text one by one simulating emotions so that player feels
		//like he has actually been given the reward.
		foreach (char letter in bonusWonText.ToCharArray()) 
		{	
			textAdded+= letter;
			     
			yield return new WaitForSeconds(0.05f);
			
			rewardText.text = textAdded;
		}
	}
	
	/*<summary>
	 * Show all the rewards as in coins gems and tickets to player
	 * </summary>
	 */
	private void rewardEffects(string rewardName)
	{
		//Show the coin animation 
		if(rewardName.Contains("coin"))
		{
			//So we can reset it to the starting position at the end
			startingPos = reward[0].position;

			reward[0].animation.Play();
		}
		
		//Show the gem animation 
		else if(rewardName.Contains("gem"))
		{
			//So we can reset it to the starting position at the end
			startingPos = reward[1].position;

			reward[1].animation.Play();
		}
		
		//Show the ticket rewards
		else if(rewardName.Contains("ticket"))
		{	
			//So we can reset it to the starting position at the end
			startingPos = reward[2].position;

			reward[2].animation.Play();
		}
		
		//Show the firework animation
		firework.SetActive(true);

		//Play rewards sound in the main game menu scene
		menuScript.transform.audio.PlayOneShot(rewardSound);
	
		//update the text and BonusWon string text
		bonusWonText = null;
		textAdded = null;

		//For the reward texts and animation
		if(rewardName.Contains("gem") || rewardName.Contains("ticket"))
		{
			bonusWonText = "You have won " + rewardAmount + " Packs of " + rewardName + "!!!";
		}

		else if(rewardName.Contains("coin"))
		{
			bonusWonText = "You have won $" + rewardAmount + " "+ rewardName + "!!!";
		}

		//Reset the reward text Text
		rewardText.text = string.Empty;
		
		//Start typing text
		StartCoroutine(TypeText());
		
		//Call the resetFtn after text is shown
		Invoke("resetFtn",4f);
	}

	
	/*<summary>
	 * Removes all the text and Images shown at the end
	 */
	private void resetFtn()
	{
		//Reset the position of the object which went up
		//so next time this object goes up again
		if(rewardName.Contains("coin"))
		{
			reward[0].position = startingPos;
		}

		//Same for gems as above
		else if(rewardName.Contains("gem"))
		{
			reward[1].position = startingPos;
		}

		//Same for tickets
		else if(rewardName.Contains("ticket"))
		{
			reward[2].position = startingPos;
		}
		
		//play the close animation of the spin wheel
		topCover.animation.Play(closeChest.name,PlayMode.StopAll);

		//Renenable the collider 
		Lenscollider.enabled = true;
		
		//Stop the Typing text coroutine
		StopCoroutine(TypeText());

		//reset the reward text 
		rewardText.text = string.Empty;
		
		//disable the firework
		firework.SetActive(false);

		//After all animations are complete we re enable the
		//option to spin the wheel again
		Invoke("resetBonusbool",0.5f);
	}
	
	//<summary>
	//To re-enable options to spin the wheel again
	//</summary>
	private void resetBonusbool()
	{
		mainMenuManager.isSpinning = false;
	}
	
	/*<summary>
	 * Timer to check the current date with what we saved in player pref if next day
	 * is reached we give the bonus.
	 * </summary>
	 **/	
	IEnumerator timer()
	{		
		
		while (true)
		{		
			 currentTime = System.DateTime.Now;			
			lastPlayedstring = PlayerPrefs.GetString("lastPlayed");			
			lastPlayedTime = System.Convert.ToDateTime(lastPlayedstring);

			//Get the saved String of the next day time 
			//from player pref as we cant save System.DateTime format in player pref.
			nextDaystring = PlayerPrefs.GetString("nextDate");	
			
			//Calculate the time difference of next day and current date
			timeDifference = nextDay.Subtract(currentTime);
			
			//If the next day is reached call method to give bonus
			if(timeDifference.Hours<=0 && timeDifference.Minutes <=0 && timeDifference.Seconds<=0)
			{
				giveBonus();
			}
			
			yield return new WaitForSeconds(1f);
		}			
	}
	
	/*<summary>
	 * Called when on next day. We give out certain amount of tokens,
	 * Also reset the date and date timer back to a new cycle of 24 hours
	 * </summary>
	 **/
	private void giveBonus()
	{		
		currentTime = System.DateTime.Now;
		
		//Set the next day time by adding tomorrow 
		nextDay = currentTime.AddDays(1);
		
		//Save the nex day time as string in player pref
		PlayerPrefs.SetString("nextDate", nextDay.ToString());

		//save the current date as string in pleyer pref
		//so that it could be parsed in the next run.
		PlayerPrefs.SetString("lastPlayed", currentTime.ToString());
		
		//Finally we give the reward to player
		
		PlayerPrefs.SetInt("ticket", PlayerPrefs.GetInt("ticket") + 1);	
	}
	
	/*<sumamry>
	 * CHeck all the corresponding times and gives bonus if its a new day
	 * </sumaary>
	 */
	private void check()
	{	
		//Current date
		currentTime = System.DateTime.Now;
		
		//Check if the player pref has value for  next day
		if(!PlayerPrefs.HasKey("nextDate"))
		{
			//Overridden value for first time
			nextDay = currentTime.AddDays(1);
			PlayerPrefs.SetString("nextDate", nextDay.ToString());
		}
		else
		{
			//Simply get the value
			nextDaystring = PlayerPrefs.GetString("nextDate");			
			nextDay = System.Convert.ToDateTime(nextDaystring);
		}
		
		//Same as above for last played time
		if(!PlayerPrefs.HasKey("lastPlayed"))
		{
			PlayerPrefs.SetString("lastPlayed",currentTime.ToString());			
			PlayerPrefs.Save();
		}
		
		else
		{
			lastPlayedstring = PlayerPrefs.GetString("lastPlayed");			
			lastPlayedTime = System.Convert.ToDateTime(lastPlayedstring);	
			timeDifference = currentTime - lastPlayedTime;
		}

		//Check for next day and bonus
		StartCoroutine("timer",1f);
	}
}
