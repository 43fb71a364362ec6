using UnityEngine;

/// <summary>
/// One item in the item selection. A tap picks or drops it for its player: player 1 in SINGLE and AI
/// keeps two slots in Record, VS players keep theirs in GameManager's multi items.
/// </summary>
public class ItemSelectUI : MonoBehaviour {
	[HideInInspector]
	public SelectItemUI parentPopup;
	public ItemType itemType;
	public bool isSelected = false;
	public bool isPlayer2 = false;
	public UISprite sprite;
	public GameObject check;

	// Selected: the team's sprite and the check mark; not selected: grey ("skill_c1").
	public void UpdateUI() {
		PlayerColor color = isPlayer2 ? GlobalDefine.GetOpponentColor() : GlobalDefine.playerColor;
		string team = isSelected ? ColorManager.TeamLetter(color) : "c";
		if (sprite != null)
			sprite.spriteName = "skill_" + team + (int)itemType;
		if (check != null)
			check.SetActive(isSelected);
	}

	public void OnClick() {
		if (!isPlayer2 && (GlobalDefine.gameMode == GameMode.SINGLE || GlobalDefine.gameMode == GameMode.AI)) {
			if (isSelected) {
				// Dropping empties the slot that holds it.
				if (Record.GetItem0() == (int)itemType)
					Record.SetItem0(0);
				if (Record.GetItem1() == (int)itemType)
					Record.SetItem1(0);
			} else {
				int slot = Record.GetEmptyItemSlot();
				// Two items are picked already.
				if (slot == -1)
					return;
				if (slot == 0)
					Record.SetItem0((int)itemType);
				else
					Record.SetItem1((int)itemType);
			}
		} else {
			GameManager gm = SingletonDestroy<GameManager>.Instance;
			ItemType item0 = isPlayer2 ? gm.p2MultiItem0 : gm.p1MultiItem0;
			ItemType item1 = isPlayer2 ? gm.p2MultiItem1 : gm.p1MultiItem1;
			if (isSelected) {
				if (item0 == itemType)
					item0 = ItemType.NONE;
				if (item1 == itemType)
					item1 = ItemType.NONE;
			} else if (item0 == ItemType.NONE) {
				item0 = itemType;
			} else if (item1 == ItemType.NONE) {
				item1 = itemType;
			} else {
				return;
			}
			if (isPlayer2) {
				gm.p2MultiItem0 = item0;
				gm.p2MultiItem1 = item1;
			} else {
				gm.p1MultiItem0 = item0;
				gm.p1MultiItem1 = item1;
			}
		}

		Singleton<SoundManager>.Instance.PlaySound("button");
		parentPopup.UpdateItem();
		parentPopup.ActiveTooltip(itemType);
	}
}
