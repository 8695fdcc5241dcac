// Plays the engine's part: lays out one level as a scene would hold it, runs frames and prints
// what the level shows.
using System;
using System.Linq;
using ConsoliAdsUnity;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Objects start inactive unless active is passed, so parts left off here come on only when the
	/// level's own code turns them on.
	/// </summary>
	static GameObject Make(string name, bool active = false, GameObject parent = null, Vector3 at = default)
	{
		var o = new GameObject(name);
		o.SetActive(active);
		// Children are recorded in the order made, which the GetChild(0) reads below and in the
		// tests rely on.
		o.transform.SetParent(parent?.transform);
		o.transform.position = at;
		return o;
	}

	// Lays out a new level, on foot or, with mode2, on the bike.
	public static LevelController Layout(bool mode2)
	{
		// Empties the frame loop's behaviour and coroutine lists and resets Time.time, so
		// behaviours from a level laid out earlier are not run again.
		Engine.Clear();
		var level = Make("Level", true).AddComponent<LevelController>();
		level.mode2 = mode2;
		// Made first under Level, so level.transform.GetChild(0) is the bike.
		Make("Bike", false, level.gameObject);
		level.fpsComplete = Make("FPS");
		Make("Player", true, level.fpsComplete);
		// The test LevelStartsInItsMode expects the player to take exactly this position and
		// 90-degree turn.
		level.spawnpos = Make("Spawn", true, null, new Vector3(5, 0, 5));
		level.spawnpos.transform.eulerAngles = new Vector3(0, 90, 0);
		level.fpsButtons = Make("FPS Buttons");
		level.bikeButtons = Make("Bike Buttons");
		level.bikeCamera = Make("Bike Camera");
		level.mapComplete = Make("Map");
		level.bikeComplete = Make("Bike Complete");
		level.carCam = Make("Car Camera");
		level.enemiesObject = Make("Foot Enemies");
		(level.blackEffect = Make("Black Effect", true)).AddComponent<Animator>();
		(level.tutorialTexts = Make("Tutorial Text")).AddComponent<Text>();
		var dialogs = Make("Gameplay", true).AddComponent<Gameplay_Script_Handler>();
		dialogs.objectiveDailoug = Make("Objective");
		dialogs.objectiveText = dialogs.objectiveDailoug.AddComponent<Text>();
		dialogs.levelCompleteDailoug = Make("Level Complete");
		level.GameplayScript = dialogs.gameObject;
		// Each car's agent, AI, tire and damage components start off; the car phase is expected to
		// enable all four.
		level.enemyCar = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			float x = 100 * i;
			var car = level.enemyCar[i] = Make("Car " + i, true, null, new Vector3(x, 0, 0));
			car.AddComponent<NavMeshAgent>().enabled = false;
			var ai = car.AddComponent<EnemyCarAI>();
			ai.enabled = false;
			// Each car's three waypoints are the other corners of a 30-unit square from its start:
			// car 1 at (100, 0, 0) gets (100, 0, 30), (130, 0, 30) and (130, 0, 0).
			ai.Positions = new[] { new Vector3(x, 0, 30), new Vector3(x + 30, 0, 30), new Vector3(x + 30, 0, 0) }
				.Select(p => Make("Waypoint", true, null, p).transform).ToArray();
			car.AddComponent<TireRotationScript>().enabled = false;
			car.AddComponent<EnemyDamage>().enabled = false;
		}
		level.totalEnemies = 3;
		// Matches the two cars: the second enemyCarChased call is expected to show the
		// level-complete dialog.
		level.totalEnemyCars = 2;
		level.customObjective = "Chase the enemy cars.";
		return level;
	}

	/// <summary>
	/// Gives each object's own flag only, e.g. "Map off, Bike Buttons on".
	/// </summary>
	static string On(params GameObject[] objects) => string.Join(", ", objects.Select(o => o.name + (o.activeSelf ? " on" : " off")));

	public static void Main()
	{
		var level = Layout(false);
		level.enemyActivation = true;
		Engine.Run(Time.deltaTime);
		var player = level.fpsComplete.transform.GetChild(0);
		Console.WriteLine($"1. Player at {player.position} {player.eulerAngles}, {On(level.fpsButtons, level.bikeButtons, level.mapComplete, level.enemiesObject)}");
		// Lowers the static count by one per printed line, running one frame after each; a count
		// already at zero skips the loop.
		for (; GameConstants.totalEnemies > 0; Engine.Run(Time.deltaTime))
			Console.WriteLine($"2. Enemies left: {--GameConstants.totalEnemies}");
		var car = level.enemyCar[0];
		Console.WriteLine($"   Car agent {car.GetComponent<NavMeshAgent>().enabled}, AI {car.GetComponent<EnemyCarAI>().enabled}, tires {car.GetComponent<TireRotationScript>().enabled}, damage {car.GetComponent<EnemyDamage>().enabled}");
		var dialogs = level.GameplayScript.GetComponent<Gameplay_Script_Handler>();
		// Seven 32-frame steps cover the swap to the bike, expected by 3.5 s, and the objective
		// dialog, expected by 7.5 s.
		for (int second = 1; second <= 7; second++)
		{
			Engine.Run(1);
			Console.WriteLine($"   {second} s: fade {level.blackEffect.GetComponent<Animator>().GetBool("check")}, {On(level.transform.GetChild(0).gameObject, level.fpsComplete, dialogs.objectiveDailoug, level.bikeButtons, level.mapComplete)} \"{dialogs.objectiveText.text}\"");
		}
		Engine.Run(3);
		Console.WriteLine($"3. Car 0 at {car.transform.position}, speed {car.GetComponent<NavMeshAgent>().speed:F1}");

		level.enemyCarChased();
		Console.WriteLine($"4. Chased: \"{level.tutorialTexts.GetComponent<Text>().text}\" {On(level.tutorialTexts)}");
		// 1.5 s lies between the test's 1.4 s check, text still on, and its 1.6 s check, text off.
		Engine.Run(1.5f);
		Console.WriteLine($"   1.5 s: {On(level.tutorialTexts)}");
		level.enemyCarChased();
		Console.WriteLine($"   All chased: {On(dialogs.levelCompleteDailoug)}");
		level.is_Parking();
		Console.WriteLine($"5. Parked: {On(level.bikeComplete, level.bikeButtons, level.fpsButtons)}");

		var buttons = level.gameObject.AddComponent<carcontrolbuttonsanim>();
		var race = Make("Race", true);
		buttons.racedown(race);
		// Pressed for the first two half-second steps, which the test expects to turn x to 22.5
		// and then 45. It is released after the second print.
		for (int step = 1; step <= 4; step++)
		{
			Engine.Run(0.5f);
			Console.WriteLine($"6. Race button {(step < 3 ? "pressed" : "released")}: x {race.transform.eulerAngles.x}");
			if (step == 2) buttons.raceup(race);
		}

		// Requests wait in RTBServer until answered, and each Answer settles the oldest, so the
		// call order below matters.
		var rtb = new RTBManager(2);
		var winner = new CAScene();
		rtb.LoadAdNetworkFromAPI(0, 11, RequestedAdType.InterstitialAd, true, true);
		RTBServer.Answer(winner);
		Console.WriteLine($"7. Interstitial won: at scene 0 {ConsoliAds.Instance.Scenes[0] == winner}");
		rtb.LoadAdNetworkFromAPI(1, 12, RequestedAdType.RewardedVideo, true, true);
		// A null answer is no bid, which should put scene 1 on the failed list.
		RTBServer.Answer(null);
		Console.WriteLine($"   Rewarded video, no bid: scene 1 failed {ConsoliAds.Instance.Failed.Contains(1)}");
	}
}
