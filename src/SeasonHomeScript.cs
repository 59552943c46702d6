/*
 * Runs the season hub for one save slot, with every key prefixed by "s" plus the slot number. On
 * enable it reads the schedule and each team's stats from PlayerPrefs. If a game was just played,
 * it adds that result, simulates the week's other games, moves the week on and saves. It then
 * builds the standings or playoff bracket and the next matchup. Weeks 1 to 12 are the regular
 * season, 13 to 15 are three playoff rounds, and 16 means the season is over. All methods share
 * per-team short arrays indexed by team number 0 to 31 and the global PersistentData.pd. The
 * remaining public methods are button handlers.
 */
using UnityEngine;
using System.Collections;

public class SeasonHomeScript : MonoBehaviour {

	/// <summary>
	/// Twelve week rows of 32 slots, each holding a team index. Slots 2k and 2k+1 meet that week,
	/// and in the regular season the even slot is treated as the home side. LoadSchedule fills it,
	/// and a row stays all zero when its stored block is empty.
	/// </summary>
	public short[,] schedule; 
	/// <summary>
	/// Five ratings per team, rebuilt in OnEnable and read only by SimulateGame. Column 0 raises
	/// the team's own passing and column 3 cuts the opponent's. Column 1 raises its rushing and
	/// column 2 cuts the opponent's. Columns 2 and 3 also feed sacks and opponent turnovers, and
	/// column 4 adds 15 per point to the team's strength score.
	/// </summary>
	public short[,] teamStats; 
	/// <summary>
	/// Two entries per team: wins at team*2 and losses at team*2+1. For example, team 5's record
	/// sits at indices 10 and 11.
	/// </summary>
	public short[] teamRecords;
	/// <summary>
	/// Running point differential per team. SortTeams uses it as the standings tiebreaker, and it
	/// is sent as the score margin when submitting.
	/// </summary>
	public short[] teamPlusMinus;
	/// <summary>
	/// One running total per team, indexed by team number. The two total-yards arrays are not
	/// stored; LoadTeamInfo rebuilds them as pass plus rush, and each game update adds to them
	/// alongside the parts.
	/// </summary>
	public short[] passYards;
	public short[] rushYards;
	public short[] totalYards;
	public short[] passYardsAllowed;
	public short[] rushYardsAllowed;
	public short[] totalYardsAllowed;
	public short[] sacks;
	public short[] turnoverMargin;
	public short[] pointsScored;
	public short[] pointsAllowed;

	public GameObject[] logos;
	public GameObject[] slots;

	public UILabel playWeekTxt;
	public UILabel matchupTxt;
	public UILabel vsTxt;
	public UILabel difficultyTxt;
	public UILabel userName;
	public UILabel scoreMargin;
	public UILabel statusText;

	public UILabel[] teamRanksLbl;
	public UILabel[] teamRecordsLbl;
	public UILabel[] teamPlusMinusLbl;
	public UILabel[] teamNamesLbl;
	public UILabel[] playoffNamesLbl;

	public SceneFadeScript fadeScript;
	public GameObject loadingImage;

	public GameObject regularSeasonMenu;
	public GameObject playoffMenu;
	public GameObject playGameBtn;
	public GameObject emptyTrophy;
	public GameObject filledTrophy;
	public GameObject scoreSubmitWindow;

	/// <summary>
	/// Team indices in standings order. OnEnable resets it to 0..31, and SortTeams reorders it in
	/// place, so a second sort starts from the previous order.
	/// </summary>
	short[] sortedTeams;
	
	public string[] teamNames; 
	/// <summary>
	/// Bracket rounds: eight teams in matchup pairs, then four, then two finalists. The winner of
	/// pair (i, i+1) is written to index i/2 of the next round.
	/// </summary>
	short[] playoffR1; 
	short[] playoffR2; 
	short[] playoffR3; 
	/// <summary>
	/// Champion team index, set from the week-15 result or loaded at week 16. SetText compares it
	/// with playoffR3[0] to choose where the trophy goes.
	/// </summary>
	short axisBowlWinner;
	
	public GameObject coachModeInd;
	public GameObject playerModeInd;

	public GameObject stats;
	public GameObject standings;

	public GameObject matchups;
	public GameObject axisFootballLogo;
	public SeasonStatsUI[] seasonStatItems;

	public Transform sortIndicator;
	/// <summary>
	/// Column last chosen in SortOnField; OnEnable sets it to 0, before any column has been chosen.
	/// </summary>
	public int sortIndex;
	public UIScrollBar scrollBar;

	void OnEnable () {
		// Destroys any object tagged PersistentSound, so music carried over from another screen
		// does not keep playing here.
		GameObject existingMusic = GameObject.FindGameObjectWithTag ("PersistentSound");
		if (existingMusic != null) {
			Destroy(GameObject.FindGameObjectWithTag ("PersistentSound"));
		}
		
		// Hides the loading image at once; PlayWeek fades it back in before leaving.
		TweenAlpha.Begin (loadingImage, 0.0f, 0.0f);
		
		sortedTeams = new short[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31};
		sortIndex = 0;
		
		playoffMenu.transform.localPosition = new Vector3(2000.0f,265.0f,0.0f);
		regularSeasonMenu.transform.localPosition = new Vector3(-483f,264f,0f);
		
		vsTxt.text = "VS";
		
		playGameBtn.transform.localPosition = new Vector3(0.0f,-115.0f,0.0f);
	
		// A missing CoachMode key counts as player mode. Both setters write the key back, so after
		// the first visit it always exists.
		if (!PlayerPrefs.HasKey("s" + PersistentData.pd.saveSlot + "-CoachMode") || PlayerPrefs.GetInt("s" + PersistentData.pd.saveSlot + "-CoachMode") == 0) {
			SetPlayerMode();
		} else {
			SetCoachMode();
		}
		
		teamStats = new short[,]{{3,2,2,2,1},{3,4,4,4,2},{4,4,4,5,4},{2,2,1,2,2},{3,4,3,3,3},
			{3,5,4,4,3},{3,4,4,3,3},{2,2,2,2,2},{4,3,2,3,2},{5,4,4,5,4},
			{2,3,3,3,2},{5,4,4,4,3},{2,3,3,3,2},{4,4,3,4,2},{2,2,1,2,1},
			{3,4,2,2,2},{3,3,2,3,2},{2,5,2,2,1},{5,4,4,4,5},{4,4,3,4,4},
			{5,4,4,4,3},{2,2,2,2,2},{2,3,2,2,2},{3,4,3,2,1},{4,4,4,4,3},
			{3,2,2,2,2},{5,5,5,5,4},{4,5,4,5,4},{2,3,2,3,2},{2,3,3,3,2}, 
			{2,2,2,2,2},{3,4,4,5,4}};
		
		teamNames = new string[] { "Arizona", "Atlanta", "Baltimore", "Buffalo", "Carolina", "Chicago",  "Cincinatti", "Cleveland", "Dallas", "Denver", "Detroit", "Green Bay",  
			"Houston", "Indianapolis", "Jacksonville", "Kansas City", "Miami", "Minnesota", "New England", "New Orleans", "NY Hulks", "NY Rockets", "Oakland",  
			"Philadelphia", "Pittsburgh", "San Diego", "San Francisco", "Seattle", "St Louis", "Tampa Bay", "Tennessee", "Washington" };
		
		// Order matters here. The schedule must be loaded before SimulateWeek and SetText read its
		// rows. The stat arrays must be allocated before LoadTeamInfo fills them.
		LoadSchedule ();
		
		teamRecords = new short[32 * 2];
		teamPlusMinus = new short[32];
		passYards = new short[32];
		rushYards = new short[32];
		totalYards = new short[32];
		passYardsAllowed = new short[32];
		rushYardsAllowed = new short[32];
		totalYardsAllowed = new short[32];
		sacks = new short[32];
		turnoverMargin = new short[32];
		pointsScored = new short[32];
		pointsAllowed = new short[32];
		playoffR1 = new short[8];
		playoffR2 = new short[8/2];
		playoffR3 = new short[8/4];

		LoadTeamInfo ();
		
		// Every logo starts hidden; SetText shows only the two in the current matchup.
		for (int i = 0; i < logos.Length; i++) {
			logos[i].SetActive(false);
		}
		
		// Adds the last game's pd totals exactly once, then clears the flag so that enabling the
		// screen again does not count the same game twice.
		if (PersistentData.pd.simulateWeek) {
			logos[PersistentData.pd.compTeamIndex].transform.localPosition = new Vector3(-83.0f,52.0f,0.0f);
			logos[PersistentData.pd.userTeamIndex].transform.localPosition = new Vector3(-83.0f,52.0f,0.0f);
			NGUITools.SetActive(logos[PersistentData.pd.compTeamIndex], false);
			
			SimulateWeek();
			PersistentData.pd.simulateWeek = false;
		}
		
		// If a week was simulated, SaveTeamInfo has already written PassYards0, so this reset only
		// runs for a slot that has never stored stats. The arrays already hold zero in that case,
		// because GetInt returns 0 for a missing key.
		if (!PlayerPrefs.HasKey("s" + PersistentData.pd.saveSlot + "-PassYards0")) {
			ResetSeasonStats();
		}
		
		SetText ();

	}
	
