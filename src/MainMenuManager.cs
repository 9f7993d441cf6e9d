/*
 * Drives the main menu buttons: play, exit, sound toggle and two store links. Each button also
 * plays the click sound through the persistent AudioManager. Sound on or off is the global
 * AudioListener.pause flag, and the button sprite is set to match it in Start and on each toggle.
 */
using UnityEngine;
using TheNextFlow.UnityPlugins;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour {

	public Sprite soundON;
	public Sprite soundOFF;
	public GameObject soundButton;
	private AudioManager audioManager;

	private void Start()
	{
		if(AudioListener.pause == false)
		{
			soundButton.GetComponent<Image>().sprite = soundON;
		}
		else
		{
			soundButton.GetComponent<Image>().sprite = soundOFF;
		}
		audioManager = FindObjectOfType<AudioManager> ();
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// On Android the back button arrives as Escape, so it opens the same exit
			// confirmation.
			Exit();
		}
	}

	public void Play ()
	{
		SceneManager.LoadScene(2);
		audioManager.ButtonSelectSound();
	}

	public void Exit ()
	{
		// The first callback runs on Accept and quits, and the second runs on Cancel.
		MobileNativePopups.OpenAlertDialog ("Alert!", "Do you want to really exit?", "Accept", "Cancel", () => {
			Application.Quit();
		}, () => {
			Application.CancelQuit();
		});
		audioManager.ButtonSelectSound();
	}

	public void ToggleSound ()
	{
		if(AudioListener.pause == true)
		{
			AudioListener.pause = false;
			soundButton.GetComponent<Image>().sprite = soundON;
		}
		else
		{
			AudioListener.pause = true;
			soundButton.GetComponent<Image>().sprite = soundOFF;
		}
		audioManager.ButtonSelectSound();
	}

	public void MoreGames ()
	{
		audioManager.ButtonSelectSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void RateUs ()
	{
		audioManager.ButtonSelectSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}
}
