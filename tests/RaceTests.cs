/*
 * Checks a race from its start: the start animation, the level setup chosen by Level, vehicles and
 * vehicleName, and the HUD values for distance, timer and torque. It also covers lane changes from
 * held buttons, pickups and boost, and buying inside a race. Some tests load the scene directly
 * instead of calling Race, so that the start animation and the state during it can be seen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	static float X { get { return Obj ("player").transform.position.x; } }

	[Fact]
	public void LevelStartPlaysTheStartAnimationThenOpensTheControls ()
	{
		// Level 7 on the bike gives a far clip plane of 225, track 1 with both city pieces and no
		// forest, a checkpoint at z 9100, four cars, 1:57 on the clock and power 44.
		PlayerPrefs.SetInt ("Level", 7);
		PlayerPrefs.SetInt ("vehicles", 4);
		PlayerPrefs.SetString ("vehicleName", "red");
		Load ("gamePlay");
		Animation start = Get<Animation> ("childPlayer");
		Assert.True (start.IsPlaying ("start left") || start.IsPlaying ("start right"));
		Assert.True (playerBikeControls.disableControls);
		Assert.True (Active ("policeCar"));
		Run ("wait 2.1");
		Assert.False (playerBikeControls.disableControls);
		Assert.False (Active ("policeCar"));
		Assert.True (Active ("gamePlayPanel"));
		Assert.Equal (225, Get<Camera> ("mainCamera").farClipPlane);
		Assert.Equal (1, PlayerPrefs.GetInt ("tracks"));
		Assert.True (Active ("city1 track") && Active ("city2 track"));
		Assert.Null (GameObject.Find ("forest1 track"));
		Assert.Equal (9100, Obj ("checkPoint").transform.position.z);
		Assert.True (Active ("car3") && Active ("car4"));
		Assert.Equal ("01 : 57", TextOf ("timerUI"));
		Assert.Equal (44, playerBikeControls.currentPower);
		Assert.False (Active ("rewardImage"));
	}

	[Fact]
	public void LevelFiveOffersTheVehiclesReward ()
	{
		// Level 5 with vehicles 3 offers the skate with its reward sprite and effect, uses track
		// 0, and shows 2:07 after 2.1 s.
		Race (5, 3);
		Assert.True (Active ("skate pickup"));
		Assert.False (Active ("bicycle pickup"));
		Assert.Equal ("skate reward", Get<Image> ("rewardImage").sprite.name);
		Assert.True (rewardManagement.showRewardEffect);
		Assert.True (Active ("rewardEffect"));
		Assert.Equal (0, PlayerPrefs.GetInt ("tracks"));
		Assert.Equal ("02 : 07", TextOf ("timerUI"));
	}

	[Fact]
	public void HudFollowsThePlayerTimerAndTorque ()
	{
		PlayerPrefs.SetInt ("Level", 1);
		PlayerPrefs.SetInt ("vehicles", 4);
		Load ("gamePlay");
		Assert.Equal (1.15f, Get<AudioSource> ("heavybikeSound").pitch);
		// At z 1100 the HUD shows 1000 and the bar stands at 950/2925. Worked example: 2.12 s into
		// the 50 s clock leaves 47.88 s, shown as 47 and filled to 47.9/50 to two places. The
		// engine pitch rises from 1.15 to 1.5.
		Run ("wait 2.1", "place player 0 0.01 1100", "wait 0.02");
		Assert.Equal ("1000", TextOf ("distanceText"));
		Assert.Equal (950f / 2925, Fill ("positionIndicatorBar"), 3);
		Assert.Equal (40, Get<WheelCollider> ("wheel_r").motorTorque);
		Assert.Equal (1.5f, Get<AudioSource> ("heavybikeSound").pitch);
		Assert.Equal ("00 : 47", TextOf ("timerUI"));
		Assert.Equal (47.9f / 50, Fill ("timerFG"), 2);
		Assert.Equal (new Color (0, 1, 0), Get<Text> ("timerUI").color);
		// With about 9.4 s left, the warning sound plays while the text is still green. With about
		// 6.4 s left, the text is red and the timer image animates.
		Run ("wait 38.5");
		Assert.True (Active ("timerSound"));
		Assert.Equal (new Color (0, 1, 0), Get<Text> ("timerUI").color);
		Run ("wait 3");
		Assert.Equal (new Color (1, 0, 0), Get<Text> ("timerUI").color);
		Assert.True (Get<Animation> ("timerImage").IsPlaying ("timerAnim"));
	}

	[Fact]
	public void HeldLaneButtonsStepLanesUpToTheEdges ()
	{
		PlayerPrefs.SetInt ("Level", 1);
		PlayerPrefs.SetInt ("vehicles", 4);
		Load ("gamePlay");
		// The counter runs from 1 at x -6.5 to 5 at x 6. A held button keeps stepping lanes until
		// it reaches the edge, and the end press stops the hold.
		Run ("press - player rightLaneFtn", "wait 0.5", "press - player rightLaneEndFtn");
		Assert.Equal (3, Get<laneChangeManager> ("player").counter);
		Run ("wait 1.6", "press - player rightLaneFtn", "wait 0.1");
		Assert.Equal (4, Get<laneChangeManager> ("player").counter);
		Run ("wait 0.5", "press - player rightLaneEndFtn", "wait 2");
		Assert.Equal (5, Get<laneChangeManager> ("player").counter);
		Assert.Equal (6, X, 1);
		Run ("press - player leftLaneFtn", "wait 0.1");
		Assert.Equal (4, Get<laneChangeManager> ("player").counter);
		Run ("wait 1", "press - player leftLaneEndFtn", "wait 2");
		Assert.Equal (1, Get<laneChangeManager> ("player").counter);
		Assert.Equal (-6.5f, X, 1);
		Run ("press - player moveRightFtn");
		Assert.True (Get<Animation> ("childPlayer").IsPlaying ("rightToward4"));
	}

	[Fact]
	public void TheLaneChangeAnimationTiltsTheRiderAndItsEndEasesBack ()
	{
		Race ();
		// Five presses build up the tilt. The end press eases yaw and roll back toward upright
		// without reaching it.
		Run ("press - player laneChangeFtn", "press - player laneChangeFtn", "press - player laneChangeFtn", "press - player laneChangeFtn", "press - player laneChangeFtn");
		Vector3 tilt = Obj ("childPlayer").transform.localEulerAngles;
		Assert.True (tilt.y > 5 && tilt.z > 180 && tilt.z < 355);
		Run ("press - player laneChangeEndFtn");
		Vector3 back = Obj ("childPlayer").transform.localEulerAngles;
		Assert.True (back.y > 1 && back.y < tilt.y && back.z > tilt.z && back.z < 359);
	}

	[Fact]
	public void MagnetAndShieldLastFifteenSecondsAndThePickupMovesAhead ()
	{
		Race ();
		Run ("trigger magnetPickup player", "trigger shieldPickup player");
		Assert.True (magnetScript.magnetOn && playerBikeControls.shieldOn);
		Assert.True (Active ("magnetEffect"));
		Run ("wait 0.7");
		// Once picked, the magnet moves to z 600 on one of five lane x values. Both the magnet and
		// the shield have ended by 15.2 s.
		Assert.Equal (600, Obj ("magnetPickup").transform.position.z);
		Assert.Contains (Obj ("magnetPickup").transform.position.x, new[] { -6.09f, -3.25f, 0.16f, 3.13f, 6.02f });
		Run ("wait 14.5");
		Assert.False (magnetScript.magnetOn || playerBikeControls.shieldOn);
		Assert.False (Active ("magnetEffect"));
	}

	[Fact]
	public void ThirdBoostPickupStartsTheBoostUntilTheBarDrains ()
	{
		Race ();
		// The first pickup shows the pick UI for less than 1.6 s and then fills slot 1. The third
		// starts the boost, which gives torque 47 instead of 40 and ends within 8.5 s.
		Run ("trigger boostPickup1 player", "wait 1.4");
		Assert.True (Active ("pickUI"));
		Assert.Equal (100, Obj ("pickUI").transform.localPosition.x, 0);
		Run ("wait 0.2");
		Assert.False (Active ("pickUI"));
		Assert.True (Obj ("boostSlot1").transform.GetChild (0).gameObject.activeSelf);
		Run ("trigger boostPickup2 player");
		Assert.False (playerBikeControls.boostbool);
		Run ("trigger boostPickup3 player", "wait 0.5");
		Assert.True (playerBikeControls.boostbool);
		Assert.True (Active ("boostWaves") && Active ("boostUIEffect"));
		Assert.Equal (47, Get<WheelCollider> ("wheel_r").motorTorque);
		Assert.InRange (Fill ("boostBarFG"), 0.8f, 0.99f);
		Run ("wait 8");
		Assert.False (playerBikeControls.boostbool);
		Assert.False (Active ("boostWaves"));
		Assert.Equal (40, Get<WheelCollider> ("wheel_r").motorTorque);
	}

	[Fact]
	public void BuyingInTheRaceRestartsTheRunOrEndsItWithoutCash ()
	{
		// Buying in the revive state restarts play: 600 - 500 leaves 100, and Life is still 0. A
		// watched video adds no life. With 100 cash the next buy opens the insufficient panel, and
		// game over follows about 2 s later.
		PlayerPrefs.SetInt ("cash", 600);
		Race (life: 0);
		Run ("press - player collisionFtn", "wait 3.6");
		Assert.Equal ("Revive", playerBikeControls.gameMode);
		Run ("press - InApp buyFtn gem,1,500");
		Assert.Equal ("Play", playerBikeControls.gameMode);
		Assert.Equal (100, PlayerPrefs.GetInt ("cash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Life"));
		Run ("press gem InApp mediationVideoFtn", "wait 0.1");
		Assert.True (Reported ("video watched"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Life"));
		Run ("press - InApp buyFtn gem,1,500", "wait 1.9");
		Assert.True (Active ("insufficentCashPanel"));
		Assert.False (Active ("gameOverPanel"));
		Run ("wait 0.2");
		Assert.True (Active ("gameOverPanel"));
		Assert.Equal ("GameOver", playerBikeControls.gameMode);
	}
}
