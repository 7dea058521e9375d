/*
 * Trigger that creeps forward at 10 units per second during play. When the Player-tagged object
 * enters, it calls parentScript.resetChild once and ignores further entries for 3 s.
 */
using UnityEngine;

public class resetTrigger : MonoBehaviour
{

		private bool resetOnce;
		public resetTraffic parentScript;
		// Use this for initialization
		void Start ()
		{
				resetOnce = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if(playerBikeControls.gameMode.Equals("Play"))
				{
								transform.localPosition += new Vector3 (0, 0, 10 * Time.deltaTime);
				}
		}

		void changeBool ()
		{
				resetOnce = true;
		}

		void OnTriggerEnter (Collider col)
		{

				if (col.transform.tag.Equals ("Player") && resetOnce == true) {
						parentScript.resetChild ();
						resetOnce = false;
						Invoke ("changeBool", 3f);
				}
		}

}
