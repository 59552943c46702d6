/*
 * Animator state and parameter hashes shared by GameSetup and every PlayerAI, computed once.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{
	/// <summary>
	/// PlayerAI compares these state hashes with layer 0's nameHash, so each name includes the
	/// "Base Layer." prefix; a renamed state or layer in the controller must be renamed here too.
	/// </summary>
	public int locomotionState = Animator.StringToHash("Base Layer.Locomotion");
	public int idleState = Animator.StringToHash("Base Layer.Idle");
	public int tackleState = Animator.StringToHash("Base Layer.Tackle");
	public int qbThrowEndState = Animator.StringToHash("Base Layer.QBThrowEnd");
	public int kickBallEnd = Animator.StringToHash("Base Layer.KickBallEnd");
	/// <summary>
	/// Parameter hashes use bare names, so they match the string calls such as SetBool("HasBall")
	/// elsewhere.
	/// </summary>
	public int speedFloat = Animator.StringToHash("Speed");
	public int hasBallBool = Animator.StringToHash("HasBall");
	public int isBlockingBool = Animator.StringToHash("IsBlocking");
	public int catchTypeInt = Animator.StringToHash("CatchType");
	public int stanceInt = Animator.StringToHash("Stance");
	public int handBallBool = Animator.StringToHash("HandBall");
	public int throwBallBool = Animator.StringToHash("ThrowBall");
}
