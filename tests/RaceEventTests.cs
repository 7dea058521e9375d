/*
 * Starts races through GameTest.Race, then feeds the player collisions, triggers, button presses
 * and waits. Afterwards it reads the static fields of playerBikeControls, revivalScript and
 * levelManager together with positions, animations, panels and PlayerPrefs. The tests cover how
 * power drops on hits and comes back, the ramp's slow motion and landing, the recycling of passed
 * road blocks, revives after time-over and after crashes, pausing, the level-clear path and its
 * payouts, and the skate and bicycle animations. GameTest resets those static fields before each
 * test, so power, score and counters never carry over from one test to the next.
 */
using UnityEngine;
using Xunit;

public class RaceEventTests : GameTest
{
	static bool Playing (string name, string clip) { return Get<Animation> (name).IsPlaying (clip); }
	static float Z (string name) { return Obj (name).transform.position.z; }

	[Fact]
	public void HitsSlowTheRiderAndWallsPushTheLane ()
	{
		// Power is 20 after the car hit and 10 after the hurdle. It is back at 40 1.6 s after the
		// hurdle.
		Race (vehicles: 2);
		Run ("hit player car1", "wait 0.04");
		Assert.True (Reported ("sound player skateHitSound"));
		Assert.True (Get<cameraShake> ("mainCamera").enabled && Active ("hitEffect"));
		Assert.NotEqual (new Vector3 (0, 3, -6), Obj ("mainCamera").transform.localPosition);
		Assert.True (Playing ("fatguy", "bikejump"));
		Assert.Equal (20, playerBikeControls.currentPower);
		Run ("wait 2.6", "hit player hurdle1");
		Assert.Equal (10, playerBikeControls.currentPower);
		Run ("wait 1.6");
		Assert.Equal (40, playerBikeControls.currentPower);
		// The right wall sends the rider to the next lane, x = 3.25, and lights the left sparks for 0.5 s.
		Run ("place player 1 0.01 150", "hit player rightSide", "wait 0.3");
		Assert.True (Active ("LeftFrictionEffect") && Obj ("player").transform.position.x > 2.5f);
		Run ("wait 0.3");
		Assert.False (Active ("LeftFrictionEffect"));
	}

