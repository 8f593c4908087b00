using UnityEngine;

/// <summary>
/// The keyboard: while on, it gives the human fighter one input each frame from the held keys.
/// </summary>
public class MachineInput : MonoBehaviour {

	private bool active = false;

	public void activate() {
		active = true;
	}

	public void deactivate() {
		active = false;
	}

	/// <summary>
	/// The State field the held keys name: arrows for Up, Down, Forward and Backward, z for Red, x
	/// for Blue, up with z or x for UpRed or UpBlue; null when off or no key is held.
	/// </summary>
	public string getInput() {
		if(!active)
			return null;
		bool up = Input.GetKey("up");
		if(Input.GetKey("z"))
			return up ? "UpRed" : "Red";
		if(Input.GetKey("x"))
			return up ? "UpBlue" : "Blue";
		if(up)
			return "Up";
		if(Input.GetKey("down"))
			return "Down";
		if(Input.GetKey("right"))
			return "Forward";
		if(Input.GetKey("left"))
			return "Backward";
		return null;
	}
}
