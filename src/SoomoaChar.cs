/*
 * Shows a character's reactions by switching which eye and mouth objects are active, and tints its
 * own material copies by team color or a grey lose palette. Most face methods start from
 * SetDefault and then swap pieces; two score faces run a looping coroutine that StopAni ends.
 * After ResetTurn, Update counts time in play and shows short idle faces, but only while the
 * default face is up, as tracked by isDefault.
 */
using UnityEngine;
using System.Collections;

public class SoomoaChar : MonoBehaviour
{
    public PlayerColor playerColor;
    public bool isLose;
    public UITexture[] tex;
    public GameObject[] eye;
    public GameObject[] mouse;
    /// <summary>
    /// True while a score loop runs; StopAni clears it, and the loop then exits after its 0.2 s
    /// wait and restores the default face.
    /// </summary>
    private bool animating;
    Coroutine scoreAni;
    public bool isPlayMenu;
    public bool isOpponent;
    public Transform eyePos;
    Vector3 startEyePos;
    [HideInInspector]
    public bool startGame = false;
    [HideInInspector]
    public bool myTurn = false;
    /// <summary>
    /// Idle-face thresholds in seconds of currTime; each idle face that starts adds 20 to its
    /// threshold, and ResetTurn restores 10 and 20.
    /// </summary>
    float waitTime1 = 10f;
    float waitTime2 = 20f;
    float currTime;
    bool showWait1;
    bool showWait2;

    /// <summary>
    /// Set only by SetDefault; the idle faces start only while it is true.
    /// </summary>
    bool isDefault = true;

    void Awake()
    {
        if (eyePos != null) {
            startEyePos = eyePos.localPosition;
        }

        foreach (UITexture t in tex) {
            // Per-character material copies, so UpdateColor tints only this character and not
            // others sharing the material asset.
            t.material = MonoBehaviour.Instantiate(t.material);
        }
    }

    // The copies made in Awake go with this character.
    void OnDestroy()
    {
        foreach (UITexture t in tex) {
            Destroy(t.material);
        }
    }

    void OnEnable()
    {
        UpdateColor();
    }

    void Update()
    {
        // On the other side's turn the idle faces alternate: wait1 at 10 s (threshold becomes 30),
        // wait2 at 20 s (becomes 40), wait1 at 30 s, and so on every 10 s.
        if (startGame && !myTurn) {
            if (SingletonDestroy<GameManager>.Instance.gameState == GAME_STATE.PLAY) {
                currTime += Time.deltaTime;
                if (!showWait1 && currTime > waitTime1) {
                    SetWait1();
                } else if (!showWait2 && currTime > waitTime2) {
                    SetWait2();
                }
            }
        } else if (startGame && myTurn) {
            if (SingletonDestroy<GameManager>.Instance.gameState == GAME_STATE.PLAY) {
                currTime += Time.deltaTime;

                // On this side's turn only the third idle face shows: first at 20 s, then at 40 s,
                // so every 20 s.
                if (!showWait2 && currTime > waitTime2) {
                    SetWait3();
                }
            }
        }
    }

    public void ResetTurn(bool _myTurn)
    {
        // Restarts the idle timers from zero and clears any face, so the new turn starts at the
        // default face.
        startGame = true;
        myTurn = _myTurn;
        currTime = 0;
        showWait1 = false;
        showWait2 = false;
        waitTime1 = 10;
        waitTime2 = 20;

        SetDefault();
    }

    public void UpdateColor()
    {
        Color teamColor = GlobalDefine.blueColor;
        Color centerColor = Color.white;
        Color aroundColor = new Color(120/255f, 217/255f, 234/255f);

        // Outside the play menu the playerColor field decides; in it, an opponent follows
        // GetOpponentColor and any other character follows GlobalDefine.playerColor. Blue is the
        // default.
        if (!isPlayMenu) {
            if (playerColor == PlayerColor.ORANGE) {
                teamColor = GlobalDefine.orangeColor;
                centerColor = Color.white;
                aroundColor = new Color(1f, 188/255f, 143/255f);
            }
        } else if (isOpponent) {
            if (GlobalDefine.GetOpponentColor() == PlayerColor.ORANGE) {
                teamColor = GlobalDefine.orangeColor;
                centerColor = Color.white;
                aroundColor = new Color(1f, 188/255f, 143/255f);
            }
        } else {
            if (GlobalDefine.playerColor == PlayerColor.ORANGE) {
                teamColor = GlobalDefine.orangeColor;
                centerColor = Color.white;
                aroundColor = new Color(1f, 188 / 255f, 143 / 255f);
            }
        }

        // Grey overrides any team color chosen above.
        if (isLose) {
            teamColor = new Color(64 / 255f, 64 / 255f, 64 / 255f);
            centerColor = new Color(143 / 255f, 143 / 255f, 143 / 255f);
            aroundColor = new Color(88 / 255f, 88 / 255f, 90 / 255f);
        }

        foreach (UITexture t in tex) {
            t.material.SetColor("_r", teamColor);
            t.material.SetColor("_g", centerColor);
            t.material.SetColor("_b", aroundColor);
        }
    }

