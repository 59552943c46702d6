/*
 * A match against the computer, coach mode and the match HUD, through the host's
 * Title Screen, with the rules a play ends on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MatchTests
{
	/// <summary>Plays on as a user would (calls the first play shown, snaps and kicks by touch) until done or the time is up.</summary>
	static void PlayUntil(GameSetup game, Func<bool> done, float seconds, bool touch = true)
	{
		for (float t = 0; t < seconds && !done(); t += 1)
		{
			string[] buttons = Program.Buttons().Select(b => b.functionName).ToArray();
			string formation = buttons.FirstOrDefault(b => b.StartsWith("SelectFormation"));
			string other = buttons.FirstOrDefault(b => b == "SelectKickoff" || b == "StartSecondHalf");
			if (other != null) Scene.Press(other);
			else if (formation != null) Scene.Press(formation, "SelectPlay1");
			else if (touch && game.userOnOffense && game.allowSnap && !game.playActive)
				for (int i = 0; i < 2; i++) Program.Run("touch", "640", "600"); // snap, or the kick meter's two presses
			Program.Run("release");
			Scene.Run(1f);
		}
	}

	/// <summary>Plays a match to its end, the clock moved on to the last 20 seconds of each half so a
	/// test stays short; says whether halftime was shown on the way.</summary>
	internal static bool PlayShortMatch(GameSetup game)
	{
		HUDScript hud = UnityEngine.Object.FindObjectOfType<HUDScript>();
		bool halftime = false;
		PlayUntil(game, () =>
		{
			if (game.clockTimer < 280) game.clockTimer = 280;
			halftime |= hud.halftimeBG.activeInHierarchy;
			return hud.gameIsOver;
		}, 400);
		return halftime;
	}

	/// <summary>From the start (or the given match's start) to the computer's first snap after the opening kickoff, with the ball in a runner's hands.</summary>
	internal static GameSetup ComputerRunnerInPlay(GameSetup game = null)
	{
		game = game ?? Scene.StartMatch(0, 9);
		PlayUntil(game, () => !game.userOnOffense && game.playActive && game.ballHolder != null && game.ballState == 1
			&& game.ballHolder != game.curCompPlayers[5], 120);
		Assert.True(game.ballHolder != null && !game.userOnOffense);
		return game;
	}

	[Fact]
	public void AMatchAgainstTheComputerPlaysThroughHalftimeToTheFinalScore()
	{
		GameSetup game = Scene.StartMatch(0, 9);
		Assert.True(PlayShortMatch(game));
		Assert.True(UnityEngine.Object.FindObjectOfType<HUDScript>().gameIsOver);
		string screen = Program.Screenshot();
		Assert.Contains("gameStats/uScore: " + game.userScore, screen);
		Assert.Contains("gameStats/cScore: " + game.compScore, screen);
		Assert.Contains("ShowQuickMatchTypes", Scene.Press("ExitGame"));
	}

	[Fact]
	public void CoachModeRunsBothTeamsWhileTheUserOnlyCallsPlays()
	{
		GameSetup game = Scene.StartMatch(3, 4, "PlayAIVsAI");
		Assert.Equal(CameraType.Coach, game.cameraScript.cameraType);
		PlayUntil(game, () => game.down >= 2 || game.userScore + game.compScore > 0, 240, touch: false);
		Assert.True(game.down >= 2 || game.userScore + game.compScore > 0);
		// Touches on the field after the defense is called, before the snap, take control of no player.
		PlayUntil(game, () => !game.userOnOffense && Program.Buttons().Any(b => b.functionName == "SelectFormation9"), 240, touch: false);
		Program.Run("press", "SelectFormation9");
		Program.Run("press", "SelectPlay1");
		foreach (string x in new[] { "1000", "200" })
		{
			Program.Run("touch", x, "600");
			Program.Run("release");
			Assert.Null(game.userPlayer);
		}
	}

	[Fact]
	public void HudSavesTheSoundAndAnnouncerSwitchesAndPausesInItsMenu()
	{
		GameSetup game = Scene.StartMatch(0, 9);
		Scene.Press("SelectKickoff", "ShowMainMenu");
		Assert.Equal(0f, Time.timeScale);
		Scene.Press("ToggleSound", "ToggleAnnouncer");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("AnnouncerOn"));
		Scene.Press("ToggleSound", "HideMainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal(1f, Time.timeScale);
		string screen = Scene.Press("ShowGameStats");
		Assert.Contains("HUD/lblHomeScore: 0", screen);
		Assert.Contains("HUD/downAndDist: 1st & 10", screen);
		Assert.Contains("logo:arizona", screen);
		Assert.Contains("gameStats/uScore: 0", screen);
	}

	[Fact]
	public void ARunnerInTheEndZoneScoresSixAndOutOfBoundsEndsThePlay()
	{
		GameSetup game = ComputerRunnerInPlay();
		game.ballHolder.transform.position = new Vector3(0, 0, 48.5f);
		Scene.Run(3f);
		Assert.Equal(6, game.compScore);
		Assert.False(game.playActive);

		game = ComputerRunnerInPlay();
		game.ballHolder.transform.position = new Vector3(13f, 0, game.ballOn + 1);
		Scene.Run(0.5f);
		Assert.False(game.playActive);
		Assert.Equal(0, game.compScore);
	}

	[Fact]
	public void AComputerHandoffTurnsItsOwnQuarterbackIntoABlocker()
	{
		for (int attempt = 0; attempt < 6; attempt++)
		{
			GameSetup game = ComputerRunnerInPlay();
			if (game.playType != PlayType.Run) continue;
			Assert.Equal(1, game.curCompScriptRef[5].blockType);
			Assert.NotEqual(1, game.curUserScriptRef[5].blockType);
			return;
		}
		Assert.Fail("no handoff in six runs");
	}

	[Fact]
	public void TenYardsGiveAFirstDownShortOfItTheNextDownAndBehindTheGoalASafety()
	{
		GameSetup game = ComputerRunnerInPlay();
		float start = game.ballOn;
		game.ballHolder.transform.position = new Vector3(0, 0, start + 5f);
		game.endPlay(PlayEndType.Tackle);
		Scene.Run(5f);
		Assert.Contains("downAndDist: 1st & 10", Program.Screenshot());

		game = ComputerRunnerInPlay();
		game.ballHolder.transform.position = new Vector3(0, 0, game.ballOn + 1.2f);
		game.endPlay(PlayEndType.Tackle);
		Scene.Run(5f);
		Assert.Contains("downAndDist: 2nd & ", Program.Screenshot());

		game = ComputerRunnerInPlay();
		game.ballHolder.transform.position = new Vector3(0, 0, -1f);
		game.endPlay(PlayEndType.Tackle);
		Scene.Run(3f);
		Assert.Equal(2, game.userScore);
	}

	/// <summary>The kick meter's aim bar turns back at its limits, even when a slow frame steps past them.</summary>
	[Fact]
	public void TheKickAimSwingsWithinItsLimits()
	{
		GameSetup game = Scene.StartMatch(0, 9);
		Scene.Press("SelectKickoff", "SelectPlay1");
		Program.Run("touch", "640", "600");
		Program.Run("release");
		Assert.Equal(2, game.kickScript.getKickState());
		for (int frame = 0; frame < 40; frame++)
		{
			Engine.Frame(0.2f);
			Assert.InRange(game.kickScript.getKickAngle(), -43f, 43f);
		}
	}

	/// <summary>Mirroring is offered for the normal offensive formations only: not for special
	/// teams on fourth down, nor on defense once the audibles close.</summary>
	[Fact]
	public void FlipButtonsShowOnlyForANormalOffensiveFormation()
	{
		GameSetup game = Scene.StartMatch(0, 9);
		Scene.Press("SelectKickoff");
		PlaySelection plays = game.playsSelection;
		plays.SetToOffense();
		plays.showPlaysUI();
		Assert.All(plays.flipBtns, b => Assert.True(b.activeSelf));
		plays.ForceOffFormation(7);
		plays.showPlaysUI();
		Assert.All(plays.flipBtns, b => Assert.False(b.activeSelf));
		plays.SetToDefense();
		plays.HideAudibles();
		Assert.All(plays.flipBtns, b => Assert.False(b.activeSelf));
	}

	/// <summary>The user's pass plays until one is caught: after the snap, a touch on the field
	/// where the most open receiver downfield is heading throws there.</summary>
	[Fact]
	public void AUsersTouchOnTheFieldThrowsThereAndAnOpenReceiverCatchesIt()
	{
		GameSetup game = Scene.StartMatch(0, 9);
		for (int play = 0; play < 15 && game.qbComp == 0; play++)
		{
			PlayUntil(game, () => game.userOnOffense && Program.Buttons().Any(b => b.functionName == "SelectFormation3"), 120);
			Scene.Press("SelectFormation3", "SelectPlay3");
			if (game.playType != PlayType.Pass) continue; // the kickoff's own menu
			Program.Run("touch", "640", "600");
			Program.Run("release");
			Scene.Run(1.5f);
			if (game.ballHolder != game.curUserPlayers[5]) continue;
			PlayerAI open = game.curUserScriptRef.Skip(6).Where(r => r.trans.position.z > game.ballOn + 2)
				.OrderByDescending(r => game.curCompScriptRef.Min(d => Vector3.Distance(d.trans.position, r.trans.position))).FirstOrDefault();
			if (open == null) continue;
			Vector3 spot = Camera.main.WorldToScreenPoint(open.trans.position + open.trans.forward * 2);
			Program.Run("touch", ((int)spot.x).ToString(), ((int)spot.y).ToString());
			Program.Run("release");
			Assert.True(game.throwStarted || game.ballState == 2);
			for (float t = 0; t < 30 && (game.playActive || !game.allowSnap); t += 0.5f) Scene.Run(0.5f);
		}
		Assert.True(game.qbComp > 0);
		Assert.DoesNotContain("gameStats/uPassingYards: 0", Scene.Press("ShowGameStats"));
		Assert.True(game.receptions.Sum() > 0);
	}

	/// <summary>A runner who fumbles on every other tackle: the message shows as a label, the loose
	/// ball is recovered and the play ends.</summary>
	[Fact]
	public void ARecoveredFumbleEndsItsPlay()
	{
		for (int attempt = 0; attempt < 6; attempt++)
		{
			GameSetup game = ComputerRunnerInPlay();
			game.ballHolderScript.fumbling = 2;
			for (float t = 0; t < 20 && game.playActive && !game.fumbleOcc; t += 1f / 30) Scene.Run(1f / 30);
			if (!game.fumbleOcc) continue;
			Assert.Contains("Text: FUMBLE", Program.Screenshot());
			for (float t = 0; t < 40 && game.playActive; t += 0.5f) Scene.Run(0.5f);
			Assert.False(game.playActive);
			return;
		}
		Assert.Fail("no fumble in six runs");
	}
}
