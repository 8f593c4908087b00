using System;
using UnityEngine;

/// <summary>
/// Does the host's part in Unity's place: builds the Game scene's objects and the costume prefabs,
/// wires their inspector fields as the scene would and sets what the menu scenes would have set.
/// </summary>
public static class GameScene {

	public static string[] costumes = { "CeliaA", "CeliaB", "CeliaC", "CirdinA", "CirdinB", "CirdinC", "ErikaA", "ErikaB", "ErikaC",
		"KrisA", "KrisB", "KrisC", "MomokoA", "MomokoB", "MomokoC", "TaoA", "TaoB", "TaoC" };

	/// <summary>
	/// A single match for character, or with an opponent a tournament match at that difficulty.
	/// </summary>
	public static GameFlow build(string character, GameDifficulty difficulty, string opponent) {
		Application.LoadLevel("Game");
		GameSettings.selectedCharacter = character;
		GameSettings.gameMode = opponent == null ? GameMode.SINGLE_MATCH : GameMode.TOURNAMENT;
		if(opponent != null) {
			Tournament.player = new Tournament.Participant { navn = character };
			Tournament.opponent = new Tournament.Participant { navn = opponent };
			Tournament.tournamentDifficulty = difficulty;
		}

		GameObject scene = new GameObject("Game");
		GameFlow flow = scene.AddComponent<GameFlow>();
		flow.gameSettings = scene.AddComponent<GameSettings>();
		GameExecution execution = flow.gameExecution = scene.AddComponent<GameExecution>();
		execution.gameFlow = flow;
		execution.playerAnavnStyle = new GUIStyle();
		execution.playerBnavnStyle = new GUIStyle();
		execution.healthBar = new Texture2D(1, 1);
		execution.punch1 = scene.AddComponent<AudioSource>();
		execution.punch2 = scene.AddComponent<AudioSource>();
		flow.countdown = scene.AddComponent<Countdown>();
		flow.countdown.countStyle = new GUIStyle();
		flow.vsScreen = scene.AddComponent<VSscreen>();
		flow.vsScreen.gameSettings = flow.gameSettings;
		flow.selectDifficulty = scene.AddComponent<SelectDifficulty>();
		flow.selectDifficulty.gameSettings = flow.gameSettings;
		flow.showRoundResult = scene.AddComponent<ShowRoundResult>();
		flow.showRoundResult.gameSettings = flow.gameSettings;
		flow.gameBackground = scene.AddComponent<GameBackground>();
		flow.collisionDetector = scene.AddComponent<CollisionDetector>();
		flow.collisionDetector.gameExecution = execution;
		flow.mInput = scene.AddComponent<MachineInput>();
		scene.AddComponent<AssetLoader>().atlases = new string[] { "FighterA", "FighterB" };

		CharacterSM prefab = buildCharacter();
		foreach(string costume in costumes) {
			CharacterSM c = (CharacterSM)UnityEngine.Object.Instantiate(prefab);
			c.name = costume;
			typeof(GameSettings).GetField(costume).SetValue(flow.gameSettings, c);
		}
		return flow;
	}

