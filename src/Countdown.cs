/*
 * Shows a 3-2-1 countdown once activate is called. "3" is held at full opacity for two seconds,
 * then each digit in turn fades out at 0.5 alpha per second. isFinished turns true once all three
 * alphas are exactly zero. Start must run first, since it builds the label rectangle and colours.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {

	public Texture2D symbol;
	
	public GUIStyle countStyle;

	private bool active = false;
	private Rect counter;
	
	private Color c1, c2, c3;
	
	private float startDelay;

	// Use this for initialization
	void Start () {
		counter = new Rect(Screen.width * 0.4f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.2f);
		countStyle.fontSize = (int)(Screen.height * 0.3f);
		c1 = new Color(0, 0.8f, 0, 1);
		c2 = new Color(0.8f, 0.8f, 0, 1);
		c3 = new Color(0.8f, 0, 0, 1);
	}
	
	void OnGUI () {
		// Runs on Repaint alone, so the delay and fades advance once a frame, not once an event.
		if(!this.active || Event.current.type != EventType.Repaint)
			return;

		string str = string.Empty;
		if(startDelay < 2f)
		{
			startDelay += Time.deltaTime;
			str = "3";
			GUI.color = c3;
		}
		else if(c3.a > 0) {
			c3.a -= 0.5f * Time.deltaTime;
			// Clamping to exactly 0 is what lets isFinished's exact equality test succeed. Each
			// fade lasts two seconds.
			if(c3.a < 0)
				c3.a = 0;
			str = "3";
			GUI.color = c3;
		}
		else if(c2.a > 0) {
			c2.a -= 0.5f * Time.deltaTime;
			if(c2.a < 0)
				c2.a = 0;
			str = "2";
			GUI.color = c2;
		}
		else if(c1.a > 0) {
			c1.a -= 0.5f * Time.deltaTime;
			if(c1.a < 0)
				c1.a = 0;
			str = "1";
			GUI.color = c1;
		}
		else {
			active = false;
			str = string.Empty;
		}
		GUI.Label(counter, str, countStyle);
	}
	
	/// <summary>
	/// Resets the alphas and the delay so the countdown replays from "3" every round.
	/// </summary>
	public void activate() {
		active = true;
		c1.a = 1;
		c2.a = 1;
		c3.a = 1;
		startDelay = 0f;
	}
	
	public bool isFinished() {
		return c1.a == 0 && c2.a == 0 && c3.a == 0;
	}
}