	/// <summary>
	/// Flips between the stats table and the standings view by toggling the same five objects in
	/// opposite directions.
	/// </summary>
	public void ToggleSeasonStats() {
		if (stats.activeInHierarchy) {
			stats.SetActive(false);
			standings.SetActive(true);
			playoffMenu.SetActive(true);
			matchups.SetActive(true);
			axisFootballLogo.SetActive(true);
		} else {
			stats.SetActive(true);
			standings.SetActive(false);
			matchups.SetActive(false);
			playoffMenu.SetActive(false);
			axisFootballLogo.SetActive(false);
		}
	}
	
	/// <summary>
	/// sortOn must be 1 to 10, since indicatorPositions has ten entries and is indexed with
	/// sortOn-1. Columns 4, 5, 6 and 10 (yards and points allowed) sort ascending so the fewest
	/// come first; all others sort descending.
	/// </summary>
	public void SortOnField(int sortOn) {

		short[] newOrder = new short[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31};
		short[] indicatorPositions = new short[] { 207, 279, 356, 434, 517, 605, 677, 753, 845, 930};
		short[] stat = new short[0];
		bool descending = true;
		
		sortIndicator.localPosition = new Vector3(indicatorPositions[sortOn-1], -101.0f, 0.0f);
		sortIndex = sortOn;
		
		if (sortOn == 1) {
			stat = totalYards;
		} else if (sortOn == 2) {
			stat = passYards;
		} else if (sortOn == 3) {
			stat = rushYards;
		} else if (sortOn == 4) {
			stat = totalYardsAllowed;
			descending = false;
		} else if (sortOn == 5) {
			stat = passYardsAllowed;
			descending = false;
		} else if (sortOn == 6) {
			stat = rushYardsAllowed;
			descending = false;
		} else if (sortOn == 7) {
			stat = sacks;
		} else if (sortOn == 8) {
			stat = turnoverMargin;
		} else if (sortOn == 9) {
			stat = pointsScored;
		} else if (sortOn == 10) {
			stat = pointsAllowed;
			descending = false;
		}
		
		short temp;
		int currentMax;
		int maxVal;
		// Selection sort over team indices. Each pass finds the largest value (or smallest, when
		// ascending) among ranks i..31 and swaps it into rank i. Because the comparison is strict,
		// among equal values the first one met stays the pick: with 450 at ranks 1 and 2, rank 1's
		// team wins the pass.
		for (int i = 0; i < 32 - 1; i++) {
            currentMax = i;
            maxVal = stat[newOrder[i]];
            for (int j = i + 1; j < 32; j++) {
				if (descending) {
	                if (maxVal < stat[newOrder[j]]) {
	                    currentMax = j;
	                    maxVal = stat[newOrder[j]];
	                }
				} else {
	                if (maxVal > stat[newOrder[j]]) {
	                    currentMax = j;
	                    maxVal = stat[newOrder[j]];
	                }
				}
            }
            temp = newOrder[i];
            newOrder[i] = newOrder[currentMax];
            newOrder[currentMax] = temp;
		}
		
		// newOrder[i] is the team at rank i. seasonStatItems is indexed by team, so each team's
		// row is moved to its rank.
		for (int i = 0; i < 32; i++) {
			seasonStatItems[newOrder[i]].SetPosition(i);
		}
		
		// Returns the list to the top so the first-ranked rows are visible after a re-sort.
		scrollBar.value = 0.0f;

	}
	
	/// <summary>
	/// Both mode setters update the indicators and pd.quickMatchType, and save the choice per slot
	/// so OnEnable restores it.
	/// </summary>
	public void SetCoachMode() {
		
		coachModeInd.SetActive(true);
		playerModeInd.SetActive(false);
		
		PersistentData.pd.quickMatchType = QuickMatchType.CoachMode;
		PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-CoachMode", 1);
		
	}
	
	public void SetPlayerMode() {
		
		coachModeInd.SetActive(false);
		playerModeInd.SetActive(true);
		
		PersistentData.pd.quickMatchType = QuickMatchType.PlayerVsAI;
		PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-CoachMode", 0);
		
	}

	/// <summary>
	/// Opens only while the slot's SubmittedScore is 0, and a missing key also reads 0.
	/// WaitForRequest sets it to 1 on success, so the window will not reopen for that slot.
	/// </summary>
	public void ShowScoreSubmit() {
		
		if (PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-SubmittedScore") == 0) {
			userName.text = PlayerPrefs.GetString ("verificationUser");
			scoreMargin.text = "" + teamPlusMinus [PersistentData.pd.userTeamIndex];
			
			NGUITools.SetActive (scoreSubmitWindow, true);
		}
		
	}
	
	public void CloseScoreSubmit() {
		
		NGUITools.SetActive(scoreSubmitWindow, false);
		
	}
	
