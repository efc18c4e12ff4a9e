// The start scene, built in code because Unity scenes are not kept as files here: the GameManager, with the
// window templates, its music and a placeholder pre-close banner. It outlives scene loads; its Start loads
// the menu scene by itself.
using UnityEngine;

public static class StartScene
{
	public static void Build()
	{
		GameObject managerObject = new GameObject("GameManager");
		// GameManager takes the music source from its own object in Awake.
		AudioSource music = managerObject.AddComponent<AudioSource>();
		music.clip = new AudioClip("music");
		music.loop = true;
		GameManager manager = managerObject.AddComponent<GameManager>();
		manager.prefabs = new Prefabs();
		MenuScene.MakePrefabs(manager.prefabs);
		LevelScene.MakePrefabs(manager.prefabs);
		// Missing art is a blank placeholder; the address stands for another game's store page.
		manager.preBannerTextures = new Texture2D[] { new Texture2D(256, 128) };
		manager.preAdURLs = new string[] { "https://example.com/other-game" };
		music.Play();
	}
}
