/*
 * Cycles a star sprite every 0.1 s through frames 01 to count, starting at 02, and rebuilds the
 * name each tick from the player's current team letter.
 */
using UnityEngine;
using System.Collections;

public class Sparkle : MonoBehaviour
{
    public UISprite sprite;
    public int count = 3;

    void OnEnable()
    {
        StartCoroutine(Loop());
    }

    IEnumerator Loop()
    {
        int index = 0;

        while (true) {
            yield return new WaitForSeconds(0.1f);

            string team = ColorManager.TeamLetter(GlobalDefine.playerColor);

            index = (index + 1) % count;

            sprite.spriteName = "star_r" + team + "0" + (index + 1).ToString();
        }
    }
}
