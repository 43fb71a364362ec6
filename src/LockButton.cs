using UnityEngine;

// A menu play button: team sprites when unlocked, grey ("c") when locked.
public class LockButton : MonoBehaviour {
	public UISprite sprite;
	public UIButton button;
	public string spriteName;	// e.g. "vs_" -> "vs_a" / "vs_b" / "vs_c"

	public void UpdateButtonColor(bool unlocked) {
		string name = spriteName + (unlocked ? ColorManager.TeamLetter(GlobalDefine.playerColor) : "c");
		sprite.spriteName = name;
		button.normalSprite = name;
		button.hoverSprite = name;
		button.pressedSprite = name;
		button.disabledSprite = name;
	}
}
