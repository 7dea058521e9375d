using UnityEngine;

public class soundsManager : MonoBehaviour {

	public Transform[] soundObjects;

	private void Awake()
	{
		manageSound();
	}

	/*
	 * SetThe sound volume to a saved value so that user don't 
	 * off the sound every time he enters the game
	 */
	public void manageSound()
	{
		//Get the saved value to set the scene sounds volume 0 to 1.0f
		float soundValue = PlayerPrefs.GetFloat("SoundValue") / 10.0f;
		
		//Change the volume of the current audio source.
		audio.volume = soundValue;

		//reduce the volume of the set sound objects
		foreach(Transform t in soundObjects)
		{
			//Reduce the current volume
			t.audio.volume = soundValue;

			if(!t.audio.isPlaying)
			{
				//if its not playing already play it.
				t.audio.Play();
			}
		}
	}

	public void muteSound()
	{
		//Reduce the volume of the set sounds
		foreach(Transform t in soundObjects)
		{
			//Reduce the current volume
			t.audio.volume = 0;
		}
	}
}
