/*
 * Sets up the banner, interstitial and rewarded video ads and two more ad networks through
 * AdsManager the first time any instance wakes, with banners pinned left and time scale set to 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class fetchAds : MonoBehaviour {


	[SerializeField]
	private string BannerId;
	[SerializeField]
	private string InterstitialId;
	[SerializeField]
	private string RewardedVideoId;
	[SerializeField]
	private string unityid;
	[SerializeField]
	private string heyzappid;
	
	/// <summary>
	/// Static, so later scenes skip the setup.
	/// </summary>
	public static bool initializeOnce = true;
	// Use this for initialization
	void Awake () {

		if(initializeOnce)
		{
			AdsManager.BannerAtLeft = true;
			Time.timeScale=1;
			AdsManager.Instance.initAdmobBanner(BannerId);
			AdsManager.Instance.initAdmobInterstitial(InterstitialId);
			AdsManager.Instance.RequestRewardBasedVideo(RewardedVideoId);	
			AdsManager.Instance.InitUnityadd(unityid);
			AdsManager.Instance.InitHeyzap(heyzappid);
			initializeOnce = false;
		}


	}

}
