/*
 * Grants video rewards by polling PlayerPrefs. rewardedVideoFtn stores the item name under
 * "currentlyPurchasedItem" and asks AdsManager to play a video; when "GetReward" reads "true",
 * Update hands out the reward once. The name is matched by substring against each keyword in turn,
 * so a name holding several keywords grants each of them. Gem adds a life and revives in the
 * gameplay scene, ticket adds a ticket, desert, city or forest unlocks that track and refreshes
 * the shop, and coin adds 300 cash.
 */
using UnityEngine;
using UnityEngine.UI;


public class rewardedVideo : MonoBehaviour {
		private string currentItemName;
		private int noOfItemPurchased;
		public static rewardedVideo rewardedInstance;

		bool watched;
		// Use this for initialization
		void Start ()
		{
		// Static handle to the latest instance to start.
		rewardedInstance =this;
		}
	
		// Update is called once per frame
		void Update ()
		{

		if(PlayerPrefs.GetString("GetReward").Equals("true"))
		{
			// The flag is cleared and saved before granting so the next frame does not grant
			// again.
			PlayerPrefs.SetString("GetReward","false");
			PlayerPrefs.Save();
			// Each video counts as one item.
			noOfItemPurchased = 1;
			print(PlayerPrefs.GetString("currentlyPurchasedItem"));
			if (PlayerPrefs.GetString("currentlyPurchasedItem").Contains ("gem")) {
				print ("before GEM purchased: " + PlayerPrefs.GetInt ("Life"));
				PlayerPrefs.SetInt ("Life", PlayerPrefs.GetInt ("Life") + noOfItemPurchased);
				PlayerPrefs.Save();
				print("before helmets purchased: "+PlayerPrefs.GetInt ("Life"));
				if (Application.loadedLevelName.Contains ("gamePlay")) {
					// Looks up revivalScript on the root of the GUIManager object, which restarts
					// the run with the life just added.
					GameObject.Find ("GUIManager").transform.root.GetComponent<revivalScript>().reStartPlayer ();
				}
			}
			
			
			if (PlayerPrefs.GetString("currentlyPurchasedItem").Contains ("ticket")) {
				print ("before ticket: " + PlayerPrefs.GetInt ("ticket"));
				PlayerPrefs.SetInt ("ticket", PlayerPrefs.GetInt ("ticket") + noOfItemPurchased);
				PlayerPrefs.Save();
				print ("After ticket: " + PlayerPrefs.GetInt ("ticket"));
			}
			
			if (PlayerPrefs.GetString("currentlyPurchasedItem").Contains ("desert")) {
				print ("before ticket: " + PlayerPrefs.GetInt ("ticket"));
				PlayerPrefs.SetString ("desertUnlocked", "true");	
				PlayerPrefs.Save();	
				print ("After ticket: " + PlayerPrefs.GetInt ("ticket"));
				if(Application.loadedLevelName.Contains("shop"))
				{
					// Selects the unlocked track first, then refreshes the shop's track state.
					GameObject.Find ("GUIManager").transform.GetComponent<shopManager>().selectTrack("desert");
					GameObject.Find ("GUIManager").transform.GetComponent<shopManager>().resetTrackAfterVideo();
				}
			}
			if (PlayerPrefs.GetString("currentlyPurchasedItem").Contains ("city")) {
				PlayerPrefs.SetString ("cityUnlocked", "true");
				PlayerPrefs.Save();
				if(Application.loadedLevelName.Contains("shop"))
				{
					GameObject.Find ("GUIManager").transform.GetComponent<shopManager>().selectTrack("city");
					GameObject.Find ("GUIManager").transform.GetComponent<shopManager>().resetTrackAfterVideo();
				}
			}
			if (PlayerPrefs.GetString("currentlyPurchasedItem").Contains ("forest")) {
				PlayerPrefs.SetString ("forestUnlocked", "true");
				PlayerPrefs.Save();
				if(Application.loadedLevelName.Contains("shop"))
				{
					GameObject.Find ("GUIManager").transform.GetComponent<shopManager>().selectTrack("forest");
					GameObject.Find ("GUIManager").transform.GetComponent<shopManager>().resetTrackAfterVideo();
				}
			}
			
			if (PlayerPrefs.GetString("currentlyPurchasedItem").Contains ("coin")) {
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + 300);
				PlayerPrefs.Save();
			}
		}
	}

	public void videoUnavailableFtn()
	{
		// Finds the panel by this exact object name.
		GameObject.Find("videoUnavaialble").GetComponent<videoUnavailbleScript>().show();

	}
	public void rewardedVideoFtn(string itemName)
	{
		
		currentItemName = itemName;
		UnityEngine.Debug.Log(currentItemName);
		// Update reads this key back when the reward arrives.
		PlayerPrefs.SetString ("currentlyPurchasedItem", currentItemName);
		AdsManager.Instance.showRewardedUnityAdmob();
		print("watched"+watched);
	}
}
