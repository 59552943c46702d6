/*
 * The audible button on the match HUD and the panel behind it; GameSetup shows the button while
 * a run or pass play waits for the snap and hides both once the ball is live.
 */
using UnityEngine;

public class AudibleScript : MonoBehaviour
{
	public GameObject audibleBtn;
	public GameObject audibleBG;

	public void ShowAudibleBtn()
	{
		NGUITools.SetActive(audibleBtn, true);
	}

	public void HideAudibleBtn()
	{
		NGUITools.SetActive(audibleBtn, false);
	}

	public void HideAudibleBG()
	{
		NGUITools.SetActive(audibleBG, false);
	}
}
