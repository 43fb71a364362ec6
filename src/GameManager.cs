using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one game of the Game scene: the board (lstBlocks, index x + y * xCount, y grows to the top),
/// the rules of moves and lines, turns, the tutorial lessons and the end of the game.
/// </summary>
public class GameManager : SingletonDestroy<GameManager> {

	public Transform board;
	public List<Block> lstBlocks = new List<Block>();
	public List<UITexture> lstBlockBases = new List<UITexture>();
	public Texture2D board_01;
	public Texture2D board_02;
	public Texture2D board_03a;
	public Texture2D board_03b;

	// The rebound, jump and standing-jump curves end where they start.
	public AnimationCurve moveLinear;
	public AnimationCurve moveTension;
	public AnimationCurve moveJump;
	public AnimationCurve moveJump2;
	public AnimationCurve moveJump3;
	public AnimationCurve standingJump;
	public AnimationCurve moveStopItem;

	// [0] WHITE = player 1, [1] RED = player 2 or the computer.
	public Player[] player;
	public Tutorial tutorial;
	public UndoTurn undoTurn;
	public TutorialGuide tutorialGuide;
	public GameObject difficultySelect;
	public GameObject difficultySelectAI;
	public SelectItemUI selectItemUI;
	public TurnGuide turnGuide;
	public AddTurn addTurn;
	public AIResult aiResult;
	public TopScore topScore;
	public Giveup giveup;
	public UIButton giveupButton;

	[HideInInspector]
	public Player currPlayer;
	[HideInInspector]
	public Block currPath;
	[HideInInspector]
	public GAME_STATE gameState = GAME_STATE.READY;
	[HideInInspector]
	public ItemType p1MultiItem0;
	[HideInInspector]
	public ItemType p1MultiItem1;
	[HideInInspector]
	public ItemType p2MultiItem0;
	[HideInInspector]
	public ItemType p2MultiItem1;
	[HideInInspector]
	public bool itemGame;
	[HideInInspector]
	public bool waitingEffect;

	void Awake()
	{
		// Set before the Items' Start, which reads it.
		player[1].playerType = (GlobalDefine.gameMode == GameMode.VS) ? PlayerType.PERSON : PlayerType.AI;
	}

	void Start()
	{
		player[0].avatar.playerColor = GlobalDefine.playerColor;
		player[0].avatar.UpdateColor();
		player[1].avatar.playerColor = GlobalDefine.GetOpponentColor();
		player[1].avatar.UpdateColor();

		gameState = GAME_STATE.READY;
		// The ad for this play is over: the next play from the menu shows one again.
		GlobalDefine.showADForPlay = false;
		if (GlobalDefine.gameMode == GameMode.SINGLE)
			difficultySelect.SetActive(true);
		else if (GlobalDefine.gameMode == GameMode.AI)
			difficultySelectAI.SetActive(true);
		else
			selectItemUI.gameObject.SetActive(true);

		Singleton<BackButton>.Instance.backEvent = OnHome;
		Singleton<GoogleAdsManager>.Instance.ShowBanner();
	}

	public void OnHome()
	{
		Singleton<GoogleAdsManager>.Instance.HideBanner();
		SceneManager.LoadScene("Main");
	}

	/// <summary>
	/// The running tutorial lesson (SINGLE, tutorial count 0..6), else -1.
	/// </summary>
	public int GetLesson()
	{
		int count = Record.GetTutorialCount();
		return (GlobalDefine.gameMode == GameMode.SINGLE && count < 7) ? count : -1;
	}

