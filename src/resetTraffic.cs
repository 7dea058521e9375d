/*
 * Recycles a block of traffic when the player reaches its trigger. The block jumps ahead, every
 * car recorded in collidedChild is reset, the colliders on children 1 and 2 of each doser are
 * enabled again and the list is emptied. resetOnce ignores repeat calls for 3 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class resetTraffic : MonoBehaviour
{
		private bool resetOnce;
		private int totalChilds;
		public Transform[] dosers;
		public List<Transform> collidedChild = new List<Transform> ();
		// Use this for initialization
		void Start ()
		{
		resetOnce = true;
		// Leaves the last child out of the updateScore loop.
		totalChilds = transform.childCount-1;
		}

		public void resetChild ()
		{
				if (resetOnce) {
		resetOnce = false;
		Invoke("changeBool",3f);
			// Vehicle values below 3 jump 1700 units; the others jump 1390.
			if(PlayerPrefs.GetInt("vehicles")<3)
		transform.position += new Vector3 (0, 0, 1700f);
		else
		transform.position += new Vector3 (0, 0, 1390f);

		for(int i=0;i<collidedChild.Count;i++)
		{
		collidedChild[i].GetComponent<TrafficControl>().reset();
		}

		for(int i=0;i<dosers.Length;i++)
		{
			dosers[i].GetChild(1).GetComponent<BoxCollider>().enabled = true;
			dosers[i].GetChild(2).GetComponent<BoxCollider>().enabled = true;

		}
		collidedChild.Clear();
		}

			// Runs on every call, whether or not the guard let the reset through.
			for(int i=0;i<totalChilds;i++)
			{
			  transform.GetChild(i).GetComponent<TrafficControl>().updateScore = true;
			}
		}

		void changeBool ()
		{
		resetOnce = true;
		}

}
