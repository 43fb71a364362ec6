/*
 * Plain data for tutorial blocks and tutorial steps with cell coordinates.
 */
using UnityEngine;

public class TutorialBlock
{
    public Block.BLOCK_TYPE blockType;
    public int x;
    public int y;
}

public class TutorialInfo 
{
    public bool put;
    public int x;
    public int y;
    public MOVE_DIR dir;
}
