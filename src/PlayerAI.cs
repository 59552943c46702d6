/*
 * Drives one player's decisions during a play, using GameSetup (mainScript) as the shared source
 * and sink for play state, rosters, the ball and the ball holder. Setup goes through init and
 * SetReferences, then setPlayInfo and setupOffPlay or setupDefPlay before each play; these fill
 * the fields (path, flipVal, defType, tackleTimer) that the per-call movers read. Each call of
 * runOffense, runOffenseBH or runDefense picks a target point and passes a zero or positive
 * velocity to MovementManagement, which turns the rigidbody and sets the animator's speed
 * parameter and playback rate. Contact between opposing players starts blocks in OnCollisionEnter,
 * and the two blockers stay linked until blockDuration runs out. Tackles, broken tackles, fumbles,
 * sacks and tackle counts are resolved here and written back into mainScript's fields and stat
 * arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAI : MonoBehaviour
{
	public float speed = 1f;						   // How fast the enemy will move.
	public Animator anim;
	private GameSetup mainScript;
	private BallScript ballScript;
	public SollaNexScript axisScript;
	private HashIDs hash;                             

	private float turnSmoothing = 100f;           	 // How fast the enemy will turn to face the player.
	private float speedDampTime = 0.05f;              // The damping for the speed parameter
	private float distToAllowTackle = 0.9f;			  // How close can you be to the ball holder to attempt a tackle
	/// <summary>
	/// Ratings copied by init; breakTackle, getBlockDuration and checkForFumble read
	/// tackleBreaking, blockBreaking, tackling, blocking and fumbling, while the rest are only
	/// exposed through getters.
	/// </summary>
	public int tackleBreaking;
	public int fumbling;
	public int catching;
	public int blocking;
	public int throwingAccuracy;
	public int kickingPower;
	public int kickingAccuracy;
	public int blockBreaking;
	public int tackling;
	
	public int number;
	private int height;
	private int weight;
	public string playerName;
	public string position;
	
	private float v = 0f;							 //Direction (x axis) for the enemy
	/// <summary>
	/// Index of the current waypoint's x entry in path; setupOffPlay starts it at 1 and each
	/// reached waypoint adds 3.
	/// </summary>
	private int pathIndex = 0;
	/// <summary>
	/// Added to speed as animator playback rate; taken from a waypoint's third entry times 0.1, so
	/// an entry of 5 adds 0.5.
	/// </summary>
	private float speedMod = 0f;

	public bool reachedGoal = false;

	public int statsIndex;

	/// <summary>
	/// Set by gotoCatchPos: runOffense then heads for the catch spot and tries catch types instead
	/// of walking the path; setupOffPlay clears it.
	/// </summary>
	private bool forceMove = false;
	private bool foundHole = false;

	//OFFENSE
	private short[] path;
	public Vector3 target;
	public bool caughtAnim = false;
	private float distAdj;
	private float heightAdj;
	/// <summary>
	/// Slide point set by catch type 3; runOffense moves toward it every call while it is nonzero,
	/// and setupOffPlay zeroes it.
	/// </summary>
	private Vector3 shiftPos;
	public bool onUserTeam;
	public bool isTackled = false;

	public bool lookForBlockers = false;
	public bool isBlocking = false;
	/// <summary>
	/// Shared by both players of a block; runOffense subtracts 4 per call and ends the block at
	/// zero or below.
	/// </summary>
	public int blockDuration = 0;


	//DEFENSE
	public int tackleType = 0;
	public GameObject inBlockWith;
	public PlayerAI inBlockWithScript;
	/// <summary>
	/// When true, runDefense pursues the ball holder; set by the reaction countdown, by
	/// detectHandoff on pass plays, or by a defType 3 player reaching its spot, and cleared by
	/// setupDefPlay.
	/// </summary>
	private bool killBH = false;
	public Transform circle;
	public bool onOffense;
	public int sprint;
	/// <summary>
	/// Freeze counter: runDefense stops movement while it is 0 or more and subtracts 2 per call; a
	/// receiver's route sets it on its covering defender.
	/// </summary>
	public int stunDur;
	public Transform coverageOn;
	public PlayerAI coveringPlayerScript;
	/// <summary>
	/// Offensive role from path[0]; nonzero lets OnCollisionEnter start a block, and 1 also makes
	/// an idle blocker escort the ball holder. setupDefPlay sets it to 0.
	/// </summary>
	public int blockType;
	/// <summary>
	/// Tackle window counter: checkForBeginTackle sets 0, runDefense adds 4 per call and closes the
	/// window at 30 or more; setPlayInfo sets exactly 30.
	/// </summary>
	private int tackleTimer;
	/// <summary>
	/// Delay before pursuit after a handoff; runDefense subtracts 4 per call and sets killBH when
	/// it crosses zero.
	/// </summary>
	private int reactionTimer;
	/// <summary>
	/// 1 or -1 from the play setup; mirrors every x offset read from path.
	/// </summary>
	private int flipVal;

	private float runPlaySpeed = 0.875f;

	public float savedSpeed;
	/// <summary>
	/// Captured when a tackle starts and read when it lands: dot of the holder's facing with the
	/// direction from holder to tackler, so near 1 means the tackler was in front and near -1
	/// behind.
	/// </summary>
	private float savedDot;
	private float savedTackleAng;
	private float savedBHAng;

	//AUDIO
	public int normSpeed;
	public AudioClip[] playerSounds;

	public Transform trans;
	public Transform pivotTrans;
	public CapsuleCollider capCollider;
	public Transform rightHandFinger;
	public Transform leftHandFinger;
	public Transform rightHand;
	public Rigidbody rigidbd;
	public AudioSource audioSrc;
	public Renderer rend;
	
	//DEF
	private Vector3 homePos;
	private Vector3 topLeft;
	private Vector3 topRight;
	private Vector3 botLeft;
	private Vector3 botRight;
	private int coverageTarget;
	/// <summary>
	/// Defensive role from path[0]: 1 shadows coverageOn, 2 covers a zone, 3 moves to a spot then
	/// pursues, 4 holds position and goes for the ball on kickoffs.
	/// </summary>
	public int defType;

	public MeshRenderer circleRend;

	void Start()
	{
		tackleType = 0;
		caughtAnim = false;
		v = 0f;
		pathIndex = 0;
		runPlaySpeed = 0.875f;
		circleRend.enabled = false;
	}

	/// <summary>
	/// Turns the speed rating into a playback rate: a QB loses 15 points first, then speed is spd
	/// times 0.0125. For spd 80 a non-QB gets 1.0, while a QB gets 0.8125 with normSpeed 65.
	/// </summary>
	public void init(float spd, int tlkbrk, int fum, int ctch, int blk, int thracc, int kckpwr, int kckacc, int blkbrk, int tkl, int num, string nam, string pos)
	{
		circleRend.enabled = false;
		flipVal = 1;
		if(pos == "QB")
		{
			spd -= 15f;
		}
		normSpeed = Mathf.CeilToInt(spd);
		speed = spd * .01f + (spd * .0025f);
		savedSpeed = speed;

		runPlaySpeed = 0.875f;
		
		tackleBreaking = tlkbrk;
		fumbling = fum;
		catching = ctch;
		blocking = blk;
		throwingAccuracy = thracc;
		kickingPower = kckpwr;
		kickingAccuracy = kckacc;
		blockBreaking = blkbrk;
		tackling = tkl;
		
		number = num;
		playerName = nam;
		position = pos;
		
		tackleType = 0;
		caughtAnim = false;
		v = 0f;
		pathIndex = 0;
	}

	/// <summary>
	/// Caches the hash, ball and axis references; must run before anything that reads mainScript or
	/// hash.
	/// </summary>
	public void SetReferences(GameSetup g)
	{
		mainScript = g;
		hash = mainScript.hash;
		ballScript = mainScript.ballScript;
		axisScript = mainScript.axisScript;
	}

	/// <summary>
	/// Plays clip i only while sound is on and a play is active; i must be a valid index into
	/// playerSounds.
	/// </summary>
	public void PlaySound(int i)
	{
		if(mainScript.soundOn && mainScript.playActive)
		{
			audioSrc.clip = playerSounds[i];
			audioSrc.Play();
		}
	}

	/// <summary>
	/// Any positive velocity turns the body toward target (unless reachedGoal, caughtAnim,
	/// isTackled or isBlocking is set) and damps the animator speed float toward 5.5; zero sets it
	/// to 0 at once.
	/// </summary>
	void MovementManagement(float velocity)
	{
		if(velocity > 0)
		{
			if(!reachedGoal && !caughtAnim && !isTackled && !isBlocking)
			{
				setRotation();
			}
			
			anim.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime); 
		}
		else
		{
			anim.SetFloat(hash.speedFloat, 0);
		}
		
		// User's defenders outside a turnover gain (difficulty - 1) / 13 * 0.1, so difficulty 14
		// adds 0.1 and 1 adds nothing; the user's offense loses 0.02 per samePlayCounter, so 3
		// repeats cost 0.06. Other cases stay 0.
		float animAdj = 0;
		if(!onUserTeam && mainScript.userOnOffense && !mainScript.turnover)
		{
		}
		else if(onUserTeam && !mainScript.userOnOffense && !mainScript.turnover)
		{
			animAdj = ( ((float)mainScript.difficulty - 1) / 13 ) * 0.1f;
		}
		else if(onUserTeam && mainScript.userOnOffense)
		{
			//offense
			animAdj -= mainScript.samePlayCounter * 0.02f;
		}
		
		// Limit Punter from running too quickly
		if(mainScript.playType == PlayType.Punt && mainScript.ballHolder == null && mainScript.ballThrown)
		{
			// A fixed rate replaces the rating-based one while a punt is in the air with no
			// holder.
			anim.speed = 1.3f;
		}
		else
		{
			anim.speed = speed + speedMod + animAdj;
		}
	}
	
	/// <summary>
	/// Quaternion.Lerp clamps its factor to 1, so the default 100 * deltaTime (about 1.67 at 60
	/// fps) snaps straight to the target heading; a ball holder turns only 16 * deltaTime behind
	/// the line and 10 * deltaTime past it, about 27% and 17% of the remaining angle per frame at
	/// 60 fps.
	/// </summary>
	void setRotation()
	{
		Vector3 vF = new Vector3(target.x, 0, target.z);
		Vector3 targetDir = vF - trans.position;
	
		// Skips LookRotation when already on the target point, keeping the current heading.
		if (targetDir != Vector3.zero)
		{ 
			Quaternion targetRotation = Quaternion.LookRotation(targetDir, Vector3.up);
			float ts = turnSmoothing;
			if(mainScript.ballHolder == gameObject)
			{
				if(trans.position.z < mainScript.ballOn - 0.1f)
				{
					ts = 16;
				}
				else
				{
					ts = 10;
				}
			}
			
			Quaternion newRotation = Quaternion.Lerp(rigidbd.rotation, targetRotation, ts * Time.deltaTime);
			
			rigidbd.MoveRotation(newRotation);
		}
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		// Only collisions with another PlayerAI matter; each one nudges the other body with small
		// forward and right forces before any block test.
		GameObject go = collisionInfo.gameObject;	
		PlayerAI pAI = go.GetComponent<PlayerAI>();

		if(pAI == null)
		{
			return;
		}

		pAI.rigidbd.AddForce(Vector3.forward);
		pAI.rigidbd.AddForce(Vector3.right);

		if(pAI.getAnimator().GetCurrentAnimatorStateInfo(0).nameHash == hash.tackleState || mainScript.playOver)
		{
			return;
		}

		// Block needs: ballState not 6, a nonzero blockType here, the other's tackleTimer exactly
		// 30 (a started tackle leaves it at 32 or 33), opposite teams, neither player holding the
		// ball, neither already blocking, and not already paired.
		if(mainScript.ballState != 6 && blockType != 0 && pAI.tackleTimer == 30 && onUserTeam != pAI.onUserTeam && mainScript.ballHolder != gameObject && !isBlocking && !pAI.isBlocking && go != inBlockWith && mainScript.ballHolderScript.number != number && mainScript.ballHolderScript.number != pAI.number)
		{
			PlaySound(Random.Range(6,14));

			// Both players are linked to each other and share one duration, which runOffense
			// counts down before unlinking both.
			lookForBlockers = true;
			isBlocking = true;
			reachedGoal = true;
			pAI.isBlocking = true;
			inBlockWith = go;
			inBlockWithScript = pAI;
			inBlockWithScript.inBlockWithScript = this;
			pAI.inBlockWith = gameObject;
			pAI.getAnimator().SetBool(hash.isBlockingBool, true);
			anim.SetBool(hash.isBlockingBool, true);
			blockDuration = getBlockDuration(pAI);
			pAI.blockDuration = blockDuration;
		}
	}

	/// <summary>
	/// Timers run first, then one branch picks the target: turnover return, ball chase, tackle
	/// start, tackle resolution, pursuit, ball in the air, or pre-throw coverage by defType.
	/// Blocking and stun then override, and MovementManagement applies the result.
	/// </summary>
	public void runDefense()
	{
		float newSpeedMod = 0;
		// The window lasts 8 calls from checkForBeginTackle's 0 (4, 8, ... 28, 32), then tackle
		// type and caughtAnim reset; a broken tackle's 29 closes it on the next call.
		if(tackleTimer < 30)
		{
			tackleTimer+=4;
			if(tackleTimer >= 30)
			{
				setTackleType(0);
				caughtAnim = false;
			}
		}
		
		// A reactionTimer of 15 passes 11, 7 and 3, and hits -1 on the fourth call, setting
		// killBH; a start of 0 or less skips the countdown.
		if(reactionTimer > 0)
		{
			reactionTimer-=4;
			if(reactionTimer <= 0)
			{
				killBH = true;
			}
		}
		
		if(mainScript.turnover)
		{
			// A defender holding the ball after a turnover runs toward negative z, aiming 80
			// degrees off the direction to the nearest tackler behind it. Facing -z, rotating by
			// -80 when the tackler has lower x points toward +x, away from it; runOffenseBH uses
			// the opposite signs because its runner faces +z.
			if(mainScript.ballHolder == gameObject)
			{
				caughtAnim = false;
				Vector3 potTaclPos = findPotTacklers();
				
				if(potTaclPos != Vector3.zero)
				{
					Vector3 direction = potTaclPos - trans.position;
					
					if(direction != Vector3.zero)
					{
						pivotTrans.rotation = Quaternion.LookRotation(direction, Vector3.up);
						
						if(trans.position.x > potTaclPos.x)
						{
							pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, -80f, 0);
						}
						else
						{
							pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, 80f, 0);
						}
						
						target = new Vector3(trans.position.x + pivotTrans.forward.x, 0, trans.position.z + pivotTrans.forward.z);
					}
					else
					{
						target = new Vector3(trans.position.x, 0, -2);
					}
				}
				else
				{
					target = new Vector3(trans.position.x, 0, -2);
				}
			}
			else
			{
				// Teammates block for the returner, or trail 9 units behind the holder in z, or go
				// for a loose ball.
				target = findBlockTarget();
				if(target == Vector3.zero)
				{
					if(mainScript.ballHolder != null)
					{
						target = mainScript.ballHolderScript.trans.position - new Vector3(0, 0, 9);
					}
					else
					{
						target = mainScript.ballScript.trans.position;
					}
				}
			}
		}
		else		// If not Turnover
		{
			// Outside kickoffs, every defender except defType 4 goes for the ball when ballState
			// is 6 or a punt is in the air.
			if( !(defType == 4 || mainScript.playType == PlayType.Kickoff) && (mainScript.ballState == 6 || ((mainScript.playType == PlayType.Punt && mainScript.ballThrown)) ) )
			{
				target = mainScript.ballScript.trans.position;
			}
			else if(mainScript.ballState == 6 && (defType == 4 && mainScript.playType == PlayType.Kickoff || mainScript.onsideKick))
			{
				target = mainScript.ballScript.trans.position;
			}
			else if(checkForBeginTackle())
			{
				
			}
			else if(checkForApplyTackle())
			{
				
			}
			else if(killBH && mainScript.ballHolder != null && !isBlocking)
			{
				// Pursuit leads a moving holder. From behind (negative dot), e.g. holder at z 10
				// facing +z with the defender 5 back, target z = 10 + 0.4*5 + 0.5*5 = 14.5; from
				// in front it aims 0.6 * dist along the holder's facing. A still holder is chased
				// directly.
				float dist = Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position);
				if(mainScript.ballHolderScript.rigidbd.velocity != Vector3.zero)
				{
					Vector3 direc = trans.position - mainScript.ballHolderScript.trans.position;
					if(Vector3.Dot(mainScript.ballHolderScript.trans.forward, direc) < 0)
					{
						target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * dist * 0.4f) + Vector3.forward * dist * 0.5f;
					}
					else
					{
						target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * dist *0.6f);
					}
				}
				else
				{
					target = mainScript.ballHolderScript.trans.position;
				}
				
				
				// Keeps the pursuit point within x ±12.7 and z -4.5 to 52.5; once the holder is
				// down the defender stops in place.
				if(target.x > 12.7f)
				{
					target = new Vector3(12.7f, 0, target.z);
				}
				else if(target.x < -12.7f)
				{
					target = new Vector3(-12.7f, 0, target.z);
				}
				
				if(target.z > 52.5f)
				{
					target = new Vector3(target.x, 0, 52.5f);
				}
				else if(target.z < -4.5f)
				{
					target = new Vector3(target.x, 0, -4.5f);
				}
				
				if(mainScript.ballHolderScript.isTackled)
				{
					target = trans.position;
				}
			}
			else if((mainScript.ballState == (int)BallState.Thrown && mainScript.passDestination.z > mainScript.ballOn) || (mainScript.ballState == (int)BallState.Kicked && (mainScript.playType == PlayType.Punt || mainScript.playType == PlayType.Kickoff) ) )
			{
				// If kickoff, hang back
				if(mainScript.playType == PlayType.Kickoff)
				{
					if(defType == 4 || mainScript.onsideKick)
					{
						target = mainScript.passDestination;
					}
					else
					{
						// Non-returners on kickoffs set up offset by path[1] in x and 5 or 6 short
						// of the landing spot, as statsIndex is even or odd.
						target = new Vector3(mainScript.passDestination.x + path[1], 0, mainScript.passDestination.z - 5 - statsIndex%2);
					}
				}
				else
				{
					target = mainScript.passDestination;
				}
				if(mainScript.playType == PlayType.Punt || mainScript.playType == PlayType.Kickoff)
				{
					// Only one clamp applies per call: z capped at 43 on punts, otherwise x kept
					// within ±12.75.
					if(target.z > 43 && mainScript.playType == PlayType.Punt)
					{
						target = new Vector3(target.x, 0, 43);
					}
					else if(target.x < -12.75f)
					{
						target = new Vector3(-12.75f, 0, target.z);
					}
					else if(target.x > 12.75f)
					{
						target = new Vector3(12.75f, 0, target.z);
					}
				}
				
				if(mainScript.ballState == (int)BallState.Thrown || mainScript.ballState == (int)BallState.Kicked)
				{
					// Within 0.2 the defender snaps onto the spot and faces the ball before the
					// interception check.
					if(Vector3.Distance(trans.position, target) < 0.2f)
					{
						trans.position = target;
						axisScript.FaceDirection(gameObject, mainScript.ballScript.trans.position);
					}
				}
				
				CheckForInt();
			}
			else if(!mainScript.ballThrown)
			{
				//Check Player Def Type
				if(defType == 1)
				{
					// defType 1: stand when within 0.4 of the covered player; while that player is
					// behind the line, wait at ballOn + 3 level with its x; otherwise follow it.
					if(Vector3.Distance(trans.position, coverageOn.position) < 0.4f)
					{
						newSpeedMod = 0;
						target = trans.position;
					}
					else if(coverageOn.position.z < mainScript.ballOn)
					{
						Vector3 onBall = new Vector3(coverageOn.position.x, 0, mainScript.ballOn + 3);
						
						if(Vector3.Distance(trans.position, onBall) < 0.1f)
						{
							newSpeedMod = 0;
							target = trans.position;
							axisScript.FaceDirection(gameObject, coverageOn.position);
						}
						else
						{
							newSpeedMod = 1;
							target = onBall;
						}
					}
					else
					{
						target = coverageOn.position;
						newSpeedMod = 1;
					}
				}
				else if(defType == 2)
				{
					// defType 2: with no receiver in the zone, return to and settle at homePos
					// facing the ball; otherwise chase the receiver at that index in the opposing
					// list.
					int recIndex = findRecInZone();
					
					if(recIndex == -1)
					{
						if(Vector3.Distance(trans.position, homePos) < 0.2f)
						{
							trans.position = homePos;
							axisScript.FaceDirection(gameObject, mainScript.ballScript.trans.position);
							reachedGoal = true;
							newSpeedMod = 0;
						}
						else
						{
							target = homePos;
							reachedGoal = false;
							newSpeedMod = 1;
						}
					}
					else if(onUserTeam)
					{
						target = mainScript.curCompScriptRef[recIndex].trans.position;
					}
					else
					{
						target = mainScript.curUserScriptRef[recIndex].trans.position;
					}
				}
				else if(defType == 3)
				{
					// defType 3: on reaching its setup spot it switches to pursuit and heads for
					// the ball.
					if(Vector3.Distance(trans.position, target) < 0.1f)
					{
						killBH = true;
						target = mainScript.ballScript.trans.position;
					}
				}
			}
		}

		if(isBlocking)
		{
			target = inBlockWithScript.trans.position;
			axisScript.FaceDirection(gameObject, inBlockWithScript.trans.position);
		}
		
		// newSpeedMod is settled here by the 0.2 distance test, then zeroed by any stun.
		if(Vector3.Distance(trans.position, target) < 0.2f)
		{
			newSpeedMod = 0;
			reachedGoal = true;
		}
		else
		{
			newSpeedMod = 1;
			reachedGoal = false;
		}

		// A stunDur of 0 still freezes one more call; 14 freezes 8 calls (14, 12, ... 0).
		if(stunDur >= 0)
		{
			stunDur-=2;
			newSpeedMod = 0;
		}

		MovementManagement(newSpeedMod);
	}

	/// <summary>
	/// Starts a catch animation when within 1.5 of passDestination, with reach growing with pass
	/// speed: passVelocity 30 gives distAdj 3 and heightAdj 2, so an idle player within 7 of the
	/// ball takes type 1 below height 3.5 and type 2 below 4.5; running uses 1.7 instead of 1.5 for
	/// types 5 and 6.
	/// </summary>
	public void CheckForInt()
	{
		if(!caughtAnim)
		{
			float dist = Vector3.Distance(trans.position, mainScript.ballScript.trans.position);
			float distToTarget = Vector3.Distance(trans.position, mainScript.passDestination);
			
			distAdj = ballScript.passVelocity / 10;
			heightAdj = ballScript.passVelocity / 15;
			
			if(distToTarget < 1.5f)
			{
				if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.idleState)
				{
					if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 1.5f + heightAdj)
					{
						setCatchType(1);	// Standing Still Over Head
					}
					else if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 2.5f + heightAdj)
					{
						setCatchType(2);
					}
				}
				else if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
				{
					if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 1.7f + heightAdj)
					{
						setCatchType(5);	// Running Catch Over Head
					}
					else if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 2.5f + heightAdj)
					{
						setCatchType(6);
					}
				}
			}
		}
		else if(anim.GetInteger(hash.catchTypeInt) != 0 && mainScript.ballState == (int)BallState.Flight)
		{
			anim.SetInteger(hash.catchTypeInt, 0);
			reachedGoal = true;
		}
	}
	
	/// <summary>
	/// Within 1.4 of an untackled holder: tackle type 1, window opened (tackleTimer 0), face the
	/// holder, stop colliding with the ball. A running tackler lunges with its forward times 15
	/// plus the holder's forward times 15 from behind, or times 8 otherwise. The facing data saved
	/// here is what checkForApplyTackle reads, so begin must come first.
	/// </summary>
	public bool checkForBeginTackle()
	{
		if(!isBlocking && !caughtAnim)
		{
			// Begin Tackle
			if(anim.GetCurrentAnimatorStateInfo(0).nameHash != hash.tackleState && mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled)
			{
				if(Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < 1.4f)
				{
					caughtAnim = true;

					setTackleType(1);
					tackleTimer = 0;
					axisScript.FaceDirection(gameObject, mainScript.ballHolderScript.trans.position);
					
					Physics.IgnoreCollision(capCollider, mainScript.ballScript.ballCollider);
					
					if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
					{
						Vector3 dirAdjust = trans.position - mainScript.ballHolderScript.trans.position;
						if(Vector3.Dot(mainScript.ballHolderScript.trans.forward, dirAdjust) < 0)
						{
							rigidbd.velocity = trans.forward * 15 + mainScript.ballHolderScript.trans.forward * 15;
						}
						else
						{
							rigidbd.velocity = trans.forward * 15 + mainScript.ballHolderScript.trans.forward * 8;
						}
					}
					Vector3 tacklerToBH = (trans.position - mainScript.ballHolderScript.trans.position).normalized;
					
					savedDot = Vector3.Dot(mainScript.ballHolderScript.trans.forward,tacklerToBH);
					savedTackleAng = trans.rotation.eulerAngles.y;
					savedBHAng = mainScript.ballHolderScript.trans.rotation.eulerAngles.y;

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Resolves a started tackle inside the window, in the tackle animation and within
	/// distToAllowTackle. Returns true whether the tackle holds or is broken; a broken one sets
	/// tackleTimer to 29 so the window closes on the next call.
	/// </summary>
	public bool checkForApplyTackle()
	{
		if(tackleTimer < 30 && !isBlocking && mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled)
		{
			// Apply Tackle
			if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.tackleState && Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < distToAllowTackle)
			{
				if(!breakTackle(mainScript.ballHolderScript.getTackleBreaking(), getTackling()))
				{
					// The holder's tackle type comes from savedDot: below -0.9 gives 4, above 0.9
					// gives 5 with the big-hit sound and camera shake, otherwise the yaw test
					// below picks 2 or 3.
					caughtAnim = true;
					mainScript.ballHolderScript.isTackled = true;
					

					// Facing out
					if ( savedDot < -0.9f )
					{
						mainScript.ballHolderScript.setTackleType(4);
						PlaySound(Random.Range(1,5));
					}
					// Facing in
					else if( savedDot > 0.9f )
					{
						mainScript.announcerScript.PlayBigHit();
						mainScript.shakeCamera();

						PlaySound(0);
						mainScript.ballHolderScript.setTackleType(5);
					}
					// Facing Left to right
					else
					{
						PlaySound(Random.Range(1,5));
						
						// Side hits give type 2 when the tackler's saved yaw lies in (holder yaw +
						// 10, holder yaw + 180], each wrapped past 360; holder yaw 0 with tackler
						// yaw 90 falls in (10, 180] and gives 2, while tackler yaw 5 gives 3.
						float ang1Max = savedBHAng + 10f;
						if( ang1Max > 360f )
						{
							ang1Max -= 360f;
						}
						
						float ang2Max = savedBHAng + 180f;
						if( ang2Max > 360f )
						{
							ang2Max -= 360f;
						}

						if (savedTackleAng > ang1Max && savedTackleAng <= ang2Max)
						{
							mainScript.ballHolderScript.setTackleType(2);
						}
						else
						{
							mainScript.ballHolderScript.setTackleType(3);
						}
					}
					
					
					// The ball is stopped, set on the ground up to 0.5 off in x and z, detached
					// from its parent, re-enabled for collisions and pushed with a random force of
					// up to 10 per axis.
					if(checkForFumble(mainScript.ballHolderScript.getFumbling()))
					{
						if(!mainScript.fumbleOcc)
						{
							mainScript.ShowMessage("FUMBLE");
							mainScript.ballScript.ballCollider.radius = 0.2f;
							mainScript.fumbleOcc = true;
							mainScript.announcerScript.PlayFumble();
							if(mainScript.userOnOffense)
							{
								mainScript.setUserPlayer(-1);
							}
							else
							{
								mainScript.setUserPlayerP2(-1);
							}
							mainScript.ballHolderScript.circleRend.enabled = false;
						}
						mainScript.passCircle.SetActive(false);
						mainScript.announcerScript.PlayBigHit();
						mainScript.shakeCamera();
						mainScript.fumbleTimer = 0; 
						
						mainScript.ballScript.rigidbd.velocity = Vector3.zero;
						mainScript.ballScript.rigidbd.angularVelocity = Vector3.zero;
						mainScript.ballScript.trans.eulerAngles = Vector3.forward;
						mainScript.ballScript.trans.position = new Vector3(mainScript.ballScript.trans.position.x + Random.Range(-0.5f, 0.5f), 0, mainScript.ballScript.trans.position.z + Random.Range(-0.5f, 0.5f));
						mainScript.ballState = (int)(BallState.Fumbled);
						mainScript.ballAnim.SetInteger("BallState", (int)BallState.Fumbled);
						mainScript.ballScript.trans.parent = null;
						mainScript.ballScript.rigidbd.detectCollisions = true;
						mainScript.ballScript.rigidbd.AddForce(new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)));
						
						// ballHolderScript is read up to here, so clearing ballHolder and
						// ballHolderScript has to stay last.
						mainScript.resetIgnoreCollision();
						mainScript.ballHolderScript.getAnimator().SetBool(hash.hasBallBool, false);
						mainScript.ballHolder = null;
						mainScript.ballHolderScript = null;
					}
					else
					{
						// A sack is a tackle of the holder behind the line on a pass play before
						// the throw; it is credited to the tackler's team, to its statsIndex slot,
						// and to the controlled-player count when this object is the selected
						// player.
						if(mainScript.playType == PlayType.Pass && !mainScript.ballThrown)
						{
							if(mainScript.ballHolderScript.trans.position.z < mainScript.ballOn)
							{
								if(onUserTeam)
								{
									if(mainScript.soundOn && mainScript.userIsHomeTeam)
									{
										mainScript.qbAudioScript.playCrowdCheer();
									}

									mainScript.uSacks++;
									// Fires on every team sack once the count passes 4.
									if(mainScript.uSacks > 4)
									{
										AchievementManager.am.EarnAchievement(6);
									}

									mainScript.sacks[statsIndex]++;
									if(mainScript.userPlayer == gameObject)
									{
										mainScript.userSacks++;
										AchievementManager.am.EarnAchievement(1);
									}
								}
								else
								{
									if(mainScript.soundOn && !mainScript.userIsHomeTeam)
									{
										mainScript.qbAudioScript.playCrowdCheer();
									}
									mainScript.cSacks++;
									mainScript.sacksP2[statsIndex]++;
									if(mainScript.userPlayerP2 != null)
									{
										if(mainScript.userPlayerP2 == gameObject)
										{
											mainScript.userSacksP2++;
										}
									}
								}
								mainScript.announcerScript.PlaySacked();
							}
						}

						// Tackle stats are credited only outside turnovers, then the play ends.
						if(onUserTeam && !mainScript.turnover)
						{
							mainScript.tackles[statsIndex]++;
						}
						else if(!onUserTeam && !mainScript.turnover)
						{
							mainScript.tacklesP2[statsIndex]++;
						}

						mainScript.endPlay(PlayEndType.Tackle);
					}
				}
				else
				{
					mainScript.announcerScript.PlayTackleBroken();
					tackleTimer = 29;
				}

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the index (6 to 10) of the opposing player in this zone to take, or -1. The test
	/// uses only topLeft's x and z, topRight's x and botLeft's z. The nearest wins, except that a
	/// DB skips a closer player who is no deeper than its current pick.
	/// </summary>
	private int findRecInZone()
	{
		int recIndex = -1;
		float recDist = 10000;
		
		List<PlayerAI> sList;
		if(onUserTeam)
		{
			sList = mainScript.curCompScriptRef;
		}
		else
		{
			sList = mainScript.curUserScriptRef;
		}

		for(int i = 6; i < 11; i++)
		{
			Vector3 pos = sList[i].trans.position;
			if(pos.x > topLeft.x && pos.z < topLeft.z && pos.x < topRight.x && pos.z > botLeft.z)
			{
			
				float dist = Vector3.Distance(sList[i].trans.position, trans.position);
				if(dist < recDist)
				{
					if(recIndex != -1)
					{
						if(sList[i].trans.position.z <= sList[recIndex].trans.position.z && position == "DB")
						{
							continue;
						}
					}
				
					recIndex = i;
					recDist = dist;
				}
			}
		}
		
		return recIndex;
	}

	/// <summary>
	/// Loads a defensive assignment from p and clears pursuit, timers and speedMod for the new
	/// play.
	/// </summary>
	public void setupDefPlay(short[] p, int flip)
	{
		flipVal = flip;
		sprint = 60;
		caughtAnim = false;
		onOffense = false;
		
		speedMod = 0f;

		defType = p[0];

		killBH = false;
		
		path = p;
		blockType = 0;
		
		reactionTimer = 0;
		
		if(defType == 1)
		{
			if(mainScript.userOnOffense)
			{
				// p[1] indexes the offensive player to cover; p[2] is the defender index
				// registered on that player as coveringPlayerScript, so that player's route can
				// stun it.
				coverageOn = mainScript.curUserScriptRef[p[1]].trans;
				mainScript.curUserScriptRef[p[1]].coveringPlayerScript = mainScript.curCompScriptRef[p[2]];
			}
			else
			{
				coverageOn = mainScript.curCompScriptRef[p[1]].trans;
				mainScript.curCompScriptRef[p[1]].coveringPlayerScript = mainScript.curUserScriptRef[p[2]];
			}
		}
		else if(defType == 2)
		{
			// Zone corners and home use whole units, unlike defType 3's half units: x = p *
			// flipVal + ballOnHash, z = p + ballOn.
			topLeft = new Vector3(p[1] * flipVal + mainScript.ballOnHash, 0, p[2] + mainScript.ballOn);
			topRight = new Vector3(p[3] * flipVal + mainScript.ballOnHash, 0, p[4] + mainScript.ballOn);
			botLeft = new Vector3(p[5] * flipVal + mainScript.ballOnHash, 0, p[6] + mainScript.ballOn);
			botRight = new Vector3(p[7] * flipVal + mainScript.ballOnHash, 0, p[8] + mainScript.ballOn);
			homePos = new Vector3(p[9] * flipVal + mainScript.ballOnHash, 0, p[10] + mainScript.ballOn);
			
			// Mirroring swaps left and right so topLeft.x stays below topRight.x for
			// findRecInZone: p[1] -5 and p[3] 5 with flip -1 give x 5 and -5, then -5 and 5 after
			// the swap.
			if(flipVal == -1)
			{
				Vector3 temp = topLeft;
				topLeft = topRight;
				topRight = temp;
				
				temp = botLeft;
				botLeft = botRight;
				botRight = temp;
			}
		}
		else if(defType == 3)
		{
			target = new Vector3(p[1] * 0.5f * flipVal + mainScript.ballOnHash, 0, p[2] * 0.5f + mainScript.ballOn);
		}
		else if(defType == 4)
		{
			target = trans.position;
		}
	}
	
	/// <summary>
	/// Pass plays pursue at once. On other plays, defenders within 1 of the line react on the next
	/// runDefense call; the rest wait 14 - difficulty (user's team) or min(20, totalPassPlays +
	/// 2*conseqPassPlays + 2*difficulty), counted down by 4 per call. Values 3, 1 and difficulty 5
	/// give 15, four calls.
	/// </summary>
	public void detectHandoff()
	{
		if(mainScript.playType == PlayType.Pass)
		{
			killBH = true;
		}
		else
		{
			if(trans.position.z < mainScript.ballOn + 1)
			{
				reactionTimer = 1;
			}
			else
			{
				if(onUserTeam)
				{
					reactionTimer = 14 - mainScript.difficulty;
				}
				else
				{
					reactionTimer = Mathf.Min(20, mainScript.totalPassPlays + (mainScript.conseqPassPlays * 2) + (mainScript.difficulty * 2));
				}
			}
		}
	}
	
	/// <summary>
	/// Branches run in priority order: turnover defense, heading to a catch spot, clearing a catch
	/// type, holding a block, chasing a loose or kicked ball, finding someone to block. Then the
	/// waypoint walker advances path, and the sideline rules retarget pass routes.
	/// </summary>
	public void runOffense()
	{
		// Slides toward the shiftPos set by catch type 3 at 2 * deltaTime per call.
		if(shiftPos != Vector3.zero)
		{
			trans.position = Vector3.Lerp(trans.position, shiftPos, Time.deltaTime * 2);
		}
		// Tackle type 1 is cleared on every call, so a tackle start set below lasts one call in
		// the animator.
		if(anim.GetInteger("TackleType") == 1)
		{
			setTackleType(0);
		}
		
		// * TURNOVER
		if(mainScript.turnover)
		{
			if(isBlocking)
			{
				axisScript.FaceDirection(gameObject, inBlockWithScript.trans.position);
				blockDuration-=4;
				// A block ends when blockDuration reaches 0 or the pair is more than 1.5 apart;
				// both players' flags and animator bools are cleared.
				if(blockDuration <= 0 || Vector3.Distance(trans.position, inBlockWithScript.trans.position) > 1.5f)
				{
					isBlocking = false;
					reachedGoal = false;
					inBlockWithScript.isBlocking = false;
					inBlockWithScript.getAnimator().SetBool(hash.isBlockingBool, false);
					anim.SetBool(hash.isBlockingBool, false);
				}
			}
			else
			{
				// After a turnover the former offense tackles: within 1.2 it starts with a forward
				// lunge of 15, and within distToAllowTackle while in the tackle animation it lands
				// one. There is no break roll, fumble check or stat credit on this path.
				if(!isBlocking && anim.GetCurrentAnimatorStateInfo(0).nameHash != hash.tackleState && mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled && Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < 1.2f)
				{
					// Begin Tackle
					setTackleType(1);
					rigidbd.velocity = trans.forward * 15;
				}
				else if(mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled && anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.tackleState && Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < distToAllowTackle)
				{
					// Apply Tackle
					caughtAnim = true;
					mainScript.ballHolderScript.isTackled = true;
					

					// Facing out
					if ( savedDot < -0.9f )
					{
						PlaySound(Random.Range(1,5));
						
						mainScript.ballHolderScript.setTackleType(4);
					}
					// Facing in
					else if( savedDot > 0.9f )
					{
						PlaySound(0);
						mainScript.announcerScript.PlayBigHit();
						mainScript.shakeCamera();
						
						mainScript.ballHolderScript.setTackleType(5);
					}
					// Facing Left to right
					else
					{
						PlaySound(Random.Range(1,5));
						
						float ang1Max = savedBHAng + 10f;
						if( ang1Max > 360f )
						{
							ang1Max -= 360f;
						}
						

						float ang2Max = savedBHAng + 180f;
						if( ang2Max > 360f )
						{
							ang2Max -= 360f;
						}

						if(savedTackleAng > ang1Max && savedTackleAng <= ang2Max)
						{
							mainScript.ballHolderScript.setTackleType(2);
						}
						else
						{
							mainScript.ballHolderScript.setTackleType(3);
						}
					}
					
					mainScript.endPlay(PlayEndType.Tackle);
				}
				else if(mainScript.ballHolder != null)
				{
					// Same pursuit lead as runDefense, but the extra term points to -z, where the
					// returner runs: a holder at z 10 facing -z with a pursuer 4 away at z 14
					// gives 10 - 1.6 - 2 = 6.4.
					float dist = Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position);
					if(mainScript.ballHolderScript.rigidbd.velocity != Vector3.zero)
					{
						Vector3 direc = trans.position - mainScript.ballHolderScript.trans.position;
						if(Vector3.Dot(mainScript.ballHolderScript.trans.forward, direc) < 0)
						{
							target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * dist * 0.4f) + Vector3.back * dist * 0.5f;
						}
						else
						{
							target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * dist *0.6f);
						}
					}
					else
					{
						target = mainScript.ballHolderScript.trans.position;
					}
					
					if(target.x > 12.7f)
					{
						target = new Vector3(12.7f, 0, target.z);
					}
					else if(target.x < -12.7f)
					{
						target = new Vector3(-12.7f, 0, target.z);
					}
					
					if(target.z > 52.5f)
					{
						target = new Vector3(target.x, 0, 52.5f);
					}
					else if(target.z < -4.5f)
					{
						target = new Vector3(target.x, 0, -4.5f);
					}
					
					if(mainScript.ballHolderScript.isTackled)
					{
						target = trans.position;
					}
				}
				else
				{
					target = mainScript.ballScript.trans.position;
				}
			}

			// In a turnover, v comes only from this 0.2 test, and the path code below is skipped.
			float distToTarget = Vector3.Distance(trans.position, target);
			
			if(distToTarget > 0.2f)
			{
				v = 1;
			}
			else
			{
				v = 0;
			}
		}
		else if(forceMove && !caughtAnim && mainScript.ballState != (int)BallState.Flight)
		{
			// * FORCE MOVE
			float dist = Vector3.Distance(trans.position, mainScript.ballScript.trans.position);
			// While no catch type is set and the ball is not in the Flight state, a player sent by
			// gotoCatchPos tries a catch each call, with CheckForInt's thresholds.
			float distToTarget = Vector3.Distance(target, trans.position);
			
			// * CATCH TYPES
			if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.idleState)
			{
				if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 1.5f + heightAdj)
				{
					// Standing Still Over Head
					setCatchType(1);
				}
				else if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 2.5f + heightAdj)
				{
					setCatchType(2);
				}
				else if(target.z == 52.5f && dist < 4f + 4f + distAdj && distToTarget < 0.5f)
				{
					setCatchType(3);
				}
			}
			else if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
			{
				if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 1.7f + heightAdj)
				{
					// Running Catch Over Head
					setCatchType(5);
				}
				else if(dist < 4f + distAdj && mainScript.ballScript.trans.position.y < 2.5f + heightAdj)
				{
					setCatchType(6);
				}
				else if(target.z == 52.5f && dist < 4f + 4f + distAdj && distToTarget < 0.5f)
				{
					setCatchType(3);
				}
			}
		}
		else if(anim.GetInteger(hash.catchTypeInt) != 0 && mainScript.ballState == (int)BallState.Flight)
		{
			anim.SetInteger(hash.catchTypeInt, 0);
			reachedGoal = true;
		}
		else if(isBlocking)
		{
			axisScript.FaceDirection(gameObject, inBlockWithScript.trans.position);
			blockDuration-=4;
			if(blockDuration <= 0 || Vector3.Distance(trans.position, inBlockWithScript.trans.position) > 1.5f)
			{
				isBlocking = false;
				reachedGoal = false;
				inBlockWithScript.isBlocking = false;
				inBlockWithScript.getAnimator().SetBool(hash.isBlockingBool, false);
				anim.SetBool(hash.isBlockingBool, false);
			}
		}
		else if(mainScript.ballState == (int)BallState.Fumbled || ((mainScript.playType == PlayType.Punt || mainScript.onsideKick) && mainScript.ballThrown) )
		{
			// A loose ball, or a punt or onside kick in the air, is chased directly.
			target = mainScript.ballScript.trans.position;
		}
		else if(lookForBlockers)
		{
			// After the route ends, block the nearest eligible opponent; with none, blockType 1
			// escorts 2 units ahead of the holder in z, and others hold still.
			target = findBlockTarget();
			if(target == Vector3.zero)
			{
				if(blockType == 1)
				{
					if(mainScript.ballHolder != null)
					{
						target = mainScript.ballHolderScript.trans.position + new Vector3(0, 0, 2);
						if(Vector3.Distance(trans.position, target) < 0.2f)
						{
							reachedGoal = true;
						}
						else
						{
							reachedGoal = false;
						}
					}
					else
					{
						target = mainScript.ballScript.trans.position;
					}
				}
				else
				{
					target = trans.position;
				}
			}
		}
		
		// Moves while more than 0.25 from target. On arrival a catch-bound player stops and faces
		// the player at index 5 of its offense list; anyone else steps pathIndex by 3 and loads
		// the next triplet, or switches to lookForBlockers when the path runs out.
		if(!reachedGoal && !mainScript.turnover)
		{
			float d = Vector3.Distance(trans.position, target);

			if(position == "RB")
			{
				Debug.DrawLine(trans.position, target, Color.black);
			}

			if(d > 0.25f)
			{
				v = 1;
			}
			else
			{
				if(forceMove)
				{
					reachedGoal = true;
					if(mainScript.userOnOffense)
					{
						axisScript.FaceDirection(gameObject, mainScript.curUserScriptRef[5].trans.position);
					}
					else
					{
						axisScript.FaceDirection(gameObject, mainScript.curCompScriptRef[5].trans.position);
					}
				}
				else
				{
					// With path {1, 4, 10, 5, -6, 20, 8}, flip 1, hash 0 and ballOn 30, the route
					// starts at (2, 35) with speedMod 0.5; the first arrival moves pathIndex from
					// 1 to 4 and the target to (-3, 40) with speedMod 0.8; the next reaches 7, the
					// length, and ends the route.
					pathIndex += 3;
					if(path != null && pathIndex >= path.Length)
					{
						v = 1;
						lookForBlockers = true;
					}
					else
					{
						v = 1;
						
						// Each waypoint reached past the line stuns this player's covering
						// defender for getStunDuration.
						if(coveringPlayerScript != null)
						{
							if(trans.position.z > mainScript.ballOn)
							{
								coveringPlayerScript.stunDur = getStunDuration();
							}
						}
						
						speedMod = path[pathIndex + 2] * .1f;
						target = new Vector3(path[pathIndex] * 0.5f * flipVal + mainScript.ballOnHash, 0,  path[pathIndex + 1] * .5f + mainScript.ballOn);
					}
				}
			}
		}
		else if(!mainScript.turnover)
		{
			v = 0;
		}
		MovementManagement(v);
		
		// Runs after movement, so a new target takes effect next call: past z 52.5 a route crosses
		// to x ±18 between z 47.7 and 52; past x ±12.7 it crosses to the other side, level with
		// ballOn or up to 10 deeper.
		if(!forceMove && !mainScript.turnover)
		{
			if(mainScript.playType == PlayType.Pass)
			{
				if(trans.position.z > 52.5f)
				{
					if(trans.position.x < 0)
					{
						target = new Vector3(18f, 0, 52f - Random.Range(0, 4.3f));
					}
					else
					{
						target = new Vector3(-18f, 0, 52f - Random.Range(0, 4.3f));
					}
				}
				else
				{
					if(trans.position.x < -12.7f)
					{
						float zPos = Mathf.Max(mainScript.ballOn, trans.position.z + Random.Range(0, 10f));
						target = new Vector3(18f, 0, zPos);
					}
					else if(trans.position.x > 12.7f)
					{
						float zPos = Mathf.Max(mainScript.ballOn, trans.position.z + Random.Range(0, 10f));
						target = new Vector3(-18f, 0, zPos);
					}
				}
			}
		}
	}
	
	public void runOffenseBH()
	{
		// Ball-holder logic by role and spot relative to ballOn: a passing QB in the pocket, a
		// scrambling QB or run carrier still behind the line, or a runner past it dodging
		// tacklers.
		float newSpeedMod = 1;
		
		if(position == "QB" && !mainScript.forceQBScamble && mainScript.playType == PlayType.Pass && trans.position.z < mainScript.ballOn - 0.4f)
		{
			// The pocket QB asks for an open receiver each call, then reacts to rushers: none near
			// means stand and face +z; one side means side-step away, stepping upfield when |x| >
			// 7.5; both sides means run straight to z 52.
			mainScript.findOpenReceiver();
			
			Vector3 passRushers = findPassRushers();
			
			if(passRushers == Vector3.zero)
			{
				newSpeedMod = 0;
				trans.rotation = Quaternion.LookRotation(new Vector3(0, 0, 52));
			}
			else if(passRushers != Vector3.back)
			{
				speedMod = 0.1f;
				if(passRushers.x > trans.position.x)
				{
					target = trans.position + Vector3.left;
				}
				else
				{
					target = trans.position + Vector3.right;
				}
				
				if(Mathf.Abs(trans.position.x) > 7.5f)
				{
					target += Vector3.forward;
				}
			}
			else
			{
				target = new Vector3(trans.position.x, 0, 52);
			}
		}
		else if(((mainScript.forceQBScamble && position == "QB") || (position != "QB" && mainScript.playType == PlayType.Run)) && trans.position.z < mainScript.ballOn - 0.1f)
		{
			// Behind the line the carrier heads for findHole each call while foundHole is false;
			// setPlayInfo clears it.
			if(!foundHole)
			{
				target = mainScript.findHole();
				
				Debug.DrawLine(trans.position, target, Color.green);
			}
		}
		else if(position != "QB" || trans.position.z > mainScript.ballOn - 0.1f)
		{
			speedMod = 0;
			
			Vector3 potTaclPos = findPotTacklers();
			
			if(potTaclPos != Vector3.zero)
			{
				Vector3 direction = potTaclPos - trans.position;
				
				if(direction != Vector3.zero)
				{
					pivotTrans.rotation = Quaternion.LookRotation(direction, Vector3.up);
					
					if(trans.position.x > potTaclPos.x)
					{
						pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, 80f, 0);
					}
					else
					{
						pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, -80f, 0);
					}
					
					target = new Vector3(trans.position.x + pivotTrans.forward.x, 0, trans.position.z + pivotTrans.forward.z);
					
					Debug.DrawLine(trans.position, target, Color.cyan);
					Debug.DrawLine(trans.position, potTaclPos, Color.red);
				}
				else
				{
					target = new Vector3(trans.position.x, 0, 52);
				}
			}
			else
			{
				target = new Vector3(trans.position.x, 0, 52);
			}
		}
		
		MovementManagement(newSpeedMod);
	}
	

	
	/// <summary>
	/// Checks all 11 opponents that aren't blocking, have z under ballOn + 0.2 and are within 3.
	/// Returns the first found, Vector3.back once another appears on the opposite side of the QB's
	/// x, or zero when none.
	/// </summary>
	Vector3 findPassRushers()
	{
		List<PlayerAI> rList;
		
		if(onUserTeam)
		{
			rList = mainScript.curCompScriptRef;
		}
		else
		{
			rList = mainScript.curUserScriptRef;
		}
		
		float minDist = 3f;
		Vector3 recPos = Vector3.zero;
		
		for(int i = 0; i < 11; i++)
		{
			if(!rList[i].isBlocking)
			{
				if(rList[i].trans.position.z < mainScript.ballOn + 0.2f)
				{
					float dist = Vector3.Distance(rList[i].trans.position, trans.position);
					
					if(dist < minDist)
					{
						if(recPos == Vector3.zero)
						{
							recPos = rList[i].trans.position;
						}
						else
						{
							Vector3 foundRusher = rList[i].trans.position;
							if(recPos.x < trans.position.x)
							{
								if(foundRusher.x > trans.position.x)
								{
									return Vector3.back;
								}
							}
							
							if(recPos.x > trans.position.x)
							{
								if(foundRusher.x < trans.position.x)
								{
									return Vector3.back;
								}
							}
						}
					}
				}
			}
		}
		return recPos;
	}
	
	/// <summary>
	/// Looks ahead (greater z) normally and behind (smaller z) in a turnover, within 3 or 5. A
	/// tackler on each side of this player's x returns zero, the same value as none found.
	/// </summary>
	Vector3 findPotTacklers()
	{
		List<PlayerAI> tList;
		
		if(onUserTeam)
		{
			tList = mainScript.curCompScriptRef;
		}
		else
		{
			tList = mainScript.curUserScriptRef;
		}
		
		float minDist = 3f;
		
		if(mainScript.turnover)
		{
			minDist = 5f;
		}
		
		Vector3 recPos = Vector3.zero;
		
		for(int i = 0; i < 11; i++)
		{
			if(!tList[i].isBlocking)
			{
				if(tList[i].trans.position.z > trans.position.z && !mainScript.turnover)
				{
					
				}
				else if(tList[i].trans.position.z < trans.position.z && mainScript.turnover)
				{
					
				}
				else
				{
					continue;
				}
				
				float dist = Vector3.Distance(tList[i].trans.position, trans.position);
				
				if(dist < minDist)
				{
					if(recPos == Vector3.zero)
					{
						recPos = tList[i].trans.position;
					}
					else
					{
						Vector3 foundTackler = tList[i].trans.position;
						if(recPos.x < trans.position.x)
						{
							if(foundTackler.x > trans.position.x)
							{
								return Vector3.zero;
							}
						}
						
						if(recPos.x > trans.position.x)
						{
							if(foundTackler.x < trans.position.x)
							{
								return Vector3.zero;
							}
						}
					}
				}
			}
		}
		
		return recPos;
	}
	
	/// <summary>
	/// Uses the computer's players when exactly one of userOnOffense and turnover is true, else the
	/// user's. A candidate must be within 3, nearest so far, not the block partner, not blocking,
	/// tackleType 0, and defType 3 unless convergeOnBall is set. Returns a point 0.8 times its
	/// distance in front of it, e.g. 1.6 for a player 2 away; zero means none.
	/// </summary>
	Vector3 findBlockTarget()
	{
		List<PlayerAI> tList;
		
		if(mainScript.userOnOffense)
		{
			if(!mainScript.turnover)
			{
				tList = mainScript.curCompScriptRef;
			}
			else
			{
				tList = mainScript.curUserScriptRef;
			}
		}
		else
		{
			if(!mainScript.turnover)
			{
				tList = mainScript.curUserScriptRef;
			}
			else
			{
				tList = mainScript.curCompScriptRef;
			}
		}
		
		float minDist = 3f;
		float minDistB = 100f;
		Transform recPos = null;
		
		for(int i = 0; i < 11; i++)
		{
			PlayerAI tempScript = tList[i];
			
			float dist = Vector3.Distance(trans.position, tempScript.trans.position);

			if(dist < minDist && dist < minDistB && tempScript.gameObject != inBlockWith && !tempScript.isBlocking)
			{
				if(tempScript.defType == 3 || mainScript.convergeOnBall)
				{
					if(tempScript.tackleType == 0)
					{
						recPos = tempScript.trans;
						minDist = dist;
					}
				}
			}
		}
		
		if(recPos == null)
		{
			return Vector3.zero;
		}
		else
		{
			return recPos.position + recPos.forward.normalized * minDist * 0.8f;
		}
	}
	
	/// <summary>
	/// Duration is runningPlayADJ + 2 * (blkSkill - bBreaking), with blkSkill raised to bBreaking +
	/// 1 when lower, so the margin term is at least 2. Integer Random.Range excludes its max, so
	/// rolls are 0 to 24. Computer side, blocking 60 rolling 10 at difficulty 7: 97; defender 70
	/// rolling 5: 75; 44 plus an early roll of 12 gives 56, 14 calls.
	/// </summary>
	int getBlockDuration(PlayerAI defScript)
	{
		int blkSkill = ( blocking + Random.Range(0, 25) ) + 20;
		int bBreaking = (defScript.getBlockBreaking() + Random.Range(0, 25));

		if(mainScript.turnover)
		{
			bBreaking += 25;
		}
		
		int runningPlayADJ = 0;
		
		// With the user on offense, blkSkill grows with difficulty, the score gap and the run/pass
		// balance of the user's calls, and drops 100 per samePlayCounter; pass plays weigh
		// difficulty by 13 instead of 1.
		if(mainScript.userOnOffense)
		{
			blkSkill += mainScript.difficulty * 2;
			blkSkill += (mainScript.compScore - mainScript.userScore);
			if(mainScript.playType == PlayType.Run)
			{
				blkSkill += mainScript.difficulty;
				blkSkill += mainScript.conseqPassPlays * 4;
				blkSkill += (mainScript.totalPassPlays - mainScript.totalRunPlays) * 3;
			}
			else
			{
				blkSkill += mainScript.difficulty * 13;
				blkSkill += mainScript.conseqRunPlays * 10;
				blkSkill += (mainScript.totalRunPlays - mainScript.totalPassPlays) * 3;
			}
			blkSkill -= mainScript.samePlayCounter * 100;				
			
			// Under 200 on playTimer an early-play bonus applies: difficulty * (3 -
			// samePlayCounter) plus 10 to 19 here, 10 to 14 for the other side.
			if(mainScript.playTimer < 200)
			{
				runningPlayADJ = mainScript.difficulty * (3 - mainScript.samePlayCounter) + Random.Range(10, 20);
			}
		}
		else
		{
			blkSkill += 14 - mainScript.difficulty;
			if(mainScript.playTimer < 200)
			{
				runningPlayADJ = Random.Range(10, 15);
			}
		}

		if(blkSkill < bBreaking)
		{
			blkSkill = bBreaking + 1;
		}
		
		return runningPlayADJ + ( (blkSkill - bBreaking) * 2 );
	}
	
	/// <summary>
	/// Returns true with a breakChance percent chance: the larger of tackleBreak / 6 and 2.5 times the gap,
	/// minus difficulty and 4 per repeat for a user-team tackler, or plus difficulty - 7 and the
	/// score gap over 1.5 otherwise. For 80 against 60, a user tackler at difficulty 5 with no
	/// repeats gives 45%; a breakChance of 0 or below never breaks.
	/// </summary>
	bool breakTackle(int tackleBreak, int tackle)
	{
		int breakChance;
		
		if(onUserTeam)
			breakChance = (int)Mathf.Max(tackleBreak / 6f, ((tackleBreak - tackle) * 2.5f)) - mainScript.difficulty - (mainScript.samePlayCounter*4);
		else
			breakChance = (int)Mathf.Max(tackleBreak / 6f, ((tackleBreak - tackle) * 2.5f)) + (mainScript.difficulty - 7);

		
		if(!onUserTeam)
		{
			breakChance += (int)((mainScript.compScore-mainScript.userScore) / 1.5f);
		}

		
		
		return Random.Range(0, 100) < breakChance;
	}

	/// <summary>
	/// User on offense: 2 * difficulty + 4 - 5 * samePlayCounter, e.g. 14 at difficulty 5 with no
	/// repeats; otherwise 4 - difficulty / 3 in integer division, e.g. 2 at difficulty 7.
	/// runDefense burns 2 per call.
	/// </summary>
	int getStunDuration()
	{
		if(mainScript.userOnOffense)
		{
			return mainScript.difficulty * 2 - 1 - (mainScript.samePlayCounter * 5) + 5;
		}
		else
		{
			return 4 - (mainScript.difficulty / 3);
		}
	}
	
	/// <summary>
	/// No fumble on PATs, punts, turnovers or after a fumble already happened. Otherwise a roll in
	/// [0, fum) must equal 1, about 1 in fum: fumbling 50 gives 2%, and a QB past ballOn rolls with
	/// fum - 15, so 35 gives about 2.9%.
	/// </summary>
	bool checkForFumble(int fum)
	{	
		if(mainScript.runningPat || mainScript.playType == PlayType.Punt || mainScript.turnover || mainScript.fumbleOcc)
		{
			return false;
		}
		
		if(mainScript.ballHolderScript.position == "QB")
		{
			if(mainScript.ballHolderScript.trans.position.z > mainScript.ballOn)
			{
				fum -= 15;
			}
		}
		
		int roll = Random.Range(0, fum);
		
		return roll == 1;
	}
	
	/// <summary>
	/// Types below 4 face the player at index 5 of the offense's list unless this is a QB; types
	/// above 4 raise layer 1 to full weight and face a target more than 1 away. Type 3 also ends
	/// movement, snaps onto a target within 1 and sets shiftPos from axisScript's slopes for the
	/// current yaw, scaled 0.462 in x and 0.284 in z.
	/// </summary>
	public void setCatchType(int i)
	{
		caughtAnim = true;
		anim.SetInteger(hash.catchTypeInt, i);
		
		if(i < 4 && getPosition() != "QB")
		{
			if(mainScript.userOnOffense)
			{
				axisScript.FaceDirection(gameObject, mainScript.curUserScriptRef[5].trans.position);
			}
			else
			{
				axisScript.FaceDirection(gameObject, mainScript.curCompScriptRef[5].trans.position);
			}
		}
		else if(i > 4)
		{
			anim.SetLayerWeight(1, 1f);
			if(Vector3.Distance(target, trans.position) > 1f && getPosition() != "QB")
			{
				axisScript.FaceDirection(gameObject, target);
			}
		}
		
		if(i == 3)
		{
			reachedGoal = true;
			if(Vector3.Distance(trans.position, target) < 1)
			{
				trans.position = target;
			}
			
			float yaw = trans.rotation.eulerAngles.y;
			float xSpeed = axisScript.GetXSlope(yaw) * 0.462f;
			float zSpeed = axisScript.GetZSlope(yaw) * 0.284f;
			
			shiftPos = new Vector3(trans.position.x + xSpeed, 0, trans.position.z + zSpeed);
		}
	}
	
	/// <summary>
	/// Sets distAdj and heightAdj as CheckForInt does. A dest beyond x ±12.7 is pulled back to
	/// where the ball's flight line from ballRotation crosses that sideline, plus 0.2 in z:
	/// rotation 45 with the ball at x 2.7 gives tan 45 * 10 = 10, target (12.7, ballZ + 10.2). A
	/// dest past z 52.5 moves along the line from the user's index 5 player to z 52.5.
	/// </summary>
	public void gotoCatchPos(Vector3 dest)
	{
		forceMove = true;
		reachedGoal = false;
		speedMod = 0f;
		target = dest;
		v = 0.5f;
		
		distAdj = ballScript.passVelocity / 10;
		heightAdj = ballScript.passVelocity / 15;
		
		if(dest.x > 12.7f)
		{
			float angle = 90f - (ballScript.ballRotation);
			
			float distAngle = 12.7f - mainScript.ballScript.trans.position.x;
			float dist = Mathf.Tan(angle * Mathf.Deg2Rad) * distAngle;
			
			target = new Vector3(12.7f, 0, dist + mainScript.ballScript.trans.position.z + 0.2f);
		}
		else if(dest.x < -12.7f)
		{
			float angle = ballScript.ballRotation - 270f;

			float distAngle = 12.7f + mainScript.ballScript.trans.position.x;
			float dist = Mathf.Tan(angle * Mathf.Deg2Rad) * distAngle;

			target = new Vector3(-12.7f, 0, dist + mainScript.ballScript.trans.position.z + 0.2f);
		}
		else if(dest.z > 52.5f)
		{
			if(dest.x > 0)
			{
				float angle = ballScript.ballRotation;
				
				float distAngle = 52.5f - mainScript.curUserScriptRef[5].trans.position.z;
				float dist = Mathf.Tan(angle * Mathf.Deg2Rad) * distAngle;
				
				target = new Vector3(mainScript.curUserScriptRef[5].trans.position.x + dist, 0, 52.5f);
			}
			else
			{
				float angle = 360f - ballScript.ballRotation;
				
				float distAngle = 52.5f - mainScript.curUserScriptRef[5].trans.position.z;
				float dist = Mathf.Tan(angle * Mathf.Deg2Rad) * distAngle;

				target = new Vector3(mainScript.curUserScriptRef[5].trans.position.x - dist, 0, 52.5f);
			}
		}
	}
	
	/// <summary>
	/// p[0] becomes blockType and the first waypoint comes from p[1] to p[3], so p needs at least 4
	/// entries. A QB on run plays gets runPlaySpeed, anyone else savedSpeed.
	/// </summary>
	public void setupOffPlay(short[] p, int flip)
	{
		if(position == "QB" && mainScript.playType == PlayType.Run)
		{
			speed = runPlaySpeed;
		}
		else
		{
			speed = savedSpeed;
		}
		
		flipVal = flip;
		lookForBlockers = false;
		
		sprint = 60;
		onOffense = true;
		forceMove = false;
		reachedGoal = false;
		path = p;
		pathIndex = 1;
		shiftPos = Vector3.zero;
		
		blockType = p[0];
		
		
		target = new Vector3(path[1] * 0.5f * flipVal + mainScript.ballOnHash, 0,  path[2] * .5f + mainScript.ballOn);
		speedMod = path[3] * .1f;
		caughtAnim = false;
		anim.SetLayerWeight(1, 1f);
	}
	
	
	/// <summary>
	/// Returns init's rating-derived speed, not the per-play value setupOffPlay may set.
	/// </summary>
	public float getSpeed()
	{
		return savedSpeed;
	}
	public int getTackleBreaking()
	{
		return tackleBreaking;
	}
	public int getFumbling()
	{
		return fumbling;
	}
	public int getCatching()
	{
		return catching;
	}
	public int getBlocking()
	{
		return blocking;
	}
	public int getThrowingAccuracy()
	{
		return throwingAccuracy;
	}
	public int getKickingPower()
	{
		return kickingPower;
	}
	public int getKickingAccuracy()
	{
		return kickingAccuracy;
	}
	public int getBlockBreaking()
	{
		return blockBreaking;
	}
	public int getTackling()
	{
		return tackling;
	}
	public int getNumber()
	{
		return number;
	}
	public string getName()
	{
		return playerName;
	}
	public string getPosition()
	{
		return position;
	}
	public Animator getAnimator()
	{
		return anim;
	}
	public void resetSpeed()
	{
		speedMod = 0f;
	}
	
	/// <summary>
	/// tackleTimer 30 both closes the tackle window and is the exact value OnCollisionEnter needs
	/// from a player before it can be blocked.
	/// </summary>
	public void setPlayInfo(int stance, int playType)
	{
		foundHole = false;
		caughtAnim = false;
		anim.SetBool("PlayActive", false);
		anim.SetInteger("Stance", stance);
		anim.SetInteger("PlayType", playType);
		anim.SetBool("IsBlocking", false);
		anim.SetBool("HasBall", false);
		
		setTackleType(0);
		anim.SetInteger("CatchType", 0);
		
		lookForBlockers = false;
		
		isTackled = false;
		isBlocking = false;
		inBlockWith = null;
		inBlockWithScript = null;
		
		tackleTimer = 30;
	}
	
	public void setPlayActive(bool act)
	{
		anim.SetBool("PlayActive", act);
	}

	/// <summary>
	/// Keeps the tackleType field, read by findBlockTarget, matched with the animator's TackleType.
	/// </summary>
	public void setTackleType(int t)
	{
		tackleType = t;
		anim.SetInteger("TackleType", t);
	}
}
