using UnityEngine;

/// <summary>
/// The game's states, one object each, compared by reference through StateManager.
/// </summary>
public class GameStates
{
	public GameState menu = new GameState();
	public GameState actionPhase = new GameState();
	public GameState pause = new GameState();
	public GameState victory = new GameState();
	public GameState defeat = new GameState();
	
	public GameStates()
	{
		victory.onEnter = delegate
		{
			GameObject.Instantiate(GameManager.Instance.prefabs.windowVictory);
		};
		
		defeat.onEnter = delegate
		{
			GameObject.Instantiate(GameManager.Instance.prefabs.windowFailure);
		};
		
		// Pausing sets the time scale to 0, so leaving pause restores it.
		pause.onExit = delegate
		{
			Time.timeScale = 1;
		};
	}
}
