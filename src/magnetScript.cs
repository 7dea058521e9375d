/*
 * Runs one pickup that acts as a magnet, boost or shield depending on its flags and is moved down
 * the road for reuse instead of being destroyed. Touching it plays a sound and switches on its
 * power. 0.6 seconds later it moves distance units ahead on a random lane, and the same move
 * happens once it falls 50 units behind the player. If a move puts it past the checkpoint and more
 * than 120 units ahead of the player, it is disabled. Static magnetOn and boostCounter are shared
 * by every pickup.
 */
using UnityEngine;
using UnityEngine.UI;

public class magnetScript : MonoBehaviour {
	public playerBikeControls playerBikeScript;
	public GameObject magnetEffect;
	public static bool magnetOn = false;
	public Transform player;
	public AudioClip audioSound;
	public GameObject pickEffect;
	public GameObject pickUI;
	
	private bool once;
	public bool boostPickup;
	public bool magnetPickup;
	public bool shieldPickup;
	public static int boostCounter;
	private Transform checkPoint;
	public float distance;
   	private float[] xAxisLanes = new float[5];

	void Start () {
		checkPoint = GameObject.FindGameObjectWithTag("CheckPoint").transform;
		xAxisLanes[0] = -6.09f;
		xAxisLanes[1] = -3.25f;
		xAxisLanes[2] = 0.16f;
		xAxisLanes[3] = 3.13f;
		xAxisLanes[4] = 6.02f;
		once = true;
		magnetOn = false;
		boostCounter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.z - player.position.z <= -50)
		{
			effectOff();
		}
	}

	void reset()
	{
		once = true;
	}

	void turnOffPlayerEffects()
	{
		magnetEffect.SetActive(false);
	}

	void mangetOff()
	{
		magnetOn = false;
	}

	void effectOff()
	{
		pickEffect.SetActive(false);
		// Random.Range with int bounds returns 0 to 4, which picks one of the five lane x values.
		int i = Random.Range(0,5);
		transform.position = new Vector3(xAxisLanes[i],transform.position.y,transform.position.z + distance);
		if (transform.position.z > checkPoint.position.z)
		{
			if(transform.position.z > player.transform.position.z+120){
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The magnet and its effect last 15 seconds, and the pickup re-arms at the same time.
	/// </summary>
	public void magnetOnFtn()
	{
		magnetOn = true;
		magnetEffect.SetActive(true);
		Invoke("turnOffPlayerEffects",15f);
		Invoke("reset",15f);
		Invoke("mangetOff",15f);
	}

	public void shieldOnFtn()
	{

		magnetEffect.SetActive(true);
		playerBikeControls.shieldOn = true;
		Invoke("turnOffPlayerEffects",15f);
		Invoke("shieldOff",15f);
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag.Equals("Player") && once)
		{
			player.audio.PlayOneShot(audioSound);
			// once blocks repeat touches until reset runs 3 seconds later.
			once = false;
			Invoke("effectOff",0.6f);
			Invoke("reset",3f);
			if(magnetPickup)
			{
				pickEffect.SetActive(true);
				magnetOnFtn();
			}
			else if(boostPickup)
			{
				distance = 400f;
				pickUI.transform.position = Camera.main.WorldToScreenPoint(transform.position);
				pickUI.SetActive(true);
				moveTowardUI.moveToward = true;
				Invoke("pickUpOff",1.5f);
				boostCounter ++;
				pickEffect.SetActive(true);
				// Every third boost pickup calls boostFtn and sends this pickup 1600 units ahead
				// instead of 400; pickUpOff clears the count 1.5 seconds later.
				if(boostCounter >= 3)
				{
					distance = 1600f;
					playerBikeScript.boostFtn();
				}
			}
			else if(shieldPickup)
			{
				pickEffect.SetActive(true);
				shieldOnFtn();
			}
		}
		
	}

	void shieldOff()
	{
		playerBikeControls.shieldOn = false;
	}

	void pickUpOff()
	{
		pickUI.SetActive(false);
		moveTowardUI.moveToward = false;
		moveTowardUI.target.GetChild(0).gameObject.SetActive(true);
		if(boostCounter >= 3)
		{
			boostCounter = 0;
		}
	}
}
