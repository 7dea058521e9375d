/*
 * When the player enters this trigger, moves the whole segment 1290 units ahead and resets its
 * listed hurdles, hiding the segment once its new z lies past the checkpoint.
 */
using UnityEngine;

public class hurdlesReset : MonoBehaviour {

	private bool resetOnce;
	public BoxCollider[] siblings;
	private Transform checkPoint;
	public Transform player;


	void Start () {
		resetOnce = true;

		checkPoint = GameObject.FindGameObjectWithTag("CheckPoint").transform;
	}

	void changeBool()
	{
		resetOnce = true;
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.tag.Equals("Player") && resetOnce)
		{
			transform.root.position = transform.root.position + new Vector3(0,0,1290);
			if (transform.position.z > checkPoint.position.z)
			{
				transform.root.gameObject.SetActive(false);

			}
			resetOnce = false;
			for(int i=0;i<siblings.Length;i++)
			{
				siblings[i].enabled = true;
				siblings[i].enabled = true;
				siblings[i].transform.GetComponent<hurdleflew>().reset();
			}
			// Re-arms after 3 seconds, so one pass moves the segment only once.
			Invoke("changeBool",3);
		}
	}
}
