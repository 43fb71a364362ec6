using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

// The Game scene's board in VS games reached from the menu: moves made with the start's commands, and the board rules.
public class BoardTests
{
	static readonly object[] Prefs = { GlobalDefine.PLAYER_COLOR, 0, GlobalDefine.TUTORIAL_COUNT, 30 };
	// player 1 picks JUMP and PUSH, player 2 STOP and BLOCK
	const string VS = "click Main/VS;wait 1;click Game/SelectItem/P1/Jump;click Game/SelectItem/P1/Push;click Game/SelectItem/P2/Stop;click Game/SelectItem/P2/Block;click Game/SelectItem/Play;wait 1";

	// A VS game in play on this board, rows from the top, the last one row 0 (missing cells empty):
	// '.' empty, 'i' input, '#' wall, '1'..'9' player 1's numbers, 'A'..'I' player 2's.
	static GameManager Game(object[] prefs, params string[] rows)
	{
		Play.Run(VS, prefs);
		GameManager gm = Play.Game;
		foreach (Block b in gm.lstBlocks)
			Object.Destroy(b.gameObject);
		gm.lstBlocks.Clear();
		for (int i = 0; i < GlobalDefine.xCount * GlobalDefine.yCount; i++)
		{
			int x = i % GlobalDefine.xCount, y = i / GlobalDefine.xCount;
			string row = y < rows.Length ? rows[rows.Length - 1 - y] : "";
			char c = x < row.Length ? row[x] : '.';
			string name = c == '#' ? "BlockWall" : c == 'i' ? "BlockInput" : c == '.' ? "BlockEmpty" : "Block" + (char.IsDigit(c) ? c - '0' : c - 'A' + 1);
			Block b = gm.CreateBlock((GameObject)Resources.Load("Prefabs/" + name), x, y);
			b.turn = char.IsUpper(c) ? USER_TURN.RED : USER_TURN.WHITE;
			gm.lstBlocks.Add(b);
		}
		Host.Frame();
		return gm;
	}

	static GameManager Game(params string[] rows)
	{
		return Game(Prefs, rows);
	}

	// The lowest rows of the board, top first, in Game's letters. Asserts the rest rule on every cell on the way:
	// the block at index i has posX/posY of i and rests at (posX, posY) * blockSize.
	static string Map(int rows)
	{
		GameManager gm = Play.Game;
		Assert.Equal(GlobalDefine.xCount * GlobalDefine.yCount, gm.lstBlocks.Count);
		List<string> lines = new List<string>();
		for (int y = GlobalDefine.yCount - 1; y >= 0; y--)
		{
			StringBuilder sb = new StringBuilder();
			for (int x = 0; x < GlobalDefine.xCount; x++)
			{
				Block b = gm.lstBlocks[x + y * GlobalDefine.xCount];
				Assert.True(b != null && b.transform.parent == gm.board, "no block at " + x + "," + y);
				Assert.Equal(x + "," + y, b.posX + "," + b.posY);
				Assert.Equal(new Vector3(x * GlobalDefine.blockSize, y * GlobalDefine.blockSize, 0f), b.transform.localPosition);
				Block.BLOCK_TYPE t = b.blockType;
				sb.Append(t == Block.BLOCK_TYPE.EMPTY ? '.' : t == Block.BLOCK_TYPE.INPUT ? 'i' : t != Block.BLOCK_TYPE.NUMBER ? '#' : (char)((b.turn == USER_TURN.WHITE ? '0' : '@') + b.number));
			}
			if (y < rows)
				lines.Add(sb.ToString());
		}
		return string.Join("/", lines);
	}

	static Player P(int i)
	{
		return Play.Game.player[i];
	}

	static string Sprite(Component c)
	{
		return c.GetComponent<UISprite>().spriteName;
	}

	// ---- played from the menu ----

