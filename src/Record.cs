/*
 * Reads and writes the player's settings and progress in PlayerPrefs through static get/set pairs,
 * each bound to a key from GlobalDefine. Getters return a default when a key is absent: usually 0,
 * but 1 for the audio flags, -1 for player color, GlobalDefine.offlineTime for offline time and
 * the current time for quit time. Some setters follow the write with SaveLoad.Save and others only
 * set the value. The no-ads and double-item flags ignore a later 0 once they are on, and the BGM
 * setter also starts or pauses music.
 */
using UnityEngine;
using System;

public class Record {
	/// <summary>
	/// Fills all three counters through the ref parameters; a counter never written reads as 0.
	/// </summary>
	public static void GetWLD(ref int _w, ref int _l, ref int _d)
	{
		_w = PlayerPrefs.GetInt(GlobalDefine.WIN_COUNT,0);
		_l = PlayerPrefs.GetInt(GlobalDefine.LOSE_COUNT,0);
		_d = PlayerPrefs.GetInt(GlobalDefine.DRAW_COUNT,0);
	}

	/// <summary>
	/// Each value replaces the stored total, so callers pass full updated counts rather than
	/// increments; SaveLoad.Save runs after all three are set.
	/// </summary>
	public static void SetWLD(int _w, int _l, int _d)
	{
		PlayerPrefs.SetInt(GlobalDefine.WIN_COUNT, _w);
		PlayerPrefs.SetInt(GlobalDefine.LOSE_COUNT, _l);
		PlayerPrefs.SetInt(GlobalDefine.DRAW_COUNT, _d);
		SaveLoad.Save();
	}

	public static int GetAIHighscore()
	{
		return PlayerPrefs.GetInt(GlobalDefine.AI_HIGHSCORE,0);
	}

	public static void SetAIHighscore(int score)
	{
		PlayerPrefs.SetInt(GlobalDefine.AI_HIGHSCORE, score);
		SaveLoad.Save();
	}

	/// <summary>
	/// A value of 0 marks the slot as empty, which is how GetEmptyItemSlot reads it.
	/// </summary>
	public static int GetItem0()
	{
		return PlayerPrefs.GetInt(GlobalDefine.ITEM0,0);
	}
	public static int GetItem1()
	{
		return PlayerPrefs.GetInt(GlobalDefine.ITEM1,0);
	}
	/// <summary>
	/// Unlike the score and count setters that follow, the item setters do not call SaveLoad.Save.
	/// </summary>
	public static void SetItem0(int item)
	{
		PlayerPrefs.SetInt(GlobalDefine.ITEM0,item);
	}
	public static void SetItem1(int item)
	{
		PlayerPrefs.SetInt(GlobalDefine.ITEM1,item);
	}
	/// <summary>
	/// Checks slot 0 before slot 1 and returns the first index that holds 0, or -1 when both are
	/// filled. Example: item0 = 3 and item1 = 0 gives 1; both 0 gives 0; 3 and 5 gives -1.
	/// </summary>
	public static int GetEmptyItemSlot()
	{
		int item0 = GetItem0();
		int item1 = GetItem1();

		if(item0 == 0)
		{
			return 0;
		}
		else if(item1 == 0)
		{
			return 1;
		}
		return -1;
	}

	public static int GetTutorialCount()
	{
		return PlayerPrefs.GetInt(GlobalDefine.TUTORIAL_COUNT, 0);
	}

	public static void SetTutorialCount(int count)
	{
		PlayerPrefs.SetInt(GlobalDefine.TUTORIAL_COUNT,count);
		SaveLoad.Save();
	}
	public static int GetAIGameCount()
	{
		return PlayerPrefs.GetInt(GlobalDefine.AI_GAME_COUNT, 0);
	}

	public static void SetAIGameCount(int count)
	{
		PlayerPrefs.SetInt(GlobalDefine.AI_GAME_COUNT, count);
		SaveLoad.Save();
	}

	/// <summary>
	/// The three difficulty counters are written without a SaveLoad.Save call.
	/// </summary>
	public static int GetSingleGameEasyCount()
	{
		return PlayerPrefs.GetInt(GlobalDefine.EASY_COUNT, 0);
	}
	
	public static void SetSingleGameEasyCount(int count)
	{
		PlayerPrefs.SetInt(GlobalDefine.EASY_COUNT,count);
	}

