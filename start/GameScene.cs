// Builds the scene "Game" in code: GameManager, the board, both players and the game's popups.
using System.Collections.Generic;
using UnityEngine;

public static class GameScene
{
	public static void Register()
	{
		GamePrefabs.Register();
		// The prefabs are registered first; Create runs only when Host builds the "Game" scene.
		Host.RegisterScene("Game", Create);
	}

	// The root and the board sit at the origin: cell (x, y) is at world (x * blockSize, y * blockSize).
	static void Create()
	{
		GameObject root = Build.Root("Game");
		GameManager gm = Build.Add<GameManager>(root);

		// board: a base texture per cell, index x + y * xCount; NewGame adds the blocks after them
		GameObject board = Build.Child(root, "Board");
		// The four board textures are handed to GameManager so it can swap a cell base's texture
		// later.
		gm.board = board.transform;
		gm.board_01 = Build.Tex("board_01");
		gm.board_02 = Build.Tex("board_02");
		gm.board_03a = Build.Tex("board_03a");
		gm.board_03b = Build.Tex("board_03b");
		for (int y = 0; y < GlobalDefine.yCount; y++)
			for (int x = 0; x < GlobalDefine.xCount; x++)
			{
				// y is the outer loop, so the list is filled x-first. For example, cell (2, 1) is
				// named "Base2_1" and sits at index 2 + 1 * xCount.
				UITexture t = Build.Texture(board, "Base" + x + "_" + y, x * GlobalDefine.blockSize, y * GlobalDefine.blockSize);
				// Every base starts as board_01.
				t.mainTexture = gm.board_01;
				gm.lstBlockBases.Add(t);
			}

		// the rebound and jump-in-place curves end where they start
		gm.moveLinear = Build.Curve(0, 0, 1, 1);
		gm.moveJump = Build.Curve(0, 0, 1, 1);
		gm.moveJump2 = Build.Curve(0, 0, 1, 1);
		// Read as (time, value) pairs, the keys (0,0), (0.5,1), (1,0) peak halfway through and
		// fall back to the start.
		gm.moveTension = Build.Curve(0, 0, 0.5f, 1, 1, 0);
		// This curve only reaches 0.5 before returning to 0, so it covers half the rise of
		// moveTension.
		gm.moveStopItem = Build.Curve(0, 0, 0.5f, 0.5f, 1, 0);
		gm.moveJump3 = Build.Curve(0, 0, 0.5f, 1, 1, 0);
		gm.standingJump = Build.Curve(0, 0, 0.5f, 1, 1, 0);

		// the lesson hand moves in board units, so the tutorial sits on the board's origin
		gm.tutorial = Build.Add<Tutorial>(Build.Child(root, "Tutorial"));
		gm.tutorial.hand = Build.Sprite(gm.tutorial.gameObject, "Hand", "hand").transform;
		gm.tutorial.hand.gameObject.SetActive(false);

		// Index 0 is WHITE at y -300 and index 1 is RED at y 1200; the order of this array follows
		// USER_TURN.
		gm.player = new Player[] { MakePlayer(root, "Player1", USER_TURN.WHITE, -300), MakePlayer(root, "Player2", USER_TURN.RED, 1200) };

		Build.Button(root, "HomeButton", "home_a1", gm, "OnHome", 800, 1200);
		Build.Button(root, "UndoButton", "undo_a1", gm, "OnClickUndo", -200, -300);
		// Only the give-up button is stored on GameManager; the home and undo buttons just call
		// into it.
		gm.giveupButton = Build.Button(root, "GiveupButton", "giveup_a1", gm, "OnClickGiveup", 800, -300);

		// popups, all hidden; they sit over the board's middle
		TurnGuide turnGuide = Build.Add<TurnGuide>(Popup(root, "TurnGuide"));
		turnGuide.teamWidgets = new UIWidget[] { Build.Sprite(turnGuide.gameObject, "Bg", "popup_a1") };
		turnGuide.teamTextures = new UITexture[] { Build.Texture(turnGuide.gameObject, "Tex") };
		turnGuide.turn = new UILabel[] { Build.Label(turnGuide.gameObject, "Turn", "0", 0, 100) };
		// The 700 by 1000 collider covers the popup, so the UIButton below catches a tap anywhere
		// on it.
		Build.Collider(turnGuide.gameObject, 700, 1000);	// a tap anywhere starts play
		EventDelegate.Add(Build.Add<UIButton>(turnGuide.gameObject).onClick, new EventDelegate(turnGuide, "OnClickDisable"));
		gm.turnGuide = turnGuide;

		TutorialGuide tutorialGuide = Build.Add<TutorialGuide>(Popup(root, "TutorialGuide"));
		tutorialGuide.teamTextures = new UITexture[] { Build.Texture(tutorialGuide.gameObject, "Tex") };
		Build.Button(tutorialGuide.gameObject, "Close", "close_a1", tutorialGuide, "OnClickClose", 0, -300);
		gm.tutorialGuide = tutorialGuide;

		UndoTurn undo = Build.Add<UndoTurn>(Popup(root, "UndoTurn"));
		undo.teamSprites = new UISprite[] { Build.Sprite(undo.gameObject, "Bg", "popup_a1") };
		undo.teamTextures = new UITexture[] { Build.Texture(undo.gameObject, "Tex") };
		undo.teamButtons = YesNo(undo, "Yes", "OnUndoTurn", "No", "OnClose");
		EventDelegate.Add(undo.teamButtons[0].onClick, new EventDelegate(undo, "OnClose"));	// yes closes it also when there is nothing to undo
		gm.undoTurn = undo;

		Giveup giveup = Build.Add<Giveup>(Popup(root, "Giveup"));
		giveup.teamSprites = new UISprite[] { Build.Sprite(giveup.gameObject, "Bg", "popup_a1") };
		giveup.teamButtons = YesNo(giveup, "Yes", "OnGiveup", "No", "OnClose");
		gm.giveup = giveup;

		AddTurn addTurn = Build.Add<AddTurn>(Popup(root, "AddTurn"));
		addTurn.teamSprites = new UISprite[] { Build.Sprite(addTurn.gameObject, "Bg", "popup_a1") };
		addTurn.teamButtons = YesNo(addTurn, "Video", "OnClickAddTurn", "Close", "OnClose");
		gm.addTurn = addTurn;

		AIResult aiResult = Build.Add<AIResult>(Popup(root, "AIResult"));
		aiResult.label = Build.Label(aiResult.gameObject, "Label");
		// The empty UIWidget gives the fade a widget on the popup's own object.
		Build.Add<UIWidget>(aiResult.gameObject);
		// The 2 s fade starts disabled, and its end calls OnTweenFinished on AIResult.
		TweenAlpha fade = Tween(aiResult.gameObject, 2f);
		EventDelegate.Add(fade.onFinished, new EventDelegate(aiResult, "OnTweenFinished"));
		gm.aiResult = aiResult;

		TopScore topScore = Build.Add<TopScore>(Popup(root, "TopScore"));
		topScore.teamSprites = new UISprite[] { Build.Sprite(topScore.gameObject, "Bg", "popup_a1") };
		topScore.teamWidgets = new UIWidget[] { Build.Sprite(topScore.gameObject, "Frame", "frame") };
		topScore.topScore = Build.Label(topScore.gameObject, "Score", "0", 0, 100);
		Build.Button(topScore.gameObject, "Close", "close_a1", topScore, "OnClose", 0, -300);
		gm.topScore = topScore;

		// difficulty choices: the taps reach the DifficultySelectUI as the OnClick message
		DifficultySelect select = Build.Add<DifficultySelect>(Popup(root, "DifficultySelect"));
		select.buttons = new DifficultySelectUI[3];
		// Buttons are placed at y 150, 0 and -150 for i = 0, 1, 2.
		string[] names = { "Easy", "Normal", "Hard" }, sprites = { "easy_a1", "medium_a1", "hard_a1" };
		for (int i = 0; i < 3; i++)
		{
			DifficultySelectUI ui = Choice<DifficultySelectUI>(select.gameObject, names[i], sprites[i], 150 - i * 150);
			// The type is cast from the index, so SingleGameDifficulty's order must match the name
			// order Easy, Normal, Hard.
			ui.difficultyType = (SingleGameDifficulty)i;
			ui.sprite = ui.GetComponent<UISprite>();
			ui.button = ui.GetComponent<UIButton>();
			// The check and progress sprites start as lock sprites that the script can change.
			ui.check = Build.Sprite(ui.gameObject, "Check", "lock_01");
			ui.progress = Build.Sprite(ui.gameObject, "Progress", "lock_17");
			select.buttons[i] = ui;
		}
		gm.difficultySelect = select.gameObject;

		DifficultySelectAI selectAI = Build.Add<DifficultySelectAI>(Popup(root, "DifficultySelectAI"));
		selectAI.buttons = new DifficultySelectAIUI[3];
		names = new string[] { "6x6", "7x7", "9x9" };
		sprites = new string[] { "66_a1", "77_a1", "99_a1" };
		for (int i = 0; i < 3; i++)
		{
			DifficultySelectAIUI ui = Choice<DifficultySelectAIUI>(selectAI.gameObject, names[i], sprites[i], 150 - i * 150);
			// Likewise, AIGameDifficulty's order must match the 6x6, 7x7, 9x9 order.
			ui.difficultyType = (AIGameDifficulty)i;
			ui.sprite = ui.GetComponent<UISprite>();
			ui.button = ui.GetComponent<UIButton>();
			ui.check = Build.Sprite(ui.gameObject, "Check", "lock_01");
			ui.progress = Build.Sprite(ui.gameObject, "Progress", "lock_17");
			selectAI.buttons[i] = ui;
		}
		gm.difficultySelectAI = selectAI.gameObject;

		gm.selectItemUI = MakeSelectItem(root);

		// The root is activated last, after every reference above has been assigned.
		root.SetActive(true);
	}

