using UnityEngine;

/* < summary>
 *  The script is primarily used for playing the starting animations of player and opponent
 * </summary>
 */
public class startManager : MonoBehaviour 
{
	//Start animations of the player and opponents
	public AnimationClip[] startingAnim;

	public Transform child;
	
	public GameObject gamePlayPanel;

	//To randomize the Starting animation of player and opponents
	private int animationIndex;

	public Camera mainCam;

	public GameObject policeCar;
	
	
	//<summary>
	//  On start generate the index of the starting animation and play it 
	//  and its animation wrapmode is set to once so that it doesn't loop
	// </summary>
	private void Start()
	{

		//Taking random animations from the starting Animations array
		animationIndex = Random.Range(0,startingAnim.Length);
		
		//Startting Animations for the player
		child.transform.animation.Play(startingAnim[animationIndex].name, PlayMode.StopAll);
		
		

		Invoke("startGame",startingAnim[animationIndex].length);
	}

	/*<summary>
	 * After the player and opponents Starting animation starts the game
	 */
	private void startGame()
	{
		//Set the start of the race to true as animation will be completed now
		playerBikeControls.disableControls = false;

		mainCam.farClipPlane = 225;

		policeCar.SetActive(false);

		gamePlayPanel.SetActive(true);
	}
}
