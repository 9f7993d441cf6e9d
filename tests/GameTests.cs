// Tests: one a job, through the console host as a player types, or through the scenes as the host builds them.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
	/// <summary>
	/// The dialog stub prints this for the exit question and then reads the next typed line itself,
	/// so Accept and Cancel never reach the host's loop.
	/// </summary>
	const string Ask = "Alert! Do you want to really exit? [Accept/Cancel]\n";

	/// <summary>
	/// Runs the host as a new process, so its static state starts fresh; closing input lets the
	/// host's loop end once every line is read.
	/// </summary>
	static string Play(params string[] lines)
	{
		var start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using var game = Process.Start(start);
		game.StandardInput.Write(string.Join("\n", lines) + "\n");
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		return output;
	}

	// Loads the boot scene in this process, then returns what the action prints.
	static string Boot(Action action)
	{
		Engine.BuildScene = Host.Build;
		SceneManager.LoadScene(0);
		Engine.Run(0);
		// Output is captured only after boot, so what the boot frame prints is left out.
		var output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	[Fact]
	public void MusicFollowsTheScene()
	{
		string output = Play("play", "wait 50", "level 1");
		// wait 50 runs 200 frames; either gameplay track may play, each at its own volume, and the
		// last line is Show for level 1.
		Assert.Matches("^sound menu at 0.9 looping\n(.*\n)*sound levels at 0.8 looping\n(.*\n)*sound track(1 at 0.6|2 at 0.7) looping\nlevel 1\n$", output);
	}

	[Fact]
	public void EffectsPlayTheirOwnClipAtTheirOwnVolume()
	{
		string output = Boot(() => {
			var audioManager = UnityEngine.Object.FindObjectOfType<AudioManager>();
			audioManager.ButtonSelectSound();
			audioManager.CoinCollectSound();
			audioManager.BuyCoinSound();
			audioManager.DotCollisionSound();
			audioManager.BucketCollisionSound();
		});
		Assert.Equal("sound button at 1\nsound coin at 0.3\nsound buycoin at 0.2\nsound dot at 0.5\nsound bucket at 0.4\n", output);
	}

	[Fact]
	public void OneAudioManagerAcrossScenes()
	{
		string output = Boot(() => {
			// Loading scene 0 again builds a second AudioManager; the expected hide and the single
			// AudioSource show that only one is left.
			SceneManager.LoadScene(0);
			Engine.Run(0);
			Assert.Single(Engine.objects, g => g.GetComponent<AudioSource>() != null);
			SceneManager.LoadScene(1);
			Engine.Run(0);
		});
		Assert.Equal("hide AudioManager\nsound menu at 0.9 looping\n", output);
	}

	[Fact]
	public void SoundTurnsOffAndOn()
	{
		// The first line is Show at start; the first toggle prints no button sound and the second
		// does.
		Assert.EndsWith("menu: sound on\nmenu: sound off\nsound button at 1\nmenu: sound on\n", Play("sound", "sound"));
	}

	[Fact]
	public void PlayOpensLevelSelection()
	{
		Assert.EndsWith("sound button at 1\nsound levels at 0.8 looping\nlevel selection: cash 0\n", Play("play"));
	}

	[Fact]
	public void ExitAsksAndQuitsOnAccept()
	{
		string output = Play("escape", "Cancel", "exit", "Accept", "play");
		// Cancel and Accept are answers read by the dialog stub; play is never acted on, because
		// the loop stops after the quit.
		Assert.EndsWith(Ask + "quit cancelled\nsound button at 1\nmenu: sound on\n" + Ask + "quit\nsound button at 1\n", output);
	}

	[Fact]
	public void LinksOpen()
	{
		string output = Play("more games", "rate us");
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio\n", output);
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.game\n", output);
	}

	[Fact]
	public void CashGrowsEachSecond()
	{
		// Cash goes to 1 after one second, then to 1 + 60 = 61 after sixty more.
		Assert.EndsWith("level selection: cash 0\nlevel selection: cash 1\nlevel selection: cash 61\n", Play("play", "wait 1", "wait 60"));
	}

	[Fact]
	public void LevelIsPaidForOrOpensThePurchasePanel()
	{
		Boot(() => {
			PlayerPrefs.SetInt("CashPref", 60);
			SceneManager.LoadScene(2);
			Engine.Run(0);
		});
		var levels = UnityEngine.Object.FindObjectOfType<LevelSelectionManager>();
		// Build index 4 (level 2) is refused at 60 cash and opens the panel; index 3 (level 1)
		// then takes 60 − 10 = 50 and loads scene 3.
		levels.LoadLevel(4);
		Engine.Run(0);
		Assert.True(levels.IAPPanel.activeSelf);
		Assert.Equal(60, PlayerPrefs.GetInt("CashPref"));
		levels.LoadLevel(3);
		Engine.Run(0);
		Assert.Equal(10, PlayerPrefs.GetInt("CashPref"));
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void CoinShowsTheParticleForASecond()
	{
		string output = Play("play", "coin", "wait 1");
		// The particle appears at the coin button's y of -3 and is hidden during wait 1, before
		// the cash reaches 1.
		Assert.EndsWith("sound coin at 0.3\nshow CoinParticle(Clone) at (0, -3, 0)\nlevel selection: cash 0\nhide CoinParticle(Clone)\nlevel selection: cash 1\n", output);
	}

	[Fact]
	public void PanelsOpenAndBackClosesThem()
	{
		string output = Play("play", "more cash", "watch video", "back");
		Assert.EndsWith("purchase panel open\nsound button at 1\nlevel selection: cash 0, purchase panel open, video panel open\nsound button at 1\nlevel selection: cash 0\n", output);
	}

	[Fact]
	public void StoreRefusesThePurchase()
	{
		string output = Play("play", "more cash", "buy coins_1000");
		// The stub store throws; the error is printed and the panel stays open.
		Assert.EndsWith("Error In-App-Purchase : the purchase of coins_1000 was not paid\nlevel selection: cash 0, purchase panel open\n", output);
	}
}
