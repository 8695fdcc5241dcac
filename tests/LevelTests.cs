/*
 * Lays out levels with Program.Layout, runs them through the stub frame loop, and checks what the
 * level, its enemy cars, the control buttons and the ad manager do. Engine, Time and the
 * ConsoliAds and RTBServer singletons are static, so tests are kept from running in parallel. Each
 * Start clears the frame loop first, but that does not reset the ad singletons.
 */
using System;
using System.Collections.Generic;
using ConsoliAdsUnity;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	/// <summary>
	/// Lays out a level with the given enemy count and runs one frame, so Awake and Start have run.
	/// With zero enemies the car phase is expected to start at once, as the next two tests assert.
	/// </summary>
	static LevelController Start(bool mode2, int enemies = 3)
	{
		var level = Program.Layout(mode2);
		level.totalEnemies = enemies;
		Engine.Run(Time.deltaTime);
		return level;
	}

	[Fact]
	public void LevelStartsInItsMode()
	{
		var foot = Start(false);
		var player = foot.fpsComplete.transform.GetChild(0);
		Assert.True(foot.fpsComplete.activeSelf && foot.fpsButtons.activeSelf && !foot.mapComplete.activeSelf);
		// Quaternion and Vector3 are record structs, so these compare the pose by value.
		Assert.Equal(foot.spawnpos.transform.rotation, player.rotation);
		Assert.Equal(foot.spawnpos.transform.position, player.position);
		var bike = Start(true);
		Assert.True(bike.bikeComplete.activeSelf && bike.bikeCamera.activeSelf && bike.bikeButtons.activeSelf && bike.mapComplete.activeSelf && !bike.fpsButtons.activeSelf);
	}

	[Fact]
	public void CarPhaseEnablesCarsThenSwapsToTheBike()
	{
		var level = Start(false, 0);
		foreach (var car in level.enemyCar)
			Assert.True(car.GetComponent<NavMeshAgent>().enabled && car.GetComponent<EnemyCarAI>().enabled
				&& car.GetComponent<TireRotationScript>().enabled && car.GetComponent<EnemyDamage>().enabled);
		// 3.5 s is 112 frames; by then the bike child is expected on and the foot player off.
		Engine.Run(3.5f);
		Assert.True(level.transform.GetChild(0).gameObject.activeSelf && !level.fpsComplete.activeSelf);
		Engine.Run(4);
		var dialogs = level.GameplayScript.GetComponent<Gameplay_Script_Handler>();
		Assert.True(dialogs.objectiveDailoug.activeSelf && level.bikeButtons.activeSelf && level.mapComplete.activeSelf);
		Assert.Equal(level.customObjective, dialogs.objectiveText.text);
	}

	[Fact]
	public void UpdateShowsEnemiesAndStartsTheCarPhaseOnce()
	{
		var level = Start(false, 0);
		level.enemyActivation = true;
		var damage = level.enemyCar[0].GetComponent<EnemyDamage>();
		damage.enabled = false;
		Engine.Run(1);
		// Enemies are shown, and the damage component switched off after the first frame stays
		// off, so the car phase is not started a second time.
		Assert.True(level.enemiesObject.activeSelf && !damage.enabled);
	}

	[Fact]
	public void ParkingLeavesTheBike()
	{
		var level = Start(true);
		level.is_Parking();
		Assert.False(level.bikeCamera.activeSelf || level.bikeComplete.activeSelf || level.bikeButtons.activeSelf || !level.fpsButtons.activeSelf);
	}

	[Fact]
	public void ChasingAllCarsCompletesTheLevel()
	{
		var level = Start(false);
		var complete = level.GameplayScript.GetComponent<Gameplay_Script_Handler>().levelCompleteDailoug;
		level.enemyCarChased();
		Assert.Equal("Chase The Other Car.", level.tutorialTexts.GetComponent<Text>().text);
		// 1.4 s rounds to 45 frames and 0.2 s to 6 more, so the text must still be up at 1.40625 s
		// and gone by 1.59375 s.
		Engine.Run(1.4f);
		Assert.True(level.tutorialTexts.activeSelf && !complete.activeSelf);
		Engine.Run(0.2f);
		Assert.False(level.tutorialTexts.activeSelf);
		level.enemyCarChased();
		Assert.True(complete.activeSelf);
	}

	[Fact]
	public void EnemyCarDrivesItsWaypointsInOrderFasterAtEach()
	{
		var car = Start(false, 0).enemyCar[0];
		var ai = car.GetComponent<EnemyCarAI>();
		var agent = car.GetComponent<NavMeshAgent>();
		var reached = new List<int>();
		// Steps one frame at a time until four speed changes or 60 s. At each change it records
		// which waypoint lies within 4 units, or -1 for none.
		for (float speed = agent.speed; reached.Count < 4 && Time.time < 60; Engine.Run(Time.deltaTime))
			if (agent.speed != speed)
			{
				// Arguments are evaluated left to right, so the expected value uses the old speed
				// before the assignment stores the new one; compared to three decimals.
				Assert.Equal(speed + ai.increaseSpeed, speed = agent.speed, 3);
				reached.Add(Array.FindIndex(ai.Positions, p => Vector3.Distance(p.position, car.transform.position) < 4));
			}
		Assert.Equal(new[] { 0, 1, 2, 0 }, reached);
	}

	[Fact]
	public void ControlButtonTurnsOverASecondAndBack()
	{
		var buttons = Start(false).gameObject.AddComponent<carcontrolbuttonsanim>();
		var race = new GameObject("Race");
		buttons.racedown(race);
		Engine.Run(0.5f);
		// 0.5 s is 16 frames, half of the one-second turn to 45 degrees.
		Assert.Equal(22.5f, race.transform.eulerAngles.x);
		Engine.Run(0.5f);
		Assert.Equal(45f, race.transform.eulerAngles.x);
		buttons.raceup(race);
		Engine.Run(1);
		Assert.Equal(0f, race.transform.eulerAngles.x);
	}

	[Fact]
	public void AdRequestAnswersReachConsoliAds()
	{
		var rtb = new RTBManager(2);
		var winner = new CAScene();
		rtb.LoadAdNetworkFromAPI(0, 11, RequestedAdType.InterstitialAd, true, true);
		RTBServer.Answer(winner);
		Assert.Same(winner, ConsoliAds.Instance.Scenes[0]);
		rtb.LoadAdNetworkFromAPI(1, 12, RequestedAdType.RewardedVideo, true, true);
		RTBServer.Answer(null);
		// A request still in flight ignores a new one for its scene.
		rtb.LoadAdNetworkFromAPI(0, 11, RequestedAdType.InterstitialAd, true, true);
		rtb.LoadAdNetworkFromAPI(0, 11, RequestedAdType.InterstitialAd, true, true);
		// The two earlier requests were answered and dequeued, so a single entry means only the
		// first of the two new calls was queued.
		Assert.Single(RTBServer.Requests);
		RTBServer.Answer(null);
		// Failures are listed in the order answered: the rewarded video's scene 1, then scene 0.
		Assert.Equal(new[] { 1, 0 }, ConsoliAds.Instance.Failed);
	}
}
