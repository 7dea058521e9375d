/*
 * At start, sets the assigned box collider's z size to 5 and keeps its x and y sizes.
 */
using UnityEngine;

public class carColliderScript : MonoBehaviour
{
	public BoxCollider boxCol;

	void Start ()
	{	
		boxCol.center = new Vector3 (boxCol.center.x, boxCol.center.y, boxCol.center.z);
		boxCol.size = new Vector3 (boxCol.size.x, boxCol.size.y, 5f);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

}
