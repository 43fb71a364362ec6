// The menu scene "Main" and its prefabs, built in code as the editor would hold them.
using UnityEngine;

public static class MainScene
{
	public static void Register()
	{
		// Only the scene builder is registered here, while the NoAds and notice prefabs are built
		// right away.
		Host.RegisterScene("Main", BuildScene);
		BuildNoAds();
		Notice("Prefabs/UIConstruction", "Under construction");
		Notice("Prefabs/UINetworkStatus", "Check the network connection");
		Notice("Prefabs/UIRestoreSuccessfully", "Purchases restored");
	}

	static void BuildScene()
	{
		// BuildKept runs first. On a later load of "Main" it skips the persistent objects still
		// alive, and only the menu is rebuilt.
		BuildKept();
		BuildMain();
	}

	// the objects that live across scenes, made only when not alive yet
	static void BuildKept()
	{
		GameObject go;
		// FindObjectOfType looks only at active objects; Keep activates every object it keeps, so
		// these checks find them.
		if (Object.FindObjectOfType<LogViewer>() == null) {
			go = Build.Root("LogViewer");
			Build.Add<LogViewer>(go).label = Build.Label(go, "Label", "", 0, 600);
			Keep(go);
		}
		if (Object.FindObjectOfType<SocialAPI>() == null) {
			go = Build.Root("SocialAPI");
			SocialAPI social = Build.Add<SocialAPI>(go);
			social.loading = Build.Child(go, "Loading");
			Build.Add<Loading>(social.loading).tex = Build.Texture(social.loading, "Spinner");
			social.loading.SetActive(false);
			Keep(go);
		}
		if (Object.FindObjectOfType<IRVManager>() == null) {
			go = Build.Root("IRVManager");
			InternetReachabilityVerifier irv = Build.Add<InternetReachabilityVerifier>(go);
			// The reachability verifier is added to the same object, and IRVManager gets a
			// reference to it.
			Build.Add<IRVManager>(go).irv = irv;
			Keep(go);
		}
		if (Object.FindObjectOfType<IAPManager>() == null) {
			go = Build.Root("IAPManager");
			Build.Add<IAPManager>(go);
			Keep(go);
		}
		if (Object.FindObjectOfType<UnityAdsInitializer>() == null) {
			go = Build.Root("UnityAdsInitializer");
			Build.Add<UnityAdsInitializer>(go);
			Keep(go);
		}
		// its Start requests the banner at launch
		if (Object.FindObjectOfType<GoogleAdsManager>() == null) {
			go = Build.Root("GoogleAdsManager");
			Build.Add<GoogleAdsManager>(go);
			Keep(go);
		}
	}

	static void Keep(GameObject go)
	{
		// Marks the object to survive scene loads, then activates it.
		Object.DontDestroyOnLoad(go);
		go.SetActive(true);
	}

