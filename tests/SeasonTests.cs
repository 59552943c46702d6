/*
 * Season mode from the host's start: a new season in a save slot, its schedule, a week's
 * game played and the rest simulated, the slot read back, and erased.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SeasonTests
{
	/// <summary>
	/// Starts the host and presses through the season menus: season mode, slot 1, a hover on the
	/// given team index, the team confirm, then the second difficulty, which the first test shows
	/// is saved as PRO. It returns the season home script that these presses leave in the scene.
	/// </summary>
	static SeasonHomeScript NewSeason(int team)
	{
		Scene.StartHost();
		Scene.Press("PlaySeasonMode", "SelectSlot1", "Hover" + team, "SetTeamChoice", "SelectDifficulty2");
		return Object.FindObjectOfType<SeasonHomeScript>();
	}

	[Fact]
	public void AWeekIsPlayedTheOthersSimulatedAndTheSlotKeepsTheSeason()
	{
		SeasonHomeScript home = NewSeason(5);
		Assert.Contains("playWeekTxt: PLAY WEEK 1", Program.Screenshot());
		Assert.Equal(5, PlayerPrefs.GetInt("s1-TeamIndex"));
		Assert.Equal("PRO", PlayerPrefs.GetString("s1-Difficulty"));

		Scene.Press("PlayWeek");
		GameSetup game = Object.FindObjectOfType<GameSetup>();
		MatchTests.PlayShortMatch(game);
		// The short match has no fixed winner, so the result is read from the final scores and the
		// later checks on the saved record follow whichever way it went.
		bool won = game.userScore > game.compScore;
		string screen = Scene.Press("ExitGame");
		Assert.Contains("playWeekTxt: PLAY WEEK 2", screen);
		// Exactly one of the two counters moves: a win gives Wins 1 and Losses 0, and a loss gives
		// the reverse.
		Assert.Equal(won ? 1 : 0, PlayerPrefs.GetInt("s1-Wins"));
		Assert.Equal(won ? 0 : 1, PlayerPrefs.GetInt("s1-Losses"));
		// Every team has played once: 16 wins and 16 losses in the standings.
		Assert.Equal(16, Enumerable.Range(0, 32).Sum(t => home.teamRecords[t * 2]));
		// The records array holds two entries per team: wins at t*2 and losses at t*2+1. With 32
		// teams in 16 games, each sum comes to 16.
		Assert.Equal(16, Enumerable.Range(0, 32).Sum(t => home.teamRecords[t * 2 + 1]));

		// Saving and then reloading means the checks after this read the slot as it was stored,
		// not only what the running scene holds.
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		screen = Scene.Press("FadeToTitleScreen", "PlaySeasonMode");
		Assert.Contains("WEEK 2", screen);
		Assert.Contains("RECORD: " + (won ? "1-0" : "0-1"), screen);
		Assert.Contains("DIFFICULTY: PRO", screen);
		// Deleting the slot both clears its keys and turns the slot's label back to EMPTY SLOT.
		Assert.Contains("EMPTY SLOT", Scene.Press("DeleteSlot1"));
		Assert.False(PlayerPrefs.HasKey("s1-TeamIndex"));
	}

	[Fact]
	public void TheScheduleListsEveryTeamOnceEachWeekInPairs()
	{
		SeasonHomeScript home = NewSeason(9);
		// The schedule's first dimension is the 12 regular-season weeks. The playoff test shows
		// week 13 is the first playoff round.
		Assert.Equal(12, home.schedule.GetLength(0));
		// Each week's row, once sorted, must equal 0 to 31, so every team appears exactly once and
		// no team is listed twice in a week.
		for (int week = 0; week < 12; week++)
			Assert.Equal(Enumerable.Range(0, 32), Enumerable.Range(0, 32).Select(i => (int)home.schedule[week, i]).OrderBy(t => t));
	}

	[Fact]
	public void AScoreSubmissionReachesTheScoresServerAndAFailureShowsItsError()
	{
		SeasonHomeScript home = NewSeason(9);
		// Binding to port 0 lets the system pick a free loopback port. The listener is stopped
		// right away so the scores server can take that port.
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		string address = "127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Mapping the scores host name to the local address sends the submission to the test
		// server. The finally block removes the mapping so later tests are not affected.
		WWW.hosts["scores.example"] = address;
		// Test only: the saved sign-in of a verified player, which no code here writes.
		PlayerPrefs.SetString("verificationUser", "tester");
		PlayerPrefs.SetString("verificationID", "T123");
		try
		{
			// Disposing the server at the end of this block means the second submission has no
			// listener and has to fail.
			using (ScoresServer server = new ScoresServer(address))
			{
				Assert.Contains("userName: tester", Scene.Press("ShowScoreSubmit"));
				Program.Run("press", "SubmitScore");
				WaitFor(() => home.statusText.text != "Submitting...Please Wait");
				Assert.Equal("Success!", home.statusText.text);
				// The single score received carries the chosen team index, 9, as text.
				Assert.Equal("9", server.scores.Single()["user_team"]);
				Assert.Equal(1, PlayerPrefs.GetInt("s1-SubmittedScore"));
			}
			// Clears the submitted flag that the success above set, before a second submission
			// that has no server to reach.
			PlayerPrefs.SetInt("s1-SubmittedScore", 0);
			Scene.Press("ShowScoreSubmit", "SubmitScore");
			WaitFor(() => home.statusText.text != "Submitting...Please Wait");
			Assert.NotEqual("Success!", home.statusText.text);
			Assert.Contains("statusText: " + home.statusText.text, Program.Screenshot());
		}
		finally { WWW.hosts.Remove("scores.example"); }
	}

	[Fact]
	public void AWinInTheLastWeekByALeaderStartsThePlayoffs()
	{
		SeasonHomeScript home = NewSeason(9);
		// The slot as saved before week 12: Denver 11-0, every other team 5-6.
		PlayerPrefs.SetInt("s1-Week", 12);
		// Each team takes four digits, two for wins and two for losses, so 1100 is 11-0 and 0506
		// is 5-6, giving 128 characters in all.
		PlayerPrefs.SetString("s1-TeamRecords", string.Concat(Enumerable.Range(0, 32).Select(t => t == 9 ? "1100" : "0506")));
		int slot = Enumerable.Range(0, 32).First(i => home.schedule[11, i] == 9);
		// What the HUD hands on after the week's game, as ExitGame does.
		PersistentData.pd.compTeamIndex = home.schedule[11, slot % 2 == 0 ? slot + 1 : slot - 1];
		PersistentData.pd.userScore = 21;
		PersistentData.pd.compScore = 7;
		PersistentData.pd.simulateWeek = true;
		Scene.Press("FadeToTitleScreen", "PlaySeasonMode", "SelectSlot1");
		Assert.Equal(13, PlayerPrefs.GetInt("s1-Week"));
		string bracket = PlayerPrefs.GetString("s1-PlayoffR1");
		// Eight seeds of two digits each make 16 characters, and team 9 appears as 09.
		Assert.Equal(16, bracket.Length);
		Assert.Contains("09", Enumerable.Range(0, 8).Select(i => bracket.Substring(i * 2, 2)));
		Assert.Contains("PLAYOFF ROUND 1", Scene.Press("FadeToTitleScreen", "PlaySeasonMode"));
	}

	[Fact]
	public void ALossInTheAxisBowlMakesTheOpponentChampion()
	{
		NewSeason(9);
		PlayerPrefs.SetInt("s1-Week", 15);
		// The bracket is preset with 8, then 4, then 2 teams, leaving 09 and 01 in the final at
		// week 15. Team 1 is therefore the opponent set below.
		PlayerPrefs.SetString("s1-PlayoffR1", "0901020304050607");
		PlayerPrefs.SetString("s1-PlayoffR2", "09010203");
		PlayerPrefs.SetString("s1-PlayoffR3", "0901");
		PersistentData.pd.compTeamIndex = 1;
		PersistentData.pd.userScore = 7;
		PersistentData.pd.compScore = 21;
		PersistentData.pd.simulateWeek = true;
		Assert.Contains("LOST IN THE", Scene.Press("FadeToTitleScreen", "PlaySeasonMode", "SelectSlot1"));
		// Round 4 holds the champion's index, here the opponent that won 21-7.
		Assert.Equal(1, PlayerPrefs.GetInt("s1-PlayoffR4"));
	}

	/// <summary>Week 5's pairs are fixed: Denver plays away at Arizona, and the scoreboard shows
	/// each side's points under its own label.</summary>
	[Fact]
	public void AnAwayGameShowsTheUsersPointsUnderTheAwayScore()
	{
		NewSeason(9);
		PlayerPrefs.SetInt("s1-Week", 5);
		Scene.Press("FadeToTitleScreen", "PlaySeasonMode", "SelectSlot1", "PlayWeek");
		GameSetup game = MatchTests.ComputerRunnerInPlay(Object.FindObjectOfType<GameSetup>());
		Assert.False(game.userIsHomeTeam);
		// The computer's runner is placed at z 48.5. Three seconds later the home score, which
		// belongs to the computer here, shows 6 and the user's away score shows 0.
		game.ballHolder.transform.position = new Vector3(0, 0, 48.5f);
		Scene.Run(3f);
		string screen = Program.Screenshot();
		Assert.Contains("HUD/lblHomeScore: 6", screen);
		Assert.Contains("HUD/lblAwayScore: 0", screen);
	}

	static void WaitFor(System.Func<bool> done)
	{
		// Each of up to 100 tries sleeps 50 ms of real time and then advances the scene 0.1 s. If
		// the condition never holds, the loop just ends and the assert that follows reports the
		// failure.
		for (int i = 0; i < 100 && !done(); i++) { System.Threading.Thread.Sleep(50); Scene.Run(0.1f); }
	}
}
