using UnityEngine;
using System.Collections;

/// <summary>
/// Unlock effect on a difficulty button that just unlocked: plays the lock frames, then calls
/// endEvent once and removes itself.
/// </summary>
public class LockButtonPlay : MonoBehaviour {
	[HideInInspector]
	public System.Action endEvent;
	public UISprite sprite;

	// "lock_01" .. "lock_15", about 1 s.
	IEnumerator Start() {
		for (int i = 1; i <= 15; i++) {
			sprite.spriteName = "lock_" + i.ToString("D2");
			yield return new WaitForSeconds(1f / 15f);
		}
		if (endEvent != null) {
			endEvent();
		}
		Destroy(gameObject);
	}
}