	// a player: avatar, two item buttons, score and turn labels
	static Player MakePlayer(GameObject root, string name, USER_TURN turn, float y)
	{
		// The player is placed at x 0 and the given y, so both players share one layout.
		GameObject go = Build.Child(root, name, 0, y);
		Player p = Build.Add<Player>(go);
		p.turn = turn;

		SoomoaChar avatar = Build.Add<SoomoaChar>(Build.Child(go, "Avatar"));
		avatar.tex = new UITexture[] { Build.Texture(avatar.gameObject, "Body"), Build.Texture(avatar.gameObject, "Head") };
		avatar.eyePos = Build.Child(avatar.gameObject, "Eyes").transform;
		// There are 9 eyes and 11 mouths, and one loop builds both.
		avatar.eye = new GameObject[9];
		avatar.mouse = new GameObject[11];
		for (int i = 0; i < 11; i++)
		{
			// the resting face (index 0) shows
			if (i < 9) avatar.eye[i] = Build.Sprite(avatar.eyePos.gameObject, "Eye" + i, "eye_" + i).gameObject;
			avatar.mouse[i] = Build.Sprite(avatar.gameObject, "Mouth" + i, "mouth_" + i).gameObject;
			if (i > 0) avatar.mouse[i].SetActive(false);
			// In both arrays only index 0 stays active. Eyes exist only for indices 0 to 8, so the
			// eye test stops below 9.
			if (i > 0 && i < 9) avatar.eye[i].SetActive(false);
		}
		avatar.isPlayMenu = false;
		p.avatar = avatar;

		// items: the tap reaches Item as the OnClick message
		for (int i = 0; i < 2; i++)
		{
			// The two item buttons sit at x 300 and 420, each with a 100 by 100 collider.
			UISprite sprite = Build.Sprite(go, "Item" + i, "skill_x", 300 + i * 120, 0);
			Build.Collider(sprite.gameObject, 100, 100);
			Item item = Build.Add<Item>(sprite.gameObject);
			item.player = p;
			// A count badge is placed at the item's top right, (40, 40).
			item.itemCountSprite = Build.Sprite(sprite.gameObject, "Count", "itemx2_a", 40, 40).gameObject;
			sprite.gameObject.SetActive(false);	// GameManager.SetPlayerItem shows it with its item
			p.lstItem.Add(item);
		}
		p.scoreLabel = Build.Label(go, "Score", "0", 150, 0);
		p.turnLabel = Build.Label(go, "Turn", "0", 550, 0);
		return p;
	}

