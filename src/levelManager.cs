/*
 * Sets the level's length from the Level pref, places the checkpoint that far ahead of this
 * object, and each frame shows progress on a distance counter, a fill bar and an icon. Passing the
 * checkpoint disables controls and pulls this object toward target. Entering its trigger starts
 * the level-clear sequence: stunts, camera and bicycle animations, fireworks and finally
 * playerBikeControls.levelClearFtn. distanceCovered is static so the run's distance can be read
 * without an instance.
 */
using UnityEngine;
using UnityEngine.UI;


public class levelManager : MonoBehaviour {

	public GameObject gamePlayPanel;
	public Transform checkPointGameObject;
	float distance;
	bool triggered;
	public Transform target;
	bool rewardCollected;
	public Transform bicycle;
	public GameObject pickedEffect;
	public GameObject rewardEffect;
	public Transform mainCamera;
	public AnimationClip levelClearAnim;
	public skateControls skaterScript;
	public GameObject fireworks;
	public GameObject fireworks1;
	public GameObject rewardCycleUI;
	public GameObject[] cars;
	public Image positionIndicatorIcon;
	public Image positionIndicatorBar;
	float totalDistance;
	float playerDistance;
	float carUpdatedPosition;
	float imageTotalDistance;
	public Text distanceText;
	public playerBikeControls playerScript;
	public AudioClip rewardSound;
	public static int distanceCovered;

	// Use this for initialization
	void Start () {
		distanceCovered = 0;
		// Icon travel in local units: the icon's x goes from -134 at playerDistance 0 to 137.3 at
		// the full distance.
		imageTotalDistance = 271.3f;
		rewardCollected =  false;
		bicycle.gameObject.SetActive(false);
		rewardEffect.SetActive(false);
		// A Level outside 1 to 10 moves no checkpoint and leaves totalDistance at 0 before the 75
		// is taken off.
		if(PlayerPrefs.GetInt("Level") == 1)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 3000);
			totalDistance = 3000f;
		}
		if(PlayerPrefs.GetInt("Level") == 2)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 4000);
			totalDistance = 4000f;
		}
		if(PlayerPrefs.GetInt("Level") == 3)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 5000);
			totalDistance = 5000f;
		}
		if(PlayerPrefs.GetInt("Level") == 4)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 6000);
			totalDistance = 6000f;
		}
		if(PlayerPrefs.GetInt("Level") == 5)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 7000);
			totalDistance = 7000f;
			// Only level 5 shows the bicycle reward and its effect.
			bicycle.gameObject.SetActive(true);
			rewardEffect.SetActive(true);
		}
		if(PlayerPrefs.GetInt("Level") == 6)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 8000);
			totalDistance = 8000f;
		}
		if(PlayerPrefs.GetInt("Level") == 7)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 9000);
			totalDistance = 9000f;
		}
		if(PlayerPrefs.GetInt("Level") == 8)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 9500);
			totalDistance = 9500f;
		}
		if(PlayerPrefs.GetInt("Level") == 9)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 10000);
			totalDistance = 10000f;
		}
		if(PlayerPrefs.GetInt("Level") == 10)
		{
			checkPointGameObject.position = new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z + 10500);
			totalDistance = 10500f;
		}
		// Levels 7 and above activate every car in cars.
		if(PlayerPrefs.GetInt("Level") >= 7)
		{
			foreach(GameObject car in cars)
			{
				car.SetActive(true);
			}
		}
		// The bar fills 75 units before the checkpoint, so level 1 uses 2925.
		totalDistance -= 75f;
	}
	
	// Update is called once per frame
	void Update () {

		distance = checkPointGameObject.transform.position.z - transform.position.z;
		// Progress counts from z 150 and the shown number from z 100. Level 1 example: at z
		// 1612.5, playerDistance is 1462.5, the fill is 0.5 and the icon x is
		// 1462.5*271.3/2925-134, about 1.65.
		playerDistance = -150 + transform.position.z;
		distanceCovered = (int)(-100 + transform.position.z);
		distanceText.text = distanceCovered.ToString();
		positionIndicatorBar.fillAmount = playerDistance / totalDistance;
		carUpdatedPosition = playerDistance * imageTotalDistance / totalDistance;
		positionIndicatorIcon.transform.localPosition = new Vector3(carUpdatedPosition - 134,positionIndicatorIcon.transform.localPosition.y,positionIndicatorIcon.transform.localPosition.z);
		// Fallback when the checkpoint trigger is missed: once this object is a unit past the
		// checkpoint, controls lock and it starts moving to target.
		if(distance <= -1 && !triggered )
		{
			playerBikeControls.disableControls = true;
			triggered = true;
			transform.position = Vector3.MoveTowards(transform.position,target.position, 40* Time.deltaTime);

		}

		// Moves at 40 units a second until OnTriggerEnter sets rewardCollected.
		if(triggered && !rewardCollected)
		{
			transform.position = Vector3.MoveTowards(transform.position,target.position, 40* Time.deltaTime);

		}



	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag.Equals("CheckPoint"))
		{
			playerBikeControls.disableControls = true;
			playerScript.turnAllEffectsOff();
			triggered = true;
			transform.position = Vector3.MoveTowards(transform.position,target.position,40 * Time.deltaTime);
			
			// vehicles 2 uses the skater script and 4 uses this object's playerBikeControls; other
			// values skip the stunts.
			if(PlayerPrefs.GetInt("vehicles")==2)
			{
				skaterScript.levelClearFtn();
			}
			else if(PlayerPrefs.GetInt("vehicles")==4)
			{
				transform.GetComponent<playerBikeControls>().performStunt();
			}
			gamePlayPanel.SetActive(false);
			rewardEffect.SetActive(false);
			// Stops the Update pull toward target.
			rewardCollected = true;
			// The reward pickup effect and sound play only on level 5, and only when
			// rewardManagement.showRewardEffect is set.
			if(PlayerPrefs.GetInt("Level") == 5 && rewardManagement.showRewardEffect)
			{
				pickedEffect.SetActive(true);
				transform.audio.PlayOneShot(rewardSound);
			}
			playerBikeControls.levelClear = true;
			if(PlayerPrefs.GetInt("vehicles")==2)
			{
				skaterScript.performStunt();
			}
			else if(PlayerPrefs.GetInt("vehicles")==4)
			{
				transform.GetComponent<playerBikeControls>().performStunt1();
			}
			mainCamera.animation.Play(levelClearAnim.name,PlayMode.StopAll);
			bicycle.animation.Play("bicycle reward collection", PlayMode.StopAll);
			// Fireworks start halfway through the camera clip, and levelClearFtn follows 2 seconds
			// after them.
			Invoke("showFireworks",levelClearAnim.length*0.5f);

		}

	}

	void showFireworks()
	{
		fireworks.SetActive(true);
		Invoke("levelClearFtn",2);
	}
	
	/// <summary>
	/// Hands the end of the level to playerBikeControls on this object.
	/// </summary>
	void levelClearFtn()
	{
		transform.GetComponent<playerBikeControls>().levelClearFtn();
	}
}
