/*
 * Plays a one-off high-score effect, and while it exists GameManager.waitingEffect stays true.
 * Start colors the team parts, picks blue or orange background shades and waits. It then reveals
 * three background layers in 0.2 s steps with a moving shadow, sparkles a star for 1.5 s, and
 * folds the layers back in 0.1 s steps. OnTweenEnd destroys the object and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class TopScoreEffect : MonoBehaviour
{
    public UISprite[] teamSprites;
    public UIWidget[] teamWidgets;
    public UILabel topScore;
    public GameObject star;
    public Texture2D[] stars;

    public GameObject defaultShadow;
    public GameObject[] backgrounds;
    public GameObject[] shadows;
    public GameObject parentBackground;

    void Awake()
    {
        // Set in Awake, before Start runs, so the flag is raised as soon as the object wakes.
        SingletonDestroy<GameManager>.Instance.waitingEffect = true;
    }

    IEnumerator Start()
    {
        ColorManager.UpdateSpriteColor(teamSprites, GlobalDefine.playerColor);
        ColorManager.UpdateWidgetColor(teamWidgets, GlobalDefine.playerColor);

        parentBackground.SetActive(false);

        // 시점이 다른면에서 돌려졌기 때문에 objectPool을 가져올 때 timescale을 0으로 두게 되면 실제로 object가 활성화 되지 않기 때문에
        // link되어있어서 start가 실행되지 않는 게 문제...
        // 어쩔 수 없이 1프레임 대기해준다. yield return null 을 해주어야지 1프레임 대기한다.
        // waitforseconds는 timescale을 따라가버림.
        {
            UITexture background;

            // Any color other than blue gets the orange shades; in both palettes index 0 is the
            // lightest and index 2 the darkest.
            if (GlobalDefine.playerColor == PlayerColor.BLUE) {
                background = backgrounds[0].GetComponent<UITexture>();
                background.color = new Color(85/255f, 201/255f, 242/255f);
                background = backgrounds[1].GetComponent<UITexture>();
                background.color = new Color(37 / 255f, 166 / 255f, 221 / 255f);
                background = backgrounds[2].GetComponent<UITexture>();
                background.color = new Color(26/255f, 117/255f, 184/255f);
            } else {
                background = backgrounds[2].GetComponent<UITexture>();
                background.color = new Color(234 / 255f, 59 / 255f, 31 / 255f);
                background = backgrounds[1].GetComponent<UITexture>();
                background.color = new Color(1, 125 / 255f, 97 / 255f);
                background = backgrounds[0].GetComponent<UITexture>();
                background.color = new Color(1, 189 / 255f, 157 / 255f);
            }

            yield return new WaitForSeconds(0.5f);
        }

        parentBackground.SetActive(true);

        // 한번 껌벅함.
        yield return new WaitForSeconds(0.2f);

        defaultShadow.SetActive(false);

        // Layers stack in the order 0, 1, 2, and the single active shadow moves along with the
        // newest layer.
        backgrounds[0].SetActive(true);
        shadows[0].SetActive(true);

        yield return new WaitForSeconds(0.2f);

        backgrounds[1].SetActive(true);
        shadows[0].SetActive(false);
        shadows[1].SetActive(true);

        yield return new WaitForSeconds(0.2f);

        backgrounds[2].SetActive(true);
        shadows[1].SetActive(false);
        shadows[2].SetActive(true);

        // The star runs on its own coroutine, so its 0.1 s frames continue through the 1.5 s hold.
        StartCoroutine(ShowStar());

        yield return new WaitForSeconds(1.5f);

        // The fold-back reverses the reveal: layer 2 goes first, and the shadow steps back to 1
        // and then to 0.
        star.SetActive(false);
        backgrounds[2].SetActive(false);
        shadows[1].SetActive(true);
        shadows[2].SetActive(false);

        yield return new WaitForSeconds(0.1f);

        backgrounds[1].SetActive(false);
        shadows[0].SetActive(true);
        shadows[1].SetActive(false);

        yield return new WaitForSeconds(0.1f);

        defaultShadow.SetActive(true);
        backgrounds[0].SetActive(false);
        shadows[0].SetActive(false);
    }

    void OnEnable()
    {
        topScore.text = Record.GetHighScore().ToString();
    }

    public void OnTweenEnd()
    {
        // tween만 1초가 넘으니까 여기서 destroy해도 괜찮을 거 같다.
        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so this line still runs.
        SingletonDestroy<GameManager>.Instance.waitingEffect = false;
    }

    IEnumerator ShowStar()
    {
        star.SetActive(true);

        UITexture tex = star.GetComponent<UITexture>();

        int index = 0;

        while (true) {
            tex.mainTexture = stars[index];
            // The star cycles through the first three textures, so stars needs at least three
            // entries.
            index = (index + 1) % 3;

            yield return new WaitForSeconds(0.1f);
        }
    }
}
