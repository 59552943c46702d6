/*
 * Randomizes each standing player on start. Players left of x = 0 turn to a yaw of 60 to 120
 * degrees and the others to -60 to -120. Each is nudged up to 0.4 in x and 0.25 in z, with y set
 * to 0, and gets an animation speed from 0.20 to 1.45. Sitting players only get the Sitting
 * animator flag.
 */
using UnityEngine;

public class SidelinePlayer : MonoBehaviour 
{
	public bool sitting;

	public Renderer			faceRend;
	public Renderer			neckRend;
	public Renderer			bodyRend;

	// Animation
	public Animator anim;

	// Uniform manager
	public UniformManager uniManager;

	/*****************************************************************************************
	 Start
	******************************************************************************************/
	void Start()
	{
		if(!sitting)
		{
			if(transform.position.x < 0f)
			{
				transform.rotation = Quaternion.Euler(0f, 60f + Random.Range(0f, 60f), 0f);
			}
			else
			{
				transform.rotation = Quaternion.Euler(0f, -60f - Random.Range(0f, 60f), 0f);
			}

			transform.position = new Vector3(transform.position.x + Random.Range(0f, 0.4f), 0f, 
			transform.position.z + Random.Range(0f, 0.25f));

			anim.speed = 0.20f + Random.Range(0f, 1.25f);
		}
		else
		{
			anim.SetBool("Sitting", true);
		}
	}
}
