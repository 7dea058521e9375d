/*
 * Plain stand-ins for the outside services: the ad networks (AdsManager and GoogleMobileAds'
 * AdPosition), in-app billing (InAppMenu), native sharing (SocialNetworks) and the HOTween
 * namespace that shopManager imports. Each reports what it would do through the host and
 * grants nothing, except that a rewarded video counts as watched to the end.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }
}

namespace Holoville.HOTween
{
	/// <summary>The namespace that shopManager imports; nothing in it is called.</summary>
	internal static class HOTweenNamespace { }
}

/// <summary>Stand-in for the ad networks: every call reports what it would show, hide or set up.</summary>
public class AdsManager
{
	static readonly AdsManager instance = new AdsManager ();
	public static AdsManager Instance { get { return instance; } }
	public static bool BannerAtLeft;

	static void Say (string what) { Host.Report ("AdsManager: " + what); }

	public void initAdmobBanner (string id) { Say ("initAdmobBanner " + id); }
	public void initAdmobInterstitial (string id) { Say ("initAdmobInterstitial " + id); }
	public void RequestRewardBasedVideo (string id) { Say ("RequestRewardBasedVideo " + id); }
	public void InitUnityadd (string id) { Say ("InitUnityadd " + id); }
	public void InitHeyzap (string id) { Say ("InitHeyzap " + id); }
	public void initSmallNativeAd (string id, int width, int height, GoogleMobileAds.Api.AdPosition position) { Say ("initSmallNativeAd " + id); }
	public void initMediumNativeAd (string id, int width, int height, GoogleMobileAds.Api.AdPosition position) { Say ("initMediumNativeAd " + id); }
	public void initLargeNativeAd (string id, int width, int height, GoogleMobileAds.Api.AdPosition position) { Say ("initLargeNativeAd " + id); }
	public void showBanner () { Say ("showBanner"); }
	public void hideBanner () { Say ("hideBanner"); }
	public void ShowInterstitail () { Say ("ShowInterstitail"); }
	public void HideAdmobInterstitial () { Say ("HideAdmobInterstitial"); }
	public void showUnityAdmob () { Say ("showUnityAdmob"); }
	public void showHeyzapUnity () { Say ("showHeyzapUnity"); }
	public void ShowUnityADS () { Say ("ShowUnityADS"); }
	public void heyzapShow () { Say ("heyzapShow"); }
	public void showTestSuite () { Say ("showTestSuite"); }
	public void showNativeAds (string size) { Say ("showNativeAds " + size); }
	public void hideSmallNativeAd () { Say ("hideSmallNativeAd"); }
	public void hideMediumNativeAd () { Say ("hideMediumNativeAd"); }
	public void hideLargeNativeAd () { Say ("hideLargeNativeAd"); }

	public void showRewardedUnityAdmob () { RewardedVideo ("showRewardedUnityAdmob"); }
	public void ShowRewardBasedVideo () { RewardedVideo ("ShowRewardBasedVideo"); }

	/// <summary>The video plays to the end; the reward flag is how rewardedVideo learns of it.</summary>
	static void RewardedVideo (string call)
	{
		Say (call + ": video watched");
		PlayerPrefs.SetString ("GetReward", "true");
		PlayerPrefs.Save ();
	}
}

/// <summary>Stand-in for in-app billing: the store answers that nothing was paid.</summary>
public class InAppMenu : MonoBehaviour
{
	public void InappFtn (string item) { Host.Report ("InAppMenu: purchase of " + item + " was not paid"); }
}

/// <summary>Stand-in for the native share sheet.</summary>
public static class SocialNetworks
{
	public static void ShareURL (string text, string url) { Host.Report ("SocialNetworks: share \"" + text + "\" " + url); }
}
