/*
 * On level 5 only, offers a reward item chosen by the stored vehicle. Value 2 shows entry 2, value
 * 3 shows entry 1, and value 4 shows entry 3 when bikeType is 3 and entry 0 otherwise; each is
 * checked against its own three colour keys. If any of the three keys is not exactly "true", the
 * matching sprite and pickup appear and showRewardEffect is set. Once all three are bought, the
 * reward image and the parent of pickup[0] are hidden. Vehicle 5 never gets a reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class rewardManagement : MonoBehaviour
{
		public static bool showRewardEffect	;
		public Image rewardImage;
		public GameObject[] pickup;
		public Sprite[] rewards;
		// Use this for initialization
		void Start ()
		{
		// The flag is static, so it is cleared at each start before the level check can set it.
		showRewardEffect	= false;
		if (PlayerPrefs.GetInt ("Level") == 5) {
			if(PlayerPrefs.GetInt ("vehicles")==2){
			// One colour still unbought is enough to keep the reward offered.
			if(!PlayerPrefs.GetString("redQuadbikePurchased").Equals("true") || !PlayerPrefs.GetString("orangeQuadbikePurchased").Equals("true") || !PlayerPrefs.GetString("greenQuadbikePurchased").Equals("true")){
			rewardImage.sprite=rewards[2];
			pickup [2].SetActive (true);
			showRewardEffect	= true;
			} 
			else
			{
				rewardImage.gameObject.SetActive(false);
			pickup [0].transform.parent.gameObject.SetActive (false);
				showRewardEffect	= false;
			}
			}
			else if(PlayerPrefs.GetInt ("vehicles")==3)
			{
			if(!PlayerPrefs.GetString("blueSkatePurchased").Equals("true") || !PlayerPrefs.GetString("yellowSkatePurchased").Equals("true") || !PlayerPrefs.GetString("greySkatePurchased").Equals("true"))
				{
				rewardImage.sprite=rewards[1];
			pickup [1].SetActive (true);
			showRewardEffect	= true;
				}
			
			else
			{
				rewardImage.gameObject.SetActive(false);

				pickup [0].transform.parent.gameObject.SetActive (false);
				showRewardEffect	= false;
			}
			
			}
			else if(PlayerPrefs.GetInt ("vehicles")==4)
			{

				if(shopManager.bikeType==3)
				{
					if(!PlayerPrefs.GetString("redCarPurchased").Equals("true") || !PlayerPrefs.GetString("blueCarPurchased").Equals("true") || !PlayerPrefs.GetString("rustCarPurchased").Equals("true"))
				{
					rewardImage.sprite=rewards[3];
					pickup [3].SetActive (true);
					showRewardEffect	= true;
				}
				else
				{
					rewardImage.gameObject.SetActive(false);
					pickup [0].transform.parent.gameObject.SetActive (false);
					showRewardEffect	= false;
				}
				}
				else
				{
			if(!PlayerPrefs.GetString("redBicyclePurchased").Equals("true") || !PlayerPrefs.GetString("blueBicyclePurchased").Equals("true") || !PlayerPrefs.GetString("greenBicyclePurchased").Equals("true")){
					rewardImage.sprite=rewards[0];
				pickup [0].SetActive (true);
				showRewardEffect	= true;
			}
			else
			  {
				rewardImage.gameObject.SetActive(false);
				pickup [0].transform.parent.gameObject.SetActive (false);
			showRewardEffect	= false;
			}
			
			}
			}
			else if(PlayerPrefs.GetInt ("vehicles")==5)
			{
			rewardImage.gameObject.SetActive(false);
			pickup [0].transform.parent.gameObject.SetActive (false);
				showRewardEffect	= false;
			}
		}
		else
		{
		// Levels other than 5 only hide the image; the pickups stay as placed in the scene.
		rewardImage.gameObject.SetActive(false);
		}
		}

}
