/*
 * Provides a one-step undo of the last turn. SaveTurn snapshots both players' item-used flags,
 * score and number count, plus every board block's type, turn and number in lstBlocks order.
 * OnUndoTurn, allowed once until Reset, reverts items used since the snapshot, restores scores and
 * counts, strips the listed scores and rebuilds the board from prefabs. OnEnable tints the panel
 * to the side whose turn it is.
 */
using UnityEngine;
using System.Collections.Generic;

public class UndoTurn : MonoBehaviour {

	/// <summary>
	/// Per-cell snapshot; number only matters for NUMBER blocks.
	/// </summary>
	public struct BlockInfo
	{
		public Block.BLOCK_TYPE blockType;
		public USER_TURN turn;
		public int number;
	}

	public UISprite[] teamSprites;
	public UIButton[] teamButtons;
	public UITexture[] teamTextures;
	List<BlockInfo> lstBlockInfo = new List<BlockInfo>();

	/// <summary>
	/// Set by a successful undo; OnUndoTurn returns early until Reset clears it.
	/// </summary>
	[HideInInspector]
	public bool used;

	bool item0UsedPlayer1;
	bool item1UsedPlayer1;
	int scorePlayer1;
	int numberCountPlayer1;

	bool item0UsedPlayer2;
	bool item1UsedPlayer2;
	int scorePlayer2;
	int numberCountPlayer2;

	/// <summary>
	/// Scores to take back on undo, each removing one matching entry from that player's lstScore.
	/// Nothing in this class adds to them.
	/// </summary>
	[HideInInspector]
	public List<int> lstScorePlayer1 = new List<int>();
	[HideInInspector]
	public List<int> lstScorePlayer2 = new List<int>();

	void OnEnable()
	{
		PlayerColor color = PlayerColor.BLUE;

		// BLUE is kept when there is no current player. Otherwise WHITE's turn uses the player's
		// color and the other turn uses the opponent's.
		if(SingletonDestroy<GameManager>.Instance.currPlayer != null)
			color = SingletonDestroy<GameManager>.Instance.currPlayer.turn == USER_TURN.WHITE ? GlobalDefine.playerColor : GlobalDefine.GetOpponentColor();

		ColorManager.UpdateButtonColor(teamButtons, color);
		ColorManager.UpdateSpriteColor(teamSprites, color);
		ColorManager.UpdateTextureColor(teamTextures, color);	
	}

	public void OnClose()
	{
		 gameObject.SetActive(false);
	}

