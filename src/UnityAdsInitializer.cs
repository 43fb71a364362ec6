/*
 * Initializes Unity Ads at start, using the iOS game ID on iPhone and the Android ID on any other
 * platform. It runs only when ads are supported and not yet initialized, and passes testMode
 * through.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsInitializer : MonoBehaviour
{
    public bool testMode;

    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    private string iosGameId = "YOUR_IOS_GAME_ID";
    
    void Start()
    {
        string gameId = (Application.platform == RuntimePlatform.IPhonePlayer) ? iosGameId : androidGameId;

        if (Advertisement.isSupported)
        {
            if (!Advertisement.isInitialized)
            {
                Debug.Log("Initialize Unity Ads...");
                Advertisement.Initialize(gameId, testMode);
            }
        }
    }
    
}
