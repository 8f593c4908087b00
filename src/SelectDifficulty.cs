using UnityEngine;

/// <summary>
/// A button for each difficulty; GameFlow calls it from OnGUI until one is set on GameSettings.
/// </summary>
public class SelectDifficulty : MonoBehaviour {

	public GameSettings gameSettings;

	public void selectDifficulty() {
		if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), "Easy"))
			gameSettings.gameDifficulty = GameDifficulty.EASY;
		if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.height * 0.1f), "Normal"))
			gameSettings.gameDifficulty = GameDifficulty.NORMAL;
		if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "Hard"))
			gameSettings.gameDifficulty = GameDifficulty.HARD;
	}
}
