using UnityEngine;

/// <summary>
/// Finds hits between the two fighters while a round runs: an attacking frame whose hit mask
/// reaches the other fighter deals the attacking state's attackDamage, once for that attack, and
/// puts the one hit into hitMid or hitHigh; a fighter in its block state takes no damage.
/// </summary>
public class CollisionDetector : MonoBehaviour {

	public GameExecution gameExecution;
	public Fighter playerA;
	public Fighter playerB;

	// The attack of each player that has already landed.
	private State landedA;
	private State landedB;

	void Update () {
		if(playerA == null || playerB == null || !gameExecution.gameIsRunning())
			return;
		State attackA = playerA.mI.mState;
		State attackB = playerB.mI.mState;
		bool aHits = reaches(playerA, playerB, ref landedA);
		bool bHits = reaches(playerB, playerA, ref landedB);
		float playerBdamage = aHits ? strike(attackA, playerB) : 0;
		float playerAdamage = bHits ? strike(attackB, playerA) : 0;
		// Both in one call on a trade.
		if(playerAdamage > 0 || playerBdamage > 0)
			gameExecution.playerHit(playerAdamage, playerBdamage);
	}

	private bool reaches(Fighter attacker, Fighter target, ref State landed) {
		State attack = attacker.mI.mState;
		if(attack != landed)
			landed = null;
		if(landed != null || attack.attackDamage <= 0)
			return false;
		float distance = (target.ca.posX - attacker.ca.posX) * (attacker.ca.flip ? -1 : 1);
		if(!attack.charAnim.getFrame(attacker.ca.frame(attack.charAnim)).hits(distance))
			return false;
		landed = attack;
		return true;
	}

	private float strike(State attack, Fighter target) {
		CharacterSM c = target.character;
		if(target.mI.mState == c.block)
			return 0;
		target.mI.goToState(attack.hitType == HitType.HIGH ? c.hitHigh : c.hitMid);
		return attack.attackDamage;
	}
}
