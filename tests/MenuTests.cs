/*
 * The title menu and the quick-match team select, through the host's Title Screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MenuTests
{
	[Fact]
	public void TitleMenuShowsMatchTypesCreditsRulesLinksAndQuits()
	{
		Scene.StartHost();
		// The screenshot after the second press must carry the coach-mode caption.
		string screen = Scene.Press("ShowQuickMatchTypes", "ShowCoachMode");
		Assert.Contains("CALL THE PLAYS AND | WATCH THE ACTION!", screen);
		Assert.Contains("LOCAL MULTIPLAYER", Scene.Press("ShowPlayerVsPlayer"));
		// After choosing player versus player, ShowCredits is on screen again and the level is
		// still Title Screen, so this choice starts no match.
		Assert.Contains("ShowCredits", Scene.Press("PlayPlayerVsPlayer"));
		Assert.Equal("Title Screen", Application.loadedLevelName);

		Assert.Contains("CREDITS", Scene.Press("ShowCredits"));
		Assert.Contains("ShowQuickMatchTypes", Scene.Press("ShowMainMenu"));
		screen = Scene.Press("ShowRules");
		Assert.Contains("RULES", screen);
		Assert.DoesNotContain("CREDITS", screen);
		// Scene.Fresh clears the opened URLs, so the single entry can only come from this press.
		Scene.Press("ShowMainMenu", "LinkToTwitter");
		Assert.Single(Application.openedUrls);
		Scene.Press("QuitGame");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void QuickMatchPicksBothTeamsAndADifficultyThenStartsTheMatch()
	{
		Scene.StartHost();
		// Hover5 both shows team 5 and stores it as the user's team before SetTeamChoice is
		// pressed.
		string screen = Scene.Press("ShowQuickMatchTypes", "PlayPlayerVsAI", "Hover5");
		Assert.Contains("Hover31", screen);
		Assert.Contains("passingStars 0,1,5", screen);      // team 5 passes at 2 stars
		Assert.Equal(5, PersistentData.pd.userTeamIndex);

		Scene.Press("SetTeamChoice", "Hover5");
		Assert.NotEqual(5, PersistentData.pd.compTeamIndex); // the user's own team can't be the opponent
		Assert.Contains("SELECT YOUR DIFFICULTY", Scene.Press("Hover9"));
		Assert.Equal(9, PersistentData.pd.compTeamIndex);

		Scene.Press("SelectDifficulty2");
		GameSetup game = Object.FindObjectOfType<GameSetup>();
		Assert.True(game.enabled);
		// SelectDifficulty2 stores 7, the second value in the mapping that
		// DifficultyButtonsGiveTenSevenFourAndOne checks.
		Assert.Equal(7, PersistentData.pd.difficulty);
		Assert.Equal(QuickMatchType.PlayerVsAI, PersistentData.pd.quickMatchType);
		Assert.Contains("1st & 10", Program.Screenshot());
	}

	[Fact]
	public void CoachModeReachesTeamSelect()
	{
		Scene.StartHost();
		Assert.Contains("Hover31", Scene.Press("ShowQuickMatchTypes", "PlayAIVsAI"));
		Assert.Equal(QuickMatchType.CoachMode, PersistentData.pd.quickMatchType);
	}

	[Fact]
	public void DifficultyButtonsGiveTenSevenFourAndOne()
	{
		Scene.StartHost();
		TeamSelectionScript teams = Object.FindObjectOfType<TeamSelectionScript>();
		int[] got = new[] { "SelectDifficulty1", "SelectDifficulty2", "SelectDifficulty3", "SelectDifficulty4" }.Select(b =>
		{
			// Game type and save slot are set again before every press, so each handler sees the
			// same season-mode state. The last press, which gives difficulty 1, leaves HALL OF
			// FAME under s1-Difficulty.
			PersistentData.pd.gameType = GameType.SeasonMode;
			PersistentData.pd.saveSlot = "1";
			// SendMessage calls the handler on the team-select object directly, without going
			// through an on-screen button.
			teams.gameObject.SendMessage(b);
			return PersistentData.pd.difficulty;
		}).ToArray();
		Assert.Equal(new[] { 10, 7, 4, 1 }, got);
		Assert.Equal("HALL OF FAME", PlayerPrefs.GetString("s1-Difficulty"));
	}

	[Fact]
	public void TeamViewsWrapIndicesAndBlockTheSameTeamTwice()
	{
		Scene.StartHost();
		OnTeamSelectStats[] views = Object.FindObjectsOfType<OnTeamSelectStats>();
		// Indices wrap: 33 gives 1 and -1 gives 31, as with a count of 32.
		Assert.Equal(1, views[0].FixIndex(33));
		Assert.Equal(31, views[0].FixIndex(-1));

		// Hiding the currently centred team must switch the start button's message off.
		// HideTeam(-1) then switches it back on.
		views[0].HideTeam(views[0].possibleCenterObjects.IndexOf(views[0].centerOnChild.centeredObject));
		Assert.False(views[0].startButton.GetComponent<UIButtonMessage>().enabled);
		views[0].HideTeam(-1);
		Assert.True(views[0].startButton.GetComponent<UIButtonMessage>().enabled);
	}
}