	public void OnUndoTurn()
	{
		if(used)
			return;

		// Needs a full snapshot of xCount * yCount cells, e.g. 20 entries on a 5 by 4 board. After
		// Reset the list is empty, so this returns.
		if(lstBlockInfo.Count != GlobalDefine.xCount * GlobalDefine.yCount)
			return;

		Player player1 = SingletonDestroy<GameManager>.Instance.player[0];
		Player player2 = SingletonDestroy<GameManager>.Instance.player[1];

		// restore player 1
		if(!item0UsedPlayer1)
		{
			// Reverts only an item that was unused at the snapshot and has been used since.
			if(player1.lstItem[0].isUsed)
				player1.lstItem[0].RevertItem();
		}
		if(!item1UsedPlayer1)
		{
			if(player1.lstItem[1].isUsed)
				player1.lstItem[1].RevertItem();
		}

		if(!item0UsedPlayer2)
		{
			if(player2.lstItem[0].isUsed)
				player2.lstItem[0].RevertItem();
		}
		if(!item1UsedPlayer2)
		{
			if(player2.lstItem[1].isUsed)
				player2.lstItem[1].RevertItem();
		}

			player1.score = scorePlayer1;
			player1.numberCount = numberCountPlayer1;
			player1.UpdateScore();

			player2.score = scorePlayer2;
			player2.numberCount = numberCountPlayer2;
			player2.UpdateScore();

		// turnCount goes up by one for each player (player 1 alone in a solo lesson) rather than being
		// restored from the snapshot.
		player1.turnCount += 1;
		if(!SingletonDestroy<GameManager>.Instance.IsSolo())
			player2.turnCount += 1;

		// remove score that calculated
		for(int i = 0; i < lstScorePlayer1.Count; i++)
		{
			// List.Remove drops the first equal value, so a repeated score is removed once per
			// listed copy.
			player1.lstScore.Remove(lstScorePlayer1[i]);
		}
		
		for(int i = 0; i < lstScorePlayer2.Count; i++)
		{
			player2.lstScore.Remove(lstScorePlayer2[i]);
		}

		SingletonDestroy<GameManager>.Instance.UpdateTurnCount();

		GameObject blockEmptyPrefab = (GameObject)Resources.Load("Prefabs/BlockEmpty");
		GameObject blockWallPrefab = (GameObject)Resources.Load("Prefabs/BlockWall");
		GameObject blockInputPrefab = (GameObject)Resources.Load("Prefabs/BlockInput");

		GameObject blockPrefab = null;
		// All current blocks are destroyed and the list is cleared first, so lstBlocks ends up
		// holding only the rebuilt blocks, in row-major order.
		for(int i = 0; i < SingletonDestroy<GameManager>.Instance.lstBlocks.Count; i++)
		{
			Destroy(SingletonDestroy<GameManager>.Instance.lstBlocks[i].gameObject);
		}
		SingletonDestroy<GameManager>.Instance.lstBlocks.Clear();

		for(int y = 0; y < GlobalDefine.yCount; y++)
		{
			for(int x = 0; x < GlobalDefine.xCount; x++)
			{
				// Same order SaveTurn checks: x 2, y 1 on a 5-wide board reads entry 7.
				int idx = x + y * GlobalDefine.xCount;
				BlockInfo blockInfo = lstBlockInfo[idx];

				switch(blockInfo.blockType)
				{
					case Block.BLOCK_TYPE.EMPTY:
					blockPrefab = blockEmptyPrefab;
					break;
					case Block.BLOCK_TYPE.INPUT:
					blockPrefab = blockInputPrefab;
					break;
					// Every wall kind is rebuilt from the one wall prefab but keeps its own
					// blockType below.
					case Block.BLOCK_TYPE.WALL:
					case Block.BLOCK_TYPE.WALL_FIXED:
					case Block.BLOCK_TYPE.WALL_FIXED2:
					case Block.BLOCK_TYPE.WALL_AI:
					blockPrefab = blockWallPrefab;
					break;

					case Block.BLOCK_TYPE.NUMBER:
					// E.g. number 3 loads Prefabs/Block3.
					string name = "Prefabs/Block" + blockInfo.number.ToString();
					blockPrefab = (GameObject)Resources.Load(name);
					break;
				}

				GameObject ins = Instantiate(blockPrefab);
				ins.transform.parent = SingletonDestroy<GameManager>.Instance.board;
				ins.transform.localScale = Vector3.one;
				ins.transform.localPosition = new Vector3(x * GlobalDefine.blockSize, y * GlobalDefine.blockSize, 0f);

				Block block = ins.GetComponent<Block>();
				block.posX = x;
				block.posY = y;
				block.blockType = blockInfo.blockType;

				if(blockInfo.blockType == Block.BLOCK_TYPE.NUMBER)
				{
					// The tint index is number - 1, and the color follows the block's owner: WHITE
					// uses the player color, any other turn the opponent's.
					ColorManager.UpdateNumberBlock(ins, blockInfo.number - 1, blockInfo.turn == USER_TURN.WHITE ? GlobalDefine.playerColor : GlobalDefine.GetOpponentColor() );
					block.turn = blockInfo.turn;
				}

				SingletonDestroy<GameManager>.Instance.lstBlocks.Add(block);
			}
		}

		used = true;

		gameObject.SetActive(false);
	}

	public void SaveTurn(bool player1 = true)
	{
		Player player1_ = SingletonDestroy<GameManager>.Instance.player[0];
		Player player2_ = SingletonDestroy<GameManager>.Instance.player[1];

		item0UsedPlayer1 = player1_.lstItem[0].isUsed;
		item1UsedPlayer1 = player1_.lstItem[1].isUsed;

		scorePlayer1 = player1_.score;
		numberCountPlayer1 = player1_.numberCount;

		item0UsedPlayer2 = player2_.lstItem[0].isUsed;
		item1UsedPlayer2 = player2_.lstItem[1].isUsed;

		scorePlayer2 = player2_.score;
		numberCountPlayer2 = player2_.numberCount;

		lstBlockInfo.Clear();
		// only scores made after this snapshot are taken back
		lstScorePlayer1.Clear();
		lstScorePlayer2.Clear();

		for(int i = 0; i < SingletonDestroy<GameManager>.Instance.lstBlocks.Count; i++)
		{
			Block block = SingletonDestroy<GameManager>.Instance.lstBlocks[i];

			 BlockInfo blockInfo;
			 blockInfo.blockType = block.blockType;
			 blockInfo.turn = block.turn;
			 blockInfo.number = block.number;

			 lstBlockInfo.Add(blockInfo);

			 // The rebuild reads entries by x + y * xCount, so a block whose list position differs
			 // from that index is logged as an error.
			 int idx = block.posX + block.posY * GlobalDefine.xCount;

			 if(idx != i)
			 {
			 	Debug.LogError("error!");
			 }
		}
	}

	/// <summary>
	/// Clears the snapshot and the used flag; undo stays unavailable until SaveTurn fills a new
	/// snapshot.
	/// </summary>
	public void Reset()
	{
		lstBlockInfo.Clear();
		used = false;
	}
}
