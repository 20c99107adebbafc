using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world: the example's own prefabs and scenes, the main menu loaded.
public class JobTests : IDisposable {

	const string developerPage = "OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio";
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stdout = Console.Out;

	public JobTests() {
		Console.SetOut(log);
		Program.Boot();
	}

	public void Dispose() {
		Console.SetOut(stdout);
		Ad.I.ready = false;
	}

	static Loading_Manager Manager => Loading_Manager.instance;

	static bool Drawn(string text) => Engine.draws.Any(d => d.text == text);

	static bool[] LevelsOpen() => Engine.draws.Where(d => d.text.StartsWith(" ")).Select(d => d.enabled).ToArray();

	bool Logged(string line) => log.ToString().Contains(line);

	static void Play(int level) {
		Program.Run("level " + level);
		Program.Run("click Play");
		Program.Run("click " + level);
	}

	// A promo XML with games 1 to 3 and their thumbnails, in a temporary folder; its file:// URL.
	static string PromoXml() {
		string dir = Directory.CreateTempSubdirectory().FullName, xml = "<games>";
		for (int i = 1; i <= 3; i++) {
			File.WriteAllText(Path.Combine(dir, i + ".png"), "x");
			xml += $"<game id='{i}'><promoText>Game {i}</promoText><thumbURL>{new Uri(Path.Combine(dir, i + ".png"))}</thumbURL><Link>https://example.org/{i}</Link></game>";
		}
		File.WriteAllText(Path.Combine(dir, "promo.xml"), xml + "</games>");
		return new Uri(Path.Combine(dir, "promo.xml")).ToString();
	}

	class TestScreen : Menu {
		public override void OnGUI() {
			base.OnGUI();
			PlayButton(new Rect(0, 100, 100, 40));
			BackButton(new Rect(100, 100, 100, 40));
			MainMenuButton(new Rect(200, 100, 100, 40));
			RetryButton(new Rect(300, 100, 100, 40));
			MoreGamesButton(new Rect(400, 100, 100, 40));
			PlayStoreButton(new Rect(500, 100, 100, 40));
			QuitButton(new Rect(600, 100, 100, 40));
		}
	}

	static TestScreen AddScreen() => new GameObject("Screen").AddComponent<TestScreen>();

