/*
 * Holds a character's named State references, which other components use to send it into idle,
 * walking, blocking, hit, knockdown, knockback and victory states; DeleteCharacter destroys the
 * character's whole GameObject.
 */
using UnityEngine;

public class CharacterSM : MonoBehaviour {
	public string name;
	public string vsScreenBilde;
	public State startState;
	public State standingIdle;
	public State walkForward;
	public State walkBackward;
	public State block;
	public State duckStart;
	public State duckEnd;
	public State hitMid;
	public State hitHigh;
	public State knockdownStanding;
	public State victory;
	public State knockbackMid;
	public State knockbackHigh;
	
	
	public void DeleteCharacter() {
		Destroy(this.gameObject);
	}
}
