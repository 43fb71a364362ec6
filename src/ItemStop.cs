/*
 * Stop marker on a block: a click spends the selected item, clears the parent's stop guides and
 * moves the block at targetX, targetY to posX, posY.
 */
using UnityEngine;

public class ItemStop : MonoBehaviour {
	public int posX = 0;
	public int posY = 0;
	public int targetX = 0;
	public int targetY = 0;

	public Block parentBlock;

	void OnClick() {
		// Clicks do nothing during processing or on the other side's turn.
		if (Player.processing || parentBlock.turn != SingletonDestroy<GameManager>.Instance.currPlayer.turn)
			return;

		//아이템을 소모하고
		SingletonDestroy<GameManager>.Instance.currPlayer.currItem.UseItem();
		//가이드를 초기화하고
		parentBlock.InitStopGuide ();
		//스톱 랩핑을 한다.
		Block target = SingletonDestroy<GameManager>.Instance.GetBlock(targetX, targetY);
		target.TweenPosBlockStop(posX, posY);
	}
}
