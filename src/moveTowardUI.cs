/*
 * Each frame, magnetScript.boostCounter 1, 2 or 3 picks boost slot 0, 1 or 2 as the shared static
 * target; other counter values keep the last target. While moveToward is set, this object eases
 * its local position toward that target. Start caches the first child of each slot in boostFG.
 */
using UnityEngine;

public class moveTowardUI : MonoBehaviour {
	public static Transform target;
	public static bool moveToward=false;
	public Transform[] boostUI;
	public static Transform[] boostFG=new Transform[3];
	
	void Start () {
		for(int i=0;i<boostUI.Length;i++)
		{
			boostFG[i]=boostUI[i].GetChild(0).transform;
		}
		target=boostUI[0];	
	}
	

	void Update () {
		if(magnetScript.boostCounter==1)
		{
			target=boostUI[0];			
		}
		else if(magnetScript.boostCounter==2)		
		{
			target=boostUI[1];			
		}
		else if(magnetScript.boostCounter==3)
		{
			target=boostUI[2];			
		}
		if(moveToward){
			transform.localPosition=Vector3.Lerp(transform.localPosition,target.localPosition,5*Time.deltaTime);}

	}
}
