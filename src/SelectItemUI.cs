/*
 * Runs the pre-game item selection screen. It tints the UI to each side's color and marks the item
 * slots that match the current picks: from Record in SINGLE and AI modes, and from GameManager's
 * per-player multi items otherwise. In AI mode it also shows the win, lose and draw counts. Play
 * buttons set the opponent's AI difficulty and start a game through OnClickNewGame, which restores
 * the back-button handler that SetBackEvent swapped in. Buying the double-item upgrade runs a
 * timed coroutine that blocks the item-game button through the effect flag, then adds x2 badges
 * via InitItemUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SelectItemUI : MonoBehaviour {

	/// <summary>
	/// Both lists are emptied every time the screen is enabled.
	/// </summary>
	public List<ItemType> lstPlayer1Items;
	public List<ItemType> lstPlayer2Items;

	public ItemSelectUI[] player1ItemUI;
	public ItemSelectUI[] player2ItemUI;
	public UISprite[] teamSprites;
	public UIButton[] teamButtons;
	public UITexture[] teamTextures;
	public UIWidget[] teamWidgets;
	public UISprite[] opponentSprites;

	public UILabel[] win;
	public UILabel[] lose;
	public UILabel[] draw;

	public UISprite[] selectedItem0;
	public UISprite[] selectedItem1;
	public GameObject[] selectedItemShadow0;
	public GameObject[] selectedItemShadow1;

	public GameObject playPopup;
	public GameObject SelectItemPopup;

	public UIButton playButtonItemSelect;

	public TweenAlpha skillTooltipParent;
	public GameObject[] skillTooltip;

	public UILabel highScore;
	public UIButton doubleItem;

	public DifficultySelectUI[] difficultySelectUI;

	/// <summary>
	/// True while DoubleItemEffect2 runs; OnClickPlayItem ignores clicks until the coroutine clears
	/// it at its end.
	/// </summary>
	bool effect;
	/// <summary>
	/// Back-button handler saved by SetBackEvent; OnClickNewGame puts it back.
	/// </summary>
	System.Action oldEvent;

	// Use this for initialization
	void Start () {
		// Unity runs Start after the first OnEnable, so on first show the slots are marked once in
		// OnEnable and again here after each slot gets its parentPopup link. This InitItemUI call
		// happens only once per component.
		ColorManager.UpdateButtonColor(teamButtons, GlobalDefine.playerColor);
		ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);		
		ColorManager.UpdateTextureColor(teamTextures, GlobalDefine.playerColor);	
		ColorManager.UpdateWidgetColor(teamWidgets, GlobalDefine.playerColor);	
		ColorManager.UpdateSpriteColor(opponentSprites, GlobalDefine.GetOpponentColor());						

		foreach(ItemSelectUI p1 in player1ItemUI)
		{
			p1.parentPopup = this;
		}
		foreach(ItemSelectUI p2 in player2ItemUI)
		{
			p2.parentPopup = this;
		}
		playButtonItemSelect.disabledSprite = "play_x1";

		UpdateItem();
		InitItemUI();
	}

	void OnEnable()
	{	
		lstPlayer1Items.Clear();
		lstPlayer2Items.Clear();

		UpdateDoubleItem();

		// SINGLE mode falls into the else branch and marks slots from GameManager's multi items,
		// but UpdateItem at the end of this method re-marks player 1's slots from Record. Player
		// 2's slots keep the marks set here.
		if(GlobalDefine.gameMode == GameMode.AI)
		{
			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				p1.isSelected = false;
			}
			// All flags are cleared first so that only slots matching one of the two saved items
			// stay selected. If both saved items share a type, just one slot is marked.
			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				ItemType curIT = (ItemType)Record.GetItem0();
				if(curIT == p1.itemType)
				{
					p1.isSelected = true;	
				}
				
				curIT = (ItemType)Record.GetItem1();
				if(curIT == p1.itemType)
				{
					p1.isSelected = true;	
				}
				p1.UpdateUI();
			}

			int w = 0;
			int l = 0;
			int d = 0;

			Record.GetWLD(ref w, ref l, ref d);

			foreach(UILabel t in win)
			{
				t.text = w.ToString();
			}
			foreach(UILabel t in lose)
			{
				t.text = l.ToString();
			}
			foreach(UILabel t in draw)
			{
				t.text = d.ToString();
			}
		}
		else
		{
			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				p1.isSelected = false;
			}
			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				ItemType curIT = SingletonDestroy<GameManager>.Instance.p1MultiItem0;
				if(curIT == p1.itemType)
				{
					p1.isSelected = true;	
				}
				
				curIT = SingletonDestroy<GameManager>.Instance.p1MultiItem1;
				if(curIT == p1.itemType)
				{
					p1.isSelected = true;	
				}
				p1.UpdateUI();
			}
			foreach(ItemSelectUI p2 in player2ItemUI)
			{
				p2.isSelected = false;
			}
			foreach(ItemSelectUI p2 in player2ItemUI)
			{
				ItemType curIT = SingletonDestroy<GameManager>.Instance.p2MultiItem0;
				if(curIT == p2.itemType)
				{
					p2.isSelected = true;	
				}
				curIT = SingletonDestroy<GameManager>.Instance.p2MultiItem1;
				if(curIT == p2.itemType)
				{
					p2.isSelected = true;	
				}
				p2.UpdateUI();
			}
		}
		if(highScore != null)
		{
			highScore.text = Record.GetHighScore().ToString();
		}
			

		skillTooltipParent.gameObject.SetActive(false);
		for(int i = 0; i < skillTooltip.Length; i++)
		{
			skillTooltip[i].SetActive(false);
		}

		UpdateItem();
		StartCoroutine(SetBackEvent());
	}

	/// <summary>
	/// Waits for the end of the current frame, then saves whatever back handler is active and
	/// installs OnDifficultySelect in its place.
	/// </summary>
	IEnumerator SetBackEvent()
	{
		yield return new WaitForEndOfFrame();
		oldEvent = Singleton<BackButton>.Instance.backEvent;
		Singleton<BackButton>.Instance.backEvent = OnDifficultySelect;
	}

	/// <summary>
	/// In SINGLE mode with a tutorial count of 0, this opens the tutorial guide and starts no game,
	/// so item is not used. Otherwise it starts a new game and stores item in GameManager.itemGame
	/// between NewGame and SetPlayerItem.
	/// </summary>
	public void OnClickNewGame(bool item = false)
	{
		Singleton<SoundManager>.Instance.PlaySound("button");

		gameObject.SetActive(false);

		Singleton<BackButton>.Instance.backEvent = oldEvent;

		if(Record.GetTutorialCount() == 0 && GlobalDefine.gameMode == GameMode.SINGLE)
		{
			SingletonDestroy<GameManager>.Instance.tutorialGuide.gameObject.SetActive(true);
		}
		else
		{
			SingletonDestroy<GameManager>.Instance.NewGame();
			SingletonDestroy<GameManager>.Instance.itemGame = item;
			SingletonDestroy<GameManager>.Instance.SetPlayerItem();
		}
	}

	public void PlayGameEasy()
	{
		SingletonDestroy<GameManager>.Instance.player[1].difficultyType = AIDifficultyType.EASY;

		OnClickNewGame();
	}

	/// <summary>
	/// PlayGameEasy always sets EASY. PlayGameHard and OnClickPlayNormal use GetCurrentDifficulty,
	/// so they give EASY only at tutorial counts 2 and 3.
	/// </summary>
	public void PlayGameHard()
	{
		SingletonDestroy<GameManager>.Instance.player[1].difficultyType = GetCurrentDifficulty();

		OnClickNewGame();
	}

	public void OnClickPlayNormal()
	{
		SingletonDestroy<GameManager>.Instance.player[1].difficultyType = GetCurrentDifficulty();

		OnClickNewGame();
	}

	public void OnClickPlayItem()
	{
		if(effect)
			return;

		ActiveTooltip(ItemType.NONE);
		SingletonDestroy<GameManager>.Instance.player[1].difficultyType = GetCurrentDifficulty();

		OnClickNewGame(true);
	}

	/// <summary>
	/// E.g. a tutorial count of 0, 1, 4 or more gives HARD.
	/// </summary>
	public AIDifficultyType GetCurrentDifficulty()
	{
		if(Record.GetTutorialCount() == 2 || Record.GetTutorialCount() == 3)
			return AIDifficultyType.EASY;
		else
			return AIDifficultyType.HARD;
	}

	/// <summary>
	/// NONE hides every tooltip and the parent. Any other item first hides all of them, then shows
	/// one and rewinds and replays the parent's alpha tween.
	/// </summary>
	public void ActiveTooltip(ItemType _item)
	{
		if(_item == ItemType.NONE)
		{
			for(int i = 0; i < skillTooltip.Length; i++)
			{
				skillTooltip[i].SetActive(false);
			}

			skillTooltipParent.gameObject.SetActive(false);
		}
		else
		{
			for(int i = 0; i < skillTooltip.Length; i++)
			{
				skillTooltip[i].SetActive(false);
			}

			// An item whose enum value is 1 shows skillTooltip[0]. The value must lie between 1
			// and skillTooltip.Length.
			int idx = (int)_item - 1;

			skillTooltip[idx].gameObject.SetActive(true);

			skillTooltipParent.gameObject.SetActive(true);

			skillTooltipParent.ResetToBeginning();
			skillTooltipParent.PlayForward();
		}
	}

	/// <summary>
	/// Each slot is selected only when its itemType matches one of the side's two items, and then
	/// refreshed. SINGLE and AI read player 1's pair from Record and leave player 2's slots
	/// untouched; other modes read both pairs from GameManager.
	/// </summary>
	public void UpdateItem()
	{
		if(GlobalDefine.gameMode == GameMode.SINGLE || GlobalDefine.gameMode == GameMode.AI)
		{
			ItemType item0 = (ItemType)Record.GetItem0();
			ItemType item1 = (ItemType)Record.GetItem1();

			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				p1.isSelected = false;
			}

			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				if(item0 == p1.itemType)
				{
					p1.isSelected = true;
				}

				if(item1 == p1.itemType)
				{
					p1.isSelected = true;
				}
				p1.UpdateUI();
			}
		}
		else
		{
			ItemType item0 = SingletonDestroy<GameManager>.Instance.p1MultiItem0;
			ItemType item1 = SingletonDestroy<GameManager>.Instance.p1MultiItem1;

			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				p1.isSelected = false;
			}

			foreach(ItemSelectUI p1 in player1ItemUI)
			{
				if(item0 == p1.itemType)
				{
					p1.isSelected = true;
				}

				if(item1 == p1.itemType)
				{
					p1.isSelected = true;
				}
				p1.UpdateUI();
			}

			item0 = SingletonDestroy<GameManager>.Instance.p2MultiItem0;
			item1 = SingletonDestroy<GameManager>.Instance.p2MultiItem1;

			foreach(ItemSelectUI p1 in player2ItemUI)
			{
				p1.isSelected = false;
			}

			foreach(ItemSelectUI p1 in player2ItemUI)
			{
				if(item0 == p1.itemType)
				{
					p1.isSelected = true;
				}

				if(item1 == p1.itemType)
				{
					p1.isSelected = true;
				}
				p1.UpdateUI();
			}
		}
	}

	/// <summary>
	/// NONE and any type not listed fall back to skill_x.
	/// </summary>
	string GetSelectedSkillName(ItemType _type)
	{
		switch(_type)
		{
			case ItemType.NONE:
			return "skill_x";
			case ItemType.JUMP:
			return "skill_1";
			case ItemType.STOP:
			return "skill_2";
			case ItemType.PUSH:
			return "skill_3";
			case ItemType.BLOCK:
			return "skill_4";
		}

		return "skill_x";
	}

	public void ShowSelectItemPopup()
	{
		SelectItemPopup.SetActive(true);
		playPopup.SetActive(false);
	}

	public void ShowPlayPopup()
	{
		SelectItemPopup.SetActive(false);
		playPopup.SetActive(true);
	}

	/// <summary>
	/// Does nothing until the double-item upgrade is recorded. After that, each slot of both
	/// players gets an ItemX2 badge at the same local offset. The badge sprite is swapped through
	/// ColorManager.dicSpriteName when that side is ORANGE: player 1 checks playerColor and player
	/// 2 the opponent color.
	/// </summary>
	void InitItemUI()
	{
		if(!Record.GetDoubleItem())
			return;

		for(int i = 0; i < player1ItemUI.Length; i++)
		{
			GameObject prefab = (GameObject)Resources.Load("Prefabs/ItemX2");

			GameObject ins = Instantiate(prefab);
			ins.transform.parent = player1ItemUI[i].transform;
			ins.transform.localScale = Vector3.one;
			ins.transform.localPosition = new Vector3(44f, 50f, 0f);

			UISprite sprite = ins.GetComponent<UISprite>();
			string spriteName = sprite.spriteName;
			if(GlobalDefine.playerColor == PlayerColor.ORANGE)
				sprite.spriteName = ColorManager.dicSpriteName[spriteName];
		}

		for(int i = 0; i < player2ItemUI.Length; i++)
		{
			GameObject prefab = (GameObject)Resources.Load("Prefabs/ItemX2");

			GameObject ins = Instantiate(prefab);
			ins.transform.parent = player2ItemUI[i].transform;
			ins.transform.localScale = Vector3.one;
			ins.transform.localPosition = new Vector3(44f, 50f, 0f);

			UISprite sprite = ins.GetComponent<UISprite>();
			string spriteName = sprite.spriteName;
			if(GlobalDefine.GetOpponentColor() == PlayerColor.ORANGE)
				sprite.spriteName = ColorManager.dicSpriteName[spriteName];
		}
	}

	public void DoubleItemEffect()
	{
		StartCoroutine(DoubleItemEffect2());
	}

	/// <summary>
	/// Setting effect and recording the purchase first means UpdateDoubleItem locks the buy button
	/// and OnClickPlayItem is blocked during the animation. An effect spawns under each player-1
	/// slot and, when that index exists, the matching player-2 slot, 0.2 s apart. With 4 player-1
	/// slots the badges arrive after 0.1 + 4 × 0.2 + 1 = 1.9 s.
	/// </summary>
	IEnumerator DoubleItemEffect2()
	{
		effect = true;

		Record.SetDoubleItem(1);

		UpdateDoubleItem();

		yield return new WaitForSeconds(0.1f);

		List<GameObject> lstEffects = new List<GameObject>();

		for(int i = 0; i < player1ItemUI.Length; i++)
		{	
			GameObject prefab = (GameObject)Resources.Load("Prefabs/ItemX2Effect");

			GameObject ins = Instantiate(prefab);
			ins.transform.parent = player1ItemUI[i].transform;
			ins.transform.localScale = Vector3.one;
			ins.transform.localPosition = new Vector3(44f, 50f, 0f);

			UISprite sprite = ins.GetComponent<UISprite>();
			string spriteName = sprite.spriteName;
			if(GlobalDefine.playerColor == PlayerColor.ORANGE)
				sprite.spriteName = ColorManager.dicSpriteName[spriteName];

			// The effect's first child gets the orange tint for an ORANGE side, alongside the
			// sprite-name swap.
			UISprite spriteChild = ins.transform.GetChild(0).GetComponent<UISprite>();
			if(GlobalDefine.playerColor == PlayerColor.ORANGE)
				spriteChild.color = GlobalDefine.orangeColor;

			lstEffects.Add(ins);

			if(i < player2ItemUI.Length)
			{
				ins = Instantiate(prefab);
				ins.transform.parent = player2ItemUI[i].transform;
				ins.transform.localScale = Vector3.one;
				ins.transform.localPosition = new Vector3(44f, 50f, 0f);

				sprite = ins.GetComponent<UISprite>();
				spriteName = sprite.spriteName;
				if(GlobalDefine.GetOpponentColor() == PlayerColor.ORANGE)
					sprite.spriteName = ColorManager.dicSpriteName[spriteName];
				
				spriteChild = ins.transform.GetChild(0).GetComponent<UISprite>();
				if(GlobalDefine.GetOpponentColor() == PlayerColor.ORANGE)
					spriteChild.color = GlobalDefine.orangeColor;

				lstEffects.Add(ins);
			}

			yield return new WaitForSeconds(0.2f);
		}

		yield return new WaitForSeconds(1f);

		// The effect objects are destroyed only after InitItemUI has placed the permanent badges
		// and the frame has ended.
		InitItemUI();

		yield return new WaitForEndOfFrame();

		for(int i = 0; i < lstEffects.Count; i++)
		{
			Destroy(lstEffects[i]);
		}

		effect = false;
	}

	/// <summary>
	/// The purchase popup is parented to this screen, and the animation and purchase record run
	/// only when the popup raises buyEvent.
	/// </summary>
	public void OnClickBuyDoubleItem()
	{
		Singleton<SoundManager>.Instance.PlaySound("button");
		GameObject prefab = (GameObject)Resources.Load("Prefabs/DoubleItem");

		GameObject ins = Instantiate(prefab);
		ins.transform.parent = transform;
		ins.transform.localScale = Vector3.one;

		DoubleItem doubleItem = ins.GetComponent<DoubleItem>();

		doubleItem.buyEvent = DoubleItemEffect;
	}

	/// <summary>
	/// The button is locked (collider off, one sprite for normal, hover and disabled) in SINGLE
	/// mode while the tutorial count is below 5, or in any mode once the upgrade is recorded. E.g.
	/// tutorial count 3 in AI mode without the upgrade stays clickable. When unlocked, BLUE uses
	/// the listed names directly; other colors map them through ColorManager.dicSpriteName.
	/// </summary>
	void UpdateDoubleItem()
	{
		BoxCollider box = doubleItem.GetComponent<BoxCollider>();

		int tutorial = Record.GetTutorialCount();
		if((tutorial < 5 && GlobalDefine.gameMode == GameMode.SINGLE) || Record.GetDoubleItem())
		{
			doubleItem.normalSprite = "double_c1";
			doubleItem.hoverSprite = "double_c1";
			doubleItem.disabledSprite = "double_c1";

			box.enabled = false;
		}
		else
		{
			if( GlobalDefine.playerColor == PlayerColor.BLUE)
			{
				doubleItem.normalSprite = "double_a1";
				doubleItem.hoverSprite = "double_a1";
				doubleItem.disabledSprite = "double_a1";
				doubleItem.pressedSprite = "double_a2";
			}
			else
			{
				doubleItem.normalSprite = ColorManager.dicSpriteName["double_a1"];
				doubleItem.hoverSprite = ColorManager.dicSpriteName["double_a1"];
				doubleItem.disabledSprite = ColorManager.dicSpriteName["double_a1"];
				doubleItem.pressedSprite = ColorManager.dicSpriteName["double_a2"];
			}
			box.enabled = true;
		}


	}

	/// <summary>
	/// Back handler installed by SetBackEvent. It hides this screen and opens the AI or
	/// single-player difficulty picker, or goes home in MULTI mode.
	/// </summary>
	public void OnDifficultySelect()
	{
		gameObject.SetActive(false);
		if(GlobalDefine.gameMode == GameMode.AI)
			SingletonDestroy<GameManager>.Instance.difficultySelectAI.SetActive(true);
		else if (GlobalDefine.gameMode == GameMode.SINGLE)
			SingletonDestroy<GameManager>.Instance.difficultySelect.SetActive(true);
		else if (GlobalDefine.gameMode == GameMode.MULTI)
			SingletonDestroy<GameManager>.Instance.OnHome();
	}
}
