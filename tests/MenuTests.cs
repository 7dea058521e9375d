/*
 * Drives the splash and main-menu scenes through typed commands and checks what the menu scripts
 * leave behind: PlayerPrefs keys, audio volumes, active panels, the time scale, and the lines the
 * host reports for ads, links and sharing. Every test starts from the empty prefs and reset engine
 * that GameTest gives, so defaults such as one life and one ticket come from the menu's own
 * start-up. Waits are picked to land just before or just after a panel's end animation, so most
 * assertions pin down timing as well as state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static float Volume (string name) { return Get<AudioSource> (name).volume; }
	/// <summary>
	/// Counts matching host reports, so a call made on each scene load shows up once per load.
	/// </summary>
	static int Count (string report) { return Host.Reports.Count (r => r.Contains (report)); }

	[Fact]
	public void SplashFillsTheBarAndOpensTheMainMenu ()
	{
		Load ("splash");
		float start = Get<Image> ("carImage").rectTransform.anchoredPosition.x;
		// At 0.04 s the bar is only part filled and the car image has moved right. The bar is full
		// by 0.12 s, and by 0.22 s the splash has loaded MainMenu.
		Run ("wait 0.04");
		Assert.InRange (Fill ("loadingBarFG"), 0.1f, 0.88f);
		Assert.True (Get<Image> ("carImage").rectTransform.anchoredPosition.x > start);
		Run ("wait 0.08");
		Assert.Equal (1, Fill ("loadingBarFG"));
		Run ("wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuStartSavesDefaultsSetsVolumesAndShowsVehicles ()
	{
		// SoundValue is stored on a 0 to 10 scale, and sliders and volumes use a tenth of it, so 4
		// gives 0.4. The missing MusicValue is saved as 10, which gives 1.
		PlayerPrefs.SetFloat ("SoundValue", 4);
		PlayerPrefs.SetInt ("cash", 750);
		Load ("MainMenu");
		Assert.Equal (10, PlayerPrefs.GetFloat ("MusicValue"));
		Assert.Equal (4, PlayerPrefs.GetFloat ("SoundValue"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Life"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ticket"));
		Assert.Equal (1, Get<Slider> ("musicSlider").value);
		Assert.Equal (0.4f, Get<Slider> ("soundSlider").value, 3);
		Assert.Equal (1, Volume ("bgMusic"));
		Assert.True (Get<AudioSource> ("bgMusic").isPlaying);
		Assert.Equal (0.4f, Volume ("traffic sound"), 3);
		Assert.Equal ("750", TextOf ("coinText"));
		Assert.Equal ("1", TextOf ("gemText"));
		// A single load reports the banner call twice.
		Assert.Equal (2, Count ("showBanner"));
		Quaternion wheel = Obj ("wheelF").transform.rotation;
		Run ("wait 0.02");
		Assert.NotEqual (wheel, Obj ("wheelF").transform.rotation);
		Run ("wait 0.53");
		Assert.True (Active ("menuBike"));
		Assert.False (Active ("menuSkate"));
		Run ("wait 1");
		Assert.True (Active ("menuSkate") && Active ("menuCycle"));
		// Loading the menu a second time must not repeat the native-ad and rewarded-video setup,
		// so over both loads each is counted only once.
		Load ("MainMenu");
		Assert.Equal (1, Count ("initLargeNativeAd"));
		Assert.Equal (1, Count ("RequestRewardBasedVideo"));
		Assert.False (Reported ("YOUR_REWARDED_VIDEO_AD_UNIT_ID"));
	}

	[Fact]
	public void PlayShowsTheInterstitialThenLoadsTheShopWithTheBar ()
	{
		Load ("MainMenu");
		Run ("press - mainMenu playFtn");
		Assert.True (Active ("loadingPanel"));
		// The interstitial is reported between 2.9 s and 3.1 s after Play is pressed. The shop is
		// loaded before 4.35 s.
		Run ("wait 2.9");
		Assert.False (Reported ("ShowInterstitail"));
		Run ("wait 0.2");
		Assert.True (Reported ("ShowInterstitail"));
		Assert.True (Reported ("hideBanner"));
		Run ("wait 0.95");
		Assert.InRange (Fill ("loadingBarFG"), 0.01f, 0.88f);
		Run ("wait 0.3");
		Assert.Equal ("shop", Application.loadedLevelName);
	}

	[Fact]
	public void SoundAndMusicSettingsSaveTheSliderAndSetTheVolumes ()
	{
		Load ("MainMenu");
		// Slider values of 0.3 and 0.6 are saved as 3 and 6 on the stored scale.
		Run ("slider soundSlider 0.3", "press - mainMenu soundToggleFtn", "slider musicSlider 0.6", "press - mainMenu musicToggleFtn");
		Assert.Equal (3, PlayerPrefs.GetFloat ("SoundValue"), 3);
		Assert.Equal (6, PlayerPrefs.GetFloat ("MusicValue"), 3);
		Assert.Equal (0.3f, Volume ("mainMenu"), 3);
		Assert.Equal (0.3f, Volume ("engine sound"), 3);
		Assert.Equal (0.6f, Volume ("bgMusic"), 3);
		// The plus and minus buttons take whatever value is stored, here 2 and 5, and turn it into
		// volumes of 0.2 and 0.5.
		PlayerPrefs.SetFloat ("MusicValue", 2);
		PlayerPrefs.SetFloat ("SoundValue", 5);
		Run ("press - mainMenu manageplusBtn MusicValue", "press - mainMenu manageminusBtn SoundValue");
		Assert.Equal (0.2f, Volume ("bgMusic"), 3);
		Assert.Equal (0.5f, Volume ("traffic sound"), 3);
	}

	[Fact]
	public void PanelsOpenAndCloseAfterTheEndAnimation ()
	{
		Load ("MainMenu");
		Run ("press - mainMenu openFtn settings", "press - mainMenu openMore", "press - mainMenu openSocialMediaFtn");
		Assert.True (Active ("settingPanel") && Active ("morePanel") && Active ("socialmediaPanel"));
		// The social panel is gone within 0.6 s. The settings and more panels need longer but are
		// closed by 1.1 s.
		Run ("press - mainMenu closeSocialMediaFtn", "press - mainMenu closeMore", "press - mainMenu closeFtn settingPanel", "wait 0.6");
		Assert.False (Active ("socialmediaPanel"));
		Assert.True (Active ("settingPanel"));
		Run ("wait 0.5");
		Assert.False (Active ("settingPanel") || Active ("morePanel"));
		// Opening the bundle from the insufficient panel also closes that panel.
		Run ("press - mainMenu openFtn insufficient", "press - mainMenu openBundleThruInsufficientPanel");
		Assert.False (Active ("insufficientPanel"));
		Assert.True (Active ("ticketPanel"));
	}

	[Fact]
	public void BackClosesTheTopmostPanelFirst ()
	{
		Load ("MainMenu");
		// The first Escape closes only the insufficient-cash panel opened by the failed 500-coin
		// buy. The second closes the coin bundle. Only the third, with nothing left open, shows
		// the quit panel.
		Run ("press - mainMenu openFtn coin", "press - mainMenu buyFtn gem,1,500", "key Escape", "wait 1.1");
		Assert.False (Active ("insufficentCashPanel"));
		Assert.True (Active ("coinBundle"));
		Run ("key Escape", "wait 1.1");
		Assert.False (Active ("coinBundle"));
		Assert.False (Active ("quitPanel"));
		Run ("key Escape", "wait 0.1");
		Assert.True (Active ("quitPanel"));
	}

	[Fact]
	public void ClosingTheInsufficientPanelLeavesBackToTheBundleUnderIt ()
	{
		Load ("MainMenu");
		// When the insufficient panel is closed with its own button, the next Escape closes the
		// bundle and does not open the quit panel.
		Run ("press - mainMenu openFtn coin", "press - mainMenu buyFtn gem,1,500", "press - mainMenu closeInsufficientPanel", "wait 1.1", "key Escape", "wait 1.1");
		Assert.False (Active ("coinBundle") || Active ("quitPanel"));
	}

	[Fact]
	public void BackWithNothingOpenTogglesTheQuitPanel ()
	{
		Load ("MainMenu");
		Run ("key Escape", "wait 0.1");
		Assert.True (Active ("quitPanel"));
		Assert.True (Reported ("showHeyzapUnity"));
		// Audio is muted at once, but time keeps running until the panel animation ends, which
		// happens by 0.3 s.
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (1, Time.timeScale);
		Run ("wait 0.2");
		Assert.Equal (0, Time.timeScale);
		Run ("press - mainMenu noQuit", "wait 1.1");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, AudioListener.volume);
		Assert.False (Active ("quitPanel"));
		Run ("press - mainMenu yesQuit");
		Assert.True (Host.QuitRequested);
	}

	[Fact]
	public void LinksOpenTheirPagesAndShareHandsOnTheAddress ()
	{
		Load ("MainMenu");
		Run ("press - mainMenu MoreAppsFtn", "press - mainMenu socialSitesFtn fb", "press - mainMenu socialSitesFtn twitter", "press - mainMenu gamePromotion", "press - mainMenu missilegamePromoFtn", "press - mainMenu shareAppsFtn");
		Assert.Equal (5, Count ("OpenURL https://"));
		Assert.True (Reported ("OpenURL https://www.facebook.com/"));
		Assert.True (Reported ("OpenURL https://twitter.com/"));
		Assert.True (Reported ("SocialNetworks: share \"Highway Traffic Racers\" https://play.google.com/store/apps/details?id=com.highway.traffic.racers"));
	}

	[Fact]
	public void BuyingWithCoinsSpendsCashOrOpensTheInsufficientPanel ()
	{
		// Worked example: 1000 - 500 - 300 leaves 200 cash. The gem buy adds 2 to the default life
		// of 1, and the ticket buy adds 3 to the default ticket of 1. The spaces in the first
		// argument list are accepted.
		PlayerPrefs.SetInt ("cash", 1000);
		Load ("MainMenu");
		Run ("press - mainMenu buyFtn gem, 2, 500", "press - InApp buyFtn ticket,3,300");
		Assert.Equal (200, PlayerPrefs.GetInt ("cash"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Life"));
		Assert.Equal (4, PlayerPrefs.GetInt ("ticket"));
		// With only 200 left, a 500-coin buy changes nothing and opens the insufficient-cash
		// panel.
		Run ("press - mainMenu buyFtn gem,1,500");
		Assert.True (Active ("insufficentCashPanel"));
		Assert.Equal (200, PlayerPrefs.GetInt ("cash"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Life"));
	}

	[Fact]
	public void SpinSpendsATicketAndTypesTheReward ()
	{
		Load ("MainMenu");
		Run ("press - mainMenu openSpinPanel");
		Assert.True (Active ("spinPanel") && Active ("spinWheel"));
		Assert.Equal (0, Volume ("traffic sound"));
		// Spinning uses up the single default ticket.
		Run ("press - treasure spinFtn");
		Assert.Equal (0, PlayerPrefs.GetInt ("ticket"));
		Assert.True (Get<Animation> ("treasure").IsPlaying ("shakeTreasure"));
		Run ("wait 2.1");
		Assert.True (Get<Animation> ("topCover").IsPlaying ("openChest"));
		Run ("wait 0.8");
		// Lives are counted above the default of one. Exactly one kind of reward must come out:
		// 100, 250, 300 or 500 coins, or one or two lives, or one or two tickets.
		int coins = PlayerPrefs.GetInt ("cash"), lives = PlayerPrefs.GetInt ("Life") - 1, tickets = PlayerPrefs.GetInt ("ticket");
		Assert.True (new[] { 100, 250, 300, 500 }.Contains (coins) && lives == 0 && tickets == 0
			|| coins == 0 && (lives == 1 || lives == 2) && tickets == 0 || coins == 0 && lives == 0 && (tickets == 1 || tickets == 2));
		// The reward text is typed out. It is short at first, complete 2 s later, and cleared
		// after another 2 s.
		Run ("wait 0.3");
		Assert.StartsWith ("You", TextOf ("rewardText"));
		Assert.True (TextOf ("rewardText").Length < 15);
		Run ("wait 2");
		Assert.StartsWith ("You have won ", TextOf ("rewardText"));
		Assert.EndsWith ("!!!", TextOf ("rewardText"));
		Run ("wait 2");
		Assert.Equal ("", TextOf ("rewardText"));
		// Closing the spin panel brings the traffic sound back from 0 to 1.
		Run ("wait 0.6", "key Escape", "wait 0.1");
		Assert.False (Active ("spinPanel"));
		Assert.Equal (1, Volume ("traffic sound"));
	}

	[Fact]
	public void SpinWithoutATicketOpensTheInsufficientPanel ()
	{
		// With no ticket, the spin pays nothing at all.
		PlayerPrefs.SetInt ("ticket", 0);
		Load ("MainMenu");
		Run ("press - mainMenu openSpinPanel", "press - treasure spinFtn", "wait 3");
		Assert.True (Active ("insufficientPanel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ticket"));
		Assert.Equal (0, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void DailyBonusAddsATicketOnceTheNextDateHasPassed ()
	{
		// A nextDate five minutes in the past makes the menu add one ticket to the default one and
		// move nextDate about a day ahead. A later frame in the same run adds nothing more.
		PlayerPrefs.SetString ("nextDate", System.DateTime.Now.AddMinutes (-5).ToString ());
		PlayerPrefs.SetString ("lastPlayed", System.DateTime.Now.AddDays (-1).ToString ());
		Load ("MainMenu");
		Assert.Equal (2, PlayerPrefs.GetInt ("ticket"));
		Assert.InRange (System.Convert.ToDateTime (PlayerPrefs.GetString ("nextDate")), System.DateTime.Now.AddHours (23), System.DateTime.Now.AddHours (25));
		Run ("wait 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("ticket"));
	}
}
