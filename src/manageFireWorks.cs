/*
 * Turns on one more firework every 0.35 s, from element 1 to the last; element 0 is never turned
 * on here.
 */
using System.Collections;
using UnityEngine;

public class manageFireWorks : MonoBehaviour {

	public GameObject[] fireworks;
	int index;
	void Start(){
		index=0;
		StartCoroutine("startFireworks");
	}
	IEnumerator startFireworks()
	{
		while(true){
			if(index<fireworks.Length-1){
				index++;
				fireworks[index].SetActive(true);
			}
			yield return new WaitForSeconds(0.35f);
		}

	}
}
