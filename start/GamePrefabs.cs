// The Game scene's prefabs, built in code: just the components, children and wiring their scripts use.
using UnityEngine;

public static class GamePrefabs
{
	/// <summary>
	/// Each prefab is built and then registered under its Prefabs/ path. GameScene.Register calls
	/// this before it registers the scene builder.
	/// </summary>
	public static void Register()
	{
		BlockPrefab("BlockEmpty", Block.BLOCK_TYPE.EMPTY, 0, "num_e01");
		BlockPrefab("BlockInput", Block.BLOCK_TYPE.INPUT, 0, "num_i01");
		BlockPrefab("BlockWall", Block.BLOCK_TYPE.WALL, 0, "num_c02");
		// Builds nine number blocks. For example, n = 4 gives "Block4" with number 4 and sprite
		// "num_4a01".
		for (int n = 1; n <= 9; n++) BlockPrefab("Block" + n, Block.BLOCK_TYPE.NUMBER, n, "num_" + n + "a01");

		// stop guide: a tap on it stops the block there
		GameObject go = Build.Prefab("Prefabs/StopGuide");
		UISprite guide = Build.Add<UISprite>(go);
		guide.spriteName = "stop_guide";
		guide.depth = 3;
		Build.Add<ItemStop>(go);
		// The collider is one cell wide and high, so a tap lands on the cell the guide covers.
		Build.Collider(go, GlobalDefine.blockSize, GlobalDefine.blockSize);
		Build.Register("Prefabs/StopGuide", go);

		go = Build.Prefab("Prefabs/UseItem");
		// The icon is a child sprite that starts as "skill_1"; UseItem receives it as its icon.
		Build.Add<UseItem>(go).icon = Build.Sprite(go, "Icon", "skill_1");
		Build.Register("Prefabs/UseItem", go);

		// Both sweeps cover 100 units, from -50 to +50: along x for SpecularHor and along y for
		// SpecularVer.
		SpecularPrefab("SpecularHor", new Vector3(-50f, 0f, 0f), new Vector3(50f, 0f, 0f));
		SpecularPrefab("SpecularVer", new Vector3(0f, -50f, 0f), new Vector3(0f, 50f, 0f));
		ScoreCheckPrefab();
		PutNumberPrefab();

		// give-up effect: ScreenEffect waits ts.duration
		go = Build.Prefab("Prefabs/ScreenEffect");
		Build.Add<UISprite>(go).spriteName = "screen_effect";
		ScreenEffect screen = Build.Add<ScreenEffect>(go);
		screen.ts = Build.Add<TweenScale>(go);
		// Grows from half size. The tween's to value keeps its default, and ScreenEffect times
		// itself from the 1 s duration.
		screen.ts.from = new Vector3(0.5f, 0.5f, 1f);
		screen.ts.duration = 1f;
		Build.Register("Prefabs/ScreenEffect", go);

		TopScorePrefab();
		ItemProgressPrefab();

		go = Build.Prefab("Prefabs/Lock");
		LockButtonPlay lockPlay = Build.Add<LockButtonPlay>(go);
		lockPlay.sprite = Build.Add<UISprite>(go);
		lockPlay.sprite.spriteName = "lock_01";
		Build.Register("Prefabs/Lock", go);

		// x2 badge and its effect (the names ColorManager.dicSpriteName maps for orange)
		go = Build.Prefab("Prefabs/ItemX2");
		Build.Add<UISprite>(go).spriteName = "itemx2_a";
		Build.Register("Prefabs/ItemX2", go);
		go = Build.Prefab("Prefabs/ItemX2Effect");
		Build.Add<UISprite>(go).spriteName = "itemx2_effect_a";
		Build.Sprite(go, "Glow", "itemx2_effect_glow");
		Build.Register("Prefabs/ItemX2Effect", go);

		go = Build.Prefab("Prefabs/DoubleItem");
		DoubleItem doubleItem = Build.Add<DoubleItem>(go);
		// Only the background, the two buttons and the label are handed to DoubleItem for team
		// colouring.
		doubleItem.teamSprites = new UISprite[] { Build.Sprite(go, "Background", "popup_a") };
		doubleItem.teamButtons = new UIButton[] {
			Build.Button(go, "Buy", "buy_a1", doubleItem, "OnClickDoubleItem", 0f, -100f),
			Build.Button(go, "Close", "close_a1", doubleItem, "OnClickClose", 200f, 200f) };
		doubleItem.teamWidgets = new UIWidget[] { Build.Label(go, "Text", "x2", 0f, 50f) };
		Build.Register("Prefabs/DoubleItem", go);
	}

