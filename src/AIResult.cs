/*
 * Replays an alpha tween each time the object is enabled, and hides the object when told the tween
 * finished.
 */
using UnityEngine;

public class AIResult : MonoBehaviour
{
    public UILabel label;

    TweenAlpha ta;
    void OnEnable()
    {
        ta = GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.PlayForward();
    }

    public void OnTweenFinished()
    {
        gameObject.SetActive(false);
    }
}
