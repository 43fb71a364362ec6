/*
 * Waits for the scale tween's duration, then fires endEvent and destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class ScreenEffect : MonoBehaviour {

	public TweenScale ts;
	
	[HideInInspector]
	public System.Action endEvent;
	// Use this for initialization
	IEnumerator Start () {
		float waitTime = ts.duration;
		yield return new WaitForSeconds(waitTime);
		if (endEvent != null) {
			endEvent();
		}
		Destroy(gameObject);
	}
}
