/*
 * Holds fixed step-by-step hint data and starting block layouts for numbered stages, and animates
 * a hand pointer over the current hint. Awake fills every list and files each one under its stage
 * number. GetNextTutorial and GetNextTutorialAI hand out hints one at a time through two cursors
 * that every stage shares, and Reset sets both cursors back to zero. SetTutorialInfo tells the
 * GameManager which cell to enable and places the hand there. LateUpdate then loops a tap or drag
 * animation until another hint, or null, is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour {
	/// <summary>
	/// Cursor into the player hint list of whatever stage GetNextTutorial is asked for. It is not
	/// tied to one stage, so call Reset before reading a different stage.
	/// </summary>
	private int currTutorial;
	/// <summary>
	/// Same kind of cursor for GetNextTutorialAI, independent of currTutorial.
	/// </summary>
	private int currTutorialAI;
	/// <summary>
	/// Hint being shown. Null hides the hand and makes LateUpdate do nothing.
	/// </summary>
	private TutorialInfo currTutorialInfo;
	public Transform hand;
	/// <summary>
	/// Seconds into the current animation loop; LateUpdate sets it back to 0 once it passes
	/// updateTime.
	/// </summary>
	private float currTime;
	/// <summary>
	/// True when the hint cell's x is 0 or 1; the hand is then flipped by a negative x scale.
	/// </summary>
	private bool mirrorHand;
	/// <summary>
	/// Start and end points of the drag animation, in the hand's local space.
	/// </summary>
	private Vector3 handStart;
	private Vector3 handEnd;

	private List<TutorialBlock> lstTutorialBlock0 = new List<TutorialBlock> ();
	private List<TutorialBlock> lstTutorialBlock1 = new List<TutorialBlock> ();
	private List<TutorialBlock> lstTutorialBlock2 = new List<TutorialBlock> ();
	private List<TutorialBlock> lstTutorialBlock3 = new List<TutorialBlock> ();
	private List<TutorialBlock> lstTutorialBlock4 = new List<TutorialBlock> ();
	private List<TutorialBlock> lstTutorialBlock5 = new List<TutorialBlock> ();
	private List<TutorialBlock> lstTutorialBlock6 = new List<TutorialBlock> ();

	private List<TutorialInfo> lstTutorialInfo0 = new List<TutorialInfo> ();
	private List<TutorialInfo> lstTutorialInfo1 = new List<TutorialInfo> ();
	private List<TutorialInfo> lstTutorialInfo2 = new List<TutorialInfo> ();
	private List<TutorialInfo> lstTutorialInfoAI2 = new List<TutorialInfo> ();
	private List<TutorialInfo> lstTutorialInfoAI3 = new List<TutorialInfo> ();
	private List<TutorialInfo> lstTutorialInfoAI4 = new List<TutorialInfo> ();
	private List<TutorialInfo> lstTutorialInfoAI5 = new List<TutorialInfo> ();
	private List<TutorialInfo> lstTutorialInfoAI6 = new List<TutorialInfo> ();

	/// <summary>
	/// Indexed by stage number. Player hints exist for stages 0 to 2 only. The AI list has null
	/// entries at 0 and 1 so its indices line up with stages. Block layouts cover stages 0 to 6.
	/// </summary>
	private List<List<TutorialInfo>> lstAllTutorials = new List<List<TutorialInfo>> ();
	private List<List<TutorialInfo>> lstAllTutorialsAI = new List<List<TutorialInfo>> ();
	private List<List<TutorialBlock>> lstAllTutorialBlocks = new List<List<TutorialBlock>> ();

	/// <summary>
	/// Length of one animation loop in seconds: 1 for put hints, 1.5 for drag hints.
	/// </summary>
	private float updateTime = 1f;

	void Awake () {
		AddInfo (lstTutorialInfo0, true, 0, 5, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo0, true, 3, 5, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo0, true, 6, 5, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo0, false, 0, 5, MOVE_DIR.RIGHT);
		AddInfo (lstTutorialInfo0, false, 6, 5, MOVE_DIR.LEFT);

		AddInfo (lstTutorialInfo1, true, 3, 7, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo1, true, 3, 6, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo1, true, 4, 5, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo1, true, 5, 2, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo1, true, 0, 5, MOVE_DIR.LEFT);
		AddInfo (lstTutorialInfo1, false, 5, 2, MOVE_DIR.TOP);
		AddInfo (lstTutorialInfo1, false, 0, 5, MOVE_DIR.RIGHT);

		AddTutorialInfo2 (ref lstTutorialInfo2);
		AddTutorialInfoAI2 (ref lstTutorialInfoAI2);
		AddTutorialInfoAI3 (ref lstTutorialInfoAI3);
		AddTutorialInfoAI4 (ref lstTutorialInfoAI4);
		AddTutorialInfoAI5 (ref lstTutorialInfoAI5);
		AddTutorialInfoAI6 (ref lstTutorialInfoAI6);

		currTutorial = 0;
		currTutorialAI = 0;

		// Each put hint of stages 0 and 1 points at one of these INPUT cells, so the two lists
		// must stay consistent.
		AddBlock (lstTutorialBlock0, Block.BLOCK_TYPE.INPUT, 0, 5);
		AddBlock (lstTutorialBlock0, Block.BLOCK_TYPE.INPUT, 3, 5);
		AddBlock (lstTutorialBlock0, Block.BLOCK_TYPE.INPUT, 6, 5);

		AddBlock (lstTutorialBlock1, Block.BLOCK_TYPE.INPUT, 0, 5);
		AddBlock (lstTutorialBlock1, Block.BLOCK_TYPE.INPUT, 3, 6);
		AddBlock (lstTutorialBlock1, Block.BLOCK_TYPE.INPUT, 3, 7);
		AddBlock (lstTutorialBlock1, Block.BLOCK_TYPE.INPUT, 4, 5);
		AddBlock (lstTutorialBlock1, Block.BLOCK_TYPE.INPUT, 5, 2);
		AddBlock (lstTutorialBlock1, Block.BLOCK_TYPE.WALL, 5, 6);

		// The fixed border rows go in first, so in stages 2 to 6 the stage-specific blocks come
		// after them and GetTutorialBlock indices are offset by 4 * GlobalDefine.xCount.
		AddBlockFixed2ToList (ref lstTutorialBlock2);
		AddTutorialBlock2 (ref lstTutorialBlock2);
		AddBlockFixed2ToList (ref lstTutorialBlock3);
		AddTutorialBlock3 (ref lstTutorialBlock3);
		AddBlockFixed2ToList (ref lstTutorialBlock4);
		AddTutorialBlock4 (ref lstTutorialBlock4);
		AddBlockFixed2ToList (ref lstTutorialBlock5);
		AddTutorialBlock5 (ref lstTutorialBlock5);
		AddBlockFixed2ToList (ref lstTutorialBlock6);
		AddTutorialBlock6 (ref lstTutorialBlock6);

		lstAllTutorials.Add (lstTutorialInfo0);
		lstAllTutorials.Add (lstTutorialInfo1);
		lstAllTutorials.Add (lstTutorialInfo2);

		// These placeholders make GetNextTutorialAI return null for stages 0 and 1.
		lstAllTutorialsAI.Add (null);
		lstAllTutorialsAI.Add (null);
		lstAllTutorialsAI.Add (lstTutorialInfoAI2);
		lstAllTutorialsAI.Add (lstTutorialInfoAI3);
		lstAllTutorialsAI.Add (lstTutorialInfoAI4);
		lstAllTutorialsAI.Add (lstTutorialInfoAI5);
		lstAllTutorialsAI.Add (lstTutorialInfoAI6);

		lstAllTutorialBlocks.Add (lstTutorialBlock0);
		lstAllTutorialBlocks.Add (lstTutorialBlock1);
		lstAllTutorialBlocks.Add (lstTutorialBlock2);
		lstAllTutorialBlocks.Add (lstTutorialBlock3);
		lstAllTutorialBlocks.Add (lstTutorialBlock4);
		lstAllTutorialBlocks.Add (lstTutorialBlock5);
		lstAllTutorialBlocks.Add (lstTutorialBlock6);
	}

	/// <summary>
	/// Rewinds both hint cursors only; the shown hint and the hand stay as they are.
	/// </summary>
	public void Reset () {
		currTutorial = 0;
		currTutorialAI = 0;
	}

	/// <summary>
	/// Returns the hint at the shared cursor, then advances it. It returns null when the stage has
	/// no player list or all of its hints are used. Example: stage 0 has 5 hints, so the sixth call
	/// returns null and the cursor stays at 5.
	/// </summary>
	public TutorialInfo GetNextTutorial (int _tutorial) {
		if (_tutorial >= lstAllTutorials.Count)
			return null;

		List<TutorialInfo> lst = lstAllTutorials [_tutorial];
		if (currTutorial >= lst.Count)
			return null;

		return lst [currTutorial++];
	}

	/// <summary>
	/// Works like GetNextTutorial but with the AI cursor. It also returns null for the placeholder
	/// stages 0 and 1.
	/// </summary>
	public TutorialInfo GetNextTutorialAI (int _tutorial) {
		if (_tutorial >= lstAllTutorialsAI.Count)
			return null;

		List<TutorialInfo> lst = lstAllTutorialsAI [_tutorial];
		if (lst == null || currTutorialAI >= lst.Count)
			return null;

		return lst [currTutorialAI++];
	}

	/// <summary>
	/// Returns 0 for an unknown stage. For stages 2 to 6 the count is 4 * GlobalDefine.xCount
	/// border blocks plus 14 stage blocks.
	/// </summary>
	public int GetTutorialBlockCount (int _tutorial) {
		if (_tutorial >= lstAllTutorialBlocks.Count)
			return 0;

		return lstAllTutorialBlocks [_tutorial].Count;
	}

	/// <summary>
	/// Returns null when the stage or index is past the end, so callers can loop from 0 to
	/// GetTutorialBlockCount.
	/// </summary>
	public TutorialBlock GetTutorialBlock (int _tutorial, int index) {
		if (_tutorial >= lstAllTutorialBlocks.Count)
			return null;

		List<TutorialBlock> lst = lstAllTutorialBlocks [_tutorial];
		if (index >= lst.Count)
			return null;

		return lst [index];
	}

	/// <summary>
	/// A non-null hint enables its cell in the GameManager and puts the hand at (x * blockSize, y *
	/// blockSize). Null hides the hand and passes (-1, -1) to the GameManager.
	/// </summary>
	public void SetTutorialInfo (TutorialInfo _tutorialInfo) {
		currTutorialInfo = _tutorialInfo;
		if (currTutorialInfo != null) {
			SingletonDestroy <GameManager>.Instance.EnableBlockForTutorial (currTutorialInfo.x, currTutorialInfo.y);
			hand.gameObject.SetActive (true);
			// Clears any pressed or mirrored scale left from the previous hint; LateUpdate applies
			// the right scale on the next frame.
			hand.localScale = Vector3.one;
			hand.localPosition = new Vector3 (currTutorialInfo.x * GlobalDefine.blockSize, currTutorialInfo.y * GlobalDefine.blockSize, 0f);
			currTime = 0f;
			mirrorHand = currTutorialInfo.x < 2;
			// Capture the start point only after the position is set, because the drag end point
			// is worked out from the same position.
			handStart = hand.localPosition;

			if (currTutorialInfo.put)
				updateTime = 1f;
			else
				updateTime = 1.5f;

			// Drag hints move the hand 150 local units from the cell in the given direction.
			switch (currTutorialInfo.dir) {
			case MOVE_DIR.LEFT:
				handEnd = hand.localPosition + new Vector3 (-150f, 0f, 0f);
				break;
			case MOVE_DIR.RIGHT:
				handEnd = hand.localPosition + new Vector3 (150f, 0f, 0f);
				break;
			case MOVE_DIR.TOP:
				handEnd = hand.localPosition + new Vector3 (0f, 150f, 0f);
				break;
			case MOVE_DIR.BOTTOM:
				handEnd = hand.localPosition + new Vector3 (0f, -150f, 0f);
				break;
			}
		} else {
			hand.gameObject.SetActive (false);
			SingletonDestroy <GameManager>.Instance.EnableBlockForTutorial (-1, -1);
		}
	}

	/// <summary>
	/// Runs after other updates so the hand pose is decided last each frame. Progress is the
	/// fraction of the loop, usually 0 to 1.
	/// </summary>
	void LateUpdate () {
		if (currTutorialInfo == null)
			return;

		currTime += Time.deltaTime;
		float progress = currTime / updateTime;

		// Put hint: the hand is released for the first half of the loop and pressed for the second
		// half.
		if (currTutorialInfo.put) {
			if (progress > 0.5f)
				PressHand ();
			else
				ReleaseHand ();
		} else if (progress < 0.3333f) {
			PressHand ();
			hand.localPosition = handStart;
		} else if (progress > 0.6666f) {
			ReleaseHand ();
			hand.localPosition = handEnd;
		} else {
			// The middle third moves the hand and keeps the pressed scale from the first third.
			// Example: updateTime 1.5 and currTime 0.75 give progress 0.5, so t = (0.5 - 0.3333) /
			// 0.3333 ≈ 0.5, halfway along the drag.
			float t = (progress - 0.3333f) / 0.3333f;
			hand.localPosition = Vector3.Lerp (handStart, handEnd, t);
		}

		// Any time past updateTime is dropped, not carried into the next loop.
		if (currTime > updateTime)
			currTime = 0f;
	}

	/// <summary>
	/// A pressed hand is shown at 0.7 scale, with x negated when mirrored.
	/// </summary>
	private void PressHand () {
		if (mirrorHand)
			hand.localScale = new Vector3 (-0.7f, 0.7f, 0.7f);
		else
			hand.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
	}

	/// <summary>
	/// A released hand is shown at full scale, with x negated when mirrored.
	/// </summary>
	private void ReleaseHand () {
		if (mirrorHand)
			hand.localScale = new Vector3 (-1f, 1f, 1f);
		else
			hand.localScale = Vector3.one;
	}

	public TutorialInfo GetCurrentTutorialInfo () {
		return currTutorialInfo;
	}

	/// <summary>
	/// Builds one hint: put picks the tap animation over the drag, x and y give the grid cell, and
	/// dir is used only to place the drag end point.
	/// </summary>
	private void AddInfo (List<TutorialInfo> lst, bool put, int x, int y, MOVE_DIR dir) {
		TutorialInfo info = new TutorialInfo ();
		info.put = put;
		info.x = x;
		info.y = y;
		info.dir = dir;
		lst.Add (info);
	}

	/// <summary>
	/// Adds one block of the given type at cell (x, y) to the layout list.
	/// </summary>
	private void AddBlock (List<TutorialBlock> lst, Block.BLOCK_TYPE blockType, int x, int y) {
		TutorialBlock block = new TutorialBlock ();
		block.x = x;
		block.y = y;
		block.blockType = blockType;
		lst.Add (block);
	}

	/// <summary>
	/// Fills rows 0, 1, 8 and 9 across the full width with WALL_FIXED2, leaving rows 2 to 7 for the
	/// stage blocks.
	/// </summary>
	private void AddBlockFixed2ToList (ref List<TutorialBlock> lst) {
		int[] rows = { 0, 1, 8, 9 };
		foreach (int row in rows) {
			for (int x = 0; x < GlobalDefine.xCount; x++)
				AddBlock (lst, Block.BLOCK_TYPE.WALL_FIXED2, x, row);
		}
	}

	/// <summary>
	/// Stage 2 player hints: six puts, then three drags. The put cells together with those in
	/// AddTutorialInfoAI2 cover all 12 INPUT cells of AddTutorialBlock2.
	/// </summary>
	private void AddTutorialInfo2 (ref List<TutorialInfo> lst) {
		AddInfo (lst, true, 5, 2, MOVE_DIR.LEFT);
		AddInfo (lst, true, 2, 6, MOVE_DIR.LEFT);
		AddInfo (lst, true, 0, 6, MOVE_DIR.LEFT);
		AddInfo (lst, true, 6, 4, MOVE_DIR.LEFT);
		AddInfo (lst, true, 3, 6, MOVE_DIR.LEFT);
		AddInfo (lst, true, 6, 5, MOVE_DIR.TOP);
		AddInfo (lst, false, 0, 6, MOVE_DIR.RIGHT);
		AddInfo (lst, false, 3, 6, MOVE_DIR.RIGHT);
		AddInfo (lst, false, 5, 2, MOVE_DIR.TOP);
	}

	/// <summary>
	/// Stage 2 AI hints, in the same shape as the player list: six puts, then three drags.
	/// </summary>
	private void AddTutorialInfoAI2 (ref List<TutorialInfo> lst) {
		AddInfo (lst, true, 2, 2, MOVE_DIR.LEFT);
		AddInfo (lst, true, 0, 4, MOVE_DIR.LEFT);
		AddInfo (lst, true, 5, 7, MOVE_DIR.LEFT);
		AddInfo (lst, true, 4, 3, MOVE_DIR.LEFT);
		AddInfo (lst, true, 2, 7, MOVE_DIR.LEFT);
		AddInfo (lst, true, 1, 3, MOVE_DIR.TOP);
		AddInfo (lst, false, 2, 2, MOVE_DIR.RIGHT);
		AddInfo (lst, false, 4, 2, MOVE_DIR.LEFT);
		AddInfo (lst, false, 0, 2, MOVE_DIR.RIGHT);
	}

	/// <summary>
	/// Stages 3 to 6 each have a single AI put hint, on one of that stage's INPUT cells.
	/// </summary>
	private void AddTutorialInfoAI3 (ref List<TutorialInfo> lst) {
		AddInfo (lst, true, 4, 4, MOVE_DIR.LEFT);
	}

	private void AddTutorialInfoAI4 (ref List<TutorialInfo> lst) {
		AddInfo (lst, true, 4, 3, MOVE_DIR.LEFT);
	}

	private void AddTutorialInfoAI5 (ref List<TutorialInfo> lst) {
		AddInfo (lst, true, 2, 6, MOVE_DIR.LEFT);
	}

	private void AddTutorialInfoAI6 (ref List<TutorialInfo> lst) {
		AddInfo (lst, true, 3, 4, MOVE_DIR.LEFT);
	}

	/// <summary>
	/// Each stage layout has 12 INPUT cells and 2 WALL cells, all within rows 2 to 7.
	/// </summary>
	private void AddTutorialBlock2 (ref List<TutorialBlock> lst) {
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 5, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 7);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 5, 7);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 2, 3);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 6, 7);
	}

	private void AddTutorialBlock3 (ref List<TutorialBlock> lst) {
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 5, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 5, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 7);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 7);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 4, 2);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 1, 5);
	}

	private void AddTutorialBlock4 (ref List<TutorialBlock> lst) {
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 5, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 7);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 7);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 3, 3);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 5, 6);
	}

	private void AddTutorialBlock5 (ref List<TutorialBlock> lst) {
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 5, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 2, 7);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 3, 4);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 0, 7);
	}

	private void AddTutorialBlock6 (ref List<TutorialBlock> lst) {
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 4, 2);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 3);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 4);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 5);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 0, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 3, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 5, 6);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 1, 7);
		AddBlock (lst, Block.BLOCK_TYPE.INPUT, 6, 7);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 3, 2);
		AddBlock (lst, Block.BLOCK_TYPE.WALL, 2, 5);
	}
}
