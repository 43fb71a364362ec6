/*
 * Shows a number placed on the board as a pair of sprites that grows into view through a clip
 * mask, then reports its cell and removes itself. Callers set the static fields posX, posY,
 * currNumber, currColor and destroyCallback before the object starts, because Start reads them
 * once to position it and pick sprites. Update then widens the mask over effectTime.
 */
using UnityEngine;

public class PutNumberEffect : MonoBehaviour {
	public UIPanel mask;
	public UISprite number, number2, shadow;
	public float effectTime = 2f;
	float currTime = 0f;
	public static int currNumber = 1;
	public static System.Action<int, int> destroyCallback;
	public static int posX, posY; // 배치될 위치.
	public static PlayerColor currColor = PlayerColor.BLUE;
	[HideInInspector]public bool isFixed = false;

	// Use this for initialization
	void Start () {
		transform.parent = SingletonDestroy<GameManager>.Instance.board;
		transform.localScale = Vector3.one;
		transform.localPosition = new Vector3(posX * GlobalDefine.blockSize, posY * GlobalDefine.blockSize, 0);

		// 숫자셋팅.
		string colorStr = currColor == PlayerColor.BLUE ? "a" : "b";
		if(currNumber >= 1)
		{
			string numStr = "num_" + currNumber.ToString() + colorStr;
			number.spriteName = numStr + "02";
			number2.spriteName = numStr +"01";	
		}
		else
		{
			// Numbers below 1 use a separate sprite set chosen by isFixed, so isFixed must be set
			// before Start runs.
			string falseStr = (isFixed ? "num_10" : "num_11");
			string numFalseStr =  falseStr + colorStr;
			number.spriteName = numFalseStr + "02";
			number2.spriteName = numFalseStr +"01";	
		}
	}
	
	// Update is called once per frame
	void Update () {
		currTime += Time.deltaTime;
		// The callback receives the cell this effect was placed at; destroyCallback must be
		// assigned before the first frame that passes effectTime.
		if(currTime > effectTime)
		{
			destroyCallback(posX, posY);
			Destroy(gameObject);
		}
		float percent = currTime / effectTime;
		Vector4 v4 = mask.baseClipRegion;
		// The mask side grows linearly to 200; with effectTime 2, one second in gives 0.5 × 200 =
		// 100 by 100.
		v4.z = 200 * percent;
		v4.w = 200 * percent;
		mask.baseClipRegion = v4;
	}
}
