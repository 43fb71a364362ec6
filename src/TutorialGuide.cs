/*
 * Tints the team textures with the player colour on start. Closing plays a sound, hides this
 * object and starts a new item game on the GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGuide : MonoBehaviour {
	public UITexture[] teamTextures;

	// Use this for initialization
	void Start () {
		ColorManager.UpdateTextureColor (teamTextures, GlobalDefine.playerColor);
	}
	
	public void OnClickClose () {
		Singleton <SoundManager>.Instance.PlaySound ("button");
		gameObject.SetActive (false);

		SingletonDestroy <GameManager>.Instance.NewGame ();
		SingletonDestroy <GameManager>.Instance.itemGame = true;
		SingletonDestroy <GameManager>.Instance.SetPlayerItem ();
	}
}
