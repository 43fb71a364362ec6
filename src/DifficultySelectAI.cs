using UnityEngine;

/// <summary>
/// Difficulty popup of the AI game (board size). While it is open the back key goes home.
/// </summary>
public class DifficultySelectAI : MonoBehaviour {
	public DifficultySelectAIUI[] buttons;

	void Awake() {
		foreach (DifficultySelectAIUI b in buttons) {
			b.parentPopup = this;
		}
	}

	// Opened at the scene's start or by the item selection's back, whose handler is still set.
	void OnEnable() {
		Singleton<BackButton>.Instance.backEvent = SingletonDestroy<GameManager>.Instance.OnHome;
	}

	public void OnClickEasy() {
		Select(AIGameDifficulty._6x6);
	}

	public void OnClickNormal() {
		Select(AIGameDifficulty._7x7);
	}

	public void OnClickHard() {
		Select(AIGameDifficulty._9x9);
	}

	// Sets the difficulty, then opens the item selection.
	void Select(AIGameDifficulty difficulty) {
		GlobalDefine.difficultyAI = difficulty;
		// The game's own back handler: the item selection keeps it and gives it back at play.
		Singleton<BackButton>.Instance.backEvent = SingletonDestroy<GameManager>.Instance.OnHome;
		gameObject.SetActive(false);
		SingletonDestroy<GameManager>.Instance.selectItemUI.gameObject.SetActive(true);
	}
}
