/*
 * Shows one score panel for the current player, slides it in, and once OnTweenFinished runs it
 * starts WaitAndGoOut to update both avatars for the score tier. For a non-duplicate score, Update
 * plays the check-mark frames and the layered backgrounds are tinted by player color. At 600 or
 * more the layers step up and back down while ShowStar cycles star textures. The panel then slides
 * back to where it started, fires endEvent and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ScoreCheck : MonoBehaviour {
	public UISprite background;
	public UISprite dot;
	public UISprite check;
	public UILabel score;
	public AnimationCurve gooutCurve;
	/// <summary>
	/// Seconds since the check animation began; it only advances while checkUpdate is true.
	/// </summary>
	float currTime = 0.0f;
	/// <summary>
	/// Set by WaitAndGoOut after its half-second pause; from then on Update drives the check sprite
	/// frames.
	/// </summary>
	bool checkUpdate = false;
	
	/// <summary>
	/// Seconds over which the twelve check frames, check_00 to check_11, play out.
	/// </summary>
	public float checkUpdateTime = 1f;
	
	[HideInInspector]
	public int _score = 111;
	
	[HideInInspector]
	public PlayerColor _color;
	
	[HideInInspector]
	public bool duplicate = false;
	
	[HideInInspector]
	public System.Action endEvent;
	
	public GameObject defaultShadow;
	public GameObject[] backgrounds;
	public GameObject[] shadows;
	public GameObject star;
	public Texture2D[] stars1_a;
	public Texture2D[] stars2_a;
	public Texture2D[] stars3_a;
	public Texture2D[] stars1_b;
	public Texture2D[] stars2_b;
	public Texture2D[] stars3_b;
	
	/// <summary>
	/// Keeps ShowStar's loop running; WaitAndGoOut clears it one second after starting ShowStar.
	/// </summary>
	bool isShowStar = false;
	
	// Use this for initialization
	void Start() {
		// On the red turn the slide starts from the panel's own position mirrored on x, so a panel
		// at x 300 enters from x -300.
		if (SingletonDestroy<GameManager>.Instance.currPlayer.turn == USER_TURN.RED) {
			TweenPosition tp = GetComponent<TweenPosition>();
			tp.from = transform.localPosition;
			tp.from.x *= -1;
		}
		score.text = _score.ToString();
		
		if (duplicate) {
			Singleton<SoundManager>.Instance.PlaySound ("duplicate_score");
		}
		
		// A duplicate panel gets the gray score_c sprites and shows its check at once; orange gets
		// the score_b sprites; any other color keeps the sprites set on the objects.
		if (duplicate) {
			background.spriteName = "score_c1";
			dot.spriteName = "score_c2";
			check.spriteName = "score_c3";
			score.color = GlobalDefine.grayColor;
			check.gameObject.SetActive(true);
		} else if (_color == PlayerColor.ORANGE){
			background.spriteName = "score_b1";
			dot.spriteName = "score_b2";
			score.color = GlobalDefine.orangeColor;
		}
	}
			
	/// <summary>
	/// WaitAndGoOut reuses this same TweenPosition in reverse for the exit.
	/// </summary>
	public void OnTweenFinished() {
		StartCoroutine (WaitAndGoOut ());
	}
	
	void Update() {
		if (checkUpdate) {
			currTime += Time.deltaTime;
		
			// Maps elapsed time to frame 0 to 11: with checkUpdateTime 1, at 0.5 s value is 6,
			// giving check_06; past the full time it stays on check_11.
			float value = currTime / checkUpdateTime;
		
			value *= 12;
			int valueInt = (int)value; 
			valueInt = Mathf.Min(valueInt, 11);
		
			check.spriteName = "check_" + string.Format("{0:D2}", valueInt);
		}
	}
	
	IEnumerator WaitAndGoOut() {
		// Tiers are 600 and up, 300 to 599, and below 300; for example 450 calls SetScore2 on the
		// current avatar and LoseScore2 on the opponent.
		if (!duplicate) {
			if (_score >= 600) {
				SingletonDestroy<GameManager>.Instance.currPlayer.avatar.SetScore1 ();
				SingletonDestroy<GameManager>.Instance.GetOpponentPlayer().avatar.LoseScore1 ();
			} else if (_score >= 300) {
				SingletonDestroy<GameManager>.Instance.currPlayer.avatar.SetScore2 ();
				SingletonDestroy<GameManager>.Instance.GetOpponentPlayer().avatar.LoseScore2 ();
			} else {
				SingletonDestroy<GameManager>.Instance.currPlayer.avatar.SetScore3 ();
				SingletonDestroy<GameManager>.Instance.GetOpponentPlayer().avatar.LoseScore3 ();
			}
			
			yield return new WaitForSeconds(0.5f);
			checkUpdate = true;
			
			check.gameObject.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySound ("check_score");
			
			// Orange fills layers 0 to 2 with blue tints, any other color with orange tints, so
			// these layers are colored before the 600+ steps reveal them.
			UITexture t;
			if (_color == PlayerColor.ORANGE) {
				t = backgrounds[0].GetComponent<UITexture>();
				t.color = new Color(85.0f / 255f, 201.0f / 255f, 242.0f / 255f, 255.0f / 255f);
				t = backgrounds[1].GetComponent<UITexture>();
				t.color = GlobalDefine.blueColor;
				t = backgrounds[2].GetComponent<UITexture>();
				t.color = new Color(26.0f / 255f, 117.0f / 255f, 184.0f / 255f, 255.0f / 255f);
			} else {
				t = backgrounds[2].GetComponent<UITexture>();
				t.color = new Color(216.0f / 255f, 58.0f / 255f, 9.0f / 255f, 255.0f / 255f);
				t = backgrounds[1].GetComponent<UITexture>();
				t.color = GlobalDefine.orangeColor;
				t = backgrounds[0].GetComponent<UITexture>();
				t.color = new Color(255.0f / 255f, 189.0f / 255f, 130.0f / 255f, 255.0f / 255f);
			}
				
			// Below 600 the panel just holds; otherwise layers and shadows step up every 0.2 s,
			// hold with the star for 1 s, then step back down every 0.1 s.
			if (_score < 600) {
				yield return new WaitForSeconds(0.75f);
			} else {
				yield return new WaitForSeconds(0.2f);
				defaultShadow.SetActive(false);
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
				
				StartCoroutine(ShowStar());
				yield return new WaitForSeconds(1.0f);
				
				// Stops ShowStar's loop; it notices within its 0.1 s wait and hides the star.
				isShowStar = false;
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
		} else {
			SingletonDestroy<GameManager>.Instance.currPlayer.avatar.DuplicateScore ();
			yield return new WaitForSeconds(1f);
		}
		
		TweenPosition tp = GetComponent<TweenPosition>();
		
		// The exit runs from the current position back to the entry start, using the go-out curve
		// over 0.2 s.
		tp.to = tp.from;
		tp.from = transform.localPosition;
		tp.animationCurve = gooutCurve;
		tp.duration = 0.2f;
		tp.ResetToBeginning();
		tp.PlayForward();
		
		yield return new WaitForSeconds(tp.duration);
		if (endEvent != null) {
			endEvent();
		}
		// Destroy takes effect at the end of the frame, so the StopAni calls below still run.
		Destroy(gameObject);
		SingletonDestroy<GameManager>.Instance.currPlayer.avatar.StopAni ();
		SingletonDestroy<GameManager>.Instance.GetOpponentPlayer().avatar.StopAni ();
	}
	
	IEnumerator ShowStar() {
		star.SetActive(true);
		UITexture tex = star.GetComponent<UITexture>();
		isShowStar = true;
		
		int index = 0;
		Texture2D[] textures = null;
		int width = 0;
		int height = 0;
		
		// 900 and up, 800 to 899 and 700 to 799 pick star sets 1, 2 and 3; 600 to 699 leaves
		// textures null, so the star stays transparent.
		if (_score >= 900) {
			textures = (_color == PlayerColor.ORANGE) ? stars1_a : stars1_b;
			width = 700;
			height = 870;
		} else if (_score >= 800) {
			textures = (_color == PlayerColor.ORANGE) ? stars2_a : stars2_b;
			width = 710;
			height = 560;
		} else if (_score >= 700) {
			textures = (_color == PlayerColor.ORANGE) ? stars3_a : stars3_b;
			width = 682;
			height = 476;
		} else {
			textures = null;
			width = 682;
			height = 476;
		}
		
		tex.width = width;
		tex.height = height;
		
		while (isShowStar) {
			if (textures != null) {
				tex.alpha = 1f;
				tex.mainTexture = textures[index];
				// Cycles through the first three textures, so each star array needs at least three
				// entries.
				index = (index + 1) % 3;
			} else {
				tex.alpha = 0f;
			}
			yield return new WaitForSeconds(0.1f);
		}
		star.SetActive(false);
	}
}