	// the item selection: both players' item sets, records, play buttons, tooltips and the double-item purchase
	static SelectItemUI MakeSelectItem(GameObject root)
	{
		GameObject go = Popup(root, "SelectItem");
		SelectItemUI s = Build.Add<SelectItemUI>(go);
		s.lstPlayer1Items = new List<ItemType>();
		s.lstPlayer2Items = new List<ItemType>();
		s.playPopup = Build.Sprite(go, "PlayPopup", "popup_a1").gameObject;
		s.SelectItemPopup = Build.Sprite(go, "ItemPopup", "popup_a2").gameObject;

		s.player1ItemUI = ItemSet(go, "P1", false, -250);
		s.player2ItemUI = ItemSet(go, "P2", true, 250);
		s.selectedItem0 = new UISprite[2];
		s.selectedItem1 = new UISprite[2];
		s.selectedItemShadow0 = new GameObject[2];
		s.selectedItemShadow1 = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Each player's set object is found through the parent of its first item sprite. For
			// example, i = 1 gives the "P2" object built by ItemSet.
			GameObject set = (i == 0 ? s.player1ItemUI : s.player2ItemUI)[0].transform.parent.gameObject;
			// The two chosen-item slots sit 120 below the row, at x -50 and 50, and each has a
			// shadow child.
			s.selectedItem0[i] = Build.Sprite(set, "Slot0", "skill_x", -50, -120);
			s.selectedItem1[i] = Build.Sprite(set, "Slot1", "skill_x", 50, -120);
			s.selectedItemShadow0[i] = Build.Sprite(s.selectedItem0[i].gameObject, "Shadow", "skill_shadow").gameObject;
			s.selectedItemShadow1[i] = Build.Sprite(s.selectedItem1[i].gameObject, "Shadow", "skill_shadow").gameObject;
		}

