/*
 * Runs the level-select screen. It reads the stored cash balance, adds one unit each second while
 * build index 2 is active, and charges a price for each level before loading it. The balance lives
 * only in the "CashPref" PlayerPrefs key, so each method rereads it before changing it. When the
 * balance is too low, the purchase panel opens instead of the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TheNextFlow.UnityPlugins;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour {

	public GameObject IAPPanel;
	public GameObject WatchVideoPanel;
	public Text autoCashGenerationText;
	public GameObject coinPerticleEffect;
	public GameObject autoGenerationButton;

	private int cashCount;
	private int cashToPlay;
	private bool cashPressed;
	private AudioManager audioManager;

	private void Awake()
	{
		cashCount = PlayerPrefs.GetInt("CashPref");
		autoCashGenerationText.text = cashCount.ToString();
		// Ticks once per second after a one-second delay. The build-index check inside
		// AutoCashGeneration decides whether each tick adds cash.
		InvokeRepeating("AutoCashGeneration",1.0f,1.0f);
	}

	private void Start()
	{
		IAPPanel.SetActive(false);
		WatchVideoPanel.SetActive(false);
		audioManager = FindObjectOfType<AudioManager>();
	}

	public void LoadLevel (int levelNumber)
	{
		audioManager.ButtonSelectSound();
		// Sets cashToPlay from the level number before the balance check. For example, a balance
		// of 600 with level 4 (price 500) loads the level and stores 100, while level 5 (price
		// 1000) opens the purchase panel.
		CheckCash(levelNumber);
		cashCount = PlayerPrefs.GetInt("CashPref");
		if(cashCount >= cashToPlay)
		{
			cashCount = cashCount - cashToPlay;
			PlayerPrefs.SetInt("CashPref",cashCount);
			SceneManager.LoadScene(levelNumber);
		}
		else
		{
			IAPPanel.SetActive(true);
		}
	}

	public void AutoCashGeneration()
	{
		if(SceneManager.GetActiveScene().buildIndex == 2)
		{
			cashCount = PlayerPrefs.GetInt("CashPref");
			cashCount++;
			PlayerPrefs.SetInt("CashPref",cashCount);
			autoCashGenerationText.text = cashCount.ToString();
		}
	}

	public void AutoCashGenerationButtonPress()
	{
		audioManager.CoinCollectSound();
		GameObject particle = Instantiate(coinPerticleEffect, autoGenerationButton.transform.position, autoGenerationButton.transform.rotation) as GameObject;
		// Removes the spawned effect one second after it appears.
		Destroy(particle, 1.0f);
	}

	public void GetMoreCash()
	{
		audioManager.ButtonSelectSound();
		IAPPanel.SetActive(true);
	}

	public void WatchVideoToEarnCash()
	{
		audioManager.ButtonSelectSound();
		WatchVideoPanel.SetActive(true);
	}

	public void BackToLevelSelection()
	{
		audioManager.ButtonSelectSound();
		IAPPanel.SetActive(false);
		WatchVideoPanel.SetActive(false);
	}

	private void CheckCash(int level)
	{
		if(level == 3)
		{
			cashToPlay = 50;
		}
		else if(level == 4)
		{
			cashToPlay = 500;
		}
		else if(level == 5)
		{
			cashToPlay = 1000;
		}
		else if(level == 6)
		{
			cashToPlay = 50000;
		}
		else if(level == 7)
		{
			cashToPlay = 100000;
		}
		else if(level == 8)
		{
			cashToPlay = 500000;
		}
		else if(level == 9)
		{
			cashToPlay = 1000000;
		}
		else if(level == 10)
		{
			cashToPlay = 50000000;
		}
		else if(level == 11)
		{
			cashToPlay = 100000000;
		}
		else
		{
			// Any other build index costs nothing, so LoadLevel always loads it.
			cashToPlay = 0;
		}
	}
}
