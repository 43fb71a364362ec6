using UnityEngine;
using System.Collections;

/// <summary>
/// Banner for an item in use (Block.ShowItem): shows the item, then removes itself after 1 s.
/// </summary>
public class UseItem : MonoBehaviour {
	[HideInInspector]
	public ItemType itemType;
	[HideInInspector]
	public Block targetBlock;
	public UISprite icon;

	IEnumerator Start() {
		icon.spriteName = "skill_" + (int)itemType;
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}
