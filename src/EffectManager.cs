/*
 * O EffectManager é classe auxiliar por a qual a maioria dos efeitos usados no jogo
 * são acessados de forma padronizada. 
 * */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Spawns particle effect prefabs, either parented under a target or placed freely, and schedules
/// their destruction through a shared SetAndPlay step that returns the effect's duration.
/// IsEffectPlaying finds an effect by searching the target's hierarchy for an object with the
/// prefab's name, which works because each spawn renames its instance to match the prefab. The
/// latest instance and its particle system are kept in static fields that every spawn overwrites.
/// </summary>
public static class EffectManager{
	/// <summary>
	/// Overwritten by every spawn, so it only refers to the most recent effect.
	/// </summary>
	private static ParticleSystem currentEffect;
	private static GameObject currentEffectGO = null;
	
	public static float PlayEffect(GameObject effectPrefab, 
	                               GameObject target, 
	                               float time = 0.0f, 
	                               bool loop = false)
	{
		currentEffectGO = (GameObject)UnityEngine.Object.Instantiate(effectPrefab);
		
		// Keeping the prefab's name, without the "(Clone)" suffix Unity adds, is what lets
		// IsEffectPlaying match the instance.
		currentEffectGO.name = effectPrefab.name;
		currentEffectGO.transform.parent = target.transform;
		// The prefab's own position becomes the offset in the target's local space, so a prefab at
		// (0, 2, 0) appears 2 units above the target's origin.
		currentEffectGO.transform.localPosition = effectPrefab.transform.position;
		currentEffectGO.transform.localRotation = effectPrefab.transform.localRotation;
		
		return SetAndPlay(currentEffectGO, time, loop);
	}
	
	public static float PlayUnparentedEffect(GameObject effectPrefab, 
	                               			GameObject target)
	{
		currentEffectGO = (GameObject)UnityEngine.Object.Instantiate(effectPrefab,
			target.transform.position,
			target.transform.rotation);
		
		// The prefab's position is added as a world-space offset from the target, without the
		// target's rotation applied to it.
		currentEffectGO.transform.position += effectPrefab.transform.position;
		
		currentEffectGO.name = effectPrefab.name;
		
		return SetAndPlay(currentEffectGO);
	}
	
	public static float PlayUnparentedEffect(GameObject effectPrefab, 
	                               			Vector3 pos)
	{
		currentEffectGO = (GameObject)UnityEngine.Object.Instantiate(effectPrefab,
			pos,
			effectPrefab.transform.rotation);
		
		currentEffectGO.transform.position += effectPrefab.transform.position;
		currentEffectGO.name = effectPrefab.name;
		
		return SetAndPlay(currentEffectGO);
	}
	
	/// <summary>
	/// A non-looping effect is destroyed after time seconds, or after its particle system's
	/// duration when time is 0; a looping one is left for the caller to remove. The return value is
	/// the system's duration even when time overrides it, and an object without a ParticleSystem is
	/// not scheduled for destruction and returns 0.
	/// </summary>
	private static float SetAndPlay(GameObject currentEffectGO, float time = 0.0f, bool loop = false)
	{
		currentEffect = currentEffectGO.GetComponent<ParticleSystem>();
		
		if(currentEffect != null){
			if(!loop)
			{
				if(time != 0.0f)
				{
					UnityEngine.Object.Destroy(currentEffectGO, time);
				}
				else
				{
					UnityEngine.Object.Destroy(currentEffectGO, currentEffect.duration);
				}
			}
			
			return currentEffect.duration;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Destroys both the effect and the given parent once the effect's duration has passed.
	/// </summary>
	private static float SetAndPlay(GameObject currentEffectGO, GameObject parentGO)
	{
		currentEffect = currentEffectGO.GetComponent<ParticleSystem>();
		
		if(currentEffect != null){
			UnityEngine.Object.Destroy(currentEffectGO, currentEffect.duration);
			UnityEngine.Object.Destroy(parentGO, currentEffect.duration);
			
			return currentEffect.duration;
		}
		
		return 0;
	}
	
	public static bool IsEffectPlaying(GameObject prefab, GameObject target)
	{
		// A depth-first search with an explicit stack that checks the target itself first. Names
		// are compared exactly, so any descendant that shares the prefab's name counts.
		Stack<Transform> stack = new Stack<Transform>();
		stack.Push(target.transform);
		while(stack.Count != 0){
			Transform t = stack.Pop();
			if(prefab.name == t.gameObject.name)
			{
				return true;
			}
			foreach(Transform child in t)
			{
				stack.Push(child);
			}
		}
		
		return false;
	}
}
