using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class spinAnimation : MonoBehaviour {

	public Image spin;
	
	public Sprite[] sprites;

	private int index;

	private void OnEnable()
	{
		//Start with index 0 so no matter how much time 
		//Scene is enabled we start with index numver 0
		index = 0;

		StartCoroutine("startSpin");
	}
	
	IEnumerator startSpin()
	{
		//infinite loop
		while(true)
		{
			//index of the sprites to the spin wheel
			index++;

			//To restart the spin wheel when it ends
			if(index>= sprites.Length)	
			{
				index = 0;
			}

			//Set that sprite
			spin.sprite = sprites[index];

			//wait for the next sprite for 0.05f 
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	
	private void Update()
	{
	
	}
}