	/// <summary>
	/// The one small character that every costume wears: a State graph with a BasicAnimation on each state.
	/// </summary>
	static CharacterSM buildCharacter() {
		GameObject go = new GameObject("Fighter");
		CharacterSM c = go.AddComponent<CharacterSM>();
		c.vsScreenBilde = "Vs";
		State idle = state(go, "idle", 4, 0, true);
		State forward = state(go, "walk", 4, 0.2f, true);
		State backward = state(go, "walk", 4, -0.15f, true);
		State block = state(go, "block", 2, 0, false);
		State duckStart = state(go, "duck", 2, 0, false);
		State duckEnd = state(go, "duck", 2, 0, false);
		State punch = state(go, "punch", 3, 0, false);
		State kick = state(go, "kick", 3, 0, false);
		State hitMid = state(go, "hit", 2, 0, false);
		State hitHigh = state(go, "hit", 2, 0, false);
		State knockbackMid = state(go, "hit", 2, -0.1f, false);
		State knockbackHigh = state(go, "hit", 2, -0.15f, false);
		State knockdown = state(go, "down", 3, 0, false);
		State victory = state(go, "win", 10, 0, false);
		((BasicAnimation)idle.charAnim).pingPong = true;
		((BasicAnimation)backward.charAnim).reverse = true;
		((BasicAnimation)duckEnd.charAnim).reverse = true;
		((BasicAnimation)victory.charAnim).skipZeroFrame = true;

		idle.Forward = forward;
		idle.Backward = backward;
		idle.Up = block;
		idle.Down = duckStart;
		idle.Red = punch;
		idle.Blue = kick;
		forward.Forward = forward;
		forward.Red = punch;
		forward.Blue = kick;
		forward.NoMatch = idle;
		backward.Backward = backward;
		backward.NoMatch = idle;
		punch.Blue = kick;
		duckStart.Down = duckStart;
		duckStart.NoMatch = duckEnd;
		punch.attackDamage = 8;
		punch.hitType = HitType.MID;
		kick.attackDamage = 12;
		kick.hitType = HitType.HIGH;
		block.onlyAcceptInputAfterAnimationEnd = punch.onlyAcceptInputAfterAnimationEnd = kick.onlyAcceptInputAfterAnimationEnd = true;
		block.animationDone = duckEnd.animationDone = punch.animationDone = kick.animationDone = idle;
		hitMid.animationDone = knockbackMid;
		hitHigh.animationDone = knockbackHigh;
		knockbackMid.animationDone = knockbackHigh.animationDone = idle;

		c.startState = c.standingIdle = idle;
		c.walkForward = forward;
		c.walkBackward = backward;
		c.block = block;
		c.duckStart = duckStart;
		c.duckEnd = duckEnd;
		c.hitMid = hitMid;
		c.hitHigh = hitHigh;
		c.knockdownStanding = knockdown;
		c.victory = victory;
		c.knockbackMid = knockbackMid;
		c.knockbackHigh = knockbackHigh;
		return c;
	}

	static State state(GameObject go, string animationName, int frames, float horizontalMovement, bool repeat) {
		BasicAnimation anim = go.AddComponent<BasicAnimation>();
		anim.AnimationName = animationName;
		anim.frames = frames;
		anim.horizontalMovement = horizontalMovement;
		anim.repeat = repeat;
		anim.HitMaskPath = "FighterHits";
		State s = go.AddComponent<State>();
		s.charAnim = anim;
		return s;
	}

	/// <summary>
	/// Where a user clicks the button showing that text, or null when none shows.
	/// </summary>
	public static Vector2? button(string text) {
		foreach(GUI.Drawing d in GUI.drawn)
			if(string.Equals(d.text, text, StringComparison.OrdinalIgnoreCase))
				return new Vector2(d.position.x + d.position.width / 2, d.position.y + d.position.height / 2);
		return null;
	}

	/// <summary>
	/// The texts the screen shows this frame.
	/// </summary>
	public static string texts() {
		string shown = "";
		foreach(GUI.Drawing d in GUI.drawn)
			if(!string.IsNullOrEmpty(d.text))
				shown += (shown == "" ? "" : " | ") + d.text;
		return shown;
	}
}

public static class Program {

	/// <summary>
	/// CHARACTER DIFFICULTY [OPPONENT]; each line of standard input holds the keys held in one frame.
	/// </summary>
	public static void Main(string[] args) {
		GameDifficulty difficulty = (GameDifficulty)Enum.Parse(typeof(GameDifficulty), args[1], true);
		GameScene.build(args[0], difficulty, args.Length > 2 ? args[2] : null);
		string shown = "";
		Vector2? click = null;
		for(int frame = 1; Application.loadedLevelName == "Game"; frame++) {
			string keys = Console.ReadLine();
			Input.held = keys == null ? new string[0] : keys.Split(' ');
			Host.frame(click);
			click = GameScene.button(args[1]);
			string texts = GameScene.texts();
			if(texts != shown)
				Console.WriteLine("{0,6:0.0}s  {1}", frame * Time.deltaTime, shown = texts);
		}
		Console.WriteLine("Level loaded: " + Application.loadedLevelName);
		if(GameSettings.gameMode == GameMode.TOURNAMENT) {
			foreach(Tournament.Participant p in new Tournament.Participant[] { Tournament.player, Tournament.opponent })
				Console.WriteLine("{0}: wins {1}, losses {2} (this match {3}-{4})", p.navn, p.wins, p.losses, p.recentWins, p.recentLosses);
		}
		else
			Console.WriteLine("totalMatches {0}, totalWins {1}", PlayerPrefs.GetInt("totalMatches", 0), PlayerPrefs.GetInt("totalWins", 0));
	}
}