    public void SetFace1()
    {
    }

    public void SetFace2()
    {
    }

    public void Check()
    {
        SetDefault();
        mouse[0].SetActive(false);
        mouse[1].SetActive(true);
        isDefault = false;
    }

    public void Uncheck()
    {
        // No SetDefault here, so eyes from an earlier face stay; only the mouth returns to index
        // 0.
        mouse[0].SetActive(true);
        mouse[1].SetActive(false);
        isDefault = false;
    }

    public void Win()
    {
        SetDefault();
        eye[0].SetActive(false);
        eye[1].SetActive(true);
        mouse[0].SetActive(false);
        mouse[1].SetActive(true);
        isDefault = false;
    }

    public void Lose()
    {
        SetDefault();
        eye[0].SetActive(false);
        eye[2].SetActive(true);
        mouse[0].SetActive(false);
        mouse[2].SetActive(true);
        isDefault = false;
    }

    public void SetScore1()
    {
        // SetDefault clears any face left by an earlier call, so only this face's parts are shown,
        // and an earlier score loop is stopped, so only this one runs.
        SetDefault();
        if (scoreAni != null) {
            StopCoroutine(scoreAni);
        }
        scoreAni = StartCoroutine(SetScore1_1());
    }

    // 오픈, 클로즈 작별(보드가 blur되면서 자동으로 close되어있을 수 있으니 자연스러운 이미지를 위해서 조금 느리게 설정해준다.
    IEnumerator SetScore1_1()
    {
        isDefault = false;
        animating = true;

        eye[0].SetActive(false);
        eye[1].SetActive(true);
        mouse[0].SetActive(false);
        mouse[2].SetActive(true);

        int index = 0;
        while (animating) {
            yield return new WaitForSeconds(0.2f);
            if (animating) {
                // Alternates mouths 1 and 2. The first tick turns on mouth 2, which is already on,
                // so the visible switch to mouth 1 comes at 0.4 s.
                index = (index + 1) % 2;
                int other = (index + 1) % 2;
                mouse[index + 1].SetActive(true);
                mouse[other + 1].SetActive(false);
            }
        }

        // Reached only through StopAni; a StopCoroutine from a new SetScore call ends the loop
        // without this line.
        SetDefault();
    }

    public void SetScore2()
    {
        SetDefault();
        if (scoreAni != null) {
            StopCoroutine(scoreAni);
        }
        scoreAni = StartCoroutine(SetScore2_1());
    }

    IEnumerator SetScore2_1()
    {
        isDefault = false;
        animating = true;

        eye[0].SetActive(false);
        eye[7].SetActive(true);
        mouse[0].SetActive(false);
        mouse[1].SetActive(true);

        int index = 0;
        while (animating) {
            yield return new WaitForSeconds(0.2f);
            if (animating) {
                index = (index + 1) % 2;
                int other = (index + 1) % 2;
                // Here the pair is mouths 0 and 1: mouth 1 shows first and mouth 0 returns at 0.4
                // s.
                mouse[index].SetActive(true);
                mouse[other].SetActive(false);
            }
        }

        SetDefault();
    }

    public void SetScore3()
    {
        SetDefault();
        mouse[0].SetActive(false);
        mouse[1].SetActive(true);
        isDefault = false;
    }