	[Fact]
	public void RampSlowsTimeFliesToTheSecondTargetAndLandsWithAShockwave ()
	{
		Race ();
		// Between the target and target2 triggers, time runs at 0.3 while the player is carried
		// forward. target2 brings back normal time and the controls. Touching the ground at z 850
		// starts the shockwave and camera shake and ends the ramp.
		Run ("place player 0 0.01 770", "wait 0.1", "trigger player rampenter");
		Assert.True (playerBikeControls.disableControls && Active ("rampObj"));
		Assert.True (Get<Camera> ("rampCamera").enabled && !Get<Camera> ("mainCamera").enabled);
		float z = Z ("player");
		Run ("trigger player target", "wait 0.1");
		Assert.Equal (0.3f, Time.timeScale);
		Assert.True (Z ("player") > z + 10);
		Run ("place player 0 3 830", "trigger player target2", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.False (playerBikeControls.disableControls || Active ("shockwaveEffect"));
		Run ("place player 0 0.01 850", "wait 0.04");
		Assert.True (Active ("shockwaveEffect") && Get<cameraShake> ("mainCamera").enabled);
		Assert.False (Active ("rampObj") || playerBikeControls.rampStarted);
		Run ("wait 0.7");
		// Within 0.7 s of landing, the main camera is back and power is restored to 40.
		Assert.True (Get<Camera> ("mainCamera").enabled && !Get<Camera> ("rampCamera").enabled);
		Assert.False (Active ("shockwaveEffect"));
		Assert.Equal (40, playerBikeControls.currentPower);
	}

	[Fact]
	public void PassedBlocksJumpAheadAndResetTheirCarsHurdlesAndTrack ()
	{
		Race ();
		// A side hit knocks car1 off its lane x of -3.5, and passing z 215 adds 10 to the score.
		Run ("hit player car1Side", "wait 0.2", "place player 0 0.01 215", "wait 0.04");
		Assert.Equal (10, playerBikeControls.score);
		Assert.NotEqual (-3.5f, Obj ("car1").transform.localPosition.x);
		// The reset trigger moves the traffic block ahead to z 1590, puts its car back in its lane
		// and hides the hit effect.
		Run ("trigger resetTrigger player");
		Assert.Equal (1590, Z ("traffic1"), 1);
		Assert.True (Obj ("car1").transform.localPosition.x == -3.5f && !Active ("hitEffect"));
		Run ("place player 0 0.01 1600", "wait 0.04");
		Assert.Equal (20, playerBikeControls.score);
		// A hurdle that was hit is gone after 3.1 s and comes back when its block is reset. The
		// env trigger moves the city track ahead to z 2220.8.
		Run ("hit hurdle1 player", "wait 3.1");
		Assert.False (Active ("hurdle1"));
		Run ("trigger hurdleTrigger player", "trigger player envTrigger");
		Assert.True (Active ("hurdle1"));
		Assert.Equal (1890, Z ("hurdles1"), 1);
		Assert.Equal (2220.8f, Z ("city1 track"), 1);
	}

	[Fact]
	public void TimeOverOpensTheReviveAndALifeRestartsWithMoreTime ()
	{
		Race ();
		// Race has already used 2.1 s of the level-one 50 s clock, so 48.2 s more runs it out. The
		// rider brakes, the revive panel opens, and time stops 0.6 s later.
		Run ("wait 48.2");
		Assert.True (Playing ("fatguy", "brake") && Active ("revivePanel"));
		Run ("wait 0.6");
		Assert.Equal (0, Time.timeScale);
		// Reviving spends the one life and restarts the run with 24 s on the clock. At the second
		// time-over there are no lives left, so the bundle and video are offered, and Escape then
		// shows game over with zero coins.
		Run ("press - GUIManager revivalScript.reviveFtn");
		Assert.True (PlayerPrefs.GetInt ("Life") == 0 && !Active ("revivePanel") && Time.timeScale == 1);
		Run ("wait 0.1");
		Assert.Equal ("00 : 24", TextOf ("timerUI"));
		Run ("wait 25.2");
		Assert.True (Active ("revivePanel"));
		Run ("press - GUIManager revivalScript.reviveFtn");
		Assert.True (Active ("bundlePanel") && Active ("videoPanel"));
		Run ("key Escape", "wait 0.1");
		Assert.True (Active ("gameOverPanel") && Active ("statsPanel"));
		Assert.Equal ("0", TextOf ("coins"));
		Assert.Equal (levelManager.distanceCovered + " m", TextOf ("distance"));
	}

	[Fact]
	public void PauseFreezesTimeAfterTheAnimationAndResumeRestoresIt ()
	{
		Race ();
		// Pausing shows the stats and reports the ad calls at once, but stops time only after 0.6
		// s. Escape resumes the race.
		Run ("press - GUIManager pauseBtnFtn");
		Assert.True (Active ("pausePanel") && Active ("statsPanel") && !Active ("gamePlayPanel"));
		Assert.Equal ("0 m", TextOf ("distance"));
		Assert.True (Reported ("showHeyzapUnity") && Reported ("showBanner"));
		Assert.Equal (1, Time.timeScale);
		Run ("wait 0.6");
		Assert.Equal (0, Time.timeScale);
		Run ("key Escape", "wait 0.6");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Reported ("hideBanner") && Active ("gamePlayPanel"));
		Assert.False (Active ("pausePanel") || Active ("statsPanel"));
	}

	[Fact]
	public void ResumeOrReviveBeforeThePanelAnimationEndsKeepsTimeRunning ()
	{
		Race ();
		// Escape 0.2 s after pausing comes before the pause animation ends. Time scale and volume
		// must still be 1 once that animation would have finished. The same holds for a revive
		// pressed right after the panel opens.
		Run ("press - GUIManager pauseBtnFtn", "wait 0.2", "key Escape", "wait 0.6");
		Assert.True (Time.timeScale == 1 && AudioListener.volume == 1);
		Run ("press - player collisionFtn", "wait 3.1", "press - GUIManager revivalScript.reviveFtn", "wait 0.6");
		Assert.True (Time.timeScale == 1 && AudioListener.volume == 1 && playerBikeControls.gameMode == "Play");
	}

