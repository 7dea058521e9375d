using UnityEngine;
using UnityEngine.UI;

using System.Collections;

/* < summary>
 *  This script deals with the starting scene of the game 
 *  where a splash is displayed with full screen image and a loading bar
 *  It asynchronously loads the game menu scene so that splash continues 
 *  to move and doesn't get hanged while loading
 * </summary>*/
public class splashManager : MonoBehaviour
{
	//Used to show the loading percentage full loading bar = 1.0f
	public Image loadingBarFG;

	public Image carImage;

	//The current Asynchronous instance of the game scene loading to bg
	private AsyncOperation async; 

	//This flag is to check whether the loadingBar to start
	private bool loadingBar;
	
	//Updating the splash team Image position
	private float xPosition;
	
	/*<summary>
	 *  At the start of the scene we begin loading the gamescene asynchronously
	 * </summary>
	 **/
	private void Start()
	{
		//Updated the original pos of the splash car images
		xPosition = carImage.rectTransform.anchoredPosition.x;

		//Calling the Startmenu function
		startMainMenu();
	}
	
	/*<summary>
	 *  At the start of the scene we begin loading the game scene asynchronously
	 * </summary>
	 **/
	private void Update()
	{
		//If Loadingbar is initiated
		if(loadingBar)
		{
			/*We update the Car image position according to our loading but 
			  if we reach 89% we fix the Loading and Car Image position*/

			//If progress is less than 89% then we update the Image loading bar and car position
			if(async.progress<0.89f)
			{		
				loadingBarFG.fillAmount = async.progress;
				
				carImage.rectTransform.anchoredPosition = new Vector3(xPosition + (async.progress * 650), carImage.rectTransform.anchoredPosition.y, 0);
			}
		
			else
			{
				loadingBarFG.fillAmount = 1;

				carImage.rectTransform.anchoredPosition = new Vector3(xPosition + 637, carImage.rectTransform.anchoredPosition.y, 0);
			}
			
			//If levelLoaded then start the game
			LoadALevel("MainMenu");
		}
	}
	
	/*<summary>
	 *  Load the game Menu scene asynchronously
	 * </summary>
	 **/
	private void startMainMenu()
	{	
		//Load the game menu scene asynchronously
		async = Application.LoadLevelAsync("MainMenu");
		
		//Start the loading bar update
		loadingBar = true;
	}
	
	/* <summary>
	 *  This is just to insure that the Asynchronously loaded scene 
	 *  (Name is passed as string) is loaded. At last async is going to be 1 (Loaded 100%)
	 * </summary>
	 **/
	IEnumerator LoadALevel(string levelName)         
	{
		//Call the instance of the loaded scene
		async = Application.LoadLevelAsync(levelName);				

		//If not loaded wait for 
		yield return async; 
	}
}
