/*
 * Plays all game audio through one AudioSource that is kept alive across scene loads. The first
 * AudioManager to wake becomes the static instance and survives loads, and later copies destroy
 * their own GameObject. After each scene load, the build index picks a looping background clip.
 * Short effects go through PlayOneShot, so they play over that loop. Clips and volumes sit in two
 * serializable groups filled in the Inspector. Start must run before any play method, because it
 * fetches the AudioSource.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class AllSounds
{
	public AudioClip buttonSound;
	public AudioClip mainMenuBGSound;
	/// <summary>
	/// Indexed in step with AllVolumes.gameplayBGVolumes, and one entry is picked at random for
	/// each gameplay scene.
	/// </summary>
	public AudioClip[] gameplayBGSounds;
	public AudioClip levelSelectSound;
	public AudioClip dotCollisionSound;
	public AudioClip bucketCollisionSound;
	public AudioClip gameOverSound;
	public AudioClip coinCollectSound;
	public AudioClip buyCoinSound;
}

[System.Serializable]
public class AllVolumes  
{
	/// <summary>
	/// Must hold at least as many entries as gameplayBGSounds, because GamePlayBackgroundSound
	/// reads both arrays with the same random index.
	/// </summary>
	public float[] gameplayBGVolumes;
	public float buttonVolume = 1.0f;
	public float mainMenuBGVolume = 1.0f;
	public float levelSelectVolume = 1.0f;
	public float dotCollisionVolume = 1.0f;
	public float buckerCollisionVolume = 1.0f;
	public float gameOverVolume = 1.0f;
	public float coinCollectVolume = 1.0f;
	public float buyCoinVolume = 1.0f;
}

public class AudioManager : MonoBehaviour {
	
	public AllSounds allSounds;
	public AllVolumes allVolumes;
	private AudioSource audioSource;

	#region Singleton
	static AudioManager instance = null;   

	void Awake () {
		if(instance == null){  
			instance = this; 
			DontDestroyOnLoad (gameObject);
		}else{
			Destroy (gameObject);
		}
	}
	#endregion

	private void Start ()
	{
		audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Index 0, and any index of 12 or above, matches no branch, so whatever clip was already set
	/// keeps playing.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if(level == 1)
		{
			MainMenuBackgroundSound();
		}

		if(level == 2)
		{
			LevelSelectBackgroundSound();
		}

		if(level >= 3 && level <= 11)
		{
			GamePlayBackgroundSound();
		}
	}

	public void ButtonSelectSound ()
	{
		// PlayOneShot plays the effect over the current background clip without replacing it.
		audioSource.PlayOneShot(allSounds.buttonSound,allVolumes.buttonVolume);
	}

	public void MainMenuBackgroundSound ()
	{
		audioSource.playOnAwake = true;
		audioSource.loop = true;
		audioSource.volume = allVolumes.mainMenuBGVolume;
		audioSource.clip = allSounds.mainMenuBGSound;
		audioSource.Play();
	}

	public void LevelSelectBackgroundSound ()
	{
		audioSource.playOnAwake = true;
		audioSource.loop = true;
		audioSource.volume = allVolumes.levelSelectVolume;
		audioSource.clip = allSounds.levelSelectSound;
		audioSource.Play();
	}

	public void GamePlayBackgroundSound ()
	{
		audioSource.playOnAwake = true;
		audioSource.loop = true;
		// The integer overload of Random.Range excludes its upper bound, so with three clips the
		// index is 0, 1 or 2. An empty array leaves no valid index for the lookups below.
		int selectMusic = Random.Range(0,allSounds.gameplayBGSounds.Length);
		audioSource.volume = allVolumes.gameplayBGVolumes[selectMusic];
		audioSource.clip = allSounds.gameplayBGSounds[selectMusic];
		audioSource.Play();
	}

	public void CoinCollectSound ()
	{
		audioSource.PlayOneShot(allSounds.coinCollectSound,allVolumes.coinCollectVolume);
	}

	public void BuyCoinSound ()
	{
		audioSource.PlayOneShot(allSounds.buyCoinSound,allVolumes.buyCoinVolume);
	}

	public void DotCollisionSound ()
	{
		audioSource.PlayOneShot(allSounds.dotCollisionSound,allVolumes.dotCollisionVolume);
	}

	public void BucketCollisionSound ()
	{
		audioSource.PlayOneShot(allSounds.bucketCollisionSound,allVolumes.buckerCollisionVolume);
	}
}
