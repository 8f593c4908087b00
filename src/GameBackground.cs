using UnityEngine;

/// <summary>
/// The stage: its picture, drawn behind the fighters once active, and the edges they keep within,
/// as fractions of the screen width.
/// </summary>
public class GameBackground : MonoBehaviour {

	public float leftEdge = 0.1f;
	public float rightEdge = 0.9f;

	private Texture2D background;
	private bool active = false;

	void OnGUI () {
		if(active && Event.current.type == EventType.Repaint)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
	}

	public void loadBackground(string name) {
		background = (Texture2D)Resources.Load(name);
	}

	public void activate() {
		active = true;
	}
}
