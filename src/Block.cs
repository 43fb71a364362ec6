/*
 * Turns clicks, presses and drags on a board cell into moves through the GameManager singleton,
 * then plays each move as a chain of NGUI TweenPosition animations on this cell and the cells it
 * touches. Every move kind (plain slide, jump over a wall, push a row, stop at a chosen cell, move
 * a wall) starts a tween whose onFinished handler removes itself and adds the next step. Most
 * chains end in OnTweenEnd2, which runs the ShowScoreEffect coroutine; the wall chain ends in
 * OnTweenEnd2Wall. Fields such as targetX/targetY, oldPos, tweenDir, the push lists and the effect
 * lists are written when a move starts and read by later callbacks, so the callbacks must run in
 * chain order. gameState is SCORE while a move plays, and the end of a chain calls NextTurn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One instance per board cell; posX/posY are its grid coordinates, and cells find each other
/// through GameManager.GetBlock and lstBlocks, which is indexed as x + y * GlobalDefine.xCount (see
/// EnablePushSpriteForStop).
/// </summary>
public class Block : MonoBehaviour
{
    /// <summary>
    /// NUMBER and WALL cells respond to press and drag, INPUT cells respond to clicks by placing a
    /// number, and a click on an EMPTY cell drags the selected cell toward it. WALL_AI keeps its
    /// sprite unchanged in EnablePushSprite and skips the item popup in the wall tween.
    /// </summary>
    public enum BLOCK_TYPE
    {
        EMPTY,
        INPUT,
        WALL,
        NUMBER,
        WALL_AI,
        WALL_FIXED,
        WALL_FIXED2,
    }
    /// <summary>
    /// One scoring triple: three lstBlocks indices in the digit order of the three-digit score,
    /// plus whether CheckScore flagged it as a duplicate, which plays a muted effect with no hop
    /// and no sweep.
    /// </summary>
    public class ScoreEffectElement
    {
        public bool duplicate = false;
        public int[] elements = new int[3];
    }

    public BLOCK_TYPE blockType;
    /// <summary>
    /// Owner of a NUMBER cell; a drag, or a click-drag through an empty cell, is refused unless it
    /// matches currPlayer.turn. It also picks the team colour in EnablePushSprite.
    /// </summary>
    public USER_TURN turn;
    /// <summary>
    /// Digit shown on the cell; it goes into the sprite name and into the score built in
    /// ShowScoreEffect.
    /// </summary>
    public int number = 0;
    public int posX = 0;
    public int posY = 0;
    /// <summary>
    /// Separate shadow sprite, tweened beside the number during hops and raised in depth together
    /// with it.
    /// </summary>
    public UISprite shadow;

    /// <summary>
    /// World point recorded at press time; OnDragEnd subtracts it from the release point to get the
    /// drag vector.
    /// </summary>
    private Vector3 pressPos = Vector3.zero;
    /// <summary>
    /// Unit vector pointing from the destination of the last leg back toward its start; each recoil
    /// tween moves 20 units along it, so the block bounces back the way it came.
    /// </summary>
    private Vector3 tweenDir = Vector3.zero;
    /// <summary>
    /// Local position before the current move; ShowScoreEffect and OnTweenEnd2Wall put the
    /// transform back here before calling GameManager.Swap.
    /// </summary>
    private Vector3 oldPos = Vector3.zero;
    /// <summary>
    /// Grid cell the current move ends on, read by MakeScoreEffectList, ShowScoreEffect and the end
    /// of a jump.
    /// </summary>
    private int targetX = 0;
    private int targetY = 0;

    /// <summary>
    /// Jump geometry set in TweenPosBlockJumpStart: the wall cell, the cell before it where takeoff
    /// happens, and the cell after it where the block lands.
    /// </summary>
    private int jumpWallX = 0;
    private int jumpWallY = 0;
    private int jumpFromX = 0;
    private int jumpFromY = 0;
    private int jumpToX = 0;
    private int jumpToY = 0;
    private bool scaleAni = false;

    /// <summary>
    /// Sprite depths saved before a hop raises the number to 4 and the shadow to 3 so they draw
    /// above neighbours; they are restored on landing.
    /// </summary>
    private int jumpPrevDepth0 = 0;
    private int jumpPrevDepth1 = 0;
    /// <summary>
    /// Shadow position at takeoff; the second jump leg tweens the shadow back to it.
    /// </summary>
    private Vector3 oldShadowPos = Vector3.zero;

    private MOVE_DIR pushDir = MOVE_DIR.TOP;
    [HideInInspector]
    public bool isPush = false;
    [HideInInspector]
    public List<int> lstPushPosX = new List<int>();
    [HideInInspector]
    public List<int> lstPushPosY = new List<int>();
    [HideInInspector]
    public List<int> lstPushTargetX = new List<int>();
    [HideInInspector]
    public List<int> lstPushTargetY = new List<int>();
    [HideInInspector]
    public List<Vector3> lstPushOldPos = new List<Vector3>();
    [HideInInspector]
    public List<int> lstPushNumber = new List<int>();

    /// <summary>
    /// Cell where an unrestricted slide in the stop direction would end; when the chosen stop cell
    /// equals it, the finish uses the crash curve and sound.
    /// </summary>
    private int stopDirX = 0;
    private int stopDirY = 0;

    /// <summary>
    /// Scoring triples for the current move, horizontal ones first, then vertical ones; shared by
    /// the highlight, score-effect and settle steps.
    /// </summary>
    private List<ScoreEffectElement> lstEffectElement = new List<ScoreEffectElement>();
    /// <summary>
    /// Every distinct block found in lstEffectElement, keyed by lstBlocks index, so highlighting
    /// and un-highlighting touch each block once even when two triples share it.
    /// </summary>
    private Dictionary<int, Block> dicEffectElement = new Dictionary<int, Block>();

    /// <summary>
    /// Click handler. It does nothing unless the game is in PLAY state and Player.processing is
    /// false, so a click cannot start a second action while a move is animating.
    /// </summary>
    public void OnClickBlock()
    {
        if (SingletonDestroy<GameManager>.Instance.gameState != GAME_STATE.PLAY)
            return;
        if (Player.processing)
            return;

        // The red player's clicks are ignored in AI mode. Otherwise undoTurn.SaveTurn runs before
        // PushNumber changes the board, and the selection and both avatars are reset.
        if (blockType == BLOCK_TYPE.INPUT)
        {
            if ((SingletonDestroy<GameManager>.Instance.currPlayer.turn != USER_TURN.RED) || (GlobalDefine.gameMode != GameMode.AI))
            {
                SingletonDestroy<GameManager>.Instance.undoTurn.SaveTurn(true);
                SingletonDestroy<GameManager>.Instance.currPlayer.PushNumber(posX, posY);
                SingletonDestroy<GameManager>.Instance.ClearPath();
                if (SingletonDestroy<GameManager>.Instance.currPath != null)
                {
                    SingletonDestroy<GameManager>.Instance.currPath.EnablePushSprite(false);
                    SingletonDestroy<GameManager>.Instance.currPath = null;
                }
                SingletonDestroy<GameManager>.Instance.player[0].avatar.SetDefault();
                SingletonDestroy<GameManager>.Instance.player[1].avatar.SetDefault();
            }
        }
        else if (blockType == BLOCK_TYPE.NUMBER)
        {
            // With the STOP item, clicking a number lays a StopGuide on every cell GetStopList
            // reports in the four directions; any guides left from an earlier click are destroyed
            // first.
            if ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.STOP))
            {
                InitStopGuide();
                List<BlockPath> lstTopPath = new List<BlockPath>();
                List<BlockPath> lstBottomPath = new List<BlockPath>();
                List<BlockPath> lstLeftPath = new List<BlockPath>();
                List<BlockPath> lstRightPath = new List<BlockPath>();
                if (SingletonDestroy<GameManager>.Instance.GetStopList(posX, posY, false, ref lstTopPath, ref lstBottomPath, ref lstLeftPath, ref lstRightPath) == true)
                {
                    CreateItemPath(lstTopPath);
                    CreateItemPath(lstBottomPath);
                    CreateItemPath(lstLeftPath);
                    CreateItemPath(lstRightPath);
                }
            }
        }
        else if (blockType == BLOCK_TYPE.EMPTY)
        {
            // Only reached when gameState is PLAY, so this check never returns here.
            if (SingletonDestroy<GameManager>.Instance.gameState != GAME_STATE.PLAY)
                return;

            // With the STOP item active, moves go through the stop guides, so empty-cell clicks
            // are ignored.
            if ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.STOP))
                return;

            if (SingletonDestroy<GameManager>.Instance.currPath == null)
                return;

            MOVE_DIR moveDir = MOVE_DIR.LEFT;
            Block b = SingletonDestroy<GameManager>.Instance.currPath;
            // An opponent's number may be selected, but clicking toward an empty cell only moves
            // your own numbers; walls skip this owner check.
            if ((b.blockType == BLOCK_TYPE.NUMBER) && (SingletonDestroy<GameManager>.Instance.currPlayer.turn != b.turn))
                return;
            // Only the axis and the sign matter, and x is tested before y. Example: selected cell
            // (2,3), clicked cell (5,3) gives RIGHT; (2,1) gives BOTTOM, so y grows toward TOP.
            if (b.posX < posX)
            {
                moveDir = MOVE_DIR.RIGHT;
            }
            else if (b.posX > posX)
            {
                moveDir = MOVE_DIR.LEFT;
            }
            else if (b.posY < posY)
            {
                moveDir = MOVE_DIR.TOP;
            }
            else
            {
                moveDir = MOVE_DIR.BOTTOM;
            }
            b.DragBlock(moveDir);
        }
    }

    /// <summary>
    /// Instantiates one StopGuide per path cell as a sibling of this block, at (x * blockSize, y *
    /// blockSize) in the parent's space, and gives it its own cell and this block as the target.
    /// Each guide is added to the static lstStopGuide so InitStopGuide can remove it.
    /// </summary>
    private void CreateItemPath(List<BlockPath> lstBlockPath)
    {
        string path = "Prefabs/StopGuide";
        GameObject prefab = (GameObject)Resources.Load(path);

        for (int i = 0; i < lstBlockPath.Count; ++i)
        {
            int x = lstBlockPath[i].x;
            int y = lstBlockPath[i].y;

            GameObject go = GameObject.Instantiate(prefab);
            lstStopGuide.Add(go);
            go.transform.parent = this.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(x * GlobalDefine.blockSize, y * GlobalDefine.blockSize, 0f);
            ItemStop itemStop = go.GetComponent<ItemStop>();
            itemStop.posX = x;
            itemStop.posY = y;
            itemStop.targetX = this.posX;
            itemStop.targetY = this.posY;
            itemStop.parentBlock = this;
        }
    }
    /// <summary>
    /// Destroys every guide in the static list, including guides created by other blocks, then
    /// empties the list.
    /// </summary>
    public void InitStopGuide()
    {
        for (int i = 0; i < lstStopGuide.Count; ++i)
        {
            Destroy(lstStopGuide[i]);
        }
        lstStopGuide.Clear();
    }

    /// <summary>
    /// Pressing the selected block deselects it; pressing any other number or wall selects it and
    /// shows its paths.
    /// </summary>
    public void OnPressBlock()
    {
        if ((blockType != BLOCK_TYPE.NUMBER) && (blockType != BLOCK_TYPE.WALL))
            return;
        if (SingletonDestroy<GameManager>.Instance.gameState != GAME_STATE.PLAY)
            return;

        // Saved for OnDragEnd, which needs the starting point of the drag.
        pressPos = UICamera.lastHit.point;

        // currPath holds the selected block; pressing it again turns off its path and highlight
        // and clears the selection.
        if (SingletonDestroy<GameManager>.Instance.currPath == this)
        {
            SingletonDestroy<GameManager>.Instance.ClearPath();
            SingletonDestroy<GameManager>.Instance.currPath.EnablePushSprite(false);
            SingletonDestroy<GameManager>.Instance.currPath = null;
        }
        else
        {
            RefreshPath(false);
        }
    }

    /// <summary>
    /// Works out the cells this block can reach in the four directions, shows them through
    /// EnableBlockPath, moves the highlight from the old selection to this block and makes it
    /// currPath. With force false, a block that is already selected is left alone; force true
    /// redraws it anyway.
    /// </summary>
    public void RefreshPath(bool force = false)
    {
        if (force == false)
        {
            if (SingletonDestroy<GameManager>.Instance.currPath == this)
                return;
        }

        List<BlockPath> lstTopPath = new List<BlockPath>();
        List<BlockPath> lstBottomPath = new List<BlockPath>();
        List<BlockPath> lstLeftPath = new List<BlockPath>();
        List<BlockPath> lstRightPath = new List<BlockPath>();
        // With the PUSH item the reachable cells come from GetStopListPush; otherwise GetStopList
        // gets a flag telling it whether the JUMP item is active.
        if ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.PUSH))
        {
            if (SingletonDestroy<GameManager>.Instance.GetStopListPush(posX, posY, ref lstTopPath, ref lstBottomPath, ref lstLeftPath, ref lstRightPath) == true)
            {
            }

            if (SingletonDestroy<GameManager>.Instance.currPath != null)
            {
                SingletonDestroy<GameManager>.Instance.currPath.EnablePushSprite(false);
            }

            SingletonDestroy<GameManager>.Instance.EnableBlockPath(lstTopPath, lstBottomPath, lstLeftPath, lstRightPath);
            EnablePushSprite(true);
            SingletonDestroy<GameManager>.Instance.currPath = this;
        }
        else
        {
            bool isItemJump = ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.JUMP));
            bool isItemStop = ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.STOP));
            if (SingletonDestroy<GameManager>.Instance.GetStopList(posX, posY, isItemJump, ref lstTopPath, ref lstBottomPath, ref lstLeftPath, ref lstRightPath) == true)
            {
                // With the STOP item, the stop guides are rebuilt for this block as well as the
                // path being highlighted.
                if (isItemStop == true)
                {
                    InitStopGuide();
                    CreateItemPath(lstTopPath);
                    CreateItemPath(lstBottomPath);
                    CreateItemPath(lstLeftPath);
                    CreateItemPath(lstRightPath);
                }
            }

            // The previous selection's highlight is switched off before this block becomes
            // currPath.
            if (SingletonDestroy<GameManager>.Instance.currPath != null)
            {
                SingletonDestroy<GameManager>.Instance.currPath.EnablePushSprite(false);
            }

            SingletonDestroy<GameManager>.Instance.EnableBlockPath(lstTopPath, lstBottomPath, lstLeftPath, lstRightPath);
            EnablePushSprite(true);
            SingletonDestroy<GameManager>.Instance.currPath = this;
        }
    }

    /// <summary>
    /// Drag-release handler that turns the drag vector into one of four directions and passes it to
    /// DragBlock.
    /// </summary>
    public void OnDragEnd()
    {
        // Only numbers and walls can be dragged; a number also needs its owner to be the current
        // player.
        if ((blockType != BLOCK_TYPE.NUMBER) && (blockType != BLOCK_TYPE.WALL))
            return;
        if ((blockType == BLOCK_TYPE.NUMBER) || (blockType == BLOCK_TYPE.WALL_AI))
        {
            if (SingletonDestroy<GameManager>.Instance.currPlayer.turn != turn)
                return;
        }
        if (SingletonDestroy<GameManager>.Instance.gameState != GAME_STATE.PLAY)
            return;
        if (Player.processing)
            return;

        // The STOP item disables dragging; those moves go through the stop guides instead.
        if ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.STOP))
            return;


        Vector3 releasePosition = UICamera.lastHit.point;
        Vector3 pressDir = releasePosition - pressPos;

        // A release closer than 0.03 world units to the press point counts as a press, not a drag.
        if (pressDir.magnitude < 0.03f)
            return;

        float absX = Mathf.Abs(pressDir.x);
        float absY = Mathf.Abs(pressDir.y);
        MOVE_DIR moveDir = MOVE_DIR.LEFT;
        // The larger component wins, and ties go to the vertical axis. Example: drag (0.05, -0.08)
        // gives BOTTOM; drag (0.1, 0.04) gives RIGHT.
        if (absX > absY)
        {
            if (pressDir.x > 0)
            {
                moveDir = MOVE_DIR.RIGHT;
            }
            else
            {
                moveDir = MOVE_DIR.LEFT;
            }
        }
        else
        {
            if (pressDir.y > 0)
            {
                moveDir = MOVE_DIR.TOP;
            }
            else
            {
                moveDir = MOVE_DIR.BOTTOM;
            }
        }

        DragBlock(moveDir);
    }

    /// <summary>
    /// Central move dispatcher. It clears push state, applies the tutorial filter, sets gameState
    /// to SCORE, then starts the animation chain that fits the block type and active item. Whenever
    /// no move is possible it puts gameState back to PLAY so input works again.
    /// </summary>
    public void DragBlock(MOVE_DIR moveDir)
    {
        int x = -1;
        int y = -1;
        bool bMove = false;
        // No push state is left over from this block's last move.
        isPush = false;
        lstPushPosX.Clear();
        lstPushPosY.Clear();
        lstPushTargetX.Clear();
        lstPushTargetY.Clear();
        lstPushOldPos.Clear();
        lstPushNumber.Clear();

        // While a tutorial step is active, only that step's direction is accepted; rejecting it
        // before gameState changes leaves the game in PLAY.
        TutorialInfo cTutorial = SingletonDestroy<GameManager>.Instance.tutorial.GetCurrentTutorialInfo();
        if (cTutorial != null)
        {
            if (moveDir != cTutorial.dir)
            {
                // Input invalidate
                return;
            }
        }

        // SCORE blocks OnClickBlock, OnPressBlock and OnDragEnd until a chain ends or a failed
        // move restores PLAY.
        SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.SCORE;
        SingletonDestroy<GameManager>.Instance.player[0].avatar.SetDefault();
        SingletonDestroy<GameManager>.Instance.player[1].avatar.SetDefault();

        // Walls move only with the BLOCK item, and UseItem runs only after MoveBlock succeeds, so
        // a blocked wall move keeps the item.
        if (blockType == BLOCK_TYPE.WALL)
        {
            if ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.BLOCK))
            {
                bMove = SingletonDestroy<GameManager>.Instance.MoveBlock(posX, posY, moveDir, ref x, ref y);
                if (bMove == true)
                {
                    SingletonDestroy<GameManager>.Instance.EnableGiveup(false);
                    TweenPosBlockWall(x, y);
                    SingletonDestroy<GameManager>.Instance.currPlayer.currItem.UseItem();
                }
                else
                {
                    SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.PLAY;
                }
                if (bMove == false)
                    return;

                bMove = false;
            }
            else
            {
                SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.PLAY;
                return;
            }
        }
        else
        {
            // With JUMP, a jump is tried first. If none is possible the block slides normally and
            // the item is not consumed.
            if ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.JUMP))
            {
                int newX = 0;
                int newY = 0;
                int wallX = 0;
                int wallY = 0;
                bool success = SingletonDestroy<GameManager>.Instance.MoveBlockJump(posX, posY, moveDir, ref newX, ref newY, ref wallX, ref wallY);
                if (success == true)
                {
                    SingletonDestroy<GameManager>.Instance.EnableGiveup(false);
                    TweenPosBlockJump(newX, newY, wallX, wallY, moveDir);
                    SingletonDestroy<GameManager>.Instance.currPlayer.currItem.UseItem();
                    bMove = false;
                }
                else
                {
                    bMove = SingletonDestroy<GameManager>.Instance.MoveBlock(posX, posY, moveDir, ref x, ref y);
                    if (bMove == true)
                    {
                        SingletonDestroy<GameManager>.Instance.EnableGiveup(false);
                        TweenPosBlock(x, y);
                    }
                    else
                    {
                        SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.PLAY;
                    }
                    bMove = false;
                }
            }
            else if ((SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null) && (SingletonDestroy<GameManager>.Instance.currPlayer.currItem.itemType == ItemType.PUSH))
            {
                // TweenPosBlockPush checks for itself whether anything can be pushed and falls
                // back to a plain slide when nothing can.
                TweenPosBlockPush(moveDir);
            }
            else
            {
                bMove = SingletonDestroy<GameManager>.Instance.MoveBlock(posX, posY, moveDir, ref x, ref y);
                if (bMove == true)
                {
                    SingletonDestroy<GameManager>.Instance.EnableGiveup(false);
                    TweenPosBlock(x, y);
                }
                else
                {
                    SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.PLAY;
                }
                bMove = false;
            }
        }

        if (bMove == true)
        {
            SingletonDestroy<GameManager>.Instance.NextTurn(false);
        }
    }

    /// <summary>
    /// Spawns the UseItem popup under GameManager with the item type and this block as its target;
    /// the item chains wait 1 second after calling this.
    /// </summary>
    private void ShowItem(ItemType itemType)
    {
        string path = "Prefabs/UseItem";
        GameObject prefab = (GameObject)Resources.Load(path);
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.parent = SingletonDestroy<GameManager>.Instance.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        UseItem itemObject = go.GetComponent<UseItem>();
        itemObject.itemType = itemType;
        itemObject.targetBlock = this;
    }

    /// <summary>
    /// Plain slide to (x, y). The duration is distance times moveTweenSpeed, so a slide twice as
    /// long takes twice as long. OnTweenEnd is added to onFinished and later removes itself.
    /// </summary>
    public void TweenPosBlock(int x, int y)
    {
        // The turn count is updated when the slide starts, not when it lands.
        SingletonDestroy<GameManager>.Instance.UpdateTurnCount(SingletonDestroy<GameManager>.Instance.currPlayer);

        targetX = x;
        targetY = y;
        Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(x, y);
        Vector3 to = targetBlock.transform.localPosition;
        Vector3 from = this.transform.localPosition;
        oldPos = from;

        TweenPosition tp = this.GetComponent<TweenPosition>();
        float len = (from - to).magnitude;
        tweenDir = from - to;
        tweenDir.Normalize();
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveLinear;
        tp.duration = len * GlobalDefine.moveTweenSpeed;
        tp.from = from;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        EventDelegate.Add(tp.onFinished, OnTweenEnd);
        Singleton<SoundManager>.Instance.PlaySound("crash");
    }

    /// <summary>
    /// Runs when a slide lands. MakeScoreEffectList puts the move into the board model and collects
    /// the triples, the scoring blocks are highlighted, then a 0.2-second recoil of 20 units back
    /// along tweenDir plays on the moveTension curve.
    /// </summary>
    public void OnTweenEnd()
    {
        SingletonDestroy<GameManager>.Instance.ClearPath();
        SingletonDestroy<GameManager>.Instance.currPath = null;

        lstEffectElement.Clear();
        dicEffectElement.Clear();
        MakeScoreEffectList(ref lstEffectElement);
        ShowPushSprite();

        TweenPosition backTp = this.GetComponent<TweenPosition>();
        // OnTweenEnd is removed before OnTweenEnd2 is added; otherwise it would run again when the
        // recoil finishes and start a second recoil.
        backTp.RemoveOnFinished(new EventDelegate(OnTweenEnd));
        EventDelegate.Add(backTp.onFinished, OnTweenEnd2);
        backTp.animationCurve = SingletonDestroy<GameManager>.Instance.moveTension;
        backTp.duration = 0.2f;
        backTp.from = this.transform.localPosition;
        backTp.to = backTp.from + (tweenDir * 20f);
        backTp.ResetToBeginning();
        backTp.PlayForward();
    }

    /// <summary>
    /// Last step of the number-move chains: it removes itself from the shared tween and starts the
    /// score-effect coroutine.
    /// </summary>
    public void OnTweenEnd2()
    {
        StartCoroutine(UpdatePushBlockPos());
        TweenPosition backTp = this.GetComponent<TweenPosition>();
        backTp.RemoveOnFinished(new EventDelegate(OnTweenEnd2));

        StartCoroutine(ShowScoreEffect(lstEffectElement));
    }

    private IEnumerator UpdatePushBlockPos()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Sets the cell sprite by name. Walls use "num_c03" when highlighted and "num_c02" otherwise,
    /// and WALL_AI keeps its sprite. A number builds "num_" + number + team letter + "0" + ("2"
    /// highlighted, "1" not); for example digit 5, highlighted, gives "num_5", then the letter,
    /// then "02". The duplicate style ignores _enable and gives "num_d05" for 5.
    /// </summary>
    public void EnablePushSprite(bool _enable, bool duplicate = false)
    {
        if (blockType == BLOCK_TYPE.WALL)
        {
            UISprite sp = this.GetComponent<UISprite>();
            sp.spriteName = ((_enable == true) ? "num_c03" : "num_c02");
        }
        else if (blockType == BLOCK_TYPE.WALL_AI)
        {
        }
        else
        {
            UISprite sp = this.GetComponent<UISprite>();
            string team = "d";
            if (duplicate == false)
            {
                // A WHITE owner uses the player's colour and any other owner uses the opponent
                // colour; the team letter comes from that colour.
                PlayerColor color = ((turn == USER_TURN.WHITE) ? GlobalDefine.playerColor : GlobalDefine.GetOpponentColor());
                team = ColorManager.TeamLetter(color);
                string active = ((_enable == true) ? "2" : "1");
                sp.spriteName = "num_" + number + team + "0" + active;
            }
            else
            {
                sp.spriteName = "num_" + "d0" + number;
            }
        }
    }

    /// <summary>
    /// Collects the scoring triples for the move that just happened. For a move, it saves undo
    /// state when player[0] is moving, applies the pushed blocks' swaps and then the mover's to the
    /// board model, and runs CheckScore at the mover's target and at each push target. For a placed
    /// number (putNumber true) no swap happens and only this cell is checked.
    /// </summary>
    private void MakeScoreEffectList(ref List<ScoreEffectElement> lstEffectElement, bool putNumber = false)
    {
        int fromX = posX;
        int fromY = posY;
        int toX = targetX;
        int toY = targetY;

        List<int> lstScoreEffectElement = new List<int>();
        List<bool> lstDuplicate = new List<bool>();
        List<int> lstScore = new List<int>();

        if (putNumber == false)
        {
            if (SingletonDestroy<GameManager>.Instance.currPlayer == SingletonDestroy<GameManager>.Instance.player[0])
            {
                SingletonDestroy<GameManager>.Instance.undoTurn.SaveTurn(true);
            }

            // Pushed blocks are swapped from the last entry (the one landing at the far end) back
            // to the first, and the mover's swap comes after all of them.
            for (int n = lstPushPosX.Count - 1; n >= 0; --n)
            {
                SingletonDestroy<GameManager>.Instance.Swap(lstPushPosX[n], lstPushPosY[n], lstPushTargetX[n], lstPushTargetY[n], false, true);
            }
            SingletonDestroy<GameManager>.Instance.Swap(fromX, fromY, toX, toY, false, true);

            // CheckScore appends to the three lists: a flat list of lstBlocks indices in groups of
            // three, a duplicate flag read at each group's first index, and the scores.
            SingletonDestroy<GameManager>.Instance.CheckScore(targetX, targetY, ref lstScoreEffectElement, ref lstDuplicate, ref lstScore, false, true);
            for (int n = 0; n < lstPushPosX.Count; ++n)
            {
                SingletonDestroy<GameManager>.Instance.CheckScore(lstPushTargetX[n], lstPushTargetY[n], ref lstScoreEffectElement, ref lstDuplicate, ref lstScore, false, true);
            }
        }
        else
        {
            SingletonDestroy<GameManager>.Instance.CheckScore(posX, posY, ref lstScoreEffectElement, ref lstDuplicate, ref lstScore, true);
        }

        // The scores from this move replace the current player's score list in undoTurn.
        if (SingletonDestroy<GameManager>.Instance.currPlayer == SingletonDestroy<GameManager>.Instance.player[0])
        {
            SingletonDestroy<GameManager>.Instance.undoTurn.lstScorePlayer1.Clear();
            for (int n = 0; n < lstScore.Count; ++n)
            {
                SingletonDestroy<GameManager>.Instance.undoTurn.lstScorePlayer1.Add(lstScore[n]);
            }
        }
        else
        {
            SingletonDestroy<GameManager>.Instance.undoTurn.lstScorePlayer2.Clear();
            for (int n = 0; n < lstScore.Count; ++n)
            {
                SingletonDestroy<GameManager>.Instance.undoTurn.lstScorePlayer2.Add(lstScore[n]);
            }
        }

        for (int n = 0; n < lstScoreEffectElement.Count; ++n)
        {
            // Only every third index starts a triple; n + 1 and n + 2 are its other two members.
            if ((n % 3) == 0)
            {
                bool enableEffect = true;
                // After a two-block push, a triple holding each pushed digit and the pusher's
                // digit gets no effect. The comparison is by digit value; for example pushed 4 and
                // 7 with pusher 2 drop the triple 2,4,7 in any order.
                if (lstPushNumber.Count == 3)
                {
                    int equalCount = 0;
                    for (int i = 0; i < 3; ++i)
                    {
                        int number = lstPushNumber[i];
                        for (int j = 0; j < 3; ++j)
                        {
                            Block b = SingletonDestroy<GameManager>.Instance.lstBlocks[lstScoreEffectElement[n + j]];
                            if (b.number == number)
                            {
                                ++equalCount;
                                break;
                            }
                        }
                    }

                    if (equalCount == 3)
                    {
                        enableEffect = false;
                    }
                }
                if (enableEffect)
                {
                    ScoreEffectElement effectElement = new ScoreEffectElement();
                    effectElement.duplicate = lstDuplicate[n];
                    effectElement.elements[0] = lstScoreEffectElement[n];
                    effectElement.elements[1] = lstScoreEffectElement[n + 1];
                    effectElement.elements[2] = lstScoreEffectElement[n + 2];
                    lstEffectElement.Add(effectElement);
                }
            }
        }

        List<ScoreEffectElement> lstHor = new List<ScoreEffectElement>();
        List<ScoreEffectElement> lstVer = new List<ScoreEffectElement>();
        // A triple whose first two blocks share posX lies in a column and goes to the vertical
        // list; all others go to the horizontal list.
        for (int n = 0; n < lstEffectElement.Count; ++n)
        {
            int index0 = lstEffectElement[n].elements[0];
            int index1 = lstEffectElement[n].elements[1];
            Block b0 = SingletonDestroy<GameManager>.Instance.lstBlocks[index0];
            Block b1 = SingletonDestroy<GameManager>.Instance.lstBlocks[index1];
            if (b0.posX == b1.posX)
            {
                lstVer.Add(lstEffectElement[n]);
            }
            else
            {
                lstHor.Add(lstEffectElement[n]);
            }
        }
        lstHor.Sort(delegate (ScoreEffectElement l, ScoreEffectElement r)
                {
                    int index0 = l.elements[0];
                    int index1 = l.elements[1];
                    Block b0 = SingletonDestroy<GameManager>.Instance.lstBlocks[index0];
                    Block b1 = SingletonDestroy<GameManager>.Instance.lstBlocks[index1];
                    if (b0.posY > b1.posY)
                        return 1;
                    else
                        return -1;
                });
        lstVer.Sort(delegate (ScoreEffectElement l, ScoreEffectElement r)
                {
                    int index0 = l.elements[0];
                    int index1 = l.elements[1];
                    Block b0 = SingletonDestroy<GameManager>.Instance.lstBlocks[index0];
                    Block b1 = SingletonDestroy<GameManager>.Instance.lstBlocks[index1];
                    if (b0.posX < b1.posX)
                        return 1;
                    else
                        return -1;
                });

        // Horizontal triples are replayed before vertical ones.
        lstEffectElement.Clear();
        for (int n = 0; n < lstHor.Count; ++n)
        {
            lstEffectElement.Add(lstHor[n]);
        }
        for (int n = 0; n < lstVer.Count; ++n)
        {
            lstEffectElement.Add(lstVer[n]);
        }

        // A block shared by two triples is stored once, so the highlight and hide passes touch it
        // once.
        for (int n = 0; n < lstEffectElement.Count; ++n)
        {
            for (int i = 0; i < 3; ++i)
            {
                int btIndex = lstEffectElement[n].elements[i];
                Block b = SingletonDestroy<GameManager>.Instance.lstBlocks[btIndex];
                if (dicEffectElement.ContainsKey(btIndex) == false)
                {
                    dicEffectElement.Add(btIndex, b);
                }
            }
        }
    }

    /// <summary>
    /// Highlights, in the normal style, every block that takes part in a triple.
    /// </summary>
    private void ShowPushSprite()
    {
        foreach (Block b in dicEffectElement.Values)
        {
            b.EnablePushSprite(true, false);
        }
    }

    /// <summary>
    /// Starts the staggered un-highlight and returns how long it takes, 0.1 seconds per block, so
    /// the caller can wait it out. Example: 5 distinct blocks give 0.5 seconds.
    /// </summary>
    private float HidePushSprite()
    {
        StartCoroutine(HidePushSpriteDelay());
        return dicEffectElement.Values.Count * 0.1f;
    }

    private IEnumerator HidePushSpriteDelay()
    {
        foreach (Block b in dicEffectElement.Values)
        {
            b.EnablePushSprite(false, false);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Plays the triples one by one, then settles the board and ends the turn. With no triples the
    /// mover's highlight goes off and aiWait stays false; otherwise aiWait becomes true and is
    /// passed to NextTurn.
    /// </summary>
    private IEnumerator ShowScoreEffect(List<ScoreEffectElement> lstEffectElement, bool putNumber = false)
    {
        bool aiWait = false;
        if (lstEffectElement.Count == 0)
        {
            EnablePushSprite(false);
        }
        else
        {
            aiWait = true;
        }

        yield return new WaitForSeconds(0.4f);

        float waitTime = 0;
        // Each block of a triple is raised to depth 4/3, hops and then gets its old depth back.
        // The first two hops wait only 75% of their 0.35 seconds (0.2625 s), so the hops overlap
        // into a ripple.
        for (int n = 0; n < lstEffectElement.Count; ++n)
        {
            for (int i = 0; i < 3; ++i)
            {
                int index = lstEffectElement[n].elements[i];
                Block b = SingletonDestroy<GameManager>.Instance.lstBlocks[index];
                UISprite number = b.GetComponent<UISprite>();
                UISprite shadow = b.shadow;
                int oldDepth0 = number.depth;
                int oldDepth1 = shadow.depth;
                number.depth = 4;
                shadow.depth = 3;
                waitTime = JumpEffectBlock(b, lstEffectElement[n].duplicate);
                if (i < 2)
                {
                    waitTime *= 0.75f;
                }

                if (lstEffectElement[n].duplicate == false)
                {
                    if (i == 0)
                    {
                        Singleton<SoundManager>.Instance.PlaySound("jump");
                    }
                }
                yield return new WaitForSeconds(waitTime);
                number.depth = oldDepth0;
                shadow.depth = oldDepth1;
            }

            int index0 = lstEffectElement[n].elements[0];
            Block b0 = SingletonDestroy<GameManager>.Instance.lstBlocks[index0];
            int index1 = lstEffectElement[n].elements[1];
            Block b1 = SingletonDestroy<GameManager>.Instance.lstBlocks[index1];
            int index2 = lstEffectElement[n].elements[2];
            Block b2 = SingletonDestroy<GameManager>.Instance.lstBlocks[index2];
            // Columns are not horizontal, so the vertical sweep prefab is used for them.
            bool hor = (b0.posX == b1.posX) ? false : true;
            // The three digits read as a three-digit number in triple order. Example: 3, 5, 8
            // gives 358.
            int score = b0.number * 100 + b1.number * 10 + b2.number;

            // Duplicate triples get no sweep over the middle block; the popup still appears,
            // followed by the same 2.5-second pause.
            if (lstEffectElement[n].duplicate == false)
            {
                waitTime = SpecularEffectBlock(b1, hor);
                yield return new WaitForSeconds(waitTime);
            }

            ScoreCheckEffect(score, lstEffectElement[n].duplicate);

            yield return new WaitForSeconds(2.5f);
        }

        waitTime = HidePushSprite();
        yield return new WaitForSeconds(waitTime);

        // After a push, CheckScore runs again with its flag set at each pushed target and at the
        // mover's target; lstScore is emptied after each pushed cell.
        if (isPush == true)
        {
            List<int> lstScoreEffectElement = new List<int>();
            List<bool> lstDuplicate = new List<bool>();
            List<int> lstScore = new List<int>();
            for (int i = 0; i < lstPushPosX.Count; ++i)
            {
                SingletonDestroy<GameManager>.Instance.CheckScore(lstPushTargetX[i], lstPushTargetY[i], ref lstScoreEffectElement, ref lstDuplicate, ref lstScore, true, true);
                lstScore.Clear();
            }
            SingletonDestroy<GameManager>.Instance.CheckScore(targetX, targetY, ref lstScoreEffectElement, ref lstDuplicate, ref lstScore, true, true);
        }
        else if (putNumber == false)
        {
            // For a slide, the sprite goes back to its start position and Swap is called with its
            // first flag true and the second false, the reverse of the flags MakeScoreEffectList
            // used.
            this.transform.localPosition = oldPos;
            SingletonDestroy<GameManager>.Instance.Swap(posX, posY, targetX, targetY, true, false);
        }

        SingletonDestroy<GameManager>.Instance.UpdateScore(SingletonDestroy<GameManager>.Instance.currPlayer);

        {
            // In single-player mode, while the tutorial count is below 2, the first scoring move
            // ends the game instead of passing the turn.
            int tc = Record.GetTutorialCount();
            if ((tc < 2) && (lstEffectElement.Count > 0) && (GlobalDefine.gameMode == GameMode.SINGLE))
            {
                SingletonDestroy<GameManager>.Instance.EndGame(false);
            }
            else
            {
                SingletonDestroy<GameManager>.Instance.NextTurn(aiWait);
            }

        }

        // Clearing Player.processing lets clicks and drags run again.
        Player.processing = false;
    }

    /// <summary>
    /// Highlights the block in the given style and tweens it and its shadow over 0.35 seconds along
    /// the moveJump3 curve: the number toward 64 units up, the shadow toward (+64, -128). A
    /// duplicate keeps from equal to to, so nothing moves, yet the same wait time is returned.
    /// </summary>
    private float JumpEffectBlock(Block _b, bool _duplicate)
    {
        _b.EnablePushSprite(true, _duplicate);

        TweenPosition sTp = _b.shadow.GetComponent<TweenPosition>();

        float waitTime = 0.35f;
        TweenPosition tp = _b.GetComponent<TweenPosition>();
        tp.duration = 0.35f;
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveJump3;
        tp.from = _b.transform.localPosition;
        tp.to = tp.from + new Vector3(0, 64, 0);
        if (_duplicate == true)
        {
            tp.to = tp.from;
        }
        tp.ResetToBeginning();
        tp.PlayForward();

        sTp.from = sTp.transform.localPosition;
        sTp.to = sTp.from + new Vector3(64, -128, 0);
        if (_duplicate == true)
        {
            sTp.to = sTp.from;
        }
        sTp.animationCurve = SingletonDestroy<GameManager>.Instance.moveJump3;
        sTp.duration = 0.35f;
        sTp.ResetToBeginning();
        sTp.PlayForward();

        return waitTime;
    }

    /// <summary>
    /// Attaches the horizontal or vertical sweep to the block's centre, sets its tween to 0.5
    /// seconds, and returns that duration as the wait time.
    /// </summary>
    private float SpecularEffectBlock(Block _b, bool hor)
    {
        string path = hor ? "Prefabs/SpecularHor" : "Prefabs/SpecularVer";
        GameObject prefab = (GameObject)Resources.Load(path);
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.parent = _b.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        SpecularEffect specularEffect = go.GetComponent<SpecularEffect>();
        specularEffect.tp.duration = 0.5f;
        specularEffect.tp.ResetToBeginning();
        specularEffect.tp.PlayForward();
        return specularEffect.tp.duration;
    }

    /// <summary>
    /// Spawns the score popup under GameManager with the score, the duplicate flag and the current
    /// player's colour, chosen the same way EnablePushSprite chooses it.
    /// </summary>
    private void ScoreCheckEffect(int score, bool duplicate)
    {
        string path = "Prefabs/ScoreCheck";
        GameObject prefab = (GameObject)Resources.Load(path);
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.parent = SingletonDestroy<GameManager>.Instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        ScoreCheck scoreCheck = go.GetComponent<ScoreCheck>();
        scoreCheck._score = score;
        scoreCheck.duplicate = duplicate;
        scoreCheck._color = (SingletonDestroy<GameManager>.Instance.currPlayer.turn == USER_TURN.WHITE) ? GlobalDefine.playerColor : GlobalDefine.GetOpponentColor();
    }

    /// <summary>
    /// Scoring step after a number is placed. If it makes no triple, the turn passes at once and
    /// Player.processing is cleared; otherwise the score coroutine runs with putNumber true, which
    /// skips the slide's restore-and-swap.
    /// </summary>
    public void CheckScoreForPutBlock()
    {
        lstEffectElement.Clear();
        dicEffectElement.Clear();
        MakeScoreEffectList(ref lstEffectElement, true);
        ShowPushSprite();

        if (lstEffectElement.Count == 0)
        {
            SingletonDestroy<GameManager>.Instance.NextTurn();
            Player.processing = false;
            return;
        }

        StartCoroutine(ShowScoreEffect(lstEffectElement, true));
    }

    /// <summary>
    /// Entry point of the jump chain: popup, optional slide up to the wall, hop onto the wall, hop
    /// off it, optional slide on, then scoring.
    /// </summary>
    public void TweenPosBlockJump(int x, int y, int wallX, int wallY, MOVE_DIR dir)
    {
        StartCoroutine(TweenPosBlockJumpStart(x, y, wallX, wallY, dir));
    }

    /// <summary>
    /// After the popup and a 1-second wait, takeoff and landing are the cells on either side of the
    /// wall along dir. Example: RIGHT with the wall at (4,2) gives takeoff (3,2) and landing (5,2);
    /// TOP with the wall at (4,2) gives (4,1) and (4,3).
    /// </summary>
    private IEnumerator TweenPosBlockJumpStart(int x, int y, int wallX, int wallY, MOVE_DIR dir)
    {
        ShowItem(ItemType.JUMP);

        yield return new WaitForSeconds(1.0f);

        SingletonDestroy<GameManager>.Instance.UpdateTurnCount(SingletonDestroy<GameManager>.Instance.currPlayer);

        int x1 = 0;
        int y1 = 0;
        int x2 = 0;
        int y2 = 0;
        scaleAni = false;

        switch (dir)
        {
            case MOVE_DIR.LEFT:
                {
                    x1 = wallX + 1;
                    y1 = wallY;
                    x2 = wallX - 1;
                    y2 = wallY;
                }
                break;
            case MOVE_DIR.RIGHT:
                {
                    x1 = wallX - 1;
                    y1 = wallY;
                    x2 = wallX + 1;
                    y2 = wallY;
                }
                break;
            case MOVE_DIR.TOP:
                {
                    scaleAni = true;
                    x1 = wallX;
                    y1 = wallY - 1;
                    x2 = wallX;
                    y2 = wallY + 1;
                }
                break;
            case MOVE_DIR.BOTTOM:
                {
                    scaleAni = true;
                    x1 = wallX;
                    y1 = wallY + 1;
                    x2 = wallX;
                    y2 = wallY - 1;

                }
                break;
        }

        this.jumpWallX = wallX;
        this.jumpWallY = wallY;
        this.jumpFromX = x1;
        this.jumpFromY = y1;
        this.jumpToX = x2;
        this.jumpToY = y2;
        this.targetX = x;
        this.targetY = y;

        // A block already next to the wall hops straight away; otherwise it first slides to the
        // takeoff cell.
        if ((this.jumpFromX == this.posX) && (this.jumpFromY == this.posY))
        {
            OnTweenJump1();
        }
        else
        {
            OnTweenPostJump();
        }
    }

    /// <summary>
    /// Linear slide to the takeoff cell, timed by distance like a plain slide, then OnTweenJump1.
    /// </summary>
    private void OnTweenPostJump()
    {
        Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(jumpFromX, jumpFromY);
        Vector3 to = targetBlock.transform.localPosition;
        Vector3 from = this.transform.localPosition;

        TweenPosition tp = this.GetComponent<TweenPosition>();
        float len = (from - to).magnitude;
        tweenDir = from - to;
        tweenDir.Normalize();
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveLinear;
        tp.duration = len * GlobalDefine.moveTweenSpeed;
        tp.from = from;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        EventDelegate.Add(tp.onFinished, OnTweenJump1);
    }

    private void OnTweenJump1()
    {
        StartCoroutine(OnTweenJump1_1());
    }

    /// <summary>
    /// After a 0.25-second pause, the block rises to 64 units above the wall cell on the moveJump
    /// curve while the shadow moves by (+64, -128). Both layers are raised so the jump draws above
    /// the wall.
    /// </summary>
    private IEnumerator OnTweenJump1_1()
    {
        yield return new WaitForSeconds(0.25f);

        Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(jumpWallX, jumpWallY);
        Vector3 to = targetBlock.transform.localPosition + new Vector3(0f, 64f, 0f);
        Vector3 from = this.transform.localPosition;

        TweenPosition tp = this.GetComponent<TweenPosition>();
        tp.RemoveOnFinished(new EventDelegate(OnTweenJump1));
        float len = GlobalDefine.blockSize;
        tweenDir = from - to;
        tweenDir.Normalize();

        UISprite number = this.GetComponent<UISprite>();
        jumpPrevDepth0 = number.depth;
        jumpPrevDepth1 = shadow.depth;

        number.depth = 4;
        shadow.depth = 3;

        // Each hop leg lasts blockSize * moveTweenSpeed * 2, a fixed time whatever the real
        // distance.
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveJump;
        // Jump legs use the length of one cell instead of the real distance, so every jump leg
        // lasts the same time.
        tp.duration = len * GlobalDefine.moveTweenSpeed * 2f;
        tp.from = from;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        EventDelegate.Add(tp.onFinished, OnTweenJump2);

        TweenPosition tpShadow = shadow.GetComponent<TweenPosition>();
        oldShadowPos = shadow.transform.localPosition;
        tpShadow.duration = tp.duration;
        tpShadow.animationCurve = tp.animationCurve;
        tpShadow.from = oldShadowPos;
        Vector3 offset = new Vector3(0f, 64f, 0f);
        tpShadow.to = tpShadow.from + new Vector3(64f, -64f, 0f) - offset;
        tpShadow.ResetToBeginning();
        tpShadow.PlayForward();
    }

    /// <summary>
    /// Second leg, from above the wall down to the landing cell on the moveJump2 curve, with the
    /// shadow returning to its takeoff position over the same time.
    /// </summary>
    private void OnTweenJump2()
    {
        Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(jumpToX, jumpToY);
        Vector3 to = targetBlock.transform.localPosition;
        Vector3 from = this.transform.localPosition;

        TweenPosition tp = this.GetComponent<TweenPosition>();
        tp.RemoveOnFinished(new EventDelegate(OnTweenJump2));
        float len = GlobalDefine.blockSize;
        tweenDir = from - to;
        tweenDir.Normalize();

        UISprite number = this.GetComponent<UISprite>();
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveJump2;
        tp.duration = len * GlobalDefine.moveTweenSpeed * 2f;
        tp.from = from;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        EventDelegate.Add(tp.onFinished, OnTweenJumpEnd);

        TweenPosition tpShadow = shadow.GetComponent<TweenPosition>();
        tpShadow.duration = tp.duration;
        tpShadow.animationCurve = tp.animationCurve;
        tpShadow.from = shadow.transform.localPosition;
        tpShadow.to = oldShadowPos;
        tpShadow.ResetToBeginning();
        tpShadow.PlayForward();
    }

    private void OnTweenJumpEnd()
    {
        StartCoroutine(OnTweenJumpEnd_1());
    }

    /// <summary>
    /// After a 0.25-second pause on landing, the layer depths go back to normal. If the landing
    /// cell is the final target, the move is scored straight away without a recoil; otherwise the
    /// block slides on to the target and the plain-slide ending (OnTweenEnd) takes over.
    /// </summary>
    private IEnumerator OnTweenJumpEnd_1()
    {
        yield return new WaitForSeconds(0.25f);

        TweenPosition tp = this.GetComponent<TweenPosition>();
        tp.RemoveOnFinished(new EventDelegate(OnTweenJumpEnd));

        UISprite number = this.GetComponent<UISprite>();
        number.depth = jumpPrevDepth0;
        shadow.depth = jumpPrevDepth1;

        if ((this.jumpToX == this.targetX) && (this.jumpToY == this.targetY))
        {
            SingletonDestroy<GameManager>.Instance.ClearPath();
            SingletonDestroy<GameManager>.Instance.currPath = null;

            lstEffectElement.Clear();
            dicEffectElement.Clear();
            MakeScoreEffectList(ref lstEffectElement);
            ShowPushSprite();

            OnTweenEnd2();
        }
        else
        {
            Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(targetX, targetY);
            Vector3 to = targetBlock.transform.localPosition;
            Vector3 from = this.transform.localPosition;
            oldPos = from;

            float len = (from - to).magnitude;
            tweenDir = from - to;
            tweenDir.Normalize();

            tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveLinear;
            tp.duration = len * GlobalDefine.moveTweenSpeed;
            tp.from = from;
            tp.to = to;
            tp.ResetToBeginning();
            tp.PlayForward();

            Singleton<SoundManager>.Instance.PlaySound("crash");

            EventDelegate.Add(tp.onFinished, OnTweenEnd);
        }
    }

    /// <summary>
    /// Asks GameManager for the row of blocks in front of this block. If there is one, the push
    /// chain starts; otherwise this is a plain slide and the item is not consumed.
    /// </summary>
    public void TweenPosBlockPush(MOVE_DIR dir)
    {
        this.pushDir = dir;

        int x = -1;
        int y = -1;
        bool _isPush = SingletonDestroy<GameManager>.Instance.GetPushList(this.posX, this.posY, dir, SingletonDestroy<GameManager>.Instance.currPlayer.turn, ref this.lstPushPosX, ref this.lstPushPosY);

        if (_isPush == true)
        {
            StartCoroutine(TweenPosBlockPushStart(dir));
        }
        else
        {
            bool bMove = SingletonDestroy<GameManager>.Instance.MoveBlock(this.posX, this.posY, dir, ref x, ref y);
            if (bMove == true)
            {
                SingletonDestroy<GameManager>.Instance.EnableGiveup(false);
                TweenPosBlock(x, y);
            }
            else
            {
                SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.PLAY;
            }
        }
    }

    /// <summary>
    /// The PUSH popup and its 1-second wait are skipped for the AI player in single mode. isPush is
    /// set before any wait so ShowScoreEffect later takes the push branch.
    /// </summary>
    private IEnumerator TweenPosBlockPushStart(MOVE_DIR dir)
    {
        SingletonDestroy<GameManager>.Instance.EnableGiveup(false);
        isPush = true;

        if ((SingletonDestroy<GameManager>.Instance.currPlayer.playerType == PlayerType.AI) && (GlobalDefine.gameMode == GameMode.SINGLE))
        {
        }
        else
        {
            ShowItem(ItemType.PUSH);
            yield return new WaitForSeconds(1.0f);
        }

        int newX = -1;
        int newY = -1;

        // MoveBlock from the last pushed block gives the far landing cell; earlier entries land
        // one cell further back each, and the pusher one cell behind them. Example: LEFT, two
        // pushed blocks, landing x = 1: the targets become x = 2 for entry 0 and x = 1 for entry
        // 1, and the pusher gets x = 1 + 2 = 3.
        int pushX = this.lstPushPosX[this.lstPushPosX.Count - 1];
        int pushY = this.lstPushPosY[this.lstPushPosY.Count - 1];

        SingletonDestroy<GameManager>.Instance.MoveBlock(pushX, pushY, dir, ref newX, ref newY);

        int offset = 0;
        // LEFT and BOTTOM step back toward higher coordinates (+1); RIGHT and TOP step back toward
        // lower ones (-1).
        int offsetDir = ((dir == MOVE_DIR.LEFT) || (dir == MOVE_DIR.BOTTOM)) ? 1 : -1;
        for (int n = this.lstPushPosX.Count - 1; n >= 0; --n)
        {
            if ((dir == MOVE_DIR.TOP) || (dir == MOVE_DIR.BOTTOM))
            {
                this.lstPushTargetX.Add(newX);
                this.lstPushTargetY.Add(newY + offset * offsetDir);
            }
            else
            {
                this.lstPushTargetX.Add(newX + offset * offsetDir);
                this.lstPushTargetY.Add(newY);
            }

            ++offset;
        }
        // Targets were built from the last entry back to the first, so they are reversed to match
        // lstPushPosX order.
        this.lstPushTargetX.Reverse();
        this.lstPushTargetY.Reverse();

        if ((dir == MOVE_DIR.TOP) || (dir == MOVE_DIR.BOTTOM))
        {
            newY += offset * offsetDir;
        }
        else
        {
            newX += offset * offsetDir;
        }

        if (SingletonDestroy<GameManager>.Instance.currPlayer.currItem != null)
        {
            SingletonDestroy<GameManager>.Instance.currPlayer.currItem.UseItem();
        }

        // Exactly two pushed blocks plus the pusher make three digits, the size
        // MakeScoreEffectList checks for.
        if (this.lstPushPosX.Count == 2)
        {
            Block b0 = SingletonDestroy<GameManager>.Instance.GetBlock(this.lstPushPosX[0], this.lstPushPosY[0]);
            Block b1 = SingletonDestroy<GameManager>.Instance.GetBlock(this.lstPushPosX[1], this.lstPushPosY[1]);
            lstPushNumber.Add(b0.number);
            lstPushNumber.Add(b1.number);
            lstPushNumber.Add(this.number);
        }

        TweenPosBlockPush2(newX, newY);
    }

    /// <summary>
    /// Starts a linear, distance-timed tween for each pushed block to its target, and one for the
    /// pusher to (x, y). Only the pusher's tween gets a finish handler, OnTweenEndPush.
    /// </summary>
    private void TweenPosBlockPush2(int x, int y)
    {
        Block b = null;
        for (int n = 0; n < this.lstPushPosX.Count; ++n)
        {
            int bx = this.lstPushPosX[n];
            int by = this.lstPushPosY[n];
            int tx = this.lstPushTargetX[n];
            int ty = this.lstPushTargetY[n];

            b = SingletonDestroy<GameManager>.Instance.GetBlock(bx, by);
            Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(tx, ty);
            Vector3 to = targetBlock.transform.localPosition;
            Vector3 from = b.transform.localPosition;
            this.oldPos = from;
            this.lstPushOldPos.Add(this.oldPos);

            TweenPosition tp = b.GetComponent<TweenPosition>();
            float len = (from - to).magnitude;
            tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveLinear;
            tp.duration = len * GlobalDefine.moveTweenSpeed;
            tp.from = from;
            tp.to = to;
            tp.ResetToBeginning();
            tp.PlayForward();
        }

        SingletonDestroy<GameManager>.Instance.UpdateTurnCount(SingletonDestroy<GameManager>.Instance.currPlayer);

        this.targetX = x;
        this.targetY = y;
        {
            b = SingletonDestroy<GameManager>.Instance.GetBlock(x, y);
            Vector3 to = b.transform.localPosition;
            Vector3 from = this.transform.localPosition;
            this.oldPos = from;

            TweenPosition tp = this.GetComponent<TweenPosition>();
            float len = (from - to).magnitude;
            this.tweenDir = from - to;
            this.tweenDir.Normalize();
            tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveLinear;
            tp.duration = len * GlobalDefine.moveTweenSpeed;
            tp.from = from;
            tp.to = to;
            tp.ResetToBeginning();
            tp.PlayForward();
            EventDelegate.Add(tp.onFinished, OnTweenEndPush);
        }
    }

    /// <summary>
    /// When the pusher lands, each pushed block gets a 20-unit recoil along the pusher's tweenDir
    /// and OnPushTweenEnd. The move is then put into the board, every push highlight is cleared
    /// before the scoring blocks are lit, and the pusher recoils into OnTweenEnd2.
    /// </summary>
    public void OnTweenEndPush()
    {
        Block b = null;
        for (int n = 0; n < this.lstPushPosX.Count; ++n)
        {
            int bx = this.lstPushPosX[n];
            int by = this.lstPushPosY[n];

            b = SingletonDestroy<GameManager>.Instance.GetBlock(bx, by);

            TweenPosition backTp = b.GetComponent<TweenPosition>();
            // This handler is looked up by the method name "OnPushTweenEnd" on the target block,
            // so renaming that method breaks the link without a compile error.
            backTp.onFinished.Add(new EventDelegate(b, "OnPushTweenEnd"));
            backTp.animationCurve = SingletonDestroy<GameManager>.Instance.moveTension;
            backTp.duration = 0.2f;
            backTp.from = b.transform.localPosition;
            backTp.to = backTp.from + (tweenDir * 20f);
            backTp.ResetToBeginning();
            backTp.PlayForward();
        }

        SingletonDestroy<GameManager>.Instance.ClearPath();
        SingletonDestroy<GameManager>.Instance.currPath = null;

        lstEffectElement.Clear();
        dicEffectElement.Clear();
        MakeScoreEffectList(ref lstEffectElement);
        SingletonDestroy<GameManager>.Instance.DisablePushSpriteAll();
        ShowPushSprite();

        {
            TweenPosition backTp = this.GetComponent<TweenPosition>();
            backTp.RemoveOnFinished(new EventDelegate(OnTweenEndPush));
            EventDelegate.Add(backTp.onFinished, OnTweenEnd2);
            backTp.animationCurve = SingletonDestroy<GameManager>.Instance.moveTension;
            backTp.duration = 0.2f;
            backTp.from = this.transform.localPosition;
            backTp.to = backTp.from + (tweenDir * 20f);
            backTp.ResetToBeginning();
            backTp.PlayForward();
        }
        Singleton<SoundManager>.Instance.PlaySound("crash");
    }

    /// <summary>
    /// Puts the pushed block back at its recoil's start (its landing spot) and removes this handler
    /// from its tween.
    /// </summary>
    public void OnPushTweenEnd()
    {
        TweenPosition tp = this.GetComponent<TweenPosition>();
        this.transform.localPosition = tp.from;
        tp.RemoveOnFinished(new EventDelegate(OnPushTweenEnd));
    }

    /// <summary>
    /// Hop in place: 70 units up over 0.7 seconds on the standingJump curve, with the shadow offset
    /// and both layers raised; OnTweenEndStandingJump ends it.
    /// </summary>
    public void TweenJumpBlock()
    {
        Singleton<SoundManager>.Instance.PlaySound("put");

        TweenPosition tp = this.GetComponent<TweenPosition>();
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.standingJump;
        tp.duration = 0.7f;
        tp.from = this.transform.localPosition;
        tp.to = tp.from + new Vector3(0f, 70f, 0f);
        tp.ResetToBeginning();
        tp.PlayForward();

        TweenPosition tpShadow = shadow.GetComponent<TweenPosition>();
        tpShadow.duration = tp.duration;
        tpShadow.animationCurve = tp.animationCurve;
        tpShadow.from = shadow.transform.localPosition;
        Vector3 offset = new Vector3(0f, 64f, 0f);
        tpShadow.to = tpShadow.from + new Vector3(64f, -64f, 0f) - offset;
        tpShadow.ResetToBeginning();
        tpShadow.PlayForward();

        UISprite number = this.GetComponent<UISprite>();
        jumpPrevDepth0 = number.depth;
        jumpPrevDepth1 = shadow.depth;

        number.depth = 4;
        shadow.depth = 3;

        EventDelegate.Add(tp.onFinished, OnTweenEndStandingJump);
    }

    /// <summary>
    /// Restores the depths saved by TweenJumpBlock, removes itself, passes the turn and clears
    /// Player.processing.
    /// </summary>
    public void OnTweenEndStandingJump()
    {
        UISprite number = this.GetComponent<UISprite>();
        number.depth = jumpPrevDepth0;
        shadow.depth = jumpPrevDepth1;

        TweenPosition tp = this.GetComponent<TweenPosition>();
        tp.RemoveOnFinished(new EventDelegate(OnTweenEndStandingJump));

        SingletonDestroy<GameManager>.Instance.NextTurn();
        Player.processing = false;
    }

    /// <summary>
    /// Entry point of the STOP item move to a chosen cell (x, y); gameState becomes SCORE at once,
    /// before the popup.
    /// </summary>
    public void TweenPosBlockStop(int x, int y)
    {
        SingletonDestroy<GameManager>.Instance.gameState = GAME_STATE.SCORE;
        StartCoroutine(TweenPosBlockStopStart(x, y));
    }

    /// <summary>
    /// After the popup and a 1-second wait, the path is cleared, the cell where a normal slide
    /// would end is stored in stopDirX/Y, and the cells up to (x, y) are recoloured before the
    /// slide starts.
    /// </summary>
    private IEnumerator TweenPosBlockStopStart(int x, int y)
    {
        ShowItem(ItemType.STOP);

        yield return new WaitForSeconds(1.0f);

        SingletonDestroy<GameManager>.Instance.ClearPath();

        MOVE_DIR dir = GetDir(this.posX, this.posY, x, y);
        SingletonDestroy<GameManager>.Instance.MoveBlock(this.posX, this.posY, dir, ref this.stopDirX, ref this.stopDirY);

        List<BlockPath> lstBlockPath = new List<BlockPath>();
        GetStopItemPathList(this.posX, this.posY, x, y, ref lstBlockPath);
        EnablePushSpriteForStop(lstBlockPath);

        StartCoroutine(TweenPosBlockStop2(x, y));
    }

    /// <summary>
    /// Lists the cells after (x1, y1) up to and including (x2, y2) along one axis, with stop set
    /// only on the last. Example: (2,5) to (2,2) gives (2,4), (2,3), (2,2). The same cell gives an
    /// empty list.
    /// </summary>
    private void GetStopItemPathList(int x1, int y1, int x2, int y2, ref List<BlockPath> lstBlockPath)
    {
        if (x1 == x2)
        {
            if (y1 > y2)
            {
                for (int y = y1 - 1; y >= y2; --y)
                {
                    BlockPath bl = new BlockPath();
                    bl.x = x1;
                    bl.y = y;
                    bl.stop = (y == y2) ? true : false;
                    lstBlockPath.Add(bl);
                }
            }
            else
            {
                for (int y = y1 + 1; y <= y2; ++y)
                {
                    BlockPath bl = new BlockPath();
                    bl.x = x1;
                    bl.y = y;
                    bl.stop = (y == y2) ? true : false;
                    lstBlockPath.Add(bl);
                }
            }
        }
        else
        {
            if (x1 > x2)
            {
                for (int x = x1 - 1; x >= x2; --x)
                {
                    BlockPath bl = new BlockPath();
                    bl.x = x;
                    bl.y = y1;
                    bl.stop = (x == x2) ? true : false;
                    lstBlockPath.Add(bl);
                }
            }
            else
            {
                for (int x = x1 + 1; x <= x2; ++x)
                {
                    BlockPath bl = new BlockPath();
                    bl.x = x;
                    bl.y = y1;
                    bl.stop = (x == x2) ? true : false;
                    lstBlockPath.Add(bl);
                }
            }
        }

    }

    /// <summary>
    /// Recolours the board base under each path cell: board_02 for cells passed through, and
    /// board_03a or board_03b for the stop cell, depending on whether the current player's colour
    /// is BLUE. Example index: with xCount 6, cell (2,3) is 2 + 3 * 6 = 20.
    /// </summary>
    private void EnablePushSpriteForStop(List<BlockPath> lstBlockPath)
    {
        for (int n = 0; n < lstBlockPath.Count; ++n)
        {
            BlockPath bp = lstBlockPath[n];
            int index = (bp.x + (bp.y * GlobalDefine.xCount));
            UITexture t = SingletonDestroy<GameManager>.Instance.lstBlockBases[index];
            Block b = SingletonDestroy<GameManager>.Instance.lstBlocks[index];
            if (bp.stop == true)
            {
                PlayerColor color = ((SingletonDestroy<GameManager>.Instance.currPlayer.turn == USER_TURN.WHITE) ? GlobalDefine.playerColor : GlobalDefine.GetOpponentColor());
                t.mainTexture = (color == PlayerColor.BLUE) ? SingletonDestroy<GameManager>.Instance.board_03a : SingletonDestroy<GameManager>.Instance.board_03b;
            }
            else
            {
                t.mainTexture = SingletonDestroy<GameManager>.Instance.board_02;
            }
        }
    }

    /// <summary>
    /// After a 0.5-second pause, a linear, distance-timed slide to the chosen cell, ending in
    /// OnTweenEndStop.
    /// </summary>
    private IEnumerator TweenPosBlockStop2(int x, int y)
    {
        yield return new WaitForSeconds(0.5f);

        SingletonDestroy<GameManager>.Instance.UpdateTurnCount(SingletonDestroy<GameManager>.Instance.currPlayer);

        this.targetX = x;
        this.targetY = y;

        Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(x, y);
        Vector3 to = targetBlock.transform.localPosition;
        Vector3 from = this.transform.localPosition;
        this.oldPos = from;

        TweenPosition tp = this.GetComponent<TweenPosition>();
        float len = (from - to).magnitude;
        this.tweenDir = from - to;
        this.tweenDir.Normalize();
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveLinear;
        tp.duration = len * GlobalDefine.moveTweenSpeed;
        tp.from = from;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        EventDelegate.Add(tp.onFinished, OnTweenEndStop);
    }

    /// <summary>
    /// Puts the move into the board and highlights the scoring blocks like OnTweenEnd. The recoil
    /// uses the moveTension curve and the crash sound only when the chosen cell is where a normal
    /// slide would have stopped; otherwise it uses moveStopItem and stays silent.
    /// </summary>
    public void OnTweenEndStop()
    {
        SingletonDestroy<GameManager>.Instance.ClearPath();
        SingletonDestroy<GameManager>.Instance.currPath = null;

        lstEffectElement.Clear();
        dicEffectElement.Clear();
        MakeScoreEffectList(ref lstEffectElement);
        ShowPushSprite();

        {
            TweenPosition backTp = this.GetComponent<TweenPosition>();
            backTp.RemoveOnFinished(new EventDelegate(OnTweenEndStop));
            EventDelegate.Add(backTp.onFinished, OnTweenEnd2);
            bool isCrash = ((stopDirX == targetX) && (stopDirY == targetY));
            backTp.animationCurve = isCrash ? SingletonDestroy<GameManager>.Instance.moveTension : SingletonDestroy<GameManager>.Instance.moveStopItem;
            backTp.duration = 0.2f;
            backTp.from = this.transform.localPosition;
            backTp.to = backTp.from + (tweenDir * 20f);
            backTp.ResetToBeginning();
            backTp.PlayForward();

            if (isCrash == true)
            {
                Singleton<SoundManager>.Instance.PlaySound("crash");
            }
        }
    }

    /// <summary>
    /// Same column: a lower y2 gives BOTTOM, otherwise TOP, so an identical cell gives TOP.
    /// Otherwise a lower x2 gives LEFT and a higher one RIGHT.
    /// </summary>
    private MOVE_DIR GetDir(int x1, int y1, int x2, int y2)
    {
        if (x1 == x2)
        {
            if (y1 > y2)
            {
                return MOVE_DIR.BOTTOM;
            }
            return MOVE_DIR.TOP;
        }
        else
        {
            if (x1 > x2)
            {
                return MOVE_DIR.LEFT;
            }
            return MOVE_DIR.RIGHT;
        }
    }

    public void TweenPosBlockWall(int x, int y)
    {
        StartCoroutine(TweenPosBlockWallStart(x, y));
    }

    /// <summary>
    /// The BLOCK popup and its 1-second wait are skipped for WALL_AI cells; the wall then slides
    /// linearly to (x, y), timed by distance.
    /// </summary>
    private IEnumerator TweenPosBlockWallStart(int x, int y)
    {
        if (this.blockType != BLOCK_TYPE.WALL_AI)
        {
            ShowItem(ItemType.BLOCK);

            yield return new WaitForSeconds(1.0f);
        }

        SingletonDestroy<GameManager>.Instance.UpdateTurnCount(SingletonDestroy<GameManager>.Instance.currPlayer);

        this.targetX = x;
        this.targetY = y;

        Block targetBlock = SingletonDestroy<GameManager>.Instance.GetBlock(x, y);
        Vector3 to = targetBlock.transform.localPosition;
        Vector3 from = this.transform.localPosition;
        this.oldPos = from;

        TweenPosition tp = this.GetComponent<TweenPosition>();
        float len = (from - to).magnitude;
        this.tweenDir = from - to;
        this.tweenDir.Normalize();
        tp.animationCurve = SingletonDestroy<GameManager>.Instance.moveLinear;
        tp.duration = len * GlobalDefine.moveTweenSpeed;
        tp.from = from;
        tp.to = to;
        tp.ResetToBeginning();
        tp.PlayForward();
        EventDelegate.Add(tp.onFinished, OnTweenEndWall);
    }

    /// <summary>
    /// Wall landing: no scoring pass, only the path reset and a crash recoil that leads to
    /// OnTweenEnd2Wall.
    /// </summary>
    public void OnTweenEndWall()
    {
        SingletonDestroy<GameManager>.Instance.ClearPath();
        SingletonDestroy<GameManager>.Instance.currPath = null;

        {
            TweenPosition backTp = this.GetComponent<TweenPosition>();
            backTp.RemoveOnFinished(new EventDelegate(OnTweenEndWall));
            EventDelegate.Add(backTp.onFinished, OnTweenEnd2Wall);
            backTp.animationCurve = SingletonDestroy<GameManager>.Instance.moveTension;
            backTp.duration = 0.2f;
            backTp.from = this.transform.localPosition;
            backTp.to = backTp.from + (tweenDir * 20f);
            backTp.ResetToBeginning();
            backTp.PlayForward();
            Singleton<SoundManager>.Instance.PlaySound("crash");
        }
    }

    /// <summary>
    /// Puts the wall sprite back at its start position, calls Swap with its first flag true and the
    /// second false, passes the turn and switches off the wall highlight.
    /// </summary>
    public void OnTweenEnd2Wall()
    {
        TweenPosition backTp = this.GetComponent<TweenPosition>();
        backTp.RemoveOnFinished(new EventDelegate(OnTweenEnd2Wall));
        this.transform.localPosition = oldPos;
        SingletonDestroy<GameManager>.Instance.Swap(this.posX, this.posY, this.targetX, this.targetY, true, false);
        SingletonDestroy<GameManager>.Instance.NextTurn();

        this.EnablePushSprite(false);
    }

    /// <summary>
    /// Static, so one list is shared by every Block; guides created through any block are removed
    /// by any block's InitStopGuide.
    /// </summary>
    private static List<GameObject> lstStopGuide = new List<GameObject>();
}
