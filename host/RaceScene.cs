// The race scene's builder (ingameScene): the player car, the race camera, the HUD, the track, the
// traffic manager, coins, power-ups, achievements, the boss, the cop, combos, effects, the sound
// objects and the AI car, with the references the race scripts dereference.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterRace ()
	{
		EngineHost.RegisterScene ("ingameScene", RaceScene);
	}

	static void RaceScene ()
	{
		playerCarScript player = Add<playerCarScript> ("Player", "Player");
		cameraScript raceCamera = Add<cameraScript> ("raceCamera", "MainCamera");
		raceCamera.gameObject.AddComponent<Camera> ();
		raceCamera.target = player.transform;
		ingameHud hud = Add<ingameHud> ("ingamehud", "ingamehud");
		hud.progressBar = Prefab<progressBarScript> ("progressBar").gameObject;
		tracklayoutScript track = Add<tracklayoutScript> ("tracklayout", "tracklayout");
		obstacleCarsModScript traffic = Add<obstacleCarsModScript> ("obstaclecarMod", "obstaclecarMod");
		traffic.gameObject.AddComponent<ob_car_progression_script> ();
		traffic.obstacleCar = Prefab<obstacleCarObjects> ("obstacleCar").gameObject;
		Add<coinsScript> ("coinsMod", "coinsMod");
		AddWithAudio<powerupsScript> ("powerupsMod", "powerupsMod");
		AddWithAudio<achvScript> ("achvMod", "achvMod").dataFile = Data ("achievements");
		bosscarScript boss = AddWithAudio<bosscarScript> ("bossObj", "bossObj");
		boss.obstacleCarModRef = traffic.gameObject;
		boss.trackLayoutObjRef = track.gameObject;
		Add<copAI> ("copai", "copai");
		AddWithAudio<comboScript> ("combo", "combo");
		Add<gameFXScript> ("gameparticlefx", "gameparticlefx");
		foreach (string sound in new string[] { "carhitsound", "carenginesound", "coinpickupsound", "frenzychargeup", "frenzystartsound" }) {
			GameObject go = new GameObject (sound);
			go.tag = sound;
			go.AddComponent<AudioSource> ();
		}
		Add<aiCarModuleScript> ("aiCarModule").aiCar = Prefab<aiCarScript> ("aiCar").gameObject;
	}
}
