/*
 * Confirmation panel for quitting a match. While it is shown it takes over the back button, and
 * both of its choices give that button its earlier handler back before hiding the panel.
 * Confirming plays the first player's give-up effect, and that effect's completion callback ends
 * the game.
 */
using UnityEngine;

public class Giveup : MonoBehaviour {
	public UISprite[] teamSprites;
	public UIButton[] teamButtons;
	System.Action oldEvent;

	void Start() {
		ColorManager.UpdateButtonColor (teamButtons, GlobalDefine.playerColor);
		ColorManager.UpdateSpriteColor (teamSprites, GlobalDefine.playerColor);
	}

	void OnEnable() {
		oldEvent = Singleton<BackButton>.Instance.backEvent;
		//오버라이딩 캔슬 이벤트
		Singleton<BackButton>.Instance.backEvent = OnClose;
	}

	public void OnClose() {
		//이전 이벤트로 복귀
		Singleton<BackButton>.Instance.backEvent = oldEvent;

		Singleton<SoundManager>.Instance.PlaySound ("button");
		gameObject.SetActive (false);
	}

	public void OnGiveup() {
		Singleton<BackButton>.Instance.backEvent = oldEvent;
		Singleton<SoundManager>.Instance.PlaySound ("button");
		// When giving up isn't allowed, the panel just closes and the match goes on.
		if (SingletonDestroy<GameManager>.Instance.IsAbleToGiveup()) {
			SingletonDestroy<GameManager>.Instance.player[0].GiveupEffect(OnGiveupEffectEnd);
		}
		gameObject.SetActive (false);
	}

	public void OnGiveupEffectEnd() {
		SingletonDestroy<GameManager>.Instance.EndGame (true);
	}

}
