/*
 * Spins the texture 30 degrees every 0.15 s while enabled; the angle wraps at 360, so 330 steps to
 * 0.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	public UITexture tex;

	void OnEnable() {
		StartCoroutine(RotateImage());
	}

	IEnumerator RotateImage() {
		int rot = 0;
		
		while(true) {
			yield return new WaitForSeconds(0.15f);
			rot += 30;
			rot %= 360;
			tex.transform.localRotation = Quaternion.Euler(0, 0, rot);

		}
	}
}
