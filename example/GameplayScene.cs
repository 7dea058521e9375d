/*
 * The gameplay scene, used for both "gamePlay" and "gamePlay 1": the player with its riders,
 * cameras and wheels, the checkpoint, traffic and hurdle blocks, a ramp, pickups, walls, tracks,
 * the police car, fireworks and the in-level panels.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Gameplay ()
	{
		// Made first, so any clip field named endAnim that is filled later by name gets this clip
		// with its 0.5-second length rather than the default one second.
		Clip ("endAnim", 0.5f);
		// Traffic cars find the player by its Player tag; it starts at z 100, just above the
		// ground.
		GameObject player = Obj ("player", null, true, "Player").At (0, 0.01f, 100);
		player.Add<Rigidbody> ();
		player.Add<AudioSource> ();
		BoxCollider body = player.Add<BoxCollider> ();
		body.center = new Vector3 (0, 1.21f, 0);
		playerBikeControls controls = player.Add<playerBikeControls> ();
		player.Add<playerCollisionManager> ();
		player.Add<laneChangeManager> ();
		levelManager level = player.Add<levelManager> ();
		// Six inactive tracks named like "forest1 track", kept in the order of the names.
		player.Add<envoirnmentManager> ().totalTracks = new[] { "forest1", "forest2", "city1", "city2", "desert1", "desert2" }.Map (n => Obj (n + " track", null, false));
		player.Add<swipeControls> ();

		GameObject riders = Obj ("childPlayer", player);
		riders.Add<Animation> ();
		controls.tallguy = Obj ("tallguy", riders);
		controls.fatguy = Obj ("fatguy", riders);
		controls.tallguy.Add<Animation> ();
		controls.fatguy.Add<Animation> ();
		// The bike reference is the same object as fatguy, not a separate model.
		controls.bike = controls.fatguy;
		controls.parent = player;
		GameObject skater = Obj ("skater", riders);
		skater.Add<AudioSource> ();
		skateControls skate = skater.Add<skateControls> ();
		skate.child = Obj ("skaterModel", skater).transform;
		// The skater shares the player's body collider rather than having its own.
		skate.boxCol = body;
		// The ragdoll starts inactive at the scene root, not under the rider, with one rigidbody
		// on its spine.
		GameObject ragdoll = Obj ("ragdoll", null, false);
		Obj ("spine", ragdoll).Add<Rigidbody> ();
		skate.ragdoll = ragdoll.transform;
		GameObject cyclist = Obj ("cyclist", riders);
		bicycleControl bicycle = cyclist.Add<bicycleControl> ();
		bicycle.child = Obj ("cyclistModel", cyclist).transform;
		skate.child.gameObject.Add<Animation> ();
		bicycle.child.gameObject.Add<Animation> ();
		// The two wheel colliders sit one unit ahead of and one behind the player's origin.
		Obj ("wheel_F", player).At (0, 0, 1).Add<WheelCollider> ();
		Obj ("wheel_r", player).At (0, 0, -1).Add<WheelCollider> ();

		GameObject cam = Obj ("mainCamera", player, true, "MainCamera").At (0, 3, -6);
		cam.Add<Camera> ();
		cam.Add<Animation> ();
		cam.Add<cameraShake> ().enabled = false;
		cam.Add<camFollow> ();
		// The ramp camera hangs under the player at (4, 2, 10) and is also tagged MainCamera;
		// mainCamera is left empty here, so the fill pass gives it the first Camera found among
		// the scene's objects.
		cam.Add<videoCamScript> ().rampCamera = Obj ("rampCamera", player, true, "MainCamera").At (4, 2, 10).Add<Camera> ();
		// Turned off so only the riding camera renders at the start; the object itself stays
		// active, which lets GameObject.Find reach it.
		GameObject.Find ("rampCamera").GetComponent<Camera> ().enabled = false;

		// Both effects start inactive and are given the player's transform.
		foreach (string name in new[] { "shieldEffect", "magnetEffect" }) Obj (name, null, false).Add<shieldPosition> ().bike = player.transform;

		GameObject checkPoint = Obj ("checkPoint", null, true, "CheckPoint");
		level.checkPointGameObject = checkPoint.transform;
		// The finish target lies 20000 units ahead.
		level.target = Obj ("finishTarget").At (0, 0, 20000).transform;
		// Both spare cars start inactive; car3 is moved into the first traffic block below, while
		// car4 stays at the root without car scripts.
		level.cars = new[] { Obj ("car3", null, false), Obj ("car4", null, false) };
		GameObject fireworks = Obj ("fireworks", null, false);
		fireworks.Add<manageFireWorks> ().fireworks = new[] { Obj ("firework1", fireworks, false), Obj ("firework2", fireworks, false), Obj ("firework3", fireworks, false) };
		fireworks.Add<fireworkInstantaite> ().fireworks = Obj ("fireworkPrefab", null, false);

		startManager start = Obj ("startManager").Add<startManager> ();
		start.startingAnim = new[] { Clip ("start left", 2), Clip ("start right", 2) };
		start.child = riders.transform;
		// The police car starts 10 units behind the player (z 90 against 100).
		start.policeCar = Obj ("policeCar").At (0, 0, 90);
		start.policeCar.Add<policeControl> ();

		GameObject gui = Obj ("GUIManager");
		gui.Add<AudioSource> ();
		gui.Add<GUIManager> ();
		gui.Add<revivalScript> ().enabled = false;
		GameObject timer = Obj ("timer");
		timer.Add<AudioSource> ();
		timerManager timerScript = timer.Add<timerManager> ();
		timerScript.checkPointGameObject = checkPoint;
		timerScript.green = new Color (0, 1, 0);
		timerScript.red = new Color (1, 0, 0);
		// Each bar starts empty.
		foreach (string name in new[] { "loadingBarFG", "boostBarFG", "positionIndicatorBar" }) Obj (name).Add<Image> ().fillAmount = 0;

		rewardManagement rewards = Obj ("rewards").Add<rewardManagement> ();
		GameObject pickups = Obj ("rewardPickups");
		// Pickups and reward sprites line up by index: bicycle, skate, quadbike, car.
		rewards.pickup = new[] { Obj ("bicycle pickup", pickups, false), Obj ("skate pickup", pickups, false), Obj ("quadbike pickup", pickups, false), Obj ("car pickup", pickups, false) };
		rewards.rewards = new[] { Art<Sprite> ("bicycle reward"), Art<Sprite> ("skate reward"), Art<Sprite> ("quadbike reward"), Art<Sprite> ("car reward") };

		GameObject pickUI = Obj ("pickUI", null, false);
		// Each slot is placed 100 units to the right and gets an inactive "fg" child; taking that
		// child's parent puts the slot itself into boostUI.
		pickUI.Add<moveTowardUI> ().boostUI = new[] { "boostSlot1", "boostSlot2", "boostSlot3" }.Map (n => Obj ("fg", Obj (n).At (100, 0, 0), false).transform.parent);
		// The magnet pickup sits at x -3.25, z 300 and the shield at x 3.13, z 350; the three
		// boosts sit at x 0.16 and z 420, 440 and 460 (400 + 20 × i).
		Pickup ("magnetPickup", -3.25f, 300).magnetPickup = true;
		Pickup ("shieldPickup", 3.13f, 350).shieldPickup = true;
		for (int i = 1; i <= 3; i++) Pickup ("boostPickup" + i, 0.16f, 400 + 20 * i).boostPickup = true;

		GameObject traffic = Obj ("traffic1").At (0, 0, 200);
		traffic.Add<resetTraffic> ();
		// The block sits at z 200, and its cars lie on opposite sides of the road: car1 at local z
		// 0, car2 at local z 30.
		Car ("car1", traffic, -3.5f, 0);
		Car ("car2", traffic, 3.25f, 30);
		// TrafficControl reads the resetTraffic script of its direct parent in Start, so car3 is
		// moved into the block before it gets its scripts; it stays inactive and lands at local z
		// 60.
		level.cars[0].transform.SetParent (traffic.transform);
		level.cars[0].At (0, 0, 60);
		Car (level.cars[0]);
		// The reset trigger sits 40 units into the block and points back at the block's
		// resetTraffic script.
		Obj ("resetTrigger", traffic).At (0, 0, 40).Add<resetTrigger> ().parentScript = traffic.GetComponent<resetTraffic> ();

		GameObject hurdles = Obj ("hurdles1").At (0, 0, 600);
		BoxCollider[] hurdleColliders = new BoxCollider[2];
		for (int i = 0; i < 2; i++) {
			// Two hurdles stand at x -3.5 and 3.5 (-3.5 + 7 × i), tagged "hurdles", each with a
			// shadow child.
			GameObject hurdle = Obj ("hurdle" + (i + 1), hurdles, true, "hurdles").At (-3.5f + 7 * i, 0, 0);
			hurdleColliders[i] = hurdle.Add<BoxCollider> ();
			hurdle.Add<hurdleflew> ().waitTime = 1;
			Obj ("shadow", hurdle);
		}
		// The trigger 30 units into the block holds both hurdle colliders.
		Obj ("hurdleTrigger", hurdles).At (0, 0, 30).Add<hurdlesReset> ().siblings = hurdleColliders;

		GameObject ramp = Obj ("ramp1").At (0, 0, 800);
		ramp.Add<rampScript> ();
		// The ramp's targets rise from y 1 at its start to y 3 twenty units on, between the enter
		// point at z -5 and the exit at z 21.
		Obj ("target", ramp).At (0, 1, 0).Add<BoxCollider> ();
		Obj ("target2", ramp).At (0, 3, 20).Add<BoxCollider> ();
		Obj ("rampenter", ramp).At (0, 0, -5);
		Obj ("rampexit", ramp).At (0, 3, 21);
		// ramps1 and ramps3 get the same one-element array, so a change to one shows in the other.
		controls.ramps1 = controls.ramps3 = new[] { ramp.transform };

		// The side walls stand 9 units to either side of the center line.
		Obj ("leftSide").At (-9, 0, 0);
		Obj ("rightSide").At (9, 0, 0);
		// envTrigger sits 1500 units ahead.
		Obj ("envTrigger").At (0, 0, 1500);

		Services ();
	}

	static magnetScript Pickup (string name, float x, float z)
	{
		GameObject pickup = Obj (name).At (x, 0, z);
		pickup.Add<BoxCollider> ();
		magnetScript script = pickup.Add<magnetScript> ();
		// Every pickup gets a distance of 300; the caller sets which kind it is.
		script.distance = 300;
		return script;
	}

	static void Car (string name, GameObject block, float x, float z)
	{
		GameObject car = Obj (name, block).At (x, 0, z);
		Car (car);
	}

	/// <summary>A traffic car: its hit effect first, then a body whose side collider sits two levels down.</summary>
	static void Car (GameObject car)
	{
		// The Cars tag goes on both the car and its side part.
		car.tag = "Cars";
		// The car's collider script gets the car's own box collider.
		car.Add<carColliderScript> ().boxCol = car.Add<BoxCollider> ();
		// The hit effect starts inactive as a direct child of the car.
		car.Add<TrafficControl> ().hitEffect = Obj ("hitEffect", car, false);
		// The side part is named after the car, for example car1Side, and sits under a body object
		// with its own collider.
		Obj (car.name + "Side", Obj ("body", car), true, "Cars").Add<BoxCollider> ();
	}
}