	[Fact]
	public void MainMenuOpensLevelSelectionMoreGamesAndQuits() {
		Assert.True(Drawn("Logo") && Drawn("Play") && Drawn("More Games") && Drawn("Quit"));
		Program.Run("click More Games");
		Assert.True(Logged("Analytics event: Button/MoreGamesClick/") && Logged(developerPage));
		Program.Run("click Play");
		Assert.True(Drawn(" 10") && !Drawn("Play"));
		Program.Run("click Back");
		Program.Run("click Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelSelectionLoadsOpenLevelsOnly() {
		Program.Run("level 2");
		Program.Run("click Play");
		Assert.Equal(new[] { true, true, false }, LevelsOpen().Take(3));
		Program.Run("click 3");
		Assert.Equal(0, Application.loadedLevel);
		Program.Run("click Back");
		Assert.True(Drawn("Play"));
		Program.Run("click Play");
		Program.Run("click 2");
		Assert.True(Logged("texture \"Loading\" at 0,0 800x480"));
		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.True(Logged("Analytics screen: Level 2"));
	}

	[Fact]
	public void OnlyLevelOneIsOpenWithoutProgress() {
		Program.Run("click Play");
		Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 9)), LevelsOpen());
	}

	[Fact]
	public void MuteIconTogglesSoundAndBackKeyLeavesThenQuits() {
		Program.Run("click 20 20");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Drawn("ButtonUnmute"));
		Program.Run("click 20 20");
		Assert.Equal(1, AudioListener.volume);
		Play(1);
		Program.Run("click More Games");
		Assert.True(Logged(developerPage));
		Manager.Load_Level(1, 1f);
		Program.Run("click 20 20");
		Program.Run("escape");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, Application.loadedLevel);
		Program.Run("wait 1.5");
		Program.Run("start");
		Program.Run("escape");
		Assert.Equal(0, Application.loadedLevel);
		Program.Run("escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuScreenFindsOrMakesMusicAndOffersItsButtons() {
		Play(1);
		UnityEngine.Object.Destroy(GameObject.Find("Music(Clone)"));
		TestScreen screen = AddScreen();
		Engine.Frame();
		Assert.Same(GameObject.Find("Music(Clone)"), screen.util.gameObject);
		Program.Run("click 450 120");
		Assert.True(Logged(developerPage));
		Program.Run("click 550 120");
		Assert.True(Logged("OpenURL: " + screen.playStoreLink));
		Program.Run("click 50 120");
		Assert.True(screen == null && Drawn(" 10"));
		AddScreen();
		Program.Run("click 150 120");
		Assert.True(Drawn("Play"));
		AddScreen();
		Program.Run("click 250 120");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		AddScreen();
		Program.Run("click 350 120");
		Assert.True(Manager.Loading_Screen.activeSelf);
		Assert.Equal("Retry", Manager.startLevelButton.text);
		AddScreen();
		Program.Run("click 650 120");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ClearedLevelStartsTheNextThroughTheLoadingScreen() {
		Play(2);
		Program.Run("cleared");
		Assert.True(Drawn("Cleared Level 2") && Drawn("Next Level") && Drawn("Main Menu") && Drawn("More Games"));
		Program.Run("click Next Level");
		Assert.True(Manager.Loading_Screen.activeSelf && !Drawn("Next Level"));
		Assert.Equal("Start next level", Manager.startLevelButton.text);
		Program.Run("wait 1.5");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Manager.Button_Screen.activeSelf);
		Program.Run("start");
		Assert.False(Manager.Loading_Screen.activeSelf || Manager.Button_Screen.activeSelf);
		Assert.True(Game.instance.playing);
	}

	[Fact]
	public void LastLevelClearedOffersTheMainMenuOnly() {
		Play(10);
		Program.Run("cleared");
		Assert.True(Drawn("Cleared All Levels") && !Drawn("Next Level"));
		Program.Run("click Main Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CrashRetriesTheSameLevel() {
		Play(1);
		Game played = Game.instance;
		Program.Run("crashed");
		Assert.True(Drawn("Crashed") && Drawn("Retry") && Drawn("Main Menu") && Drawn("More Games"));
		Program.Run("click Retry");
		Assert.Equal("Retry", Manager.startLevelButton.text);
		Program.Run("wait 1.5");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(played, Game.instance);
		Assert.True(Manager.Button_Screen.activeSelf);
		Program.Run("start");
		Program.Run("crashed");
		Program.Run("click Main Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LoadLevelHidesThePromoAndLoadsAfterTheDelay() {
		Manager.Load_Level(4, 1f, "Go");
		Assert.True(CrossPromoOldGUI.instance.hide);
		Program.Run("wait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Manager.Loading_Screen.activeSelf && !Manager.Button_Screen.activeSelf);
		Program.Run("wait 1");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("Go", Manager.startLevelButton.text);
		Program.Run("start");
		Assert.False(Manager.Loading_Screen.activeSelf || Manager.Button_Screen.activeSelf);
	}

	[Fact]
	public void StartButtonShowsAReadyInterstitialAfterAdLevelsPlays() {
		Ad.I.ready = true;
		Manager.Load_Level(1, 1f);
		Program.Run("wait 1.5");
		Program.Run("start");
		Assert.False(Manager.Black_Screen.activeSelf || Logged("Interstitial shown"));
		Manager.Load_Level(2, 1f);
		Program.Run("wait 1.5");
		Program.Run("start");
		Assert.True(Manager.Black_Screen.activeSelf && !Manager.Button_Screen.activeSelf);
		Assert.True(Logged("Interstitial shown"));
	}

	[Fact]
	public void PromoBoxShowsAPickedGameOpensItsLinkAndIsNotStacked() {
		Program.Boot(PromoXml());
		Program.Run("wait 0.3");
		string id = Engine.draws.Last(d => d.text?.StartsWith("Game ") == true).text[5..];
		Assert.True(Drawn("Border") && Engine.draws.Any(d => d.text?.EndsWith("/" + id + ".png") == true));
		Program.Run("click 100 300");
		Assert.True(Logged("Analytics event: Button/XML Click/") && Logged("OpenURL: https://example.org/" + id));
		Program.Run("click Play");
		Program.Run("click Back");
		Program.Run("wait 0.3");
		Assert.Single(Engine.draws, d => d.text == "Border");
	}

	[Fact]
	public void PromoDownloadFailureShowsNoBoxAndAndroidFetchesItsOwnUrl() {
		Program.Run("wait 0.3");
		Assert.True(Logged("ERROR: ") && !Drawn("Border"));
		Application.platform = RuntimePlatform.Android;
		var prefab = (GameObject)Resources.Load("CrossPromo", typeof(GameObject));
		prefab.GetComponent<CrossPromoOldGUI>().crossPromoXMLUrlAndroid = PromoXml();
		Play(1);
		Program.Run("escape");
		Program.Run("wait 0.3");
		Assert.True(Drawn("Border"));
	}

	[Fact]
	public void UtilityKeepsOneInstanceLoadsWithOverlayLogsAndSelects() {
		Utility utility = Utility.instance;
		Assert.True(Logged("Analytics session started"));
		utility.LoadLevel(3);
		Engine.Frame();
		Assert.True(Drawn("Loading") && Logged("Analytics screen: Level 3"));
		Assert.Same(utility, Utility.instance);
		utility.LoadLevel("MainMenu");
		Engine.Frame();
		Assert.True(Drawn("Loading") && Application.loadedLevel == 0);
		utility.LogEvent("Level", "Won", "3");
		Assert.True(Logged("Analytics event: Level/Won/3"));
		utility.ToggleMusic(true);
		Assert.Equal(.4f, utility.music.volume);
		utility.ToggleMusic(false);
		Assert.Equal(0, utility.music.volume);
		GameObject chosen = new GameObject("Bike");
		utility.SetSelection(chosen);
		GameObject first = utility.selectedObject;
		utility.SetSelection(chosen);
		utility.LoadLevel(1);
		Engine.Frame();
		Assert.True(first == null && utility.selectedObject != null && !utility.selectedObject.activeSelf);
		UnityEngine.Object.Destroy(utility.gameObject);
		Assert.Equal("Music(Clone)", Utility.instance.gameObject.name);
		Assert.NotSame(utility, Utility.instance);
	}
}
