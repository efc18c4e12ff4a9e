using UnityEngine;

/// <summary>
/// Kept across scenes: holds the prefabs, the game state stack, the driving input and the current
/// level, and counts the level's elapsed time while in actionPhase.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public Prefabs prefabs = new Prefabs();
	
	public StateManager stateManager = new StateManager();
	public GameStates gameStates = new GameStates();
	
	// Driving input, written by the pedals and the steering wheel.
	public bool accelerating;
	public bool reversing;
	public float acumWheelRotation;
	public int currentGear;
	
	public int currentLevelIndex;
	public int currentVehicleIndex;
	
	public float musicVolume;
	public float soundVolume;
	
	public bool skipNextAd;
	
	// Pre-close banners, indexed by banner id - 1.
	public Texture2D[] preBannerTextures = new Texture2D[0];
	public string[] preAdURLs = new string[0];
	
	private float elapsedTime;
	private float currentTime;
	private int currentCameraIndex;
	
	// Set by BackToMenu so the menu scene opens on level selection instead of the main menu.
	private bool showLevelSelection;
	
	private AudioSource music;
	
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		
		PlayerInfo.LoadValues();
		
		musicVolume = PlayerInfo.musicOn ? 1 : 0;
		soundVolume = PlayerInfo.soundOn ? 1 : 0;
		NGUITools.soundVolume = soundVolume;
		
		music = GetComponent<AudioSource>();
	}
	
	void Start ()
	{
		BackToMainMenu();
	}
	
	void Update ()
	{
		if(stateManager.GetCurrentState() == gameStates.actionPhase)
		{
			elapsedTime += Time.deltaTime;
		}
		
		// Escape is the Android back key: pause and ask before closing.
		if(Input.GetKeyDown(KeyCode.Escape) && stateManager.GetCurrentState() != gameStates.pause)
		{
			Time.timeScale = 0;
			stateManager.PushState(gameStates.pause);
			
			GameObject.Instantiate(prefabs.windowPreClose);
		}
		
		music.volume = musicVolume;
	}
	
	/// <summary>
	/// Any load of the menu scene shows a menu window; the main menu unless BackToMenu asked for
	/// level selection. A level starts in actionPhase.
	/// </summary>
	void OnLevelWasLoaded (int level)
	{
		if(Application.loadedLevelName == "MainMenu")
		{
			stateManager.SetState(gameStates.menu);
			
			if(showLevelSelection)
			{
				GameObject.Instantiate(prefabs.windowLevelSelection);
			}
			else
			{
				GameObject.Instantiate(prefabs.windowMainMenu);
			}
			
			showLevelSelection = false;
		}
		else
		{
			// Set once the level is loaded, so that nothing left in the old scene changes it meanwhile.
			stateManager.SetState(gameStates.actionPhase);
		}
	}
	
	public void BackToMainMenu()
	{
		showLevelSelection = false;
		Application.LoadLevel("MainMenu");
	}
	
	public void BackToMenu()
	{
		showLevelSelection = true;
		Application.LoadLevel("MainMenu");
	}
	
	public void LoadLevel(int i)
	{
		currentLevelIndex = i;
		
		elapsedTime = 0;
		accelerating = false;
		reversing = false;
		acumWheelRotation = 0;
		
		Application.LoadLevel("Level" + i);
	}
	
	/// <summary>
	/// Moves to the next level and unlocks it, saving only when it was not unlocked before.
	/// </summary>
	public void IncrementLevel()
	{
		int nextLevel = currentLevelIndex + 1;
		
		if(nextLevel > PlayerInfo.currentUnlockedLevel)
		{
			PlayerInfo.currentUnlockedLevel = nextLevel;
			PlayerInfo.SaveValues();
		}
		
		currentLevelIndex = nextLevel;
	}
	
	public float GetElapsedTime()
	{
		return elapsedTime;
	}
	
	public void SetElapsedTime(float time)
	{
		elapsedTime = time;
	}
	
	public void SetCurrentTime(float t)
	{
		currentTime = t;
	}
	
	public int GetCurrentCameraIndex()
	{
		return currentCameraIndex;
	}
	
	public void SetCurrentCameraIndex(int index)
	{
		currentCameraIndex = index;
	}
	
	/// <summary>
	/// Banner ids count from 1; past the array there is no texture.
	/// </summary>
	public Texture2D GetPreBannerTexture(int id)
	{
		if(id - 1 < preBannerTextures.Length)
		{
			return preBannerTextures[id - 1];
		}
		
		return null;
	}
	
	public string GetPreAdURL(int id)
	{
		if(id - 1 < preAdURLs.Length)
		{
			return preAdURLs[id - 1];
		}
		
		return string.Empty;
	}
}
