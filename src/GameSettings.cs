/*
 * Holds match settings: the selected character and game mode are static and shared by all
 * instances. Difficulty, rules, round wins, the spawned characters and eighteen costume prefabs
 * are per-instance fields. NOT_SPECIFIED, the first enum value and so the default, marks a choice
 * not yet made.
 */
using UnityEngine;

public enum GameDifficulty { NOT_SPECIFIED, EASY, NORMAL, HARD };
public enum GameRules { NOT_SPECIFIED, BEST_OF_3 };
public enum GameMode { SINGLE_MATCH, TOURNAMENT };

public class GameSettings: MonoBehaviour
{
	public static string selectedCharacter;
	public GameDifficulty gameDifficulty;
	public GameRules gameRules;
	public static GameMode gameMode;

	public int playerAwins;
	public int playerBwins;
	
	public CharacterSM playerA;
	public CharacterSM playerB;
	
	public CharacterSM CeliaA;
	public CharacterSM CeliaB;
	public CharacterSM CeliaC;
	public CharacterSM CirdinA;
	public CharacterSM CirdinB;
	public CharacterSM CirdinC;
	public CharacterSM ErikaA;
	public CharacterSM ErikaB;
	public CharacterSM ErikaC;
	public CharacterSM KrisA;
	public CharacterSM KrisB;
	public CharacterSM KrisC;
	public CharacterSM MomokoA;
	public CharacterSM MomokoB;
	public CharacterSM MomokoC;
	public CharacterSM TaoA;
	public CharacterSM TaoB;
	public CharacterSM TaoC;
	
	/// <summary>
	/// The shown code uses only index 0, where the chosen opponent is stored.
	/// </summary>
	public CharacterSM[] opponentList = new CharacterSM[11];
}
