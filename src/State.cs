/*
 * A node of a character's state graph: its animation, links to other State objects named after
 * inputs, NoMatch and animationDone links, and the hit type and damage it carries.
 */
using UnityEngine;

public enum HitType { NONE, LOW, MID, HIGH};

public class State : MonoBehaviour{

	public AnimationI charAnim;
	public bool onlyAcceptInputAfterAnimationEnd;
	
	public State UpRed;
	public State UpBlue;
	public State Up;
	
	public State Down;
	
	public State Forward;
	
	public State Backward;
	
	public State Red;
	
	public State Blue;
	
	public State NoMatch;
	
	public State animationDone;
	
	public HitType hitType;

	public float attackDamage;

}
