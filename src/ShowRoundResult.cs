using UnityEngine;

/// <summary>
/// Shows who won the round, or a draw, for showTime seconds after activate().
/// </summary>
public class ShowRoundResult : MonoBehaviour {

	public GameSettings gameSettings;
	public float showTime = 3;

	private bool active = false;
	private float timer;
	private string result;

	void Update () {
		if(active)
			timer += Time.deltaTime;
	}

	void OnGUI () {
		if(active && Event.current.type == EventType.Repaint)
			GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.4f, Screen.width * 0.3f, Screen.height * 0.1f), result);
	}

	public void activate(roundResult rr) {
		if(rr == roundResult.PLAYER_A_WINS)
			result = gameSettings.playerA.name + " wins";
		else if(rr == roundResult.PLAYER_B_WINS)
			result = gameSettings.playerB.name + " wins";
		else
			result = "Draw";
		active = true;
	}

	public bool isActive() {
		return active;
	}

	public bool isFinished() {
		return timer >= showTime;
	}

	/// <summary>
	/// Also restarts the timer, so the next round's result shows its whole time.
	/// </summary>
	public void deactivate() {
		active = false;
		timer = 0;
	}
}
