/*
 * Wraps the Google Mobile Ads banner and interstitial. Start initialises the SDK, loads the first
 * interstitial and a bottom banner. The banner is hidden as soon as it loads and appears only
 * through ShowBanner. ShowInterstitialAd either runs the caller's action at once or stores it in
 * videoCallback and shows the ad. The close or load-failure handler then destroys the ad, loads a
 * fresh one and runs the stored action.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class GoogleAdsManager : Singleton<GoogleAdsManager> {
	BannerView bannerView;
	private string adUnitId = "ca-app-pub-0000000000000000/0000000000";
	private string interstitialAdUnitId = "ca-app-pub-0000000000000000/1111111111";
	private string app_id = "ca-app-pub-0000000000000000~0000000000";
	
	public bool init = false;

	InterstitialAd interstitialAd;
	bool timeCount;

	public System.Action videoCallback = null;

	void Start() {
		MobileAds.Initialize(app_id);
		InitInterstitial();

		RequestBanner();
	}

	void TimeCountInit() {
		Debug.Log ("timecount is true");
		timeCount = true;
	}

	public void RequestBanner() {
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		
		bannerView.OnAdLoaded += HandleOnAdLoaded;
		bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;

		AdRequest request = new AdRequest.Builder ()
		.Build ();
		bannerView.LoadAd (request);

		init = true;
	}

	public void HandleOnAdLoaded(object sender, System.EventArgs args) {
		HideBanner();
	}

	/// <summary>
	/// A failed banner is dropped for good here; with bannerView null, ShowBanner and HideBanner do
	/// nothing.
	/// </summary>
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		bannerView.Destroy();
		bannerView = null;
	}

	void OnDestroy() {
		if(bannerView != null)
			bannerView.Destroy();
	}

	public void ShowBanner() {
		if (Record.GetNoAds()) {
			return;
		}

		if(bannerView != null)
			bannerView.Show();
	}

	public void HideBanner() {
		if(bannerView != null)
			bannerView.Hide();
	}

	private void InitInterstitial() {
		interstitialAd = new InterstitialAd(interstitialAdUnitId);
		
		if(interstitialAd != null) {
			AdRequest request = new AdRequest.Builder()
				.Build();
			interstitialAd.LoadAd(request);
			interstitialAd.OnAdClosed += HandleOnInterstitialAdClosed;
			// Load failure goes to the close handler too, so it also recreates the ad and runs any
			// pending callback.
			interstitialAd.OnAdFailedToLoad += HandleOnInterstitialAdClosed;

			Debug.Log ("interstitialAd is created");
		} else {
			Debug.Log ("interstitialAd is null");
		}
	}

	public void HandleOnInterstitialAdClosed(object sender, System.EventArgs args) {
		interstitialAd.Destroy ();
		InitInterstitial ();
		if (videoCallback != null) {
			// The field is cleared before the call, so a callback that requests another ad can
			// store its own action without it being wiped.
			System.Action callback = videoCallback;
			videoCallback = null;
			callback ();
		}

		SocialAPI._myObject.loading.SetActive (false);
	}

	public void ShowInterstitialAd(System.Action _callback) {
		if (Record.GetNoAds () || GlobalDefine.showADForPlay) {
			_callback ();
			return;
		}

		InternetReachabilityVerifier irv = Singleton<IRVManager>.Instance.irv;
		// When offline, the status prefab is shown and the action is not run at all.
		if (irv.status != InternetReachabilityVerifier.Status.NetVerified) {
			GameObject networkStatus = (GameObject)Resources.Load ("Prefabs/UINetworkStatus");
			Instantiate(networkStatus);
			return;
		}

		if (interstitialAd != null && interstitialAd.IsLoaded()) {
			SocialAPI._myObject.loading.SetActive (true);

			videoCallback = _callback;

			interstitialAd.Show ();
			// While this flag stays true, later calls skip the ad and run the action directly.
			GlobalDefine.showADForPlay = true;
		} else {
			_callback ();

			Debug.Log ("interstitialAd is null");

			videoCallback = null;
			
			InitInterstitial();
		}

	}

}
