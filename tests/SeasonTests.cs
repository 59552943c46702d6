/*
 * Job 7: season mode from the host's start: a new season in a save slot, its schedule, a week's
 * game played and the rest simulated, the slot read back, and erased.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SeasonTests
{
	static SeasonHomeScript NewSeason(int team)
	{
		Scene.StartHost();
		Scene.Press("PlaySeasonMode", "SelectSlot1", "Hover" + team, "SetTeamChoice", "SelectDifficulty2");
		return UnityEngine.Object.FindObjectOfType<SeasonHomeScript>();
	}

	[Fact]
	public void AWeekIsPlayedTheOthersSimulatedAndTheSlotKeepsTheSeason()
	{
		SeasonHomeScript home = NewSeason(5);
		Assert.Contains("playWeekTxt: PLAY WEEK 1", Program.Screenshot());
		Assert.Equal(5, PlayerPrefs.GetInt("s1-TeamIndex"));
		Assert.Equal("PRO", PlayerPrefs.GetString("s1-Difficulty"));

		Scene.Press("PlayWeek");
		GameSetup game = UnityEngine.Object.FindObjectOfType<GameSetup>();
		HUDScript hud = UnityEngine.Object.FindObjectOfType<HUDScript>();
		MatchTests.PlayUntil(game, () =>
		{
			if (game.clockTimer < 280) game.clockTimer = 280; // the last 20 seconds of each half
			return hud.gameIsOver;
		}, 400);
		bool won = game.userScore > game.compScore;
		string screen = Scene.Press("ExitGame");
		Assert.Contains("playWeekTxt: PLAY WEEK 2", screen);
		Assert.Equal(won ? 1 : 0, PlayerPrefs.GetInt("s1-Wins"));
		Assert.Equal(won ? 0 : 1, PlayerPrefs.GetInt("s1-Losses"));
		// Every team has played once: 16 wins and 16 losses in the standings.
		Assert.Equal(16, Enumerable.Range(0, 32).Sum(t => home.teamRecords[t * 2]));
		Assert.Equal(16, Enumerable.Range(0, 32).Sum(t => home.teamRecords[t * 2 + 1]));

		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		screen = Scene.Press("FadeToTitleScreen", "PlaySeasonMode");
		Assert.Contains("WEEK 2", screen);
		Assert.Contains("RECORD: " + (won ? "1-0" : "0-1"), screen);
		Assert.Contains("DIFFICULTY: PRO", screen);
		Assert.Contains("EMPTY SLOT", Scene.Press("DeleteSlot1"));
		Assert.False(PlayerPrefs.HasKey("s1-TeamIndex"));
	}

	[Fact]
	public void TheScheduleListsEveryTeamOnceEachWeekInPairs()
	{
		SeasonHomeScript home = NewSeason(9);
		Assert.Equal(12, home.schedule.GetLength(0));
		for (int week = 0; week < 12; week++)
			Assert.Equal(Enumerable.Range(0, 32), Enumerable.Range(0, 32).Select(i => (int)home.schedule[week, i]).OrderBy(t => t));
	}
}
