/*
 * Backs the shop buttons. buyFtn spends cash on lives or tickets, and in the gameplay scene a
 * bought life restarts the run at once; without enough cash it shows a panel, and in gameplay it
 * ends the game 2 s later. The video and purchase buttons use the name of the selected UI object
 * as the item name. TrackVideoFtn maps the tracks value to a track name before asking for a video.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;


public class searchInAPP : MonoBehaviour
{

		private GameObject inappObject;
		private InAppMenu inappScript;
		private EventSystem currentBtn;

		private rewardedVideo rewardedVideoScript;
		private int amount;
		private string currentName;
	public GameObject insufficentCashPanel;
	bool isInsufficientOn;
		// Use this for initialization
		void Awake ()
		{
				// Needs an object named "InApp" that carries both InAppMenu and rewardedVideo to
				// exist when this wakes.
				currentBtn = EventSystem.current;
				inappObject = GameObject.Find ("InApp");
				inappScript = inappObject.GetComponent<InAppMenu> ();
				rewardedVideoScript = inappObject.GetComponent<rewardedVideo> ();
				
		}
	
		public void inAppftn ()
		{
				inappScript.InappFtn (currentBtn.currentSelectedGameObject.name);
		}

	public void openInsufficientPanel()
	{
	insufficentCashPanel.SetActive(true);
	isInsufficientOn = true;

		if(Application.loadedLevelName.Contains ("gamePlay"))
		{
		// Invoke runs on scaled time, so the time scale goes back to 1; otherwise the game-over
		// call would not fire.
		Time.timeScale=1f;	
		Invoke("gameOverFtn",2f);
		}
	}

	void gameOverFtn ()
	{
	GameObject.Find ("GUIManager").GetComponent<revivalScript>().closeBundleFtn();
	}

	public void closeInsufficientPanel()
	{
	insufficentCashPanel.SetActive(false);
	isInsufficientOn = false;
	}

		public void buyFtn (string param)
		{
				// Expects "name,amount,cost". Example: "gem, 2, 500" with 800 cash leaves 300 cash
				// and adds 2 lives. int.Parse accepts the spaces, but fewer than three fields
				// throws.
				string[] fields = param.Split (','); 
		currentName = fields [0].Trim();
				
				amount = int.Parse (fields [1]);
		int cost = int.Parse( fields [2]) ;
				if (PlayerPrefs.GetInt ("cash") >=cost) {
						PlayerPrefs.SetInt ("cash", (PlayerPrefs.GetInt ("cash")) - cost);
				if (currentName.Contains ("gem")) {
			print ("before GEM purchased: " + PlayerPrefs.GetInt ("Life"));
						PlayerPrefs.SetInt ("Life", PlayerPrefs.GetInt ("Life") + amount);
						PlayerPrefs.Save ();
						print("before helmets purchased: "+PlayerPrefs.GetInt ("Life"));
						if (Application.loadedLevelName.Contains ("gamePlay")) {
								GameObject.Find ("GUIManager").GetComponent<revivalScript> ().reStartPlayer ();
						}
				}
				
				
				if (currentName.Contains ("ticket")) {
							print ("before ticket: " + PlayerPrefs.GetInt ("ticket"));
							PlayerPrefs.SetInt ("ticket", PlayerPrefs.GetInt ("ticket") + amount);
							PlayerPrefs.Save ();
							print ("After ticket: " + PlayerPrefs.GetInt ("ticket"));
				}
				} 
				else 
				{
			openInsufficientPanel();
				}
		}


	public void mediationVideoFtn()
	{
	rewardedVideoScript.rewardedVideoFtn(currentBtn.currentSelectedGameObject.name);
	}

	public void TrackVideoFtn()
	{
	// Track values other than 0, 1 or 2 pass null.
	string itemName=null;
		if(PlayerPrefs.GetInt ("tracks")==2)
		{
		itemName = "desert";
		}
		else if(PlayerPrefs.GetInt ("tracks")==1)
		{
		itemName = "city";
		}
		else if(PlayerPrefs.GetInt ("tracks")==0)
		{
		itemName = "forest";
		}
	rewardedVideoScript.rewardedVideoFtn(itemName);
	}
}
