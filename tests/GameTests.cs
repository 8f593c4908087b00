/*
 * Plays matches frame by frame through Host.frame and checks them by what ends up in GUI.drawn, in
 * GameScene's texts and buttons, and in the fighters' states and positions. The static Play
 * helpers keep the current GameFlow in flow, which each test sets by building a scene. A, B and
 * health all read through flow, so they only make sense after a build. PlayerPrefs outlive a test,
 * so tests that count wins, unlocks or totals clear them first.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

// The engine's scene, time and settings are static, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	/// <summary>
	/// Set by fight and by tests that build their own scene; A, B and health read it.
	/// </summary>
	public static GameFlow flow;

	/// <summary>
	/// Builds CeliaA against TaoA at the given difficulty and runs frames until the fight runs,
	/// failing the test if that takes more than 5000 frames.
	/// </summary>
	public static GameFlow fight(GameDifficulty difficulty) {
		flow = GameScene.build("CeliaA", difficulty, "TaoA");
		Assert.True(until(() => flow.gameExecution.gameIsRunning()));
		return flow;
	}

	// Runs frames with those keys held until done answers true, for at most 5000 frames.
	public static bool until(Func<bool> done, params string[] keys) {
		// The keys stay held after the loop ends, until the next call to until or frames replaces
		// them.
		Input.held = keys;
		for(int i = 0; i < 5000; i++) {
			Host.frame(null);
			// done is checked only after a frame, so at least one frame always runs.
			if(done())
				return true;
		}
		return false;
	}

	public static void frames(int n, params string[] keys) {
		// With n = 3, n drops to 2, 1, 0 over three frames, so exactly n frames run; n = 0 still
		// runs one frame.
		until(() => --n <= 0, keys);
	}

	public static Fighter A { get { return flow.collisionDetector.playerA; } }
	public static Fighter B { get { return flow.collisionDetector.playerB; } }

	// A player's health, 0 for A and 1 for B, as its bar shows it.
	public static float health(int player) {
		// Index 0 or 1 only picks the right bar if A's bar is drawn before B's.
		float width = GUI.drawn.FindAll(d => d.texture == flow.gameExecution.healthBar)[player].position.width;
		// A bar 15% of the screen wide reads as 100. Rounding to three places lets floats such as
		// 92.8 compare exactly.
		return (float)Math.Round(width / (Screen.width * 0.15f) * 100, 3);
	}
}

public class MatchSetupTests {
	[Fact]
	public void SingleMatchPlaysTheSelectedCharacterAgainstAnotherUnlockedOne() {
		// With nothing unlocked, the opponent may only be an "A" costume.
		PlayerPrefs.DeleteAll();
		bool unlockedPicked = false;
		// Twenty builds with nothing unlocked, then twenty with every costume unlocked. Since the
		// opponent is picked at random, the last assertion only expects some non-"A" pick among
		// those twenty.
		for(int i = 0; i < 40; i++) {
			if(i == 20)
				foreach(string costume in GameScene.costumes)
					PlayerPrefs.SetInt("unlocked_" + costume, 1);
			// No opponent is given, so the game picks one.
			GameSettings settings = GameScene.build("KrisA", GameDifficulty.EASY, null).gameSettings;
			Host.frame(null);
			Assert.Equal("KrisA", settings.playerA.name);
			Assert.NotEqual("KrisA", settings.playerB.name);
			Assert.True(i >= 20 || settings.playerB.name.EndsWith("A"));
			unlockedPicked |= !settings.playerB.name.EndsWith("A");
		}
		Assert.True(unlockedPicked);

		// Console output is captured so the error message for an unknown name can be read back.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		GameScene.build("Nobody", GameDifficulty.EASY, null);
		Assert.ThrowsAny<Exception>(() => Host.frame(null));
		Assert.Contains("Ugyldig character navn: Nobody", output.ToString());
	}

	[Fact]
	public void TournamentMatchTakesItsFightersAndDifficultyAndAddsItsRounds() {
		flow = GameScene.build("ErikaB", GameDifficulty.HARD, "MomokoC");
		// Set before the first frame to show the match only adds its rounds to what the
		// participant already holds.
		Tournament.player.wins = 3;
		Host.frame(null);
		Assert.Equal("ErikaB", flow.gameSettings.playerA.name);
		Assert.Equal("MomokoC", flow.gameSettings.playerB.name);
		Assert.Equal(GameDifficulty.HARD, flow.gameSettings.gameDifficulty);
		// With the opponent given, no difficulty buttons appear.
		Assert.Null(GameScene.button("Easy"));

		Assert.True(until(() => Application.loadedLevelName != "Game"));
		Assert.Equal("Tournament", Application.loadedLevelName);
		Tournament.Participant p = Tournament.player, o = Tournament.opponent;
		// The player keeps its preset 3 wins and gains 2 losses and 2 recent losses. The opponent
		// has 2 wins and 2 recent wins, one per round it took.
		Assert.Equal(new[] { 3, 2, 0, 2, 2, 0, 2, 0 }, new[] { p.wins, p.losses, p.recentWins, p.recentLosses, o.wins, o.losses, o.recentWins, o.recentLosses });
	}

	[Fact]
	public void DeleteCharacterEndsItsWholeGameObject() {
		GameObject go = new GameObject();
		CharacterSM character = go.AddComponent<CharacterSM>();
		State state = go.AddComponent<State>();
		character.DeleteCharacter();
		// Destroyed objects compare equal to null, so all three must have ended.
		Assert.True(character == null && state == null && go == null);
	}
}

public class AnimationTests {
	[Fact]
	public void FramesFollowStartsRulesAndDrawAtTheirAtlasCutOuts() {
		CharacterSM c = fight(GameDifficulty.EASY).gameSettings.playerA;
		check(c.standingIdle, "idle0 idle1 idle2 idle3 idle2 idle1 idle0");
		check(c.walkBackward, "walk3 walk2 walk1 walk0");
		check(c.victory, "win01 win02 win03 win04 win05 win06 win07 win08 win09 win10");
	}

	static void check(State state, string names) {
		string[] name = names.Split(' ');
		// The animation must have exactly as many frames as names are listed.
		Assert.Equal(name.Length, state.charAnim.antallFrames());
		for(int i = 0; i < name.Length; i++) {
			// Cleared so that GUI.drawn[0] is this frame's draw alone.
			GUI.drawn.Clear();
			state.charAnim.drawFrame(i, 0.5f, 200, false, false);
			AtlasInfo atlas = AssetLoader.getAtlasInfo(name[i]);
			// The expected v is flipped. A cut-out at y 0.2 with height 0.3 must be drawn from 1 -
			// (0.2 + 0.3) = 0.5.
			Assert.Equal(new[] { atlas.x, 1 - (atlas.y + atlas.height) }, new[] { GUI.drawn[0].texCoords.x, GUI.drawn[0].texCoords.y });
			Assert.Equal(new Rect(360, 411, 160, 360), GUI.drawn[0].position);
		}
	}

	[Fact]
	public void AtlasesLoadOverFramesAndFramesWrapFlipAndCastShadows() {
		flow = GameScene.build("CeliaA", GameDifficulty.EASY, "TaoA");
		Host.frame(null);
		// Loading takes two frames: unfinished after the first, finished after the second.
		Assert.False(AssetLoader.isFinished());
		Host.frame(null);
		Assert.True(AssetLoader.isFinished());

		AnimationI idle = flow.gameSettings.playerA.standingIdle.charAnim;
		// Idle has 7 frames, so frame 8 wraps to 8 mod 7 = 1.
		Assert.Same(idle.getFrame(1), idle.getFrame(8));
		GUI.drawn.Clear();
		idle.drawFrame(0, 0.5f, 200, true, true);
		// With both flags set, two draws come out. The shadow comes first, in translucent black,
		// and the fighter second; both have a negative width, so they are drawn mirrored.
		Assert.Equal(new Rect(440, 612, -160, 160), GUI.drawn[0].position);
		Assert.Equal(new Color(0, 0, 0, 0.4f), GUI.drawn[0].color);
		Assert.Equal(new Rect(440, 411, -160, 360), GUI.drawn[1].position);
		Assert.Equal(Color.white, GUI.drawn[1].color);
	}
}

public class ScreenTests {
	[Fact]
	public void NoVersusScreenUntilADifficultyIsClickedAndThatOneApplies() {
		// Without an opponent the difficulty buttons appear, and 100 frames without a click leave
		// only them on screen.
		flow = GameScene.build("CeliaA", GameDifficulty.EASY, null);
		frames(100);
		Assert.Equal("Easy | Normal | Hard", GameScene.texts());
		Host.frame(GameScene.button("Hard"));
		Assert.Equal(GameDifficulty.HARD, flow.gameSettings.gameDifficulty);
		Assert.True(until(() => GameScene.texts().Contains("VS")));

		Assert.True(until(() => flow.gameExecution.gameIsRunning()));
		frames(7);
		flow.gameExecution.playerHit(10, 10);
		Host.frame(null);
		// On HARD the 10-point hits cost A 11 and B 9.
		Assert.Equal(new[] { 89f, 91 }, new[] { health(0), health(1) });
	}

	[Fact]
	public void VersusScreenThenStageAndPlayersThenCountdownThenTheFight() {
		flow = GameScene.build("CeliaA", GameDifficulty.NORMAL, "TaoA");
		string shown = "";
		string seen = "";
		int versusFrames = 0;
		// Appends each new text to seen and counts frames showing "VS". During "3" it expects the
		// stage as the first textured draw and 5 textured draws in all, 1 + 2 × 2. Until the fight
		// runs, both fighters must stay at 0.3 and 0.7 even with "right" held.
		Assert.True(until(() => {
			if(GameScene.texts() != shown)
				seen += "/" + (shown = GameScene.texts());
			if(shown.Contains("VS"))
				versusFrames++;
			// The stage, then each fighter with its shadow.
			if(shown == "3")
				Assert.Equal("Background 5", GUI.drawn.Find(d => d.texture != null).texture.name + " " + GUI.drawn.FindAll(d => d.texture != null).Count);
			if(A != null && !flow.gameExecution.gameIsRunning())
				Assert.Equal(new[] { 0.3f, 0.7f }, new[] { A.ca.posX, B.ca.posX });
			return flow.gameExecution.gameIsRunning();
		}, "right"));
		// The empty entry between "//" is the stretch showing stage and players with no text.
		Assert.Equal("/CeliaA | VS | TaoA//3/2/1/CeliaA | TaoA", seen);
		// At 1/30 second a frame, about 90 frames is three seconds of versus screen.
		Assert.InRange(versusFrames, 89, 92);
		frames(20);
		// Once the fight runs, held "right" moves A forward and B closes in as well.
		Assert.True(A.ca.posX > 0.3f && B.ca.posX < 0.7f);
	}

	[Fact]
	public void RoundsEndWithTheirResultAndTheMatchWithItsStatistics() {
		// Cleared so the match totals start from zero.
		PlayerPrefs.DeleteAll();
		flow = GameScene.build("CeliaA", GameDifficulty.NORMAL, null);
		// The buttons exist only after the first frame.
		frames(1);
		Host.frame(GameScene.button("Normal"));
		Assert.True(until(() => flow.showRoundResult.isActive()));
		Assert.EndsWith(flow.gameSettings.playerB.name + " wins", GameScene.texts());
		Assert.Equal(0, health(0));
		Assert.Equal(1, flow.gameSettings.playerBwins);
		Assert.True(until(() => !flow.showRoundResult.isActive()));
		// After the result, both fighters are back at their start positions, and the next round
		// starts at full health.
		Assert.Equal(new[] { 0.3f, 0.7f }, new[] { A.ca.posX, B.ca.posX });
		Assert.True(until(() => flow.gameExecution.gameIsRunning()));
		Assert.Equal(new[] { 100f, 100f }, new[] { health(0), health(1) });
		Assert.True(until(() => flow.showRoundResult.isActive()));

		Assert.True(until(() => Application.loadedLevelName != "Game"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(2, flow.gameSettings.playerBwins);
		// One match played, none won by the player.
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("totalMatches", 0), PlayerPrefs.GetInt("totalWins", 0) });
	}

	[Fact]
	public void HitsScaleByDifficultyOncePerWindowAndADrawCountsForNeither() {
		PlayerPrefs.DeleteAll();
		GameExecution execution = fight(GameDifficulty.EASY).gameExecution;
		frames(7);
		execution.playerHit(10, 10);
		execution.playerHit(10, 10);
		Host.frame(null);
		// Only the first of the two hits in the same frame counts. On EASY that costs A 8 and B
		// 12.
		Assert.Equal(new[] { 92f, 88 }, new[] { health(0), health(1) });
		// Read by reflection from the private field playerAscore, so renaming it breaks this test.
		FieldInfo score = typeof(GameExecution).GetField("playerAscore", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(1200, score.GetValue(execution));

		frames(7);
		// Both healths drop to zero at once, which checkIfRoundOver reports as DRAW.
		execution.playerHit(1000, 1000);
		Assert.Equal(roundResult.DRAW, execution.checkIfRoundOver());
		Assert.True(until(() => flow.showRoundResult.isActive()));
		Assert.EndsWith("Draw", GameScene.texts());
		Assert.Equal(new[] { 0, 0 }, new[] { flow.gameSettings.playerAwins, flow.gameSettings.playerBwins });
	}
}

public class FighterTests {
	[Fact]
	public void KeysMovePlayerAAndItsAttacksLowerBsHealth() {
		fight(GameDifficulty.EASY);
		// Ninety frames of "left" press A against the stage's left edge and no further.
		frames(90, "left");
		Assert.Equal(flow.gameBackground.leftEdge, A.ca.posX);
		Assert.True(until(() => health(1) < 100, "z"));
	}

	/// <summary>
	/// The helper below counts frames, not seconds, but at a fixed step the ratio is the same.
	/// </summary>
	[Fact]
	public void TheOpponentWinsAndFasterOnHard() {
		// By the AI's pace as well as by the damage scaling.
		Assert.True(2 * secondsToWin(GameDifficulty.HARD) < secondsToWin(GameDifficulty.EASY));
	}

	static int secondsToWin(GameDifficulty difficulty) {
		fight(difficulty);
		int count = 0;
		// ++count > 0 is always true; it only counts each frame.
		Assert.True(until(() => ++count > 0 && flow.showRoundResult.isActive()));
		Assert.Equal(1, flow.gameSettings.playerBwins);
		return count;
	}

	[Fact]
	public void AtRoundEndTheLoserIsKnockedDownAndTheWinnerCheers() {
		fight(GameDifficulty.HARD);
		Assert.True(until(() => flow.showRoundResult.isActive()));
		// Compared as references: once the level loads, every destroyed state equals null.
		Assert.True(until(() => ReferenceEquals(B.mI.mState, B.character.victory)));
		frames(30);
		// Thirty frames after B's cheer, the loser A is in its knockdown state.
		Assert.Same(A.character.knockdownStanding, A.mI.mState);
		// A pose that does not loop holds its last frame.
		Assert.Equal(2, A.ca.frame(A.mI.mState.charAnim));
	}

	[Fact]
	public void StatesMoveOnInputNoMatchAndAnimationEnd() {
		CharacterSM c = fight(GameDifficulty.EASY).gameSettings.playerA;
		// A standalone interpreter driven only by input names, without any frames.
		MoveInterpreter m = new MoveInterpreter(new CharacterAnimator());
		m.goToState(c.standingIdle);
		m.update("Forward");
		Assert.Same(c.walkForward, m.mState);
		// "Down" has no move from walking, so the state falls back to idle.
		m.update("Down");
		Assert.Same(c.standingIdle, m.mState);
		m.update("Red");
		State punch = m.mState;
		// Blue presses during the punch's first six updates are ignored. By the twelfth, Blue
		// leads to a high attack.
		Assert.Equal(8, punch.attackDamage);
		for(int i = 0; i < 6; i++)
			m.update("Blue");
		Assert.Same(punch, m.mState);
		for(int i = 0; i < 6; i++)
			m.update("Blue");
		Assert.Equal(HitType.HIGH, m.mState.hitType);
		// Without input, the attack runs out and returns to idle.
		for(int i = 0; i < 12; i++)
			m.update(null);
		Assert.Same(c.standingIdle, m.mState);
	}

	[Fact]
	public void AnAttackHitsOnceNotThroughABlockAndTheOpponentBlocks() {
		fight(GameDifficulty.HARD);
		B.reset();
		// Puts A at 0.6, close to B, and starts A's Blue attack against a blocking B.
		A.ca.posX = 0.6f;
		B.mI.goToState(B.character.block);
		A.mI.goToState(A.character.standingIdle.Blue);
		frames(12);
		Assert.Equal(100, health(1));
		Assert.Same(B.character.standingIdle, B.mI.mState);

		int sounds = flow.gameExecution.punch1.plays + flow.gameExecution.punch2.plays;
		A.mI.goToState(A.character.standingIdle.Red);
		frames(12);
		// On HARD, 8 damage becomes 7.2, the same 0.9 factor as 10 → 9 in the difficulty test.
		Assert.Equal(92.8f, health(1));
		// One landed hit plays exactly one of the two punch sounds.
		Assert.Equal(sounds + 1, flow.gameExecution.punch1.plays + flow.gameExecution.punch2.plays);

		((AIPlayer)B).startAI();
		// With its AI running, B blocks A's held "z" attacks.
		Assert.True(until(() => ReferenceEquals(B.mI.mState, B.character.block), "z"));
	}
}