	/// <summary>
	/// Builds a new board (a lesson's or a random one), clears scores and undo, and shows the turn
	/// guide, which starts play (PlayGame).
	/// </summary>
	public void NewGame()
	{
		int xCount = GlobalDefine.xCount;
		int yCount = GlobalDefine.yCount;
		Block.BLOCK_TYPE[] types = new Block.BLOCK_TYPE[xCount * yCount];
		int lesson = GetLesson();
		if (lesson >= 0)
		{
			for (int i = 0; i < tutorial.GetTutorialBlockCount(lesson); ++i)
			{
				TutorialBlock tb = tutorial.GetTutorialBlock(lesson, i);
				types[tb.x + tb.y * xCount] = tb.blockType;
			}
			tutorial.Reset();
		}
		else
		{
			List<int> lstWall = new List<int>();
			List<int> lstInput = new List<int>();
			BoardChecker.RandomBlock(ref lstWall, ref lstInput, GlobalDefine.gameMode);
			foreach (int i in lstWall)
				types[i] = Block.BLOCK_TYPE.WALL;
			foreach (int i in lstInput)
				types[i] = Block.BLOCK_TYPE.INPUT;

			// The rows RandomBlock leaves out are fixed walls.
			bool single = (GlobalDefine.gameMode == GameMode.SINGLE);
			bool ai = (GlobalDefine.gameMode == GameMode.AI || GlobalDefine.gameMode == GameMode.PVC);
			int border = 0;
			if ((single && GlobalDefine.difficulty == SingleGameDifficulty.EASY) || (ai && GlobalDefine.difficultyAI == AIGameDifficulty._6x6))
				border = 2;
			else if ((single && GlobalDefine.difficulty == SingleGameDifficulty.NORMAL) || (ai && GlobalDefine.difficultyAI == AIGameDifficulty._7x7))
				border = 1;
			for (int i = 0; i < types.Length; ++i)
			{
				if (i / xCount < border || i / xCount >= yCount - border)
					types[i] = Block.BLOCK_TYPE.WALL_FIXED;
			}
		}

		for (int i = 0; i < lstBlocks.Count; ++i)
			Destroy(lstBlocks[i].gameObject);
		lstBlocks.Clear();

		GameObject blockEmptyPrefab = (GameObject)Resources.Load("Prefabs/BlockEmpty");
		GameObject blockWallPrefab = (GameObject)Resources.Load("Prefabs/BlockWall");
		GameObject blockInputPrefab = (GameObject)Resources.Load("Prefabs/BlockInput");
		for (int y = 0; y < yCount; ++y)
		{
			for (int x = 0; x < xCount; ++x)
			{
				Block.BLOCK_TYPE type = types[x + y * xCount];
				GameObject prefab = (type == Block.BLOCK_TYPE.EMPTY) ? blockEmptyPrefab : ((type == Block.BLOCK_TYPE.INPUT) ? blockInputPrefab : blockWallPrefab);
				Block b = CreateBlock(prefab, x, y);
				b.blockType = type;
				lstBlocks.Add(b);
			}
		}

		ClearPath();
		currPath = null;
		Player.processing = false;
		tutorial.SetTutorialInfo(null);
		undoTurn.Reset();
		foreach (Player p in player)
		{
			p.score = 0;
			p.lstScore.Clear();
			p.numberCount = 0;
			p.currItem = null;
			p.turnCount = TurnGuide.GetTurnCount();
			p.UpdateScore();
		}
		// The first two lessons are played alone.
		if (IsSolo())
			player[1].turnCount = 0;
		UpdateTurnCount();

		currPlayer = player[0];
		gameState = GAME_STATE.READY;
		turnGuide.gameObject.SetActive(true);
	}

	/// <summary>
	/// A block made from prefab, resting on cell (x, y) of the board.
	/// </summary>
	public Block CreateBlock(GameObject prefab, int x, int y)
	{
		GameObject go = Instantiate(prefab);
		go.transform.parent = board;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(x * GlobalDefine.blockSize, y * GlobalDefine.blockSize, 0f);
		Block b = go.GetComponent<Block>();
		b.posX = x;
		b.posY = y;
		return b;
	}

	public bool IsSolo()
	{
		return GlobalDefine.gameMode == GameMode.SINGLE && Record.GetTutorialCount() < 2;
	}

