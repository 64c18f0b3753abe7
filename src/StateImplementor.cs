using UnityEngine;

/// <summary>
/// Base of the state machines (player, menus, game): runs the current state's update
/// and switches states through their end and begin handlers.
/// </summary>
public class StateImplementor : MonoBehaviour {

	public State currentState;
	public State prevState;

	protected virtual void Start() {
		SetupStateHandlers();
	}

	protected virtual void Update() {
		if ( currentState != null && currentState.Update != null ) {
			currentState.Update();
		}
	}

	/// <summary>
	/// Fills the delegates of the states; called by Start.
	/// </summary>
	protected virtual void SetupStateHandlers() {
	}

	/// <summary>
	/// Leaves the current state unless its end handler refuses, then begins the new one.
	/// A change made inside the begin handler wins.
	/// </summary>
	protected void UpdateState( State newState ) {
		if ( currentState != null && currentState.OnStateEnded != null && !currentState.OnStateEnded( newState ) ) {
			return;
		}
		prevState = currentState;
		currentState = newState;
		if ( newState.OnStateBegin != null ) {
			newState.OnStateBegin();
		}
	}
}
