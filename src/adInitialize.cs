/*
 * Sets up the shared AdsManager once per app run and then passes ad calls through to it. On the
 * first Awake it places the banner at the left and registers the banner, interstitial, Unity Ads
 * and Heyzap ids and three native ads, each with its own size and position. The static
 * initializeOnce flag stops later scene loads from repeating this. Every public method is a
 * one-line call on AdsManager.Instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class adInitialize : MonoBehaviour
{
		[SerializeField]
		private
		string BannerId;

		[SerializeField]
		private
		string InterstitialId;

		[SerializeField]
		private
		string unityid;

		[SerializeField]
		private
		string heyzappid;

		public string smallNativeID;
		public string mediumNativeID;
		public string largeNativeID;
		public AdPosition smallNativePosition = AdPosition.Top, mediumNativePosition = AdPosition.Top, largeNativePosition = AdPosition.Top;
		/// <summary>
		/// Width and height for each native ad: small 280×80, medium 280×132 and large 280×250
		/// unless changed in the inspector.
		/// </summary>
		public int smallheight = 80, smallwidth = 280, mediumheight = 132, mediumwidth = 280, largeheight = 250, largewidth = 280;

		/// <summary>
		/// Static, so it keeps its value across scene loads; the first Awake clears it and later
		/// instances skip setup.
		/// </summary>
		public static bool initializeOnce = true;

		void Awake ()
		{
				// This sits outside the guard, so it runs on every Awake and unfreezes a scene
				// that was left with time scale 0.
				Time.timeScale = 1;
				if (initializeOnce) {
						initializeOnce = false;

					AdsManager.BannerAtLeft = true;

						AdsManager.Instance.initAdmobBanner (BannerId);
						AdsManager.Instance.initAdmobInterstitial (InterstitialId);
						AdsManager.Instance.InitUnityadd (unityid);
						AdsManager.Instance.InitHeyzap (heyzappid);
						AdsManager.Instance.initSmallNativeAd (smallNativeID, smallwidth, smallheight, smallNativePosition);
						AdsManager.Instance.initMediumNativeAd (mediumNativeID, mediumwidth, mediumheight, mediumNativePosition);
						AdsManager.Instance.initLargeNativeAd (largeNativeID, largewidth, largeheight, largeNativePosition);
				}
		}
		

		public void hideInterstitial ()
		{
				AdsManager.Instance.HideAdmobInterstitial ();
		}

		public void requestAdmobRewarded ()
		{

		}

		public void showAdmobRewarded ()
		{
				AdsManager.Instance.ShowRewardBasedVideo ();
		}

		public void showSmallNativeAd ()
		{
				// The string "small", "medium" or "large" selects which registered native ad
				// AdsManager shows.
				AdsManager.Instance.showNativeAds ("small");
		}
		public void showmediumNativeAd ()
		{
				AdsManager.Instance.showNativeAds ("medium");
		}
		public void showlargeNativeAd ()
		{
				AdsManager.Instance.showNativeAds ("large");
		}

		public void showAdmobBanner ()
		{
			AdsManager.Instance.showBanner ();

		}

		public void hideSmallNativeAd ()
		{
				AdsManager.Instance.hideSmallNativeAd ();
		}	
		public void hideMediumNativeAd ()
		{
				AdsManager.Instance.hideMediumNativeAd ();
		}
		public void hideLargeNativeAd ()
		{	
				AdsManager.Instance.hideLargeNativeAd ();
			print ("hide large native ad");
		}
		public void hideAdmobBanner ()
		{
			AdsManager.Instance.hideBanner ();

		}

		public void showAdmobInterstitial ()
		{
				AdsManager.Instance.ShowInterstitail ();
		}

		public void showUnityAD ()
		{
				AdsManager.Instance.ShowUnityADS ();
		}

		public void showHeyzap ()
		{
				AdsManager.Instance.heyzapShow ();
		}

		public void showTestSuite ()
		{
				AdsManager.Instance.showTestSuite ();
		}
		
}
