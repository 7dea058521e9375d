/*
 * Drives the main menu. Panels open through openFtn or their own methods, and each sets a matching
 * bool flag. backBtnFtn, which Update also calls on Escape, reads those flags in a fixed order and
 * closes the first open panel, or toggles the quit prompt when none is open. Closing goes through
 * closeIEnum, which plays endAnim, deactivates the panel and clears the flags. playFtn starts
 * showAdCoroutine, which waits, may show an interstitial unless "bundlePurchase" is "true", then
 * starts the async load of the "shop" scene that Update shows on the loading bar; buyFtn spends
 * PlayerPrefs "cash" on "Life" or "ticket".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
public class mainMenuManager : MonoBehaviour {
	public soundsManager soundScript;
	/// <summary>
	/// Static, so the value is shared by every instance; while it is true the coin bundle will not
	/// open and Back will not close the spin panel.
	/// </summary>
	public static bool isSpinning;
	public AudioClip clickSound;
	public Text soundPercent,musicPercent;	
	public Transform bgMusic;	
	bool loadingBar;
	 
	/// <summary>
	/// These flags record which panel is open so backBtnFtn can choose what to close; once
	/// playBtnClicked is set, panels stop opening, click sounds stop and Escape is ignored.
	/// </summary>
	[HideInInspector] bool settingPanelOpen,socialMediaOpen,bundleOpen,coinBundleOpen,gemBundleOpen,playBtnClicked,isQuit,spinOpen;
	public GameObject settingPanel, socialmediaPanel, bundlePanel, coinBundle,menuPanel, gemBundle, quitPanel, spinPanel, loadingPanel, title, spinGameObject, barPanel;
	public AnimationClip endAnim;
	public Text coinText, gemText;
	AdsManager manager;
	public Image loadingBarFG;
	public Text loadingPercent;
	AsyncOperation async;
	public Toggle soundToggle,musicToggle;
	/// <summary>
	/// Starting x of the car image, taken in Awake; the loading bar moves the car right from this
	/// point.
	/// </summary>
	float xPosition;
	public Image carImage;
	public Slider soundSlider,musicSlider;
	bool  isMore;
	public GameObject morePanel;
	float progressPercentText;
	
	void Awake() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		loadingBar = false;
		manager = AdsManager.Instance;
	 	// Resets the time scale because setTimeScale sets it to 0 while the quit prompt is up.
	 	Time.timeScale = 1;
		

		isSpinning = spinOpen = settingPanelOpen = gemBundleOpen = socialMediaOpen = coinBundleOpen = settingPanelOpen =coinBundleOpen = playBtnClicked = isQuit = false;

		setPreferences ();
		// This is captured before any loading starts, so it holds the car's resting position.
		xPosition = carImage.rectTransform.anchoredPosition.x;
		// The banner shows only on a device and only while "bundlePurchase" is not "true"; the
		// same check guards every ad call here.
		if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true")) {
			if (!Application.isEditor) {
				AdsManager.Instance.showBanner();
			}
		}
	}
	public void openMore()
	{ 
		isMore = true;
		morePanel.SetActive (true);
	}
	public void closeMore()
	{
		isMore = false;

		StartCoroutine (closeIEnum (morePanel));

	}
	public void missilegamePromoFtn()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.missilegame");
	}
	void Start () {
		
	}
	public void openBundleThruInsufficientPanel()
	{
		insufficientPanel.SetActive (false);
		insufficientOpen = false;
		openFtn ("ticket");
	}
	/// <summary>
	/// No click sound plays once Play is pressed, so the loading screen stays silent.
	/// </summary>
	void BtnSoundFtn()
	{
		if(!playBtnClicked)
		audio.PlayOneShot (clickSound);
	}
   /// <summary>
   /// The click sound plays before playBtnClicked is set, so it is heard. Setting loadingBar lets
   /// Update start driving the progress bar.
   /// </summary>
   public void playFtn(){
		BtnSoundFtn();playBtnClicked = true;
		StartCoroutine ("showAdCoroutine");
		loadingPanel.SetActive(true);
		loadingBar = true;
		shopManager.backFromLevel = false;
	}   
	public void MoreAppsFtn()
	{BtnSoundFtn();
		if(socialMediaOpen)
		{
			closeSocialMediaFtn();
		}
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
		
	}
	public void shareAppsFtn()
	{BtnSoundFtn();
		if(socialMediaOpen)
		{
			closeSocialMediaFtn();
		}
		SocialNetworks.ShareURL("Highway Traffic Racers","https://play.google.com/store/apps/details?id=com.highway.traffic.racers");
	}
	public void socialSitesFtn(string siteName)
	{BtnSoundFtn();
		if (siteName.Contains ("fb")) {
			Application.OpenURL ("https://www.facebook.com/ExampleStudio/");}
		else if (siteName.Contains ("youtube")) {
			Application.OpenURL ("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");}
		else if (siteName.Contains ("g+")) {
			Application.OpenURL ("https://plus.google.com/000000000000000000000");}
		else if (siteName.Contains ("twitter")) {
			Application.OpenURL ("https://twitter.com/ExampleStudio");
		}
	}
	public void gamePromotion()
	{BtnSoundFtn();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.police.pursuit.highway.race");
	}
	/// <summary>
	/// Toggles the quit prompt. On open it shows the panel, mutes all audio and pauses time 0.25 s
	/// later through Invoke; a second call closes it through noQuit.
	/// </summary>
	void quitFtn()
	{
		isQuit = !isQuit;
		if (isQuit) {
			if (!PlayerPrefs.GetString ("bundlePurchase").Equals ("true")) {
				if (!Application.isEditor) {
					AdsManager.Instance.showHeyzapUnity();
				}
			}
			quitPanel.SetActive (true);
			Invoke ("setTimeScale", 0.25f);
			AudioListener.volume = 0;
		} else {
			noQuit ();
		}
	}
	public void noQuit()
	{BtnSoundFtn();
		// Time has to run again before closeIEnum, because WaitForSeconds uses scaled time and
		// would never finish while timeScale is 0.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		StartCoroutine (closeIEnum (quitPanel));
	}
	void setTimeScale() {
		Time.timeScale = 0;
		
	}
	public void yesQuit(){BtnSoundFtn();Application.Quit();}

	[SerializeField]	bool ticketOpen,insufficientOpen;
	public GameObject insufficientPanel, ticketPanel;
	public GameObject insufficentCashPanel;
	/// <summary>
	/// Does nothing after Play is pressed. An unknown name still plays the click and closes social
	/// media but opens no panel.
	/// </summary>
	public void openFtn(string currentname){
		if (!playBtnClicked) {
			BtnSoundFtn();
			if (socialMediaOpen) {
				closeSocialMediaFtn ();
			}
			switch (currentname) {
			case "gem":
				gemBundle.SetActive (true);
				gemBundleOpen = true;
				break;
			case "coin":
				if (!isSpinning) {
					coinBundle.SetActive (true);
					coinBundleOpen = true;
				}
				break;
			case "settings":
				settingPanel.SetActive (true);
				settingPanelOpen = true;
				break;
			case "bundle":
				bundlePanel.SetActive (true);
				bundleOpen = true;
				break;
			case "insufficient":
				insufficientPanel.SetActive (true);
				insufficientOpen = true;
				break;
			case "ticket":
				ticketPanel.SetActive (true);
				ticketOpen = true;
				break; 
			}
		}
	}
	public void closeFtn(GameObject openedPanel){BtnSoundFtn();

		StartCoroutine (closeIEnum (openedPanel));
	}
	/// <summary>
	/// Waits for endAnim.length before deactivating. If the insufficient-cash overlay was the one
	/// on, the other flags are kept so the panel beneath counts as still open; isInsufficientOn is
	/// cleared either way.
	/// </summary>
	IEnumerator closeIEnum(GameObject openedPanel)
	{
		openedPanel.transform.animation.Play(endAnim.name,PlayMode.StopAll);
		yield return new WaitForSeconds(endAnim.length);
		openedPanel.SetActive(false);
		if(!isInsufficientOn)
		{
			gemBundleOpen = false;
			coinBundleOpen = false;
			bundleOpen = false;
			settingPanelOpen = false;
			ticketOpen = false;
		}
		isInsufficientOn = false;
		
	}
	public void openSocialMediaFtn()
	{
		if(!playBtnClicked)
		{
			BtnSoundFtn();
			socialMediaOpen = !socialMediaOpen;
			if(socialMediaOpen)
			{
				socialmediaPanel.SetActive(true);
			}
			else
			{
				closeSocialMediaFtn();
			}
		}
	}
	public void closeSocialMediaFtn()
	{BtnSoundFtn();
		StartCoroutine ("closeSocialMedia");
	}
	IEnumerator closeSocialMedia()
	{
		socialmediaPanel.animation.Play("social media end",PlayMode.StopAll);
		// Waits a fixed 0.58 s instead of reading a clip's length.
		yield return new WaitForSeconds(0.58f);
		socialmediaPanel.SetActive(false);
		socialMediaOpen = false;
	}

	/// <summary>
	/// Hides the title and bar panel and mutes sound; the spin branch of backBtnFtn undoes these
	/// steps in turn.
	/// </summary>
	public void openSpinPanel()
	{BtnSoundFtn();
		if (socialMediaOpen) {
			StartCoroutine ("closeSocialMedia");
		}
		spinPanel.SetActive(true);
		title.SetActive(false);
		barPanel.SetActive (false);
		soundScript.muteSound ();
		spinGameObject.SetActive (true);
		spinOpen = true;
	}
 
	/// <summary>
	/// The order of checks is the close priority: insufficient cash, then more, insufficient,
	/// ticket, coin, spin, gem, bundle, settings and social media, then quit.
	/// </summary>
	public void backBtnFtn()
	{	print("ismore:"+isMore+"  "+bundleOpen);
		if(isInsufficientOn)
		{
			closeFtn (insufficentCashPanel);
		}
		else if(isMore)
		{
			closeMore();
		}

		else if (insufficientOpen) {
			insufficientOpen=false;
			insufficientPanel.SetActive (false);
		}
		else if (ticketOpen) {
			closeFtn (ticketPanel);
		}
		else if (coinBundleOpen) {
			closeFtn(coinBundle);
		}
		else if (spinOpen) {
			// A Back press during a spin is ignored and the panel stays open.
			if(!isSpinning){
				spinPanel.SetActive (false);
				title.SetActive (true);
				soundScript.manageSound ();
				barPanel.SetActive (true);
				spinGameObject.SetActive (false);
				spinOpen = false;
			}
		}

		else if(gemBundleOpen)
		{
			closeFtn(gemBundle);
		}
		else if(bundleOpen)
		{
			closeFtn(bundlePanel);
		}
		else if(settingPanelOpen)
		{
			closeFtn(settingPanel);
		}
		else if(socialMediaOpen)
		{
			closeSocialMediaFtn();
		}

		else
		{
			quitFtn();			
		}
	}

	void Update () {
		// Read every frame, so purchases appear at once.
		coinText.text = PlayerPrefs.GetInt ("cash").ToString();
		gemText.text = PlayerPrefs.GetInt ("Life").ToString();
	
		 if(Input.GetKeyDown(KeyCode.Escape) && !playBtnClicked)
		 	backBtnFtn();
		 	
		if (loadingBar) {			
			if(async!=null)
			{
			// Below 0.89 the bar fill equals the progress and the car moves progress*280 px; at
			// 0.5 the fill is 0.5 and the car sits 140 px right of start. From 0.89 up the bar is
			// full and the car is fixed 274.4 px in, since Unity holds the progress at 0.9 until
			// the scene activates.
			if(async.progress<0.89f){
			
				loadingBarFG.fillAmount=async.progress;
				carImage.rectTransform.anchoredPosition =  new Vector3(xPosition+async.progress*280,carImage.rectTransform.anchoredPosition.y,0);
				}
				else
				{
					loadingBarFG.fillAmount=1;
				carImage.rectTransform.anchoredPosition =  new Vector3(xPosition+274.4f,carImage.rectTransform.anchoredPosition.y,0);					
				}
				}
				LoadALevel ();
		}		
		
	}
	public IEnumerator showAdCoroutine()
	{
		// Three seconds pass before any ad, and startScene runs 1 s later, so the load begins at
		// least 4 s after Play.
		yield return new WaitForSeconds(3);
		print("inside");
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
		{
			if(!Application.isEditor)
			{
				AdsManager.Instance.hideBanner ();
				AdsManager.Instance.ShowInterstitail ();
			}
		}
		Invoke ("startScene", 1f);
	}
	void startScene(){
		async = Application.LoadLevelAsync ("shop");
	}
	IEnumerator LoadALevel(){
		async=Application.LoadLevelAsync("shop");
		yield return async; 
	}
	public void openInsufficientPanel()
	{
		insufficentCashPanel.SetActive (true);
		// This marks the overlay so Back closes it first and closeIEnum keeps the other panel
		// flags.
		isInsufficientOn = true;
	}
	public void closeInsufficientPanel()
	{
		StartCoroutine (closeIEnum (insufficentCashPanel));
		insufficentCashPanel.SetActive (false);
	}
	string currentName;
	int amount;bool isInsufficientOn;
	/// <summary>
	/// param is "name,amount,cost". For "gem,5,100" with cash of 100 or more, cash drops by 100 and
	/// Life rises by 5. The name is tested with Contains, so a name holding both words credits
	/// both. Missing or non-numeric fields throw.
	/// </summary>
	public void buyFtn(string param)
	{
		string[] fields = param.Split (',');

		currentName = fields [0].Trim ();
		amount = int.Parse (fields [1]);
		int cost = int.Parse (fields [2]);
		if(PlayerPrefs.GetInt ("cash") >= cost)
		{
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash")-cost);
			if (currentName.Contains ("gem")) {
				print("before GEM purchased: "+PlayerPrefs.GetInt ("Life"));
				PlayerPrefs.SetInt ("Life", PlayerPrefs.GetInt ("Life")+amount);
				PlayerPrefs.Save();
				print("before helmets purchased: "+PlayerPrefs.GetInt ("Life"));
			} 
			if (currentName.Contains ("ticket")) {
					print("before ticket: "+PlayerPrefs.GetInt ("ticket"));
				PlayerPrefs.SetInt ("ticket", PlayerPrefs.GetInt ("ticket")+amount);
				PlayerPrefs.Save();
					print("After ticket: "+PlayerPrefs.GetInt ("ticket"));
			}
		}
		else
		{
			openInsufficientPanel();
		}
	}

	/// <summary>
	/// Volumes are stored on a 0–10 scale and sliders run 0–1; the default 10 gives a slider at 1
	/// and volume 1. "blueBikePurchased" is set to "true" on every start.
	/// </summary>
	void setPreferences()
	{
		if (!PlayerPrefs.HasKey ("MusicValue")) {
			PlayerPrefs.SetFloat ("MusicValue", 10);
		}
		if (!PlayerPrefs.HasKey ("SoundValue")) {
			PlayerPrefs.SetFloat ("SoundValue", 10);
		}
		if (!PlayerPrefs.HasKey ("Life")) {
			PlayerPrefs.SetInt ("Life", 1);
		}
		if (!PlayerPrefs.HasKey ("ticket")) {
			PlayerPrefs.SetInt ("ticket", 1);
		}	
		PlayerPrefs.SetString ("blueBikePurchased", "true");
		PlayerPrefs.Save ();
			musicSlider.value = PlayerPrefs.GetFloat ("MusicValue")/10;
			soundSlider.value = PlayerPrefs.GetFloat ("SoundValue")/10;
		float volumeValue = PlayerPrefs.GetFloat ("MusicValue")/10;
		bgMusic.audio.volume = volumeValue;
		bgMusic.audio.Play ();
		volumeValue = PlayerPrefs.GetFloat ("SoundValue")/10;
		transform.audio.volume = volumeValue;
	}

	public void soundToggleFtn()
	{
		// A slider value of 0.3 is stored as 3, then divided back to a volume of 0.3.
		PlayerPrefs.SetFloat ("SoundValue", soundSlider.value*10);
		transform.audio.volume = PlayerPrefs.GetFloat ("SoundValue")/10;
		soundScript.manageSound ();
	}

	public void musicToggleFtn()
	{
		PlayerPrefs.SetFloat ("MusicValue", musicSlider.value*10);
		bgMusic.audio.volume = PlayerPrefs.GetFloat ("MusicValue")/10;
	}

	/// <summary>
	/// Only reapplies the stored value to the audio source and does not change the pref;
	/// manageminusBtn does the same.
	/// </summary>
	public void manageplusBtn(string prefName)
	{BtnSoundFtn();
		switch (prefName) {
		case "MusicValue":
			bgMusic.audio.volume = PlayerPrefs.GetFloat ("MusicValue")/10;
			break;
		case "SoundValue":
			transform.audio.volume = PlayerPrefs.GetFloat ("SoundValue")/10;
			soundScript.manageSound (); 
			break;
		}
	}
	public void manageminusBtn(string prefName)
	{BtnSoundFtn();
		switch(prefName)
		{
			case "MusicValue":
			bgMusic.audio.volume = PlayerPrefs.GetFloat("MusicValue")/10;
			break;
		case "SoundValue":
			transform.audio.volume = PlayerPrefs.GetFloat("SoundValue")/10;
				soundScript.manageSound (); 
			break;
		}
	}
}