	public static int GetSingleGameNormalCount()
	{
		return PlayerPrefs.GetInt(GlobalDefine.NORMAL_COUNT, 0);
	}
	
	public static void SetSingleGameNormalCount(int count)
	{
		PlayerPrefs.SetInt(GlobalDefine.NORMAL_COUNT,count);
	}

	public static int GetSingleGameHardCount()
	{
		return PlayerPrefs.GetInt(GlobalDefine.HARD_COUNT,0);
	}

	public static void SetSingleGameHardCount(int count)
	{
		PlayerPrefs.SetInt(GlobalDefine.HARD_COUNT,count);
	}

	public static int GetLastDifficulty()
	{
		return PlayerPrefs.GetInt(GlobalDefine.LAST_DIFFICULTY,0);
	}

	public static void SetLastDifficulty(int difficulty)
	{
		PlayerPrefs.SetInt(GlobalDefine.LAST_DIFFICULTY,difficulty);
	}

	/// <summary>
	/// The show-effect flags are ints that read as 0 until their setter stores a value.
	/// </summary>
	public static int GetShowTutorialEffect()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_TUTORIAL_EFFECT,0);
	}

	public static void SetShowTutorialEffect(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_TUTORIAL_EFFECT,show);
	}

	public static int GetShowUnlockEffect()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_UNLOCK_EFFECT,0);
	}
	
	public static void SetShowUnlockEffect(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_UNLOCK_EFFECT,show);
	}

	public static int GetShowUnlockEffectNormal()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_NORMAL,0);
	}
	
	public static void SetShowUnlockEffectNormal(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_NORMAL,show);
	}

	public static int GetShowUnlockEffectHard()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_HARD,0);
	}
	
	public static void SetShowUnlockEffectHard(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_HARD,show);
	}

	public static int GetShowSinglePlayUnlockEffect()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_SINGLEPLAY_UNLOCK_EFFECT,0);
	}
	
	public static void SetShowSinglePlayUnlockEffect(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_SINGLEPLAY_UNLOCK_EFFECT,show);
	}

	public static int GetShowUnlockEffect7x7()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_7x7,0);
	}
	
	public static void SetShowUnlockEffect7x7(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_7x7,show);
	}

	public static int GetShowUnlockEffect9x9()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_9x9,0);
	}
	
	public static void SetShowUnlockEffect9x9(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_UNLOCK_EFFECT_9x9,show);
	}

	public static int GetHighScore()
	{
		return PlayerPrefs.GetInt(GlobalDefine.HIGH_SCORE,0);
	}

	public static void SetHighscore(int _score)
	{
		PlayerPrefs.SetInt(GlobalDefine.HIGH_SCORE,_score);
		SaveLoad.Save();
	}

	/// <summary>
	/// Returns -1 when no color has been stored, so callers can tell an unset choice from any
	/// stored value.
	/// </summary>
	public static int GetPlayerColor()
	{
		return PlayerPrefs.GetInt(GlobalDefine.PLAYER_COLOR, -1);
	}

	public static void SetPlayerColor(int c)
	{
		PlayerPrefs.SetInt(GlobalDefine.PLAYER_COLOR, c);
		SaveLoad.Save();
	}

	/// <summary>
	/// The flag is stored first; a positive value plays music through SoundManager, and 0 or less
	/// pauses it. SaveLoad.Save is not called here.
	/// </summary>
	public static void SetBGM(int _bgm)
	{
		PlayerPrefs.SetInt(GlobalDefine.BGM_FORMAT, _bgm);
		if(_bgm > 0)
			Singleton<SoundManager>.Instance.PlayBGM();
		else
			Singleton<SoundManager>.Instance.PauseBGM();
	}

	/// <summary>
	/// Defaults to 1, so music counts as on until a value of 0 or less is stored.
	/// </summary>
	public static bool GetBGM()
	{
		int data = PlayerPrefs.GetInt(GlobalDefine.BGM_FORMAT,1);
		return data > 0;
	}

	public static void SetSound(int _sound)
	{
		PlayerPrefs.SetInt(GlobalDefine.SOUND_FORMAT, _sound);
	}
	
	/// <summary>
	/// Like GetBGM, this defaults to on, and any positive stored value counts as on.
	/// </summary>
	public static bool GetSound()
	{
		int data = PlayerPrefs.GetInt(GlobalDefine.SOUND_FORMAT,1);
		return data > 0;
	}

	/// <summary>
	/// Once the flag is on, a call with 0 leaves it unchanged; any other value is written.
	/// SaveLoad.Save runs on both paths.
	/// </summary>
	public static void SetNoAds(int _noads)
	{
		if(GetNoAds() == true && _noads == 0)
		{
		}
		else
		{
			PlayerPrefs.SetInt(GlobalDefine.NO_ADS,_noads);
		}
		SaveLoad.Save();
	}
	
	public static bool GetNoAds()
	{
		int data = PlayerPrefs.GetInt(GlobalDefine.NO_ADS,0);
		return data > 0;
	}

	/// <summary>
	/// Same rule as SetNoAds: with the flag on, a 0 is ignored, and the save runs either way.
	/// </summary>
	public static void SetDoubleItem(int _doubleitem)
	{
		if(GetDoubleItem() == true && _doubleitem == 0)
		{
		}
		else
		{
		PlayerPrefs.SetInt(GlobalDefine.DOUBLE_ITEM, _doubleitem);
		}
		SaveLoad.Save();
	}

	public static bool GetDoubleItem()
	{
		int data = PlayerPrefs.GetInt(GlobalDefine.DOUBLE_ITEM,0);
		return data > 0;
	}

	public static void SetOfflineTime(float _time)
	{
		PlayerPrefs.SetFloat(GlobalDefine.OFFLINE_TIME, _time);
	}

	/// <summary>
	/// Returns GlobalDefine.offlineTime until a value has been stored.
	/// </summary>
	public static float GetOfflineTime()
	{
		return PlayerPrefs.GetFloat(GlobalDefine.OFFLINE_TIME, GlobalDefine.offlineTime);
	}

	/// <summary>
	/// Stores the current local time as the text of DateTime.ToBinary, which
	/// DateTime.FromBinary(long.Parse(...)) turns back into a DateTime.
	/// </summary>
	public static void SetQuitTime()
	{
		string t = DateTime.Now.ToBinary().ToString();
		PlayerPrefs.SetString(GlobalDefine.QUIT_TIME, t);
	}
	
	/// <summary>
	/// With nothing stored, this returns the current time in the same format, so time measured from
	/// it starts near zero.
	/// </summary>
	public static string GetQuitTime()
	{
		string t = DateTime.Now.ToBinary().ToString();
		return PlayerPrefs.GetString(GlobalDefine.QUIT_TIME, t);
	}

	public static void SetReview(int _check)
	{
		PlayerPrefs.SetInt(GlobalDefine.REVIEW_CHECK, _check);
	}

	public static int GetReview()
	{
		return PlayerPrefs.GetInt(GlobalDefine.REVIEW_CHECK,0);
	}

	/// <summary>
	/// The turn-guide flags read as 0 until their setters store a value.
	/// </summary>
	public static int GetShowTurnGuide20()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_TURNGUIDE_20,0);
	}

	public static void SetShowTurnGuide20(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_TURNGUIDE_20,show);
	}

	public static int GetShowTurnGuide25()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_TURNGUIDE_25,0);
	}
	
	public static void SetShowTurnGuide25(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_TURNGUIDE_25,show);
	}

	public static int GetShowTurnGuide30()
	{
		return PlayerPrefs.GetInt(GlobalDefine.SHOW_TURNGUIDE_30,0);
	}
	
	public static void SetShowTurnGuide30(int show)
	{
		PlayerPrefs.SetInt(GlobalDefine.SHOW_TURNGUIDE_30,show);
	}

	/// <summary>
	/// When GlobalDefine.isEU is false, this returns 1 without reading storage; otherwise it is 0
	/// until SetPrivacyPolicy stores a value.
	/// </summary>
	public static int GetPrivacyPolicy()
	{
		if(!GlobalDefine.isEU)
			return 1;
		return PlayerPrefs.GetInt(GlobalDefine.PRIVACY_POLICY,0);
	}

	public static void SetPrivacyPolicy(int value)
	{
		PlayerPrefs.SetInt(GlobalDefine.PRIVACY_POLICY,value);
	}
}
