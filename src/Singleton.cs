using UnityEngine;

/// <summary>
/// Gives access to the one T in the scene. The static field is per T, so GameManager.Instance and
/// Singleton&lt;GameManager&gt;.Instance are the same object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;
	
	public static T Instance
	{
		get
		{
			// Searched again when not cached yet or when the cached one was destroyed.
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
			}
			
			return instance;
		}
	}
}
