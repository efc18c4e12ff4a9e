/*
 * Drives the menu screens through text commands passed to Program.Execute and checks scene
 * objects, saved preferences and the lines in Engine.output. Fresh clears PlayerPrefs before
 * Program.Start, so each test begins with no saved settings or progress. Some tests then call
 * Program.Start again without clearing, to check that a setting survives a restart. Screens are
 * found by the names of their spawned "(Clone)" instances.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Runs each command in order; a later command sees every effect of the earlier ones.
	/// </summary>
	private static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Execute(line);
		}
	}

	private static void Fresh(params string[] lines)
	{
		// Clearing first keeps music, sound, unlock and score values from an earlier test out of
		// this one.
		PlayerPrefs.DeleteAll();
		Program.Start();
		Run(lines);
	}

	private static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	private static bool Logged(string line)
	{
		// Needs an exact match against a whole logged line, not a substring.
		return Engine.output.Contains(line);
	}

	private static bool Shown(string name)
	{
		// Tells apart objects that were destroyed or deactivated from those still active, since
		// GameObject.Find only returns active objects.
		return Find(name) != null;
	}

	[Fact]
	public void Job1_StartShowsMainMenu()
	{
		Fresh();
		GameObject window = Find("WindowMainMenu(Clone)");
		// The main menu window must be spawned under the object tagged UIROOT.
		Assert.Equal("UIROOT", window.transform.parent.gameObject.tag);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Logged("Analytics screen: Main Menu"));
		// With empty preferences, music starts at full volume and only the first level is
		// unlocked.
		Assert.Equal(1, GameManager.Instance.musicVolume);
		Assert.Equal(1, PlayerInfo.currentUnlockedLevel);
	}

	[Fact]
	public void Job2_MusicButtonTogglesAndIsSaved()
	{
		Fresh("click ButtonMusic");
		Assert.Equal(0, GameManager.Instance.musicVolume);
		Assert.Equal(0, Find("GameManager").GetComponent<AudioSource>().volume);
		Assert.True(Shown("MusicOff") && !Shown("MusicOn"));
		// Restarts without clearing preferences, so the muted state must come back from the saved
		// value.
		Program.Start();
		Assert.Equal(0, GameManager.Instance.musicVolume);
		Assert.True(Shown("MusicOff") && !Shown("MusicOn"));
		Run("click ButtonMusic");
		Assert.Equal(1, Find("GameManager").GetComponent<AudioSource>().volume);
		Assert.True(Shown("MusicOn") && !Shown("MusicOff"));
		Assert.True(PlayerInfo.musicOn);
	}

	[Fact]
	public void Job3_SoundButtonTogglesAndIsSaved()
	{
		Fresh("click ButtonSound");
		Assert.Equal(0, GameManager.Instance.soundVolume);
		Assert.Equal(0, NGUITools.soundVolume);
		Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
		// Same restart check as for music: the muted sound state must be read back from the saved
		// preferences.
		Program.Start();
		Assert.Equal(0, GameManager.Instance.soundVolume);
		Assert.Equal(0, NGUITools.soundVolume);
		Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
		Run("click ButtonSound");
		Assert.Equal(1, NGUITools.soundVolume);
		Assert.True(Shown("SoundOn") && !Shown("SoundOff"));
	}

	[Fact]
	public void Job4_WindowsNavigate()
	{
		Fresh("click ButtonPlay");
		Assert.True(Shown("WindowVehicleSelection(Clone)") && !Shown("WindowMainMenu(Clone)"));
		Run("click ButtonBack");
		Assert.True(Shown("WindowMainMenu(Clone)") && !Shown("WindowVehicleSelection(Clone)"));
		Run("click ButtonPlay", "click ButtonAccept");
		Assert.True(Shown("WindowLevelSelection(Clone)") && !Shown("WindowVehicleSelection(Clone)"));
		Run("click ButtonBackToMainMenu");
		Assert.True(Shown("WindowMainMenu(Clone)") && !Shown("WindowLevelSelection(Clone)"));
		// One load comes from Program.Start, so exactly one of the two returns to the main menu
		// reloads the scene.
		Assert.Equal(2, Engine.output.Count(l => l == "Scene loaded: MainMenu"));
	}

	[Fact]
	public void Job5_VehicleSelectionPagesAndSelects()
	{
		Fresh("click ButtonPlay");
		Assert.True(Logged("Analytics screen: Bus Selection"));
		// On the first page only the right arrow exists; after paging only the left one does.
		Assert.True(Shown("ButtonVehicleRight") && !Shown("ButtonVehicleLeft"));
		// The wait lets the camera slide finish before its position is read.
		Run("click ButtonVehicleRight", "wait 2");
		Assert.Equal(400, Find("VehicleCamera").transform.localPosition.x, 2);
		Assert.True(Shown("ButtonVehicleLeft") && !Shown("ButtonVehicleRight"));
		Run("click ButtonVehicle2");
		// Button numbers start at 1 and the vehicle index at 0, so ButtonVehicle2 selects index 1.
		Assert.Equal(1, GameManager.Instance.currentVehicleIndex);
		Run("click ButtonVehicleLeft", "wait 2", "click ButtonVehicle1");
		Assert.Equal(0, Find("VehicleCamera").transform.localPosition.x, 2);
		Assert.Equal(0, GameManager.Instance.currentVehicleIndex);
	}

	[Fact]
	public void VehicleDragTurnsPageOnlyPastHalf()
	{
		// A 150 drag leaves the camera between 100 and 200 without turning the page; adding 100
		// more, for 250 in total, passes half of the 400-wide page and the page turns.
		Fresh("click ButtonPlay", "drag VehicleDragArea 150 0");
		Assert.InRange(Find("VehicleCamera").transform.localPosition.x, 100, 200);
		Assert.True(Shown("ButtonVehicleRight") && !Shown("ButtonVehicleLeft"));
		Run("drag VehicleDragArea 100 0");
		Assert.InRange(Find("VehicleCamera").transform.localPosition.x, 200, 400);
		Assert.True(Shown("ButtonVehicleLeft") && !Shown("ButtonVehicleRight"));
	}

	[Fact]
	public void Job6_LevelSelectionShowsProgressAndPages()
	{
		Fresh("click ButtonPlay", "click ButtonAccept");
		// No level has a score yet, so the count is 0.
		Assert.Equal("0/60", Find("MedalCount").GetComponent<UILabel>().text);
		Assert.True(Logged("Banner created: SmartBanner at BottomCenter"));
		Assert.False(Find("ButtonLevel1").GetComponent<ButtonPlay>().lockedSprite.activeSelf);
		Assert.True(Find("ButtonLevel2").GetComponent<ButtonPlay>().lockedSprite.activeSelf);
		Transform panel = Find("LevelPanel").transform;
		// Setting y to 1 checks that paging moves the panel only along x: the y of 1 must still be
		// there after both slides.
		panel.localPosition = new Vector3(0, 1, 0);
		Run("click ButtonLevelsRight", "wait 2");
		Assert.Equal(new Vector3(-400, 1, 0), panel.localPosition);
		Assert.True(Shown("ButtonLevelsLeft") && !Shown("ButtonLevelsRight"));
		Run("click ButtonLevelsLeft", "wait 2");
		Assert.Equal(new Vector3(0, 1, 0), panel.localPosition);
		Run("click ButtonBackToMainMenu");
		Assert.True(Logged("Banner destroyed"));
	}

	[Fact]
	public void SavedScoresShowMedalsLocksAndCount()
	{
		PlayerPrefs.DeleteAll();
		// Score keys start at 0 while level buttons start at 1, so levelScore0 belongs to
		// ButtonLevel1.
		PlayerPrefs.SetInt("currentUnlockedLevel", 3);
		PlayerPrefs.SetInt("levelScore0", 3);
		PlayerPrefs.SetInt("levelScore1", 2);
		PlayerPrefs.SetInt("levelScore2", 1);
		PlayerPrefs.Save();
		Program.Start();
		Run("click ButtonPlay", "click ButtonAccept");
		// 6 is the sum 3 + 2 + 1 of the three saved scores.
		Assert.Equal("6/60", Find("MedalCount").GetComponent<UILabel>().text);
		string[] medals = new string[] { "ButtonLevel1", "ButtonLevel2", "ButtonLevel3" }.Select(n =>
		{
			ButtonPlay b = Find(n).GetComponent<ButtonPlay>();
			return b.medalSprite01.spriteName + " " + b.medalSprite02.spriteName + " " + b.medalSprite03.spriteName;
		}).ToArray();
		Assert.Equal("medalSmall medalSmall medalSmall", medals[0]);
		Assert.Equal("medalSmall medalSmall medalEmpty", medals[1]);
		Assert.Equal("medalSmall medalEmpty medalEmpty", medals[2]);
		ButtonPlay locked = Find("ButtonLevel4").GetComponent<ButtonPlay>();
		Assert.True(locked.lockedSprite.activeSelf);
		// A locked level shows its lock and hides its medal sprites.
		Assert.False(locked.medalSprite01.gameObject.activeSelf);
	}

	[Fact]
	public void Job7_PlayUnlockedLevelLoadsIt()
	{
		Fresh("click ButtonPlay", "click ButtonAccept", "click ButtonLevel1");
		// Unlike the vehicle index, the level index here matches the button number, 1.
		Assert.Equal(1, GameManager.Instance.currentLevelIndex);
		Assert.Same(GameManager.Instance.gameStates.actionPhase, GameManager.Instance.stateManager.GetCurrentState());
		Assert.False(Shown("WindowLevelSelection(Clone)"));
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void LockedLevelLoadsNothing()
	{
		// The wait leaves time for any delayed load, so the checks below can tell a refused click
		// from a slow one.
		Fresh("click ButtonPlay", "click ButtonAccept", "click ButtonLevel2", "wait 0.1");
		Assert.Equal(0, GameManager.Instance.currentLevelIndex);
		Assert.True(Shown("WindowLevelSelection(Clone)"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.DoesNotContain(Engine.output, l => l.Contains("Level2"));
	}

	[Fact]
	public void Job8_LinksOpenAddressAndScene()
	{
		Fresh("click ButtonOpenLink");
		Assert.True(Logged("Open URL: https://example.com/more-games"));
		Run("click ButtonOpenScene");
		// The first load comes from Program.Start, so this count shows that ButtonOpenScene
		// reloads MainMenu once.
		Assert.Equal(2, Engine.output.Count(l => l == "Scene loaded: MainMenu"));
		Assert.True(Shown("WindowMainMenu(Clone)"));
	}

	[Fact]
	public void Job9_EscapeOpensAndClosesLeavePrompt()
	{
		Fresh("hold Escape", "free Escape");
		Assert.True(Shown("WindowPreClose(Clone)"));
		// The leave prompt pauses time; closing it with Escape again sets the scale back to 1 and
		// the menu state.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(256, Find("PreCloseBanner").GetComponent<UITexture>().width);
		Run("hold Escape", "free Escape");
		Assert.False(Shown("WindowPreClose(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.Same(GameManager.Instance.gameStates.menu, GameManager.Instance.stateManager.GetCurrentState());
	}

	[Fact]
	public void LeavePromptButtons()
	{
		Fresh("hold Escape", "free Escape", "click ButtonNo");
		Assert.False(Shown("WindowPreClose(Clone)"));
		Assert.Equal(1, Time.timeScale);
		// Each prompt button is reached by opening the prompt again with Escape first.
		Run("hold Escape", "free Escape", "click ButtonRateMe");
		Assert.True(Logged("Open URL: market://details?id=com.example.drivingsim"));
		Assert.False(Shown("WindowPreClose(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Run("hold Escape", "free Escape", "click PreCloseBanner");
		Assert.True(Logged("Open URL: https://example.com/other-game"));
		Assert.Contains(Engine.output, l => l.StartsWith("Analytics event: IAS Click"));
		Run("click ButtonYes");
		Assert.True(Logged("Quit"));
		// ButtonYes both logs "Quit" and sets Engine.quit.
		Assert.True(Engine.quit);
	}
}
