// The start: a console host in Unity's place. It builds each scene in code and turns typed lines into clicks, keys and waiting.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Soomla.Store.Example;

/// <summary>
/// Maps each typed command to its action; Build clears and refills it for every scene, so only the
/// current scene's commands and escape are known.
/// </summary>
public static class Host
{
	static Dictionary<string, Action> buttons = new();
	static MainMenuManager menu;
	static LevelSelectionManager levels;

	public static void Main()
	{
		// Build must be set before any load, because Load calls it; LoadScene only marks a scene
		// as pending, and each Run(0) is one zero-length frame that builds that scene and runs
		// Awake, Start and Update.
		Engine.BuildScene = Build;
		SceneManager.LoadScene(0);
		Engine.Run(0);
		SceneManager.LoadScene(1);
		Engine.Run(0);
		Show();
		string line;
		// Input ends at a quit or when the console closes, so a line typed after a quit is never
		// read.
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// For example, wait 1.5 runs ceil(1.5 × 4) = 6 frames of 0.25 seconds.
			if(line.StartsWith("wait ") && float.TryParse(line.Substring(5), out float seconds))
			{
				Engine.Run(seconds);
			}
			else if(buttons.TryGetValue(line, out Action click))
			{
				click();
				// One frame lets any scene load the click asked for take place, with its Awake and
				// Start, before Show prints.
				Engine.Run(0);
			}
			else
			{
				Console.WriteLine("unknown: " + line);
				continue;
			}
			if(!Engine.quit)
			{
				Show();
			}
		}
	}

	/// <summary>
	/// Builds a scene by build index; the levels' scripts, 3 to 11, are not in this code.
	/// </summary>
	public static void Build(int index)
	{
		buttons.Clear();
		// The key stays in the set for one frame: the next Update sees it through GetKeyDown, and
		// then the frame clears it.
		buttons["escape"] = () => Engine.keys.Add(KeyCode.Escape);
		if(index == 0)
		{
			var boot = new GameObject("AudioManager");
			boot.AddComponent<AudioSource>();
			var audioManager = boot.AddComponent<AudioManager>();
			audioManager.allSounds = new AllSounds { buttonSound = Clip("button"), mainMenuBGSound = Clip("menu"), gameplayBGSounds = new[] { Clip("track1"), Clip("track2") },
				levelSelectSound = Clip("levels"), dotCollisionSound = Clip("dot"), bucketCollisionSound = Clip("bucket"), gameOverSound = Clip("gameover"),
				coinCollectSound = Clip("coin"), buyCoinSound = Clip("buycoin") };
			audioManager.allVolumes = new AllVolumes { gameplayBGVolumes = new[] { 0.6f, 0.7f }, mainMenuBGVolume = 0.9f, levelSelectVolume = 0.8f,
				dotCollisionVolume = 0.5f, buckerCollisionVolume = 0.4f, coinCollectVolume = 0.3f, buyCoinVolume = 0.2f };
		}
		else if(index == 1)
		{
			menu = new GameObject("MainMenu").AddComponent<MainMenuManager>();
			// The sprites carry only names, which Show prints as the sound button's state.
			menu.soundON = new Sprite { name = "on" };
			menu.soundOFF = new Sprite { name = "off" };
			menu.soundButton = new GameObject("SoundButton");
			menu.soundButton.AddComponent<Image>();
			buttons["play"] = menu.Play;
			buttons["exit"] = menu.Exit;
			buttons["sound"] = menu.ToggleSound;
			buttons["more games"] = menu.MoreGames;
			buttons["rate us"] = menu.RateUs;
		}
		else if(index == 2)
		{
			levels = new GameObject("LevelSelection").AddComponent<LevelSelectionManager>();
			levels.IAPPanel = new GameObject("IAPPanel");
			levels.WatchVideoPanel = new GameObject("WatchVideoPanel");
			levels.autoCashGenerationText = new GameObject("Cash").AddComponent<Text>();
			levels.coinPerticleEffect = new GameObject("CoinParticle");
			levels.autoGenerationButton = new GameObject("CoinButton");
			levels.autoGenerationButton.transform.position.y = -3;
			for(int level = 1; level <= 9; level++)
			{
				// Level n is build index n + 2 (level 1 is 3, level 9 is 11); the copy gives each
				// lambda its own value, because the for variable is shared across iterations.
				int buildIndex = level + 2;
				buttons["level " + level] = () => levels.LoadLevel(buildIndex);
			}
			buttons["coin"] = levels.AutoCashGenerationButtonPress;
			buttons["more cash"] = levels.GetMoreCash;
			buttons["watch video"] = levels.WatchVideoToEarnCash;
			buttons["back"] = levels.BackToLevelSelection;
			foreach(string item in new[] { "coins_1000", "coins_5000" })
			{
				var buy = new GameObject(item);
				var button = buy.AddComponent<Button>();
				// The field is non-public, so reflection sets it; this happens while Build runs,
				// before Load calls Awake on the new scripts.
				typeof(BuyCoins).GetField("buyButton", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(buy.AddComponent<BuyCoins>(), button);
				// Clicks count only while the purchase panel is shown.
				buttons["buy " + item] = () => { if(levels.IAPPanel.activeSelf) button.onClick.Invoke(); };
			}
		}
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void Show()
	{
		int scene = SceneManager.GetActiveScene().buildIndex;
		// Scene 3 shows as level 1; scene 2 lists the cash text and any open panel.
		Console.WriteLine(scene == 1 ? "menu: sound " + menu.soundButton.GetComponent<Image>().sprite.name : scene > 2 ? "level " + (scene - 2)
			: "level selection: cash " + levels.autoCashGenerationText.text + (levels.IAPPanel.activeSelf ? ", purchase panel open" : "")
			+ (levels.WatchVideoPanel.activeSelf ? ", video panel open" : ""));
	}
}
