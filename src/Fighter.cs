using UnityEngine;

/// <summary>
/// What both fighters do: set up from its character, it plays its state machine each frame, keeps
/// within the stage and, once active, draws itself.
/// </summary>
public class Fighter : MonoBehaviour {

	public GameBackground background;
	public CharacterSM character;
	public CollisionDetector collisionDetector;
	public MoveInterpreter mI;
	public CharacterAnimator ca;

	private float startPlace;
	private bool active = false;

	protected void setUp(float startPlace) {
		this.startPlace = startPlace;
		ca = new CharacterAnimator();
		mI = new MoveInterpreter(ca);
		reset();
	}

	public bool isInitialized() {
		return mI != null;
	}

	public void activate() {
		active = true;
	}

	/// <summary>
	/// Back to the start place and state for the next round.
	/// </summary>
	public virtual void reset() {
		ca.posX = startPlace;
		mI.goToState(character.startState);
	}

	protected void step(string input) {
		mI.update(input);
		ca.posX = Mathf.Clamp(ca.posX, background.leftEdge, background.rightEdge);
	}

	void OnGUI () {
		if(active && Event.current.type == EventType.Repaint)
			ca.draw(mI.mState.charAnim);
	}
}
