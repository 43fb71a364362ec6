/*
 * A popup for buying the double item. On enable it tints its widgets to the player colour, takes
 * over the back button and registers BuyEvent with IAPManager. A purchase then runs buyEvent and
 * closes the popup.
 */
using UnityEngine;

public class DoubleItem : MonoBehaviour {

	public UISprite [] teamSprites;
	public UIButton [] teamButtons;
	public UIWidget [] teamWidgets;

	[HideInInspector]
	public System.Action buyEvent;

	System.Action oldEvent;

	public void OnClickClose()
	{
		// Restores the back handler saved in OnEnable before the popup goes away.
		Singleton<BackButton>.Instance.backEvent = oldEvent;

		Singleton<SoundManager>.Instance.PlaySound("button");
		Destroy(gameObject);
	}

	public void OnClickDoubleItem(){
		IAPManager.Instance.BuyDoubleItem();
	}

	public void BuyEvent(){
		if(buyEvent != null) {
			buyEvent();
		}
		OnClickClose();
	}

	void OnEnable()
	{
		ColorManager.UpdateButtonColor(teamButtons, GlobalDefine.playerColor);
		ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);
		ColorManager.UpdateWidgetColor(teamWidgets, GlobalDefine.playerColor);

		oldEvent = Singleton<BackButton>.Instance.backEvent;
		Singleton<BackButton>.Instance.backEvent = OnClickClose;

		IAPManager.Instance.OnBuyDoubleItemCallback = BuyEvent;
	}

	void OnDestroy()
	{
		// Destroy된 후 호출을 막습니다.
		IAPManager.Instance.OnBuyDoubleItemCallback = null;
	}

}
