/*
 * Drives the player's vehicle along a track that runs forward on world Z: it picks the rider model
 * and motor power at load, steps the rear wheel torque toward a target each frame, and runs ramp
 * jumps, boosts and the quad-bike power-up. Much of its state is static (startRace, isdead,
 * timeOver, levelClear, boostbool, currentPower, motor_power), so it lives across scene loads and
 * is shared by every script that touches this class. In a jump, rampCheck caches the next ramp's
 * two markers, an outside call to RampStarted begins the climb, and trigger hits or
 * CheckForTarget's Z windows move from the first marker to the second. checkForGround then calls
 * rampEnded once both wheels touch down. A boost sets boostbool, which FixedUpdate turns into the
 * higher boost_power, and a coroutine drains the UI bar until boostOff clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class playerBikeControls : MonoBehaviour {
	
	public AudioSource heavybikeSound;
	public AudioSource harleybikeSound;
	

	
	/// <summary>
	/// The two flags record which ramp marker has been passed in the current jump. rampCounter is 1
	/// before the first marker, 2 after it, and 0 from landing until RampStarted sets it back to 1,
	/// which keeps the marker branches from running again.
	/// </summary>
	bool ramp1triggered = false;
	bool ramp2triggered = false;
	int rampCounter=1;
	

	
	public GameObject rampObj;
	public  Transform[] ramps1;
	public  Transform[] ramps3;
	/// <summary>
	/// Set in Start to ramps1 or ramps3 from the saved Level; rampCheck searches it for the next
	/// ramp ahead.
	/// </summary>
	private Transform[] ramps;

	/// <summary>
	/// Point the vehicle is aimed at while climbing: the ramp's "target" child first, then its
	/// "target2" child after the first marker.
	/// </summary>
	public Transform rampTarget;

	/// <summary>
	/// 1 while the quad bike is active (activateQuadBike), 0 again when flash restores the rider.
	/// </summary>
	public static int bikeStatus = 0;


	public static string gameMode;
	
	public static int score = 0;
	
	public static bool levelClear = false;

	// bike part
	public static bool isdead = false;
	public static bool shieldOn = false;
	public static bool startRace = false;
	public static float speed_now = 0.0f;
	public static bool boostbool = false;

	public static int coins = 0;
	public static int coinCash = 0;
	public static bool timeOver = false;
	
	public static bool rampStarted = false;
	
	// game objects
	public GameObject parent;

	public GameObject heavyBike_shadow;
	public GameObject harleyBike_shadow;
	public GameObject quadBike_Shadow;
	
	public WheelCollider wheel_F;
	public WheelCollider wheel_r;
	public Transform COM;

	public GameObject tallguy;
	public GameObject fatguy;
	public GameObject car;

	/// <summary>
	/// Torque the rear wheel is stepped toward in Update; FixedUpdate sets it from boost_power or
	/// currentPower while racing, and to 0 on time over.
	/// </summary>
	private static int motor_power = 0;
	/// <summary>
	/// Non-boost power: max_power normally, 45 while the quad bike is active, 40 after flash.
	/// </summary>
	public static int currentPower;
	
	public static bool disableControls;
	
	/// <summary>
	/// Always max_power + 7, e.g. 47 when max_power is 40.
	/// </summary>
	private int boost_power = 0;

	// miscellaneous
	public Transform wheel_front;
	public Transform wheel_rear;
	public GameObject boostEffects;
	public GameObject boostEffects1;
	
	public GameObject bike;
	public GameObject quadBike;
	public GameObject boostEffectBuggi;
	public cameraShake camShakeScript;
	public GameObject boostColor;

	public GameObject shockwaveEffect;
	public GameObject boostWaves;

	public GUIManager guiControl;
	public revivalScript reviveScript;

	/// <summary>
	/// Ramponce stops RampStarted from running twice until rampEnded re-arms it; timeoverOnce
	/// limits the time-over push to one physics step.
	/// </summary>
	private bool Ramponce;
	private bool timeoverOnce;

	public GameObject magnetEffect;
	public GameObject shieldEffect;
	
	/// <summary>
	/// Public, but Start overwrites it, so an Inspector value has no effect.
	/// </summary>
	public int max_power;
	
	private int vehicleID;
	
	private skateControls skaterScript;
	private bicycleControl bicycleScript;
	public Image boostBarFG;
	public Text coinAmount;
	public GameObject boostUIEffect;

	private bool isBike = false;
	/// <summary>
	/// One-shot guards for the braking animation and the revive/game-over call; Awake and
	/// revivalStart re-arm them.
	/// </summary>
	private bool animOnce;
	private bool gameOverOnce;

	/// <summary>
	/// shouldTranslate drives the FixedUpdate climb after the "target" trigger, and
	/// rampEndedTranslate keeps pushing forward after "target2". endit marks that the second marker
	/// was passed, which switches rampUpdate from steering to straight travel.
	/// </summary>
	private bool shouldTranslate;
	private bool rampEndedTranslate;
	private bool endit;

	public Transform target2;
	public Transform target1;
	public Transform childCam;
	public videoCamScript camChangeScript;
	public ParticleEmitter pc;

	/// <summary>
	/// Only an output buffer for the two GetGroundHit calls; its contents are never read.
	/// </summary>
	private WheelHit groundHit;
	/// <summary>
	/// Set when the vehicle leaves a ramp; checkForGround ends the jump only while it is true.
	/// </summary>
	public bool AirTimeStarted;
	public AudioClip boostStartSound;

	void Start(){



		// Statics keep their values across scene reloads, so every shared flag and counter is
		// reset here before a run.
		rampCounter = 1;
		coins = 0;
		ramp1triggered = ramp2triggered = false;
		coinCash = 0;
		// Restores normal time in case an earlier run was left in ramp slow motion.
		Time.timeScale = 1.0f;
		AudioListener.volume = 1f;
		levelClear = false;
		timeOver = false;
		Ramponce = true;
		score = 0;
		playerBikeControls.bikeStatus = 0;
		playerBikeControls.isdead = false;
		playerBikeControls.boostbool = false;
		playerBikeControls.rampStarted = false;
		playerBikeControls.startRace = true;
		playerBikeControls.gameMode = "Play";
		disableControls = true;
		
		rigidbody.centerOfMass = new Vector3(COM.localPosition.x,COM.localPosition.y,COM.localPosition.z);
		
		max_power = 40;
		
		isBike = false;
		vehicleID = PlayerPrefs.GetInt("vehicles");

		// The companion script is found by child index 2 of the rider's parent, so this depends on
		// hierarchy order; vehicle 3 uses index 3.
		if(vehicleID==2)
		{
			skaterScript = tallguy.transform.parent.GetChild(2).GetComponent<skateControls>();
			
			// Every colour branch for one id sets the same value, so power depends only on the id:
			// 2 gives 40, 3 gives 42, 4 gives 44, 5 gives 48, and any other id keeps 40.
			if(PlayerPrefs.GetString("vehicleName").Contains("blue")){
				max_power = 40;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("grey")){
				max_power = 40;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("yellow")){
				max_power = 40;
			}
		}
		else if(vehicleID==3)
		{
			bicycleScript = tallguy.transform.parent.GetChild(3).GetComponent<bicycleControl>();
			
			if(PlayerPrefs.GetString("vehicleName").Contains("red")){
				max_power = 42;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("green")){
				max_power = 42;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("blue")){
				max_power = 42;
			}
		}
		else if(vehicleID==4)
		{
			isBike = true;	
			
			if(PlayerPrefs.GetString("vehicleName").Contains("red")){
				max_power = 44;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("blue")){
				max_power = 44;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("yellow")){
				max_power = 44;
			}
			
		}
		else if(vehicleID==5)
		{
			if(PlayerPrefs.GetString("vehicleName").Contains("red")){
				max_power = 48;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("blue")){
				max_power = 48;
			}else if(PlayerPrefs.GetString("vehicleName").Contains("rust")){
				max_power = 48;
			}
		}
		
		// The wheel starts at 30 and Update moves it by 1 per frame toward motor_power; with
		// max_power 44 it reaches full power after 14 frames.
		wheel_r.motorTorque = 30f;
		speed_now = 30f;
		
		motor_power = max_power;
		currentPower = motor_power;
		
		boost_power = max_power  + 7;



		// The two tests do not overlap, so exactly one ramp set is chosen: levels below 3 use
		// ramps1, levels 3 and up use ramps3.
		if(PlayerPrefs.GetInt("Level") < 3)
		{
			ramps = ramps1;

		}
		if(PlayerPrefs.GetInt("Level") >= 3)
		{
			ramps = ramps3;
			
		}
	}
	
	void Awake(){

		// Runs before Start. bikeType 3 hides both riders and keeps bike pointing at tallguy, so
		// activateQuadBike has a model to hide.
		if(shopManager.bikeType==2){
			fatguy.SetActive(true);
			tallguy.SetActive(false);
			bike = fatguy;
		}else if(shopManager.bikeType==1){
			tallguy.SetActive(true);
			fatguy.SetActive(false);
			bike = tallguy;
		}else if(shopManager.bikeType==3){
			tallguy.SetActive(false);
			fatguy.SetActive(false);
			bike = tallguy;
			activateQuadBike();
		}

		// Vehicle id 5 overrides the bikeType choice above and shows the car instead.
		if(PlayerPrefs.GetInt("vehicles") == 5){
			tallguy.SetActive(false);
			fatguy.SetActive(false);
			car.SetActive(true);
			bike = tallguy;
		}
		timeoverOnce = true;
		animOnce = true;
		gameOverOnce = true;


		
	}
	
	public void turnAllEffectsOff(){
		shieldEffect.SetActive(false);
		boostEffects.SetActive(false);
		boostEffects1.SetActive(false);
		boostWaves.SetActive(false);
		boostEffectBuggi.SetActive(false);
		boostColor.SetActive(false);
	}
	
	public void levelClearFtn()
	{
		shieldEffect.SetActive(false);
		boostEffects.SetActive(false);
		boostEffects1.SetActive(false);
		boostWaves.SetActive(false);
		boostEffectBuggi.SetActive(false);
		boostColor.SetActive(false);
		guiControl.levelClearFtn();
	}
	
	/// <summary>
	/// Plays stunt2 at double speed, and after 1.4 seconds of scaled time the Invoke by name
	/// switches back to "race"; renaming playRaceAnimation would break that call.
	/// </summary>
	public void performStunt1()
	{
		bike.animation["stunt2"].speed = 2.0f;
		bike.animation.Play("stunt2",PlayMode.StopAll);
		Invoke("playRaceAnimation",1.4f);
		
		shieldEffect.SetActive(false);
		boostEffects.SetActive(false);
		boostEffects1.SetActive(false);
		boostWaves.SetActive(false);
		boostEffectBuggi.SetActive(false);
		boostColor.SetActive(false);
	}

	void playRaceAnimation(){
		bike.animation.Play("race",PlayMode.StopAll);
	}
	
	/// <summary>
	/// Unlike performStunt1, nothing here schedules a return to the race animation.
	/// </summary>
	public void performStunt()
	{
		bike.animation["stunt"].speed = 3.0f;
		bike.animation.Play("stunt",PlayMode.StopAll);
		
		shieldEffect.SetActive(false);
		boostEffects.SetActive(false);
		boostEffects1.SetActive(false);
		boostWaves.SetActive(false);
		boostEffectBuggi.SetActive(false);
		boostColor.SetActive(false);
	}
	
	public void revivalStart()
	{
		isdead = false;
		boostbool = false;
		
		bike.animation.Play("race",PlayMode.StopAll);
		
		// Inverting one flag sets every other constraint bit, so only Z movement stays free: X and
		// Y position and all rotation are frozen.
		rigidbody.constraints = ~RigidbodyConstraints.FreezePositionZ;
		startRace = true;
		transform.eulerAngles = new Vector3(0f,0f,0f);
		transform.position += new Vector3(0f,0f,4.5f);
		
		motor_power = max_power;
		
		currentPower = motor_power;
		
		// Torque is set straight to full power here instead of stepping up from zero in Update.
		wheel_r.motorTorque = max_power;
		speed_now = max_power;
		
		timeoverOnce = true;
		animOnce = true;
		gameOverOnce = true;
		timeOver = false;
		
	}
	
	// fixed update frame
	void FixedUpdate () {
		
		
		if(startRace && !isdead && !timeOver && !levelClear)
		{
			coinAmount.text = coins.ToString();
			
			if(boostbool)
			{
				motor_power = boost_power;
			}
			else
			{
				motor_power = currentPower;
			}

			// In FixedUpdate, Time.deltaTime is the fixed step. During slow motion that is 0.006,
			// so each step moves 400 × 0.006 = 2.4 units and re-aims at rampTarget.
			if(shouldTranslate)
			{
				transform.Translate(Vector3.forward * 400 * Time.deltaTime);

				Vector3 direction = rampTarget.position - transform.position;
				Quaternion rotation = Quaternion.LookRotation(direction);					
				transform.rotation = rotation;

			}
			else if(rampEndedTranslate)
			{
				transform.Translate(Vector3.forward * 400 * Time.deltaTime);
			}

		}
		
		else
		{
			// This branch also catches death, level clear and a stopped race, but only time over
			// is handled.
			if(timeOver)
			{
				motor_power = 0;
				
				// Below 3 units/s the brake animation plays once; below 1 unit/s reviveFtn runs
				// once, unless the level is cleared.
				if(rigidbody.velocity.magnitude < 3f && animOnce)
				{
					animOnce = false;
					bike.animation.Play("brake",PlayMode.StopAll);
				}
				
				if(rigidbody.velocity.magnitude < 1f && !levelClear && gameOverOnce){
					reviveFtn();
					gameOverOnce = false;
				}
				
				if(timeoverOnce)
				{
					timeoverOnce = false;
					// A world-space velocity change along −Z; at the normal 0.02 step it takes 6
					// units/s off forward speed.
					transform.rigidbody.AddForce(-Vector3.forward * 300 * Time.deltaTime,ForceMode.VelocityChange);
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Only the first crash per life does anything: gameOverOnce blocks repeats until revivalStart
	/// re-arms it, and the revive screen is shown 3 scaled seconds later.
	/// </summary>
	public void collisionFtn()
	{
		if(gameOverOnce && !levelClear)
		{
			Invoke("reviveFtn",3);
			gameOverOnce = false;
			magnetScript.magnetOn = false;
			magnetEffect.SetActive(false);

			shieldEffect.SetActive(false);
		}
	}
	
	void reviveFtn()
	{
		// Checked again because the level may have been cleared during the 3-second delay from
		// collisionFtn.
		if(!levelClear)
		{
			camShakeScript.enabled = false;
			reviveScript.enabled =true;
			guiControl.reviveFtn();
		}

	}
	
	public void gameOverFtn()
	{
		guiControl.gameOverFtn();
	}

	
	void OnTriggerEnter(Collider col){
		
		if(col.transform.name.Equals("target"))
		{
			// The marker's collider is disabled so this trigger fires only once per ramp.
			col.enabled = false;
			if(!ramp1triggered)
			{
				if(rampCounter == 1)
				{
					// Starts slow motion and the FixedUpdate climb; the small forward nudge moves
					// the vehicle before it is aimed at target2.
					increaseTimeScale();

					shouldTranslate = true;
					transform.eulerAngles = Vector3.zero;
					rampTarget = target2;
					transform.Translate(Vector3.forward * 20 * Time.deltaTime);

					Vector3 direction = rampTarget.position - transform.position;
					Quaternion rotation = Quaternion.LookRotation(direction);					
					transform.rotation = rotation;
					rampCounter = 2;
				}

				ramp1triggered = true;
			}
		}
		// Acts only after the first marker, so reaching target2 first does nothing.
		if(col.transform.name.Equals("target2") && ramp1triggered && !ramp2triggered)
		{
			ramp2triggered = true;
			
			if(rampCounter == 2)
			{


				shouldTranslate = false;
				rampEndedTranslate = true;



				endit = true;
				AirTimeStarted = true;
				disableControls = false;
				transform.Translate(Vector3.forward * 10 * Time.deltaTime);



				currentPower = max_power;
				transform.rigidbody.AddForce(Vector3.forward * 50 * Time.deltaTime,ForceMode.VelocityChange);
				transform.eulerAngles = Vector3.zero;
				// Rotation and X are frozen but Y is left free, so the vehicle can fall until
				// checkForGround sees both wheels down.
				transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY
					| RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
				Invoke("resetCamFtn",0.5f);
				resetTimeScale ();
			}
			
		}		
	}


	void resetCamFtn()
	{
		print ("reset cam ftn");
		camChangeScript.RampEndFtn ();

	}


	
	/// <summary>
	/// A position-based fallback for the two trigger markers: a window of ±0.5 on Z around target1
	/// and ±1 around target2. It shares the ramp flags with OnTriggerEnter, so whichever sees a
	/// marker first handles it. It neither slows time nor sets the FixedUpdate translate flags.
	/// </summary>
	void CheckForTarget()
	{

	
		if(rampStarted)
		{
			if(transform.position.z >= target1.position.z - 0.5f)
			{
				if(transform.position.z <= target1.position.z + 0.5f)
				{
					

					if(!ramp1triggered)
					{
						ramp1triggered = true;
						
						if(rampCounter == 1)
						{

							transform.eulerAngles = Vector3.zero;
							rampTarget = target2;
							transform.Translate(Vector3.forward * 30 * Time.deltaTime);

							Vector3 direction = rampTarget.position - transform.position;
							Quaternion rotation = Quaternion.LookRotation(direction);					
							transform.rotation = rotation;
							rampCounter = 2;
						}
					}
				}
				
			}

		
			
			if(transform.position.z >= target2.position.z - 1)
			{
				if(transform.position.z <= target2.position.z + 1)
				{
					
					

					if(!ramp2triggered && ramp1triggered)
					{
						ramp2triggered = true;
						
						if(rampCounter == 2)
						{

							transform.eulerAngles = Vector3.zero;
							endit = true;
							AirTimeStarted = true;
							disableControls = false;
							transform.Translate(Vector3.forward * 30 * Time.deltaTime);


							transform.rigidbody.AddForce(Vector3.forward * 50 * Time.deltaTime,ForceMode.VelocityChange);
							currentPower = max_power;
							transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY
								| RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
							Invoke("resetCamFtn",0.5f);
							resetTimeScale ();
						}
						
					}
					
				}
				
			}
			
			
		}
		
	}

	/// <summary>
	/// Runs every frame, racing or not. While climbing it moves 60 units/s toward rampTarget; after
	/// the second marker it moves 40 units/s straight until rampEnded clears rampStarted.
	/// Time.deltaTime here is scaled, so slow motion slows this too.
	/// </summary>
	void rampUpdate()
	{
		
		CheckForTarget();
		if(rampStarted && !endit)
		{

			transform.Translate(Vector3.forward * 60 * Time.deltaTime);

			Vector3 direction = rampTarget.position - transform.position;
			Quaternion rotation = Quaternion.LookRotation(direction);					
			transform.rotation = rotation;
		}

		if(rampStarted && rampCounter == 2 && endit)
		{
			transform.Translate(Vector3.forward * 40  * Time.deltaTime);
		}
		
		
	}
	
	/// <summary>
	/// Pitch bands by torque: below 20 gives 0.85, 20–30 gives 1.0, 30–35 gives 1.15, 35–40 gives
	/// 1.25, and 40 or more gives 1.5. For example, the starting torque of 30 gives 1.15 and
	/// max_power 44 settles at 1.5.
	/// </summary>
	void bikeSoundFtn()
	{
		if(wheel_r.motorTorque < 20)
		{
			heavybikeSound.pitch = 0.85f;
			harleybikeSound.pitch = 0.85f;
		}
		else if(wheel_r.motorTorque < 30)
		{
			heavybikeSound.pitch = 1f;
			harleybikeSound.pitch = 1f;
		}
		else if(wheel_r.motorTorque < 35)
		{
			heavybikeSound.pitch = 1.15f;
			harleybikeSound.pitch = 1.15f;
		}
		else if(wheel_r.motorTorque < 40)
		{
			heavybikeSound.pitch = 1.25f;
			harleybikeSound.pitch = 1.25f;
		}
		else
		{
			heavybikeSound.pitch = 1.5f;
			harleybikeSound.pitch = 1.5f;
		}

	}
	
	// /update frame
	void Update () {
		rampUpdate();
		if(startRace && !isdead)
		{
			rampCheck();

			bikeSoundFtn();
			
			// Heights between 0.01 and 0.5 are snapped to 0.01 and Y is frozen, which pins the
			// vehicle to the track level; at or below 0.01 nothing changes.
			if(transform.position.y <= 0.5f)
			{
				if(transform.position.y > 0.01f)
				{
					rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
					transform.eulerAngles = Vector3.zero;
					transform.position = new Vector3(transform.position.x,0.01f,transform.position.z);
				}
			}

			speed_now = parent.rigidbody.velocity.magnitude;

			wheel_r.brakeTorque = 0f;
			
			// Steps of 1 per rendered frame, so reaching the target takes longer at lower frame
			// rates.
			if(wheel_r.motorTorque < motor_power)
			{
				wheel_r.motorTorque += 1;
			}
			else if(wheel_r.motorTorque > motor_power)
			{
				if(wheel_r.motorTorque >= 0)
				{
					wheel_r.motorTorque -= 1;
				}
			}
			
			checkForGround();
			
			
		}
		else
		{
			// Not racing or dead: the brake always exceeds the drive by 150, e.g. 44 torque gives
			// 194 brake.
			wheel_r.brakeTorque = wheel_r.motorTorque + 150;
		}
		
	}
	
	/// <summary>
	/// Finds the nearest ramp by squared distance among those still ahead on Z. When it is under 50
	/// units ahead and no ramp is in progress, it caches that ramp's "target" and "target2"
	/// children, which must exist under those names.
	/// </summary>
	void rampCheck()
	{
		Transform closestRamp = null;
		float minDst = Mathf.Infinity;
		Vector3 pos = transform.position;         
		foreach (Transform ramp in ramps)
		{             
			Vector3 diff = ramp.position - pos;             
			float cdst = diff.sqrMagnitude;             
			if (cdst < minDst)
			{                 
				if(ramp.position.z > transform.position.z)
				{
					closestRamp = ramp;                 
					minDst = cdst; 
				}
			}         
		}         
		if(closestRamp != null)
		{  
			if(closestRamp.position.z - transform.position.z >0)
			{
				if(closestRamp.position.z - transform.position.z < 50 && !rampStarted)
				{
					rampTarget = closestRamp.FindChild("target").transform;
					target1 = closestRamp.FindChild("target").transform;
					target2 = closestRamp.FindChild("target2").transform;
					
				}
			}
		}     
	}
	
	
	
	/// <summary>
	/// Outside entry point for a jump. Ramponce makes repeat calls do nothing until rampEnded; it
	/// also hides shadows, shows rampObj and forwards the event to the skater or bicycle script.
	/// </summary>
	public void RampStarted()
	{
		if(Ramponce)
		{
			rampStarted = true;
			disableControls = true;
			
			motor_power = currentPower;
			
			rampObj.SetActive(true);
			
			camChangeScript.RampStartFtn();
			
			heavyBike_shadow.SetActive(false);
			harleyBike_shadow.SetActive(false);
			quadBike_Shadow.SetActive(false);
			
			rampCounter = 1;
			endit = false;
			Ramponce = false;

			if(vehicleID==2)
			{
				skaterScript.RampStarted();
			}
			else if(vehicleID==3)
			{
				bicycleScript.rampStartFtn();
			}
		}
	}

	public void increaseTimeScale ()
	{
		// The physics step shrinks with the time scale, so physics still runs at 0.3 / 0.006 = 50
		// steps per real second, the same as 1 / 0.02 at normal speed.
		Time.timeScale = 0.3f;
		Time.fixedDeltaTime = 0.006f;
	}
	
	void resetTimeScale()
	{
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
	}
	
	/// <summary>
	/// Landing: the skater (id 2) gets a weaker shake. It re-pins the vehicle at y 0.01 with Y
	/// frozen, clears the ramp flags, re-arms Ramponce and sets rampCounter to 0.
	/// </summary>
	void rampEnded()
	{

		if(vehicleID == 2)
			StartCoroutine(cameraShake(0.25f,0.25f,1f));
		else
			StartCoroutine(cameraShake(0.4f,0.5f,1f));
		
		childCam.localPosition = Vector3.zero;
		
		shouldTranslate = false;
		rampEndedTranslate = false;


		shockwaveEffect.SetActive(true);
		rampObj.SetActive(false);
		disableControls = false;
		
		ramp1triggered = ramp2triggered = false;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
		
		transform.eulerAngles = Vector3.zero;
		transform.position = new Vector3(transform.position.x,0.01f,transform.position.z);

		Invoke("shockWaveOff",0.65f);
		
		print(wheel_r.motorTorque);
		
		currentPower = max_power;
		Ramponce = true;
		rampStarted = false;
		
		heavyBike_shadow.SetActive(true);
		harleyBike_shadow.SetActive(true);
		quadBike_Shadow.SetActive(true);
		
		if(vehicleID==2)
		{
			skaterScript.rampEnded();
		}
		else if(vehicleID==3)
		{
			bicycleScript.rampEndFtn();
		}
		
		rampCounter = 0;
		
		// Zeroes the camera child again one second later.
		Invoke ("resetChild", 1);
	}

	void shockWaveOff()
	{
		shockwaveEffect.SetActive(false);
	}

	void resetChild()
	{
		childCam.localPosition = Vector3.zero;
	}
	
	void checkForGround()
	{
		// Both wheels must report ground contact, and only during airtime, so a jump ends once per
		// landing.
		if(wheel_F.GetGroundHit(out groundHit) && wheel_r.GetGroundHit(out groundHit) && AirTimeStarted)
		{
			rampEnded();
			
			AirTimeStarted = false;
		}
	}
	
	/// <summary>
	/// A near-empty bar ends the boost at once instead of starting the drain.
	/// </summary>
	void fillBarFtn()
	{
		if(boostBarFG.fillAmount > 0.01f)
		{
			StartCoroutine("manageFillbar");
		}
		else
		{
			boostOff();
		}
	}
	
	IEnumerator manageFillbar()
	{
		// Every 0.075 scaled seconds it removes 0.01 and slides the UI effect left 0.74. From 1.0
		// it stops after about 99 ticks, roughly 7.4 seconds, when the fill drops below 0.02.
		while(true)
		{
			boostBarFG.fillAmount -= 0.01f;
			boostUIEffect.transform.localPosition -= new Vector3(0.74f,0,0);
			
			if(boostBarFG.fillAmount < 0.02f)
			{
				boostOff();
				StopCoroutine("manageFillbar");
			}
			
			yield return new WaitForSeconds(0.075f);
		}
		
	}
	
	/// <summary>
	/// Fills the bar, starts the drain and sets boostbool, which FixedUpdate reads to switch
	/// motor_power to boost_power.
	/// </summary>
	public void boostFtn()
	{
		GetComponent<AudioSource>().PlayOneShot(boostStartSound);
		
		boostBarFG.fillAmount = 1.0f;
		boostUIEffect.SetActive(true);
		fillBarFtn();
		bike.animation.Play("boost",PlayMode.StopAll);
		
		if(vehicleID == 2)
		{
			skaterScript.boostFtn();
		}
		else if(vehicleID == 3)
		{
			bicycleScript.boostFtn();
		}
		
		boostbool=true;
		
		boostWaves.SetActive(true);
		boostColor.SetActive(true);
		boostEffects.SetActive(true);
		boostEffects1.SetActive(true);
		
		boostEffectBuggi.SetActive(true);
		
	}
	
	void boostOff()
	{
		bike.animation.Play("race",PlayMode.StopAll);
		
		boostUIEffect.SetActive(false);
		
		// boostCounter 0 hides all three boost slots, 1 hides slots 1 and 2, 2 hides slot 2, and
		// any other value hides none.
		if(magnetScript.boostCounter == 0)
		{
			moveTowardUI.boostFG[0].gameObject.SetActive(false);
			moveTowardUI.boostFG[1].gameObject.SetActive(false);
			moveTowardUI.boostFG[2].gameObject.SetActive(false);
			
		}
		else if(magnetScript.boostCounter == 1)
		{
			moveTowardUI.boostFG[1].gameObject.SetActive(false);
			moveTowardUI.boostFG[2].gameObject.SetActive(false);
			
		}
		else if(magnetScript.boostCounter == 2)
		{
			moveTowardUI.boostFG[2].gameObject.SetActive(false);
		}
		
		boostbool=false;
		
		boostEffects.SetActive(false);
		boostEffects1.SetActive(false);
		boostWaves.SetActive(false);
		boostEffectBuggi.SetActive(false);
		boostColor.SetActive(false);
		
		if(vehicleID==2)
		{
			skaterScript.boostEndFtn();
		}
		else if(vehicleID==3)
		{
			bicycleScript.boostEndFtn();
		}
		
	}
	
	/// <summary>
	/// Swaps the rider for the quad bike at fixed power 45; the buggy effect is carried over if a
	/// boost is running.
	/// </summary>
	public void activateQuadBike()
	{
		bike.SetActive(false);
		quadBike.SetActive(true);
		
		if(boostbool)
			boostEffectBuggi.SetActive(true);
		
		currentPower = 45;
		bikeStatus = 1;
		
		StartCoroutine(cameraShake(0.15f,0.25f,1f));
	}
	
	/// <summary>
	/// Called only by name; starts the flash sequence that ends the quad bike.
	/// </summary>
	void QuadBikeOff()
	{
		StartCoroutine("flash");
	}
	
	public void camShakeFtn(float amount, float duration, float disableTime)
	{
		StartCoroutine(cameraShake(amount,duration,disableTime));
	}
	
	/// <summary>
	/// The shake lasts until the Invoke of disablecamShake after disableTime; the trailing wait
	/// adds nothing.
	/// </summary>
	IEnumerator cameraShake(float shakeAmount, float shakeDuration, float disableTime)
	{
		camShakeScript.shakeAmount = shakeAmount;
		camShakeScript.shakeDuration = shakeDuration;
		camShakeScript.enabled = true;
		
		Invoke("disablecamShake",disableTime);
		yield return new WaitForSeconds(0.1f);
		
	}
	
	void disablecamShake()
	{
		camShakeScript.enabled = false;
	}
	
	/// <summary>
	/// Blinks the quad bike's first child three times at 0.1-second steps, about 0.6 seconds, then
	/// restores the rider with power 40 and bikeStatus 0.
	/// </summary>
	IEnumerator flash()
	{
		quadBike.transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		quadBike.transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		quadBike.transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		quadBike.transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		quadBike.transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		quadBike.transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		
		playerBikeControls.bikeStatus = 0;
		bike.SetActive(true);
		quadBike.SetActive(false);
		currentPower = 40;
		boostEffectBuggi.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		
		
	}

	
}
