/*
 * Chooses one pair of road pieces for the current level, destroys every other piece, and then
 * keeps the road going by leapfrogging that pair forward along z. Awake stores the level's track
 * set in PlayerPrefs and loads that set's step length, lateral offset and timer position, and
 * Start places the finish-line marker 500 units past endPoint. moveTrack runs when the player
 * passes that marker or touches an envTrigger collider. A two-second lock, held in triggered and
 * instantiate, stops either path from moving a piece twice.
 */
using UnityEngine;

public class envoirnmentManager : MonoBehaviour {
	public Transform player ;
	public GameObject TimeFinishLine;
	public GameObject[] totalTracks;
	public Transform timerCheckPoint;
	
	/// <summary>
	/// Starts true, so the first move takes Track[0], and after that the two pieces alternate.
	/// </summary>
	bool tunnel ; // order of track spawn
	public float endPoint = 2000f; // starting point for second track
	public float other = 2000f;
	float distance ;
	bool instantiate;
	public GameObject[] Track = new GameObject[2];
	GameObject trackfinale;
	Vector3 position = new Vector3(0f,0f,0f); //starting position of track initial on map
	Vector2 triggerPos;
	bool triggered;

	void Awake(){
		// Levels not listed here leave the stored tracks value unchanged.
		if(PlayerPrefs.GetInt("Level")==1 || PlayerPrefs.GetInt("Level")==2 || PlayerPrefs.GetInt("Level")==7 || PlayerPrefs.GetInt("Level")==10)
		{
			PlayerPrefs.SetInt("tracks",1);
			PlayerPrefs.Save();
		}
		else if(PlayerPrefs.GetInt("Level")==3 || PlayerPrefs.GetInt("Level")==4 || PlayerPrefs.GetInt("Level")==8)
		{
			PlayerPrefs.SetInt("tracks",2);
			PlayerPrefs.Save();
		}
		else if(PlayerPrefs.GetInt("Level")==5 || PlayerPrefs.GetInt("Level")==6 || PlayerPrefs.GetInt("Level")==9)
		{
			PlayerPrefs.SetInt("tracks",0);
			PlayerPrefs.Save();
		}


		if(PlayerPrefs.GetInt("tracks")==0)
		{
			Track[0] = totalTracks[0];
			Track[1] = totalTracks[1];
			totalTracks[1].SetActive(true);
			totalTracks[0].SetActive(true);
			// Clearing the chosen slots keeps those pieces out of the destroy loop below.
			totalTracks[1] = null;
			totalTracks[0]=null;
			endPoint = other = 878.5f;
			position=new Vector3( 5.4f,-5.63f, 0f);
			triggerPos = new Vector2(0f,-0.49f);
			
		}
		else if(PlayerPrefs.GetInt("tracks")==1)
		{
			Track[0] = totalTracks[2];
			Track[1] = totalTracks[3];
			totalTracks[2].SetActive(true);
			totalTracks[3].SetActive(true);
			totalTracks[2] =null;
			totalTracks[3] = null;
			endPoint = 1210.4f;
			other = 1010.4f;
			position=new Vector3( -65.3f,-0.12f, 0f); 
			triggerPos = new Vector2(0.45f,-0.45f);
		}
		else if(PlayerPrefs.GetInt("tracks")==2)
		{
			Track[0] = totalTracks[4];
			Track[1] = totalTracks[5];
			totalTracks[4].SetActive(true);
			totalTracks[5].SetActive(true);
			totalTracks[4] = null;
			totalTracks[5] = null;
			endPoint = 1168.82f;
			other = 1168.82f;
			position=new Vector3( 5.4f,-0f, 0f);
			triggerPos = new Vector2(0f,-0.51f);
		}
		for(int i=0;i<totalTracks.Length;i++)
		{
			Destroy(totalTracks[i]);
		}
		timerCheckPoint.position = new Vector3(triggerPos.x,triggerPos.y,timerCheckPoint.position.z);
	}
	
	void Start () {
		triggered = false;
		instantiate = true;
		tunnel = true;
		TimeFinishLine.transform.position = new Vector3(triggerPos.x,triggerPos.y,endPoint + 500f);
	}


	void Update () 
	{
		distance = TimeFinishLine.transform.position.z -  player.position.z;

		if(distance <= -1f && !triggered){
			moveTrack();
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.name.Contains("envTrigger"))
		{
			moveTrack();
		}
	}

	void moveTrack()
	{
		triggered = true;
		if(instantiate)
		{
			// Example for tracks 0: endPoint 878.5 becomes 1757, Track[0] moves to z 1757 and the
			// marker to 2257; the next call gives 2635.5 for Track[1].
			endPoint+=other; 
			if(tunnel)
			{
				trackfinale = Track[0]; 
				
			
			}
			
			else if(!tunnel)
			{
				trackfinale = Track[1]; 
			
			}
			tunnel = !tunnel;
			trackfinale.transform.position = new Vector3(position.x,position.y,endPoint);
			TimeFinishLine.transform.position = new Vector3(triggerPos.x,triggerPos.y,endPoint + 500f); 
			// Cleared here and restored by setting two seconds later; triggered also stays true
			// until then, so Update cannot call moveTrack again in between.
			instantiate = false;
			Invoke("setting",2f);
		}
		
	}


	void setting()
	{
		instantiate = true;
		triggered = false;
	}
}
