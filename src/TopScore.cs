/*
 * Shows the stored high score in team colors while active and takes over the back button. OnEnable
 * saves the previous back handler, and OnClose puts it back, plays a sound and hides the panel.
 */
using UnityEngine;

public class TopScore : MonoBehaviour
{
    public UISprite[] teamSprites;
    public UIWidget[] teamWidgets;
    public UILabel topScore;

    System.Action oldEvent;

    void Start()
    {
        ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);
        ColorManager.UpdateWidgetColor(teamWidgets, GlobalDefine.playerColor);
    }

	void OnEnable()
    {
        topScore.text = Record.GetHighScore().ToString();

        oldEvent = Singleton<BackButton>.Instance.backEvent;
        Singleton<BackButton>.Instance.backEvent = OnClose;
    }

    public void OnClose()
    {
        Singleton<BackButton>.Instance.backEvent = oldEvent;
        Singleton<SoundManager>.Instance.PlaySound("button");
        gameObject.SetActive(false);
    }
}
