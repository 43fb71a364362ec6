using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One side of the game: score, turns left, numbers placed and two items. The computer player
/// (playerType AI) chooses its moves here and plays them through the same calls as a person.
/// </summary>
public class Player : MonoBehaviour {
	// A move is resolving: input is refused. Block clears it at the end of each move.
	public static bool processing = false;

	public USER_TURN turn;
	public PlayerType playerType;
	public AIDifficultyType difficultyType;
	public SoomoaChar avatar;
	public List<Item> lstItem = new List<Item>();
	public UILabel scoreLabel;
	public UILabel turnLabel;
	[HideInInspector]
	public Item currItem;
	public int turnCount;
	public int score;
	public List<int> lstScore = new List<int>();
	public int numberCount;

	// Computer moves: kind * 1000 + cell * 4 + dir.
	const int PUT = 0;
	const int SLIDE = 1;
	const int PUSH = 2;

	public PlayerColor GetColor()
	{
		return (turn == USER_TURN.WHITE) ? GlobalDefine.playerColor : GlobalDefine.GetOpponentColor();
	}

	public void UpdateScore()
	{
		scoreLabel.text = score.ToString();
	}

	/// <summary>
	/// Places this player's next number (1..9 in turn) on the input cell (x, y): the effect plays,
	/// then the number block takes the cell and its lines score.
	/// </summary>
	public void PushNumber(int x, int y)
	{
		processing = true;
		int number = numberCount % 9 + 1;
		numberCount++;

		PutNumberEffect.currNumber = number;
		PutNumberEffect.posX = x;
		PutNumberEffect.posY = y;
		PutNumberEffect.currColor = GetColor();
		PutNumberEffect.destroyCallback = delegate (int px, int py) { PutBlock(px, py, number); };
		Instantiate((GameObject)Resources.Load("Prefabs/PutNumberEffect"));

		SingletonDestroy<GameManager>.Instance.UpdateTurnCount(this);
		Singleton<SoundManager>.Instance.PlaySound("put");
	}

	void PutBlock(int x, int y, int number)
	{
		GameManager gm = SingletonDestroy<GameManager>.Instance;
		int index = x + y * GlobalDefine.xCount;
		Destroy(gm.lstBlocks[index].gameObject);

		Block b = gm.CreateBlock((GameObject)Resources.Load("Prefabs/Block" + number), x, y);
		b.turn = turn;
		ColorManager.UpdateNumberBlock(b.gameObject, number - 1, GetColor());
		gm.lstBlocks[index] = b;
		b.CheckScoreForPutBlock();
	}

	/// <summary>
	/// The give-up effect, then callback.
	/// </summary>
	public void GiveupEffect(System.Action callback)
	{
		// No move starts while the effect plays.
		SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.READY;
		GameObject go = Instantiate((GameObject)Resources.Load("Prefabs/ScreenEffect"));
		go.transform.parent = SingletonDestroy<GameManager>.Instance.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.GetComponent<ScreenEffect>().endEvent = callback;
	}

	/// <summary>
	/// The computer's turn: it waits (longer while score effects are on screen), then plays.
	/// </summary>
	public void PlayTurn(bool aiWait)
	{
		processing = true;
		StartCoroutine(PlayTurnDelay(aiWait));
	}

