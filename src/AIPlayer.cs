using UnityEngine;

/// <summary>
/// Player B, the computer: starts on the right, faces player A and, after startAI(), closes in,
/// attacks and blocks. It decides every thinkTime seconds, a little longer than an attack lasts on
/// Hard; the difficulty sets how often it decides and how likely it blocks.
/// </summary>
public class AIPlayer : Fighter {

	// How close it walks before attacking, as a fraction of the screen width.
	public float attackRange = 0.12f;

	private MoveInterpreter enemyMI;
	private CharacterAnimator enemyCa;
	private bool acting = false;
	private float thinkTime = 0.6f;
	private int blockChance = 30;
	private float thinkTimer;

	void Start () {
		collisionDetector.playerB = this;
		setUp(0.7f);
	}

	void Update () {
		if(enemyCa != null)
			ca.flip = enemyCa.posX < ca.posX;
		string input = null;
		if(acting) {
			thinkTimer -= Time.deltaTime;
			if(thinkTimer <= 0) {
				thinkTimer = thinkTime;
				input = think();
			}
			// Walks on in between until in range.
			else if(mI.mState == character.walkForward && !inRange())
				input = "Forward";
		}
		step(input);
	}

	/// <summary>
	/// Walks in until in range, then blocks an attack of the enemy's by chance, else attacks.
	/// </summary>
	private string think() {
		if(!inRange())
			return "Forward";
		if(enemyMI.mState.attackDamage > 0 && Random.Range(0, 100) < blockChance) {
			mI.goToState(character.block);
			return null;
		}
		return Random.Range(0, 2) == 0 ? "Red" : "Blue";
	}

	private bool inRange() {
		return Mathf.Abs(enemyCa.posX - ca.posX) <= attackRange;
	}

	public void setEnemy(CharacterSM character, MoveInterpreter mI, CharacterAnimator ca) {
		enemyMI = mI;
		enemyCa = ca;
	}

	public void setDifficulty(GameDifficulty difficulty) {
		if(difficulty == GameDifficulty.EASY) {
			thinkTime = 1f;
			blockChance = 10;
		}
		else if(difficulty == GameDifficulty.HARD) {
			thinkTime = 0.35f;
			blockChance = 60;
		}
		else {
			thinkTime = 0.6f;
			blockChance = 30;
		}
	}

	public void startAI() {
		acting = true;
	}

	public override void reset() {
		acting = false;
		base.reset();
	}

	public void playKnockdownAnimation() {
		acting = false;
		mI.goToState(character.knockdownStanding);
	}

	/// <summary>
	/// Cheers only once back in standing idle, so an attack in progress is not cut off.
	/// </summary>
	public void playVictoryAnimation() {
		acting = false;
		if(mI.mState == character.standingIdle)
			mI.goToState(character.victory);
	}
}
