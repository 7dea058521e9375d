/*
 * The shop scene: vehicle, level and track selection with the level buttons and track panels.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Shop ()
	{
		GameObject gui = Obj ("GUIManager");
		gui.Add<AudioSource> ();
		shopManager shop = gui.Add<shopManager> ();
		Obj ("bgMusic").Add<AudioSource> ();
		foreach (string name in new[] { "bikeSelectionPanel", "vehiclePanel", "trackSelectionPanel", "nextEnvBtn" }) Obj (name).Add<Animation> ();
		// The previous-track button starts inactive, while the next-track button is shown.
		Obj ("prevEnvBtn", null, false);
		Obj ("playBtn").Add<Image> ();
		GameObject mission = Obj ("missionPanel", null, false);
		mission.Add<Image> ();
		mission.Add<Animation> ();
		Obj ("loadingBarFG").Add<Image> ().fillAmount = 0;

		GameObject levels = Obj ("levelSelectionPanel", null, false);
		levels.Add<Animation> ();
		// There are ten level buttons, level1 to level10, each with a lock child; glowLevel[i - 1]
		// holds glow i, so glowLevel[0] is glowLevel1, and every glow starts inactive.
		shop.glowLevel = new GameObject[10];
		for (int i = 1; i <= 10; i++) {
			GameObject button = Obj ("level" + i, levels);
			button.Add<Image> ();
			button.Add<levelPreferences> ().lockImage = Obj ("lock", button);
			shop.glowLevel[i - 1] = Obj ("glowLevel" + i, levels, false);
		}

		shop.glowEnv = new GameObject[3];
		string[] tracks = { "city", "desert", "forest" };
		for (int i = 0; i < 3; i++) {
			// GameObject.Find reaches the track panel because it was created active above; each
			// track gets a lock and an inactive glow stored at the same index in glowEnv.
			GameObject track = Obj (tracks[i], GameObject.Find ("trackSelectionPanel"));
			track.Add<envPreference> ().lockImage = Obj ("lock", track);
			shop.glowEnv[i] = Obj (tracks[i] + "Glow", track, false);
		}

		Services ();
	}
}
