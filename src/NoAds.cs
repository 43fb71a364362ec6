/*
 * Tints the popup to the player colour on enable, then makes OnClickClose the back-button handler
 * and BuyEvent IAPManager's no-ads callback. Closing, whether by button, back key or purchase,
 * restores the saved handler and destroys the popup, and OnDestroy clears the callback.
 */
using UnityEngine;

// Purchase popup for removing the ads; takes over the back button while open.
public class NoAds : MonoBehaviour {
	public UISprite[] teamSprites;
	public UIButton[] teamButtons;
	public UIWidget[] teamWidgets;

	System.Action oldEvent;

	public void OnClickClose() {
		// The handler saved in OnEnable goes back first, so the back key reaches its earlier owner
		// once the popup is gone.
		Singleton<BackButton>.Instance.backEvent = oldEvent;

		Singleton<SoundManager>.Instance.PlaySound("button");
		Destroy(gameObject);
	}

	public void OnClickNoAds() {
		IAPManager.Instance.BuyNoAds();
	}

	public void BuyEvent() {
		OnClickClose();
	}

	void OnEnable() {
		ColorManager.UpdateButtonColor(teamButtons, GlobalDefine.playerColor);
		ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);
		ColorManager.UpdateWidgetColor(teamWidgets, GlobalDefine.playerColor);

		oldEvent = Singleton<BackButton>.Instance.backEvent;
		Singleton<BackButton>.Instance.backEvent = OnClickClose;

		IAPManager.Instance.OnBuyNoAdsCallback = BuyEvent;
	}

	void OnDestroy() {
		IAPManager.Instance.OnBuyNoAdsCallback = null;
	}
}
