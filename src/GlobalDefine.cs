using UnityEngine;
using System.Globalization;

// Game-wide settings, the current play's choices and the PlayerPrefs keys.
public static class GlobalDefine {
	// PlayerPrefs keys (Record)
	public const string WIN_COUNT = "win_count";
	public const string LOSE_COUNT = "lose_count";
	public const string DRAW_COUNT = "draw_count";
	public const string AI_HIGHSCORE = "ai_highscore";
	public const string ITEM0 = "item0";
	public const string ITEM1 = "item1";
	public const string TUTORIAL_COUNT = "tutorial_count";
	public const string AI_GAME_COUNT = "ai_game_count";
	public const string EASY_COUNT = "easy_count";
	public const string NORMAL_COUNT = "normal_count";
	public const string HARD_COUNT = "hard_count";
	public const string LAST_DIFFICULTY = "last_difficulty";
	public const string SHOW_TUTORIAL_EFFECT = "show_tutorial_effect";
	public const string SHOW_UNLOCK_EFFECT = "show_unlock_effect";
	public const string SHOW_UNLOCK_EFFECT_NORMAL = "show_unlock_effect_normal";
	public const string SHOW_UNLOCK_EFFECT_HARD = "show_unlock_effect_hard";
	public const string SHOW_SINGLEPLAY_UNLOCK_EFFECT = "show_singleplay_unlock_effect";
	public const string SHOW_UNLOCK_EFFECT_7x7 = "show_unlock_effect_7x7";
	public const string SHOW_UNLOCK_EFFECT_9x9 = "show_unlock_effect_9x9";
	public const string HIGH_SCORE = "high_score";
	public const string PLAYER_COLOR = "player_color";
	public const string BGM_FORMAT = "bgm";
	public const string SOUND_FORMAT = "sound";
	public const string NO_ADS = "no_ads";
	public const string DOUBLE_ITEM = "double_item";
	public const string OFFLINE_TIME = "offline_time";
	public const string QUIT_TIME = "quit_time";
	public const string REVIEW_CHECK = "review_check";
	public const string SHOW_TURNGUIDE_20 = "show_turnguide_20";
	public const string SHOW_TURNGUIDE_25 = "show_turnguide_25";
	public const string SHOW_TURNGUIDE_30 = "show_turnguide_30";
	public const string PRIVACY_POLICY = "privacy_policy";

	// The current play
	public static PlayerColor playerColor = PlayerColor.BLUE;
	public static GameMode gameMode = GameMode.SINGLE;
	public static SingleGameDifficulty difficulty = SingleGameDifficulty.EASY;
	public static AIGameDifficulty difficultyAI = AIGameDifficulty._6x6;
	public static bool freePlayNoInternet = false;	// the first play was free
	public static int interstitialAD = 0;			// 0: Unity video next, 1: Google interstitial
	public static bool showADForPlay = false;		// an ad for this play was shown; the game clears it
	public static bool isEU = false;

	public static string privacypolicy_page = "https://example.com/privacy_policy.html";

	// Board: columns 0..6, rows 0..9, a cell is blockSize board units.
	public const int xCount = 7;
	public const int yCount = 10;
	public const float blockSize = 100f;
	public static float moveTweenSpeed = 0.001f;	// seconds per board unit

	public static float bgmMinVolumeWhenEndGame = 0.2f;
	public static float bgmResumeTime = 2f;			// seconds
	public static float offlineTime = 0f;

	public static Color blueColor = new Color(3f / 255f, 168f / 255f, 209f / 255f, 1f);
	public static Color orangeColor = new Color(237f / 255f, 121f / 255f, 29f / 255f, 1f);
	public static Color grayColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	static string[] euCountries = { "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE",
		"IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE" };

	public static PlayerColor GetOpponentColor() {
		return playerColor == PlayerColor.BLUE ? PlayerColor.ORANGE : PlayerColor.BLUE;
	}

	// The device's country (current culture) decides whether the EU consent applies.
	public static void InitRegion() {
		CultureInfo.CurrentCulture.ClearCachedData();	// read anew: the culture may have changed since the last read
		string country = RegionInfo.CurrentRegion.TwoLetterISORegionName;
		isEU = System.Array.IndexOf(euCountries, country) >= 0;
	}
}