    public void SetDefault()
    {
        // Index 0 is the neutral piece and all others are turned off; the indices used in this
        // class need at least 9 eyes and 11 mouths.
        eye[0].SetActive(true);
        mouse[0].SetActive(true);
        for (int i = 1; i < eye.Length; i++)
        {
            eye[i].SetActive(false);
        }
        for (int i = 1; i < mouse.Length; i++)
        {
            mouse[i].SetActive(false);
        }
        if (eyePos != null) {
            eyePos.localPosition = startEyePos;
        }
        
        isDefault = true;
    }

    public void StopAni()
    {
        // While a loop runs, only the flag is cleared and the loop restores the default after its
        // wait; otherwise the default face is set now.
        if (animating) {
            animating = false;
        } else {
            SetDefault();
        }
    }

    public void LoseScore1()
    {
        SetDefault();
        if (eyePos != null) {
            // The eyes drop 9 units below their starting local position.
            eyePos.localPosition = startEyePos + new Vector3(0, -9, 0);
        }
        eye[0].SetActive(false);
        eye[3].SetActive(true);
        mouse[0].SetActive(false);
        mouse[4].SetActive(true);
        isDefault = false;
    }

    public void LoseScore2()
    {
        SetDefault();
        if (eyePos != null) {
            eyePos.localPosition = startEyePos + new Vector3(0, -9, 0);
        }
        eye[0].SetActive(false);
        eye[1].SetActive(true);
        mouse[0].SetActive(false);
        mouse[8].SetActive(true);
        isDefault = false;
    }

    public void LoseScore3()
    {
        SetDefault();
        mouse[0].SetActive(false);
        mouse[9].SetActive(true);
        isDefault = false;
    }

    public void DuplicateScore()
    {
        // Without SetDefault, the lowered eyes and mouth 6 are laid over whatever face is showing.
        if (eyePos != null) {
            eyePos.localPosition = startEyePos + new Vector3(0, -9, 0);
        }
        mouse[0].SetActive(false);
        mouse[6].SetActive(true);
        isDefault = false;
    }

    void SetWait1()
    {
        // While another face is up nothing starts and showWait1 stays false, so Update retries
        // each frame until the default face returns.
        if (!isDefault) return;

        StartCoroutine(SetWait1_1());
    }

    IEnumerator SetWait1_1()
    {
        // The threshold moves before the 5 s wait so Update won't start this face again; 10
        // becomes 30.
        waitTime1 += 20;
        showWait1 = true;
        showWait2 = false;

        eye[0].SetActive(false);
        eye[5].SetActive(true);
        mouse[0].SetActive(false);
        mouse[5].SetActive(true);
        isDefault = false;

        yield return new WaitForSeconds(5f);

        // Only this idle face is reset: a face set during the 5 s cleared it and stays.
        if (!animating && eye[5].activeSelf) {
            SetDefault();
        }
    }

    void SetWait2()
    {
        if (!isDefault) return;

        StartCoroutine(SetWait2_1());
    }

    IEnumerator SetWait2_1()
    {
        waitTime2 += 20;
        showWait1 = false;
        showWait2 = true;

        eye[0].SetActive(false);
        eye[6].SetActive(true);
        mouse[0].SetActive(false);
        mouse[7].SetActive(true);
        isDefault = false;

        yield return new WaitForSeconds(5f);

        if (!animating && eye[6].activeSelf) {
            SetDefault();
        }
    }

    void SetWait3()
    {
        if (!isDefault) return;

        StartCoroutine(SetWait3_1());
    }

    IEnumerator SetWait3_1()
    {
        waitTime2 += 20;
        showWait1 = false;
        showWait2 = true;

        eye[0].SetActive(false);
        eye[8].SetActive(true);
        mouse[0].SetActive(false);
        mouse[10].SetActive(true);
        isDefault = false;

        yield return new WaitForSeconds(5f);

        if (!animating && eye[8].activeSelf) {
            SetDefault();
        }

        // Clearing showWait2 after the wait lets this face show again once currTime passes the
        // raised waitTime2.
        showWait2 = false;
    }

    public void Highscore()
    {
        SetDefault();
        eye[0].SetActive(false);
        eye[3].SetActive(true);
        mouse[0].SetActive(false);
        mouse[3].SetActive(true);
        isDefault = false;
    }

    public void ResultSingle()
    {
        SetDefault();
        mouse[0].SetActive(false);
        mouse[3].SetActive(true);
        isDefault = false;
    }
}
