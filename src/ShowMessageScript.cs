/*
 * Shows a message on two labels for 90 frames. The fading copy loses 0.02 alpha per frame and is
 * cleared when 30 frames remain. The static copy then loses 0.025 per frame until both are cleared
 * at zero. Calls made while a message is showing are ignored.
 */
using UnityEngine;

public class ShowMessageScript : MonoBehaviour 
{
	public UILabel staticText;
	public UILabel fadingText;

	private int showTimer;
	
	private float alphaAdjust;

	private bool showingText;

	void Awake()
	{
		alphaAdjust = 0.02f;
		showingText = false;
	}

	public void ShowMessage(string m)
	{
		if(!showingText)
		{
			showingText = true;
			
			showTimer = 90;

			staticText.text = m;
			
			fadingText.fontSize = 60;
			fadingText.alpha = 1f;
			staticText.alpha = 1f;
			
			fadingText.text = m;
		}
	}

	void Update()
	{
		if(showTimer > 0)
		{
			showTimer--;

			if(showTimer > 30)
			{
				fadingText.alpha -= alphaAdjust;
			}
			else if(showTimer == 30)
			{
				fadingText.text = string.Empty;
			}
			else if(showTimer < 30)
			{
				staticText.alpha -= 0.025f;
			}

			if(showTimer == 0)
			{
				showingText = false;

				fadingText.text = string.Empty;
				staticText.text = string.Empty;
			}
		} 
	}
}
