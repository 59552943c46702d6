/*
 * Fades the tagged curtain object clear when the scene starts and opaque before loading another
 * scene.
 */
using UnityEngine;
using System.Collections;

public class SceneFadeScript : MonoBehaviour {

	GameObject curtain;

	void Start(){
		curtain = GameObject.FindGameObjectWithTag("ScreenFader");
		FadeToClear();
	}

	public void FadeToClear(){
		TweenAlpha.Begin(curtain, 0.75f, 0);
	}

	public void FadeToBlack(string scene){
		StartCoroutine(StartFade(scene));
	}

	IEnumerator StartFade(string scene)
	{
		TweenAlpha.Begin(curtain, 0.7f, 1);
		// Waits a little past the 0.7-second tween so the screen is black before loading.
		yield return new WaitForSeconds(0.75f);

		Application.LoadLevel(scene);
	}

}