	static void BuildMain()
	{
		GameObject root = Build.Root("Main");
		Main main = Build.Add<Main>(root);
		main.teamSprites = new UISprite[] { Build.Sprite(root, "Bg", "main_bg_a") };
		main.login = Build.Label(root, "Login", "", 0, 560);
		// The title's sparkles: a team-coloured star sprite and a star texture, both animated.
		Sparkle sparkle = Build.Add<Sparkle>(Build.Child(root, "Sparkle", -150, 400));
		sparkle.sprite = Build.Sprite(sparkle.gameObject, "Star", "star_ra01");
		SparkleTex sparkleTex = Build.Add<SparkleTex>(Build.Child(root, "SparkleTex", 150, 400));
		sparkleTex.tex = Build.Texture(sparkleTex.gameObject, "Star");
		// SparkleTex is given three textures, sparkle_01 to sparkle_03.
		sparkleTex.textures = new Texture2D[] { Build.Tex("sparkle_01"), Build.Tex("sparkle_02"), Build.Tex("sparkle_03") };
		main.teamWidgets = new UIWidget[] { main.login };
		main.findingGame = Build.Label(root, "FindingGame", "Finding a game").gameObject;
		main.findingGame.SetActive(false);
		main.clickCover = Build.Child(root, "ClickCover");
		// The cover spans the whole 720 by 1280 screen and starts inactive.
		Build.Collider(main.clickCover, 720, 1280);
		main.clickCover.SetActive(false);

		// play buttons
		UIButton single = Build.Button(root, "Single", "single_c", main, "OnClickSingle", 0, 200);
		UIButton vs = Build.Button(root, "VS", "vs_c", main, "OnClickVS", 0, 50);
		UIButton ai = Build.Button(root, "AI", "ai_c", main, "OnClickAI", 0, -100);
		UIButton multi = Build.Button(root, "Multiplay", "multi_a", main, "OnClickMultiplay", 0, -250);
		// Single gets both a PlayButton and a LockButton. VS and AI get only a LockButton, and
		// Multiplay gets neither.
		main.singlePlayButton = Build.Add<PlayButton>(single.gameObject);
		// Each lock takes a sprite-name prefix such as "single_" rather than a full name.
		main.singlePlayLockButton = Lock(single, "single_");
		main.lockButtons = new LockButton[] { Lock(vs, "vs_"), Lock(ai, "ai_") };
		// playButtons keeps the on-screen order from top to bottom: single, vs, ai, multi.
		main.playButtons = new Transform[] { single.transform, vs.transform, ai.transform, multi.transform };
		main.teamButtons = new UIButton[] { multi,
			Build.Button(root, "Info", "info_a", main, "OnClickInfo", -250, 560),
			Build.Button(root, "Store", "store_a", main, "OnClickStore", 250, 560),
			Build.Button(root, "NoAds", "noads_a", main, "OnClickAds", 250, 440) };

		// tabs: history, google, option, setting
		GameObject tabs = Build.Child(root, "Tabs", 0, -560);
		// The tabs are 180 units apart, at x -270, -90, 90 and 270.
		main.optionButtons = new OptionButton[] {
			Tab(tabs, "History", "tab_history_", main, "OnClickHistory", -270),
			Tab(tabs, "Google", "tab_google_", main, "OnClickGoogle", -90),
			Tab(tabs, "Option", "tab_option_", main, "OnClickOption", 90),
			Tab(tabs, "Setting", "tab_setting_", main, "OnClickSetting", 270) };
		// Index 2 is the Option tab.
		main.optionSprite = main.optionButtons[2].sprite;

		main.underconstruct = Panel(root, "Underconstruct", "Under construction");
		Build.Button(main.underconstruct, "Close", "close_a", main, "OnClickUnderconstruct", 0, -150);
		main.history = Panel(root, "History", "History", false);
		main.googleUI = Panel(root, "GoogleUI", "Google", false);
		main.historyIOS = Panel(root, "HistoryIOS", "History", false);
		main.setting = BuildSetting(root, main);
		main.acceptUI = BuildAccept(root, main);
		root.SetActive(true);
	}

	static LockButton Lock(UIButton button, string spriteName)
	{
		LockButton lb = Build.Add<LockButton>(button.gameObject);
		lb.sprite = button.GetComponent<UISprite>();
		lb.button = button;
		lb.spriteName = spriteName;
		return lb;
	}

	static OptionButton Tab(GameObject parent, string name, string spriteName, MonoBehaviour target, string method, float x)
	{
		// The starting sprite is the prefix plus "a1". For example, "tab_history_" gives
		// "tab_history_a1".
		UIButton button = Build.Button(parent, name, spriteName + "a1", target, method, x);
		OptionButton tab = Build.Add<OptionButton>(button.gameObject);
		tab.sprite = button.GetComponent<UISprite>();
		tab.spriteName = spriteName;
		return tab;
	}

	// an inactive child popup with a title (child 0); a cover collider keeps taps from the menu below
	// (not on the history and google panels: nothing in the code closes them)
	static GameObject Panel(GameObject parent, string name, string title, bool cover = true)
	{
		GameObject go = Build.Child(parent, name);
		if (cover) Build.Collider(go, 720, 1280);
		// Nothing else adds a child before the title, so it is child 0.
		Build.Label(go, "Title", title, 0, 200);
		go.SetActive(false);
		return go;
	}

