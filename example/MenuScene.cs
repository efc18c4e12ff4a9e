// The menu scene ("MainMenu") and the menu windows' templates, built in code because Unity scenes and
// prefabs are not kept as files here. The scene holds only the UI root and its camera; GameManager puts a
// window under it on load. Every button has a unique name, so the host's commands can click it by name.
using UnityEngine;

public static class MenuScene
{
	// As NGUI's root does, the UI root scales the widgets' pixel units down so that the screen is 2 world units high.
	public const float UIScale = 2 / Camera.ScreenHeight;

	/// <summary>
	/// The "MainMenu" scene: the UI root (tagged UIROOT, where Window puts itself) and the UI camera.
	/// </summary>
	public static void Build()
	{
		GameObject root = new GameObject("UI Root");
		root.tag = "UIROOT";
		root.transform.localScale = Vector3.one * UIScale;
		GameObject camera = Child(root, "Camera", 0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
	}

	/// <summary>
	/// Makes the menu windows' templates. Call it while a scene is being built (Engine.Build), so that the
	/// windows do not wake before they are copied.
	/// </summary>
	public static void MakePrefabs(Prefabs p)
	{
		GameObject mainMenu = new GameObject("WindowMainMenu");
		GameObject vehicleSelection = new GameObject("WindowVehicleSelection");
		MainMenu(mainMenu, vehicleSelection);
		VehicleSelection(vehicleSelection, mainMenu);
		p.windowMainMenu = Engine.MakePrefab(mainMenu);
		p.windowVehicleSelection = Engine.MakePrefab(vehicleSelection);
		p.windowLevelSelection = Engine.MakePrefab(LevelSelection());
		p.windowPreClose = Engine.MakePrefab(PreClose());
	}

	private static void MainMenu(GameObject window, GameObject vehicleSelection)
	{
		window.AddComponent<WindowMainMenu>();
		ButtonNext play = Add<ButtonNext>(window, "ButtonPlay", 0, 1);
		play.parentWindow = window;
		play.nextWindow = vehicleSelection;
		ButtonMusic music = Add<ButtonMusic>(window, "ButtonMusic", -2, -1);
		music.spriteOn = Sprite(music.gameObject, "MusicOn", "musicOn");
		music.spriteOff = Sprite(music.gameObject, "MusicOff", "musicOff");
		ButtonSound sound = Add<ButtonSound>(window, "ButtonSound", 2, -1);
		sound.spriteOn = Sprite(sound.gameObject, "SoundOn", "soundOn");
		sound.spriteOff = Sprite(sound.gameObject, "SoundOff", "soundOff");
		Add<ButtonOpenLink>(window, "ButtonOpenLink", -2, -3).link = "https://example.com/more-games";
		Add<ButtonOpenScene>(window, "ButtonOpenScene", 2, -3).sceneName = "MainMenu";
	}

	/// <summary>
	/// Two vehicle pages 10 apart, looked at by VehicleCamera, which the arrow buttons or a drag on
	/// VehicleDragArea move sideways.
	/// </summary>
	private static void VehicleSelection(GameObject window, GameObject mainMenu)
	{
		window.AddComponent<WindowVehicleSelection>();
		GameObject page1 = Child(window, "VehiclePage1", 0, 0);
		GameObject page2 = Child(window, "VehiclePage2", 400, 0);
		Add<ButtonSelectVehicle>(page1, "ButtonVehicle1", 0, 0).vehicleIndex = 0;
		Add<ButtonSelectVehicle>(page2, "ButtonVehicle2", 0, 0).vehicleIndex = 1;

		GameObject cameraObject = Child(window, "VehicleCamera", 0, 0);
		cameraObject.AddComponent<Camera>();
		CustomDragCamera scrolling = cameraObject.AddComponent<CustomDragCamera>();
		scrolling.pages = new GameObject[] { page1, page2 };
		ButtonScrollCamera left = Add<ButtonScrollCamera>(window, "ButtonVehicleLeft", -4, 0);
		left.direction = -1;
		left.scrollingCamera = scrolling;
		ButtonScrollCamera right = Add<ButtonScrollCamera>(window, "ButtonVehicleRight", 4, 0);
		right.direction = 1;
		right.scrollingCamera = scrolling;
		scrolling.leftButton = left.gameObject;
		scrolling.rightButton = right.gameObject;

		UIDragObject dragArea = Add<UIDragObject>(window, "VehicleDragArea", 0, 0);
		dragArea.target = cameraObject.transform;
		dragArea.scale = new Vector3(1, 0, 0);

		Add<ButtonAccept>(window, "ButtonAccept", 3, -3).parentWindow = window;
		ButtonBack back = Add<ButtonBack>(window, "ButtonBack", -3, -3);
		back.parentWindow = window;
		back.backWindow = mainMenu;
	}

	/// <summary>
	/// Levels 1-10 on the first page of LevelPanel and 11-20 on the second, five by two on each.
	/// </summary>
	private static GameObject LevelSelection()
	{
		GameObject window = new GameObject("WindowLevelSelection");
		// Not a Window, so it stays a root object: it carries the UI root's scale itself.
		window.transform.localScale = Vector3.one * UIScale;
		window.AddComponent<WindowLevelSelection>().medalCount = Add<UILabel>(window, "MedalCount", 0, 4);

		GameObject panelObject = Child(window, "LevelPanel");
		CustomDragPanel panel = panelObject.AddComponent<CustomDragPanel>();
		panel.pages = new GameObject[] { Child(panelObject, "LevelPage1", 0, 0), Child(panelObject, "LevelPage2", 400, 0) };
		for (int level = 1; level <= 20; level++)
		{
			int i = (level - 1) % 10;
			LevelButton(panel.pages[(level - 1) / 10], window, level, -4 + 2 * (i % 5), 1 - 2 * (i / 5));
		}
		ButtonScrollPanel left = Add<ButtonScrollPanel>(window, "ButtonLevelsLeft", -6, 0);
		left.direction = -1;
		left.draggablePanel = panel;
		ButtonScrollPanel right = Add<ButtonScrollPanel>(window, "ButtonLevelsRight", 6, 0);
		right.direction = 1;
		right.draggablePanel = panel;
		panel.leftButton = left.gameObject;
		panel.rightButton = right.gameObject;

		// Dragging the panel sideways pages too (CustomDragPanel follows its position).
		UIDragObject dragArea = Add<UIDragObject>(window, "LevelDragArea", 0, 0);
		dragArea.target = panelObject.transform;
		dragArea.scale = new Vector3(1, 0, 0);

		Add<ButtonBackToMainMenu>(window, "ButtonBackToMainMenu", -5, -4);
		return window;
	}

	private static void LevelButton(GameObject page, GameObject window, int level, float x, float y)
	{
		ButtonPlay button = Add<ButtonPlay>(page, "ButtonLevel" + level, x, y);
		button.parentWindow = window;
		button.levelIndex = level;
		button.lockedSprite = Sprite(button.gameObject, "Lock", "lock").gameObject;
		button.medalSprite01 = Sprite(button.gameObject, "Medal1", "medalEmpty");
		button.medalSprite02 = Sprite(button.gameObject, "Medal2", "medalEmpty");
		button.medalSprite03 = Sprite(button.gameObject, "Medal3", "medalEmpty");
	}

	/// <summary>
	/// The "really quit?" prompt shown on Escape; its buttons tell it apart by the name WindowPreClose.
	/// </summary>
	private static GameObject PreClose()
	{
		GameObject window = new GameObject("WindowPreClose");
		window.AddComponent<WindowPreClose>().parentWindow = window;
		Add<ButtonNext>(window, "ButtonYes", -2, -2).parentWindow = window;
		Add<ButtonCloseWindow>(window, "ButtonNo", 2, -2).parentWindow = window;
		Add<ButtonRateMe>(window, "ButtonRateMe", 0, -3).parentWindow = window;
		GameObject banner = Child(window, "PreCloseBanner", 0, 1);
		banner.AddComponent<UITexture>();
		banner.AddComponent<PreCloseBanner>().bannerID = 1;
		return window;
	}

	internal static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent == null ? null : parent.transform;
		child.transform.localPosition = new Vector3(x, y, z);
		child.transform.localScale = Vector3.one;
		return child;
	}

	internal static T Add<T>(GameObject parent, string name, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Child(parent, name, x, y, z).AddComponent<T>();
	}

	internal static UISprite Sprite(GameObject parent, string name, string spriteName)
	{
		UISprite sprite = Add<UISprite>(parent, name);
		sprite.spriteName = spriteName;
		return sprite;
	}
}
