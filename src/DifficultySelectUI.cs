/*
 * Drives one difficulty button of the single-game select popup from the saved tutorial count.
 * NORMAL is locked below 12 and HARD below 24. On enable it restyles the button. Once a threshold
 * is reached and the unlock effect is not yet recorded, it spawns a Lock prefab under the check
 * sprite, whose end callback records the effect as shown. A click rechecks the same thresholds,
 * then plays a sound and calls the parent popup's matching handler.
 */
using UnityEngine;

public class DifficultySelectUI : MonoBehaviour {

	public SingleGameDifficulty difficultyType;
	public UISprite sprite;
	public UIButton button;
	public UISprite check;
	public UISprite progress;

	[HideInInspector]
	public DifficultySelect parentPopup;

	System.Action oldEvent;

	/// <summary>
	/// UpdateUI runs first, so the unlock effect is placed over the already refreshed button state.
	/// </summary>
	private void OnEnable()
	{
		// 알고리즘해결 게임 난이도 설정UI
		// 게임 난이도들이 활성화되는 순간마다 UI의 색상과 잠금 여부를 결정합니다.
		// 게임 난이도들 버튼은 Activate이 되면,
		// 색상을 변경(나라 플래그)
		// && 잠금을 해금할지 안할지를 결정/ 
		UpdateUI();

		// This starts at 1, so EASY, which has no recorded flag, never spawns the effect even
		// though it needs 0.
		int unlockEffectValue = 1;
		int completedTutorialCount = Record.GetTutorialCount();
		int needTutorialCount = 0;
		if(difficultyType == SingleGameDifficulty.NORMAL)
		{
			unlockEffectValue = Record.GetShowUnlockEffectNormal();
			needTutorialCount = 12;
		}
		else if(difficultyType == SingleGameDifficulty.HARD)
		{
			unlockEffectValue = Record.GetShowUnlockEffectHard();
			needTutorialCount = 24;
		}

		// Lock에 해당하는 버튼이라면. 
		// 해금한 난이도에 대해서는 연출을 하지 않도록 합니다.
		if(completedTutorialCount >=needTutorialCount && unlockEffectValue==0 && check!=null)
		{
			// Lock을 해제하는 효과를 볼 수 있도록 합니다.
			GameObject obj = Resources.Load("Prefabs/Lock") as GameObject;
			GameObject lockEffect = Object.Instantiate(obj);
			// Parenting under check makes the effect follow the lock icon; unit scale and zero
			// local position put it at the icon's origin.
			lockEffect.transform.parent = check.transform;
			lockEffect.transform.localScale = Vector3.one;
			lockEffect.transform.localPosition = Vector3.zero;


			LockButtonPlay lockEffectController = lockEffect.GetComponent <LockButtonPlay> ();

			// Only NORMAL and HARD get an end callback; the flag it writes keeps the effect from
			// replaying.
			if (difficultyType == SingleGameDifficulty.NORMAL) {
				lockEffectController.endEvent = EndEventNormal;
			} else if (difficultyType == SingleGameDifficulty.HARD) {
				lockEffectController.endEvent = EndEventHard;
			}
		}

	}
	/// <summary>
	/// Assigned as the effect's endEvent; writing 1 makes the next OnEnable skip the effect.
	/// </summary>
	public void EndEventNormal(){
		Record.SetShowUnlockEffectNormal(1);
	}
	public void EndEventHard(){
		Record.SetShowUnlockEffectHard(1);
	}

	public void OnClick(){

		// The thresholds 12 and 24 here must match those in OnEnable and UpdateUI.
		int completedTutorialCount = Record.GetTutorialCount();

		// 해금되지 않은 튜토리얼이면, 아무일도 하지 않은 것으로 간주합니다.
		switch(difficultyType){
		case SingleGameDifficulty.EASY:
			break;
		case SingleGameDifficulty.NORMAL:
			if(completedTutorialCount<12) {return;}
			break;
		case SingleGameDifficulty.HARD:
			if(completedTutorialCount<24) {return;}
			break;
		}

		// 버튼 누름 효과음을 재생
		Singleton<SoundManager>.Instance.PlaySound("button");

		switch(difficultyType){
		case SingleGameDifficulty.EASY:
			parentPopup.OnClickEasy();
			break;
		case SingleGameDifficulty.NORMAL:
			parentPopup.OnClickNormal();
			break;
		case SingleGameDifficulty.HARD:
			parentPopup.OnClickHard();
			break;
		}
	}

	/// <summary>
	/// The progress bar is hidden first, so it only shows when the locked branch turns it back on.
	/// </summary>
	public void UpdateUI(){
		// 진행도 표시는 항상 꺼놓고, 잠금 상태일 때 켜줌
		if(progress!=null)
		{
			progress.gameObject.SetActive(false);	
		}


		// teamSprites
		string team_str = ColorManager.TeamLetter(GlobalDefine.playerColor);
		int hardness = 1;
		float compare = 7f;
		string diff = string.Empty;
		// EASY compares against 0, so any count of 0 or more leaves it unlocked.
		switch(difficultyType){
		case SingleGameDifficulty.EASY:
			hardness = 1;
			compare = 0f;
			diff = "easy_";
			break;
		case SingleGameDifficulty.NORMAL:
			hardness = 2;
			compare = 12f;
			diff = "medium_";
			break;
		case SingleGameDifficulty.HARD:
			hardness = 3;
			compare = 24f;
			diff = "hard_";
			break;
		default:
			hardness = 1;
			break;
		}

		int completedTutorialCount = Record.GetTutorialCount();

		BoxCollider collider = GetComponent<BoxCollider>();
		// compare is a float, so the fill below divides as floats: 6 of 12 gives 0.5.
		if(completedTutorialCount<compare)
		{
			// Normal, hover and disabled states all get the grey "c" sprite; pressedSprite is left
			// as it was.
			string sprite_str = diff + "c";
			sprite.spriteName = sprite_str;
			button.normalSprite = sprite_str;
			button.hoverSprite = sprite_str;
			button.disabledSprite = sprite_str;

			if(check!=null) 
			{
				check.enabled = true;
				check.spriteName = "lock_01";
				check.MakePixelPerfect();
			}

			// 진행도를 나타내는 sprite의 상태를 표시
			if(progress != null){
				// A partial count fills the team bar, for example 18 of 24 gives 0.75; a count of
				// 0 shows the full neutral lock_17 instead.
				if(completedTutorialCount > 0){
					progress.gameObject.SetActive(true);
					progress.spriteName = "lock_"+team_str+"16";
					progress.fillAmount = completedTutorialCount / compare;
				}
				else{
					progress.gameObject.SetActive(true);
					progress.spriteName = "lock_17";
					progress.fillAmount = 1f;
				}
			}

			// 잠금 상태에서는 버튼 입력을 막음
			collider.enabled = false;
		}
		else
		{
			// For example, "hard_" plus the team letter plus "1" gives the resting sprite, and
			// plus "2" gives the pressed one.
			string n_sprite_str = diff+team_str+"1";
			string p_sprite_str = diff+team_str+"2";
			button.normalSprite = n_sprite_str;
			button.hoverSprite = n_sprite_str;
			button.disabledSprite = n_sprite_str;
			button.pressedSprite = p_sprite_str;
			sprite.spriteName = n_sprite_str;

			if(check!=null) check.enabled = false;

			// Re-enabling the collider lets clicks reach OnClick again.
			collider.enabled = true;
		}
	}


}