	// a board cell: sprite, Block, move tween, collider, tap and press handlers, a shadow
	static void BlockPrefab(string name, Block.BLOCK_TYPE type, int number, string spriteName)
	{
		GameObject go = Build.Prefab("Prefabs/" + name);
		UISprite sprite = Build.Add<UISprite>(go);
		sprite.spriteName = spriteName;
		// Depth 2 draws the number above its shadow, which is given depth 1 below.
		sprite.depth = 2;
		Block block = Build.Add<Block>(go);
		block.blockType = type;
		block.number = number;
		block.shadow = Build.Sprite(go, "shadow", "num_shadow");
		block.shadow.depth = 1;
		// The shadow's tween starts disabled so it does not move when the block spawns.
		Build.Add<TweenPosition>(block.shadow.gameObject).enabled = false;
		// The block's own move tween is also disabled until a move plays it.
		Build.Add<TweenPosition>(go).enabled = false;
		Build.Collider(go, GlobalDefine.blockSize, GlobalDefine.blockSize);
		UIEventTrigger trigger = Build.Add<UIEventTrigger>(go);
		// Taps and presses are routed by method name to Block, so the names must match Block's
		// public methods.
		trigger.onClick.Add(new EventDelegate(block, "OnClickBlock"));
		trigger.onPress.Add(new EventDelegate(block, "OnPressBlock"));
		Build.Register("Prefabs/" + name, go);
	}

	// a light sweeping over a scored block; its tween's end removes it
	static void SpecularPrefab(string name, Vector3 from, Vector3 to)
	{
		GameObject go = Build.Prefab("Prefabs/" + name);
		SpecularEffect specular = Build.Add<SpecularEffect>(go);
		UISprite light = Build.Sprite(go, "Light", "specular");
		light.depth = 5;
		specular.tp = Build.Add<TweenPosition>(light.gameObject);
		// Disabled, so the sweep waits until its script starts it.
		specular.tp.enabled = false;
		specular.tp.from = from;
		specular.tp.to = to;
		specular.tp.duration = 0.5f;
		// When the sweep finishes, DestroyGameObject removes the whole effect.
		specular.tp.onFinished.Add(new EventDelegate(specular, "DestroyGameObject"));
		Build.Register("Prefabs/" + name, go);
	}

