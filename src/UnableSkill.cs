/*
 * Tints its sprites and textures to the player's color at start and destroys its own object when
 * closed.
 */
using UnityEngine;

public class UnableSkill : MonoBehaviour {

	public UISprite[] teamSprites;
	public UITexture[] teamTextures;

	void Start () {
		ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);
		ColorManager.UpdateTextureColor(teamTextures, GlobalDefine.playerColor);	
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}
}
