/// <summary>
/// Player A: starts on the left, facing right, and plays the keyboard's input.
/// </summary>
public class HumanPlayer : Fighter {

	public MachineInput mInput;

	void Start () {
		collisionDetector.playerA = this;
		setUp(0.3f);
	}

	void Update () {
		step(mInput.getInput());
	}
}
