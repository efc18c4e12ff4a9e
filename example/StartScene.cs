// The start scene, built in code because Unity scenes are not kept as files here: the GameManager (with the
// window templates, its music and a placeholder pre-close banner) and the SoundManager with its clips. Both
// outlive scene loads; GameManager's Start loads the menu scene by itself.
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
		// Missing art is a blank placeholder; the address stands for another game's store page.
		manager.preBannerTextures = new Texture2D[] { new Texture2D(256, 128) };
		manager.preAdURLs = new string[] { "https://example.com/other-game" };
		music.Play();

		// A child of GameManager, so that it is kept across scenes with it.
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.transform.parent = managerObject.transform;
		sound.sfx_running = new AudioClip("sfx_running");
		sound.sfx_reverse = new AudioClip("sfx_reverse");
		sound.sfx_checkpoint = new AudioClip("sfx_checkpoint");
		sound.sfx_engineStart = new AudioClip("sfx_engineStart");
		sound.sfx_crash = new AudioClip("sfx_crash");
		sound.sfx_takeOffStart = new AudioClip("sfx_takeOffStart");
		sound.sfx_takeOffLoop = new AudioClip("sfx_takeOffLoop");
	}
}