	IEnumerator PlayTurnDelay(bool aiWait)
	{
		// The move that ended clears processing after its NextTurn: hold input again from here on.
		yield return null;
		processing = true;
		yield return new WaitForSeconds(aiWait ? 1.5f : 0.5f);

		GameManager gm = SingletonDestroy<GameManager>.Instance;
		if (gm.gameState != GAME_STATE.PLAY || gm.currPlayer != this)
			yield break;
		processing = true;

		// Its scripted tutorial step, when that still is a legal move.
		int lesson = gm.GetLesson();
		TutorialInfo info = (lesson >= 0) ? gm.tutorial.GetNextTutorialAI(lesson) : null;
		if (info != null)
		{
			Block b = gm.GetBlock(info.x, info.y);
			int nx = 0, ny = 0;
			if (info.put ? (b.blockType == Block.BLOCK_TYPE.INPUT) : (b.blockType == Block.BLOCK_TYPE.NUMBER && b.turn == turn && gm.MoveBlock(info.x, info.y, info.dir, ref nx, ref ny)))
			{
				PlayMove(info.put ? PUT : SLIDE, info.x, info.y, info.dir, null);
				yield break;
			}
		}

		Item pushItem = null;
		foreach (Item item in lstItem)
		{
			if (!item.isUsed && item.itemType == ItemType.PUSH)
				pushItem = item;
		}

		// Every legal move, scored on a copy of the board.
		int[] grid = gm.GetGrid();
		List<int> lstMove = new List<int>();
		List<int> lstMoveScore = new List<int>();
		List<int> lstCell = new List<int>();
		List<int> lstX = new List<int>();
		List<int> lstY = new List<int>();
		for (int i = 0; i < gm.lstBlocks.Count; ++i)
		{
			Block b = gm.lstBlocks[i];
			if (b.blockType == Block.BLOCK_TYPE.INPUT)
			{
				lstCell.Clear();
				lstCell.Add(i);
				lstMove.Add(PUT * 1000 + i * 4);
				lstMoveScore.Add(ScoreMove(grid, lstCell, 0, numberCount % 9 + 1));
			}
			if (b.blockType != Block.BLOCK_TYPE.NUMBER || b.turn != turn)
				continue;

			for (int d = 0; d < 4; ++d)
			{
				int nx = 0, ny = 0;
				if (gm.MoveBlock(b.posX, b.posY, (MOVE_DIR)d, ref nx, ref ny))
				{
					lstCell.Clear();
					lstCell.Add(i);
					lstMove.Add(SLIDE * 1000 + i * 4 + d);
					lstMoveScore.Add(ScoreMove(grid, lstCell, (nx - b.posX) + (ny - b.posY) * GlobalDefine.xCount, 0));
				}
				if (pushItem != null && gm.GetPushList(b.posX, b.posY, (MOVE_DIR)d, turn, ref lstX, ref lstY))
				{
					// The whole chain moves as far as its farthest block can.
					int fx = lstX[lstX.Count - 1];
					int fy = lstY[lstY.Count - 1];
					gm.MoveBlock(fx, fy, (MOVE_DIR)d, ref nx, ref ny);
					lstCell.Clear();
					lstCell.Add(i);
					for (int n = 0; n < lstX.Count; ++n)
						lstCell.Add(lstX[n] + lstY[n] * GlobalDefine.xCount);
					lstMove.Add(PUSH * 1000 + i * 4 + d);
					lstMoveScore.Add(ScoreMove(grid, lstCell, (nx - fx) + (ny - fy) * GlobalDefine.xCount, 0));
				}
			}
		}

		if (lstMove.Count == 0)
		{
			Debug.Log("AI pass");
			gm.UpdateTurnCount(this);
			processing = false;
			gm.NextTurn();
			yield break;
		}

		// EASY: any legal move; HARD: one of those that score most.
		List<int> lstChoice = new List<int>();
		int best = 0;
		for (int i = 0; i < lstMove.Count; ++i)
		{
			if (difficultyType == AIDifficultyType.HARD && lstMoveScore[i] > best)
			{
				best = lstMoveScore[i];
				lstChoice.Clear();
			}
			if (difficultyType == AIDifficultyType.EASY || lstMoveScore[i] == best)
				lstChoice.Add(lstMove[i]);
		}
		int move = lstChoice[Random.Range(0, lstChoice.Count)];
		int cell = (move % 1000) / 4;
		PlayMove(move / 1000, cell % GlobalDefine.xCount, cell / GlobalDefine.xCount, (MOVE_DIR)(move % 4), pushItem);
	}

	/// <summary>
	/// The numbers on lstCell move by shift cells (a put: number on lstCell[0]); the sum of the new
	/// lines through them, duplicates counted as nothing.
	/// </summary>
	int ScoreMove(int[] grid, List<int> lstCell, int shift, int number)
	{
		GameManager gm = SingletonDestroy<GameManager>.Instance;
		int[] copy = (int[])grid.Clone();
		foreach (int c in lstCell)
			copy[c] = 0;
		foreach (int c in lstCell)
			copy[c + shift] = (number > 0) ? number : grid[c];

		List<int> lstLine = new List<int>();
		foreach (int c in lstCell)
			GameManager.GetLines(copy, (c + shift) % GlobalDefine.xCount, (c + shift) / GlobalDefine.xCount, lstLine);

		List<int> lstValue = new List<int>();
		int sum = 0;
		for (int n = 0; n < lstLine.Count; n += 3)
		{
			int value = copy[lstLine[n]] * 100 + copy[lstLine[n + 1]] * 10 + copy[lstLine[n + 2]];
			if (gm.IsScored(value) || lstValue.Contains(value))
				continue;
			lstValue.Add(value);
			sum += value;
		}
		return sum;
	}

	// Plays a move as a person's input would.
	void PlayMove(int kind, int x, int y, MOVE_DIR dir, Item pushItem)
	{
		currItem = (kind == PUSH) ? pushItem : null;
		if (kind == PUT)
		{
			Debug.Log("AI put " + (numberCount % 9 + 1) + " at (" + x + "," + y + ")");
			PushNumber(x, y);
		}
		else
		{
			Debug.Log("AI " + ((kind == PUSH) ? "push" : "slide") + " (" + x + "," + y + ") " + dir);
			SingletonDestroy<GameManager>.Instance.GetBlock(x, y).DragBlock(dir);
		}
	}
}
