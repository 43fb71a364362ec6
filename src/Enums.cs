// The game's shared enums.

public enum GAME_STATE { READY, PLAY, SCORE, END }

// WHITE is player 1, RED player 2 (or the computer).
public enum USER_TURN { WHITE, RED }

// y grows to the top.
public enum MOVE_DIR { LEFT, RIGHT, TOP, BOTTOM }

// Tooltips index (int)item - 1; Record stores 0 for an empty slot.
public enum ItemType { NONE = 0, JUMP = 1, STOP = 2, PUSH = 3, BLOCK = 4, SWAP }

public enum PlayerType { PERSON, AI }

// Sprite team letter: BLUE "a", ORANGE "b".
public enum PlayerColor { BLUE = 0, ORANGE }

public enum GameMode { SINGLE, VS, AI, PVC, LEVEL, MULTI }

public enum SingleGameDifficulty { EASY, NORMAL, HARD }

public enum AIGameDifficulty { _6x6, _7x7, _9x9 }

public enum AIDifficultyType { EASY, HARD }
