using UnityEngine;

/// <summary>
/// One game state. What happens on entering and leaving is set by GameStates; null does nothing.
/// </summary>
public class GameState
{
	public System.Action onEnter;
	public System.Action onExit;
	
	public void Enter()
	{
		if(onEnter != null)
		{
			onEnter();
		}
	}
	
	public void Exit()
	{
		if(onExit != null)
		{
			onExit();
		}
	}
}
