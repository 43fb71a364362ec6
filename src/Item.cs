/*
 * One item button of a player. Clicking a free, unused item of the current player toggles it as
 * that player's current item and clears other selections and block stop guides. It also switches
 * the game manager's block preview and path markers to suit the item type. UseItem spends one use,
 * and RevertItem undoes the used state.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	public bool isUsed = false;
	public ItemType itemType;
	public Player player;
	public bool isSelected = false;

	string spriteName;

	int itemCount;

	public GameObject itemCountSprite;

	/// <summary>
	/// Two uses when the double-item purchase is saved, except swap items, which always get one.
	/// </summary>
	void Awake() {
		itemCount = Record.GetDoubleItem () ? 2 : 1;
		if (itemType == ItemType.SWAP) {
			itemCount = 1;
		}
	}

	void Start() {
		// AI players always get a single use, overriding what Awake set.
		if (player != null && player.playerType == PlayerType.AI) {
			itemCount = 1;
		}

		UISprite sprite = GetComponent<UISprite> ();
		// The original sprite name is kept so RevertItem can put it back.
		spriteName = sprite.spriteName;

		if (itemCountSprite != null) {
			itemCountSprite.SetActive(itemCount > 1);
		}
	}

	void OnClick() {
		//튜토리얼 진행중인 경우.
		int tutorial = Record.GetTutorialCount();
		//최대치면 입장불가.
		if (tutorial < 30 && player.playerType != PlayerType.AI) {
			Singleton<SoundManager>.Instance.PlaySound ("button");
			GameObject itemProgress = (GameObject)Resources.Load ("Prefabs/ItemProgress");
			GameObject itemProgressButton = Instantiate(itemProgress);
			itemProgressButton.transform.parent = this.transform;
			itemProgressButton.transform.localScale = Vector3.one;

			ItemProgress itemPrg = itemProgressButton.GetComponent<ItemProgress>();
			// The popup takes the opponent's colours when this item belongs to the red side.
			itemPrg.isOpponent = (player.turn == USER_TURN.RED) ? true : false;
			return;
		}

		if (player.turn != SingletonDestroy<GameManager>.Instance.currPlayer.turn || isUsed)
			return;

		Singleton<SoundManager>.Instance.PlaySound ("button");

		//모든 item 버튼을 초기화한다.
		for(int i = 0;i < player.lstItem.Count;i++) {
			Item item = player.lstItem[i];

			//자기 자신을 제외한 아이템의 선택상태를 초기화한다.
			if (item != this && item.isUsed == false) {
				item.isSelected = false;
			}

			ColorManager.SelectItem(item.gameObject, false);
		}

		//block의 stop guide도 초기화한다.
		for (int i = 0;i < SingletonDestroy<GameManager>.Instance.lstBlocks.Count; i++) {
			SingletonDestroy<GameManager>.Instance.lstBlocks[i].InitStopGuide();
		}

		// Toggle: a first click selects, and a second click on the same item deselects.
		if (isSelected == false) {

			player.currItem = this;
			isSelected = true;

			//block 미리보기를 활성화
			if (itemType == ItemType.BLOCK) {
				SingletonDestroy<GameManager>.Instance.EnableBlock(true);
			} else {
				SingletonDestroy<GameManager>.Instance.EnableBlock(false);
			}

			//아이템 선택 표시
			ColorManager.SelectItem(gameObject, true);

			if (itemType == ItemType.BLOCK) {
				if(SingletonDestroy<GameManager>.Instance.currPath != null) {
					if(SingletonDestroy<GameManager>.Instance.currPath.blockType != Block.BLOCK_TYPE.WALL) {
						//일반 블록으로 바꾸면, 기존의 생겨나기 방지경로 임시표시를 원상복구시킨다.
						SingletonDestroy<GameManager>.Instance.ClearPath();
						SingletonDestroy<GameManager>.Instance.currPath.EnablePushSprite(false);
						SingletonDestroy<GameManager>.Instance.currPath = null;
					}
					else {
						//벽으로 되돌리면, 새롭게 갱신된 위치에 생겨나기 방지경로 임시표시를 갱신한다.
						SingletonDestroy<GameManager>.Instance.currPath.RefreshPath(true);
					}
				}
			} else {
				if(SingletonDestroy<GameManager>.Instance.currPath != null) {
					if(SingletonDestroy<GameManager>.Instance.currPath.blockType == Block.BLOCK_TYPE.WALL) {
						//회전목마 아이템으로 바꾸면, 기존의 생겨나기 방지경로 임시표시를 원상복구시킨다.
						SingletonDestroy<GameManager>.Instance.ClearPath();
						SingletonDestroy<GameManager>.Instance.currPath.EnablePushSprite(false);
						SingletonDestroy<GameManager>.Instance.currPath = null;
					}
					else {
						//벽이 아닌경우, 새롭게 갱신된 위치에 생겨나기 방지경로 임시표시를 갱신한다.
						SingletonDestroy<GameManager>.Instance.currPath.RefreshPath(true);
					}
				}
			}
		} else {
			// Deselecting clears the preview; for a non-block item currPath is left as is and
			// refreshed below.
			player.currItem = null;
			isSelected = false;
			SingletonDestroy<GameManager>.Instance.EnableBlock(false);

			//아이템 선택 표시
			ColorManager.SelectItem(gameObject, false);

			//기존의 생겨나기 방지경로 임시표시를 원상복구시킨다.
			if(itemType == ItemType.BLOCK && SingletonDestroy<GameManager>.Instance.currPath != null) {
				SingletonDestroy<GameManager>.Instance.ClearPath();
				SingletonDestroy<GameManager>.Instance.currPath.EnablePushSprite(false);
				SingletonDestroy<GameManager>.Instance.currPath = null;
			}
		}

		if (isUsed == false) {
			if(SingletonDestroy<GameManager>.Instance.currPath != null) {
				//생겨나기 방지경로 임시표시
				SingletonDestroy<GameManager>.Instance.currPath.RefreshPath(true);
			}
		}
	}

	/// <summary>
	/// With two uses, the first call drops itemCount to 1, hides the count badge and leaves the
	/// item usable; the second call marks it used, applies the used look and clears
	/// player.currItem.
	/// </summary>
	public void UseItem() {
		if (itemCount > 1) {
			//여러개를 사용해야 하는 경우
			itemCount -= 1;
			if (itemCountSprite != null) {
				itemCountSprite.SetActive(itemCount > 1);
			}
		}
		else {
			//모두 사용해서 버튼을 완전히 비활성화 해야 하는 경우
			if (itemCountSprite != null) {
				itemCountSprite.SetActive(itemCount > 1);
			}
			isUsed = true;
			ColorManager.UseItem(gameObject);
			player.currItem = null;
		}
	}

	/// <summary>
	/// Restores only the used flag and the sprite name; itemCount stays as UseItem left it.
	/// </summary>
	public void RevertItem() {
		if (isUsed == false)
			return;

		isUsed = false;
		UISprite sprite = GetComponent<UISprite> ();
		sprite.spriteName = spriteName;

	}


}
