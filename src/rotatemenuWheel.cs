/*
 * Turns both wheels by -120 degrees about x each frame while the static rotate flag is true.
 */
using UnityEngine;

public class rotatemenuWheel : MonoBehaviour
{
		public static bool rotate=true;
		public Transform wheelF;
		public Transform wheelR;

		// Update is called once per frame
		void Update ()
		{
				if (rotate) {
						wheelF.Rotate (-120, 0, 0);
						wheelR.Rotate (-120, 0, 0);
				}
		}
}