	/// <summary>
	/// The stored verificationID must be non-empty, since Substring(0,1) throws otherwise. The key
	/// is its first character, a fixed text and ten digits, each from the integer
	/// Random.Range(0,9), which gives 0 to 8. The method returns at once, and WaitForRequest
	/// reports the outcome.
	/// </summary>
	public void SubmitScore() {
		
		string verID = PlayerPrefs.GetString("verificationID");  
		string keyString = verID.Substring(0,1);  
		keyString += "VALIDATION_CODE";  
		int rnd;  
		for (int i = 0;i < 10;i++) {  
			rnd = UnityEngine.Random.Range(0,9);  
			keyString += rnd;  
		} 
		
		string url = "http://scores.example/football_submit.php";
		
		WWWForm form = new WWWForm();
		form.AddField ("user", PlayerPrefs.GetString ("verificationUser"));
		form.AddField ("user_team", PersistentData.pd.userTeamIndex);
		form.AddField ("trans_id", PlayerPrefs.GetString ("verificationID"));
		form.AddField ("validation_key", keyString);
		form.AddField ("difficulty", PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-Difficulty"));
		form.AddField ("score_margin", teamPlusMinus[PersistentData.pd.userTeamIndex]);
		
		WWW www = new WWW(url, form);
		StartCoroutine(WaitForRequest(www));
		
		statusText.color = Color.white;
		statusText.text = "Submitting...Please Wait";
		
	}
	
	/// <summary>
	/// yield return on a WWW resumes once the request finishes. On a null error the flag is saved
	/// and the window closed. Otherwise the error text is shown and the flag is left as it was, so
	/// the user can submit again.
	/// </summary>
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
			// check for errors
		if (www.error == null)
		{
				statusText.text = "Success!";
				PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-SubmittedScore",1);
				CloseScoreSubmit();
		} else {
				statusText.text = www.error;
		}  

	}
	
