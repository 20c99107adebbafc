// The engine's part for this project, as its scenes and prefabs would hold it: the prefabs "Music" and
// "CrossPromo", the scenes "MainMenu" and "Level 1".."Level 10", the frame loop, typed input, and the
// screen printed as text after each command.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	const string help = "commands: click X Y | click CAPTION | escape | wait SECONDS | start | cleared | crashed | level N | quit";
	static string shown;

	public static void Main (string[] args) {
		Console.WriteLine(help);
		Boot(args.Length > 0 ? args[0] : null);
		Console.WriteLine(shown = Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	// A fresh world with this project's prefabs and scenes, scene 0 loaded. promoUrl, when given, is the promo XML's URL.
	public static void Boot (string promoUrl = null) {
		Engine.Reset();
		GameObject music = GameObject.Prefab("Music");
		Utility utility = music.AddComponent<Utility>();
		utility.music = music.AddComponent<AudioSource>();
		utility.googleAnalytics = music.AddComponent<GoogleAnalyticsV3>();
		utility.loadingTexture = new Texture2D { name = "Loading" };
		Loading_Manager manager = music.AddComponent<Loading_Manager>();
		manager.Loading_Screen = music.AddChild("Loading_Screen");
		manager.Black_Screen = music.AddChild("Black_Screen");
		manager.Black_Screen.SetActive(false);
		manager.Button_Screen = music.AddChild("Button_Screen");
		manager.Button_Screen.SetActive(false);
		manager.startLevelButton = manager.Button_Screen.AddComponent<Text>();
		MuteButton mute = music.AddComponent<MuteButton>();
		mute.ButtonMute = new Texture2D { name = "ButtonMute" };
		mute.ButtonUnmute = new Texture2D { name = "ButtonUnmute" };

		CrossPromoOldGUI promo = GameObject.Prefab("CrossPromo").AddComponent<CrossPromoOldGUI>();
		promo.background = new Texture2D { name = "Border" };
		if (promoUrl != null)
			promo.crossPromoXMLUrlIOS = promo.crossPromoXMLUrlWeb = promo.crossPromoXMLUrlAndroid = promoUrl;

		Engine.levels.Add(("MainMenu", () => new GameObject("Menu").AddComponent<MenuMain>()));
		for (int i = 1; i <= 10; i++)
			Engine.levels.Add(("Level " + i, () => new GameObject("Game").AddComponent<Game>()));
		Application.LoadLevel(0);
		for (int i = 0; i < 3; i++)
			Engine.Frame();
	}

	// One typed command, then its frames; the screen is printed each time it changes, and once at least.
	public static void Run (string line) {
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		int frames = 2;
		switch (words[0]) {
		case "click":
			Click(arg);
			break;
		case "escape":
			Engine.key = KeyCode.Escape;
			break;
		case "wait":
			frames = (int)Math.Round(float.Parse(arg) / Engine.step);
			break;
		case "start":
			Loading_Manager.instance.Show_Ad_Now();
			break;
		case "cleared":
		case "crashed":
			if (Game.instance == null) {
				Console.WriteLine("no level is being played");
				return;
			}
			Game.instance.playing = false;
			if (words[0] == "cleared")
				Game.instance.gameObject.AddComponent<MenuCleared>();
			else
				Game.instance.gameObject.AddComponent<MenuGameOver>();
			break;
		case "level":
			PlayerPrefs.SetInt("level", int.Parse(arg));
			break;
		case "quit":
			Application.Quit();
			return;
		default:
			Console.WriteLine(help);
			return;
		}
		bool printed = false;
		for (int i = 0; i < frames && !Engine.quit; i++) {
			Engine.Frame();
			Engine.click = null;
			Engine.key = KeyCode.None;
			string screen = Screen();
			if (screen != shown) {
				Console.WriteLine(shown = screen);
				printed = true;
			}
		}
		if (!printed && !Engine.quit)
			Console.WriteLine(shown);
	}

	// A click at "X Y", or on the centre of the last drawn button with that caption.
	static void Click (string arg) {
		string[] xy = arg.Split(' ');
		if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y)) {
			Engine.click = (x, y);
			return;
		}
		Draw button = Engine.draws.LastOrDefault(d => d.kind == "button" && d.text.Trim() == arg);
		if (button == null)
			Console.WriteLine("no button \"" + arg + "\" on screen");
		else
			Engine.click = (button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
	}

	// What the last frame drew (an outlined text once), and which loading screens are up.
	static string Screen () {
		var kept = new List<Draw>();
		foreach (Draw d in Engine.draws) {
			kept.RemoveAll(k => k.kind == d.kind && k.text == d.text && Math.Abs(k.rect.x - d.rect.x) <= 2 && Math.Abs(k.rect.y - d.rect.y) <= 2);
			kept.Add(d);
		}
		var lines = new List<string> { "== " + Application.loadedLevelName + " ==" };
		foreach (Draw d in kept)
			lines.Add("  " + d.kind + " \"" + d.text + "\" at " + d.rect.x + "," + d.rect.y + " " + d.rect.width + "x" + d.rect.height + (d.enabled ? string.Empty : " (locked)"));
		Loading_Manager manager = Loading_Manager.instance;
		if (manager != null && manager.Loading_Screen.activeSelf)
			lines.Add("  [loading screen up]");
		if (manager != null && manager.Button_Screen.activeSelf)
			lines.Add("  [start button: \"" + manager.startLevelButton.text + "\"]");
		if (manager != null && manager.Black_Screen.activeSelf)
			lines.Add("  [black screen up]");
		return string.Join("\n", lines);
	}
}
