/*
 * Generates a random board layout of wall cells and input cells, then checks it against placement
 * rules. Every cell is an int index equal to x + y * xCount on a grid sized by GlobalDefine.xCount
 * and GlobalDefine.yCount, with y = 0 as the bottom row. RandomBlock keeps drawing layouts until
 * CheckBoard finds no input cell closed in on all four sides and CheckWall finds no qualifying run
 * of wall-touching empty cells. CheckWall builds a BlockInfo grid of wall-adjacency bit masks and
 * walls those runs with the recursive FindNeighbor / CheckBoundedNeighbor pair. _CheckWall and
 * _CheckWall2 are a separate wall test that repeatedly turns dead-end cells into walls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BoardChecker
{
    /// <summary>
    /// Each value is a single bit, so several directions can be OR-ed into one int mask. LEFT and
    /// RIGHT mean x - 1 and x + 1, and TOP and BOTTOM mean y + 1 and y - 1.
    /// </summary>
    public enum BOUND_DIR
    {
        LEFT = 0x1,
        RIGHT = 0x2,
        TOP = 0x4,
        BOTTOM = 0x8
    }

    /// <summary>
    /// Per-cell record used only by CheckWall and its helpers, with one instance per board index in
    /// index order.
    /// </summary>
    public class BlockInfo
    {
        public Block.BLOCK_TYPE blockType;
        /// <summary>
        /// Mask of BOUND_DIR bits, one for each side whose direct neighbour is a wall. Board edges
        /// are never set here, and CheckWall adds them separately.
        /// </summary>
        public int bound;
        /// <summary>
        /// Grid coordinates kept so that FindNeighbor and CheckBoundedNeighbor can compute
        /// neighbour indices without decoding the list index.
        /// </summary>
        public int x;
        public int y;

        public BlockInfo()
        {
            bound = 0;
        }
    }
    
    /// <summary>
    /// Fills both lists with cell indices and returns only once a layout passes both checks, with
    /// walls and inputs disjoint and free of duplicates. Counts and allowed rows depend on the game
    /// mode and the difficulty globals. The number of walls plus inputs must fit in the allowed
    /// cells, because a repeated pick is redrawn rather than skipped.
    /// </summary>
    static public void RandomBlock(ref List<int> _lstWall, ref List<int> _lstInput, GameMode _gameMode)
    {
        // Each pass discards the previous attempt and draws a whole new layout until the checks at
        // the end accept it.
        while (true)
        {
            _lstWall.Clear();
            _lstInput.Clear();

            // The integer Range excludes its upper bound, so the default is 5 to 10 walls,
            // replaced below by fixed counts for the listed difficulties.
            int wallCount = UnityEngine.Random.Range(5, 11);
            int inputCount = 18;

			if (_gameMode == GameMode.SINGLE)
			{
				if (GlobalDefine.difficulty == SingleGameDifficulty.EASY)
				{
					wallCount = 2;
                    inputCount = 12;
				}
				else if (GlobalDefine.difficulty == SingleGameDifficulty.NORMAL)
				{
					wallCount = 3;
                    inputCount = 14;
				}
			}
			else if (_gameMode == GameMode.AI || _gameMode == GameMode.PVC)
			{
				if (GlobalDefine.difficultyAI == AIGameDifficulty._6x6)
				{
					wallCount = 2;
                    inputCount = 12;
				}
				else if (GlobalDefine.difficultyAI == AIGameDifficulty._7x7)
				{
					wallCount = 3;
                    inputCount = 14;
				}
			}
			
            // Set wall
            for (int i = 0; i < wallCount; i++)
            {
                // By default a wall may land on any cell of the board.
                int wallPoint = UnityEngine.Random.Range(0, GlobalDefine.xCount * GlobalDefine.yCount);            

                if (_gameMode == GameMode.SINGLE)
                {
					if (GlobalDefine.difficulty == SingleGameDifficulty.EASY)
					{
                        // Rows 2 through yCount - 3 are allowed, leaving two empty rows at the top
                        // and the bottom. For example, with xCount = yCount = 8 this is Range(16,
                        // 48), indices 16 through 47.
                        wallPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 2, GlobalDefine.xCount * (GlobalDefine.yCount - 2));
					}
					else if (GlobalDefine.difficulty == SingleGameDifficulty.NORMAL)
					{
                        // Only the bottom row and the top row are excluded here. With an 8 by 8
                        // board this gives indices 8 through 55.
                        wallPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 1, GlobalDefine.xCount * (GlobalDefine.yCount - 1));
					}
                }
				else if (_gameMode == GameMode.AI || _gameMode == GameMode.PVC)
				{
					if (GlobalDefine.difficultyAI == AIGameDifficulty._6x6)
					{
                        wallPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 2, GlobalDefine.xCount * (GlobalDefine.yCount - 2));
					}
					else if (GlobalDefine.difficultyAI == AIGameDifficulty._7x7)
					{
                        wallPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 1, GlobalDefine.xCount * (GlobalDefine.yCount - 1));
					}
				}
									   
                // A repeated wall index is redrawn: decrementing i below makes the loop try this
                // slot again.
                bool isOverlap = false;

                for (int j = 0; j < _lstWall.Count; j++)
                {
                    if (wallPoint == _lstWall[j])
                    {
                        isOverlap = true;

                        break;
                    }
                }

                if (!isOverlap)
                {
                    _lstWall.Add(wallPoint);
                }
                else
                {
                    i--;
                }
            }

            // Set input
            for (int i = 0; i < inputCount; i++)
            {
                // Inputs use the same row limits as the walls for each mode and difficulty.
                int inputPoint = UnityEngine.Random.Range(0, GlobalDefine.xCount * GlobalDefine.yCount);            

                if (_gameMode == GameMode.SINGLE)
                {
					if (GlobalDefine.difficulty == SingleGameDifficulty.EASY)
					{
                        inputPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 2, GlobalDefine.xCount * (GlobalDefine.yCount - 2));
					}
					else if (GlobalDefine.difficulty == SingleGameDifficulty.NORMAL)
					{
                        inputPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 1, GlobalDefine.xCount * (GlobalDefine.yCount - 1));
					}
                }
				else if (_gameMode == GameMode.AI || _gameMode == GameMode.PVC)
				{
					if (GlobalDefine.difficultyAI == AIGameDifficulty._6x6)
					{
                        inputPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 2, GlobalDefine.xCount * (GlobalDefine.yCount - 2));
					}
					else if (GlobalDefine.difficultyAI == AIGameDifficulty._7x7)
					{
                        inputPoint = UnityEngine.Random.Range(GlobalDefine.xCount * 1, GlobalDefine.xCount * (GlobalDefine.yCount - 1));
					}
				}
			
                // An input may not share a cell with a wall or with an earlier input. The input
                // list is searched only if no wall matched.
                bool isOverlap = false;
                for (int j = 0; j < _lstWall.Count; j++)
                {
                    if (inputPoint == _lstWall[j])
                    {
                        isOverlap = true;

                        break;
                    }
                }

                if (!isOverlap)
                {
                    for (int j = 0; j < _lstInput.Count; j++)
                    {
                        if (inputPoint == _lstInput[j])
                        {
                            isOverlap = true;
                            
                            break;
                        }
                    }
                }
                
                if (!isOverlap)
                {
                    _lstInput.Add(inputPoint);
                }
                else
                {
                    i--;
                }
            }
            
            // A layout is kept only if no input is closed in on all four sides and CheckWall
            // returns false. Otherwise the outer loop starts over.
            bool retVal = CheckBoard(_lstWall, _lstInput);

            if (retVal && !CheckWall(_lstWall))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns false as soon as any input cell has all four sides blocked, and true otherwise. A
    /// side counts as blocked when it is the board edge, a wall, or another input.
    /// </summary>
    static public bool CheckBoard(List<int> _lstWall, List<int> _lstInput)
    {
        for (int i = 0; i < _lstInput.Count; i++)
        {
            // Number of blocked sides of the current input, from 0 to 4 when walls and inputs are
            // disjoint.
            int cBlock = 0;

            // Decodes the index. For example, with xCount = 8, index 19 gives x = 3 and y = 2.
            int x = _lstInput[i] % GlobalDefine.xCount;
            int y = _lstInput[i] / GlobalDefine.xCount;

            // Check left
            if (x == 0)
            {
                // A cell in column 0 has nothing to its left, so the board edge counts as a
                // blocked side.
                cBlock++;
            }
            else
            {
                int _x = x - 1;
                int _y = y;
                int index = _x + _y * GlobalDefine.xCount;
                
                // Both lists are searched, but because RandomBlock keeps them disjoint, at most
                // one of the two searches adds to the count for this side.
                for (int j = 0; j < _lstWall.Count; j++)
                {
                    if (index == _lstWall[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }

                for (int j = 0; j < _lstInput.Count; j++)
                {
                    if (index == _lstInput[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }
            }

            // Check right
            if (x == GlobalDefine.xCount - 1)
            {
                cBlock++;
            }
            else
            {
                int _x = x + 1;
                int _y = y;
                int index = _x + _y * GlobalDefine.xCount;
                
                for (int j = 0; j < _lstWall.Count; j++)
                {
                    if (index == _lstWall[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }
                
                for (int j = 0; j < _lstInput.Count; j++)
                {
                    if (index == _lstInput[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }
            }

            // Check bottom
            if (y == 0)
            {
                cBlock++;
            }
            else
            {
                // Bottom means y - 1, since row 0 is the bottom edge.
                int _x = x;
                int _y = y - 1;
                int index = _x + _y * GlobalDefine.xCount;
                
                for (int j = 0; j < _lstWall.Count; j++)
                {
                    if (index == _lstWall[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }
                
                for (int j = 0; j < _lstInput.Count; j++)
                {
                    if (index == _lstInput[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }
            }

            // Check top
            if (y == GlobalDefine.yCount - 1)
            {
                cBlock++;
            }
            else
            {
                // Top means y + 1, which matches the yCount - 1 edge test above.
                int _x = x;
                int _y = y + 1;
                int index = _x + _y * GlobalDefine.xCount;
                
                for (int j = 0; j < _lstWall.Count; j++)
                {
                    if (index == _lstWall[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }
                
                for (int j = 0; j < _lstInput.Count; j++)
                {
                    if (index == _lstInput[j])
                    {
                        cBlock++;                        
                        
                        break;
                    }
                }
            }

            // For example, an input at (0,0) has the left and bottom edges. With a wall at (1,0)
            // and another input at (0,1), cBlock reaches 4 and the board is rejected.
            if (cBlock == 4)
            {
                return false;
            }
            else if (cBlock > 4)
            {
                // More than four is reachable only if a cell appears in both lists. It is logged
                // and the scan goes on.
                UnityEngine.Debug.LogError("Check board error");
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true when some connected group of empty cells that touch walls, once its qualifying
    /// cells are combined, covers all four directions through wall sides or board edges. It returns
    /// false otherwise. Inputs are not considered, only walls.
    /// </summary>
    static public bool CheckWall(List<int> _lstWall)
    {
        List<BlockInfo> lstBlockInfo = new List<BlockInfo>();

        // First pass: one BlockInfo per cell in index order, so lstBlockInfo[i] always describes
        // cell i.
        for (int i = 0; i < GlobalDefine.xCount * GlobalDefine.yCount; i++)
        {
            int _x = i % GlobalDefine.xCount;
            int _y = i / GlobalDefine.xCount;
            bool isOverlap = false;

            for (int j = 0; j < _lstWall.Count; j++)
            {
                if (i == _lstWall[j])
                {
                    isOverlap = true;

                    break;
                }
            }

            if (isOverlap)
            {
                BlockInfo bi = new BlockInfo();
                bi.blockType = Block.BLOCK_TYPE.WALL;
                bi.x = _x;
                bi.y = _y;
                lstBlockInfo.Add(bi);
            }
            else
            {
                BlockInfo bi = new BlockInfo();
                bi.blockType = Block.BLOCK_TYPE.EMPTY;
                bi.x = _x;
                bi.y = _y;
                lstBlockInfo.Add(bi);
            }
        }

        // Second pass: sets bound bits from the types filled in by the first pass. It must run
        // after that pass, because it reads the types of neighbouring cells.
        for (int i = 0; i < GlobalDefine.xCount * GlobalDefine.yCount; i++)
        {
            int _x = i % GlobalDefine.xCount;
            int _y = i / GlobalDefine.xCount;

            // left
            do
            {
                // Inside a do/while(false), continue jumps to the false condition and leaves the
                // block, so edge cells just skip this direction.
                if (_x == 0)
                {
                    continue;
                }

                int idx = (_x - 1) + _y * GlobalDefine.xCount;

                if (lstBlockInfo[idx].blockType == Block.BLOCK_TYPE.WALL)
                {
                    lstBlockInfo[i].bound |= (int)BOUND_DIR.LEFT;
                }
            } while (false);

            // right
            do
            {
                if (_x == GlobalDefine.xCount - 1)
                {
                    continue;
                }

                int idx = (_x + 1) + _y * GlobalDefine.xCount;

                if (lstBlockInfo[idx].blockType == Block.BLOCK_TYPE.WALL)
                {
                    lstBlockInfo[i].bound |= (int)BOUND_DIR.RIGHT;
                }
            } while (false);

            // top
            do
            {
                if (_y == GlobalDefine.yCount - 1)
                {
                    continue;
                }

                int idx = _x + (_y + 1) * GlobalDefine.xCount;

                if (lstBlockInfo[idx].blockType == Block.BLOCK_TYPE.WALL)
                {
                    lstBlockInfo[i].bound |= (int)BOUND_DIR.TOP;
                }
            } while (false);

            // Bottom
            do
            {
                if (_y == 0)
                {
                    continue;
                }

                int idx = _x + (_y - 1) * GlobalDefine.xCount;

                if (lstBlockInfo[idx].blockType == Block.BLOCK_TYPE.WALL)
                {
                    lstBlockInfo[i].bound |= (int)BOUND_DIR.BOTTOM;
                }
            } while (false);
        }

        // Reused buffer holding the indices of the group being gathered. It is cleared for each
        // starting cell.
        List<int> lstNeighborBlockInfo = new List<int>();

        for (int i = 0; i < GlobalDefine.xCount * GlobalDefine.yCount; i++)
        {
            BlockInfo bi = lstBlockInfo[i];

            // A search starts only from an empty cell next to a wall. Cells of the same group can
            // start the search again later, and the result is the same because the loop returns on
            // the first match.
            if (bi.blockType == Block.BLOCK_TYPE.EMPTY && bi.bound > 0)
            {
                int retBound = 0;
                lstNeighborBlockInfo.Clear();
                // The starting cell is added before searching so that CheckBoundedNeighbor treats
                // it as already visited.
                lstNeighborBlockInfo.Add(i);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

                for (int j = 0; j < lstNeighborBlockInfo.Count; j++)
                {
                    BlockInfo tempbi = lstBlockInfo[lstNeighborBlockInfo[j]];

                    // Cells touching walls on fewer than two sides add nothing to the group's
                    // mask, neither their wall bits nor their board edges.
                    int boundCount = GetBoundCount(tempbi.bound, tempbi.x, tempbi.y);

                    if (boundCount < 2)
                    {
                        continue;
                    }

                    if ((tempbi.bound & (int)BOUND_DIR.LEFT) > 0)
                    {
                        retBound |= (int)BOUND_DIR.LEFT;
                    }

                    if ((tempbi.bound & (int)BOUND_DIR.RIGHT) > 0)
                    {
                        retBound |= (int)BOUND_DIR.RIGHT;
                    }

                    if ((tempbi.bound & (int)BOUND_DIR.TOP) > 0)
                    {
                        retBound |= (int)BOUND_DIR.TOP;
                    }

                    if ((tempbi.bound & (int)BOUND_DIR.BOTTOM) > 0)
                    {
                        retBound |= (int)BOUND_DIR.BOTTOM;
                    }

                    // Board edges also count, but only for cells that passed the two-side filter.
                    // For example, a cell at x = 0 with walls above and to the right adds LEFT,
                    // TOP and RIGHT.
                    if (tempbi.x == 0)
                    {
                        retBound |= (int)BOUND_DIR.LEFT;
                    }

                    if (tempbi.y == 0)
                    {
                        retBound |= (int)BOUND_DIR.BOTTOM;
                    }

                    if (tempbi.x == GlobalDefine.xCount - 1)
                    {
                        retBound |= (int)BOUND_DIR.RIGHT;
                    }

                    if (tempbi.y == GlobalDefine.yCount - 1)
                    {
                        retBound |= (int)BOUND_DIR.TOP;
                    }
                }

                // The group qualifies only when all four direction bits are present in the
                // combined mask.
                if ((retBound & (int)BOUND_DIR.LEFT) > 0 && (retBound & (int)BOUND_DIR.RIGHT) > 0 && (retBound & (int)BOUND_DIR.TOP) > 0 && (retBound & (int)BOUND_DIR.BOTTOM) > 0)
                {
                    return (true);
                }
            }
        }


        return (false);
    }

    /// <summary>
    /// Counts how many of the four direction bits are set in _bound. The x and y arguments do not
    /// affect the count.
    /// </summary>
    static int GetBoundCount(int _bound, int x, int y)
    {
        int retVal = 0;

        if ((_bound & (int)BOUND_DIR.LEFT) > 0)
        {
            retVal++;
        }

        if ((_bound & (int)BOUND_DIR.RIGHT) > 0)
        {
            retVal++;
        }

        if ((_bound & (int)BOUND_DIR.TOP) > 0)
        {
            retVal++;
        }

        if ((_bound & (int)BOUND_DIR.BOTTOM) > 0)
        {
            retVal++;
        }

        return (retVal);
    }

    /// <summary>
    /// Depth-first gathering of the group around bi into lstNeighborBlockInfo. It follows all eight
    /// neighbours, diagonals included, but only through empty cells with a nonzero bound. Recursion
    /// depth can reach the number of such cells.
    /// </summary>
    static void FindNeighbor(ref List<BlockInfo> lstBlockInfo, ref List<int> lstNeighborBlockInfo, ref BlockInfo bi)
    {
        BlockInfo _lastSearchNeighborBlockInfo = null;

        // Left
        if (bi.x > 0)
        {
            // Each direction is tried only when the offset stays on the board, because
            // CheckBoundedNeighbor indexes the list without checking bounds.
            int neighborIndex = CheckBoundedNeighbor(-1, 0, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                // The index is recorded before recursing, which keeps deeper calls from coming
                // back to this cell and stops the recursion.
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }

        // left top
        if (bi.x > 0 && bi.y < GlobalDefine.yCount - 1)
        {
            int neighborIndex = CheckBoundedNeighbor(-1, 1, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }

        // Top
        if (bi.y < GlobalDefine.yCount - 1)
        {
            int neighborIndex = CheckBoundedNeighbor(0, 1, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }

        // Top right
        if (bi.x < GlobalDefine.xCount - 1 && bi.y < GlobalDefine.yCount - 1)
        {
            int neighborIndex = CheckBoundedNeighbor(1, 1, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }

        // Right
        if (bi.x < GlobalDefine.xCount - 1)
        {
            int neighborIndex = CheckBoundedNeighbor(1, 0, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }

        // Right bottom
        if (bi.x < GlobalDefine.xCount - 1 && bi.y > 0)
        {
            int neighborIndex = CheckBoundedNeighbor(1, -1, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }

        // Bottom
        if (bi.y > 0)
        {
            int neighborIndex = CheckBoundedNeighbor(0, -1, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }

        // Bottom left
        if (bi.x > 0 && bi.y > 0)
        {
            int neighborIndex = CheckBoundedNeighbor(-1, -1, ref lstBlockInfo, ref lstNeighborBlockInfo, ref bi);

            if (neighborIndex >= 0)
            {
                _lastSearchNeighborBlockInfo = lstBlockInfo[neighborIndex];
                lstNeighborBlockInfo.Add(neighborIndex);
                FindNeighbor(ref lstBlockInfo, ref lstNeighborBlockInfo, ref _lastSearchNeighborBlockInfo);
            }
        }
    }
 
    /// <summary>
    /// Returns the board index of the cell at the given offset from bi if it is empty, touches a
    /// wall and is not yet in lstNeighborBlockInfo. Otherwise it returns -1.
    /// </summary>
    static int CheckBoundedNeighbor(int offsetX, int offsetY, ref List<BlockInfo> lstBlockInfo, ref List<int> lstNeighborBlockInfo, ref BlockInfo bi)
    {
        int _x = 0;
        int _y = 0;
        int index = 0;
        BlockInfo biNeighbor = null;

        _x = bi.x + offsetX;
        _y = bi.y + offsetY;
        // There is no range check here: the caller must make sure bi.x + offsetX and bi.y +
        // offsetY lie on the board.
        index = _x + _y * GlobalDefine.xCount;
        biNeighbor = lstBlockInfo[index];

        if (biNeighbor.blockType == Block.BLOCK_TYPE.EMPTY && biNeighbor.bound > 0) // 존재여부 + 막힘 검사
        {
            bool isOverlap = false;

            // Linear search of the visited list, which makes gathering a group quadratic in its
            // size.
            for (int k = 0; k < lstNeighborBlockInfo.Count; k++)
            {
                if (index == lstNeighborBlockInfo[k])
                {
                    isOverlap = true;

                    break;
                }
            }

            if (!isOverlap)
            {
                return (index);
            }
        }

        return (-1);
    }

    /// <summary>
    /// Builds a wall or empty type for every cell from the wall index list and hands the list to
    /// _CheckWall2, which changes only this local copy.
    /// </summary>
    static public bool _CheckWall(List<int> _lstWall)
    {
        List<Block.BLOCK_TYPE> lstBlockType = new List<Block.BLOCK_TYPE>();

        for (int i = 0; i < GlobalDefine.xCount * GlobalDefine.yCount; i++)
        {
            bool isOverlap = false;

            for (int j = 0; j < _lstWall.Count; j++)
            {
                if (i == _lstWall[j])
                {
                    isOverlap = true;

                    break;
                }
            }

            if (isOverlap) // Wall
            {
                lstBlockType.Add(Block.BLOCK_TYPE.WALL);
            }
            else // No wall
            {
                lstBlockType.Add(Block.BLOCK_TYPE.EMPTY);
            }
        }

        return (_CheckWall2(ref lstBlockType));
    }

    /// <summary>
    /// Fills dead ends one at a time. The first non-wall cell in index order with three blocked
    /// sides becomes a wall and the scan starts over. The method returns true once a scan meets a
    /// non-wall cell with all four sides blocked, and false when a scan finds no cell with three or
    /// four.
    /// </summary>
    static bool _CheckWall2(ref List<Block.BLOCK_TYPE> _lstBlockType)
    {
        int removeBlockIndex = -1;

        for (int i = 0; i < _lstBlockType.Count; i++)
        {
            if (_lstBlockType[i] != Block.BLOCK_TYPE.WALL)
            {
                int cwall = 0;
                int _x = i % GlobalDefine.xCount;
                int _y = i / GlobalDefine.xCount;

                // As in CheckBoard, the board edge counts as a blocked side, so a corner cell
                // starts with two.
                if (_x == 0)
                {
                    cwall++;
                }
                else
                {
                    int __x = _x - 1;
                    int __y = _y;
                    int __index = __x + __y * GlobalDefine.xCount;

                    if (_lstBlockType[__index] == Block.BLOCK_TYPE.WALL)
                    {
                        cwall++;
                    }
                }

                if (_x == GlobalDefine.xCount - 1)
                {
                    cwall++;
                }
                else
                {
                    int __x = _x + 1;
                    int __y = _y;
                    int __index = __x + __y * GlobalDefine.xCount;

                    if (_lstBlockType[__index] == Block.BLOCK_TYPE.WALL)
                    {
                        cwall++;
                    }
                }

                if (_y == GlobalDefine.yCount - 1)
                {
                    cwall++;
                }
                else
                {
                    int __x = _x;
                    int __y = _y + 1;
                    int __index = __x + __y * GlobalDefine.xCount;

                    if (_lstBlockType[__index] == Block.BLOCK_TYPE.WALL)
                    {
                        cwall++;
                    }
                }

                if (_y == 0)
                {
                    cwall++;
                }
                else
                {
                    int __x = _x;
                    int __y = _y - 1;
                    int __index = __x + __y * GlobalDefine.xCount;

                    if (_lstBlockType[__index] == Block.BLOCK_TYPE.WALL)
                    {
                        cwall++;
                    }
                }

                // A non-wall cell closed in on all sides was found, either directly or after
                // earlier fills.
                if (cwall == 4)
                {
                    return true;
                }
                else if (cwall == 3)
                {
                    // Only the first cell with three blocked sides is taken. For example, a corner
                    // at (0,0) with a wall at (1,0) has three and is filled, and then (0,1) is
                    // counted again on the next scan.
                    removeBlockIndex = i;

                    break;
                }
            }
        }

        // No cell had three or four blocked sides, so no more dead ends remain.
        if (removeBlockIndex < 0)
        {
           return false;
        }

        // This changes the caller's list through ref. Each call adds one wall, so the recursion
        // ends after at most as many steps as there are empty cells.
        _lstBlockType[removeBlockIndex] = Block.BLOCK_TYPE.WALL;

        return _CheckWall2(ref _lstBlockType);
    }
}
