using UnityEngine;

/// <summary>
/// Shows the two fighters' versus pictures and names for showTime seconds after activate().
/// </summary>
public class VSscreen : MonoBehaviour {

	public GameSettings gameSettings;
	public float showTime = 3;

	private bool active = false;
	private float timer;
	private Texture2D playerAbilde;
	private Texture2D playerBbilde;

	void Update () {
		if(active)
			timer += Time.deltaTime;
	}

	void OnGUI () {
		if(!active || Event.current.type != EventType.Repaint)
			return;
		GUI.DrawTexture(new Rect(0, 0, Screen.width * 0.5f, Screen.height), playerAbilde);
		GUI.DrawTexture(new Rect(Screen.width * 0.5f, 0, Screen.width * 0.5f, Screen.height), playerBbilde);
		GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), gameSettings.playerA.name);
		GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.height * 0.1f), "VS");
		GUI.Label(new Rect(Screen.width * 0.6f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), gameSettings.playerB.name);
	}

	public void activate() {
		playerAbilde = (Texture2D)Resources.Load(gameSettings.playerA.vsScreenBilde);
		playerBbilde = (Texture2D)Resources.Load(gameSettings.playerB.vsScreenBilde);
		timer = 0;
		active = true;
	}

	public bool isFinished() {
		return timer >= showTime;
	}

	public void deactivate() {
		active = false;
	}
}
