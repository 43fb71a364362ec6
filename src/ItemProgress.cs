/*
 * Popup showing tutorial progress toward unlocking items, coloured for the player or, when
 * isOpponent is set, for the opponent. Start takes over the back button, and closing gives the
 * earlier handler back before destroying the popup.
 */
using UnityEngine;

public class ItemProgress : MonoBehaviour {
	public UISprite[] teamSprites;
	public UIButton[] teamButtons;
	public UIWidget[] teamWidgets;
	public UITexture[] teamTextures;

	[HideInInspector]
	public bool isOpponent = false;

	System.Action oldEvent;

	public void OnClickClose() {
		//이전 이벤트로 복귀
		Singleton<BackButton>.Instance.backEvent = oldEvent;

		Singleton<SoundManager>.Instance.PlaySound ("button");
		Destroy (gameObject);
	}

	void Start() {
		PlayerColor playerColor = GlobalDefine.playerColor;
		// isOpponent must be set before the first frame, as Item does right after instantiating
		// the popup.
		if (isOpponent) {
			playerColor = GlobalDefine.GetOpponentColor();
		}

		ColorManager.UpdateButtonColor (teamButtons, playerColor);
		ColorManager.UpdateSpriteColor (teamSprites, playerColor);
		ColorManager.UpdateWidgetColor (teamWidgets, playerColor);
		ColorManager.UpdateTextureColor (teamTextures, playerColor);

		oldEvent = Singleton<BackButton>.Instance.backEvent;
		//오버라이딩 캔슬 이벤트
		Singleton<BackButton>.Instance.backEvent = OnClickClose;
	}
}