		s.win = new UILabel[] { Build.Label(go, "Win", "0", -100, 0) };
		s.lose = new UILabel[] { Build.Label(go, "Lose", "0", 0, 0) };
		s.draw = new UILabel[] { Build.Label(go, "Draw", "0", 100, 0) };
		s.highScore = Build.Label(go, "HighScore", "0", 0, 100);

		s.playButtonItemSelect = Build.Button(go, "Play", "playitem_a1", s, "OnClickPlayItem", 100, -400);
		UIButton playNormal = Build.Button(go, "PlayNormal", "play_a1", s, "OnClickPlayNormal", -100, -400);
		UIButton back = Build.Button(go, "Back", "back_a1", s, "OnDifficultySelect", -250, 400);
		s.doubleItem = Build.Button(go, "DoubleItem", "double_a1", s, "OnClickBuyDoubleItem", 250, 400);
		s.teamButtons = new UIButton[] { s.playButtonItemSelect, playNormal, back };
		// The two popup backgrounds are tinted through their UISprite components.
		s.teamSprites = new UISprite[] { s.playPopup.GetComponent<UISprite>(), s.SelectItemPopup.GetComponent<UISprite>() };
		s.teamTextures = new UITexture[] { Build.Texture(go, "Tex") };
		s.teamWidgets = new UIWidget[] { Build.Sprite(go, "Frame", "frame") };
		s.opponentSprites = new UISprite[] { Build.Sprite(go, "OpponentBg", "popup_b1", 0, 250) };

