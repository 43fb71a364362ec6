/*
 * Main menu controller. Awake restores the saved player colour and points the back button at
 * quitting. Start sets up sound and region, then either starts social login or shows the
 * acceptance window until the privacy policy is accepted. The play buttons gate on tutorial
 * progress and a chosen colour and check the network. The first play is free; later plays
 * alternate Unity video ads and Google interstitials, with the scene load passed as the ad
 * callback. The other handlers open panels, prefabs and store or purchase actions.
 */
using UnityEngine;
using System.Collections;

using System.IO;
using System;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour {
	//구글 로그인
	public UILabel login;
	public GameObject findingGame;
	public UISprite[] teamSprites;
	public UIButton[] teamButtons;
	public UIWidget[] teamWidgets;

	public GameObject clickCover;

	public PlayButton singlePlayButton;
	public LockButton[] lockButtons;
	public LockButton singlePlayLockButton;
	public UISprite optionSprite;
	public GameObject underconstruct;

	public OptionButton[] optionButtons;

	//Scene Object
	public GameObject history;
	public GameObject setting;
	public GameObject googleUI;
	public GameObject historyIOS;
	public AcceptUI acceptUI;

	public Transform[] playButtons;

	void Awake() {
		int playerColorInt = Record.GetPlayerColor();
		// A negative stored colour means none has been chosen yet, and the global default then
		// stays.
		if (playerColorInt >= 0) {
			GlobalDefine.playerColor = (PlayerColor)playerColorInt;
		}

		ColorManager.Init();
		Singleton<BackButton>.Instance.backEvent = ExitGame;
	}

	void Start() {
		Singleton<SoundManager>.Instance.Init();

		GlobalDefine.InitRegion ();

		if (Record.GetPrivacyPolicy() > 0) {
			SocialAPI._myObject.Init();
		}
		else {
			//최신 소스는 이쪽으로 진입한다.
			acceptUI.isStart = true;
			acceptUI.gameObject.SetActive(true);
		}

		UpdateButton ();

	}

	public void UpdateButton() {
		UpdateLockButton ();
		// With no colour chosen, the acceptance window opens in start mode, which Start may
		// already have done.
		if (Record.GetPlayerColor () < 0) {
			acceptUI.isStart = true;
			acceptUI.gameObject.SetActive (true);
		}
	}

	public void FindGame() {
		findingGame.SetActive (true);
	}

	public void FindGameFailed() {
		findingGame.SetActive (false);
	}
	
	public void OnClickVS() {
		Singleton<SoundManager>.Instance.PlaySound ("button");

		bool isFreePlayUnlock = false;

		int personalTutorialCount = Record.GetTutorialCount ();
		// isFreePlayUnlock is always false here, so the mode stays locked until 12 tutorial games
		// are recorded.
		if (personalTutorialCount < 12 && !isFreePlayUnlock) {
			return;
		}

		GlobalDefine.gameMode = GameMode.VS;
		if(CheckPlayInternet()) {
			// The first play, while freePlayNoInternet is false, is free and sets it. After that
			// interstitialAD alternates: 0 shows a Unity video and becomes 1, and 1 shows a Google
			// interstitial and becomes 0. Each ad calls PlayVSGame when done.
			if(!GlobalDefine.freePlayNoInternet) {
				GlobalDefine.freePlayNoInternet = true;

				PlayVSGame();
			}else {
				if(GlobalDefine.interstitialAD == 0) {
					Singleton<UnityAdsManager>.Instance.ShowVideo(PlayVSGame);
				}
				else {
					Singleton<GoogleAdsManager>.Instance.ShowInterstitialAd(PlayVSGame);
				}
				GlobalDefine.interstitialAD++;
				GlobalDefine.interstitialAD %= 2;
			}
		}

	}

	public void OnClickSingle() {
		Singleton<SoundManager>.Instance.PlaySound ("button");
		// Single play opens only after a colour has been chosen; otherwise the click just plays
		// the sound.
		if (Record.GetPlayerColor () >= 0) {
			GlobalDefine.gameMode = GameMode.SINGLE;
			if(CheckPlayInternet()) {
				if(!GlobalDefine.freePlayNoInternet) {
					GlobalDefine.freePlayNoInternet = true;

					PlaySingleGame();
				}else {
					if(GlobalDefine.interstitialAD == 0) {
						Singleton<UnityAdsManager>.Instance.ShowVideo(PlaySingleGame);
					}
					else {
						Singleton<GoogleAdsManager>.Instance.ShowInterstitialAd(PlaySingleGame);
					}
					GlobalDefine.interstitialAD++;
					GlobalDefine.interstitialAD %= 2;
				}
			}
		}
	}

	public void OnClickAI() {
		Singleton<SoundManager>.Instance.PlaySound ("button");

		bool isFreePlayUnlock = false;
		
		int personalTutorialCount = Record.GetTutorialCount ();
		if (personalTutorialCount < 12 && !isFreePlayUnlock) {
			return;
		}
		
		GlobalDefine.gameMode = GameMode.AI;
		//광고를 보고 차후 닫히기를 체크한다.
		if(CheckPlayInternet()) {
			if(!GlobalDefine.freePlayNoInternet) {
				GlobalDefine.freePlayNoInternet = true;
				
				PlayCPUGame();
			}else {
				if(GlobalDefine.interstitialAD == 0) {
					Singleton<UnityAdsManager>.Instance.ShowVideo(PlayCPUGame);
				}
				else {
					Singleton<GoogleAdsManager>.Instance.ShowInterstitialAd(PlayCPUGame);
				}
				GlobalDefine.interstitialAD++;
				GlobalDefine.interstitialAD %= 2;
			}
		}

	}

	public void OnClickLogin() {

	}

	public void OnClickMultiplay() {
		Singleton<SoundManager>.Instance.PlaySound ("button");

		GameObject multiplay = (GameObject)Resources.Load ("Prefabs/UIConstruction");
		Instantiate(multiplay);

	}

	public void OnDisconnect() {

	}

	public void UpdateLockButton() {
		// Twelve tutorial games unlock the VS and AI buttons, matching the checks in OnClickVS and
		// OnClickAI.
		if (Record.GetTutorialCount () >= 12) {
			foreach (LockButton button in lockButtons) {
				button.UpdateButtonColor(true);
			}
		} else {
			foreach (LockButton button in lockButtons) {
				button.UpdateButtonColor(false);
			}
		}

		if (Record.GetPlayerColor () >= 0) {
			singlePlayLockButton.UpdateButtonColor(true);
		} else {
			singlePlayLockButton.UpdateButtonColor(false);
		}
	}

	public void OnClickOption() {
		underconstruct.SetActive (true);
	}

	public void OnClickUnderconstruct() {
		underconstruct.SetActive (false);
	}

	public void OnClickHistory() {
		Singleton<SoundManager>.Instance.PlaySound ("button");
		history.SetActive (true);

		// Index 0 is the history tab; OnClickGoogle uses 1 and OnClickSetting uses 3.
		optionButtons [0].Clicked ();
	}

	public void OnClickSetting() {
		Singleton<SoundManager>.Instance.PlaySound ("button");
		setting.SetActive (true);
		optionButtons [3].Clicked ();
	}

	public void OnClickInfo() {
		Singleton<SoundManager>.Instance.PlaySound ("button");
	}

	public void ExitGame() {
		Debug.Log ("On Exit");
		Application.Quit ();
	}
	
	public void OnClickAds() {
		Singleton<SoundManager>.Instance.PlaySound ("button");
		
		GameObject noAds = (GameObject)Resources.Load ("Prefabs/NoAds");
		GameObject noAdsObj = Instantiate (noAds);
		noAdsObj.transform.parent = transform;
		noAdsObj.transform.localScale = Vector3.one;
	}

	bool CheckPlayInternet() {
		//튜토리얼 진행중이면 통과.
		if (Record.GetTutorialCount() < 7 && GlobalDefine.gameMode == GameMode.SINGLE) {
			return true;
		}

		//인터넷 체크
		InternetReachabilityVerifier irv = Singleton<IRVManager>.Instance.irv;
		// Being offline blocks play only once the free play is used, so the first play works
		// without a connection; a blocked click shows the network status prefab and starts
		// nothing.
		if (irv.status != InternetReachabilityVerifier.Status.NetVerified && GlobalDefine.freePlayNoInternet) {
			GameObject networkStatus = (GameObject)Resources.Load ("Prefabs/UINetworkStatus");
			Instantiate(networkStatus);
			return false;
		}
		return true;
	}

	public void OnClickGoogle() {
		Singleton<SoundManager>.Instance.PlaySound ("button");
		googleUI.SetActive (true);
		optionButtons [1].Clicked ();
	}

	public void OnClickStore() {
		Singleton<SoundManager>.Instance.PlaySound ("button");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.evvovik.soomori");
	}

	/// <summary>
	/// Builds a byte buffer of ints in a fixed order, with the current win, loss and draw counts in
	/// the middle, and passes it to SaveLoad.Load after one second.
	/// </summary>
	IEnumerator TestLoad() {
		yield return new WaitForSeconds (1.0f);

		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter (ms);
		
		bw.Write (100);
		
		// highscore
		bw.Write (900);//기록 완성
		
		// recrod
		int w = 0;
		int l = 0;
		int d = 0;
		Record.GetWLD (ref w, ref l, ref d);
		
		bw.Write (w);
		bw.Write (l);
		bw.Write (d);
		
		bw.Write (6);
		
		bw.Write (0);
		bw.Write (1);
		
		int noads = 0;
		int doubleItem = 0;
		
		//double item
		bw.Write (noads);
		bw.Write (doubleItem);
		
		// GetBuffer returns the stream's whole internal array, which can be longer than the bytes
		// written.
		byte[] bb = ms.GetBuffer ();

		SaveLoad.Load (bb);
		bw.Close ();
		ms.Close ();

	}

	public void PlaySingleGame() {
		// Setting the mode here keeps it correct when this runs later as an ad callback.
		GlobalDefine.gameMode = GameMode.SINGLE;
		SceneManager.LoadScene ("Game");
	}

	public void PlayVSGame() {
		GlobalDefine.gameMode = GameMode.VS;
		SceneManager.LoadScene ("Game");
	}

	public void PlayCPUGame() {
		GlobalDefine.gameMode = GameMode.AI;
		SceneManager.LoadScene ("Game");
	}

	public void ShowPrivacyPolicy() {
		//유럽일 경우만 보인다.
		if (!GlobalDefine.isEU)
			return;

		//이 함수로 보여주는 건 약관 수락창으로 시작창 아님.
		acceptUI.isStart = false;
		acceptUI.gameObject.SetActive (true);
	}

	public void OnClickPrivacyPolicy() {
		Application.OpenURL (GlobalDefine.privacypolicy_page);
	}

	public void OnClickYes() {
		Record.SetPrivacyPolicy (1);

		// The coroutine runs on this component, so it keeps going after the window is closed; the
		// two end-of-frame waits let the close finish before the window reopens in start mode.
		StartCoroutine (OpenStartWindow ());
		//약관창을 닫고
		acceptUI.OnClickClose ();
	}

	public IEnumerator OpenStartWindow() {
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();

		//값을 true로 하고, 시작창으로 전환한다.
		acceptUI.isStart = true;
		acceptUI.gameObject.SetActive (true);
	}
	
	public void OnClickRestore(){
        IAPManager.Instance.RestorePurchases();
    }

}