	// the score popup: slides in at spawn, its tween's end starts the rest
	static void ScoreCheckPrefab()
	{
		GameObject go = Build.Prefab("Prefabs/ScoreCheck");
		ScoreCheck sc = Build.Add<ScoreCheck>(go);
		// There are three background textures and three shadow sprites, all hidden, with index i
		// matching between them.
		sc.backgrounds = new GameObject[3];
		sc.shadows = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			sc.backgrounds[i] = Build.Texture(go, "Background" + i).gameObject;
			sc.backgrounds[i].SetActive(false);
			sc.shadows[i] = Build.Sprite(go, "Shadow" + i, "score_shadow" + i).gameObject;
			sc.shadows[i].SetActive(false);
		}
		sc.defaultShadow = Build.Sprite(go, "DefaultShadow", "score_shadow").gameObject;
		sc.background = Build.Sprite(go, "Background", "score_a1");
		sc.dot = Build.Sprite(go, "Dot", "score_a2");
		sc.score = Build.Label(go, "Score");
		sc.check = Build.Sprite(go, "Check", "check_00");
		sc.check.gameObject.SetActive(false);
		sc.star = Build.Texture(go, "Star").gameObject;
		sc.star.SetActive(false);
		sc.stars1_a = Stars("star1_a");
		sc.stars2_a = Stars("star2_a");
		sc.stars3_a = Stars("star3_a");
		sc.stars1_b = Stars("star1_b");
		sc.stars2_b = Stars("star2_b");
		sc.stars3_b = Stars("star3_b");
		// The go-out curve is linear, with keys (0,0) and (1,1).
		sc.gooutCurve = Build.Curve(0f, 0f, 1f, 1f);
		TweenPosition tp = Build.Add<TweenPosition>(go);
		// The popup starts 700 units to the left. Its to value stays at the zero default, so it
		// slides to its local origin in 0.3 s.
		tp.from = new Vector3(-700f, 0f, 0f);
		tp.duration = 0.3f;
		tp.onFinished.Add(new EventDelegate(sc, "OnTweenFinished"));
		Build.Register("Prefabs/ScoreCheck", go);
	}

	/// <summary>
	/// Returns three textures with suffixes _01 to _03. For example, "star1_a" gives star1_a_01,
	/// star1_a_02 and star1_a_03.
	/// </summary>
	static Texture2D[] Stars(string name)
	{
		return new Texture2D[] { Build.Tex(name + "_01"), Build.Tex(name + "_02"), Build.Tex(name + "_03") };
	}

	// a number placed on an input cell: the clip grows over it
	static void PutNumberPrefab()
	{
		GameObject go = Build.Prefab("Prefabs/PutNumberEffect");
		PutNumberEffect put = Build.Add<PutNumberEffect>(go);
		put.shadow = Build.Sprite(go, "Shadow", "num_shadow");
		put.number = Build.Sprite(go, "Number", "num_1a02");
		// Number2 sits under the Mask child's UIPanel, so that panel is what clips it.
		GameObject mask = Build.Child(go, "Mask");
		put.mask = Build.Add<UIPanel>(mask);
		put.number2 = Build.Sprite(mask, "Number2", "num_1a01");
		Build.Register("Prefabs/PutNumberEffect", go);
	}

	// the new high score: its tween ends (3.5 s) after the Start sequence (2.8 s) and removes it
	static void TopScorePrefab()
	{
		GameObject go = Build.Prefab("Prefabs/TopScoreEffect");
		TopScoreEffect top = Build.Add<TopScoreEffect>(go);
		top.parentBackground = Build.Child(go, "ParentBackground");
		top.backgrounds = new GameObject[3];
		top.shadows = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The backgrounds hang under ParentBackground, while the shadows stay directly under
			// the effect's root.
			top.backgrounds[i] = Build.Texture(top.parentBackground, "Background" + i).gameObject;
			top.backgrounds[i].SetActive(false);
			top.shadows[i] = Build.Sprite(go, "Shadow" + i, "topscore_shadow" + i).gameObject;
			top.shadows[i].SetActive(false);
		}
		top.defaultShadow = Build.Sprite(go, "DefaultShadow", "topscore_shadow").gameObject;
		top.teamSprites = new UISprite[] { Build.Sprite(go, "Title", "topscore_a") };
		top.topScore = Build.Label(go, "TopScore");
		top.teamWidgets = new UIWidget[] { top.topScore };
		top.star = Build.Texture(go, "Star").gameObject;
		top.star.SetActive(false);
		top.stars = Stars("topscore_star");
		// The panel on the root lets the TweenAlpha below fade every child widget together.
		Build.Add<UIPanel>(go);
		TweenAlpha fade = Build.Add<TweenAlpha>(go);
		fade.from = 1f;
		fade.to = 0f;
		fade.duration = 3.5f;
		// Read as (time, value) pairs, the curve stays at 0 until 85 % and then rises to 1. With
		// alpha going from 1 to 0, the effect stays opaque for 0.85 × 3.5 = 2.975 s and fades over
		// the last 0.525 s.
		fade.animationCurve = Build.Curve(0f, 0f, 0.85f, 0f, 1f, 1f);
		fade.onFinished.Add(new EventDelegate(top, "OnTweenEnd"));
		Build.Register("Prefabs/TopScoreEffect", go);
	}

	// the items' lock popup: progress toward the 30 games that unlock items
	static void ItemProgressPrefab()
	{
		GameObject go = Build.Prefab("Prefabs/ItemProgress");
		ItemProgress progress = Build.Add<ItemProgress>(go);
		progress.teamSprites = new UISprite[] { Build.Sprite(go, "Background", "popup_a") };
		progress.teamButtons = new UIButton[] { Build.Button(go, "Close", "close_a1", progress, "OnClickClose", 200f, 200f) };
		progress.teamWidgets = new UIWidget[] { Build.Label(go, "Text", "30", 0f, 50f) };
		// An empty array is used, not null.
		progress.teamTextures = new UITexture[0];
		GameObject bar = Build.Child(go, "Progress", 0f, -50f);
		// The bar sprite sits in the Progress child, 50 units below the centre, and
		// ItemProgressButton drives it.
		Build.Add<ItemProgressButton>(bar).progress = Build.Sprite(bar, "Bar", "progress_a");
		Build.Register("Prefabs/ItemProgress", go);
	}
}
