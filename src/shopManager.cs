/*
 * Runs a menu scene where the player picks a vehicle, then a level, then starts an asynchronous
 * load of a gameplay scene. It also shows pop-up panels for gem bundles, coin bundles and an
 * insufficient-funds notice. State is shared with other scenes through PlayerPrefs keys such as
 * "Level", "tracks", "vehicles", "cash", "Life" and the "...Unlocked" strings, and through the
 * static screenCounter. playBtnFtn moves forward: the first press goes to level selection, and a
 * later press on an unlocked level starts the load that Update draws as a progress bar.
 * backBtnFtn, also fired by Escape, closes the open pop-up first, then leaves the level step, then
 * exits to MainMenu.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SocialPlatforms.GameCenter;
using Holoville.HOTween;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Unity creates a new instance of this component with each scene load, so its instance flags start
/// fresh each time; only screenCounter, bikeType and backFromLevel are static and outlive a scene
/// change.
/// </summary>
public class shopManager : MonoBehaviour {

    public AudioClip purchaseSound;
    /// <summary>
    /// Level highlight objects, indexed by level number minus one. levelSelectionFtn and
    /// checkLevels reach indices 0 through 9, so ten entries are needed.
    /// </summary>
    public GameObject[] glowLevel;
    public AnimationClip nextEnv, prevEnv;
    /// <summary>
    /// Step counter shared across scenes. playBtnFtn adds one when it moves to level selection,
    /// backBtnFtn takes one away when it leaves it and sets it to 0 on exit to MainMenu. A value of
    /// 3 when Awake runs opens the scene straight on the level step.
    /// </summary>
    public static int screenCounter = 1;
    public Transform envPanel;
    public Transform bgMusic;
    /// <summary>
    /// Lets playBtnFtn start the gameplay load only once per scene. Start sets it true and
    /// playBtnFtn clears it.
    /// </summary>
    bool playOnce;
    public Transform specPanel;
    public Transform playPanel;
    public GameObject bikeSelectionPanel, trackSelectionPanel, levelSelectionPanel;
    public GameObject gemBundle, coinBundle, vehiclePanel, insufficientPanel, loadingBarPanel;
    public GameObject playBtn, buyBtn;
    /// <summary>
    /// True while the level-selection step is showing. backBtnFtn uses it to decide between going
    /// back a step and leaving the scene.
    /// </summary>
    bool bikeSelected = false;
    bool trackSelected = false;
    /// <summary>
    /// Set once an unlocked level has been chosen and loading has begun, so later presses of the
    /// play button do nothing.
    /// </summary>
    bool levelSelected = false;
    /// <summary>
    /// Record which pop-up is showing. backBtnFtn closes them in the order insufficient, gem, coin,
    /// mission, and closeIEnum clears them.
    /// </summary>
    bool gemBundleOpen = false, coinBundleOpen = false, insufficientOpen = false;

    /// <summary>
    /// Update draws the progress bar only while this is true; playBtnFtn sets it when it starts the
    /// load.
    /// </summary>
    bool loadingBar = false;
    /// <summary>
    /// Set to 2 on first run and not read anywhere in this class.
    /// </summary>
    public static int bikeType;
    /// <summary>
    /// Once loading starts this mutes BtnSoundFtn and PurchaseSoundFtn and makes openFtn and
    /// levelSelectionFtn ignore input.
    /// </summary>
    bool playBtnClicked;
	/// <summary>
	/// Runs before Start, so checkScreenCounterValue can swap panels before the first frame.
	/// checkLevels, reached from there, needs missionPanel, glowLevel and playBtn to be assigned in
	/// the inspector.
	/// </summary>
	void Awake () {
        checkScreenCounterValue();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        missionOpen = false;
        // Holds the loading car's starting x so that Update can place the car relative to it as
        // progress rises.
        xPosition = carImage.rectTransform.anchoredPosition.x;
        // Default track 1, which checkEnvs maps to "city".
        if (!PlayerPrefs.HasKey("tracks"))
        {
            PlayerPrefs.SetInt("tracks", 1);
        }
        // Any stored value other than "true" counts as a first run. It seeds 4 vehicles, so
        // playBtnFtn's check (4 > 3) later picks the "gamePlay" scene, and it sets level 1.
        if (!PlayerPrefs.GetString("firstTime").Equals("true"))
        {
            PlayerPrefs.SetString("firstTime", "true");
            PlayerPrefs.SetInt("vehicles",4);
            print(PlayerPrefs.GetInt("vehicles"));
            bikeType=2;
            PlayerPrefs.SetInt("Level",1);
        }
        currentBtn = EventSystem.current;
        // Volumes are stored on a 0 to 10 scale. For example, a stored 7 gives 0.7. A key that was
        // never saved reads as 0, which leaves the source silent.
        float audioValue = PlayerPrefs.GetFloat("SoundValue")/10;
        transform.audio.volume = audioValue;      
        audioValue = PlayerPrefs.GetFloat("MusicValue")/10;
        bgMusic.audio.volume=audioValue;
        print(screenCounter);
        if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
        {
        }
    }

    /// <summary>
    /// Jumps to the level step when screenCounter is 3, hiding the track, bike and vehicle panels
    /// and highlighting the stored level.
    /// </summary>
    void checkScreenCounterValue()
    {
        
        if (screenCounter == 3)
        {
            trackSelected = true;
            trackSelectionPanel.SetActive(false);
            watchVideoBtn.SetActive(false);
            bikeSelected = true;
            bikeSelectionPanel.SetActive(false);
            vehiclePanel.SetActive(false);
            levelSelectionPanel.SetActive(true);
            checkLevels();
            // Stored as 2, which is the value playBtnFtn leaves after moving from the bike step. A
            // later back press then drops it to 1, the same as a normal trip.
            screenCounter = 2;
        }
    }
	/// <summary>
	/// Time.timeScale and AudioListener.volume are global rather than per scene, so they are set
	/// back to 1 here in case an earlier scene changed them.
	/// </summary>
	void Start () {
        playBtnClicked=false;
        Time.timeScale = 1;
        AudioListener.volume = 1;

        insufficientOpen = false;
        playOnce = true;
	}

    /// <summary>
    /// The environment panel has two positions. After sliding forward only the back button is
    /// shown, and prevEnvFtn does the reverse.
    /// </summary>
    public void nextEnvFtn()
    {
        envPanel.animation.Play(nextEnv.name, PlayMode.StopAll);
        prevEnvBtn.SetActive(true);
        nextEnvBtn.SetActive(false);
    }
    public void prevEnvFtn()
    {
        envPanel.animation.Play(prevEnv.name, PlayMode.StopAll);
        prevEnvBtn.SetActive(false);
        nextEnvBtn.SetActive(true);
    }
    /// <summary>
    /// Swaps the insufficient-funds notice for the coin store. openFtn sets coinBundleOpen at once,
    /// and when closeIEnum finishes later it still sees insufficientOpen true, so it keeps
    /// coinBundleOpen and clears only insufficientOpen.
    /// </summary>
    public void openCashStoreFtn()
    {
        BtnSoundFtn();
        closeFtn(insufficientPanel);
        openFtn("coin");
    }
    /// <summary>
    /// Unlike backBtnFtn's exit, this leaves screenCounter unchanged.
    /// </summary>
    public void homeFtn()
    {
        Application.LoadLevel("MainMenu");
    }
    /// <summary>
    /// Skipped once loading has started, so clicks made during the load stay silent.
    /// </summary>
    public void BtnSoundFtn()
    {
        if (!playBtnClicked)
        {
            audio.PlayOneShot(clickSound);
        }
    }
    public void PurchaseSoundFtn()
    {
        if (!playBtnClicked)
        {
            audio.PlayOneShot(purchaseSound);
        }
    }
    public AudioClip clickSound;

    public AnimationClip endAnim;
    public Text gemText;

    public Text coinText, coinTextBundle;
    EventSystem currentBtn;
    public GameObject prevEnvBtn, nextEnvBtn;
    public Image loadingBarFG;
    public Image carImage;
    float xPosition;
    AsyncOperation async;

    /// <summary>
    /// Accepts "gem", "coin" or "insufficient". Any other name only plays the click sound.
    /// </summary>
    public void openFtn(string currentname)
    {
        if (!playBtnClicked)
        {
            BtnSoundFtn();
            switch(currentname)
            {
                case "gem":
                    gemBundle.SetActive(true);
                    gemBundleOpen = true;
                    break;
                case "coin":
                    coinBundle.SetActive(true);
                    coinBundleOpen = true;
                    break;
                case "insufficient":
                    insufficientPanel.SetActive(true);
                    insufficientOpen = true;
                    break;
            }
        }
    }


    /// <summary>
    /// The panel stays visible until the end animation has played. Its flags are cleared only then,
    /// inside closeIEnum.
    /// </summary>
    public void closeFtn(GameObject openedPanel)
    {
        BtnSoundFtn();
        StartCoroutine(closeIEnum(openedPanel));
    }

    /// <summary>
    /// The panel needs an Animation component that holds a clip named like endAnim. The wait
    /// matches endAnim.length, so the panel is hidden just as the clip ends.
    /// </summary>
    IEnumerator closeIEnum(GameObject openedPanel)
    {
        openedPanel.transform.animation.Play(endAnim.name, PlayMode.StopAll);
        yield return new WaitForSeconds(endAnim.length);
        openedPanel.SetActive(false);
        // missionOpen is cleared only when no bundle pop-up was open. This means closing a bundle
        // leaves the mission panel counted as open, while closing the mission panel clears it.
        if (!coinBundleOpen && !gemBundleOpen)
        {
            missionOpen = false;
        }
        gemBundleOpen = false;
        // When the insufficient notice sat over the coin store, closing the notice keeps
        // coinBundleOpen so that the next back press closes the store.
        if (!insufficientOpen)
        {
            coinBundleOpen = false;
        }
        insufficientOpen = false;
    }

    /// <summary>
    /// Handles one layer per call, from the topmost pop-up down to the scene itself. Escape in
    /// Update also calls this.
    /// </summary>
    public void backBtnFtn()
    {
        BtnSoundFtn();
        if (insufficientOpen == true)
        {
            closeFtn(insufficientPanel);
        }
        else
        {
            if (gemBundleOpen == true)
            {

                closeFtn(gemBundle);
            }
            else
            {
                if (coinBundleOpen == true)
                {

                    closeFtn(coinBundle);
                }
                else
                {
                    if(missionOpen==true)
                    {
                        closeFtn(missionPanel);
                    }
                    else
                    {
                        // On the level step this returns to the bike step. The clips "specs show"
                        // and "play hide" must exist on those panels' Animation components.
                        if(bikeSelected == true)
                        {
                            screenCounter--;
                            bikeSelected = false;
                            specPanel.animation.Play("specs show", PlayMode.StopAll);
                            playPanel.animation.Play("play hide", PlayMode.StopAll);
                            bikeSelectionPanel.SetActive(true);
                            vehiclePanel.SetActive(true);
                            levelSelectionPanel.SetActive(false);
                            // Resets the play button to white, because the bike step has no lock
                            // check.
                            playBtn.GetComponent<Image>().color = Color.white;
                                print("inside back screen");
                        }
                        else
                        {
                            // From the bike step the scene is left, and the counter is reset so
                            // the next visit starts at the first step.
                            screenCounter = 0;
                            Application.LoadLevel("MainMenu");
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// The gem and coin labels are read again from PlayerPrefs every frame, so changes saved by
    /// purchases show up without any extra call.
    /// </summary>
    void Update()
    {
        gemText.text =(PlayerPrefs.GetInt("Life")).ToString();
        coinText.text = (PlayerPrefs.GetInt("cash")).ToString();
        coinTextBundle.text = (PlayerPrefs.GetInt("cash")).ToString();
        if (Input.GetKeyDown(KeyCode.Escape))
        {          
            backBtnFtn();
        }
        if (loadingBar)
        {
            if(async!=null)
            {
                // Below 0.89 the bar follows progress directly. For example, progress 0.5 fills
                // half the bar and puts the car 0.5 × 280 = 140 units right of xPosition. At 0.89
                // or above the bar is drawn full and the car gets a fixed 274.4 offset.
                if (async.progress < 0.89f)
                {
                    loadingBarFG.fillAmount = async.progress;
                    carImage.rectTransform.anchoredPosition = new Vector3(xPosition + (async.progress*280f)
                                , carImage.rectTransform.anchoredPosition.y, 0);
                }
                else
                {
                    loadingBarFG.fillAmount = 1;

                    carImage.rectTransform.anchoredPosition = new Vector3(xPosition + (274.4f), carImage.rectTransform.anchoredPosition.y, 0);

                }
            }
            
            LoadALevel(levelName);
        }
    }

    /// <summary>
    /// Starts a load of the named scene, stores the operation in async for Update's bar, and yields
    /// until it finishes.
    /// </summary>
    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }

    public GameObject missionPanel;
    public Sprite[] missionSprite;
    public Text missionText1, missionText4;
    public Image missionImage,level4Image;
    bool missionOpen;
    public GameObject watchVideoBtn;
    /// <summary>
    /// playBtnFtn sets this back to false when loading starts and no bundle purchase is stored.
    /// </summary>
    public static bool backFromLevel = false;
    /// <summary>
    /// Uses the name of the UI object that the EventSystem has selected, which is the pressed
    /// button. For a name from "level1" to "level10" it stores that number as "Level", lights
    /// glowLevel[n-1], sets the reward text and moves the mission panel. Locked levels are still
    /// stored but the play button turns gray, and playBtnFtn checks the lock before loading.
    /// </summary>
    public void levelSelectionFtn()
    {
        if(!playBtnClicked )
        {

            BtnSoundFtn();
            foreach (GameObject level in glowLevel)
            {
                level.SetActive(false);
            }
            missionOpen = true;
            // Turning the panel off and then on again makes its enable handling run again, even if
            // it was already showing.
            missionPanel.SetActive(false);
            missionPanel.SetActive(true);
            // Each name is tested with an exact Equals, so "level1" does not match "level10". A
            // name that matches nothing leaves every highlight off and "Level" unchanged.
            if (currentBtn.currentSelectedGameObject.name.Equals("level1"))
            {
                PlayerPrefs.SetInt("Level", 1);
                playBtn.GetComponent<Image>().color = Color.white;
                glowLevel[0].SetActive(true);
                // Rewards grow by 500 for each level, 500 × (n + 1). Level 1 gives 1000 and level
                // 10 gives 5500.
                missionText1.text = "Reach Finish Line in time to get " + 1000 + " Reward";
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                // Level 1 always shows a white play button here, without any unlock check.
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-1159f, 110f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level2"))
            {
                glowLevel[1].SetActive(true);
                PlayerPrefs.SetInt("Level", 2);
                if (PlayerPrefs.GetString("level2Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                missionText1.text = "Reach Finish Line in time to get " + 1500 + " Reward";
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-1060f, -104f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level3"))
            {
                glowLevel[2].SetActive(true);
                PlayerPrefs.SetInt("Level", 3);
                if (PlayerPrefs.GetString("level3Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                missionText1.text = "Reach Finish Line in time & get " + 2000 + " Reward";
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-942f, 163f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level4"))
            {
                glowLevel[3].SetActive(true);
                PlayerPrefs.SetInt("Level", 4);
                if (PlayerPrefs.GetString("level4Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                missionText1.text = "Reach Finish Line in time to get " + 2500 + " Reward";
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-877f, -201f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level5"))
            {
                glowLevel[4].SetActive(true);
                PlayerPrefs.SetInt("Level", 5);
                if (PlayerPrefs.GetString("level5Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                missionText1.text = "Reach Finish Line in time to get " + 3000 + " Reward";
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-764f, 15f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level6"))
            {
                glowLevel[5].SetActive(true);
                PlayerPrefs.SetInt("Level", 6);
                if (PlayerPrefs.GetString("level6Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                missionText1.text = "Reach Finish Line in time to get " + 3500 + " Reward";
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-599f, 154f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level7"))
            {
                glowLevel[6].SetActive(true);
                PlayerPrefs.SetInt("Level", 7);
                if (PlayerPrefs.GetString("level7Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                missionText1.text = "Reach Finish Line in time to get " + 4000 + " Reward";
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-524f, -111f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level8"))
            {
                glowLevel[7].SetActive(true);
                PlayerPrefs.SetInt("Level", 8);
                if (PlayerPrefs.GetString("level8Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                // Levels 8 to 10 write to missionText4 and show level4Image in place of
                // missionImage. Levels 1 to 7 use missionText1.
                missionText4.text = "Reach Finish Line in time to get " + 4500 + " Reward";
                level4Image.gameObject.SetActive(true);
                missionImage.gameObject.SetActive(false);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-369f, 91f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level9"))
            {
                glowLevel[8].SetActive(true);
                PlayerPrefs.SetInt("Level", 9);
                if (PlayerPrefs.GetString("level9Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                missionText4.text = "Reach Finish Line in time to get " + 5000 + " Reward";
                level4Image.gameObject.SetActive(true);
                missionImage.gameObject.SetActive(false);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-222f, -107f);
            }
            if (currentBtn.currentSelectedGameObject.name.Equals("level10"))
            {
                glowLevel[9].SetActive(true);
                PlayerPrefs.SetInt("Level", 10);
                if (PlayerPrefs.GetString("level10Unlocked").Equals("true"))
                {
                    playBtn.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    playBtn.GetComponent<Image>().color = Color.gray;
                }
                missionText4.text = "Reach Finish Line in time to get " + 5500 + " Reward";
                level4Image.gameObject.SetActive(true);
                missionImage.gameObject.SetActive(false);
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-93f, 62f);
            }
        }
    }

    /// <summary>
    /// Rebuilds the level step from the stored "Level" rather than from a click, using the same
    /// highlight, text and position per level as levelSelectionFtn.
    /// </summary>
    void checkLevels()
    {
        // The lock key is built from the number. For example, Level 3 reads "level3Unlocked". Here
        // level 1 also depends on its key, unlike the click path.
        if (PlayerPrefs.GetString("level" + PlayerPrefs.GetInt("Level") + "Unlocked").Equals("true"))
        {
            playBtn.GetComponent<Image>().color = Color.white;
        }
        else
        {
            playBtn.GetComponent<Image>().color = Color.gray;
        }
        missionPanel.SetActive(false);
        missionPanel.SetActive(true);
        foreach (GameObject level in glowLevel)
        {
            level.SetActive(false);
        }
        // A stored level outside 1 to 10 leaves every highlight off and the text as it was, with
        // the panel shown again where it last was.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            glowLevel[0].SetActive(true);
            level4Image.gameObject.SetActive(false);
            missionImage.gameObject.SetActive(true);
            missionText1.text = "Reach Finish Line in time to get " + 1000 + " Reward";
            missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-1159f, 110f);
        }
        else
        {
            if (PlayerPrefs.GetInt("Level") == 2)
            {
                glowLevel[1].SetActive(true);
                level4Image.gameObject.SetActive(false);
                missionImage.gameObject.SetActive(true);
                missionText1.text = "Reach Finish Line in time to get " + 1500 + " Reward";
                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-1060f, -104f);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level") == 3)
                {
                    glowLevel[2].SetActive(true);
                    missionText1.text = "Reach Finish Line in time & get " + 2000 + " Reward";
                    level4Image.gameObject.SetActive(false);
                    missionImage.gameObject.SetActive(true);
                    missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-942f, 163f);
                }
                else
                {
                    if (PlayerPrefs.GetInt("Level") == 4)
                    {
                        glowLevel[3].SetActive(true);
                        missionText1.text = "Reach Finish Line in time to get " + 2500 + " Reward";
                        level4Image.gameObject.SetActive(false);
                        missionImage.gameObject.SetActive(true);
                        missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-877f, -201f);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("Level") == 5)
                        {
                            glowLevel[4].SetActive(true);
                            missionText1.text = "Reach Finish Line in time to get " + 3000 + " Reward";
                            level4Image.gameObject.SetActive(false);
                            missionImage.gameObject.SetActive(true);
                            missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-764f, 15f);
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("Level") == 6)
                            {
                                glowLevel[5].SetActive(true);
                                missionText1.text = "Reach Finish Line in time to get " + 3500 + " Reward";
                                level4Image.gameObject.SetActive(false);
                                missionImage.gameObject.SetActive(true);
                                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-599f, 154f);
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("Level") == 7)
                                {
                                    glowLevel[6].SetActive(true);
                                    missionText1.text = "Reach Finish Line in time to get " + 4000 + " Reward";
                                    level4Image.gameObject.SetActive(false);
                                    missionImage.gameObject.SetActive(true);
                                    missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-524f, -111f);
                                }
                                else
                                {
                                    if (PlayerPrefs.GetInt("Level") == 8)
                                    {
                                        glowLevel[7].SetActive(true);
                                        missionText4.text = "Reach Finish Line in time to get " + 4500 + " Reward";
                                        level4Image.gameObject.SetActive(true);
                                        missionImage.gameObject.SetActive(false);
                                        missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-369f, 91f);

                                    }
                                    else
                                    {
                                        if (PlayerPrefs.GetInt("Level") == 9)
                                        {
                                            glowLevel[8].SetActive(true);
                                            missionText4.text = "Reach Finish Line in time to get " + 5000 + " Reward";
                                            level4Image.gameObject.SetActive(true);
                                            missionImage.gameObject.SetActive(false);
                                            missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-222f, -107f);
                                        }
                                        else
                                        {
                                            if (PlayerPrefs.GetInt("Level") == 10)
                                            {
                                                glowLevel[9].SetActive(true);
                                                missionText4.text = "Reach Finish Line in time to get " + 5500 + " Reward";
                                                level4Image.gameObject.SetActive(true);
                                                missionImage.gameObject.SetActive(false);
                                                missionPanel.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-93f, 62f);
                                            }
                                        }
                                    }
                                }                              
                            }                                                   
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the stored "tracks" value to an environment: 2 is desert (glowEnv[1]), 1 is city
    /// (glowEnv[0]) and 0 is forest (glowEnv[2]). Any other value keeps the earlier EnvName.
    /// </summary>
    void checkEnvs()
    {
        foreach (GameObject env in glowEnv)
        {
            env.SetActive(false);
        }
        if (PlayerPrefs.GetInt("tracks") == 2)
        {
            EnvName = "desert";
            glowEnv[1].SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("tracks") == 1)
            {
                EnvName = "city";
                glowEnv[0].SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("tracks") == 0)
                {
                    EnvName = "forest";
                    glowEnv[2].SetActive(true);
                    prevEnvBtn.SetActive(true);
                    nextEnvBtn.SetActive(false);
                    // Forest sits on the second page of the environment panel, so the panel slides
                    // forward and the buttons flip as in nextEnvFtn.
                    envPanel.animation.Play(nextEnv.name, PlayMode.StopAll);
                }
            }
        }
        // A locked environment grays the play button and offers the watch-video button in its
        // place.
        if (PlayerPrefs.GetString(EnvName + "Unlocked").Equals("true"))
        {
            playBtn.GetComponent<Image>().color = Color.white;
            watchVideoBtn.SetActive(false);
        }
        else
        {
            playBtn.GetComponent<Image>().color = Color.gray;
            watchVideoBtn.SetActive(true);
        }
    }
    string EnvName;
    public GameObject[] glowEnv;
    string levelName;
    /// <summary>
    /// The first press moves from the bike step to the level step. A later press loads gameplay,
    /// but only if the stored level is unlocked and no load has begun.
    /// </summary>
    public void playBtnFtn()
    {
        BtnSoundFtn();
        print(screenCounter);
        if (bikeSelected == false)
        {
            screenCounter++;
            bikeSelected = true;
            bikeSelectionPanel.SetActive(false);
            vehiclePanel.SetActive(false);
            levelSelectionPanel.SetActive(true);
            checkLevels();
        }
        else
        {
            if (levelSelected == false && PlayerPrefs.GetString("level" + PlayerPrefs.GetInt("Level") + "Unlocked").Equals("true"))
            {
                levelSelected = true;
                if (playOnce)
                {
                    playBtnClicked = true;
                    // The vehicle count picks the scene. Up to 3 loads "gamePlay 1" and above 3
                    // loads "gamePlay"; with the first-run value of 4 it picks "gamePlay".
                    if (PlayerPrefs.GetInt("vehicles")<=3)
                    {
                        // async is set before loadingBar, so Update never draws the bar against a
                        // null operation.
                        async = Application.LoadLevelAsync("gamePlay 1");
                        levelName = "gamePlay 1";
                        loadingBar = true;
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("vehicles")>3)
                        {
                            async = Application.LoadLevelAsync("gamePlay");
                            loadingBar = true;
                            levelName = "gamePlay";
                        }
                    }
              
                    loadingBarPanel.SetActive(true);
                    playOnce = false;
                    // The banner is hidden only when no bundle purchase is stored, and never in
                    // the editor.
                    if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
                    {
                        if (!Application.isEditor)
                        {
                            AdsManager.Instance.hideBanner();
                        }
                        if (backFromLevel)
                        {
                            backFromLevel = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Each glowEnv object's parent must carry an envPreference component, and resetTexture is
    /// called on all of them.
    /// </summary>
    public void resetTrackAfterVideo()
    {
        foreach (GameObject env in glowEnv)
        {
            env.transform.parent.GetComponent<envPreference>().resetTexture();
        }

    }
    /// <summary>
    /// Stores the chosen track and checks its lock using the full given name. For example, "desert"
    /// reads "desertUnlocked".
    /// </summary>
    public void selectTrack(string name)
    {
        BtnSoundFtn();
        EnvName = name;
        if (PlayerPrefs.GetString(name + "Unlocked").Equals("true"))
        {
            playBtn.GetComponent<Image>().color = Color.white;
            watchVideoBtn.SetActive(false);
        }
        else
        {
            playBtn.GetComponent<Image>().color = Color.gray;
            watchVideoBtn.SetActive(true);
        }
        foreach (GameObject env in glowEnv)
        {
            env.SetActive(false);
        }
        // Matched with Contains, testing desert first, then city, then forest. A name with none of
        // these words turns every highlight off and leaves "tracks" unchanged.
        if (name.Contains("desert"))
        {
            PlayerPrefs.SetInt("tracks", 2);
            glowEnv[1].SetActive(true);
        }
        else
        {
            if (name.Contains("city"))
            {
                PlayerPrefs.SetInt("tracks", 1);
                glowEnv[0].SetActive(true);
            }
            else
            {
                if (name.Contains("forest"))
                {
                    PlayerPrefs.SetInt("tracks", 0);
                    glowEnv[2].SetActive(true);
                }
            }
        }
        }
    }
