/*
 * Wraps Unity Ads playback for two placements, a rewarded one and a plain one, behind methods that
 * take a follow-up action. Each request first checks the no-ads record, then checks that ads are
 * supported and initialized and that the reachability verifier reports a verified connection.
 * Without a verified connection it creates a network status prefab. When the placement is ready,
 * the action is stored in a field and the matching result handler runs it once the ad closes; when
 * it is not ready, the action runs at once. isShowing is set after the support checks and cleared
 * by the handlers or the not-ready path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.Networking;
public class UnityAdsManager : Singleton<UnityAdsManager> {
    public enum ADS_TYPE {
        NEXT_STAGE,
        LIFE_COUNT,
        HINT,
        STOP
    }

    public ADS_TYPE adsType = ADS_TYPE.LIFE_COUNT;
    public bool isRewardItemCount = false;
    public delegate void RewardItemEvent();
    public RewardItemEvent itemEvent;
    public RewardItemEvent lifeEvent;

    /// <summary>
    /// Each is held until its result handler runs, and a new request overwrites it, so only the
    /// latest action fires.
    /// </summary>
    public System.Action videoCallback;
    public System.Action rewardedVideoCallback;

    public bool isShowing = false;

    public void ShowRewardedVideo(System.Action _callback) {
        // With no-ads recorded, the action runs immediately and isShowing is left untouched.
        if (Record.GetNoAds()) {
            _callback();
        }
        else {
            // These early returns neither run the callback nor set isShowing.
            if (!Advertisement.isSupported)
                return;

            if (!Advertisement.isInitialized)
                return;

            isShowing = true;

            InternetReachabilityVerifier irv = Singleton<IRVManager>.Instance.irv;
            // On this path only the status prefab is created; the callback is neither stored nor
            // run, and isShowing stays true.
            if (irv.status != InternetReachabilityVerifier.Status.NetVerified) {
                GameObject loadingObj = (GameObject)Resources.Load("Prefabs/UINetworkStatus");
                Instantiate(loadingObj);
            }
            else {
                if (Advertisement.IsReady("rewardedVideo")) {
                    // The loading overlay shown here is hidden again in
                    // HandleShowResultRewardedVideo.
                    SocialAPI._myObject.loading.SetActive(true);
                    rewardedVideoCallback = _callback;
                    ShowOptions so = new ShowOptions() { resultCallback = HandleShowResultRewardedVideo };
                    Advertisement.Show("rewardedVideo", so); // Ads Play Start
                }
                else {
                    Debug.Log(" Ads CoolTime ");
                    // When the placement is not ready, the flag is cleared and the action runs
                    // straight away without an ad.
                    Singleton<UnityAdsManager>.Instance.isShowing = false;
                    _callback();
                    return;
                }
            }
        }
    }

    public void ShowVideo(System.Action _callback) {
        // While showADForPlay is true, later calls run the action without an ad.
        if (Record.GetNoAds() || GlobalDefine.showADForPlay) {
            _callback();
        }
        else {
            if (!Advertisement.isSupported)
                return;

            if (!Advertisement.isInitialized)
                return;

            isShowing = true;

            InternetReachabilityVerifier irv = Singleton<IRVManager>.Instance.irv;
            if (irv.status != InternetReachabilityVerifier.Status.NetVerified) {
                GameObject loadingObj = (GameObject)Resources.Load("Prefabs/UINetworkStatus");
                Instantiate(loadingObj);
            }
            else {
                if (Advertisement.IsReady("video")) {
                    // The flag is set before Show, so a second call made while this ad plays skips
                    // the ad.
                    GlobalDefine.showADForPlay = true;
                    SocialAPI._myObject.loading.SetActive(true);
                    videoCallback = _callback;
                    ShowOptions so = new ShowOptions() { resultCallback = HandleShowResultVideo };
                    Advertisement.Show("video", so); // Ads Play Start
                }
                else {
                    Debug.Log(" Ads CoolTime ");
                    Singleton<UnityAdsManager>.Instance.isShowing = false;
                    _callback();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Only a Finished result runs the stored action; Skipped and Failed just log it.
    /// </summary>
    void HandleShowResultRewardedVideo(ShowResult result) {
        SocialAPI._myObject.loading.SetActive(false);
        isShowing = false;
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded credits.");
                if (rewardedVideoCallback != null) {
                    rewardedVideoCallback();
                }
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

    void HandleShowResultVideo(ShowResult result) {
        // Overlay and flag are reset first, whatever the result.
        SocialAPI._myObject.loading.SetActive(false);
        isShowing = false;
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded credits.");
                if (videoCallback != null) {
                    videoCallback();
                }
                break;
            // A skipped or failed interstitial still runs the follow-up action. The rewarded
            // handler does not, so its reward needs a full watch.
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                if (videoCallback != null) {
                    videoCallback();
                }
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                if (videoCallback != null) {
                    videoCallback();
                }
                break;
        }
    }
}