	/// <summary>
	/// Player 1 begins.
	/// </summary>
	public void PlayGame()
	{
		currPlayer = player[0];
		gameState = GAME_STATE.PLAY;
		player[0].avatar.ResetTurn(true);
		player[1].avatar.ResetTurn(false);
		EnableGiveup(true);
		StartTurn(false);
	}

	/// <summary>
	/// Each player's two items for this game; with itemGame false none can be used.
	/// </summary>
	public void SetPlayerItem()
	{
		bool record = (GlobalDefine.gameMode == GameMode.SINGLE || GlobalDefine.gameMode == GameMode.AI);
		ItemType item0 = record ? (ItemType)Record.GetItem0() : p1MultiItem0;
		ItemType item1 = record ? (ItemType)Record.GetItem1() : p1MultiItem1;
		ItemType[] types = { item0, item1, record ? item0 : p2MultiItem0, record ? item1 : p2MultiItem1 };
		for (int i = 0; i < 4; ++i)
		{
			Player p = player[i / 2];
			Item item = p.lstItem[i % 2];
			item.player = p;
			item.itemType = types[i];
			item.isSelected = false;
			item.isUsed = (!itemGame || types[i] == ItemType.NONE);
			item.GetComponent<UISprite>().spriteName = (types[i] == ItemType.NONE) ? "skill_x" : "skill_" + (int)types[i];
			// Shown from now on: Item's Awake reads the double item, its Start keeps this sprite for RevertItem.
			item.gameObject.SetActive(true);
			ColorManager.SelectItem(item.gameObject, false);
			if (item.isUsed && types[i] != ItemType.NONE)
				ColorManager.UseItem(item.gameObject);
		}
		player[0].currItem = null;
		player[1].currItem = null;
	}

	/// <summary>
	/// Hands the turn to the other player while that one has turns left; with no turns left at all
	/// the add-turn popup opens (its close ends the game). aiWait: score effects are still on screen.
	/// </summary>
	public void NextTurn(bool aiWait = false)
	{
		// Every block rests on its cell when a move ends.
		foreach (Block b in lstBlocks)
			b.transform.localPosition = new Vector3(b.posX * GlobalDefine.blockSize, b.posY * GlobalDefine.blockSize, 0f);
		// A move still resolving when the game ended does not start another turn.
		if (gameState == GAME_STATE.END)
			return;

		if (player[0].turnCount <= 0 && player[1].turnCount <= 0)
		{
			gameState = GAME_STATE.READY;
			EnableGiveup(false);
			addTurn.gameObject.SetActive(true);
			return;
		}

		if (GetOpponentPlayer().turnCount > 0)
			currPlayer = GetOpponentPlayer();
		gameState = GAME_STATE.PLAY;
		// A spent or dropped BLOCK item leaves no wall shown as movable.
		EnableBlock(currPlayer.currItem != null && currPlayer.currItem.itemType == ItemType.BLOCK);
		player[0].avatar.ResetTurn(currPlayer == player[0]);
		player[1].avatar.ResetTurn(currPlayer == player[1]);
		EnableGiveup(true);
		StartTurn(aiWait);
	}

	// The tutorial's next step for player 1, or the computer's move.
	void StartTurn(bool aiWait)
	{
		int lesson = GetLesson();
		if (lesson >= 0)
			tutorial.SetTutorialInfo((currPlayer == player[0]) ? tutorial.GetNextTutorial(lesson) : null);
		if (currPlayer.playerType == PlayerType.AI)
			currPlayer.PlayTurn(aiWait);
	}

	/// <summary>
	/// The add-turn video's reward: one more turn each, and play goes on.
	/// </summary>
	public void AddTurn()
	{
		player[0].turnCount += 1;
		if (!IsSolo())
			player[1].turnCount += 1;
		UpdateTurnCount();
		NextTurn();
	}

	public void UpdateTurnCount(Player p)
	{
		p.turnCount--;
		UpdateTurnCount();
	}

	public void UpdateTurnCount()
	{
		foreach (Player p in player)
			p.turnLabel.text = p.turnCount.ToString();
	}

