/*
 * Shows the banner while this object is enabled and hides it on disable, except in the editor or
 * once the bundle is bought.
 */
using UnityEngine;

public class bannerManager : MonoBehaviour	
{

	void OnEnable () 
	{
		if (!PlayerPrefs.GetString("bundlePurchase").Equals("true") && !Application.isEditor)
		{
			AdsManager.Instance.showBanner();
		}
	}

	void OnDisable () 
	{
		if (!PlayerPrefs.GetString("bundlePurchase").Equals("true") && !Application.isEditor)
		{
			AdsManager.Instance.hideBanner();
		}
	}

}
