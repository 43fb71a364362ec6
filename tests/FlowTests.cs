/*
 * Drives the game through text scripts and checks what it printed, what it stored and the live
 * game state. Play.Run takes a script of ';'-separated commands (click a path, show a path, tap or
 * drag at board coordinates, key, wait seconds) and a flat key, value list of stored preferences.
 * It returns the printed output. Play.Then goes on with the same run, Play.Pref reads a stored
 * value back, and Play.Game is the running GameManager. Tests that need a fixed board or fixed
 * computer moves call Random.InitState between Run and the click that starts play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The game's flow (difficulty, items, lessons, give-up, turns running out, records, double item) and the computer player.
public class FlowTests
{
	/// <summary>
	/// This prefix goes from the menu to the item screen of an EASY single game. It ends with ';'
	/// so that further commands can be appended straight after it.
	/// </summary>
	const string Single = "click Main/Single;wait 1;click Game/DifficultySelect/Easy;wait 1;";
	/// <summary>
	/// This is the same kind of prefix for AI mode on the 6x6 board.
	/// </summary>
	const string AI = "click Main/AI;wait 1;click Game/DifficultySelectAI/6x6;wait 1;";

	/// <summary>
	/// Prefs always stores PLAYER_COLOR 0 first, so the colour choice the menu otherwise waits for
	/// is already made. The caller's pairs follow; for example Prefs(TUTORIAL_COUNT, 7) gives {
	/// PLAYER_COLOR, 0, TUTORIAL_COUNT, 7 }.
	/// </summary>
	static object[] Prefs(params object[] more)
	{
		List<object> prefs = new List<object> { GlobalDefine.PLAYER_COLOR, 0 };
		prefs.AddRange(more);
		return prefs.ToArray();
	}

	// a SINGLE EASY game after the lessons, on the board of a seeded draw, player 1 to move
	static GameManager SingleGame()
	{
		// At 7 games the lessons are over, so PlayNormal starts a plain EASY game with 20 turns
		// each.
		Play.Run(Single, Prefs(GlobalDefine.TUTORIAL_COUNT, 7));
		// The seed is set after the difficulty screen and before PlayNormal, so the drawn board is
		// the same in every run.
		Random.InitState(1);
		Play.Then("click Game/SelectItem/PlayNormal;wait 1;click Game/TurnGuide;wait 1");
		return Play.Game;
	}

	// a tap on the first input cell
	static string TapInput()
	{
		// This picks the first INPUT cell in lstBlocks order. Tap coordinates are 100 per cell, so
		// cell (3,5) is tapped at "300 500".
		Block input = Play.Game.lstBlocks.Find(b => b.blockType == Block.BLOCK_TYPE.INPUT);
		return "tap " + input.posX * 100 + " " + input.posY * 100 + ";";
	}

	[Fact]
	public void At24GamesNormalAndHardOpenWithTheUnlockEffectOnceAndHardLeadsToTheItems()
	{
		string output = Play.Run("click Main/Single;show Game/DifficultySelect/Hard/Check;wait 2;show Game/DifficultySelect/Hard/Check;click Game/DifficultySelect/Hard;wait 1;show Game/SelectItem/Play",
			Prefs(GlobalDefine.TUTORIAL_COUNT, 24));
		// Splitting on the echoed "> show" leaves the text before the first show at index 0, then
		// one piece per show: the Hard check before the wait, the Hard check after it, then the
		// Play button.
		string[] shows = output.Split("> show");
		Assert.Contains("Lock(Clone)", shows[1]);
		Assert.DoesNotContain("Lock(Clone)", shows[2]);
		Assert.Contains("Play local=", shows[3]);
		Assert.Equal(SingleGameDifficulty.HARD, GlobalDefine.difficulty);
		// Both unlock flags are stored as 1, even though only Hard was clicked.
		Assert.Equal(1, Play.Pref(GlobalDefine.SHOW_UNLOCK_EFFECT_NORMAL));
		Assert.Equal(1, Play.Pref(GlobalDefine.SHOW_UNLOCK_EFFECT_HARD));
	}

	[Fact]
	public void ItemSelectionKeepsTwoItemsShowsTheTooltipGoesBackAndPlaysWithThem()
	{
		// Jump, Push and Stop are clicked in turn. The checks below show that only Jump and Push
		// are kept, in ITEM0 and ITEM1, and that they reach player 1's list unused.
		string output = Play.Run(Single + "click Game/SelectItem/P1/Jump;click Game/SelectItem/P1/Push;click Game/SelectItem/P1/Stop;show Game/SelectItem/Tooltip;show Game/SelectItem/HighScore;" +
			"click Game/SelectItem/Back;wait 1;show Game/DifficultySelect;click Game/DifficultySelect/Easy;wait 1;click Game/SelectItem/Play;wait 1;click Game/TurnGuide;wait 1",
			Prefs(GlobalDefine.TUTORIAL_COUNT, 30, GlobalDefine.HIGH_SCORE, 456));
		// This searches only from the tooltip's printout onward, so the match must come from the
		// tooltip rather than from earlier lines.
		Assert.Contains("Push local=", output.Substring(output.IndexOf("Tooltip local=")));
		Assert.Contains("text=\"456\"", output);
		Assert.Contains("DifficultySelect local=", output);
		Assert.Equal((int)ItemType.JUMP, Play.Pref(GlobalDefine.ITEM0));
		Assert.Equal((int)ItemType.PUSH, Play.Pref(GlobalDefine.ITEM1));
		Item[] items = Play.Game.player[0].lstItem.ToArray();
		Assert.Equal(new[] { ItemType.JUMP, ItemType.PUSH }, new[] { items[0].itemType, items[1].itemType });
		Assert.False(items[0].isUsed || items[1].isUsed);
		// The second run is in AI mode with WIN_COUNT 3, and it checks the Win label on the item
		// screen.
		output = Play.Run(AI + "show Game/SelectItem/Win", Prefs(GlobalDefine.TUTORIAL_COUNT, 12, GlobalDefine.WIN_COUNT, 3));
		Assert.Contains("text=\"3\"", output);
	}

	[Fact]
	public void LessonZeroFromACleanFileGuidesTheHandScores123AndCountsOneGame()
	{
		// Prefs() stores only the colour, so TUTORIAL_COUNT is 0 and Play opens lesson 0 with its
		// guide. The taps and drags then follow the lesson, including one at 300 500 where nothing
		// stands yet.
		string output = Play.Run("click Main/Single;wait 1;click Game/DifficultySelect/Easy;wait 1;click Game/SelectItem/Play;wait 1;show Game/TutorialGuide;click Game/TutorialGuide/Close;wait 1;" +
			"click Game/TurnGuide;wait 1;show Game/Tutorial/Hand;tap 300 500;tap 0 500;wait 2;tap 300 500;wait 2;tap 600 500;wait 2;drag 0 500 right;wait 5;drag 600 500 left;wait 8",
			Prefs());
		Assert.Contains("TutorialGuide local=", output);
		Assert.Contains("Hand local=(0, 500, 0)", output);
		Assert.Contains("tap: nothing at (300, 500, 0)", output);
		Assert.Contains("Game end (SINGLE): END, HIGH SCORE, score 123 : 0", output);
		// Finishing lesson 0 raises TUTORIAL_COUNT from 0 to 1 and stores the lesson's 123 as the
		// first high score.
		Assert.Equal(1, Play.Pref(GlobalDefine.TUTORIAL_COUNT));
		Assert.Equal(123, Play.Pref(GlobalDefine.HIGH_SCORE));
	}

	[Fact]
	public void GivingUpAnAIGamePlaysTheEffectAndRecordsALoss()
	{
		// The effect is shown before the "wait 2". The escape after it must reach the menu rather
		// than the closed popup.
		string output = Play.Run(AI + "click Game/SelectItem/PlayNormal;wait 1;click Game/GiveupButton;click Game/Giveup/Yes;show Game/ScreenEffect(Clone);wait 2;key escape;wait 1;show Main/Single",
			Prefs(GlobalDefine.TUTORIAL_COUNT, 12));
		Assert.Contains("ScreenEffect(Clone) local=", output);
		Assert.Contains("Game end (AI): LOSE", output);
		// the popup gave the back key back: it goes home
		Assert.Contains("Single local=", output);
		// A give-up counts both as an AI game and as an AI loss.
		Assert.Equal(1, Play.Pref(GlobalDefine.LOSE_COUNT));
		Assert.Equal(1, Play.Pref(GlobalDefine.AI_GAME_COUNT));
	}

	[Fact]
	public void WhenTurnsRunOutTheVideoGivesEachATurnAndClosingEndsTheGame()
	{
		GameManager gm = SingleGame();
		// With one turn left each, player 1's single put and the computer's answer use up the
		// turns, so AddTurn appears after the wait.
		gm.player[0].turnCount = 1;
		gm.player[1].turnCount = 1;
		string output = Play.Then(TapInput() + "wait 8;show Game/AddTurn;click Game/AddTurn/Video;wait 1;show Game/Player1/Turn;show Game/Player2/Turn");
		output += Play.Then(TapInput() + "wait 8;click Game/AddTurn/Close;wait 1");
		Assert.Contains("AddTurn local=", output);
		Assert.Contains("video shown", output);
		// After the video each Turn label reads 1, so "text=\"1\"" appears twice. The two "AI "
		// lines are the computer's move before the popup and its move with the extra turn.
		Assert.Equal(2, output.Split("text=\"1\"").Length - 1);
		Assert.Equal(2, output.Split("\nAI ").Length - 1);
		Assert.Contains("Game end (SINGLE): END", output);
		// The game ends and is counted, so TUTORIAL_COUNT goes from 7 to 8.
		Assert.Equal(8, Play.Pref(GlobalDefine.TUTORIAL_COUNT));
	}

	// the fixed walls of the frame take no input
	[Fact]
	public void AFixedWallOfTheFrameIsNeitherSelectedNorMoved()
	{
		GameManager gm = SingleGame();
		// This finds a block on row 1 whose cell just below is empty, a place a slide could go. On
		// the seeded board that block is a fixed wall.
		Block wall = gm.lstBlocks.Find(b => b.posY == 1 && gm.GetBlock(b.posX, 2).blockType == Block.BLOCK_TYPE.EMPTY);
		Assert.Equal(Block.BLOCK_TYPE.WALL_FIXED, wall.blockType);
		string before = string.Join(",", gm.lstBlocks.ConvertAll(b => b.blockType));
		Play.Then("tap " + wall.posX * 100 + " 100");
		Assert.Null(gm.currPath);
		// The type list is unchanged and player 1 is still to move, which shows that the tap below
		// the wall moved nothing and passed no turn.
		Play.Then("tap " + wall.posX * 100 + " 200;wait 3");
		Assert.Equal(before, string.Join(",", gm.lstBlocks.ConvertAll(b => b.blockType)));
		Assert.Same(gm.player[0], gm.currPlayer);
	}

	// after the video the back key goes home, not to the closed popup
	[Fact]
	public void AfterTheAddTurnVideoTheBackKeyGoesHome()
	{
		Play.Run(Single + "click Game/SelectItem/PlayNormal;wait 1;click Game/TurnGuide;wait 1", Prefs(GlobalDefine.TUTORIAL_COUNT, 7));
		// The board is not seeded here, because TapInput finds an input cell on any board.
		Play.Game.player[0].turnCount = Play.Game.player[1].turnCount = 1;
		string output = Play.Then(TapInput() + "wait 8;click Game/AddTurn/Video;wait 1;key escape;wait 1;show Main/Single");
		Assert.Contains("Single local=", output);
	}

	// an undo in a lesson played alone gives the computer no turn
	[Fact]
	public void AnUndoInLessonOneGivesTheComputerNoTurn()
	{
		// Lesson 1 gives player 1 seven turns and player 2 none. After one put and its undo the
		// counts are back to 7 and 0, so the undo gave the computer no turn.
		Play.Run(Single + "click Game/SelectItem/Play;wait 1;click Game/TurnGuide;wait 1;tap 300 700;wait 2;click Game/UndoButton;click Game/UndoTurn/Yes;wait 1", Prefs(GlobalDefine.TUTORIAL_COUNT, 1));
		Assert.Equal(new[] { 7, 0 }, new[] { Play.Game.player[0].turnCount, Play.Game.player[1].turnCount });
	}

	// lesson 1 ends at its first lines, beats the stored high score, shows the effect, then the panel
	[Fact]
	public void LessonOneEndsAtItsLinesCountsTheGameAndShowsTheNewHighScore()
	{
		// The stored high score of 600 sits below the lesson's 659, so the new-record effect and
		// panel appear.
		string output = Play.Run(Single + "click Game/SelectItem/Play;wait 1;click Game/TurnGuide;wait 1;tap 300 700;wait 2;tap 300 600;wait 2;tap 400 500;wait 2;tap 500 200;wait 2;" +
			"tap 0 500;wait 2;drag 0 500 right;drag 500 200 up;wait 6;drag 0 500 right;wait 10;show Game/TopScoreEffect(Clone);wait 4;show Game/TopScore/Score",
			Prefs(GlobalDefine.TUTORIAL_COUNT, 1, GlobalDefine.HIGH_SCORE, 600));
		Assert.Contains("drag: nothing at (0, 500, 0)", output);
		Assert.Contains("Game end (SINGLE): END, HIGH SCORE, score 659 : 0", output);
		Assert.Contains("TopScoreEffect(Clone) local=", output);
		// Only the text from the TopScore/Score show onward is read, so the 659 must be that
		// label's text.
		Assert.Contains("text=\"659\"", output.Substring(output.IndexOf("show Game/TopScore/Score")));
		// Lesson 1 counts as a game: TUTORIAL_COUNT goes from 1 to 2.
		Assert.Equal(2, Play.Pref(GlobalDefine.TUTORIAL_COUNT));
		Assert.Equal(659, Play.Pref(GlobalDefine.HIGH_SCORE));
	}

	[Fact]
	public void DoubleItemIsUnpaidByDefaultAndAnApprovedPurchaseGivesBadgesAndTwoUses()
	{
		// Without approval the store answers OnPurchaseFailed, and DOUBLE_ITEM stays 0.
		string output = Play.Run(Single + "click Game/SelectItem/P1/Jump;click Game/SelectItem/DoubleItem;click Game/SelectItem/DoubleItem(Clone)/Buy;wait 1",
			Prefs(GlobalDefine.TUTORIAL_COUNT, 30));
		Assert.Contains("OnPurchaseFailed", output);
		Assert.Equal(0, Play.Pref(GlobalDefine.DOUBLE_ITEM));
		// From here on the store approves purchases. The second Buy stores DOUBLE_ITEM 1, and in
		// the game the Jump item shows the x2 badge and a count.
		UnityPurchasing.approvePurchases = true;
		output = Play.Then("click Game/SelectItem/DoubleItem(Clone)/Buy;wait 3;show Game/SelectItem/P1/Jump;click Game/SelectItem/Play;wait 1;click Game/TurnGuide;wait 1;show Game/Player1/Item0");
		Assert.Contains("ItemX2(Clone) local=", output);
		Assert.Contains("Count local=", output);
		Assert.Equal(1, Play.Pref(GlobalDefine.DOUBLE_ITEM));
	}

	// rules: NORMAL / 7x7 from 12, HARD / 9x9 from 24 (single games, AI games); locked buttons refuse taps
	[Fact]
	public void DifficultiesUnlockAt12And24GamesAndLockedOnesRefuseTaps()
	{
		// The counts 11, 12 and 24 sit on either side of the thresholds: 11 locks both levels, 12
		// opens Normal only, and 24 opens both.
		foreach (int games in new[] { 11, 12, 24 })
		{
			string output = Play.Run("click Main/Single;wait 1;show Game/DifficultySelect/Hard/Progress;click Game/DifficultySelect/Hard;click Game/DifficultySelect/Normal", Prefs(GlobalDefine.TUTORIAL_COUNT, games));
			Assert.Equal(games < 12, output.Contains("Normal has its collider disabled"));
			Assert.Equal(games < 24, output.Contains("Hard has its collider disabled"));
			// The item screen opens only when the Normal click is accepted, which means at 12
			// games or more.
			Assert.Equal(games >= 12, Play.Game.selectItemUI.gameObject.activeSelf);
			Assert.Equal(games == 12, output.Contains("fillAmount=0.5"));
			// TUTORIAL_COUNT stays at 12 so that AI mode opens, while AI_GAME_COUNT takes the
			// count under test, and that count is what locks the board sizes.
			output = Play.Run("click Main/AI;wait 1;click Game/DifficultySelectAI/9x9;click Game/DifficultySelectAI/7x7", Prefs(GlobalDefine.TUTORIAL_COUNT, 12, GlobalDefine.AI_GAME_COUNT, games));
			Assert.Equal(games < 12, output.Contains("7x7 has its collider disabled"));
			Assert.Equal(games < 24, output.Contains("9x9 has its collider disabled"));
		}
	}

	// rules: lessons 0 and 1 give 5 and 7 turns and player 2 none, lessons 2..6 20 each, then EASY 20, NORMAL 25, HARD 30; AI 6x6 20
	[Fact]
	public void TurnCountsFollowTheLessonAndTheDifficulty()
	{
		// Each case is TUTORIAL_COUNT, the difficulty button, player 1's turns and player 2's
		// turns. Count 4 falls among the 20-turn lessons and count 7 is the first plain game.
		object[][] cases = {
			new object[] { 1, "Easy", 7, 0 }, new object[] { 4, "Easy", 20, 20 }, new object[] { 7, "Easy", 20, 20 },
			new object[] { 24, "Normal", 25, 25 }, new object[] { 24, "Hard", 30, 30 } };
		foreach (object[] c in cases)
		{
			Play.Run("click Main/Single;wait 1;click Game/DifficultySelect/" + c[1] + ";wait 1;click Game/SelectItem/PlayNormal;wait 1", Prefs(GlobalDefine.TUTORIAL_COUNT, c[0]));
			Assert.Equal(c[2], Play.Game.player[0].turnCount);
			Assert.Equal(c[3], Play.Game.player[1].turnCount);
			// The turn guide label must show player 1's count as text.
			Assert.Equal(c[2].ToString(), Play.Game.turnGuide.turn[0].text);
		}
		Play.Run(AI + "click Game/SelectItem/PlayNormal;wait 1", Prefs(GlobalDefine.TUTORIAL_COUNT, 12));
		Assert.Equal(20, Play.Game.player[1].turnCount);
	}

	// rules: what EndGame keeps, per mode and result
	[Fact]
	public void TheGameEndKeepsTheCountTheHighScoresAndTheAIRecord()
	{
		Play.Run(Single + "click Game/SelectItem/PlayNormal;wait 1;click Game/TurnGuide", Prefs(GlobalDefine.TUTORIAL_COUNT, 7, GlobalDefine.HIGH_SCORE, 500));
		Play.Game.player[0].score = 400;
		// At 7 games EndGame(false) counts the game (7 becomes 8), but 400 stays under the stored
		// 500, so the high score is kept.
		Play.Game.EndGame(false);
		Assert.Equal(8, Record.GetTutorialCount());
		Assert.Equal(500, Record.GetHighScore());
		// A second call, EndGame(true), leaves the count at 8.
		Play.Game.EndGame(true);
		Assert.Equal(8, Record.GetTutorialCount());

		Play.Run(AI + "click Game/SelectItem/PlayNormal;wait 1", Prefs(GlobalDefine.TUTORIAL_COUNT, 12, GlobalDefine.AI_HIGHSCORE, 300));
		// The three endings are 200:100, a win; 100:100, a draw; and 400:500, a loss, which gives
		// one of each. The 400 beats the stored AI high score of 300, and the last label reads
		// LOSE.
		int[][] scores = { new[] { 200, 100 }, new[] { 100, 100 }, new[] { 400, 500 } };
		foreach (int[] s in scores)
		{
			Play.Game.player[0].score = s[0];
			Play.Game.player[1].score = s[1];
			Play.Game.EndGame(false);
		}
		int w = 0, l = 0, d = 0;
		Record.GetWLD(ref w, ref l, ref d);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { w, l, d });
		Assert.Equal(3, Record.GetAIGameCount());
		Assert.Equal(400, Record.GetAIHighscore());
		Assert.Equal("LOSE", Play.Game.aiResult.label.text);
		Assert.True(Play.Game.aiResult.gameObject.activeSelf);
	}

	// rules: a give-up loses for the player whose turn it is
	[Fact]
	public void AGiveUpInVSLosesForThePlayerToMove()
	{
		string output = Play.Run("click Main/VS;wait 1;click Game/SelectItem/PlayNormal;wait 1;click Game/TurnGuide;wait 1", Prefs(GlobalDefine.TUTORIAL_COUNT, 12));
		// After player 1's put and the wait it is player 2's turn, so player 2's give-up makes
		// player 1 the winner.
		output = Play.Then(TapInput() + "wait 3;click Game/GiveupButton;click Game/Giveup/Yes;wait 2");
		Assert.Contains("Game end (VS): PLAYER 1 WIN", output);
	}

	// computer: HARD takes the one move that scores
	[Fact]
	public void TheHardComputerTakesTheMoveThatScores()
	{
		Play.Run(AI + "click Game/SelectItem/PlayNormal;wait 1", Prefs(GlobalDefine.TUTORIAL_COUNT, 12));
		GameManager gm = Play.Game;
		Assert.Equal(AIDifficultyType.HARD, gm.player[1].difficultyType);
		// row 5: 1 2 _ _ 3 (red), (5,4) empty below the 3, an input cell at (0,3); walls elsewhere
		foreach (Block b in gm.lstBlocks)
			b.blockType = Block.BLOCK_TYPE.WALL_FIXED;
		Set(gm, 1, 5, 1);
		Set(gm, 2, 5, 2);
		Set(gm, 5, 5, 3);
		// Opening (3,5), (4,5) and (5,4) gives the 3 more than one way to slide. Only sliding it
		// left next to the 2 lines up 1 2 3 for 123 points.
		gm.GetBlock(3, 5).blockType = gm.GetBlock(4, 5).blockType = gm.GetBlock(5, 4).blockType = Block.BLOCK_TYPE.EMPTY;
		gm.GetBlock(0, 3).blockType = Block.BLOCK_TYPE.INPUT;
		// The tap puts player 1's number on (0,3) and ends the turn, so the computer moves during
		// the wait.
		string output = Play.Then("tap 0 300;wait 8");
		Assert.Contains("AI slide (5,5) LEFT", output);
		Assert.Equal(123, gm.player[1].score);
	}

	/// <summary>
	/// Set turns a cell into a RED numbered piece.
	/// </summary>
	static void Set(GameManager gm, int x, int y, int number)
	{
		Block b = gm.GetBlock(x, y);
		b.blockType = Block.BLOCK_TYPE.NUMBER;
		b.number = number;
		b.turn = USER_TURN.RED;
	}

	// computer: a whole AI game, player 1 EASY and player 2 HARD both the computer, every move legal when made
	[Fact]
	public void AWholeAIGameBetweenComputersMakesOnlyLegalMovesToItsEnd()
	{
		Play.Run(AI, Prefs(GlobalDefine.TUTORIAL_COUNT, 12));
		Random.InitState(5);
		GameManager gm = Play.Game;
		// With player 1 also a computer, the game runs to its end without any input.
		gm.player[0].playerType = PlayerType.AI;
		List<string> wrong = new List<string>();
		int moves = 0;
		// This replaces the printer with a check that runs as each line is printed. It counts
		// every "AI " line, lets "AI pass" through, and tests each put or slide against
		// gm.currPlayer.
		Host.Output = line =>
		{
			if (!line.StartsWith("AI ")) return;
			moves++;
			if (line == "AI pass") return;
			// Splitting on space, brackets and comma turns "AI put 4 at (4,3)" into w[2]=4, w[5]=4
			// and w[6]=3. It turns "AI slide (2,2) RIGHT" into w[3]=2, w[4]=2 and w[6]=RIGHT; the
			// empty pieces between separators keep those positions fixed.
			string[] w = line.Split(' ', '(', ',', ')');
			Player p = gm.currPlayer;
			if (line.StartsWith("AI put"))
			{
				Block b = gm.GetBlock(int.Parse(w[5]), int.Parse(w[6]));
				// A put must land on an INPUT cell and carry the player's next number. A
				// numberCount of 0 gives 1, 8 gives 9, and 9 wraps back to 1.
				if (b.blockType != Block.BLOCK_TYPE.INPUT || int.Parse(w[2]) != p.numberCount % 9 + 1) wrong.Add(line);
			}
			else
			{
				Block b = gm.GetBlock(int.Parse(w[3]), int.Parse(w[4]));
				int nx = 0, ny = 0;
				// A slide must start from a NUMBER of the mover's colour, and MoveBlock must
				// accept that direction.
				if (b.blockType != Block.BLOCK_TYPE.NUMBER || b.turn != p.turn || !gm.MoveBlock(b.posX, b.posY, (MOVE_DIR)System.Enum.Parse(typeof(MOVE_DIR), w[6]), ref nx, ref ny)) wrong.Add(line);
			}
		};
		gm.selectItemUI.OnClickPlayNormal();
		gm.player[0].difficultyType = AIDifficultyType.EASY;
		// Each Host.Run(1f) advances one second until AddTurn shows, stopping after 400 steps at
		// most.
		for (int i = 0; i < 400 && !gm.addTurn.gameObject.activeSelf; i++)
			Host.Run(1f);
		Assert.Empty(wrong);
		// The 40 lines are 20 turns for each player on 6x6, each logged once, whether it was a
		// put, a slide or a pass.
		Assert.Equal(40, moves);
		string output = Play.Then("click Game/AddTurn/Close;wait 0.5");
		Assert.Contains("Game end (AI)", output);
		Assert.Equal(gm.player[0].score, Play.Pref(GlobalDefine.AI_HIGHSCORE));
		Assert.Equal(1, Play.Pref(GlobalDefine.AI_GAME_COUNT));
	}

	// computer: lesson 2's opponent plays its script while the player plays theirs
	[Fact]
	public void LessonTwoPlaysTheOpponentsScript()
	{
		string output = Play.Run(Single + "click Game/SelectItem/Play;wait 1;click Game/TurnGuide;wait 1;tap 500 200;wait 6;tap 200 600;wait 6;tap 0 600;wait 6;tap 600 400;wait 6;tap 300 600;wait 6;" +
			"tap 600 500;wait 6;drag 0 600 right;wait 8;drag 300 600 right;wait 8;drag 500 200 up;wait 8",
			Prefs(GlobalDefine.TUTORIAL_COUNT, 2));
		List<string> ai = new List<string>();
		foreach (string line in output.Split('\n'))
			if (line.StartsWith("AI ")) ai.Add(line.Trim());
		// Lesson 2's opponent follows a fixed script: six puts, then three slides, each given in
		// answer to the player's taps and drags.
		Assert.Equal(new[] { "AI put 1 at (2,2)", "AI put 2 at (0,4)", "AI put 3 at (5,7)", "AI put 4 at (4,3)", "AI put 5 at (2,7)", "AI put 6 at (1,3)",
			"AI slide (2,2) RIGHT", "AI slide (4,2) LEFT", "AI slide (0,2) RIGHT" }, ai);
	}
}
