/*
 * Runs the revive screen. During "Revive" the bar drains over 10 real-time seconds, and the game
 * ends when it is empty. reviveFtn spends a stored life if there is one; otherwise it holds the
 * bar, mutes audio and opens the bundle panel, offering a video for the first two tries and an
 * in-app purchase from the third. reStartPlayer restores time, audio and the vehicle scripts,
 * returns to "Play" and disables this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class revivalScript : MonoBehaviour
{
public GameObject	inappPanel;
public GameObject	videoPanel;

		/// <summary>
		/// Static, so the count carries across scenes in one session; only reviveFtn increments it.
		/// </summary>
		public static int reviveCounter=0;


		public GameObject revivePanel;
		public GameObject bundlePanel;
		public GameObject gameplayPanel;
		public GameObject statsPanel;
		public GameObject errorPanel;
		public static bool stopTimer;
		public playerBikeControls playerCarScript;
		public AnimationClip endAnim;
		public timerManager timerScript;
		private bool reset;
		public static float deltaTime;
		private static float _lastframetime;
		public Image fillBarFG;
		private float adder = 1f;
		bool isBundleOpened;
		public skateControls sakteCOntrolsScript;
		public bicycleControl bicycleScript;
		public Text gemCount;


		void Awake()
		{
			gemCount.text = PlayerPrefs.GetInt("Life")+"x";
		}
		// Use this for initialization
		void Start ()
		{
		stopTimer= false;
		_lastframetime = Time.realtimeSinceStartup;	
		}

		void hidePanels ()
		{
				bundlePanel.SetActive (false);
				revivePanel.SetActive (false);
				statsPanel.SetActive (false);
		}

		public void closeBundleFtn()
		{
		AudioListener.volume = 1f;
		errorPanel.SetActive(false);
		bundlePanel.SetActive (false);
		revivePanel.SetActive (false);
		statsPanel.SetActive (true);
				playerBikeControls.gameMode = "GameOver";
				playerCarScript.gameOverFtn ();
				isBundleOpened = false;
		}

		public void reviveFtn ()
		{		
		if (PlayerPrefs.GetInt ("Life") > 0) {
					reStartPlayer ();
				} else {
				stopTimer = true;
				AudioListener.volume = 0f;
					revivePanel.SetActive (false);
					reviveCounter++;
					// Example: the third call without lives makes the counter 3, so the in-app
					// panel replaces the video offer.
					if(reviveCounter>2)
					{
					videoPanel.SetActive(false);
					inappPanel.SetActive(true);
					}
					else
					{
					videoPanel.SetActive(true);
					inappPanel.SetActive(false);
					}

					bundlePanel.SetActive (true);
					isBundleOpened = true;
				}
		}

		public void reStartPlayer ()
		{
		AudioListener.volume = 1f;
		// Nothing is checked here. reviveFtn calls this only when Life is above 0, and the
		// purchase paths add a life just before calling it.
		PlayerPrefs.SetInt("Life",PlayerPrefs.GetInt("Life")-1);
				revivePanel.animation.Play (endAnim.name, PlayMode.StopAll);
				statsPanel.animation.Play (endAnim.name, PlayMode.StopAll);
				gameplayPanel.SetActive (true);
				timerScript.revive ();
				playerCarScript.revivalStart ();
		if(PlayerPrefs.GetInt("vehicles")==2){
		sakteCOntrolsScript.revive();
		}
		else if(PlayerPrefs.GetInt("vehicles")==3)
		{
		bicycleScript.revive();
		}
		playerBikeControls.gameMode = "Play";
		fillBarFG.fillAmount = 1f;
		// Makes the next "Revive" frame restart the bar at full.
		revivalStart();
		AudioListener.volume = 1f;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		GetComponent<GUIManager> ().CancelInvoke ("resetTimeScale");
				bundlePanel.SetActive (false);
				revivePanel.SetActive (false);
				stopTimer = false;
				this.enabled=false;
		
		}

		// Update is called once per frame
		void Update ()
		{
		gemCount.text = PlayerPrefs.GetInt("Life")+"x";
		fillBar ();
				if (Input.GetKeyDown (KeyCode.Escape)) {
						closeBundleFtn ();
			print("revive escape");
			this.enabled=false;
				}

				
		}

		void revivalStart ()
		{
				reset = true;
		}

		void fillBar ()
		{
		switch(playerBikeControls.gameMode)
		{
				case "Revive":
						if (reset) {
				_lastframetime = Time.realtimeSinceStartup;	
								fillBarFG.fillAmount = 1f;
								adder = 1f;
								reset = false;
						}
			// Uses real time so the countdown runs whatever the time scale is. Example: 0.5 s
			// between frames takes 0.05 off adder, so a full bar lasts 10 s.
			deltaTime = (Time.realtimeSinceStartup - _lastframetime)/10;
			_lastframetime = Time.realtimeSinceStartup;

			// The clock still advances while the bar is held, so time spent in the bundle panel is
			// not subtracted later.
			if(!stopTimer)
			{
			if (adder >= 0f) {
			adder-= deltaTime;
								if (adder < 0f) {
										adder = 0f;
								}
							refill ();
					}

					// Setting gameMode to "GameOver" stops this switch from matching, so the game
					// over fires only once.
					if (adder <= 0f) {
					playerBikeControls.gameMode = "GameOver";
					playerCarScript.gameOverFtn ();
	
				}
			}
		break;
		}
		}

		void refill ()
		{
		switch(playerBikeControls.gameMode)
		{
					case "Revive":
					fillBarFG.fillAmount = adder;
		break;
				}
		}
}