	static GameObject BuildSetting(GameObject root, Main main)
	{
		GameObject go = Panel(root, "Setting", "Settings");
		SettingUI setting = Build.Add<SettingUI>(go);
		// Index 3 is the Setting tab.
		setting.optionButton = main.optionButtons[3];
		setting.teamSprites = new UISprite[] { Build.Sprite(go, "Bg", "setting_bg_a") };
		// Child 0 is the title label that Panel made, and it is tinted with the team widgets.
		setting.teamWidgets = new UIWidget[] { go.transform.GetChild(0).GetComponent<UILabel>() };
		UIButton bgm = Build.Button(go, "Bgm", "setting_btn_a", setting, "OnClickBGM");
		UIButton sound = Build.Button(go, "Sound", "setting_btn_a", setting, "OnClickSound");
		UIButton help = Build.Button(go, "Help", "setting_btn_a", setting, "OnClickHelp");
		// Restore and privacy policy call Main, while the other buttons call SettingUI.
		UIButton restore = Build.Button(go, "Restore", "setting_btn_a", main, "OnClickRestore");
		UIButton privacy = Build.Button(go, "PrivacyPolicy", "accert_a", main, "ShowPrivacyPolicy");
		UIButton close = Build.Button(go, "Close", "close_a", setting, "OnClickClose", 250, 250);
		setting.teamButtons = new UIButton[] { bgm, sound, help, restore, privacy, close };
		setting.bgm = bgm.transform;
		setting.sound = sound.transform;
		setting.help = help.transform;
		setting.restore = restore.transform;
		setting.privacyPolicy = privacy.transform;
		setting.bgmSprite = Build.Sprite(bgm.gameObject, "Icon", "bgm_a1");
		setting.soundSprite = Build.Sprite(sound.gameObject, "Icon", "sound_a1");
		setting.helpSprite = Build.Sprite(help.gameObject, "Icon", "help_a1");
		// Only prefixes are stored, since the full sprite names add a suffix such as "a1".
		setting.bgmSpriteName = "bgm_";
		setting.soundSpriteName = "sound_";
		setting.helpSpriteName = "help_";

		// the help overlay: a tap anywhere closes it
		setting.guide = Build.Texture(go, "Guide");
		Build.Collider(setting.guide.gameObject, 720, 1280);
		// The guide covers the full screen, and a tap anywhere on it calls OnClickCloseHelp.
		EventDelegate.Add(Build.Add<UIButton>(setting.guide.gameObject).onClick, new EventDelegate(setting, "OnClickCloseHelp"));
		// The guide has two textures; the Guide texture starts hidden with neither assigned.
		setting.guide1 = Build.Tex("guide_a");
		setting.guide2 = Build.Tex("guide_b");
		setting.guide.gameObject.SetActive(false);
		return go;
	}

	static AcceptUI BuildAccept(GameObject root, Main main)
	{
		GameObject go = Panel(root, "AcceptUI", "Welcome");
		AcceptUI accept = Build.Add<AcceptUI>(go);
		accept.main = main;
		// The consent window and the team window are children of one panel, and both start active
		// inside it.
		accept.consentWindow = Build.Child(go, "ConsentWindow");
		Build.Label(accept.consentWindow, "Label", "Please accept the privacy policy", 0, 100);
		Build.Button(accept.consentWindow, "Privacy", "accert_a", accept, "OnClickPrivacy", -120, -100);
		Build.Button(accept.consentWindow, "Yes", "yes_a", accept, "OnClickYes", 120, -100);
		accept.startWindow = Build.Child(go, "StartWindow");
		Build.Label(accept.startWindow, "Label", "Choose your team", 0, 100);
		Build.Button(accept.startWindow, "Blue", "team_a", accept, "OnClickBlue", -120, -100);
		Build.Button(accept.startWindow, "Orange", "team_b", accept, "OnClickOrange", 120, -100);
		return accept;
	}

	// ---- prefabs ----

	static void BuildNoAds()
	{
		GameObject go = Build.Prefab("Prefabs/NoAds");
		// A full-screen collider keeps taps from reaching the menu behind the popup.
		Build.Collider(go, 720, 1280);
		NoAds noAds = Build.Add<NoAds>(go);
		noAds.teamSprites = new UISprite[] { Build.Sprite(go, "Bg", "popup_bg_a") };
		noAds.teamWidgets = new UIWidget[] { Build.Label(go, "Label", "Remove the ads", 0, 100) };
		noAds.teamButtons = new UIButton[] {
			Build.Button(go, "Buy", "buy_a", noAds, "OnClickNoAds", 0, -100),
			Build.Button(go, "Close", "close_a", noAds, "OnClickClose", 250, 250) };
		Build.Register("Prefabs/NoAds", go);
	}

	// a notice without a script of its own: it closes through UnableSkill
	static void Notice(string path, string text)
	{
		GameObject go = Build.Prefab(path);
		Build.Collider(go, 720, 1280);
		UnableSkill popup = Build.Add<UnableSkill>(go);
		UISprite bg = Build.Sprite(go, "Bg", "popup_bg_a");
		Build.Label(go, "Label", text);
		UIButton close = Build.Button(go, "Close", "close_a", popup, "OnClickClose", 0, -150);
		// The close button's sprite is tinted along with the background.
		popup.teamSprites = new UISprite[] { bg, close.GetComponent<UISprite>() };
		// An empty array, not null.
		popup.teamTextures = new UITexture[0];
		Build.Register(path, go);
	}
}
