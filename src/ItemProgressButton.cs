/*
 * Each enable fills the bar with the tutorial count over 30, so 12 games show 0.4.
 */
using UnityEngine;

public class ItemProgressButton : MonoBehaviour {
	public UISprite progress;

	void OnEnable() {
		int tutorialCount = Record.GetTutorialCount ();
		progress.fillAmount = tutorialCount / 30f;
	}
}