	public void UpdateScore(Player p)
	{
		p.UpdateScore();
	}

	public Player GetOpponentPlayer()
	{
		return (currPlayer == player[0]) ? player[1] : player[0];
	}

	public void EndGame(bool giveup)
	{
		gameState = GAME_STATE.END;
		EnableGiveup(false);
		tutorial.SetTutorialInfo(null);
		Singleton<SoundManager>.Instance.PauseBGMandPlayBGM(3f);

		int score0 = player[0].score;
		int score1 = player[1].score;
		string result;
		if (GlobalDefine.gameMode == GameMode.SINGLE)
		{
			result = giveup ? "GIVE UP" : "END";
			if (!giveup)
				Record.SetTutorialCount(Record.GetTutorialCount() + 1);
			if (score0 > Record.GetHighScore())
			{
				result += ", HIGH SCORE";
				Record.SetHighscore(score0);
				GameObject go = Instantiate((GameObject)Resources.Load("Prefabs/TopScoreEffect"));
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				StartCoroutine(ShowTopScore());
				player[0].avatar.Highscore();
			}
			else
			{
				player[0].avatar.ResultSingle();
			}
		}
		else
		{
			// A give-up loses for the player who gives up (player 1 against the computer).
			Player winner = null;
			if (giveup)
				winner = (GlobalDefine.gameMode == GameMode.AI) ? player[1] : GetOpponentPlayer();
			else if (score0 != score1)
				winner = (score0 > score1) ? player[0] : player[1];

			if (GlobalDefine.gameMode == GameMode.AI)
			{
				int w = 0, l = 0, d = 0;
				Record.GetWLD(ref w, ref l, ref d);
				if (winner == player[0])
					++w;
				else if (winner == null)
					++d;
				else
					++l;
				Record.SetWLD(w, l, d);
				Record.SetAIGameCount(Record.GetAIGameCount() + 1);
				if (score0 > Record.GetAIHighscore())
					Record.SetAIHighscore(score0);
				result = (winner == null) ? "DRAW" : ((winner == player[0]) ? "WIN" : "LOSE");
			}
			else
			{
				result = (winner == null) ? "DRAW" : ((winner == player[0]) ? "PLAYER 1 WIN" : "PLAYER 2 WIN");
			}
			aiResult.label.text = result;
			aiResult.gameObject.SetActive(true);

			foreach (Player p in player)
			{
				if (winner == null || winner == p)
					p.avatar.Win();
				else
					p.avatar.Lose();
			}
		}
		Debug.Log("Game end (" + GlobalDefine.gameMode + "): " + result + ", score " + score0 + " : " + score1);
	}

	IEnumerator ShowTopScore()
	{
		while (waitingEffect)
			yield return null;
		topScore.gameObject.SetActive(true);
	}

	public bool IsAbleToGiveup()
	{
		return gameState == GAME_STATE.PLAY && !Player.processing;
	}

	public void EnableGiveup(bool enable)
	{
		giveupButton.GetComponent<BoxCollider>().enabled = enable;
	}

	public void OnClickGiveup()
	{
		if (IsAbleToGiveup())
			giveup.gameObject.SetActive(true);
	}

	public void OnClickUndo()
	{
		if (gameState == GAME_STATE.PLAY && !Player.processing)
			undoTurn.gameObject.SetActive(true);
	}

	public Block GetBlock(int x, int y)
	{
		return lstBlocks[x + y * GlobalDefine.xCount];
	}

	bool IsType(int x, int y, Block.BLOCK_TYPE type)
	{
		if (x < 0 || y < 0 || x >= GlobalDefine.xCount || y >= GlobalDefine.yCount)
			return false;
		return GetBlock(x, y).blockType == type;
	}

	static void GetStep(MOVE_DIR dir, out int dx, out int dy)
	{
		dx = (dir == MOVE_DIR.LEFT) ? -1 : ((dir == MOVE_DIR.RIGHT) ? 1 : 0);
		dy = (dir == MOVE_DIR.BOTTOM) ? -1 : ((dir == MOVE_DIR.TOP) ? 1 : 0);
	}

