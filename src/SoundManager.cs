using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the named clips set in the scene: one shots on their own objects, and at most one looping
/// source per name on a child object.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	public AudioClip sfx_running;
	public AudioClip sfx_reverse;
	public AudioClip sfx_checkpoint;
	public AudioClip sfx_engineStart;
	public AudioClip sfx_crash;
	public AudioClip sfx_takeOffStart;
	public AudioClip sfx_takeOffLoop;
	
	private Dictionary<string, AudioSource> loopedSounds = new Dictionary<string, AudioSource>();
	
	public void PlaySound(string name)
	{
		PlaySound(name, null);
	}
	
	/// <summary>
	/// Plays once at the sound volume, at the position of at when given, and removes the object
	/// when the clip ends.
	/// </summary>
	public void PlaySound(string name, GameObject at)
	{
		AudioClip clip = GetClip(name);
		
		GameObject soundObject = new GameObject(clip.name);
		
		if(at != null)
		{
			soundObject.transform.position = at.transform.position;
		}
		
		AudioSource source = soundObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = GameManager.Instance.soundVolume;
		source.Play();
		
		Destroy(soundObject, clip.length);
	}
	
	public void PlayLoopedSound(string name)
	{
		PlayLoopedSound(name, GameManager.Instance.soundVolume);
	}
	
	/// <summary>
	/// Does nothing while a loop of that name is already playing.
	/// </summary>
	public void PlayLoopedSound(string name, float volume)
	{
		if(loopedSounds.ContainsKey(name))
		{
			return;
		}
		
		GameObject soundObject = new GameObject(name);
		soundObject.transform.parent = transform;
		
		AudioSource source = soundObject.AddComponent<AudioSource>();
		source.clip = GetClip(name);
		source.loop = true;
		source.volume = volume;
		source.Play();
		
		loopedSounds[name] = source;
	}
	
	public void StopLoopedSound(string name)
	{
		AudioSource source;
		
		if(loopedSounds.TryGetValue(name, out source))
		{
			source.Stop();
			Destroy(source.gameObject);
			
			loopedSounds.Remove(name);
		}
	}
	
	private AudioClip GetClip(string name)
	{
		switch(name)
		{
			case "sfx_running":
				return sfx_running;
			case "sfx_reverse":
				return sfx_reverse;
			case "sfx_checkpoint":
				return sfx_checkpoint;
			case "sfx_engineStart":
				return sfx_engineStart;
			case "sfx_crash":
				return sfx_crash;
			case "sfx_takeOffStart":
				return sfx_takeOffStart;
			case "sfx_takeOffLoop":
				return sfx_takeOffLoop;
		}
		
		return null;
	}
}
