/*
 * Drives the shop scene end to end through the GameTest helpers. Each test seeds PlayerPrefs,
 * loads "shop", runs scripted steps (button presses, key presses and waits) in order, then checks
 * saved prefs, panel visibility, texts and the loaded scene name. Locked reads a button's lock
 * overlay and PlayColor reads the play button tint, which together show whether the selected level
 * or track can be played. PlayerPrefs and the shopManager fields carry state between steps, so the
 * order of presses inside a test decides the outcome.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// A button counts as locked when its child object named "lock" is active.
	/// </summary>
	static bool Locked (string button) { return Obj (button).transform.FindChild ("lock").gameObject.activeSelf; }
	static Color PlayColor () { return Get<UnityEngine.UI.Image> ("playBtn").color; }

	[Fact]
	public void ShopStartSavesFirstRunPrefsShowsWalletAndLocksAndReopensLevelSelection ()
	{
		PlayerPrefs.SetInt ("Life", 3);
		PlayerPrefs.SetInt ("cash", 750);
		PlayerPrefs.SetString ("level3Unlocked", "true");
		Load ("shop");
		Run ("wait 0.1");
		Assert.Equal ("true", PlayerPrefs.GetString ("firstTime"));
		// With none of these prefs seeded, the first run is expected to write the defaults
		// vehicles 4, Level 1 and tracks 1.
		Assert.Equal (new[] { 4, 1, 1 }, new[] { PlayerPrefs.GetInt ("vehicles"), PlayerPrefs.GetInt ("Level"), PlayerPrefs.GetInt ("tracks") });
		Assert.Equal (2, shopManager.bikeType);
		// The wallet mirrors the seeded prefs: Life 3 appears in gemText and cash 750 in coinText.
		Assert.Equal (new[] { "3", "750" }, new[] { TextOf ("gemText"), TextOf ("coinText") });
		Assert.False (Active ("levelSelectionPanel"));

		// The field is set before the reload and still takes effect, so the shop opens straight on
		// level selection instead of bike selection.
		shopManager.screenCounter = 3;
		Load ("shop");
		Assert.True (Active ("levelSelectionPanel"));
		Assert.False (Active ("bikeSelectionPanel"));
		Assert.True (Active ("glowLevel1"));
		// level1 is open by default and level3 opens from its "true" pref, while level2 and
		// level10 have no pref and stay locked.
		Assert.Equal (new[] { false, true, false, true }, new[] { Locked ("level1"), Locked ("level2"), Locked ("level3"), Locked ("level10") });
	}

	[Fact]
	public void LevelSelectionSavesTheLevelAndPlayLoadsTheGameplayWithTheLoadingBar ()
	{
		PlayerPrefs.SetString ("level2Unlocked", "true");
		Load ("shop");
		Run ("press - GUIManager playBtnFtn");
		Assert.True (Active ("levelSelectionPanel"));
		Run ("press level2 GUIManager levelSelectionFtn");
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.True (Active ("glowLevel2"));
		Assert.False (Active ("glowLevel1"));
		Assert.Equal ("Reach Finish Line in time to get 1500 Reward", TextOf ("missionText1"));
		Assert.Equal (Color.white, PlayColor ());
		// The short wait catches the bar mid-fill, so the fill is checked against a range rather
		// than an exact value.
		Run ("press - GUIManager playBtnFtn", "wait 0.06");
		Assert.True (Active ("loadingBarPanel"));
		Assert.InRange (Fill ("loadingBarFG"), 0.1f, 0.89f);
		// The longer wait gives the scene switch time to finish.
		Run ("wait 0.2");
		Assert.Equal ("gamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void TrackSelectionSavesTheTrackLightsItsGlowAndArrowsSwap ()
	{
		PlayerPrefs.SetString ("desertUnlocked", "true");
		Load ("shop");
		Run ("press - GUIManager selectTrack desert");
		// Selecting desert stores track index 2.
		Assert.Equal (2, PlayerPrefs.GetInt ("tracks"));
		Assert.True (Active ("desertGlow"));
		Assert.False (Active ("cityGlow"));
		Assert.Equal (Color.white, PlayColor ());
		Assert.False (Active ("watchVideoBtn"));
		// Each arrow hides itself and shows the other, so only one direction is offered at a time.
		Run ("press - GUIManager nextEnvFtn");
		Assert.True (Active ("prevEnvBtn"));
		Assert.False (Active ("nextEnvBtn"));
		Run ("press - GUIManager prevEnvFtn");
		Assert.False (Active ("prevEnvBtn"));
		Assert.True (Active ("nextEnvBtn"));
	}

	[Fact]
	public void ShopNavigationOpensPanelsSwitchesToTheCashStoreAndGoesHome ()
	{
		Load ("shop");
		Run ("press - GUIManager openFtn gem", "press - GUIManager openFtn insufficient");
		Assert.True (Active ("gemBundle"));
		Assert.True (Active ("insufficientPanel"));
		Run ("press - GUIManager openCashStoreFtn", "wait 1.1");
		Assert.False (Active ("insufficientPanel"));
		Assert.True (Active ("coinBundle"));
		Run ("press - GUIManager homeFtn", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void VideoRewardsGrantLifeTicketCashAndUnlockTheTrack ()
	{
		Load ("shop");
		// Starting from empty prefs, the three videos, each followed by a wait, grant Life 1,
		// ticket 1 and cash 300.
		Run ("press gem InApp mediationVideoFtn", "wait 0.1", "press ticket InApp mediationVideoFtn", "wait 0.1", "press coin InApp mediationVideoFtn", "wait 0.1");
		Assert.True (Reported ("AdsManager: showRewardedUnityAdmob"));
		Assert.Equal (new[] { 1, 1, 300 }, new[] { PlayerPrefs.GetInt ("Life"), PlayerPrefs.GetInt ("ticket"), PlayerPrefs.GetInt ("cash") });
		Run ("press - GUIManager selectTrack forest", "press - InApp TrackVideoFtn", "wait 0.1");
		Assert.Equal ("true", PlayerPrefs.GetString ("forestUnlocked"));
		Assert.False (Locked ("forest"));
		Assert.True (Active ("forestGlow"));
		Assert.Equal (Color.white, PlayColor ());
		Assert.False (Active ("watchVideoBtn"));
		Run ("press - InApp videoUnavailableFtn");
		Assert.True (Active ("notice"));
	}

	[Fact]
	public void InAppPurchaseAsksTheStoreAndGrantsNothingWhenNotPaid ()
	{
		Load ("shop");
		Run ("press gemBundle2 InApp inAppftn", "wait 0.1");
		Assert.True (Reported ("InAppMenu: purchase of gemBundle2 was not paid"));
		Assert.Equal (new[] { 0, 0 }, new[] { PlayerPrefs.GetInt ("Life"), PlayerPrefs.GetInt ("cash") });
	}

	[Fact]
	public void BuyingWithoutEnoughCashOpensTheInsufficientPanelAndTakesNothing ()
	{
		PlayerPrefs.SetInt ("cash", 100);
		Load ("shop");
		// The buy arguments are comma separated; 500 exceeds the 100 held. The 2.5 second wait
		// also confirms that no delayed deduction or scene change follows.
		Run ("press - InApp buyFtn gem,2,500", "wait 2.5");
		Assert.True (Active ("insufficentCashPanel"));
		Assert.Equal (new[] { 100, 0 }, new[] { PlayerPrefs.GetInt ("cash"), PlayerPrefs.GetInt ("Life") });
		Assert.Equal ("shop", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedLevelGreysPlayAndLoadsNothing ()
	{
		Load ("shop");
		Run ("press - GUIManager playBtnFtn", "press level5 GUIManager levelSelectionFtn");
		// The chosen level is saved even though it is locked; only the play button turns grey.
		Assert.Equal (5, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (Color.gray, PlayColor ());
		Run ("press - GUIManager playBtnFtn", "wait 0.5");
		Assert.False (Active ("loadingBarPanel"));
		Assert.Equal ("shop", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedTrackGreysPlayAndShowsTheWatchVideoButton ()
	{
		Load ("shop");
		Run ("press - GUIManager selectTrack forest");
		// A locked track is not saved, so tracks stays at 0, yet its glow still lights.
		Assert.Equal (0, PlayerPrefs.GetInt ("tracks"));
		Assert.True (Active ("forestGlow"));
		Assert.Equal (Color.gray, PlayColor ());
		Assert.True (Active ("watchVideoBtn"));
	}

	[Fact]
	public void BackClosesTheOpenPanelThenLeavesLevelSelectionThenLoadsTheMainMenu ()
	{
		Load ("shop");
		// Each Escape steps back one layer: first the open bundle panel, then the mission panel,
		// then level selection, and finally the scene itself.
		Run ("press - GUIManager playBtnFtn", "press level2 GUIManager levelSelectionFtn", "press - GUIManager openFtn coin", "key Escape", "wait 1.1");
		Assert.False (Active ("coinBundle"));
		Assert.True (Active ("missionPanel"));
		Run ("key Escape", "wait 1.1");
		Assert.False (Active ("missionPanel"));
		Assert.True (Active ("levelSelectionPanel"));
		Run ("key Escape", "wait 0.1");
		Assert.False (Active ("levelSelectionPanel"));
		Assert.True (Active ("bikeSelectionPanel"));
		Assert.Equal ("shop", Application.loadedLevelName);
		Run ("key Escape", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