	/// <summary>
	/// Slides from (x, y) along dir over EMPTY cells, with jump over the first WALL reached whose far
	/// side is EMPTY (wallX -1 when none). (nx, ny) is where it stops; path (may be null) gets the
	/// cells passed, the last one stop. Returns the number of cells passed.
	/// </summary>
	int Slide(int x, int y, MOVE_DIR dir, bool jump, ref int nx, ref int ny, ref int wallX, ref int wallY, List<BlockPath> path)
	{
		int dx, dy;
		GetStep(dir, out dx, out dy);
		int count = 0;
		nx = x;
		ny = y;
		wallX = -1;
		wallY = -1;
		while (true)
		{
			int cx = nx + dx;
			int cy = ny + dy;
			if (IsType(cx, cy, Block.BLOCK_TYPE.EMPTY))
			{
				++count;
				if (path != null)
				{
					BlockPath bp = new BlockPath();
					bp.x = cx;
					bp.y = cy;
					path.Add(bp);
				}
			}
			else if (jump && wallX < 0 && IsType(cx, cy, Block.BLOCK_TYPE.WALL) && IsType(cx + dx, cy + dy, Block.BLOCK_TYPE.EMPTY))
			{
				wallX = cx;
				wallY = cy;
			}
			else
			{
				break;
			}
			nx = cx;
			ny = cy;
		}
		if (path != null && path.Count > 0)
			path[path.Count - 1].stop = true;
		return count;
	}

	public bool MoveBlock(int x, int y, MOVE_DIR dir, ref int nx, ref int ny)
	{
		int wallX = 0, wallY = 0;
		return Slide(x, y, dir, false, ref nx, ref ny, ref wallX, ref wallY, null) > 0;
	}

	/// <summary>
	/// False when no wall can be jumped (the caller then slides plainly).
	/// </summary>
	public bool MoveBlockJump(int x, int y, MOVE_DIR dir, ref int nx, ref int ny, ref int wallX, ref int wallY)
	{
		Slide(x, y, dir, true, ref nx, ref ny, ref wallX, ref wallY, null);
		return wallX >= 0;
	}

	public bool GetStopList(int x, int y, bool jump, ref List<BlockPath> lstTop, ref List<BlockPath> lstBottom, ref List<BlockPath> lstLeft, ref List<BlockPath> lstRight)
	{
		int nx = 0, ny = 0, wallX = 0, wallY = 0;
		int count = Slide(x, y, MOVE_DIR.TOP, jump, ref nx, ref ny, ref wallX, ref wallY, lstTop);
		count += Slide(x, y, MOVE_DIR.BOTTOM, jump, ref nx, ref ny, ref wallX, ref wallY, lstBottom);
		count += Slide(x, y, MOVE_DIR.LEFT, jump, ref nx, ref ny, ref wallX, ref wallY, lstLeft);
		count += Slide(x, y, MOVE_DIR.RIGHT, jump, ref nx, ref ny, ref wallX, ref wallY, lstRight);
		return count > 0;
	}

	/// <summary>
	/// Per direction: where a push chain can move, the cells its farthest block passes; elsewhere
	/// the plain slide path.
	/// </summary>
	public bool GetStopListPush(int x, int y, ref List<BlockPath> lstTop, ref List<BlockPath> lstBottom, ref List<BlockPath> lstLeft, ref List<BlockPath> lstRight)
	{
		List<BlockPath>[] paths = { lstLeft, lstRight, lstTop, lstBottom };
		List<int> lstX = new List<int>();
		List<int> lstY = new List<int>();
		int nx = 0, ny = 0, wallX = 0, wallY = 0, count = 0;
		for (int d = 0; d < 4; ++d)
		{
			int fx = x, fy = y;
			if (GetPushList(x, y, (MOVE_DIR)d, currPlayer.turn, ref lstX, ref lstY))
			{
				fx = lstX[lstX.Count - 1];
				fy = lstY[lstY.Count - 1];
			}
			count += Slide(fx, fy, (MOVE_DIR)d, false, ref nx, ref ny, ref wallX, ref wallY, paths[d]);
		}
		return count > 0;
	}

