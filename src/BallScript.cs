/*
 * The football. GameSetup moves it through a play with snapBall, tossBall, throwBall and kickBall;
 * in the air it flies under gravity, and the first player still on his feet that it touches while
 * loose is handed it through GameSetup.setBallHolder, which applies the pickup rules.
 */
using UnityEngine;

public class BallScript : MonoBehaviour
{
	public Transform trans;
	public Rigidbody rigidbd;
	public SphereCollider ballCollider;
	public AudioClip[] ballSounds;

	/// <summary>True while a handoff or pitch is on its way to the runner.</summary>
	public bool toss;
	/// <summary>Horizontal speed of the last pass; receivers widen their reach with it.</summary>
	public float passVelocity;
	/// <summary>Heading of the last pass in degrees about y, 0 toward +z.</summary>
	public float ballRotation;

	private GameSetup mainScript;
	private Transform tossTarget;

	void Awake()
	{
		trans = transform;
		rigidbd = GetComponent<Rigidbody>();
		ballCollider = GetComponent<SphereCollider>();
	}

	void Start()
	{
		mainScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameSetup>();
	}

	/// <summary>The center sends the ball back to the player in slot 5, or to the punter (slot 6) on a punt.</summary>
	public void snapBall()
	{
		int slot = mainScript.playType == PlayType.Punt ? 6 : 5;
		PlayerAI receiver = mainScript.userOnOffense ? mainScript.curUserScriptRef[slot] : mainScript.curCompScriptRef[slot];
		Release(false);
		rigidbd.velocity = (receiver.trans.position + new Vector3(0, 1, 0) - trans.position).normalized * 15f;
	}

	/// <summary>The handoff or pitch is carried to the runner, following him until he has it.</summary>
	public void tossBall(GameObject target)
	{
		toss = true;
		tossTarget = target.transform;
		Release(false);
		TowardRunner();
	}

	void TowardRunner()
	{
		Vector3 dest = tossTarget.position;
		rigidbd.velocity = new Vector3(dest.x - trans.position.x, 0, dest.z - trans.position.z).normalized * 10f;
	}

	/// <summary>A bullet pass is thrown harder and flatter; the ball arcs over the line and comes down on dest.</summary>
	public void throwBall(Vector3 dest, float dist, bool bulletPass)
	{
		passVelocity = (bulletPass ? 25f : 18f) + dist / 5f;
		float apex = bulletPass ? 0.5f + dist * 0.15f : 1f + dist * 0.3f;
		Launch(dest, Mathf.Sqrt(8f * apex / -Physics.gravity.y));
		Vector3 dir = dest - trans.position;
		ballRotation = (Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg + 360f) % 360f;
	}

	/// <summary>Kicks hang longer than passes; field goals fly lower than punts and kickoffs.</summary>
	public void kickBall(Vector3 endSpot)
	{
		Launch(endSpot, mainScript.playType == PlayType.FG ? 2.2f : 3.5f);
	}

	public void PlayBallSound(int i)
	{
		if (mainScript.soundOn && ballSounds != null && i < ballSounds.Length)
		{
			GetComponent<AudioSource>().PlayOneShot(ballSounds[i]);
		}
	}

	void Launch(Vector3 dest, float time)
	{
		Release(true);
		Vector3 flat = new Vector3(dest.x - trans.position.x, 0, dest.z - trans.position.z);
		float up = (dest.y - trans.position.y) / time - Physics.gravity.y * time / 2f;
		rigidbd.velocity = flat / time + new Vector3(0, up, 0);
	}

	void Release(bool gravity)
	{
		Vector3 pos = trans.position;
		trans.parent = null;
		trans.position = pos;
		rigidbd.useGravity = gravity;
		rigidbd.detectCollisions = true;
	}

	/// <summary>A toss keeps after its runner; the ground stops the fall and slows the roll.</summary>
	void FixedUpdate()
	{
		if (toss && trans.parent == null)
		{
			TowardRunner();
		}
		if (trans.parent == null && trans.position.y < ballCollider.radius && rigidbd.velocity.y <= 0)
		{
			trans.position = new Vector3(trans.position.x, ballCollider.radius, trans.position.z);
			rigidbd.velocity = new Vector3(rigidbd.velocity.x * 0.9f, 0, rigidbd.velocity.z * 0.9f);
		}
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		PlayerAI player = collisionInfo.gameObject.GetComponent<PlayerAI>();
		if (player != null && !player.isTackled && trans.parent == null && mainScript.playActive)
		{
			mainScript.setBallHolder(collisionInfo.gameObject, player.onUserTeam);
		}
	}
}
