using UnityEngine;

/// @class EgyxosState
/// Base GameState class, used to implements a default state machine.
public class EgyxosState {
	
	/// Reference to the main EgyxosGame system.
	protected EgyxosGame game;
	/// <summary>
	/// Base state for the game's state machine; subclasses override only the hooks they need.
	/// </summary>
	public EgyxosState(EgyxosGame game) {
		this.game = game;
	}
	
	/// Function triggered when state machine is entering the state.
	public virtual void Enter() {}
	
	/// Function triggered when state machine is updating the state.
	public virtual void Update(float delta) {}
	
	/// Function triggered when state machine is leaving the state.
	public virtual void Leave() {}
}
