using UnityEngine;

// The EU consent window (isStart false) or the start window where the player picks the team (isStart true).
public class AcceptUI : MonoBehaviour {
	public bool isStart;
	public Main main;
	public GameObject consentWindow;
	public GameObject startWindow;

	void OnEnable() {
		consentWindow.SetActive(!isStart);
		startWindow.SetActive(isStart);
	}

	public void OnClickPrivacy() {
		main.OnClickPrivacyPolicy();
	}

	public void OnClickYes() {
		main.OnClickYes();
	}

	public void OnClickBlue() {
		SelectColor(PlayerColor.BLUE);
	}

	public void OnClickOrange() {
		SelectColor(PlayerColor.ORANGE);
	}

	void SelectColor(PlayerColor color) {
		Singleton<SoundManager>.Instance.PlaySound("button");
		Record.SetPlayerColor((int)color);
		GlobalDefine.playerColor = color;
		main.UpdateLockButton();
		OnClickClose();
	}

	public void OnClickClose() {
		gameObject.SetActive(false);
	}
}
