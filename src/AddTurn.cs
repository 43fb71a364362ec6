/*
 * Offers extra turns through a rewarded video. While the panel is shown it takes over the back
 * button, and both closing and accepting restore the previous handler before hiding the panel.
 */
using UnityEngine;
using System;

public class AddTurn : MonoBehaviour
{
    public UISprite[] teamSprites;
    public UIButton[] teamButtons;

    void Start()
    {
        ColorManager.UpdateButtonColor(teamButtons, GlobalDefine.playerColor);
        ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);
    }

    Action oldEvent;

    void OnEnable()
    {
        // The earlier handler is saved here so that either exit path can put it back.
        oldEvent = Singleton<BackButton>.Instance.backEvent;
        Singleton<BackButton>.Instance.backEvent = OnClose;
    }

    public void OnClose()
    {
        Singleton<BackButton>.Instance.backEvent = oldEvent;
        Singleton<SoundManager>.Instance.PlaySound("button");
        gameObject.SetActive(false);
        // If both players have no turns left, declining ends the game.
        if (SingletonDestroy<GameManager>.Instance.player[0].turnCount == 0 && SingletonDestroy<GameManager>.Instance.player[1].turnCount == 0)
        {
            SingletonDestroy<GameManager>.Instance.EndGame(false);
        }
    }

    public void OnClickAddTurn()
    {
        Singleton<BackButton>.Instance.backEvent = oldEvent;
        Singleton<SoundManager>.Instance.PlaySound("button");
        // GameManager's AddTurn is passed as the video callback, and the panel hides at once.
        Singleton<UnityAdsManager>.Instance.ShowRewardedVideo(SingletonDestroy<GameManager>.Instance.AddTurn);
        gameObject.SetActive(false);
    }
}
