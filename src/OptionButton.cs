using UnityEngine;

// A menu tab: spriteName + team letter + "2" when chosen, + "1" when plain.
public class OptionButton : MonoBehaviour {
	public UISprite sprite;
	public string spriteName;

	public void Clicked() {
		sprite.spriteName = spriteName + ColorManager.TeamLetter(GlobalDefine.playerColor) + "2";
	}

	public void UpdateColor() {
		sprite.spriteName = spriteName + ColorManager.TeamLetter(GlobalDefine.playerColor) + "1";
	}
}
