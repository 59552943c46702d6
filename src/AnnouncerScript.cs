/*
 * The match announcer. Each call queues one spoken line; the lines play one after another through
 * the announcer's AudioSource, and nothing is queued while GameSetup has sound or the announcer
 * switched off. The clips have no recordings here: each is a blank clip named after its line.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnnouncerScript : MonoBehaviour
{
	/// <summary>
	/// Read for soundOn, announcerOn and down. Scenes.Fill sets it to the GameSetup on
	/// GameController.
	/// </summary>
	public GameSetup mainScript;
	public AudioSource announcerAudio;
	/// <summary>
	/// The length, in seconds, given to each queued clip.
	/// </summary>
	public float lineLength = 1.5f;
	/// <summary>
	/// First in, first out, so lines play in the order they were said.
	/// </summary>
	private readonly Queue<AudioClip> lines = new Queue<AudioClip>();

	/// <summary>
	/// At most one clip starts per frame, and only after the source has stopped, so a line never
	/// cuts off the one before it.
	/// </summary>
	void Update()
	{
		if (lines.Count > 0 && !announcerAudio.isPlaying)
		{
			announcerAudio.clip = lines.Dequeue();
			announcerAudio.Play();
		}
	}

	/// <summary>
	/// The sound and announcer switches are checked when a line is said, not when it plays, so
	/// lines queued before a switch-off still play.
	/// </summary>
	void Say(string line)
	{
		if (mainScript.soundOn && mainScript.announcerOn)
		{
			// Each call makes a fresh clip named after the line.
			lines.Enqueue(new AudioClip { name = line, length = lineLength });
		}
	}

	/// <summary>The call for the coming down, 1 to 4.</summary>
	public void PlayDownAndDist()
	{
		// The line name carries the down number; for example, down 3 gives "Down3".
		Say("Down" + mainScript.down);
	}

	public void PlayPlayoffIntro(int round)
	{
		// The round number is appended to the line name; for example, round 2 gives
		// "PlayoffIntro2".
		Say("PlayoffIntro" + round);
	}

	/// <summary>
	/// Each of these methods queues a line named after the method without its "Play" prefix.
	/// </summary>
	public void PlayAfterAd() { Say("AfterAd"); }
	public void PlayBeforeAd() { Say("BeforeAd"); }
	public void PlayBigHit() { Say("BigHit"); }
	public void PlayBlitz() { Say("Blitz"); }
	public void PlayBulletPass() { Say("BulletPass"); }
	public void PlayCompletedLong() { Say("CompletedLong"); }
	public void PlayCompletedPass() { Say("CompletedPass"); }
	public void PlayEndGame() { Say("EndGame"); }
	public void PlayFailed4thDownCon() { Say("Failed4thDownCon"); }
	public void PlayFailedTwoPointCon() { Say("FailedTwoPointCon"); }
	public void PlayFgAttempt() { Say("FgAttempt"); }
	public void PlayFgSelection() { Say("FgSelection"); }
	public void PlayFirstKickoff() { Say("FirstKickoff"); }
	public void PlayFumble() { Say("Fumble"); }
	public void PlayGameIntro() { Say("GameIntro"); }
	public void PlayHandoff() { Say("Handoff"); }
	public void PlayIncomplete() { Say("Incomplete"); }
	public void PlayKickoffSelection() { Say("KickoffSelection"); }
	public void PlayLongPass() { Say("LongPass"); }
	public void PlayMadeFG() { Say("MadeFG"); }
	public void PlayMadeTwoPointCon() { Say("MadeTwoPointCon"); }
	public void PlayMissedFG() { Say("MissedFG"); }
	public void PlayNormalTackle() { Say("NormalTackle"); }
	public void PlayPassPlayStart() { Say("PassPlayStart"); }
	public void PlayPlayOverAfterLongGain() { Say("PlayOverAfterLongGain"); }
	public void PlayPuntSelection() { Say("PuntSelection"); }
	public void PlayQbInPocket() { Say("QbInPocket"); }
	public void PlayQbSccrambling() { Say("QbSccrambling"); }
	public void PlayRunningOOB() { Say("RunningOOB"); }
	public void PlayRunningWithBall() { Say("RunningWithBall"); }
	public void PlaySacked() { Say("Sacked"); }
	public void PlaySafety() { Say("Safety"); }
	public void PlayScreenPass() { Say("ScreenPass"); }
	public void PlayShortPass() { Say("ShortPass"); }
	public void PlayTackleBroken() { Say("TackleBroken"); }
	public void PlayTackledForLoss() { Say("TackledForLoss"); }
	public void PlayThrowingTheBall() { Say("ThrowingTheBall"); }
	public void PlayTouchdown() { Say("Touchdown"); }
	public void PlayTwoPointConSel() { Say("TwoPointConSel"); }
	public void PlayWonAxisBowl() { Say("WonAxisBowl"); }
}