	[Fact]
	public void CheckpointPlaysTheStuntAndFireworksThenClearsTheLevel ()
	{
		// At the level-five checkpoint, the fireworks start by 0.6 s. By 2.6 s the level-clear
		// panel shows a score of 3000 and level 6 is unlocked. Time stops by 3.9 s.
		Race (level: 5);
		Run ("trigger player checkPoint");
		Assert.True (playerBikeControls.levelClear && playerBikeControls.disableControls);
		Assert.True (Playing ("fatguy", "stunt2") && Playing ("mainCamera", "levelClearAnim"));
		Assert.True (Active ("pickedEffect") && !Active ("gamePlayPanel"));
		Run ("wait 0.6");
		Assert.True (Active ("fireworks") && Active ("firework2"));
		Run ("wait 2");
		Assert.True (Active ("levelClearPanel") && Active ("statsPanel"));
		Assert.Equal ("true", PlayerPrefs.GetString ("level6Unlocked"));
		Assert.Equal (3000, playerBikeControls.score);
		Assert.True (Reported ("showUnityAdmob"));
		Run ("wait 1.3");
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void NextReplayAndMenuBankTheScoreOnceAndLeave ()
	{
		Race (level: 2);
		// Clearing level two is worth 1500 cash, and replay banks it. Next banks another 1500,
		// moves to level 3 and loads the shop with level selection open.
		Run ("press - GUIManager levelClearFtn", "press - GUIManager restertFtn", "wait 0.04");
		Assert.Equal ("gamePlay", Application.loadedLevelName);
		Assert.Equal (1500, PlayerPrefs.GetInt ("cash"));
		Run ("wait 2.1", "press - GUIManager levelClearFtn", "press - GUIManager nextFtn", "wait 0.04");
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (3000, PlayerPrefs.GetInt ("cash"));
		Assert.True (Active ("nextPanel"));
		Assert.InRange (Fill ("loadingBarFG"), 0.1f, 0.9f);
		Run ("wait 0.2");
		Assert.True (Application.loadedLevelName == "shop" && Active ("levelSelectionPanel"));
		// Pressing the menu button in a fresh race that was not cleared leaves cash at 3000 and
		// opens the shop without level selection.
		Race (level: 2);
		Run ("press - GUIManager menuFtn", "wait 0.04");
		Assert.True (Application.loadedLevelName == "shop" && !Active ("levelSelectionPanel"));
		Assert.Equal (3000, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void SkateJumpsSlidesAndStuntsAndTheBicyclePlaysItsAnimations ()
	{
		Race (vehicles: 2);
		Run ("wait 19.5");
		Assert.True (Playing ("skaterModel", "stunt") || Playing ("skaterModel", "stunt2"));
		// A jump raises the collider centre to 2. A slide lowers it to 0.66, and 1 s later it
		// stands at 1.21.
		Run ("key W", "wait 0.5");
		Assert.True (Playing ("skaterModel", "jumpStartAnim") && Obj ("skater").transform.localPosition.y > 0.5f);
		Assert.Equal (2, Get<BoxCollider> ("player").center.y);
		Run ("wait 1.5", "swipe down", "wait 0.1");
		Assert.True (Playing ("skaterModel", "slideStartAnim"));
		Assert.Equal (0.66f, Get<BoxCollider> ("player").center.y, 3);
		Run ("wait 1");
		Assert.Equal (1.21f, Get<BoxCollider> ("player").center.y, 3);
		Race (vehicles: 3);
		Run ("trigger player rampenter");
		Assert.True (Playing ("cyclistModel", "rampAnim"));
		Run ("press - cyclist deathFtn");
		Assert.True (playerBikeControls.isdead && Playing ("cyclistModel", "deathAnim"));
	}

	[Fact]
	public void PoliceCarKeepsThePlayersLaneAndCatchesUp ()
	{
		PlayerPrefs.SetInt ("Level", 1);
		PlayerPrefs.SetInt ("vehicles", 4);
		Load ("gamePlay");
		// The scene is loaded without Race, so the start animation is still running and the police
		// car is still active. The car takes the player's lane x of 3.25 and ends up within 0.3 to
		// 0.7 of the player's placed z of 100.
		Get<Rigidbody> ("player").velocity = new Vector3 (0, 0, 20);
		Run ("place player 3.25 0.01 100", "wait 0.5");
		Assert.Equal (3.25f, Obj ("policeCar").transform.position.x);
		Assert.InRange (Z ("policeCar"), 100.3f, 100.7f);
	}

	[Fact]
	public void HelpersPinEffectsSizeCarCollidersAndCreepRampsAndTriggers ()
	{
		Race ();
		// Car colliders are 5 deep, and the magnet effect sits exactly on the player. In one
		// second the ramp moves 5 forward and the reset trigger moves 10.
		Assert.Equal (5, Get<BoxCollider> ("car1").size.z);
		Run ("trigger magnetPickup player", "place player 3.25 0.01 320", "wait 0.04");
		Assert.Equal (Obj ("player").transform.position, Obj ("magnetEffect").transform.position);
		float ramp = Z ("ramp1"), trigger = Obj ("resetTrigger").transform.localPosition.z;
		Run ("wait 1");
		Assert.Equal (ramp + 5, Z ("ramp1"), 1);
		Assert.Equal (trigger + 10, Obj ("resetTrigger").transform.localPosition.z, 1);
	}

	[Fact]
	public void TheThirdReviveWithoutLivesOffersTheStore ()
	{
		Race (life: 0);
		// With no lives, the first two revives offer a video. The third sets reviveCounter to 3
		// and offers the in-app store instead.
		Run ("press - GUIManager revivalScript.reviveFtn", "press - GUIManager revivalScript.reviveFtn");
		Assert.True (Active ("videoPanel") && !Active ("inappPanel"));
		Run ("press - GUIManager revivalScript.reviveFtn");
		Assert.Equal (3, revivalScript.reviveCounter);
		Assert.True (Active ("inappPanel") && !Active ("videoPanel") && Active ("bundlePanel"));
	}

	[Fact]
	public void AnEmptyReviveBarEndsTheGame ()
	{
		Race ();
		// A crash opens the revive panel 3 s later.
		Run ("press - player collisionFtn", "wait 3.1");
		Assert.True (Active ("revivePanel"));
		// Five seconds into the revive panel the bar is about half full, and after about 10 s it
		// ends the game.
		Run ("wait 5");
		Assert.InRange (Fill ("fillBarFG"), 0.4f, 0.6f);
		Assert.False (Active ("gameOverPanel"));
		Run ("wait 5.1");
		Assert.True (Active ("gameOverPanel") && !Active ("revivePanel"));
		Assert.Equal ("GameOver", playerBikeControls.gameMode);
	}

	[Fact]
	public void AHitWithTheShieldOnUsesTheShieldAndKeepsThePower ()
	{
		Race ();
		Run ("trigger shieldPickup player");
		Assert.True (playerBikeControls.shieldOn);
		// The hit uses up the shield, so power stays at 40 while the car is still knocked aside.
		Run ("hit player car1", "wait 0.2");
		Assert.False (playerBikeControls.shieldOn);
		Assert.Equal (40, playerBikeControls.currentPower);
		Assert.NotEqual (-3.5f, Obj ("car1").transform.localPosition.x);
	}

	[Fact]
	public void ASecondHurdleKeepsThePowerToRestoreAndAShieldHitLeavesTheRestoreAlone ()
	{
		Race (vehicles: 2);
		// Hitting a second hurdle during the first slowdown still ends with power back at 40. A
		// car hit taken with a shield, during a slowdown already under way, also leaves that
		// restore to 40 in place.
		Run ("hit player hurdle1", "wait 1", "hit player hurdle2", "wait 1.6");
		Assert.Equal (40, playerBikeControls.currentPower);
		Run ("hit player car1", "wait 1", "trigger shieldPickup player", "hit player car2", "wait 1.6");
		Assert.Equal (40, playerBikeControls.currentPower);
	}

	[Fact]
	public void BackToBackHitsExtendOneSlowdown ()
	{
		Race ();
		// A second hit 2 s into the first slowdown extends it. Power is still 20 at 4 s and back
		// at 40 by 4.6 s.
		Run ("hit player car1", "wait 2", "hit player car2", "wait 2");
		Assert.Equal (20, playerBikeControls.currentPower);
		Run ("wait 0.6");
		Assert.Equal (40, playerBikeControls.currentPower);
	}

	[Fact]
	public void TrafficJumpsFartherForVehiclesBelowThree ()
	{
		Race (vehicles: 2);
		// With vehicles below three, the reset sends traffic to 1900 rather than 1590. After
		// vehicles is set to 3, the next reset lands at 3290, which is 1390 further on.
		Run ("trigger resetTrigger player");
		Assert.Equal (1900, Z ("traffic1"), 1);
		PlayerPrefs.SetInt ("vehicles", 3);
		Run ("wait 3.1", "trigger resetTrigger player");
		Assert.Equal (3290, Z ("traffic1"), 1);
	}

	[Fact]
	public void NextOnLevelTenStaysOnLevelTen ()
	{
		Race (level: 10);
		Run ("press - GUIManager nextFtn");
		Assert.Equal (10, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void LevelClearPaysTheLevelsBonusAndUnlocksTracksAtFourAndSeven ()
	{
		// Clearing level four sets the score to 2500 and unlocks level 5 and the desert track. The
		// forest key stays unset, so it reads as an empty string, until a level-seven clear sets
		// it and raises the score to 6500.
		Race (level: 4);
		Run ("press - GUIManager levelClearFtn");
		Assert.Equal (2500, playerBikeControls.score);
		Assert.Equal ("true", PlayerPrefs.GetString ("level5Unlocked"));
		Assert.Equal ("true", PlayerPrefs.GetString ("desertUnlocked"));
		Assert.Equal ("", PlayerPrefs.GetString ("forestUnlocked"));
		PlayerPrefs.SetInt ("Level", 7);
		Run ("press - GUIManager levelClearFtn");
		Assert.Equal (6500, playerBikeControls.score);
		Assert.Equal ("true", PlayerPrefs.GetString ("forestUnlocked"));
	}
}
