/*
 * The splash scene and the main menu, built as the engine's scene files would lay them out.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Splash ()
	{
		Obj ("splash").Add<splashManager> ();
		// The loading bar starts empty.
		Obj ("loadingBarFG").Add<Image> ().fillAmount = 0;
		Obj ("carImage").Add<Image> ();
	}

	static void MainMenu ()
	{
		GameObject menu = Obj ("mainMenu");
		menu.Add<AudioSource> ();
		menu.Add<mainMenuManager> ();
		Obj ("bgMusic").Add<AudioSource> ();
		foreach (string name in new[] { "title", "menuPanel", "barPanel" }) Obj (name).Add<Animation> ();
		Obj ("loadingBarFG").Add<Image> ().fillAmount = 0;

		GameObject sounds = Obj ("sounds");
		sounds.Add<AudioSource> ();
		soundsManager soundScript = sounds.Add<soundsManager> ();
		// The sound objects come in the order traffic, then engine, and each gets its own
		// AudioSource on the next line.
		soundScript.soundObjects = new[] { Obj ("traffic sound", sounds).transform, Obj ("engine sound", sounds).transform };
		foreach (Transform t in soundScript.soundObjects) t.gameObject.Add<AudioSource> ();

		menuVehicleManager vehicles = Obj ("menuVehicles").Add<menuVehicleManager> ();
		// The menu vehicles all start inactive, in the order bike, skate, cycle.
		vehicles.vehicles = new[] { Obj ("menuBike", null, false), Obj ("menuSkate", null, false), Obj ("menuCycle", null, false) };
		rotatemenuWheel wheels = Obj ("menuWheels").Add<rotatemenuWheel> ();
		wheels.wheelF = Obj ("wheelF").transform;
		wheels.wheelR = Obj ("wheelR").transform;

		GameObject ads = Obj ("ads");
		ads.Add<adInitialize> ();
		ads.Add<fetchAds> ();
		Obj ("banner").Add<bannerManager> ();

		GameObject chest = Obj ("treasure");
		chest.Add<Animation> ();
		treasureManager treasure = chest.Add<treasureManager> ();
		// Each reward object gets an Animation, and the array holds their transforms in coin, gem,
		// ticket order.
		treasure.reward = new[] { Obj ("coinReward"), Obj ("gemReward"), Obj ("ticketReward") }.Map (o => o.Add<Animation> ().transform);
		// The spin wheel sits under an inactive object, so it starts hidden; the Image added to it
		// is also the spin script's image.
		GameObject spinObject = Obj ("spinGameObject", null, false);
		spinObject.Add<Animation> ();
		GameObject wheel = Obj ("spinWheel", spinObject);
		spinAnimation spin = wheel.Add<spinAnimation> ();
		spin.spin = wheel.Add<Image> ();
		spin.sprites = new[] { Art<Sprite> ("spin1"), Art<Sprite> ("spin2"), Art<Sprite> ("spin3") };

		Services ();
	}

	/// <summary>The in-app and video objects that searchInAPP and rewardedVideo find by name.</summary>
	static void Services ()
	{
		// All three service scripts share one object named InApp.
		GameObject inApp = Obj ("InApp");
		inApp.Add<InAppMenu> ();
		inApp.Add<rewardedVideo> ();
		inApp.Add<searchInAPP> ();
		Obj ("videoUnavaialble").Add<videoUnavailbleScript> ();
	}

	/// <summary>
	/// ConvertAll keeps the length and order of the input.
	/// </summary>
	static TOut[] Map<TIn, TOut> (this TIn[] items, System.Func<TIn, TOut> pick) { return System.Array.ConvertAll (items, x => pick (x)); }
}
