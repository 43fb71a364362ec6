using UnityEngine;

/// <summary>
/// Difficulty button for computer matches: locks until enough matches are completed, shows progress
/// while locked, and plays the unlock effect once.
/// </summary>
public class DifficultySelectAIUI : MonoBehaviour {

	public AIGameDifficulty difficultyType;
	public UISprite sprite;
	public UIButton button;
	public UISprite check;
	public UISprite progress;

	[HideInInspector]
	public DifficultySelectAI parentPopup;

	/// <summary>
	/// Activate된 순간에 UI 색상을 배정합니다.
	/// </summary>
	private void OnEnable()
	{
		// 인공지능 대전의 난이도 설정UI
		// 인공지능 대전의 난이도들이 활성화되는 순간마다 UI의 색상과 잠금 여부를 결정합니다.
		UpdateUI();

		// Defaults to 1 ("already shown") so the 6x6 button, which has no record, never plays the
		// effect.
		int unlockEffectValue = 1;
		int completedTutorialCount = Record.GetAIGameCount();
		int needTutorialCount = 0;
		// These thresholds (12, 24) must match the ones in OnClick and UpdateUI, or the effect and
		// the lock state disagree.
		if(difficultyType == AIGameDifficulty._7x7)
		{
			unlockEffectValue = Record.GetShowUnlockEffect7x7();
			needTutorialCount = 12;
		}
		else if(difficultyType == AIGameDifficulty._9x9)
		{
			unlockEffectValue = Record.GetShowUnlockEffect9x9();
			needTutorialCount = 24;
		}

		// Lock에 해당하는 버튼이라면. 
		// 해금한 난이도에 대해서는 연출을 하지 않도록 합니다.
		if(completedTutorialCount >=needTutorialCount && unlockEffectValue==0 && check!=null)
		{
			// Lock을 해제하는 효과를 볼 수 있도록 합니다.
			GameObject obj = Resources.Load("Prefabs/Lock") as GameObject;
			// The effect is parented under the lock sprite so it plays where the lock icon sits.
			GameObject lockEffect = Object.Instantiate(obj);
			lockEffect.transform.parent = check.transform;
			lockEffect.transform.localScale = Vector3.one;
			lockEffect.transform.localPosition = Vector3.zero;


			LockButtonPlay lockEffectController = lockEffect.GetComponent <LockButtonPlay> ();

			// The record is only set when the effect finishes, so closing the popup mid-effect
			// replays it next time.
			if (difficultyType == AIGameDifficulty._7x7) {
				lockEffectController.endEvent = EndEventNormal;
			} else if (difficultyType == AIGameDifficulty._9x9) {
				lockEffectController.endEvent = EndEventHard;
			}
		}
	}
	/// <summary>
	/// 난이도 7x7가 해금되었음을 보여줬다고 기록합니다.
	/// </summary>
	public void EndEventNormal()
	{
		Record.SetShowUnlockEffect7x7(1);
	}
	/// <summary>
	/// 난이도 9x9가 해금되었음을 보여줬다고 기록합니다.
	/// </summary>
	public void EndEventHard(){
		Record.SetShowUnlockEffect9x9(1);
	}

	/// <summary>
	/// 버튼이 눌렸을때, 난이도에 맞는 SelectAI 신으로 이동합니다.
	/// </summary>
	public void OnClick(){

		// The collider is already disabled while locked; this check also guards calls that reach
		// OnClick directly.
		int completedTutorialCount = Record.GetAIGameCount();

		// 해금되지 않은 난이도이면, 아무일도 하지 않은 것으로 간주합니다.
		switch(difficultyType){
		case AIGameDifficulty._6x6:
			break;
		case AIGameDifficulty._7x7:
			if(completedTutorialCount<12) {return;}
			break;
		case AIGameDifficulty._9x9:
			if(completedTutorialCount<24) {return;}
			break;
		}

		// 버튼 누름 효과음을 재생
		Singleton<SoundManager>.Instance.PlaySound("button");

		switch(difficultyType){
		case AIGameDifficulty._6x6:
			parentPopup.OnClickEasy();
			break;
		case AIGameDifficulty._7x7:
			parentPopup.OnClickNormal();
			break;
		case AIGameDifficulty._9x9:
			parentPopup.OnClickHard();
			break;
		}
	}

	/// <summary>
	/// 잠금 상태라면, Lock 스프라이트 이미지를 보여주고 모두 클리어하면 Lock이 사라진 상태로 되도록 색상을 보정합니다.
	/// </summary>
	public void UpdateUI(){
		// 진행도 표시는 항상 꺼놓고, 잠금 상태일 때 켜줌
		if(progress!=null)
		{
			progress.gameObject.SetActive(false);	
		}


		// teamSprites
		string team_str = ColorManager.TeamLetter(GlobalDefine.playerColor);
		// Only the sprite prefix and threshold are used below; hardness is set but not read here.
		int hardness = 1;
		float compare = 7f;
		string diff = string.Empty;
		switch(difficultyType){
		case AIGameDifficulty._6x6:
			hardness = 1;
			compare = 0f;
			diff = "66_";
			break;
		case AIGameDifficulty._7x7:
			hardness = 2;
			compare = 12f;
			diff = "77_";
			break;
		case AIGameDifficulty._9x9:
			hardness = 3;
			compare = 24f;
			diff = "99_";
			break;
		default:
			hardness = 1;
			break;
		}

		int completedTutorialCount = Record.GetAIGameCount();

		BoxCollider collider = GetComponent<BoxCollider>();
		// Example: 6 of 12 completed for 7x7 gives fillAmount 6 / 12 = 0.5. For 6x6 compare is 0,
		// so it is never locked.
		if(completedTutorialCount<compare)
		{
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
				if(completedTutorialCount > 0){
					progress.gameObject.SetActive(true);
					progress.spriteName = "lock_"+team_str+"16";
					// compare is a float, so this is real division; an int divisor would give 0
					// for every count below the threshold.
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
			// Unlocked sprites are named prefix + team letter + "1" (normal) or "2" (pressed),
			// e.g. "77_a1".
			string n_sprite_str = diff+team_str+"1";
			string p_sprite_str = diff+team_str+"2";
			button.normalSprite = n_sprite_str;
			button.hoverSprite = n_sprite_str;
			button.disabledSprite = n_sprite_str;
			button.pressedSprite = p_sprite_str;
			sprite.spriteName = n_sprite_str;

			if(check!=null) check.enabled = false;

			collider.enabled = true;
		}
	}
}