	/// <summary>
	/// The NUMBER blocks lined up directly in front of (x, y) along dir, nearest first. False when
	/// there is none or the farthest cannot move.
	/// </summary>
	public bool GetPushList(int x, int y, MOVE_DIR dir, USER_TURN turn, ref List<int> lstX, ref List<int> lstY)
	{
		lstX.Clear();
		lstY.Clear();
		int dx, dy;
		GetStep(dir, out dx, out dy);
		for (int cx = x + dx, cy = y + dy; IsType(cx, cy, Block.BLOCK_TYPE.NUMBER); cx += dx, cy += dy)
		{
			lstX.Add(cx);
			lstY.Add(cy);
		}
		int nx = 0, ny = 0;
		return lstX.Count > 0 && MoveBlock(lstX[lstX.Count - 1], lstY[lstY.Count - 1], dir, ref nx, ref ny);
	}

	/// <summary>
	/// Exchanges the blocks of two cells. The block now at (x1, y1) goes onto its cell at once, the
	/// one at (x2, y2) too unless its tween is still moving it there. apply: the move is over and
	/// the lines through (x2, y2) score for the current player.
	/// </summary>
	public void Swap(int x1, int y1, int x2, int y2, bool apply, bool moving)
	{
		int index1 = x1 + y1 * GlobalDefine.xCount;
		int index2 = x2 + y2 * GlobalDefine.xCount;
		Block b1 = lstBlocks[index1];
		Block b2 = lstBlocks[index2];
		lstBlocks[index1] = b2;
		lstBlocks[index2] = b1;
		b2.posX = x1;
		b2.posY = y1;
		b1.posX = x2;
		b1.posY = y2;
		b2.transform.localPosition = new Vector3(x1 * GlobalDefine.blockSize, y1 * GlobalDefine.blockSize, 0f);
		if (!moving)
			b1.transform.localPosition = new Vector3(x2 * GlobalDefine.blockSize, y2 * GlobalDefine.blockSize, 0f);

		if (apply)
		{
			List<int> lstCell = new List<int>();
			List<bool> lstDuplicate = new List<bool>();
			List<int> lstScore = new List<int>();
			CheckScore(x2, y2, ref lstCell, ref lstDuplicate, ref lstScore, true);
		}
	}

	/// <summary>
	/// The board as numbers (0: no number block), index x + y * xCount.
	/// </summary>
	public int[] GetGrid()
	{
		int[] grid = new int[lstBlocks.Count];
		for (int i = 0; i < lstBlocks.Count; ++i)
			grid[i] = (lstBlocks[i].blockType == Block.BLOCK_TYPE.NUMBER) ? lstBlocks[i].number : 0;
		return grid;
	}

	/// <summary>
	/// Every line of three numbers through (x, y) on a grid of numbers: three cell indices each, the
	/// hundreds digit first; row lines left to right, then column lines from the top down.
	/// </summary>
	public static void GetLines(int[] grid, int x, int y, List<int> lstLine)
	{
		int xCount = GlobalDefine.xCount;
		if (grid[x + y * xCount] == 0)
			return;
		for (int sx = x - 2; sx <= x; ++sx)
		{
			if (sx >= 0 && sx + 2 < xCount)
				AddLine(grid, lstLine, sx + y * xCount, 1);
		}
		for (int sy = y + 2; sy >= y; --sy)
		{
			if (sy < GlobalDefine.yCount && sy - 2 >= 0)
				AddLine(grid, lstLine, x + sy * xCount, -xCount);
		}
	}

	static void AddLine(int[] grid, List<int> lstLine, int first, int step)
	{
		if (grid[first] > 0 && grid[first + step] > 0 && grid[first + step * 2] > 0)
		{
			lstLine.Add(first);
			lstLine.Add(first + step);
			lstLine.Add(first + step * 2);
		}
	}

