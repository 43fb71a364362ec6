using UnityEngine;
using System.Collections.Generic;

// Team colours of the UI. Sprite names carry the team letter after their last '_':
// "a" blue, "b" orange, "c" grey (e.g. "score_a1" / "score_b1" / "score_c1").
public static class ColorManager {
	// Blue sprite name -> orange one, for the names looked up directly.
	public static Dictionary<string, string> dicSpriteName = new Dictionary<string, string>();

	public static void Init() {
		dicSpriteName["double_a1"] = "double_b1";
		dicSpriteName["double_a2"] = "double_b2";
		dicSpriteName["itemx2_a"] = "itemx2_b";
		dicSpriteName["itemx2_effect_a"] = "itemx2_effect_b";
	}

	public static string TeamLetter(PlayerColor color) {
		return color == PlayerColor.BLUE ? "a" : "b";
	}

	// "skill_a1" -> "skill_b1" for ORANGE; names without a team letter stay as they are.
	static string TeamSpriteName(string name, PlayerColor color) {
		if (string.IsNullOrEmpty(name))
			return name;
		int i = name.LastIndexOf('_') + 1;
		if (i <= 0 || i >= name.Length || (name[i] != 'a' && name[i] != 'b'))
			return name;
		return name.Substring(0, i) + TeamLetter(color) + name.Substring(i + 1);
	}

	static Color TeamColor(PlayerColor color) {
		return color == PlayerColor.BLUE ? GlobalDefine.blueColor : GlobalDefine.orangeColor;
	}

	public static void UpdateButtonColor(UIButton[] buttons, PlayerColor color) {
		foreach (UIButton button in buttons) {
			button.normalSprite = TeamSpriteName(button.normalSprite, color);
			button.hoverSprite = TeamSpriteName(button.hoverSprite, color);
			button.pressedSprite = TeamSpriteName(button.pressedSprite, color);
			button.disabledSprite = TeamSpriteName(button.disabledSprite, color);
			UISprite sprite = button.GetComponent<UISprite>();
			if (sprite != null)
				sprite.spriteName = TeamSpriteName(sprite.spriteName, color);
		}
	}

	public static void UpdateSpriteColor(UISprite[] sprites, PlayerColor color) {
		foreach (UISprite sprite in sprites) {
			sprite.spriteName = TeamSpriteName(sprite.spriteName, color);
		}
	}

	// Widgets and textures are tinted; their alpha stays.
	public static void UpdateWidgetColor(UIWidget[] widgets, PlayerColor color) {
		foreach (UIWidget widget in widgets) {
			Color c = TeamColor(color);
			c.a = widget.color.a;
			widget.color = c;
		}
	}

	public static void UpdateTextureColor(UITexture[] textures, PlayerColor color) {
		UpdateWidgetColor(textures, color);
	}

	// A selected item button is shown larger.
	public static void SelectItem(GameObject go, bool selected) {
		go.transform.localScale = selected ? new Vector3(1.1f, 1.1f, 1f) : Vector3.one;
	}

	// A spent item turns grey: "skill_c" + its item number (Item.RevertItem restores its sprite).
	public static void UseItem(GameObject go) {
		go.transform.localScale = Vector3.one;
		go.GetComponent<UISprite>().spriteName = "skill_c" + (int)go.GetComponent<Item>().itemType;
	}

	// Number block sprites: "num_" + number + team letter + "01" (see Block.EnablePushSprite).
	public static void UpdateNumberBlock(GameObject go, int numberIndex, PlayerColor color) {
		go.GetComponent<UISprite>().spriteName = "num_" + (numberIndex + 1) + TeamLetter(color) + "01";
		go.GetComponent<Block>().number = numberIndex + 1;
	}
}
