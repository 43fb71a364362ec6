/*
 * Starts the game from the menu with given stored preferences and checks menu behaviour through
 * the printed output, the stored values and the scene. The helpers read that output: Count counts
 * matches, After cuts out what one run of a command printed, and InGame looks for the game's root
 * object. Home presses back and waits, returning from a started game to the menu between plays.
 * The EU tests switch the current culture to de-DE and put it back in finally, so other tests keep
 * their culture.
 */
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
	const string Home = "key escape;wait 1;";

	static bool InGame()
	{
		return Host.Roots.Exists(r => r.name == "Game");
	}

	/// <summary>
	/// Splitting gives one more piece than there are matches: two matches give three pieces.
	/// </summary>
	static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	// what the n-th run of that command printed
	static string After(string output, string command, int n = 1)
	{
		// Each command is echoed as "> command" on its own line. Matching the trailing newline
		// skips longer commands that share the prefix, and each search starts just past the
		// previous hit. The block runs to the next echo, or to the end of the output.
		int i = -1;
		while (n-- > 0) i = output.IndexOf("> " + command + "\n", i + 1);
		int end = output.IndexOf("\n> ", i + 1);
		return output.Substring(i, (end < 0 ? output.Length : end) - i);
	}

	[Fact]
	public void FirstLaunchWithNoColourShowsTheStartWindowAndSinglePlayWaits()
	{
		// Calling Run without preferences means no colour is stored, so the start window shows and
		// Single stays on the menu.
		string output = Play.Run("show Main/AcceptUI;click Main/Single;wait 1");
		Assert.Contains("music play BGM.mp3", output);
		Assert.Contains("sign-in", output);
		Assert.Contains("StartWindow local=", output);
		Assert.DoesNotContain("ConsentWindow local=", output);
		Assert.False(InGame());
	}

	[Fact]
	public void PickingOrangeStoresItAndUnlocksSinglePlay()
	{
		string output = Play.Run("show Main/Single;click Main/AcceptUI/StartWindow/Orange;show Main/Single;show Main/AcceptUI");
		Assert.Contains("spriteName=\"single_c\"", output);
		Assert.Contains("spriteName=\"single_b\"", output);
		Assert.Contains("show: Main/AcceptUI is inactive", output);
		// The -1 default tells a stored value apart from a missing one.
		Assert.Equal((int)PlayerColor.ORANGE, Play.Pref(GlobalDefine.PLAYER_COLOR, -1));
		Assert.Equal(PlayerColor.ORANGE, GlobalDefine.playerColor);
	}

	[Fact]
	public void SinglePlayOpensGameFreeTheFirstTime()
	{
		string output = Play.Run("click Main/Single;wait 1;show Game/DifficultySelect", new object[] { GlobalDefine.PLAYER_COLOR, 1 });
		Assert.DoesNotContain("video shown", output);
		Assert.DoesNotContain("interstitial shown", output);
		Assert.Contains("DifficultySelect local=", output);
		Assert.Equal(GameMode.SINGLE, GlobalDefine.gameMode);
	}

	// (tutorial lessons, under 7 games, play without the network check)
	[Fact]
	public void OfflineAfterTheFirstPlayShowsTheNetworkPopup()
	{
		// The third argument runs offline. At 12 games the lessons are over, so the first Single
		// opens the game; after going home, the second shows the network popup instead of an ad.
		string output = Play.Run("click Main/Single;wait 1;" + Home + "click Main/Single;wait 1;show UINetworkStatus(Clone)",
			new object[] { GlobalDefine.PLAYER_COLOR, 1, GlobalDefine.TUTORIAL_COUNT, 12 }, "--offline");
		Assert.Contains("UINetworkStatus(Clone) local=", output);
		Assert.DoesNotContain("video shown", output);
		Assert.False(InGame());
	}

	[Fact]
	public void VSPlayOpensGameAtTwelveGames()
	{
		string output = Play.Run("show Main/VS;click Main/VS;wait 1", new object[] { GlobalDefine.PLAYER_COLOR, 0, GlobalDefine.TUTORIAL_COUNT, 12 });
		Assert.Contains("spriteName=\"vs_a\"", output);
		Assert.True(InGame());
		Assert.Equal(GameMode.VS, GlobalDefine.gameMode);
	}

	[Fact]
	public void AIPlayOpensGameAtTwelveGames()
	{
		string output = Play.Run("show Main/AI;click Main/AI;wait 1;show Game/DifficultySelectAI", new object[] { GlobalDefine.PLAYER_COLOR, 0, GlobalDefine.TUTORIAL_COUNT, 12 });
		Assert.Contains("spriteName=\"ai_a\"", output);
		Assert.Contains("DifficultySelectAI local=", output);
		Assert.Equal(GameMode.AI, GlobalDefine.gameMode);
	}

	[Fact]
	public void VSAndAIStayLockedAtElevenGames()
	{
		// At 11 games both clicks only play the button sound, twice in all, and no game opens.
		string output = Play.Run("show Main/VS;show Main/AI;click Main/VS;wait 1;click Main/AI;wait 1", new object[] { GlobalDefine.PLAYER_COLOR, 0, GlobalDefine.TUTORIAL_COUNT, 11 });
		Assert.Contains("spriteName=\"vs_c\"", output);
		Assert.Contains("spriteName=\"ai_c\"", output);
		Assert.Equal(2, Count(output, "sound button"));
		Assert.False(InGame());
	}

	[Fact]
	public void SettingsToggleMusicAndSoundAndTheBackKeyClosesHelpThenThePanel()
	{
		// Bgm twice pauses the music and then plays it again. The first Sound click mutes, so the
		// Info click is silent; the second restores sound for Help. The first escape closes the
		// Guide and the second closes Setting, without quitting.
		string output = Play.Run("click Main/Tabs/Setting;click Main/Setting/Bgm;click Main/Setting/Bgm;click Main/Setting/Sound;click Main/Info;" +
			"click Main/Setting/Sound;click Main/Setting/Help;show Main/Setting/Guide;key escape;show Main/Setting;key escape;show Main/Setting",
			new object[] { GlobalDefine.PLAYER_COLOR, 0 });
		int pause = output.IndexOf("music pause BGM.mp3");
		Assert.True(pause > 0 && output.IndexOf("music play BGM.mp3", pause) > pause);
		Assert.DoesNotContain("sound button", After(output, "click Main/Info"));
		Assert.Contains("sound button", After(output, "click Main/Setting/Help"));
		Assert.Contains("Guide local=", output);
		Assert.Contains("Setting local=", After(output, "show Main/Setting"));
		Assert.Contains("show: Main/Setting is inactive", After(output, "show Main/Setting", 2));
		Assert.False(Host.Quit);
		// Two Sound toggles leave SOUND_FORMAT at 1.
		Assert.Equal(1, Play.Pref(GlobalDefine.SOUND_FORMAT));
	}

	[Fact]
	public void TabsAndNoticesOpen()
	{
		string output = Play.Run("click Main/Tabs/History;show Main/History;click Main/Tabs/Google;show Main/GoogleUI;click Main/Tabs/Option;" +
			"click Main/Underconstruct/Close;show Main/Underconstruct;click Main/Multiplay;show UIConstruction(Clone);click UIConstruction(Clone)/Close;click Main/Info",
			new object[] { GlobalDefine.PLAYER_COLOR, 1 });
		Assert.Contains("History local=", output);
		Assert.Contains("GoogleUI local=", output);
		Assert.Contains("show: Main/Underconstruct is inactive", output);
		Assert.Contains("UIConstruction(Clone) local=", output);
		Assert.Contains("sound button", After(output, "click Main/Info"));
		Assert.Equal("tab_history_b2", Host.Roots.Find(r => r.name == "Main").GetComponent<Main>().optionButtons[0].sprite.spriteName);
		Assert.Null(GameObject.FindObjectOfType<UnableSkill>());
	}

	[Fact]
	public void NoAdsBuyIsAnsweredUnpaidAndChangesNothing()
	{
		string output = Play.Run("click Main/NoAds;click Main/NoAds(Clone)/Buy;show Main/NoAds(Clone)", new object[] { GlobalDefine.PLAYER_COLOR, 1 });
		Assert.Contains("purchase asked: no_ads", output);
		Assert.Contains("OnPurchaseFailed", output);
		Assert.Contains("NoAds(Clone) local=", After(output, "show Main/NoAds(Clone)"));
		Assert.Equal(0, Play.Pref(GlobalDefine.NO_ADS));
	}

	[Fact]
	public void AnApprovedNoAdsBuyIsKeptAndHidesTheBanner()
	{
		Play.Run("click Main/NoAds", new object[] { GlobalDefine.PLAYER_COLOR, 1 });
		StringBuilder log = new StringBuilder();
		// Output is captured only after Run, so only lines from the purchases below are checked.
		Host.Output = line => log.AppendLine(line);
		UnityPurchasing.approvePurchases = true;
		GameObject.FindObjectOfType<NoAds>().OnClickNoAds();
		IAPManager.Instance.BuyDoubleItem();
		// One frame lets the purchase results take effect.
		Host.Frame();
		Assert.Contains("banner hidden", log.ToString());
		Assert.Null(GameObject.FindObjectOfType<NoAds>());
		// Loading a save after the purchases must leave NO_ADS and DOUBLE_ITEM stored as 1.
		SaveLoad.Load(new byte[40]);
		Assert.Equal(1, Play.Pref(GlobalDefine.NO_ADS));
		Assert.Equal(1, Play.Pref(GlobalDefine.DOUBLE_ITEM));
		Assert.Equal(0, Play.Pref(GlobalDefine.PLAYER_COLOR, -1));
	}

	[Fact]
	public void StoreAndPrivacyLinksOpenTheirPages()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under de-DE the privacy button leads to the consent window, and its Privacy link opens
		// the privacy page.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			string output = Play.Run("click Main/Store;click Main/AcceptUI/StartWindow/Orange;click Main/Tabs/Setting;click Main/Setting/PrivacyPolicy;click Main/AcceptUI/ConsentWindow/Privacy",
				new object[] { GlobalDefine.PLAYER_COLOR, 1 });
			Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", After(output, "click Main/Store"));
			Assert.Contains("OpenURL: " + GlobalDefine.privacypolicy_page, After(output, "click Main/AcceptUI/ConsentWindow/Privacy"));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void InTheEUTheConsentWindowOpensFromTheSettingsAndYesReturnsToTheStartWindow()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			string output = Play.Run("show Main/AcceptUI/StartWindow;click Main/AcceptUI/StartWindow/Blue;click Main/Tabs/Setting;click Main/Setting/PrivacyPolicy;" +
				"show Main/AcceptUI/ConsentWindow;click Main/AcceptUI/ConsentWindow/Yes;wait 0.5;show Main/AcceptUI/StartWindow",
				new object[] { GlobalDefine.PLAYER_COLOR, 1 });
			// The de-DE culture makes isEU true, and no sign-in is printed.
			Assert.True(GlobalDefine.isEU);
			Assert.DoesNotContain("sign-in", output);
			Assert.Contains("StartWindow local=", After(output, "show Main/AcceptUI/StartWindow"));
			Assert.Contains("ConsentWindow local=", output);
			Assert.Contains("StartWindow local=", After(output, "show Main/AcceptUI/StartWindow", 2));
			Assert.Equal(0, Play.Pref(GlobalDefine.PLAYER_COLOR, -1));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void RecordsPersistAndTheSaveLayoutIsRestored()
	{
		Play.Run("", new object[] { GlobalDefine.WIN_COUNT, 3 });
		Main main = GameObject.FindObjectOfType<Main>();
		// Main's private TestLoad coroutine is started through reflection, and 1.1 seconds pass.
		// The stored values show its effect, while WIN_COUNT 3 is unchanged.
		main.StartCoroutine((System.Collections.IEnumerator)typeof(Main).GetMethod("TestLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null));
		Host.Run(1.1f);
		Assert.Equal(900, Play.Pref(GlobalDefine.HIGH_SCORE));
		Assert.Equal(3, Play.Pref(GlobalDefine.WIN_COUNT));
		Assert.Equal(6, Play.Pref(GlobalDefine.TUTORIAL_COUNT));
		Assert.Equal(1, Play.Pref(GlobalDefine.PLAYER_COLOR, -1));
		Assert.Equal(0, Play.Pref(GlobalDefine.NO_ADS, -1));
	}

	[Fact]
	public void StoredMusicAndSoundSettingsAreHonoured()
	{
		// With BGM_FORMAT and SOUND_FORMAT both stored as 0, no music line appears at all, and
		// Info stays silent until Sound is switched back on.
		string output = Play.Run("click Main/Info;click Main/Tabs/Setting;click Main/Setting/Sound;click Main/Info", new object[] { GlobalDefine.PLAYER_COLOR, 1, GlobalDefine.BGM_FORMAT, 0, GlobalDefine.SOUND_FORMAT, 0 });
		Assert.DoesNotContain("music", output);
		Assert.DoesNotContain("sound button", After(output, "click Main/Info"));
		Assert.Contains("sound button", After(output, "click Main/Info", 2));
	}

	[Fact]
	public void BannerIsHiddenAtLaunchAndNotShownWithNoAds()
	{
		string output = Play.Run("click Main/Single;wait 1;" + Home + "click Main/Single;wait 1", new object[] { GlobalDefine.PLAYER_COLOR, 1, GlobalDefine.NO_ADS, 1 });
		// Only the start-up text before the first echoed command is searched.
		Assert.Contains("banner hidden", output.Substring(0, output.IndexOf("> ")));
		Assert.DoesNotContain("banner shown", output);
		Assert.DoesNotContain("video shown", output);
		Assert.True(InGame());
	}

	[Fact]
	public void PlayAdsAlternateVideoThenInterstitial()
	{
		string play = "click Main/Single;wait 1;";
		// Across four plays from the menu, the first is free, then come a video, an interstitial
		// and a video again. Every play shows the banner.
		string output = Play.Run(play + Home + play + Home + play + Home + play, new object[] { GlobalDefine.PLAYER_COLOR, 1 });
		Assert.DoesNotContain("shown:", After(output, "click Main/Single", 1));
		Assert.Contains("video shown: video", After(output, "click Main/Single", 2));
		Assert.Contains("interstitial shown", After(output, "click Main/Single", 3));
		Assert.Contains("video shown: video", After(output, "click Main/Single", 4));
		Assert.Equal(4, Count(output, "banner shown"));
		Assert.True(InGame());
	}

	[Fact]
	public void LogViewerShowsTheLastTenLinesAndTheSpinnerAndSparklesTurn()
	{
		// Eight Info clicks fill the log. The viewer keeps the last ten lines, with the login
		// failure second and a button sound last.
		Play.Run("click Main/Info;click Main/Info;click Main/Info;click Main/Info;click Main/Info;click Main/Info;click Main/Info;click Main/Info", new object[] { GlobalDefine.PLAYER_COLOR, 1 });
		string[] lines = GameObject.FindObjectOfType<LogViewer>().label.text.TrimEnd('\n').Split('\n');
		Assert.Equal(10, lines.Length);
		Assert.Equal("Social login failed", lines[1]);
		Assert.Equal("sound button", lines[9]);
		GameObject loading = SocialAPI._myObject.loading;
		loading.SetActive(true);
		Host.Run(0.5f);
		Assert.Equal(90f, loading.GetComponent<Loading>().tex.transform.localRotation.eulerAngles.z);
		UISprite star = GameObject.FindObjectOfType<Sparkle>().sprite;
		UITexture starTex = GameObject.FindObjectOfType<SparkleTex>().tex;
		string[] frames = { star.spriteName, starTex.mainTexture.name };
		// A tenth of a second moves both sparkles to another frame.
		Host.Run(0.1f);
		Assert.StartsWith("star_rb0", star.spriteName);
		Assert.NotEqual(frames[0], star.spriteName);
		Assert.NotEqual(frames[1], starTex.mainTexture.name);
	}

	[Fact]
	public void BackKeyOnTheMenuQuits()
	{
		string output = Play.Run("show Main;key escape;show Main", new object[] { GlobalDefine.PLAYER_COLOR, 0 });
		Assert.Contains("Single local=", output);
		// The back key on the menu prints "On Exit" last and sets Host.Quit.
		Assert.EndsWith("On Exit", output.Trim());
		Assert.True(Host.Quit);
	}

	[Fact]
	public void PlayerNetworkSendsAndReadsNoState()
	{
		Play.Run("");
		PlayerNetwork network = new GameObject("Net").AddComponent<PlayerNetwork>();
		NetworkWriter writer = new NetworkWriter();
		// OnSerialize returns false and writes nothing, and OnDeserialize reads none of the four
		// bytes it is given.
		Assert.False(network.OnSerialize(writer, true));
		Assert.Equal(0, writer.Position);
		NetworkReader reader = new NetworkReader(new byte[] { 1, 0, 0, 0 });
		network.OnDeserialize(reader, true);
		Assert.Equal(0, reader.Position);
	}
}