		// the tooltip fades in; one child per item, index (int)item - 1
		s.skillTooltipParent = Tween(Build.Add<UIWidget>(Build.Child(go, "Tooltip", 0, -150)).gameObject, 0.3f);
		s.skillTooltipParent.from = 0;
		s.skillTooltipParent.to = 1;
		string[] names = { "Jump", "Stop", "Push", "Block" };
		s.skillTooltip = new GameObject[4];
		// Built in ItemSet's order, so ItemType 1 (Jump) maps to tooltip 0 and ItemType 4 (Block)
		// to tooltip 3.
		for (int i = 0; i < 4; i++) s.skillTooltip[i] = Build.Label(s.skillTooltipParent.gameObject, names[i], names[i]).gameObject;
		// An empty array, not null.
		s.difficultySelectUI = new DifficultySelectUI[0];
		return s;
	}

	// four item choices under a parent: JUMP, STOP, PUSH, BLOCK
	static ItemSelectUI[] ItemSet(GameObject parent, string name, bool player2, float y)
	{
		GameObject set = Build.Child(parent, name, 0, y);
		string[] names = { "Jump", "Stop", "Push", "Block" };
		ItemSelectUI[] items = new ItemSelectUI[4];
		for (int i = 0; i < 4; i++)
		{
			// The choices are placed at x -150, -50, 50 and 150, using sprites skill_1 to skill_4.
			UISprite sprite = Build.Sprite(set, names[i], "skill_" + (i + 1), -150 + i * 100, 0);
			Build.Collider(sprite.gameObject, 100, 100);
			ItemSelectUI ui = Build.Add<ItemSelectUI>(sprite.gameObject);
			// ItemType values run from 1 to 4 here, one above the index.
			ui.itemType = (ItemType)(i + 1);
			ui.isPlayer2 = player2;
			ui.sprite = sprite;
			ui.check = Build.Sprite(sprite.gameObject, "Check", "check_a1").gameObject;
			items[i] = ui;
		}
		return items;
	}

	// a hidden popup over the board's middle
	static GameObject Popup(GameObject root, string name)
	{
		// Every popup is offset to (300, 450) from the root and starts inactive.
		GameObject go = Build.Child(root, name, 300, 450);
		go.SetActive(false);
		return go;
	}

	// a difficulty button: sprite, UIButton and collider on the object itself, with its script
	static T Choice<T>(GameObject parent, string name, string sprite, float y) where T : MonoBehaviour
	{
		// The target and method are null, so the button carries no delegate of its own; the
		// returned script is added to the button's object.
		return Build.Add<T>(Build.Button(parent, name, sprite, null, null, 0, y).gameObject);
	}

	// yes / no buttons of a dialog, as its team buttons
	static UIButton[] YesNo(MonoBehaviour dialog, string yes, string onYes, string no, string onNo)
	{
		// Sprite names come from the lowercased labels. For example, "Yes" gives "yes_a1" and
		// "Video" gives "video_a1". The first button is at x -100 and the second at x 100, both at
		// y -200.
		return new UIButton[] {
			Build.Button(dialog.gameObject, yes, yes.ToLower() + "_a1", dialog, onYes, -100, -200),
			Build.Button(dialog.gameObject, no, no.ToLower() + "_a1", dialog, onNo, 100, -200) };
	}

	// a fade from 1 to 0 (not playing until its script plays it)
	static TweenAlpha Tween(GameObject go, float duration)
	{
		TweenAlpha ta = Build.Add<TweenAlpha>(go);
		ta.from = 1;
		ta.to = 0;
		ta.duration = duration;
		// Disabled so the fade does not start as soon as it is built.
		ta.enabled = false;
		return ta;
	}
}
