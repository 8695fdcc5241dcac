// Stands in for the ConsoliAds ad SDK and its RTB ad server: no network, no ads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ConsoliAdsUnity
{
	public enum RequestedAdType { InterstitialAd, RewardedVideo }

	public enum RequestState { Idle, Requested, Completed, Failed }

	public class CAScene { }

	public class RTBScene
	{
		readonly Dictionary<RequestedAdType, RequestState> states = new();
		public event Action<RequestedAdType, int, CAScene, bool> onGetRTBInterstitialSuccess, onGetRTBRewardedVideoSuccess;
		public event Action<RequestedAdType, int> onGetRTBInterstitialFail, onGetRTBRewardedVideoFail;

		public RequestState GetSceneState(RequestedAdType type) => states.GetValueOrDefault(type);

		public void getRTBAdNetwork(int sceneIndex, int sceneID, RequestedAdType type, bool isFirstCall, bool userConsent)
		{
			states[type] = RequestState.Requested;
			bool interstitial = type == RequestedAdType.InterstitialAd;
			RTBServer.Requests.Enqueue(winner =>
			{
				states[type] = winner == null ? RequestState.Failed : RequestState.Completed;
				if (winner == null) (interstitial ? onGetRTBInterstitialFail : onGetRTBRewardedVideoFail)?.Invoke(type, sceneIndex);
				else (interstitial ? onGetRTBInterstitialSuccess : onGetRTBRewardedVideoSuccess)?.Invoke(type, sceneIndex, winner, isFirstCall);
			});
		}
	}

	// Requests wait until the host answers them, oldest first.
	public static class RTBServer
	{
		public static readonly Queue<Action<CAScene>> Requests = new();

		// A null winner is no bid.
		public static void Answer(CAScene winner) => Requests.Dequeue()(winner);
	}

	public class CALogManager
	{
		public static readonly CALogManager Instance = new();
		public void Log(string message) => Debug.Log(message);
	}

	public class ConsoliAds
	{
		public static readonly ConsoliAds Instance = new();
		public readonly Dictionary<int, CAScene> Scenes = new();
		public readonly List<int> Failed = new();

		public void replaceAndLoadRTBAdNetworkInSceneList(RequestedAdType type, int index, CAScene scene, bool isFirstCall) => Scenes[index] = scene;
		public void UpdateSceneFaildForRTB(RequestedAdType type, int index) => Failed.Add(index);
	}
}