	[Fact]
	public void PlayersPlaceTheirNextNumberAndAPlacedLineScores()
	{
		Game("iii",
		     "iii");
		string output = Play.Then("tap 0 0;show Game/Board/PutNumberEffect(Clone);wait 2.5;tap 0 100;wait 2.5;tap 100 0;wait 2.5;tap 100 100;wait 2.5;tap 200 0;wait 7");
		Assert.Contains("PutNumberEffect(Clone) local=(0, 0, 0)", output);
		Assert.Contains("sound put", output);
		Assert.Equal("ABi..../123....", Map(2));
		Assert.Equal("num_1a01", Sprite(Play.Game.GetBlock(0, 0)));
		Assert.Equal("num_1b01", Sprite(Play.Game.GetBlock(0, 1)));
		Assert.Equal(123, P(0).score);
		Assert.Equal(new[] { 3, 2 }, new[] { P(0).numberCount, P(1).numberCount });
		Assert.Equal(new[] { 27, 28 }, new[] { P(0).turnCount, P(1).turnCount });
	}

	[Fact]
	public void PlayersSlideOnlyTheirOwnNumbersUpToTheNextBlockOrTheEdge()
	{
		Game("A..#...",
		     ".......",
		     "1...i..");
		Play.Then("drag 0 0 right;wait 2");
		Assert.Equal("A..#.../......./...1i..", Map(3));
		// player 2 drags player 1's number, then selects its own and taps an empty cell
		Play.Then("drag 300 0 up;tap 0 200;tap 200 200;wait 2");
		Assert.Equal("..A#.../......./...1i..", Map(3));
		// player 1 selects player 2's number and taps, then its own
		Play.Then("tap 200 200;tap 200 100;wait 2");
		Assert.Equal("..A#.../......./...1i..", Map(3));
		Play.Then("tap 300 0;tap 300 100;wait 2;drag 200 200 down;wait 2");
		Assert.Equal("...#.../...1.../..A.i..", Map(3));
		Assert.Equal(new[] { 28, 28 }, new[] { P(0).turnCount, P(1).turnCount });
	}

	[Fact]
	public void ALineScoresItsValueWithThePopupAndARepeatedValueScoresNothing()
	{
		Game("i......",
		     "12...3.");
		string output = Play.Then("drag 500 0 left;wait 2.5;show Game/ScoreCheck(Clone);wait 5");
		Assert.Contains("text=\"123\"", output);
		Assert.Contains("sound check_score", output);
		Assert.Equal("i....../123....", Map(2));
		Assert.Equal("123", P(0).scoreLabel.text);
		// player 2 places, player 1 slides the 3 away, player 2 slides, player 1 makes 123 again
		output = Play.Then("tap 0 100;wait 3;drag 200 0 right;wait 2;drag 0 100 right;wait 2;drag 600 0 left;wait 2.5;show Game/ScoreCheck(Clone);wait 5");
		Assert.Contains("sound duplicate_score", output);
		Assert.Contains("spriteName=\"score_c1\"", output);
		Assert.Equal("......A/123....", Map(2));
		Assert.Equal(new[] { 123, 0 }, new[] { P(0).score, P(1).score });
		Assert.Equal(new List<int> { 123 }, P(0).lstScore);
	}

	[Fact]
	public void EachItemMovesOnceAndGreysOut()
	{
		Game("A......",
		     "23.....",
		     "1.#...#");
		Play.Then("click Game/Player1/Item0;drag 0 0 right;wait 4");
		Assert.Equal("A....../23...../..#..1#", Map(3));
		// STOP guides on the other player's number stop nothing
		Play.Then("click Game/Player2/Item0;tap 100 100;tap 300 100;wait 2;tap 0 200;tap 300 200;wait 4");
		Assert.Equal("...A.../23...../..#..1#", Map(3));
		Play.Then("click Game/Player1/Item1;drag 0 100 right;wait 4");
		Assert.Equal("...A.../.....23/..#..1#", Map(3));
		Play.Then("click Game/Player2/Item1;drag 200 0 up;wait 4");
		Assert.Equal("..#..../......./......./......./......./......./......./...A.../.....23/.....1#", Map(10));
		Assert.Equal(new[] { "skill_c1", "skill_c3", "skill_c2", "skill_c4" },
			new[] { Sprite(P(0).lstItem[0]), Sprite(P(0).lstItem[1]), Sprite(P(1).lstItem[0]), Sprite(P(1).lstItem[1]) });
		// once the BLOCK item is spent no wall is shown as movable
		Assert.DoesNotContain(Play.Game.lstBlocks, b => b.GetComponent<UISprite>().spriteName == "num_c03");
		// a spent item cannot be picked again
		Play.Then("click Game/Player1/Item0");
		Assert.Null(P(0).currItem);
		Assert.Equal(new[] { 28, 28 }, new[] { P(0).turnCount, P(1).turnCount });
		// under 30 completed games a tap shows the items' progress instead
		string output = Play.Run(VS + ";click Game/Player1/Item0;show Game/Player1/Item0", new object[] { GlobalDefine.PLAYER_COLOR, 0, GlobalDefine.TUTORIAL_COUNT, 12 });
		Assert.Contains("ItemProgress(Clone)", output);
		Assert.Null(P(0).currItem);
	}

