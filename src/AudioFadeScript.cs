/*
 * Fades the menu sound on its object out before a season game loads, then stops it.
 */
using UnityEngine;

public class AudioFadeScript : MonoBehaviour
{
	public float fadeTime = 1f;
	private bool fading;

	public void FadeOut()
	{
		fading = true;
	}

	void Update()
	{
		if (!fading)
		{
			return;
		}
		AudioSource source = GetComponent<AudioSource>();
		source.volume = Mathf.Max(0, source.volume - Time.deltaTime / fadeTime);
		if (source.volume <= 0)
		{
			source.Stop();
			fading = false;
		}
	}
}
