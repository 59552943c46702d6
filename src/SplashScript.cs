/*
 * Start zeroes both alphas, then the title fades in over 0.75 s and the second text half a second
 * later. Both are held, then fade out over 0.7 s, and 4.25 s after start the "Title Screen" scene
 * loads.
 */
using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour 
{
	public GameObject 	title;
	public GameObject 	altText;

	void Start ()
	{
		TweenAlpha.Begin(title, 0f, 0f);
		TweenAlpha.Begin(altText, 0f, 0f);

		FadeIn();
	}

	public void FadeIn()
	{
		TweenAlpha.Begin(title, 0.75f, 1f);
		StartCoroutine(StartDelay());
	}

	IEnumerator StartDelay()
	{
		yield return new WaitForSeconds(0.5f);
		TweenAlpha.Begin(altText, 0.75f, 1f);

		yield return new WaitForSeconds(3f);
		TweenAlpha.Begin(title, 0.7f, 0f);
		TweenAlpha.Begin(altText, 0.7f, 0f);
		yield return new WaitForSeconds(0.75f);

		Application.LoadLevel("Title Screen");
	}
}