	[Fact]
	public void UndoRestoresTheBoardAndTheScoresOnce()
	{
		Game("i......",
		     "12...3.");
		Play.Then("drag 500 0 left;wait 7");
		Assert.Equal(123, P(0).score);
		Play.Then("click Game/UndoButton;click Game/UndoTurn/Yes;wait 1");
		Assert.Equal("i....../12...3.", Map(2));
		Assert.Equal("0", P(0).scoreLabel.text);
		Assert.Empty(P(0).lstScore);
		// the second undo changes nothing, and its dialog closes
		string output = Play.Then("tap 0 100;wait 3;click Game/UndoButton;click Game/UndoTurn/Yes;wait 1;show Game/UndoTurn");
		Assert.Contains("Game/UndoTurn is inactive", output);
		Assert.Equal("A....../12...3.", Map(2));
	}

	[Fact]
	public void UndoAfterTheOtherPlayerPlacesKeepsTheLinesMadeBeforeIt()
	{
		Game("i......",
		     "12...3.");
		Play.Then("drag 500 0 left;wait 7;tap 0 100;wait 3;click Game/UndoButton;click Game/UndoTurn/Yes;wait 1");
		Assert.Equal("i....../123....", Map(2));
		Assert.Equal(123, P(0).score);
		Assert.Equal(new List<int> { 123 }, P(0).lstScore);
	}

	[Fact]
	public void TwoPeopleTakeTurnsEachWithTheirOwnItems()
	{
		Game("i......",
		     "i.....1");
		Assert.Equal(PlayerType.PERSON, P(1).playerType);
		Assert.Equal(new[] { ItemType.JUMP, ItemType.PUSH, ItemType.STOP, ItemType.BLOCK },
			new[] { P(0).lstItem[0].itemType, P(0).lstItem[1].itemType, P(1).lstItem[0].itemType, P(1).lstItem[1].itemType });
		// player 2's items wait for its turn; then player 1's do
		Play.Then("click Game/Player2/Item0");
		Assert.Null(P(1).currItem);
		// a drag while the placed number appears is refused
		Play.Then("tap 0 0;drag 600 0 left;wait 3;click Game/Player1/Item0;click Game/Player2/Item0");
		Assert.Null(P(0).currItem);
		Assert.Equal(ItemType.STOP, P(1).currItem.itemType);
		Play.Then("tap 0 100;wait 3");
		Assert.Equal("A....../1.....1", Map(2));
		Assert.Same(P(0), Play.Game.currPlayer);
	}

	[Fact]
	public void BackKeyAndHomeButtonGoHome()
	{
		Assert.Contains("VS local=", Play.Run(VS + ";key escape;wait 1;show Main/VS", Prefs));
		Assert.Contains("VS local=", Play.Run(VS + ";click Game/HomeButton;wait 1;show Main/VS", Prefs));
		Assert.DoesNotContain(Host.Roots, r => r.name == "Game");
	}

