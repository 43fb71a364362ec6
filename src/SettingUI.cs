/*
 * Runs the settings panel: it toggles the music and sound flags stored in Record, opens and closes
 * the help guide, and picks button sprites and the guide texture by player color. Opening the
 * panel saves the current back handler and installs OnClickClose. Opening the guide saves a second
 * handler and installs OnClickCloseHelp, so Back closes the guide first and then the panel, each
 * restoring the handler it replaced.
 */
using UnityEngine;
using System;

public class SettingUI : MonoBehaviour {

	public OptionButton optionButton;

	public UISprite[] teamSprites;
	public UIButton[] teamButtons;
	public UIWidget[] teamWidgets;

	public UISprite bgmSprite;	
	public UISprite soundSprite;	
	public UISprite helpSprite;	

	public string bgmSpriteName;
	public string soundSpriteName;
	public string helpSpriteName;

	public UITexture guide;

	public Texture2D guide1;
	public Texture2D guide2;

	/// <summary>
	/// Handlers replaced by the panel and by the guide, restored by OnClickClose and
	/// OnClickCloseHelp respectively.
	/// </summary>
	System.Action oldEvent;
	System.Action oldEvent2;

	public Transform bgm;	
	public Transform sound;	
	public Transform help;	
	public Transform restore;
	public Transform privacyPolicy;	

	public void OnClickClose()
	{
		Singleton<BackButton>.Instance.backEvent = oldEvent;

		Singleton<SoundManager>.Instance.PlaySound("button");
		
		optionButton.UpdateColor();		
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		restore.gameObject.SetActive(false);
		// The four visible buttons sit 136 units apart, centered on zero: -204, -68, 68 and 204,
		// while restore stays hidden.
		bgm.transform.localPosition = new Vector3(-204f, 0f, 0f);		
		sound.transform.localPosition = new Vector3(-68f, 0f, 0f);		
		help.transform.localPosition = new Vector3(68f, 0f, 0f);		
		privacyPolicy.transform.localPosition = new Vector3(204f, 0f, 0f);		

		ColorManager.UpdateButtonColor(teamButtons, GlobalDefine.playerColor);
		ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);		
		ColorManager.UpdateWidgetColor(teamWidgets, GlobalDefine.playerColor);

		UpdateUI();

		oldEvent = Singleton<BackButton>.Instance.backEvent;
		Singleton<BackButton>.Instance.backEvent = OnClickClose;

		// Outside the EU, the privacy button shows one sprite in every state.
		if(!GlobalDefine.isEU)
		{
			UIButton button = privacyPolicy.GetComponent<UIButton>();
			button.normalSprite = "accert_c";
			button.hoverSprite = "accert_c";
			button.pressedSprite = "accert_c";
			button.disabledSprite = "accert_c";

			
		}
	}

	public void OnClickBGM()
	{
		Singleton<SoundManager>.Instance.PlaySound("button");

		// Flips the stored flag between 1 and 0, then redraws the sprites.
		bool playBGM = Record.GetBGM();
		if(playBGM)
			Record.SetBGM(0);
		else
			Record.SetBGM(1);
		
		UpdateUI();
	}

	public void OnClickSound()
	{
		Singleton<SoundManager>.Instance.PlaySound("button");
		bool playSound = Record.GetSound();
		if(playSound)
			Record.SetSound(0);
		else
			Record.SetSound(1);
		
		UpdateUI();
	}

	public void OnClickHelp()
	{
		Singleton<SoundManager>.Instance.PlaySound("button");

		guide.gameObject.SetActive(true);

		oldEvent2 = Singleton<BackButton>.Instance.backEvent;
		Singleton<BackButton>.Instance.backEvent = OnClickCloseHelp;
	}

	public void OnClickCloseHelp()
	{
		Singleton<BackButton>.Instance.backEvent = oldEvent2;

		Singleton<SoundManager>.Instance.PlaySound("button");

		guide.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each sprite name is the base name plus a for BLUE or b otherwise, then 1 when on or 2 when
	/// off. E.g. music off for a non-blue player gives bgmSpriteName + "b2". Color comes from
	/// Record.GetPlayerColor, and help always takes suffix 1.
	/// </summary>
	void UpdateUI()
	{
		bool playBGM = Record.GetBGM();
		int playerColor = Record.GetPlayerColor();
		if(playBGM)
		{
			if(playerColor == (int)PlayerColor.BLUE)
				bgmSprite.spriteName = bgmSpriteName + "a1";
			else
				bgmSprite.spriteName = bgmSpriteName + "b1";
		}
		else
		{
			if(playerColor == (int)PlayerColor.BLUE)
				bgmSprite.spriteName = bgmSpriteName + "a2";
			else
				bgmSprite.spriteName = bgmSpriteName + "b2";
		}

		bool playSound = Record.GetSound();
		if(playSound)
		{
			if(playerColor == (int)PlayerColor.BLUE)
				soundSprite.spriteName = soundSpriteName + "a1";
			else
				soundSprite.spriteName = soundSpriteName + "b1";
		}
		else
		{
			if(playerColor == (int)PlayerColor.BLUE)
				soundSprite.spriteName = soundSpriteName + "a2";
			else
				soundSprite.spriteName = soundSpriteName + "b2";
		}

		if(playerColor == (int)PlayerColor.BLUE)
		{
			helpSprite.spriteName = helpSpriteName + "a1";
			guide.mainTexture = guide1;
		}
		else
		{
			helpSprite.spriteName = helpSpriteName + "b1";
			guide.mainTexture = guide2;
		}
	}
}
