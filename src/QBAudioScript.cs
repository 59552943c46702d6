/*
 * Plays a randomly chosen clip from inspector-assigned arrays through this object's AudioSource;
 * each call except cadence replaces whatever is playing.
 */
using UnityEngine;

public class QBAudioScript : MonoBehaviour {

	public AudioClip[] audibleClips;
	public AudioClip[] snapClips;
	public AudioClip[] cadenceClips;
	public AudioClip[] crowdClips;
	
	public void playAudibleClip(){
		GetComponent<AudioSource>().clip = audibleClips[Random.Range(0, audibleClips.Length)];
		GetComponent<AudioSource>().Play();
	}

	public void playSnapClip(){
		GetComponent<AudioSource>().clip = snapClips[Random.Range(0, snapClips.Length)];
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Cadence waits out any clip already playing rather than cutting it off.
	/// </summary>
	public void playCadenceClip(){
		if (!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().clip = cadenceClips[Random.Range(0, cadenceClips.Length)];
			GetComponent<AudioSource>().Play();
		}
	}
	
	public void playCrowdBoo(){
		// Integer Random.Range excludes its maximum, so boos pick element 0 or 1; element 2 is the
		// cheer.
		GetComponent<AudioSource>().clip = crowdClips[Random.Range(0,2)];
		GetComponent<AudioSource>().Play();
	}
	public void playCrowdCheer(){
		GetComponent<AudioSource>().clip = crowdClips[2];
		GetComponent<AudioSource>().Play();
	}
}