	[Fact]
	public void AvatarsWearTheirTeamsAndShowIdleAndScoreFaces()
	{
		Game(new object[] { GlobalDefine.PLAYER_COLOR, 1, GlobalDefine.TUTORIAL_COUNT, 30 },
		     "i......",
		     "12...3.");
		SoomoaChar a1 = P(0).avatar, a2 = P(1).avatar;
		Assert.Equal(GlobalDefine.orangeColor.ToString(), a1.tex[0].material.GetColor("_r").ToString());
		Assert.Equal(GlobalDefine.blueColor.ToString(), a2.tex[0].material.GetColor("_r").ToString());
		// the waiting player's face after 10 s and 20 s; the player to move's after 20 s
		Play.Then("wait 10");
		Assert.True(a2.eye[5].activeSelf && a2.mouse[5].activeSelf && a1.eye[0].activeSelf);
		Play.Then("wait 10");
		Assert.True(a2.eye[6].activeSelf && a2.mouse[7].activeSelf && a1.eye[8].activeSelf && a1.mouse[10].activeSelf);
		// a score under 300: the scorer smiles, the other frowns
		Play.Then("drag 500 0 left;wait 3");
		Assert.True(a1.mouse[1].activeSelf && a2.mouse[9].activeSelf);
		Play.Then("wait 4");
		Assert.True(a1.mouse[0].activeSelf && a2.mouse[0].activeSelf);
		// a give-up while both idle faces show: the end faces replace them and stay
		Play.Run(VS + ";wait 21;click Game/GiveupButton;click Game/Giveup/Yes;wait 2", Prefs);
		a1 = P(0).avatar;
		a2 = P(1).avatar;
		Assert.True(a1.eye[2].activeSelf && !a1.eye[8].activeSelf && !a1.mouse[10].activeSelf && a2.eye[1].activeSelf && !a2.eye[6].activeSelf);
		Play.Then("wait 5");
		Assert.True(a1.eye[2].activeSelf && a1.mouse[2].activeSelf && a2.eye[1].activeSelf && a2.mouse[1].activeSelf);
	}

	// ---- the rules ----

	[Fact]
	public void SlidesStopBeforeWallsInputsNumbersAndEdges()
	{
		GameManager gm = Game("...i...",
		                      ".......",
		                      "#..1...",
		                      ".......",
		                      "...A...");
		int x = 0, y = 0;
		string stops = "";
		foreach (MOVE_DIR dir in new[] { MOVE_DIR.LEFT, MOVE_DIR.RIGHT, MOVE_DIR.TOP, MOVE_DIR.BOTTOM })
			stops += (gm.MoveBlock(3, 2, dir, ref x, ref y) ? x + "," + y : "-") + " ";
		Assert.Equal("1,2 6,2 3,3 3,1 ", stops);
		Assert.False(gm.MoveBlock(3, 0, MOVE_DIR.BOTTOM, ref x, ref y));
		// the paths shown, in travel order, the last one the stop
		List<BlockPath> top = new List<BlockPath>(), bottom = new List<BlockPath>(), left = new List<BlockPath>(), right = new List<BlockPath>();
		Assert.True(gm.GetStopList(3, 2, false, ref top, ref bottom, ref left, ref right));
		Assert.Equal("2,2 1,2! ", Path(left));
		Assert.Equal("4,2 5,2 6,2! ", Path(right));
		Assert.Equal("3,3! ", Path(top));
		Play.Then("tap 300 200");
		Assert.Equal(gm.board_02, gm.lstBlockBases[2 * 7 + 2].mainTexture);
		Assert.Equal(gm.board_03a, gm.lstBlockBases[2 * 7 + 1].mainTexture);
		// a wall dragged without the BLOCK item stays, and play goes on
		Play.Then("drag 0 200 right;drag 300 200 left;wait 2");
		Assert.Equal("...i.../......./#1...../......./...A...", Map(5));
	}

	static string Path(List<BlockPath> path)
	{
		string s = "";
		foreach (BlockPath bp in path)
			s += bp.x + "," + bp.y + (bp.stop ? "! " : " ");
		return s;
	}

