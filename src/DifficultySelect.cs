using UnityEngine;

/// <summary>
/// Difficulty popup of the single game. While it is open the back key goes home.
/// </summary>
public class DifficultySelect : MonoBehaviour {
	public DifficultySelectUI[] buttons;

	void Awake() {
		foreach (DifficultySelectUI b in buttons) {
			b.parentPopup = this;
		}
	}

	// Opened at the scene's start or by the item selection's back, whose handler is still set.
	void OnEnable() {
		Singleton<BackButton>.Instance.backEvent = SingletonDestroy<GameManager>.Instance.OnHome;
	}

	public void OnClickEasy() {
		Select(SingleGameDifficulty.EASY);
	}

	public void OnClickNormal() {
		Select(SingleGameDifficulty.NORMAL);
	}

	public void OnClickHard() {
		Select(SingleGameDifficulty.HARD);
	}

	// Sets the difficulty, then opens the item selection.
	void Select(SingleGameDifficulty difficulty) {
		GlobalDefine.difficulty = difficulty;
		// The game's own back handler: the item selection keeps it and gives it back at play.
		Singleton<BackButton>.Instance.backEvent = SingletonDestroy<GameManager>.Instance.OnHome;
		gameObject.SetActive(false);
		SingletonDestroy<GameManager>.Instance.selectItemUI.gameObject.SetActive(true);
	}
}