	/// <summary>
	/// Each of the three keys holds four weeks: block1 fills rows 0 to 3, block2 rows 4 to 7 and
	/// block3 rows 8 to 11. Each week takes 64 characters, 32 two-digit team numbers. For example,
	/// row 5 slot 3 is read from block2 at offset (5-4)*64 + 6 = 70. A string that is too short or
	/// not numeric makes Substring or Parse throw.
	/// </summary>
	void LoadSchedule() {
		string block1 = PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-ScheduleBlock1");
		string block2 = PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-ScheduleBlock2");
		string block3 = PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-ScheduleBlock3");
		
		schedule = new short[12,32];
		
		if (!block1.Equals(string.Empty)) {
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < (16 * 2 * 2); j = j + 2) {
					short teamID = (short) int.Parse(block1.Substring(j + (i * 32 * 2), 2));
					
					schedule[i, j/2] = teamID;
				}
			}
		}
		
		if (!block2.Equals(string.Empty)) {
			for (int i = 4; i < 8; i++) {
				for (int j = 0; j < (16 * 2 * 2); j = j + 2) {
					short teamID = (short) int.Parse(block2.Substring(j + ((i - 4) * 32 * 2), 2));
					
					schedule[i, j/2] = teamID;
				}
			}
		}
		
		if (!block3.Equals(string.Empty)) {
			for (int i = 8; i < 12; i++) {
				for (int j = 0; j < (16 * 2 * 2); j = j + 2) {
					short teamID = (short) int.Parse(block3.Substring(j + ((i - 8) * 32 * 2), 2));
					
					schedule[i, j/2] = teamID;
				}
			}
		}
	}
	
	/// <summary>
	/// Fades the loading image to full alpha over 0.7 seconds and hands control to the gameplay
	/// state.
	/// </summary>
	public void PlayWeek() {
		
		TweenAlpha.Begin (loadingImage, 0.7f, 1.0f);
		
		MenuController.instance.SwitchGameState(GameState.GamePlay);
	}
	
	/// <summary>
	/// Starts by applying the user's own game from the pd fields. Equal scores fall into the else
	/// branch and count as a user loss. Only the user's win or loss count gets its own key here;
	/// SaveTeamInfo stores the full table at the end.
	/// </summary>
	void SimulateWeek() {
		if (PersistentData.pd.userScore > PersistentData.pd.compScore) {
			teamRecords[PersistentData.pd.userTeamIndex * 2] = (short) (teamRecords[PersistentData.pd.userTeamIndex * 2] + 1);
			teamRecords[PersistentData.pd.compTeamIndex * 2 + 1] = (short) (teamRecords[PersistentData.pd.compTeamIndex * 2 + 1] + 1);
			
			PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-Wins", teamRecords[PersistentData.pd.userTeamIndex * 2]);
			
		} else {
			teamRecords[PersistentData.pd.userTeamIndex * 2 + 1]++;
			teamRecords[PersistentData.pd.compTeamIndex * 2]++;
			
			PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-Losses", teamRecords[PersistentData.pd.userTeamIndex * 2 + 1]);
		}

		// Each stat is applied in mirror image: what one side gains is what the other side
		// allowed. The short casts wrap silently past 32767, since C# arithmetic is unchecked by
		// default.
		teamPlusMinus[PersistentData.pd.userTeamIndex] = (short) (teamPlusMinus[PersistentData.pd.userTeamIndex] + (PersistentData.pd.userScore - PersistentData.pd.compScore));
		teamPlusMinus[PersistentData.pd.compTeamIndex] = (short) (teamPlusMinus[PersistentData.pd.compTeamIndex] + (PersistentData.pd.compScore - PersistentData.pd.userScore));
		
		passYards[PersistentData.pd.userTeamIndex] = (short) (passYards[PersistentData.pd.userTeamIndex] + PersistentData.pd.userPassYards);
		passYards[PersistentData.pd.compTeamIndex] = (short) (passYards[PersistentData.pd.compTeamIndex] + PersistentData.pd.compPassYards);

		passYardsAllowed[PersistentData.pd.userTeamIndex] = (short) (passYardsAllowed[PersistentData.pd.userTeamIndex] + PersistentData.pd.compPassYards);
		passYardsAllowed[PersistentData.pd.compTeamIndex] = (short) (passYardsAllowed[PersistentData.pd.compTeamIndex] + PersistentData.pd.userPassYards);

		rushYards[PersistentData.pd.userTeamIndex] = (short) (rushYards[PersistentData.pd.userTeamIndex] + PersistentData.pd.userRushYards);
		rushYards[PersistentData.pd.compTeamIndex] = (short) (rushYards[PersistentData.pd.compTeamIndex] + PersistentData.pd.compRushYards);
		
		rushYardsAllowed[PersistentData.pd.userTeamIndex] = (short) (rushYardsAllowed[PersistentData.pd.userTeamIndex] + PersistentData.pd.compRushYards);
		rushYardsAllowed[PersistentData.pd.compTeamIndex] = (short) (rushYardsAllowed[PersistentData.pd.compTeamIndex] + PersistentData.pd.userRushYards);
		
		totalYards[PersistentData.pd.userTeamIndex] = (short) (totalYards[PersistentData.pd.userTeamIndex] + (PersistentData.pd.userRushYards + PersistentData.pd.userPassYards));
		totalYards[PersistentData.pd.compTeamIndex] = (short) (totalYards[PersistentData.pd.compTeamIndex] + (PersistentData.pd.compRushYards + PersistentData.pd.compPassYards));
		
		totalYardsAllowed[PersistentData.pd.userTeamIndex] = (short) (totalYardsAllowed[PersistentData.pd.userTeamIndex] + (PersistentData.pd.compRushYards + PersistentData.pd.compPassYards));
		totalYardsAllowed[PersistentData.pd.compTeamIndex] = (short) (totalYardsAllowed[PersistentData.pd.compTeamIndex] + (PersistentData.pd.userRushYards + PersistentData.pd.userPassYards));

		sacks[PersistentData.pd.userTeamIndex] = (short) (sacks[PersistentData.pd.userTeamIndex] + PersistentData.pd.userSacks);
		sacks[PersistentData.pd.compTeamIndex] = (short) (sacks[PersistentData.pd.compTeamIndex] + PersistentData.pd.compSacks);

		turnoverMargin[PersistentData.pd.userTeamIndex] = (short) (turnoverMargin[PersistentData.pd.userTeamIndex] + (PersistentData.pd.userTurnovers - PersistentData.pd.compTurnovers));
		turnoverMargin[PersistentData.pd.compTeamIndex] = (short) (turnoverMargin[PersistentData.pd.compTeamIndex] + (PersistentData.pd.compTurnovers - PersistentData.pd.userTurnovers));

		pointsScored[PersistentData.pd.userTeamIndex] = (short) (pointsScored[PersistentData.pd.userTeamIndex] + PersistentData.pd.userScore);
		pointsScored[PersistentData.pd.compTeamIndex] = (short) (pointsScored[PersistentData.pd.compTeamIndex] + PersistentData.pd.compScore);

		pointsAllowed[PersistentData.pd.userTeamIndex] = (short) (pointsAllowed[PersistentData.pd.userTeamIndex] + PersistentData.pd.compScore);
		pointsAllowed[PersistentData.pd.compTeamIndex] = (short) (pointsAllowed[PersistentData.pd.compTeamIndex] + PersistentData.pd.userScore);
		
		// In regular-season weeks, every other pair in row seasonWeek-1 is simulated.
		if (PersistentData.pd.seasonWeek < 13) {
			for (int i = 0; i < 31; i = i + 2) {
				short homeTeamIndex = schedule[PersistentData.pd.seasonWeek - 1,i];
				short awayTeamIndex = schedule[PersistentData.pd.seasonWeek - 1,i + 1];
				// The user's pair is skipped by testing only its home slot against both the user
				// and the opponent, since those two share a pair whichever slot the user holds.
				if (homeTeamIndex != PersistentData.pd.userTeamIndex && homeTeamIndex != PersistentData.pd.compTeamIndex) {
					// The away team is passed first. SimulateGame returns true when its first
					// team's final score is at least the second's, so a tied AI game goes to the
					// away team.
					bool awayTeamWon = SimulateGame(awayTeamIndex,homeTeamIndex);
					if (!awayTeamWon) {
						teamRecords[homeTeamIndex * 2] = (short) (teamRecords[homeTeamIndex * 2] + 1);
						teamRecords[awayTeamIndex * 2 + 1] = (short) (teamRecords[awayTeamIndex * 2 + 1] + 1);
					} else {
						teamRecords[awayTeamIndex * 2] = (short) (teamRecords[awayTeamIndex * 2] + 1);
						teamRecords[homeTeamIndex * 2 + 1] = (short) (teamRecords[homeTeamIndex * 2 + 1] + 1);
					}
				}
			}
			// After week 12 the top eight make the playoffs. Using 0-based rank positions, the
			// pairs are 4 v 3, 5 v 2, 6 v 1 and 7 v 0, with the better-ranked team always in the
			// odd slot. If the user misses out, the week jumps to 16 and a state string is stored,
			// which FindUserInWeek and SetText check later.
			if (PersistentData.pd.seasonWeek == 12) {
				SortTeams();
				
				bool playoffsConfirmed = false;
				for (int i = 0; i < 8; i++) {
					if (sortedTeams[i] == PersistentData.pd.userTeamIndex) {
						playoffsConfirmed = true;
						break;
					}
				}
				if (playoffsConfirmed) {
					playoffR1 = new short[] {sortedTeams[4],sortedTeams[3],sortedTeams[5],sortedTeams[2],sortedTeams[6],sortedTeams[1],sortedTeams[7],sortedTeams[0]};
				} else {
					PersistentData.pd.seasonWeek = 16;
					PlayerPrefs.SetString ("s" + PersistentData.pd.saveSlot + "-SeasonState","Didn't Make Playoffs");
					NGUITools.SetActive(logos[PersistentData.pd.compTeamIndex], false);
					NGUITools.SetActive(logos[PersistentData.pd.userTeamIndex], false);
				}
			}
		} else if (PersistentData.pd.seasonWeek < 16) {
				if (PersistentData.pd.userScore > PersistentData.pd.compScore) {
					int userInWeek = FindUserInWeek();
					if (PersistentData.pd.seasonWeek == 13) {
						// Reallocating clears the round, so the user's slot and the slots of the
						// simulated pairs are the only ones set from this week's games.
						playoffR2 = new short[8/2];
						playoffR2[userInWeek/2] = (short) PersistentData.pd.userTeamIndex;
						for (int i = 0; i < 8; i = i + 2) {
							short homeTeamIndex = playoffR1[i];
							short awayTeamIndex = playoffR1[i + 1];
							if (homeTeamIndex != PersistentData.pd.userTeamIndex && homeTeamIndex != PersistentData.pd.compTeamIndex) {
								bool awayTeamWon = SimulateGame(awayTeamIndex,homeTeamIndex);
								if (!awayTeamWon) {
									playoffR2[i/2] = homeTeamIndex;
								} else {
									playoffR2[i/2] = awayTeamIndex;
								}
							}
						}
					} else if (PersistentData.pd.seasonWeek == 14) {
						playoffR3 = new short[8/4];
						playoffR3[userInWeek/2] = (short) PersistentData.pd.userTeamIndex;
						// Round two has two pairs, slots 0-1 and 2-3, whose winners become
						// playoffR3[0] and playoffR3[1].
						for (int i = 0; i < 8/2; i = i + 2) {
							short homeTeamIndex = playoffR2[i];
							short awayTeamIndex = playoffR2[i + 1];
							if (homeTeamIndex != PersistentData.pd.userTeamIndex && homeTeamIndex != PersistentData.pd.compTeamIndex) {
								bool awayTeamWon = SimulateGame(awayTeamIndex,homeTeamIndex);
								if (!awayTeamWon) {
									playoffR3[i/2] = homeTeamIndex;
								} else {
									playoffR3[i/2] = awayTeamIndex;
								}
							}
						}
					} else if (PersistentData.pd.seasonWeek == 15) {
						// Winning the week-15 game makes the user champion, and the champion is
						// stored under PlayoffR4.
						PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PlayoffR4",PersistentData.pd.userTeamIndex);
						axisBowlWinner = (short) PersistentData.pd.userTeamIndex;
					}
				} else {
					// A loss in the final stores the opponent as champion. Any playoff loss also
					// sets the lost state, forces week 16 and hides the logos and play button.
					if (PersistentData.pd.seasonWeek == 15) {
						PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PlayoffR4",PersistentData.pd.compTeamIndex);
						axisBowlWinner = (short) PersistentData.pd.compTeamIndex;
					}
					PlayerPrefs.SetString ("s" + PersistentData.pd.saveSlot + "-SeasonState","Lost In Playoffs");
					PlayerPrefs.Save();
					PersistentData.pd.seasonWeek = 16;
					NGUITools.SetActive(logos[PersistentData.pd.compTeamIndex], false);
					NGUITools.SetActive(logos[PersistentData.pd.userTeamIndex], false);
					playWeekTxt.text = string.Empty;
					matchupTxt.text = string.Empty;
					playGameBtn.transform.localPosition = new Vector3(0.0f,2000.0f,0.0f);
				}
		}
		
		// The week never passes 16. Branches above that already set 16 skip the increment, while a
		// week-12 qualifier moves on to 13.
		if (PersistentData.pd.seasonWeek < 16) {
			PersistentData.pd.seasonWeek++;
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-Week", PersistentData.pd.seasonWeek);
		}
		
		// Runs after the increment, so SaveTeamInfo sees the new week when it decides what to
		// store.
		SaveTeamInfo ();
		
	}

	/// <summary>
	/// Writes nine stats per team and refreshes each team's stats row. The total-yards arrays are
	/// not written, since the loader rebuilds them.
	/// </summary>
	void SaveTeamInfo () {
		for (int i = 0; i < 32; i++) {
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PlusMinus" + i, teamPlusMinus[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PassYards" + i, passYards[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-RushYards" + i, rushYards[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PassYardsAllowed" + i, passYardsAllowed[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-RushYardsAllowed" + i, rushYardsAllowed[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-Sacks" + i, sacks[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-TurnoverMargin" + i, turnoverMargin[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PointsScored" + i, pointsScored[i]);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PointsAllowed" + i, pointsAllowed[i]);
			
			seasonStatItems[i].SetStats();
		}
		
		// The new week picks the format. Before week 13 a 128-character record string is saved,
		// four characters per team: 3 wins and 11 losses become "0311". From week 13 on, the
		// bracket is saved instead.
		if (PersistentData.pd.seasonWeek < 13) {
			
			string save = string.Empty;
			for (int i = 0; i < 32 * 2; i = i + 2) {
				int wins = teamRecords[i];
				int losses = teamRecords[i + 1];
				
				if (wins < 10)
					save += "0" + wins;
				else
					save += wins;
				
				if (losses < 10)
					save += "0" + losses;
				else
					save += losses;
			}
			
			
			PlayerPrefs.SetString ("s" + PersistentData.pd.saveSlot + "-TeamRecords", save);
		} else {
			// Each bracket round is written as two-digit team numbers, giving strings of 16, 8 and
			// 4 characters.
			string save = string.Empty;
			for (int i = 0; i < 8; i++) {
				if (playoffR1[i] < 10) 
					save += "0" + playoffR1[i];
				else
					save += playoffR1[i];
			}
			
			PlayerPrefs.SetString ("s" + PersistentData.pd.saveSlot + "-PlayoffR1",save);
			
			save = string.Empty;
			for (int i = 0; i < 8/2; i++) {
				if (playoffR2[i] < 10) 
					save += "0" + playoffR2[i];
				else
					save += playoffR2[i];
			}
			
			PlayerPrefs.SetString ("s" + PersistentData.pd.saveSlot + "-PlayoffR2",save);
			
			save = string.Empty;
			for (int i = 0; i < 8/4; i++) {
				if (playoffR3[i] < 10) 
					save += "0" + playoffR3[i];
				else
					save += playoffR3[i];
			}
			
			PlayerPrefs.SetString ("s" + PersistentData.pd.saveSlot + "-PlayoffR3",save);
		}

		// Flushes all keys set above to disk.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the game type and week, then maps the difficulty label to a number: ROOKIE 10, PRO 7,
	/// ALL STAR 4, HALL OF FAME 1. Any other label leaves pd.difficulty unchanged.
	/// </summary>
	void LoadTeamInfo() {
		PersistentData.pd.gameType = GameType.SeasonMode;
		PersistentData.pd.seasonWeek = PlayerPrefs.GetInt("s" + PersistentData.pd.saveSlot + "-Week");
		
		string difficulty = PlayerPrefs.GetString("s" + PersistentData.pd.saveSlot + "-Difficulty");
		difficultyTxt.text = "DIFFICULTY: " + difficulty;
		if (difficulty.Equals("ROOKIE")) {
			PersistentData.pd.difficulty = 10;
		} else if (difficulty.Equals("PRO")) {
			PersistentData.pd.difficulty = 7;
		} else if (difficulty.Equals("ALL STAR")) {
			PersistentData.pd.difficulty = 4;
		} else if (difficulty.Equals("HALL OF FAME")) {
			PersistentData.pd.difficulty = 1;
		}
		
		for (int i = 0; i < 32; i++) {
			teamPlusMinus[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-PlusMinus" + i);
			passYards[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-PassYards" + i);
			rushYards[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-RushYards" + i);
			totalYards[i] = (short) (rushYards[i] + passYards[i]);
			
			passYardsAllowed[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-PassYardsAllowed" + i);
			rushYardsAllowed[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-RushYardsAllowed" + i);
			totalYardsAllowed[i] = (short) (rushYardsAllowed[i] + passYardsAllowed[i]);
			
			sacks[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-Sacks" + i);
			
			turnoverMargin[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-TurnoverMargin" + i);

			pointsScored[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-PointsScored" + i);
			pointsAllowed[i] = (short) PlayerPrefs.GetInt ("s" + PersistentData.pd.saveSlot + "-PointsAllowed" + i);
			
			seasonStatItems[i].SetStats();
		}
		
		
		// i steps through the array two entries at a time while the string offset is i*2. So team
		// 1 (i=2) reads wins at offset 4 and losses at offset 6. An empty or short record string
		// throws here.
		if (PersistentData.pd.seasonWeek < 13) {
			string teamRecordSave = PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-TeamRecords");
			
			for (int i = 0; i < 32 * 2; i = i + 2) {		
				teamRecords[i] = (short) int.Parse(teamRecordSave.Substring(i * 2,2));
				teamRecords[i + 1] = (short) int.Parse(teamRecordSave.Substring(i * 2 + 2,2));
			}
		} else if (PersistentData.pd.seasonWeek <= 16) {
			string playoff = PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-PlayoffR1");
			
			for (int i = 0; i < 8 * 2; i = i + 2) {
				playoffR1[i/2] = (short) int.Parse(playoff.Substring(i,2));
			}
			
			if (PersistentData.pd.seasonWeek >= 14) {
				string playoff2 = PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-PlayoffR2");
				for (int i = 0; i < 8 * 1; i = i + 2) {
					playoffR2[i/2] = (short) int.Parse(playoff2.Substring(i,2));
				}
			}
			
			if (PersistentData.pd.seasonWeek >= 15) {
				string playoff3 = PlayerPrefs.GetString ("s" + PersistentData.pd.saveSlot + "-PlayoffR3");
				for (int i = 0; i < 8 / 2 * 1; i = i + 2) {
					playoffR3[i/2] = (short) int.Parse(playoff3.Substring(i,2));
				}
			}
			
			if (PersistentData.pd.seasonWeek == 16) {
				axisBowlWinner = (short) PlayerPrefs.GetInt("s" + PersistentData.pd.saveSlot + "-PlayoffR4");
			}
			
		}
		
	}
	
	/// <summary>
	/// Labels the team names and reads the user's team from prefs. It then builds one of three
	/// views: regular season or missed playoffs, playoffs in progress, or season over.
	/// </summary>
	void SetText() {
		
		for (int i = 0; i < 32; i++) {
			teamNamesLbl[i].text = teamNames[i].ToUpper();
		}
		
		// SimulateWeek, which runs before this, used whatever pd.userTeamIndex held at that time.
		PersistentData.pd.userTeamIndex = PlayerPrefs.GetInt("s" + PersistentData.pd.saveSlot + "-TeamIndex");
		
		int userInWeek;
		
		userInWeek = FindUserInWeek();
		
		if (PersistentData.pd.seasonWeek < 13 || PlayerPrefs.GetString("s" + PersistentData.pd.saveSlot + "-SeasonState") == "Didn't Make Playoffs") {
			
			if (PlayerPrefs.GetString("s" + PersistentData.pd.saveSlot + "-SeasonState") == "Didn't Make Playoffs") {
				playWeekTxt.text = string.Empty;
				matchupTxt.text = string.Empty;
				NGUITools.SetActive(logos[PersistentData.pd.compTeamIndex], false);
				NGUITools.SetActive(logos[PersistentData.pd.userTeamIndex], false);
				playGameBtn.transform.localPosition = new Vector3(0.0f,2000.0f,0.0f);
				vsTxt.text = "YOU DIDN'T MAKE\nTHE PLAYOFFS.\nTRY AGAIN\nNEXT SEASON!";
			} else {
				// Even slot means the user is home and the opponent is in the next slot. The home
				// team's logo is moved to the right-hand position (x 83).
				if (userInWeek % 2 == 0) {
					PersistentData.pd.compTeamIndex = schedule[PersistentData.pd.seasonWeek - 1,userInWeek + 1];
					PersistentData.pd.userIsHome = true;
					logos[PersistentData.pd.userTeamIndex].transform.localPosition = new Vector3(83.0f,52.0f,0.0f);
				} else {
					PersistentData.pd.userIsHome = false;
					PersistentData.pd.compTeamIndex = schedule[PersistentData.pd.seasonWeek - 1,userInWeek - 1];
					logos[PersistentData.pd.compTeamIndex].transform.localPosition = new Vector3(83.0f,52.0f,0.0f);
				}
				
				NGUITools.SetActive(logos[PersistentData.pd.compTeamIndex], true);
				NGUITools.SetActive(logos[PersistentData.pd.userTeamIndex], true);
				
				playWeekTxt.text = "PLAY WEEK " + PersistentData.pd.seasonWeek;
				matchupTxt.text = "WEEK " + PersistentData.pd.seasonWeek + " GAME";
			}
			
			for (int i = 0; i < 32; i++) {
				// Record shown as "W-L". A zero or positive differential is prefixed with "+", so
				// 0 shows as "+0".
				teamRecordsLbl[i].text = teamRecords[i * 2].ToString () + "-" + teamRecords[i * 2 + 1].ToString ();
				if (teamPlusMinus[i] < 0) {
					teamPlusMinusLbl[i].text = "-";
				} else {
					teamPlusMinusLbl[i].text = "+";
				}
				teamPlusMinusLbl[i].text  += Mathf.Abs(teamPlusMinus[i]).ToString();
			}
			// Highlights every part of the user's standings row in the same yellow.
			teamNamesLbl[PersistentData.pd.userTeamIndex].color = new Color(0.97f,1.0f,0.53f);
			teamPlusMinusLbl[PersistentData.pd.userTeamIndex].color = new Color(0.97f,1.0f,0.53f);
			teamRecordsLbl[PersistentData.pd.userTeamIndex].color = new Color(0.97f,1.0f,0.53f);
			teamRanksLbl[PersistentData.pd.userTeamIndex].color = new Color(0.97f,1.0f,0.53f);
			
			// Refreshes rank numbers and row positions from the current records.
			SortTeams();
		} else {
			
			// Switches to the playoff view by moving the regular-season menu off screen.
			playoffMenu.transform.localPosition = new Vector3(-492.0f,265.0f,0.0f);
			regularSeasonMenu.transform.localPosition = new Vector3(0.0f,2000.0f,0.0f);
			
			if (PersistentData.pd.seasonWeek <= 16 || PlayerPrefs.GetString("s" + PersistentData.pd.saveSlot + "-SeasonState") == "Lost In Playoffs") {
				short[] currentPlayoffRound = new short[playoffR1.Length];
				string text = "PLAY ROUND 1";
				string matchupString = "ROUND 1 GAME";
				for (int i = 0; i < playoffR1.Length; i++) {
					playoffNamesLbl[i].text = teamNames[playoffR1[i]].ToUpper();
					if (playoffR1[i] == PersistentData.pd.userTeamIndex) {
						playoffNamesLbl[i].color = new Color(0.97f,1.0f,0.53f);
					}
				}
				currentPlayoffRound = playoffR1;
				
				// Round two is shown only from week 14 and only when its first two entries differ.
				// An unfilled round is all zeros, so it stays hidden. playoffNamesLbl uses slots 0
				// to 7 for round one, 8 to 11 for round two and 12 to 13 for the final.
				if (PersistentData.pd.seasonWeek >= 14 && playoffR2[0] != playoffR2[1]) {
					currentPlayoffRound = playoffR2;
					text = "PLAY ROUND 2";
					matchupString = "ROUND 2 GAME";
					for (int i = 0; i < playoffR2.Length; i++) {
						playoffNamesLbl[i + 8].text = teamNames[playoffR2[i]].ToUpper();
						if (playoffR2[i] == PersistentData.pd.userTeamIndex) {
							playoffNamesLbl[i + 8].color = new Color(0.97f,1.0f,0.53f);
						}
					}
				}
				
				if (PersistentData.pd.seasonWeek >= 15  && playoffR2[0] != playoffR2[1]) {
					currentPlayoffRound = playoffR3;
					text = "AXIS BOWL";
					matchupString = "AXIS BOWL";
					for (int i = 0; i < playoffR3.Length; i++) {
						playoffNamesLbl[i + 12].text = teamNames[playoffR3[i]].ToUpper();
						if (playoffR3[i] == PersistentData.pd.userTeamIndex) {
							playoffNamesLbl[i + 12].color = new Color(0.97f,1.0f,0.53f);
						}
					}
					
				}
				
				// The lost state forces week 16, hides the matchup and shows the exit message.
				if (PlayerPrefs.GetString("s" + PersistentData.pd.saveSlot + "-SeasonState") == "Lost In Playoffs") {
					PersistentData.pd.seasonWeek = 16;
					NGUITools.SetActive(logos[PersistentData.pd.compTeamIndex], false);
					NGUITools.SetActive(logos[PersistentData.pd.userTeamIndex], false);
					playWeekTxt.text = string.Empty;
					matchupTxt.text = string.Empty;
					playGameBtn.transform.localPosition = new Vector3(0.0f,2000.0f,0.0f);
					vsTxt.text = "LOST IN THE\nPLAYOFFS!\nTRY AGAIN\nNEXT SEASON!";
				} else if (PersistentData.pd.seasonWeek < 16) {
					// In the playoffs an even slot means the user is away, the reverse of the
					// regular season, because the better-ranked team sits in the odd slot. The
					// home team's logo again takes the right-hand position.
					if (userInWeek % 2 == 0) {
						PersistentData.pd.compTeamIndex = currentPlayoffRound[userInWeek + 1];
						PersistentData.pd.userIsHome = false;
						logos[PersistentData.pd.compTeamIndex].transform.localPosition = new Vector3(83.0f,52.0f,0.0f);
					} else {
						PersistentData.pd.userIsHome = true;
						PersistentData.pd.compTeamIndex = currentPlayoffRound[userInWeek - 1];
						logos[PersistentData.pd.userTeamIndex].transform.localPosition = new Vector3(83.0f,52.0f,0.0f);
					}
					
					NGUITools.SetActive(logos[PersistentData.pd.compTeamIndex], true);
					NGUITools.SetActive(logos[PersistentData.pd.userTeamIndex], true);
					
					playWeekTxt.text = text;
					matchupTxt.text = matchupString;
				} else {
					// Season finished with the bracket complete. The filled trophy is placed at x
					// 236 when the champion is playoffR3[0], and at 432 otherwise.
					playWeekTxt.text = string.Empty;
					matchupTxt.text = string.Empty;
					playGameBtn.transform.localPosition = new Vector3(0.0f,2000.0f,0.0f);
					vsTxt.text = string.Empty;
					
					NGUITools.SetActive(emptyTrophy, false);
		
					if (axisBowlWinner == playoffR3[0]) {
						filledTrophy.transform.localPosition = new Vector3(236.0f,-306.0f,0.0f);
					} else {
						filledTrophy.transform.localPosition = new Vector3(432.0f,-306.0f,0.0f);
					}
					
					if (axisBowlWinner == PersistentData.pd.userTeamIndex) {
						// Difficulty 1, the HALL OF FAME setting, gets the message without the
						// suggestion to try a harder level.
						if (PersistentData.pd.difficulty == 1) {
							vsTxt.transform.localPosition = new Vector3(0.0f,-5.0f,0.0f);
							vsTxt.fontSize = 18;
							vsTxt.text = "CONGRATS ON WINNING THE\nAXIS BOWL!\n\n";
						} else {
							vsTxt.fontSize = 18;
							vsTxt.text = "CONGRATS ON WINNING THE\nAXIS BOWL!\n\nNOW SEE IF YOU CAN WIN\n\nON A HARDER DIFFICULTY!";
						}
					} else {
						vsTxt.text = "SO CLOSE TO\nTHE AXIS BOWL\nTRY AGAIN\nNEXT SEASON!";
					}
					
				}
			}
		}
		
	}
	
	/// <summary>
	/// Selection sort on wins (descending), then plus-minus (descending); losses are never
	/// compared. A team that ties on both keys does not displace the current pick. Ranks 1 to 16 go
	/// in the left column at y = -80 - 30i. Ranks 17 to 32 go at x 338 with y = 400 - 30i, so rank
	/// 17 (i=16) also starts at -80.
	/// </summary>
	void SortTeams() {
		int index;
		int currentMaxRecord, currentMaxPlusMinus;
		for (int i = 0; i < 32 - 1; i++)
        {
            index = i;
            currentMaxRecord = teamRecords[sortedTeams[i] * 2];
			currentMaxPlusMinus = teamPlusMinus[sortedTeams[i]];
            for (int j = i + 1; j < 32; j++)
            {
				int newMax = teamRecords[sortedTeams[j] * 2];
				int newMaxPlus = teamPlusMinus[sortedTeams[j]];
                if (newMax > currentMaxRecord || (newMax == currentMaxRecord && newMaxPlus > currentMaxPlusMinus)) {
                    index = j;
					currentMaxRecord = newMax;
					currentMaxPlusMinus = newMaxPlus;
				}
            }
            short tempmax = sortedTeams[i];
            sortedTeams[i] = sortedTeams[index];
            sortedTeams[index] = tempmax;
		}
		
		for (int i = 0; i < 16; i++) {
			slots[sortedTeams[i]].transform.localPosition = new Vector3(10.0f,-80.0f - (30.0f * i),0.0f);
			teamRanksLbl[sortedTeams[i]].text = (i + 1) + ".";
		}
		for (int i = 16; i < 32; i++) {
			slots[sortedTeams[i]].transform.localPosition = new Vector3(338.0f,400.0f - (30.0f * i),0.0f);
			teamRanksLbl[sortedTeams[i]].text = (i + 1) + ".";
		}
	}
	
    /// <summary>
    /// Returns the user's index within this week's schedule row or the current playoff round. It
    /// returns -1 after missing the playoffs, at week 16 and later, or when the user is not found.
    /// Week 13 uses round one through the default assignment.
    /// </summary>
    int FindUserInWeek () {
		if (PlayerPrefs.GetString("s" + PersistentData.pd.saveSlot + "-SeasonState") == "Didn't Make Playoffs") {
			return -1;
		} else {
			int currentWeek = PersistentData.pd.seasonWeek;
			int userIndex = PersistentData.pd.userTeamIndex;
			if (currentWeek < 13) {
				for (int i = 0; i < 32; i++) {
					if (schedule[currentWeek - 1,i] == userIndex) {
						return i;
					}
				}
			} else if (currentWeek < 16) {
				short[] currentPlayoffRound = playoffR1;
				if (currentWeek == 14) {
					currentPlayoffRound = playoffR2;
				} else if (currentWeek == 15) {
					currentPlayoffRound = playoffR3;
				}
	
				for (int i = 0; i < currentPlayoffRound.Length; i++) {
					if (currentPlayoffRound[i] == userIndex) {
						return i;
					}
				}
			}
			
			return -1;
		}
	}
	
	bool SimulateGame(int homeIndex, int awayIndex) {
		
		short homeTQB = teamStats[homeIndex,0];
		short homeTHP = teamStats[homeIndex,1];
		short homeTHT = teamStats[homeIndex,2];
		short homeTHS = teamStats[homeIndex,3];
		short homeTDT = teamStats[homeIndex,4];
		
		short awayTQB = teamStats[awayIndex,0];
		short awayTHP = teamStats[awayIndex,1];
		short awayTHT = teamStats[awayIndex,2];
		short awayTHS = teamStats[awayIndex,3];
		short awayTDT = teamStats[awayIndex,4];

		// Integer Random.Range excludes its upper bound. With column 0 at 3 and the opponent's
		// column 3 at 4, passing ranges from 250+60-116 = 194 to 349+87-80 = 356 yards. Rushing
		// follows the same pattern on a smaller scale.
		short homePassYards = (short) (Random.Range(250,350) + homeTQB * Random.Range(20,30) - awayTHS * Random.Range(20,30));
		short awayPassYards = (short) (Random.Range(250,350) + awayTQB * Random.Range(20,30) - homeTHS * Random.Range(20,30));
		
		short homeRushYards = (short) (Random.Range(90,130) + homeTHP * Random.Range(10,20) - awayTHT * Random.Range(10,20));
		short awayRushYards = (short) (Random.Range(90,130) + awayTHP * Random.Range(10,20) - homeTHT * Random.Range(10,20));
		
		// The turnover cap is clamped to 3..6, so each side commits 0 to 2 at the least and 0 to 5
		// at the most. Sacks range from 0 to one less than (column 2 + column 3 + 2)/2.
		short homeTO = (short) Random.Range(0,Mathf.Clamp(2 + awayTHT + awayTHS - homeTHP - homeTQB,3,6));
		short awayTO = (short) Random.Range(0,Mathf.Clamp(2 + homeTHT + homeTHS - awayTHP - awayTQB,3,6));
		
		short homeSacks = (short) (Random.Range(0,(homeTHT + homeTHS + 2) / 2));
		short awaySacks = (short) (Random.Range(0,(awayTHT + awayTHS + 2) / 2));
		
		// Strength score: a side's yards, plus 50 to 99 for each opponent turnover, plus 10 per
		// sack, plus 15 per column-4 point.
		int homeScore = homePassYards + homeRushYards + (awayTO * Random.Range(50,100)) + (homeSacks * 10) + (homeTDT * 15);
		int awayScore = awayPassYards + awayRushYards + (homeTO * Random.Range(50,100)) + (awaySacks * 10) + (awayTDT * 15);
		
		// Each side gets 0 or 1 scoring drives plus its strength lead, clamped to 0..35, divided
		// by 7. The trailing side has no lead and gets at most one drive, the leader at most six.
		// A lead of 20 gives 2 or 3 drives.
		int homeScoreDrives = Random.Range(0,2) + Mathf.Clamp(homeScore - awayScore, 0, 35) / 7;
		int awayScoreDrives = Random.Range(0,2) + Mathf.Clamp(awayScore - homeScore, 0, 35) / 7; 
		
		int awayFGs = Random.Range(0, 3);
		int	homeFGs = Random.Range(0, 3);
		
		// Each final score is its drives times 7 plus three times a field-goal count of 0 to 2,
		// drawn separately for each side.
		int homeFinalScore = (homeScoreDrives * 7) + (awayFGs * 3);
		int awayFinalScore = (awayScoreDrives * 7) + (homeFGs * 3);

		passYards[awayIndex] = (short) (passYards[awayIndex] + awayPassYards);
		passYards[homeIndex] = (short) (passYards[homeIndex] + homePassYards);

		rushYards[awayIndex] = (short) (rushYards[awayIndex] + awayRushYards);
		rushYards[homeIndex] = (short) (rushYards[homeIndex] + homeRushYards);

		totalYards[awayIndex] = (short) (totalYards[awayIndex] + (awayRushYards + awayPassYards));
		totalYards[homeIndex] = (short) (totalYards[homeIndex] + (homeRushYards + homePassYards));

		passYardsAllowed[awayIndex] = (short) (passYardsAllowed[awayIndex] + homePassYards);
		passYardsAllowed[homeIndex] = (short) (passYardsAllowed[homeIndex] + awayPassYards);

		rushYardsAllowed[awayIndex] = (short) (rushYardsAllowed[awayIndex] + homeRushYards);
		rushYardsAllowed[homeIndex] = (short) (rushYardsAllowed[homeIndex] + awayRushYards);

		totalYardsAllowed[awayIndex] = (short) (totalYardsAllowed[awayIndex] + (homeRushYards + homePassYards));
		totalYardsAllowed[homeIndex] = (short) (totalYardsAllowed[homeIndex] + (awayRushYards + awayPassYards));

		sacks[awayIndex] = (short) (sacks[awayIndex] + awaySacks);
		sacks[homeIndex] = (short) (sacks[homeIndex] + homeSacks);

		turnoverMargin[awayIndex] = (short) (turnoverMargin[awayIndex] + (homeTO - awayTO));
		turnoverMargin[homeIndex] = (short) (turnoverMargin[homeIndex] + (awayTO - homeTO));

		pointsScored[awayIndex] = (short) (pointsScored[awayIndex] + awayFinalScore);
		pointsScored[homeIndex] = (short) (pointsScored[homeIndex] + homeFinalScore);

		pointsAllowed[awayIndex] = (short) (pointsAllowed[awayIndex] + homeFinalScore);
		pointsAllowed[homeIndex] = (short) (pointsAllowed[homeIndex] + awayFinalScore);
		
		teamPlusMinus[awayIndex] = (short) (teamPlusMinus[awayIndex] + (awayFinalScore - homeFinalScore));
		teamPlusMinus[homeIndex] = (short) (teamPlusMinus[homeIndex] + (homeFinalScore - awayFinalScore));
		
		// Returns true unless the second team outscored the first, so equal finals count for the
		// first argument.
		if (awayFinalScore > homeFinalScore) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Writes zero to eight stored stats for every team; the in-memory arrays are not touched.
	/// </summary>
	void ResetSeasonStats() {
		for (int i = 0; i < 32; i++) {
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PassYards" + i, 0);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-RushYards" + i, 0);
			
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PassYardsAllowed" + i, 0);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-RushYardsAllowed" + i, 0);
			
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-Sacks" + i, 0);
			
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-TurnoverMargin" + i, 0);

			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PointsScored" + i, 0);
			PlayerPrefs.SetInt ("s" + PersistentData.pd.saveSlot + "-PointsAllowed" + i, 0);
        }		
	}
			
	/// <summary>
	/// Leaves the season screen by switching to the main menu state.
	/// </summary>
	public void FadeToTitleScreen() {
		MenuController.instance.SwitchGameState(GameState.MainMenu);
	}

	/// <summary>
	/// The ten SortOn methods are parameterless button hooks, each passing its column number to
	/// SortOnField.
	/// </summary>
	public void SortOn1() {
		SortOnField(1);
	}
	
	public void SortOn2() {
		SortOnField(2);
	}
	
	public void SortOn3() {
		SortOnField(3);
	}
	
	public void SortOn4() {
		SortOnField(4);
	}
	
	public void SortOn5() {
		SortOnField(5);
	}
	
	public void SortOn6() {
		SortOnField(6);
	}
	
	public void SortOn7() {
		SortOnField(7);
	}
	
	public void SortOn8() {
		SortOnField(8);
	}
	
	public void SortOn9() {
		SortOnField(9);
	}
	
	public void SortOn10() {
		SortOnField(10);
	}
	
}
