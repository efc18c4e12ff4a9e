using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stack of game states. Enter runs when a state is pushed and Exit when it is popped; a state
/// uncovered by a pop is not entered again.
/// </summary>
public class StateManager
{
	private Stack<GameState> states = new Stack<GameState>();
	
	public void PushState(GameState state)
	{
		// The state already on top is not pushed twice.
		if(states.Count > 0 && states.Peek() == state)
		{
			return;
		}
		
		states.Push(state);
		state.Enter();
	}
	
	public void PopState()
	{
		if(states.Count > 0)
		{
			states.Pop().Exit();
		}
	}
	
	public GameState GetCurrentState()
	{
		if(states.Count > 0)
		{
			return states.Peek();
		}
		
		return null;
	}
	
	/// <summary>
	/// Replaces the whole stack with state, leaving every state on it first.
	/// </summary>
	public void SetState(GameState state)
	{
		while(states.Count > 0)
		{
			PopState();
		}
		
		PushState(state);
	}
}
