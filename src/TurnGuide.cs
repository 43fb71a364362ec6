/*
 * Shows the number of turns for a single-mode game, then hides itself and calls
 * GameManager.PlayGame on a click, after 5 s, or at once when there is no count to show.
 * GetTurnCount gives the same counts for single mode, plus counts by board size for AI and LEVEL
 * modes.
 */
using UnityEngine;

public class TurnGuide : MonoBehaviour
{
    public UIWidget[] teamWidgets;
    public UITexture[] teamTextures;
    public UILabel[] turn;
    bool guideEnable;
    float currTime;
    float checkTime = 5;

    void OnEnable()
    {
        ColorManager.UpdateWidgetColor(teamWidgets, GlobalDefine.playerColor);
        ColorManager.UpdateTextureColor(teamTextures, GlobalDefine.playerColor);
        guideEnable = true;

        // The count comes from tutorial progress first, then from difficulty: tutorialCount 3
        // gives 20 at any difficulty, while 7 with NORMAL gives 25 and records that the 25 guide
        // was shown.
        int tutorialCount = Record.GetTutorialCount();
        int turnCount = 0;

        if ( tutorialCount == 0 ) {
            // first turn count
            turnCount = 5;
        } else if ( tutorialCount == 1 ) {
            turnCount = 7;
        } else if (tutorialCount >= 2 && tutorialCount < 7) {
            turnCount = 20;
            Record.SetShowTurnGuide20(1);
        }
        else if ( GlobalDefine.difficulty == SingleGameDifficulty.EASY ) {
            turnCount = 20;
            Record.SetShowTurnGuide20(1);
        } else if ( GlobalDefine.difficulty == SingleGameDifficulty.NORMAL ) {
            turnCount = 25;
            Record.SetShowTurnGuide25(1);
        } else {
            turnCount = 30;
            Record.SetShowTurnGuide30(1);
        }

        // The ladder and its Record calls run before this check, so other modes still record a
        // shown guide before hiding.
        if (GlobalDefine.gameMode != GameMode.SINGLE)
            turnCount = 0;


        foreach (UILabel l in turn) {
            l.text = turnCount.ToString();
        }

        // A zero count hides the guide at once and starts the game.
        if (turnCount == 0) {
            DisableObject();
        }
    }

    public static int GetTurnCount()
    {
        if (GlobalDefine.gameMode == GameMode.SINGLE) {
            int tutorialCount = Record.GetTutorialCount();

            if (tutorialCount == 0) {
                return 5;
            } else if (tutorialCount == 1) {
                return 7;
            } else if (tutorialCount >= 2 && tutorialCount < 7) {
                return 20;
            } else if (GlobalDefine.difficulty == SingleGameDifficulty.EASY) {
                return 20;
            } else if (GlobalDefine.difficulty == SingleGameDifficulty.NORMAL) {
                return 25;
            } else {
                return 30;
            }
        } else if (GlobalDefine.gameMode == GameMode.AI || GlobalDefine.gameMode == GameMode.LEVEL) {

            // AI and LEVEL modes count by board size: 6x6 gives 20, 7x7 gives 25, and any other
            // size gives 30.
            if (GlobalDefine.difficultyAI == AIGameDifficulty._6x6) {
                return 20;
            }
            else if (GlobalDefine.difficultyAI == AIGameDifficulty._7x7) {
                return 25;
            } else {
                return 30;
            }
        } else {
            return 30;
        }
    }

    void Update()
    {
        if (guideEnable) {
            currTime += Time.deltaTime;

            // After checkTime of 5 s the guide closes by itself.
            if (currTime > checkTime) {
                DisableObject();
            }
        }
    }

    void DisableObject()
    {
        // Resetting guideEnable and currTime lets the guide count from zero the next time it is
        // enabled.
        guideEnable = false;
        currTime = 0;
        gameObject.SetActive(false);

        SingletonDestroy<GameManager>.Instance.PlayGame();
    }

    public void OnClickDisable()
    {
        DisableObject();
    }

}