	[Fact]
	public void JumpsGoOverTheFirstWallWithRoomBehindIt()
	{
		GameManager gm = Game("5......",
		                      "4.A#...",
		                      "3.##...",
		                      "2#.....",
		                      "1.#...#");
		string jumps = "";
		for (int y = 0; y < 5; y++)
		{
			int nx = 0, ny = 0, wx = 0, wy = 0;
			jumps += gm.MoveBlockJump(0, y, MOVE_DIR.RIGHT, ref nx, ref ny, ref wx, ref wy) ? nx + "," + ny + " over " + wx + "," + wy + "; " : "no; ";
		}
		Assert.Equal("5,0 over 2,0; 6,1 over 1,1; no; no; no; ", jumps);
		List<BlockPath> top = new List<BlockPath>(), bottom = new List<BlockPath>(), left = new List<BlockPath>(), right = new List<BlockPath>();
		gm.GetStopList(0, 0, true, ref top, ref bottom, ref left, ref right);
		Assert.Equal("1,0 3,0 4,0 5,0! ", Path(right));
		// with no wall to jump the JUMP item slides plainly and stays unused
		Play.Then("click Game/Player1/Item0;drag 0 200 right;wait 2");
		Assert.Equal("5....../4.A#.../.3##.../2#...../1.#...#", Map(5));
		Assert.False(P(0).lstItem[0].isUsed);
	}

	[Fact]
	public void PushesMoveTheNumbersInFrontAsFarAsTheFarthestCanGo()
	{
		GameManager gm = Game("......7",
		                      "5.6....",
		                      "34#....",
		                      "12A....");
		List<int> xs = new List<int>(), ys = new List<int>();
		Assert.True(gm.GetPushList(0, 0, MOVE_DIR.RIGHT, USER_TURN.WHITE, ref xs, ref ys));
		Assert.Equal(new List<int> { 1, 2 }, xs);
		Assert.False(gm.GetPushList(0, 1, MOVE_DIR.RIGHT, USER_TURN.WHITE, ref xs, ref ys));
		Assert.False(gm.GetPushList(0, 2, MOVE_DIR.RIGHT, USER_TURN.WHITE, ref xs, ref ys));
		Assert.False(gm.GetPushList(6, 3, MOVE_DIR.RIGHT, USER_TURN.WHITE, ref xs, ref ys));
		// an unmovable chain: nothing moves, the item stays and the turn too
		Play.Then("click Game/Player1/Item1;drag 0 100 right;wait 2");
		Assert.Equal("......7/5.6..../34#..../12A....", Map(4));
		Assert.False(P(0).lstItem[1].isUsed);
		Assert.Same(P(0), gm.currPlayer);
		// a chain of both players' numbers
		Play.Then("drag 0 0 right;wait 4");
		Assert.Equal("......7/5.6..../34#..../....12A", Map(4));
		Assert.True(P(0).lstItem[1].isUsed);
	}

	[Fact]
	public void LinesOfThreeReadHundredsFirstAndRepeatedValuesScoreNothing()
	{
		GameManager gm = Game("....3..",
		                      "...333.",
		                      "..5.3..",
		                      "1B34...",
		                      "..6....");
		List<int> cells = new List<int>(), scores = new List<int>();
		List<bool> dups = new List<bool>();
		P(1).lstScore.Add(234);
		gm.CheckScore(2, 1, ref cells, ref dups, ref scores, true);
		// rows left to right, then the column from the top
		Assert.Equal(new List<int> { 7, 8, 9, 8, 9, 10, 16, 9, 2 }, cells);
		Assert.Equal(new List<bool> { false, false, false, true, true, true, false, false, false }, dups);
		Assert.Equal(new List<int> { 123, 536 }, scores);
		Assert.Equal(659, P(0).score);
		Assert.Equal(new List<int> { 123, 536 }, P(0).lstScore);
		// the same value twice in one move scores once
		cells.Clear();
		dups.Clear();
		scores.Clear();
		gm.CheckScore(4, 3, ref cells, ref dups, ref scores, false);
		Assert.Equal(new List<bool> { false, false, false, true, true, true }, dups);
		Assert.Equal(new List<int> { 333 }, scores);
		// no line through a cell that holds no number
		gm.CheckScore(5, 0, ref cells, ref dups, ref scores, false);
		Assert.Equal(6, cells.Count);
	}

