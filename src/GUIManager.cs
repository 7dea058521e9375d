/*
 * Runs the in-level panels through the static playerBikeControls.gameMode string ("Play", "Pause",
 * "Revive", "GameOver", "LevelClear"). Each panel method switches panels, fills coins and distance
 * from playerBikeControls and levelManager, and then freezes time through a delayed Invoke. Level
 * clear writes unlock flags and adds a per-level score bonus. Replay, next and menu add the score
 * to the saved cash before leaving. Next advances the saved "Level" and loads the shop
 * asynchronously, and Update draws that load as a fill bar with a moving car image. Ad calls are
 * skipped in the editor and once "bundlePurchase" is "true".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class manages all gui panels and buttons
/// </summary>
/// 

public class GUIManager : MonoBehaviour
{
// panels contain pause, continue, gameover, and levelclear coins location and distance settings
		public GameObject gamePlayPanel, pausePanel, gameOverPanel, revivePanel, levelClearPanel, statsPanel, nextPanel, errorPanel, bundlePanel;
		public cameraShake camShakeScript;
		bool shakeScriptOn;
		/// <summary>
		/// PauseFtn saves the time scale here before freezing, and resumeFtn restores it.
		/// </summary>
		float timeScaleValue;
		public Text coins, distance;
		public Text rewardText;
		public AnimationClip endAnim;
		public Image loadingBarFG;
		public Image carImage;
		AsyncOperation async = null;
		private bool loadingBar = false;
		private string levelName;
		/// <summary>
		/// Starting anchored x of carImage, read in Start; the loading bar moves the car right from
		/// this point.
		/// </summary>
		float xPosition;
		/// <summary>
		/// Lets the level-clear or game-over ads play once per scene load; whichever runs first
		/// uses it up, and only Start sets it back.
		/// </summary>
		bool adOnce;

		// Use this for initialization
		void Start ()
		{
				adOnce = true;
				Screen.sleepTimeout = SleepTimeout.NeverSleep;	// To always make screen on
				xPosition = carImage.rectTransform.anchoredPosition.x;
				loadingBar = false;
				// Time scale and listener volume are global and survive scene loads, and every
				// panel here sets them to 0, so a reloaded level restores them.
				Time.timeScale = 1;
				AudioListener.volume = 1;
		}

		IEnumerator LoadALevel (string levelName)
		{
				async = Application.LoadLevelAsync (levelName);
				yield return async;
		}
		// Update is called once per frame
		void Update ()
		{
		// Escape pauses only while the run is still going; if gameMode is not "Play", PauseFtn
		// resumes instead.
		if (Input.GetKeyDown (KeyCode.Escape) && !playerBikeControls.levelClear && !playerBikeControls.isdead && !playerBikeControls.timeOver && !playerBikeControls.disableControls) {
						PauseFtn ();
				}
				if (loadingBar) {
						if (async != null) {
								// Example: progress 0.5 fills half the bar and moves the car 140
								// units right of xPosition; from 0.89 upward the bar is drawn full
								// and the car sits 274.4 to the right.
								if (async.progress < 0.89f) {
										loadingBarFG.fillAmount = async.progress; 
										carImage.rectTransform.anchoredPosition = new Vector3 (xPosition + async.progress * 280, carImage.rectTransform.anchoredPosition.y, 0);
								} else {
										loadingBarFG.fillAmount = 1f; 
										carImage.rectTransform.anchoredPosition = new Vector3 (xPosition + 274.4f, carImage.rectTransform.anchoredPosition.y, 0);
								}
						}


						LoadALevel (levelName);

				}
		}
// Showing revive panel and setting playerBikeControls.gameMode to "Revive"
		public void reviveFtn ()
		{
				revivePanel.SetActive (true);
				gamePlayPanel.SetActive (false);
				statsPanel.SetActive (false);

				playerBikeControls.gameMode = "Revive";

				// Time keeps running for endAnim.length seconds so the panel animation can play,
				// then resetTimeScale freezes it.
				Invoke ("resetTimeScale", endAnim.length);
		}
// Pausing game on pause button press
		public void pauseBtnFtn ()
		{
				// Only disableControls guards the button, while Escape also checks the
				// level-clear, death and time-over flags.
				if (!playerBikeControls.disableControls) {
						PauseFtn ();
				}
		}
// Showing level clear panel, unlocking next level and invoking setTimeScale()
		public void levelClearFtn ()
		{
				levelClearPanel.SetActive (true);
				statsPanel.SetActive (true);
				coins.text = playerBikeControls.coins.ToString ();
				distance.text = levelManager.distanceCovered + " m";
				revivePanel.SetActive (false);
				playerBikeControls.gameMode = "LevelClear";				
				gamePlayPanel.SetActive (false);


				// setTimeScale sets the scale to 0 after 1.2 seconds, while audio is muted at
				// once.
				Invoke ("setTimeScale", 1.2f);
				AudioListener.volume = 0;

				print (PlayerPrefs.GetInt ("Level"));
				// The saved "Level" sets the next unlock and a bonus of 1000 + 500 × (Level − 1).
				// For example, Level 3 unlocks level4 and adds 2000. Levels 4 and 7 also set the
				// desert and forest flags, Level 10 adds 5500 with no unlock, and any other value
				// adds nothing.
				if (PlayerPrefs.GetInt ("Level") == 1) {
						PlayerPrefs.SetString ("level2Unlocked", "true");
						playerBikeControls.score += 1000;
				} else if (PlayerPrefs.GetInt ("Level") == 2) {
						PlayerPrefs.SetString ("level3Unlocked", "true");
						playerBikeControls.score += 1500;
				} else if (PlayerPrefs.GetInt ("Level") == 3) {
						PlayerPrefs.SetString ("level4Unlocked", "true");
						playerBikeControls.score += 2000;
				} else if (PlayerPrefs.GetInt ("Level") == 4) {
						PlayerPrefs.SetString ("level5Unlocked", "true");
						PlayerPrefs.SetString ("desertUnlocked", "true");
						playerBikeControls.score += 2500;
				} else if (PlayerPrefs.GetInt ("Level") == 5) {
						PlayerPrefs.SetString ("level6Unlocked", "true");
						playerBikeControls.score += 3000;
				} else if (PlayerPrefs.GetInt ("Level") == 6) {
						PlayerPrefs.SetString ("level7Unlocked", "true");
						playerBikeControls.score += 3500;
				} else if (PlayerPrefs.GetInt ("Level") == 7) {
						PlayerPrefs.SetString ("level8Unlocked", "true");
						PlayerPrefs.SetString ("forestUnlocked", "true");
						playerBikeControls.score += 4000;
				} else if (PlayerPrefs.GetInt ("Level") == 8) {
						PlayerPrefs.SetString ("level9Unlocked", "true");
						playerBikeControls.score += 4500;
				} else if (PlayerPrefs.GetInt ("Level") == 9) {
						PlayerPrefs.SetString ("level10Unlocked", "true");
						playerBikeControls.score += 5000;
				} else if (PlayerPrefs.GetInt ("Level") == 10) {
						playerBikeControls.score += 5500;
				} else if (PlayerPrefs.GetInt ("Level") == 10) {
						playerBikeControls.score += 6000;

						PlayerPrefs.SetString ("level6Unlocked", "true");
						if (PlayerPrefs.GetInt ("vehicles") == 2) {
								//rebike-orange-green
								//kart- blue-yellow- grey
								if (!PlayerPrefs.GetString ("redQuadbikePurchased").Equals ("true")) {
										PlayerPrefs.SetString ("redQuadbikePurchased", "true");
										PlayerPrefs.Save ();
								} else if (!PlayerPrefs.GetString ("orangeQuadbikePurchased").Equals ("true")) {
										PlayerPrefs.SetString ("orangeQuadbikePurchased", "true");
										PlayerPrefs.Save ();
								} else if (!PlayerPrefs.GetString ("greenQuadbikePurchased").Equals ("true")) {
										PlayerPrefs.SetString ("greenQuadbikePurchased", "true");
										PlayerPrefs.Save ();
								}
						} else if (PlayerPrefs.GetInt ("vehicles") == 3) {
								//rebike-orange-green
								//kart- blue-yellow- grey
								if (!PlayerPrefs.GetString ("blueSkatePurchased").Equals ("true")) {
										PlayerPrefs.SetString ("blueSkatePurchased", "true");
										PlayerPrefs.Save ();
								} else if (!PlayerPrefs.GetString ("yellowSkatePurchased").Equals ("true")) {
										PlayerPrefs.SetString ("yellowSkatePurchased", "true");
										PlayerPrefs.Save ();
								} else if (!PlayerPrefs.GetString ("greySkatePurchased").Equals ("true")) {
										PlayerPrefs.SetString ("greySkatePurchased", "true");
										PlayerPrefs.Save ();
								}
						} else if (PlayerPrefs.GetInt ("vehicles") == 4) {
								//cars: Red Blue Rust
								//bicycles: bicycle red    green  blue

								if (shopManager.bikeType == 1 || shopManager.bikeType == 2) {
										if (!PlayerPrefs.GetString ("redBicyclePurchased").Equals ("true")) {
												PlayerPrefs.SetString ("redBicyclePurchased", "true");
												PlayerPrefs.Save ();
										} else if (!PlayerPrefs.GetString ("greenBicyclePurchased").Equals ("true")) {
												PlayerPrefs.SetString ("greenBicyclePurchased", "true");
												PlayerPrefs.Save ();
										} else if (!PlayerPrefs.GetString ("blueBicyclePurchased").Equals ("true")) {
												PlayerPrefs.SetString ("blueBicyclePurchased", "true");
												PlayerPrefs.Save ();
										}
								} else {

										if (!PlayerPrefs.GetString ("redCarPurchased").Equals ("true")) {
												PlayerPrefs.SetString ("redCarPurchased", "true");
												PlayerPrefs.Save ();
										} else if (!PlayerPrefs.GetString ("blueCarPurchased").Equals ("true")) {
												PlayerPrefs.SetString ("blueCarPurchased", "true");
												PlayerPrefs.Save ();
										} else if (!PlayerPrefs.GetString ("rustCarPurchased").Equals ("true")) {
												PlayerPrefs.SetString ("rustCarPurchased", "true");
												PlayerPrefs.Save ();
										}

								}



						}

				}



 
				// Shows an interstitial-type ad plus the banner; resumeFtn, restertFtn, nextFtn
				// and menuFtn hide the banner again.
				if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true") && !Application.isEditor && adOnce) {
						adOnce = false;
						AdsManager.Instance.showUnityAdmob ();
						AdsManager.Instance.showBanner ();
				}
		}

		void setTimeScale ()
		{
				Time.timeScale = 0f;		//  wait for some time before reseting time scale
		}

// Showing gameover panel and setting playerBikeControls.gameMode to "GameOver"
		public void gameOverFtn ()
		{
				// Time is restored to 1 first, because Invoke timers don't advance while the scale
				// is 0 and resetTimeScale would never fire.
				Time.timeScale = 1;

				gameOverPanel.SetActive (true);
				statsPanel.SetActive (false);
				bundlePanel.SetActive (false);
				errorPanel.SetActive (false);
				statsPanel.SetActive (true);
				coins.text = playerBikeControls.coins.ToString ();
				distance.text = levelManager.distanceCovered + " m";
				revivePanel.SetActive (false);
			
				playerBikeControls.gameMode = "GameOver";	
				
				gamePlayPanel.SetActive (false);

				// After endAnim.length seconds, time freezes and audio is muted until a button
				// loads another scene.
				Invoke ("resetTimeScale", endAnim.length);

				if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true") && !Application.isEditor && adOnce) {
						adOnce = false;
						AdsManager.Instance.showHeyzapUnity ();
						AdsManager.Instance.showBanner ();
				}
				

		}

// loading current scene after replay button press
		public void restertFtn ()
		{

				// The run's score, including any level-clear bonus, is added to the saved cash
				// before the current scene reloads.
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + playerBikeControls.score);


				if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true") && !Application.isEditor) {
						// The banner is hidden before leaving because pause, game over or level
						// clear may have shown it.
						AdsManager.Instance.hideBanner ();
				}
				Application.LoadLevel (Application.loadedLevel);				//loading scene
		}
// hide panels on resume continue and level clear panel
		void hidePanel ()
		{
				pausePanel.SetActive (false);
				statsPanel.SetActive (false);
				levelClearPanel.SetActive (false);
		}
// resuming game on resume button press
		public void resumeFtn ()
		{
				playerBikeControls.gameMode = "Play";		// resuming time scale
				CancelInvoke ("resetTimeScale");
				Time.timeScale = 1f;
				// Restores the scale that PauseFtn saved before it froze time.
				Time.timeScale = timeScaleValue;
				AudioListener.volume = 1;

				// The closing animation plays at the restored speed, and hidePanel switches the
				// panels off once endAnim.length has passed.
				pausePanel.animation.Play (endAnim.name, PlayMode.StopAll);
				statsPanel.animation.Play (endAnim.name, PlayMode.StopAll);
				
				Invoke ("hidePanel", endAnim.length);

				gamePlayPanel.SetActive (true);

				shakeScriptOn = false;

				if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true") && !Application.isEditor) {
						AdsManager.Instance.hideBanner ();
				}

		}
//loading shop on next button press
		public void nextFtn ()
		{
				
				pausePanel.animation.Play (endAnim.name, PlayMode.StopAll);
				statsPanel.animation.Play (endAnim.name, PlayMode.StopAll);

				nextPanel.SetActive (true);


				

				// Levels 1 to 9 step up by one; at 10 or any other value "Level" stays unchanged,
				// so the next clear pays that level's bonus again.
				if (PlayerPrefs.GetInt ("Level") == 1) {
						PlayerPrefs.SetInt ("Level", 2);
				} else if (PlayerPrefs.GetInt ("Level") == 2) {
						PlayerPrefs.SetInt ("Level", 3);
				} else if (PlayerPrefs.GetInt ("Level") == 3) {
						PlayerPrefs.SetInt ("Level", 4);
				} else if (PlayerPrefs.GetInt ("Level") == 4) {
						PlayerPrefs.SetInt ("Level", 5);
				} else if (PlayerPrefs.GetInt ("Level") == 5) {
						PlayerPrefs.SetInt ("Level", 6);
				} else if (PlayerPrefs.GetInt ("Level") == 6) {
						PlayerPrefs.SetInt ("Level", 7);
				} else if (PlayerPrefs.GetInt ("Level") == 7) {
						PlayerPrefs.SetInt ("Level", 8);
				} else if (PlayerPrefs.GetInt ("Level") == 8) {
						PlayerPrefs.SetInt ("Level", 9);
				} else if (PlayerPrefs.GetInt ("Level") == 9) {
						PlayerPrefs.SetInt ("Level", 10);
				}

				if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true") && !Application.isEditor) {
						AdsManager.Instance.hideBanner ();
				}
				// The score is banked the same way in restertFtn and menuFtn, so each exit path
				// adds it to cash once.
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + playerBikeControls.score);
				shopManager.backFromLevel = true;
				// Static shopManager fields set before the shop scene loads: next marks a return
				// from a level with screenCounter 3, and menu clears it with 1.
				shopManager.screenCounter = 3;
				levelName = "shop";
				// The load starts here, and loadingBar makes Update redraw its progress each frame
				// until the scene switches.
				async = Application.LoadLevelAsync (levelName);
				loadingBar = true;
		}

		public void menuFtn ()
		{	
				
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + playerBikeControls.score);
				shopManager.backFromLevel = false;
				shopManager.screenCounter = 1;
				if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true") && !Application.isEditor) {
						AdsManager.Instance.hideBanner ();
				}
				// A blocking load, so no loading bar is drawn on this path.
				Application.LoadLevel ("shop");				//loading main menu


		}
// reset time scale 
		void resetTimeScale ()
		{
				// Stops camera shake, freezes time and mutes audio; resumeFtn or the next scene's
				// Start undoes this.
				camShakeScript.enabled = false;
				Time.timeScale = 0f;
				AudioListener.volume = 0;
		}


		void PauseFtn ()
		{
				// Acts as a toggle: it pauses from "Play" and calls resumeFtn from any other mode.
				if (playerBikeControls.gameMode.Equals ("Play")) {
						gamePlayPanel.SetActive (false);
						pausePanel.SetActive (true);
						statsPanel.SetActive (true);
						coins.text = playerBikeControls.coins.ToString ();
						distance.text = levelManager.distanceCovered + " m";
						playerBikeControls.gameMode = "Pause";						// playerBikeControls.gameMode to "Pause"
						// Saved before resetTimeScale sets the scale to 0, so that resuming
						// returns to the speed the game had, such as 1.
						timeScaleValue = Time.timeScale;
						
						Invoke ("resetTimeScale", endAnim.length);
						camShakeScript.enabled = false;

						if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true") && !Application.isEditor) {
								// ads not removed
								AdsManager.Instance.showHeyzapUnity ();
								// Pausing shows an ad and the banner every time, unlike the
								// once-per-scene ads on game over and level clear.
								AdsManager.Instance.showBanner ();
						}


				} else {
						resumeFtn ();
				}	
		}


}
