/*
 * RTBManager keeps one RTBScene per scene index, all created in the constructor, and passes ad
 * network requests to the scene at the given index. Results come back through that scene's success
 * and failure events. They are handed to ConsoliAds.Instance, which replaces the ad network in its
 * scene list or records the failure.
 */
using UnityEngine;
using GameSparks.Core;
using ConsoliAdsUnity;

public class RTBManager {
    private RTBScene[] sceneList;
    public RTBManager(int size){
        // Every slot gets its own RTBScene, so later lookups by index never return null.
        sceneList = new RTBScene [size];

        for (int i =0; i < size; i++) {
            sceneList[i] = new RTBScene ();	
        }
    }

    public void LoadAdNetworkFromAPI(int sceneIndex, int sceneID, RequestedAdType requestedAdType, bool isFirstCall, bool userConsent){
        // sceneIndex must lie in 0 to size-1, or this throws IndexOutOfRangeException.
        RTBScene tempScene = sceneList [sceneIndex];
		// A new request starts only from Completed, Failed or Idle. Any other state matches no
		// case, so the call does nothing. The first request, from Idle, adds the handlers.
		RequestState state = tempScene.GetSceneState (requestedAdType);
		switch (state) {
		case RequestState.Completed:
		case RequestState.Failed:
		case RequestState.Idle:
			if (requestedAdType == RequestedAdType.InterstitialAd) {
				tempScene.getRTBAdNetwork (sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
				if (state == RequestState.Idle) {
					tempScene.onGetRTBInterstitialSuccess += (RequestedAdType adtype, int index, CAScene NewScene, bool isFirstCallFromAPI) => {
						CALogManager.Instance.Log("RTBNetworkResponseInterface OnFetchCompletedWithNewScene");
						ConsoliAds.Instance.replaceAndLoadRTBAdNetworkInSceneList (adtype, index, NewScene, isFirstCallFromAPI);
					};
					tempScene.onGetRTBInterstitialFail += ConsoliAds.Instance.UpdateSceneFaildForRTB;
				}
			}else {
				tempScene.getRTBAdNetwork (sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
				if (state == RequestState.Idle) {
					tempScene.onGetRTBRewardedVideoSuccess += (RequestedAdType adtype, int index, CAScene NewScene, bool isFirstCallFromAPI) => {
						CALogManager.Instance.Log("RTBNetworkResponseInterface OnFetchCompletedWithNewScene");
						ConsoliAds.Instance.replaceAndLoadRTBAdNetworkInSceneList (adtype, index, NewScene, isFirstCallFromAPI);
					};
					tempScene.onGetRTBRewardedVideoFail += ConsoliAds.Instance.UpdateSceneFaildForRTB;
				}
			}
			break;
		}
    }
}
