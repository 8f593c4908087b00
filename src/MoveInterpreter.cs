/// <summary>
/// A fighter's state machine: moves through its character's State graph on inputs and when a
/// state's animation has played out.
/// </summary>
public class MoveInterpreter {

	public State mState;

	private CharacterAnimator ca;

	public MoveInterpreter(CharacterAnimator ca) {
		this.ca = ca;
	}

	/// <summary>
	/// Going to the state it is already in, or to none, changes nothing.
	/// </summary>
	public void goToState(State state) {
		if(state == null || state == mState)
			return;
		mState = state;
		ca.restart();
	}

	/// <summary>
	/// One game frame with the input held, named as a State field (Up, Red, ...) or null: the field
	/// the input names, else animationDone once the animation has played out, else NoMatch.
	/// onlyAcceptInputAfterAnimationEnd holds all of that back until the animation has played out.
	/// </summary>
	public void update(string input) {
		bool done = ca.animate(mState.charAnim);
		if(mState.onlyAcceptInputAfterAnimationEnd && !done)
			return;
		State next = null;
		if(input != null)
			next = (State)typeof(State).GetField(input).GetValue(mState);
		if(next == null && done)
			next = mState.animationDone;
		if(next == null)
			next = mState.NoMatch;
		goToState(next);
	}
}