	[Fact]
	public void EveryBlockRestsOnItsCellAfterEveryKindOfMove()
	{
		Game(".A.....",
		     "i......",
		     "1..#...",
		     "2.34..#");
		Play.Then("drag 0 0 right;wait 7");
		Assert.Equal(".A...../i....../1..#.../.234..#", Map(4));
		Play.Then("tap 0 200;wait 3");
		Assert.Equal(".A...../A....../1..#.../.234..#", Map(4));
		Play.Then("click Game/Player1/Item0;drag 0 100 right;wait 5");
		Assert.Equal(".A...../A....../...#..1/.234..#", Map(4));
		Play.Then("click Game/Player2/Item0;tap 100 300;tap 300 300;wait 4");
		Assert.Equal("...A.../A....../...#..1/.234..#", Map(4));
		Play.Then("click Game/Player1/Item1;drag 100 0 right;wait 7");
		Assert.Equal("...A.../A....../...#..1/...234#", Map(4));
		Play.Then("click Game/Player2/Item1;drag 300 100 left;wait 4");
		Assert.Equal("...A.../A....../#.....1/...234#", Map(4));
		Assert.Equal(new[] { 234, 0 }, new[] { P(0).score, P(1).score });
		Assert.Equal(GAME_STATE.PLAY, Play.Game.gameState);
	}

	[Fact]
	public void UndoGivesBackTheOtherPlayersItemWithItsSprite()
	{
		Game("#......",
		     "i......");
		Play.Then("tap 0 0;wait 3;click Game/Player2/Item1;drag 0 100 right;wait 4");
		Assert.Equal("......#/1......", Map(2));
		Assert.Equal("skill_c4", Sprite(P(1).lstItem[1]));
		Play.Then("click Game/UndoButton;click Game/UndoTurn/Yes;wait 1");
		Assert.Equal("#....../i......", Map(2));
		Assert.False(P(1).lstItem[1].isUsed);
		Assert.Equal("skill_4", Sprite(P(1).lstItem[1]));
		Assert.Equal(0, P(0).numberCount);
	}

	[Fact]
	public void ADoubleItemGivesTwoUsesThenGreysOut()
	{
		Game(new object[] { GlobalDefine.PLAYER_COLOR, 0, GlobalDefine.TUTORIAL_COUNT, 30, GlobalDefine.DOUBLE_ITEM, 1 },
		     "ii.....",
		     "1.#....",
		     "2.#....");
		Item jump = P(0).lstItem[0];
		Assert.True(jump.itemCountSprite.activeSelf);
		Play.Then("click Game/Player1/Item0;drag 0 100 right;wait 4;tap 0 200;wait 3");
		Assert.False(jump.isUsed);
		Assert.False(jump.itemCountSprite.activeSelf);
		Play.Then("drag 0 0 right;wait 4;tap 100 200;wait 3");
		Assert.Equal("AB...../..#...1/..#...2", Map(3));
		Assert.True(jump.isUsed);
		Assert.Equal("skill_c1", Sprite(jump));
		Play.Then("click Game/Player1/Item0");
		Assert.Null(P(0).currItem);
	}

	// new boards: a pocket walled off in the top row or the last column is found, so the board is drawn again
	[Fact]
	public void APocketSealedInTheTopRowOrTheLastColumnIsFound()
	{
		// (6,8)-(6,9) behind walls at x 5 and (6,7); (5,0)-(6,0) behind (4,0) and row 1
		int[][] walls = { new[] { 0, 6, 5, 7, 6, 7, 0, 8, 5, 8, 3, 9, 5, 9 }, new[] { 4, 0, 4, 1, 5, 1, 6, 1, 5, 2, 6, 4, 6, 6 } };
		foreach (int[] w in walls)
		{
			List<int> cells = new List<int>();
			for (int i = 0; i < w.Length; i += 2)
				cells.Add(w[i] + w[i + 1] * GlobalDefine.xCount);
			Assert.True(BoardChecker.CheckWall(cells));
		}
	}
}