	/// <summary>
	/// A value already made this game by either player scores nothing.
	/// </summary>
	public bool IsScored(int value)
	{
		return player[0].lstScore.Contains(value) || player[1].lstScore.Contains(value);
	}

	/// <summary>
	/// The lines through (x, y): three cell indices each into lstCell and a duplicate flag per index;
	/// lstScore gets each value that is not a duplicate (a value already scored, or made twice here).
	/// unique: a line already in lstCell is skipped. apply: the values score for the current player.
	/// </summary>
	public void CheckScore(int x, int y, ref List<int> lstCell, ref List<bool> lstDuplicate, ref List<int> lstScore, bool apply, bool unique = false)
	{
		int[] grid = GetGrid();
		List<int> lstLine = new List<int>();
		GetLines(grid, x, y, lstLine);
		for (int n = 0; n < lstLine.Count; n += 3)
		{
			if (unique && HasLine(lstCell, lstLine, n))
				continue;
			int value = grid[lstLine[n]] * 100 + grid[lstLine[n + 1]] * 10 + grid[lstLine[n + 2]];
			bool duplicate = IsScored(value) || lstScore.Contains(value);
			for (int i = 0; i < 3; ++i)
			{
				lstCell.Add(lstLine[n + i]);
				lstDuplicate.Add(duplicate);
			}
			if (duplicate)
				continue;
			lstScore.Add(value);
			if (apply)
			{
				currPlayer.score += value;
				currPlayer.lstScore.Add(value);
			}
		}
	}

	static bool HasLine(List<int> lstCell, List<int> lstLine, int n)
	{
		for (int i = 0; i + 2 < lstCell.Count; i += 3)
		{
			if (lstCell[i] == lstLine[n] && lstCell[i + 1] == lstLine[n + 1] && lstCell[i + 2] == lstLine[n + 2])
				return true;
		}
		return false;
	}

	/// <summary>
	/// Paints the paths of the selected block: path cells board_02, stop cells in the current
	/// player's colour.
	/// </summary>
	public void EnableBlockPath(List<BlockPath> lstTop, List<BlockPath> lstBottom, List<BlockPath> lstLeft, List<BlockPath> lstRight)
	{
		ClearPath();
		Texture2D stopTexture = (currPlayer.GetColor() == PlayerColor.BLUE) ? board_03a : board_03b;
		foreach (List<BlockPath> lst in new List<BlockPath>[] { lstTop, lstBottom, lstLeft, lstRight })
		{
			foreach (BlockPath bp in lst)
				lstBlockBases[bp.x + bp.y * GlobalDefine.xCount].mainTexture = bp.stop ? stopTexture : board_02;
		}
	}

	public void ClearPath()
	{
		foreach (UITexture t in lstBlockBases)
			t.mainTexture = board_01;
	}

	public void DisablePushSpriteAll()
	{
		foreach (Block b in lstBlocks)
		{
			if (b.blockType == Block.BLOCK_TYPE.NUMBER || b.blockType == Block.BLOCK_TYPE.WALL)
				b.EnablePushSprite(false);
		}
	}

	/// <summary>
	/// Shows or hides the walls the BLOCK item can move.
	/// </summary>
	public void EnableBlock(bool enable)
	{
		foreach (Block b in lstBlocks)
		{
			if (b.blockType == Block.BLOCK_TYPE.WALL)
				b.EnablePushSprite(enable);
		}
	}

	/// <summary>
	/// Only the block at (x, y) takes input; (-1, -1): every block.
	/// </summary>
	public void EnableBlockForTutorial(int x, int y)
	{
		foreach (Block b in lstBlocks)
		{
			BoxCollider box = b.GetComponent<BoxCollider>();
			if (box != null)
				box.enabled = (x < 0 && y < 0) || (b.posX == x && b.posY == y);
		}
	}
}
