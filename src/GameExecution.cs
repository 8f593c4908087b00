/*
 * Tracks both players' health and score during a round, draws their names and health bars, and
 * reports whether the round is over. A controller calls activate, feeds damage through playerHit,
 * polls checkIfRoundOver, and calls resetGame between rounds. Hit timers advanced in Update give
 * each player 0.2 s after taking damage in which further damage is ignored.
 */
using UnityEngine;

public enum roundResult { NOT_OVER, PLAYER_A_WINS, PLAYER_B_WINS, DRAW };

public class GameExecution : MonoBehaviour {
	
	public GameFlow gameFlow;

	public GUIStyle playerAnavnStyle;
	public GUIStyle playerBnavnStyle;

	public Texture2D healthBar;
	/// <summary>
	/// Health runs from 100 down to 0; playerHit clamps it at 0.
	/// </summary>
	private float playerAhealth;
	private float playerBhealth;
	private int playerAscore;
	private int playerBscore;
	private Rect playerAnavn;
	private Rect playerBnavn;
	private Rect playerAhealthBar;
	private Rect playerBhealthBar;
	
	private Color healthBarColor = new Color(1, 0, 0, 0.5f);
	
	public AudioSource punch1;
	public AudioSource punch2;
	
	private bool active = false;
	
	private float playerAhitTimer;
	private float playerBhitTimer;

	// Use this for initialization
	void Start () {
		playerAnavn = new Rect(Screen.width * 0.3f, Screen.height * 0.1f, Screen.width * 0.15f, Screen.height * 0.1f);
		playerBnavn = new Rect(Screen.width * 0.55f, Screen.height * 0.1f, Screen.width * 0.15f, Screen.height * 0.1f);
		playerAnavnStyle.fontSize = (int)(Screen.height * 0.05f);
		playerBnavnStyle.fontSize = (int)(Screen.height * 0.05f);
		playerAhealthBar = new Rect(0, Screen.height * 0.15f, 0, Screen.height * 0.05f);
		playerBhealthBar = new Rect(0, Screen.height * 0.15f, 0, Screen.height * 0.05f);
	}
	
	// Update is called once per frame
	void Update () {
		if(!active)
			return;
		playerAhitTimer += Time.deltaTime;
		playerBhitTimer += Time.deltaTime;
	}
	
	void OnGUI () {
		if(!active)
			return;
		if(Event.current.type != EventType.Repaint)
			return;
		GUI.Label(playerAnavn, gameFlow.gameSettings.playerA.name, playerAnavnStyle);
		GUI.Label(playerBnavn, gameFlow.gameSettings.playerB.name, playerBnavnStyle);
		showHealthBars();
	}
	
	public void activate() {
		active = true;
		playerAhealth = 100;
		playerBhealth = 100;
	}
	
	public bool gameIsRunning() {
		return active;
	}
	
	public void playerHit(float playerAdamage, float playerBdamage) {
		
		float newPlayerAdamage;
		float newPlayerBdamage;

		// Difficulty shifts damage in the human-side player A's favour on EASY and against it on
		// HARD. For example, 10 raw damage each on EASY costs A 8 and B 12; on HARD A loses 11 and
		// B loses 9. NORMAL and NOT_SPECIFIED leave damage unchanged.
		if(gameFlow.gameSettings.gameDifficulty == GameDifficulty.EASY)
		{
			newPlayerAdamage = playerAdamage * 0.8f;
			newPlayerBdamage = playerBdamage * 1.2f;
		}
		else if(gameFlow.gameSettings.gameDifficulty == GameDifficulty.HARD)
		{
			newPlayerAdamage = playerAdamage * 1.1f;
			newPlayerBdamage = playerBdamage * 0.9f;
		}
		else
		{
			newPlayerAdamage = playerAdamage;
			newPlayerBdamage = playerBdamage;
		}


		// The timer restarts only when damage actually lands, so hits absorbed inside the 0.2 s
		// window do not extend it.
		if(playerAhitTimer < 0.2f)
			newPlayerAdamage = 0;
		if(playerBhitTimer < 0.2f)
			newPlayerBdamage = 0;
		
		if(newPlayerAdamage > 0)
			playerAhitTimer = 0;
		if(newPlayerBdamage > 0)
			playerBhitTimer = 0;
		
		playerAhealth -= newPlayerAdamage;
		playerBhealth -= newPlayerBdamage;
		// Score goes to the player who dealt the damage, truncated to int: 12.5 damage to B gives
		// A 1250.
		playerAscore += (int)(newPlayerBdamage*100);
		playerBscore += (int)(newPlayerAdamage*100);
		if(playerAhealth < 0)
			playerAhealth = 0;
		if(playerBhealth < 0)
			playerBhealth = 0;
		// This test uses the raw damage, not the scaled damage. Every call plays at least one
		// sound, even when both damages are zero.
		if(playerAdamage > 0 && playerBdamage > 0) {
			punch1.Play();
			punch2.Play();
		}
		else if(Random.Range(0, 100) < 50)
			punch1.Play();
		else
			punch2.Play();
	}
	
	private void showHealthBars()
	{
		playerAhealthBar.x = Screen.width * 0.3f;
		// A's bar grows rightwards from 30% of screen width, and B's bar ends at 70% and grows
		// leftwards; each is 15% of screen width at full health. For example, B at 50 health on a
		// 1000 px screen gives x=625 and width 75.
		playerAhealthBar.width = (playerAhealth/100) * (Screen.width * 0.15f);
		playerBhealthBar.x = Screen.width*0.7f - (playerBhealth/100) * (Screen.width * 0.15f);
		playerBhealthBar.width = Screen.width*0.7f - playerBhealthBar.x;
		GUI.color = healthBarColor;
		GUI.DrawTexture(playerAhealthBar, healthBar);
		GUI.DrawTexture(playerBhealthBar, healthBar);
	}
	
	public roundResult checkIfRoundOver() {
		// Only BEST_OF_3 can end a round; under any other rules the result is always NOT_OVER.
		if(gameFlow.gameSettings.gameRules == GameRules.BEST_OF_3)
		{
			if(playerAhealth <= 0 || playerBhealth <= 0)
			{
				if(playerAhealth <= 0 && playerBhealth <= 0)
					return roundResult.DRAW;
				else if(playerAhealth <= 0)
					return roundResult.PLAYER_B_WINS;
				else if(playerBhealth <= 0)
					return roundResult.PLAYER_A_WINS;
			}
		}
		return roundResult.NOT_OVER;
	}
	
	/// <summary>
	/// Scores and hit timers carry over; only health and the active flag are reset.
	/// </summary>
	public void resetGame() {
		playerAhealth = 100;
		playerBhealth = 100;
		active = false;
	}
}
