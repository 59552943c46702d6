/*
 * Drives the team-selection screen: hovering a team button moves an indicator, records that team
 * as the user's or the computer's pick and lights up to five stars per rating category from a
 * fixed 32-team table. The selectingTeam field routes hovers: 1 sets the user's team, 2 the
 * computer's (quick match only), and any other value ignores them. Confirming a team calls
 * SetTeamChoice, which opens the difficulty panel. Picking a difficulty then either starts a quick
 * match or, for a season, writes a fresh schedule and zeroed stats under the current save slot
 * before switching to the season home screen.
 */
using UnityEngine;
using System.Collections;

public class TeamSelectionScript : MonoBehaviour {

	/// <summary>
	/// One row per team index 0–31 with five ratings from 0 to 5; ShowStars maps column 0 to
	/// passingStars, 1 to rushingStars, 2 to rushDefStars, 3 to passDefStars and 4 to specialStars.
	/// </summary>
	short[,] teamRatings;

	public GameObject[] logos;
	public GameObject[] hitAreas;
	public GameObject userTeamInd;
	public GameObject compTeamInd;
	/// <summary>
	/// Each star array holds the first team's stars in slots 0–4 and the second team's in slots
	/// 5–9, so it needs at least ten entries.
	/// </summary>
	public GameObject[] passingStars;
	public GameObject[] rushingStars;
	public GameObject[] rushDefStars;
	public GameObject[] passDefStars;
	public GameObject[] specialStars;
	public UILabel instructions;
	private GameObject persistentSound;
	public GameObject smallLogos;
	public GameObject diffBG;

	public GameObject loadingImage;

	public SceneFadeScript fadeScript;

	private Vector2 diffBGStartingPosition;

	public bool seasonMode;

	private UniformManager uniManagerUser;
	private UniformManager uniManagerComp;

	public TeamUniformSelector teamUniformSelector;

	/// <summary>
	/// Set to 1 while the user picks, 2 while the opponent is picked in quick match, and 4 after a
	/// season team is confirmed; ShowLogo acts only on 1 and 2.
	/// </summary>
	public int selectingTeam = 1;

	void Awake()
	{
		// Stored before any tween moves the panel, so HideDifficultySelect can slide it back to
		// where the scene placed it.
		diffBGStartingPosition = diffBG.transform.localPosition;

		teamRatings = new short[,]{ /* PA, RG, RD, PD, ST, Team # Name
									*
									* PLAYER RATINGS
									* Zoo Life      : 4, 4, 3, 5, 4, 00 Geese
									* OID Creek     : 3, 2, 2, 2, 2, 01 Penguins
									* Mt Clearwater : 4, 3, 3, 4, 3, 02 Moose
									* Kozy Kat      : 3, 4, 3, 3, 2, 03 Caracal
									* Cat Town      : 3, 4, 3, 3, 3, 04 Cats
									* Lakes Here    : 2, 3, 2, 2, 2, 05 Fish
									* Vulture Core  : 4, 3, 3, 4, 3, 06 Vultures
									* Old River     : 3, 3, 2, 3, 2, 07 Boot
									* Mystic Mtn.   : 4, 5, 4, 4, 3, 08 Wolves
									* City of Rats  : 5, 4, 4, 4, 3, 09 Rats
									* Squirrel Pit  : 4, 4, 4, 4, 3, 10 Squirrels
									* Roadside      : 5, 4, 4, 5, 3, 11 Opossum
									* Cursed Peaks  : 3, 3, 3, 3, 2, 12 Ghosts
									* Frog Valley   : 5, 4, 4, 4, 4, 13 Frogs
									* Culberts Pond : 2, 1, 2, 2, 2, 14 Shrimp
									* Brush Ave     : 3, 4, 2, 3, 2, 15 Weasels
									* Golden Gator  : 3, 4, 3, 3, 2, 16 Alligators
									* The Lizard Hut: 2, 5, 2, 2, 1, 17 Lizards
									* Dewey Hill    : 5, 4, 4, 5, 4, 18 Cows
									* Hungry Hounds : 3, 3, 2, 2, 2, 19 Dogs
									* Amistad Island: 5, 4, 4, 4, 3, 20 Spiders
									* Exile Isl     : 2, 2, 2, 3, 3, 21 Jackals
									* Hemlock Hill  : 2, 3, 2, 2, 2, 22 Goats
									* Desert Wolves : 3, 4, 4, 4, 3, 23 Foxes
									* Raptor Fort   : 5, 4, 5, 3, 3, 24 Hawks
									* Carnation Cove: 4, 3, 3, 2, 3, 25 Deer
									* Trash Pandas  : 4, 4, 4, 4, 4, 26 Raccoons
									* Boar Woods    : 4, 5, 4, 5, 4, 27 Boar
									* Bearly There  : 2, 3, 2, 3, 2, 28 Bear
									* Cave Cove     : 2, 3, 2, 2, 1, 29 Mole
									* Grass Valley  : 3, 2, 2, 2, 2, 30 Armadillo
									* NO CPU BONUS  : 3, 3, 2, 2, 3, 31 Monkeys
									*
									*/	{4,	4,	3,	5,	4},
									{3,	2,	2,	2,	2},
									{4,	3,	3,	4,	3},
									{3,	4,	3,	3,	2},
									{3,	4,	3,	3,  3},
									{2,	3,	2,	2,	2},
									{4,	3,	3,	4,	3},
									{3,	3,	2,	3,	2},
									{4,	5,	4,	4,	3},
									{5,	4,	4,	4,	3},
									{4,	4,	4,	4,	3},
									{5,	4,	4,	5,	3},
									{3,	3,	3,	3,	2},
									{5,	4,	4,	4,	4},
									{2,	1,	2,	2,	2},
									{3,	4,	2,	3,	2},
									{3,	4,	3,	3,	2},
									{2,	5,	2,	2,	1},
									{5,	4,	4,	5,	4},
									{3,	3,	2,	2,	2},
									{5,	4,	4,	4,	3},
									{2,	2,	2,	3,	3},
									{2,	3,	2,	2,	2},
									{3,	4,	4,	4,	3},
									{5,	4,	5,	3,	3},
									{4,	3,	3,	2,	3},
									{4,	4,	4,	4,	4},
									{4,	5,	4,	5,	4},
									{2,	3,	2,	3,	2},
									{2,	3,	2,	2,	1},
									{3,	2,	2,	2,	2},
									{3,	3,	2,	2,	3}};
		
		// Both picks start at -1, which matches no team index 0–31, so nothing from an earlier
		// match counts as chosen.
		if( PersistentData.pd.gameType == GameType.QuickMatch ) {
			PersistentData.pd.userTeamIndex = -1;
			PersistentData.pd.compTeamIndex = -1;
			
			if( PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsAI ) {
				instructions.text = "PLAYER 1 SELECT";
			}
		}
	}

	//ShowLogo(int)
	public void Hover0(){ShowLogo(0);}
	/// <summary>
	/// Each HoverN passes its fixed team index N, from 0 to 31, so hitAreas and the ratings table
	/// must be ordered the same way as these buttons.
	/// </summary>
	public void Hover1(){ShowLogo(1);}
	public void Hover2(){ShowLogo(2);}
	public void Hover3(){ShowLogo(3);}
	public void Hover4(){ShowLogo(4);}

	public void Hover5(){ShowLogo(5);}
	public void Hover6(){ShowLogo(6);}
	public void Hover7(){ShowLogo(7);}
	public void Hover8(){ShowLogo(8);}
	public void Hover9(){ShowLogo(9);}

	public void Hover10(){ShowLogo(10);}
	public void Hover11(){ShowLogo(11);}
	public void Hover12(){ShowLogo(12);}
	public void Hover13(){ShowLogo(13);}
	public void Hover14(){ShowLogo(14);}

	public void Hover15(){ShowLogo(15);}
	public void Hover16(){ShowLogo(16);}
	public void Hover17(){ShowLogo(17);}
	public void Hover18(){ShowLogo(18);}
	public void Hover19(){ShowLogo(19);}

	public void Hover20(){ShowLogo(20);}
	public void Hover21(){ShowLogo(21);}
	public void Hover22(){ShowLogo(22);}
	public void Hover23(){ShowLogo(23);}
	public void Hover24(){ShowLogo(24);}

	public void Hover25(){ShowLogo(25);}
	public void Hover26(){ShowLogo(26);}
	public void Hover27(){ShowLogo(27);}
	public void Hover28(){ShowLogo(28);}
	public void Hover29(){ShowLogo(29);}

	public void Hover30(){ShowLogo(30);}
	public void Hover31(){ShowLogo(31);}

	// returns to the main menu
	public void FadeToTitleScreen() {
		// gotta destroy the music everytime we move
		Destroy (persistentSound);
		MenuController.instance.SwitchGameState (GameState.MainMenu);
	}//End of FadeToTitleScreen

	/// <summary>
	/// Fades out the logo grid and both indicators while the difficulty panel slides to the local
	/// origin over 0.75 s.
	/// </summary>
	public void ShowDifficultySelect()
	{
		// tween the logos and pick up the x within this method
		StartCoroutine(FadeLogos ());

		TweenPosition.Begin (diffBG, .75f, new Vector3 (0, 0, 0));
		instructions.text = "SELECT YOUR DIFFICULTY";
	}

	public void HideDifficultySelect()
	{
		TweenPosition.Begin (diffBG, .75f, diffBGStartingPosition);
	}

	/// <summary>
	/// Starts three half-second fades to fully transparent; nothing runs after the wait, so the
	/// coroutine only delays its own end.
	/// </summary>
	IEnumerator FadeLogos() {
		// hide the old logos AND stors
		TweenAlpha.Begin (smallLogos, .5f, 0);
		TweenAlpha.Begin (userTeamInd, .5f, 0);
		TweenAlpha.Begin (compTeamInd, .5f, 0);
		
		// wait for the fade to finish, we're done here
		yield return new WaitForSeconds (.75f);
	}

	/// <summary>
	/// Buttons 1 to 4 pass 10, 7, 4 and 1, so a lower number goes with a higher listed level, as
	/// the season labels below show (10 is ROOKIE, 1 is HALL OF FAME).
	/// </summary>
	public void SelectDifficulty1(){SelectDifficulty(10);}
	public void SelectDifficulty2(){SelectDifficulty(7);}
	public void SelectDifficulty3(){SelectDifficulty(4);}
	public void SelectDifficulty4(){SelectDifficulty(1);}

	public void SelectDifficulty(int i)
	{
		HideDifficultySelect();
		PersistentData.pd.difficulty = i;

		// Quick match fades the loading image in over 0.7 s and goes straight to gameplay; no
		// season keys are written.
		if( PersistentData.pd.gameType == GameType.QuickMatch ) {
			TweenAlpha.Begin (loadingImage, .7f, 1f);

			MenuController.instance.SwitchGameState (GameState.GamePlay);
		} else {

			// Season keys are built as "s" + save slot + "-Name", so slot 2 writes
			// "s2-Difficulty"; a value other than 10, 7, 4 or 1 leaves the stored label unchanged.
			if(i == 10) PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-Difficulty", "ROOKIE");
			else if(i == 7) PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-Difficulty", "PRO");
			else if(i == 4) PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-Difficulty", "ALL STAR");
			else if(i == 1) PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-Difficulty", "HALL OF FAME");
			
			// Every season key below is reset before the state switch at the end of this branch.
			PersistentData.pd.seasonWeek = 1;
			SetSchedule();
			PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-CoachMode", 0);
			PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-SubmittedScore", 0);
			
			PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-Week", 1);
			PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-SeasonState", "Regular Season");
			
			// Four 32-character blocks, 128 zeros in all, clear the stored team records.
			PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-TeamRecords", "00000000000000000000000000000000" +
			                       "00000000000000000000000000000000" +
			                       "00000000000000000000000000000000" +
			                       "00000000000000000000000000000000");
			
			// The playoff round strings shrink from 16 to 8 to 4 characters, and the last round is
			// a single integer.
			PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-PlayoffR1", "0000000000000000");
			PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-PlayoffR2", "00000000");
			PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-PlayoffR3", "0000");
			PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-PlayoffR4", 0);
			
			// Nine per-team stat keys are zeroed for each team index 0–31, for example "s1-Sacks7"
			// for team 7 in slot 1.
			for(int i2=0; i2<32; i2++){
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-PassYards"+i2, 0);
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-RushYards"+i2, 0);
				
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-PassYardsAllowed"+i2, 0);
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-RushYardsAllowed"+i2, 0);
				
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-Sacks"+i2, 0);
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-TurnoverMargin"+i2, 0);
				
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-PointsScored"+i2, 0);
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-PointsAllowed"+i2, 0);
				PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-PlusMinus"+i2, 0);
			}
			
			// MenuController -->
			MenuController.instance.SwitchGameState(GameState.SeasonHome);
		}
	}

	/// <summary>
	/// Builds twelve rows of 32 team indices, shuffles rows 0–3 in place, writes every entry as two
	/// digits and saves the rows as three strings of four rows each.
	/// </summary>
	public void SetSchedule()
	{
		int[,] schedule = new int[,] { { 11, 27, 19, 1, 17, 28, 7, 24, 14, 23, 22, 21, 6, 2, 3, 5, 31, 12, 30, 15, 18, 16, 4, 29, 26, 8, 13, 9, 20, 10, 25, 0 },
			{24, 2, 16, 3, 14, 31, 8, 30, 0, 20, 18, 17, 19, 7, 1, 6, 10, 4, 28, 29, 27, 25, 12, 22, 21, 11, 15, 9, 5, 26, 23, 13 },
			{29, 1, 25, 3, 8, 28, 31, 23, 12, 20, 17, 19, 30, 6, 2, 7, 11, 10, 13, 14, 22, 18, 26, 0, 9, 27, 15, 16, 24, 4, 5, 21}, 
			{20, 31, 11, 5, 3, 12, 30, 13, 4, 2, 10, 21, 29, 24, 16, 22, 14, 25, 1, 17, 23, 26, 19, 8, 18, 15, 6, 28, 7, 0, 9, 27 }, 
			{17, 11, 5, 4, 7, 30, 28, 23, 1, 20, 29, 19, 12, 8, 3, 10, 2, 13, 24, 14, 0, 9, 15, 26, 21, 25, 6, 18, 27, 31, 22, 16 }, 
			{13, 12, 5, 1, 14, 30, 2, 29, 9, 21, 10, 17, 18, 3, 4, 6, 24, 7, 11, 16, 25, 22, 8, 27, 31, 0, 20, 23, 26, 28, 15, 19 }, 
			{21, 18, 1, 2, 30, 31, 27, 28, 7, 14, 6, 13, 17, 3, 16, 5, 19, 10, 4, 11, 15, 25, 0, 22, 20, 8, 9, 26, 12, 24, 23, 29 }, 
			{25, 9, 10, 1, 28, 15, 12, 30, 17, 29, 27, 4, 2, 6, 16, 14, 5, 18, 3, 21, 23, 0, 22, 7, 13, 24, 11, 19, 31, 8, 20, 26 }, 
			{19, 4, 29, 7, 0, 8, 23, 12, 21, 15, 14, 6, 25, 16, 31, 17, 28, 26, 9, 18, 22, 27, 2, 24, 13, 20, 1, 11, 3, 5, 10, 30 }, 
			{7, 6, 15, 3, 16, 10, 8, 14, 26, 19, 30, 2, 24, 21, 1, 29, 9, 22, 28, 0, 20, 27, 5, 11, 4, 23, 13, 17, 18, 25, 31, 12 }, 
			{3, 16, 17, 5, 12, 7, 23, 11, 27, 15, 1, 4, 6, 19, 29, 31, 9, 28, 26, 20, 22, 25, 10, 0, 18, 13, 24, 30, 8, 21, 14, 2 }, 
			{15, 22, 7, 1, 30, 23, 10, 18, 11, 17, 14, 13, 6, 12, 21, 3, 29, 5, 0, 27, 28, 25, 16, 9, 31, 26, 8, 24, 2, 19, 20, 4} };
		
		// Fisher–Yates shuffle: position i swaps with a random position from i to 31 (the int
		// overload of Random.Range excludes its maximum), so every ordering of the row is equally
		// likely.
		for(int j = 0; j < 4; j++){
			for(int i = 0; i < 32; i++){
				int temp = schedule[j,i];
				
				int r = Random.Range(i, 32);
				
				schedule[j,i] = schedule[j,r];
				schedule[j,r] = temp;
			}
		}
		
		string block1 = string.Empty; //Weeks 1-4
		string block2 = string.Empty;
		string block3 = string.Empty;
		
		for(int j = 0; j < 4; j++){
			for(int i = 0; i < 32; i++){
				// Indices under 10 get a leading zero, so 7 becomes "07" and 27 stays "27"; each
				// entry takes exactly two characters, each row 64 and each block 256.
				if(schedule[j,i] >= 10) block1+= schedule[j,i].ToString();
				else block1 = block1+"0"+schedule[j,i].ToString();
			}
		}
		
		for(int j = 4; j < 8; j++){
			for(int i = 0; i < 32; i++){
				if(schedule[j,i] >= 10) block2+= schedule[j,i].ToString();
				else block2 = block2+"0"+schedule[j,i].ToString();
			}
		}
		
		for(int j = 8; j < 12; j++){
			for(int i = 0; i < 32; i++){
				if(schedule[j,i] >= 10) block3+= schedule[j,i].ToString();
				else block3 = block3+"0"+schedule[j,i].ToString();
			}
		}
		
		PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-ScheduleBlock1", block1);
		PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-ScheduleBlock2", block2);
		PlayerPrefs.SetString("s"+PersistentData.pd.saveSlot+"-ScheduleBlock3", block3);
	}
	
	/// <summary>
	/// Called when a team is confirmed. Quick match moves hovers over to the opponent pick
	/// (selectingTeam 2) and opens the difficulty panel; season mode saves the user's team under
	/// the slot and sets selectingTeam to 4, so ShowLogo ignores later hovers.
	/// </summary>
	public void SetTeamChoice(){
		print("SetTeamChoice");
		
		if(PersistentData.pd.gameType == GameType.QuickMatch){
			selectingTeam = 2;

			if( PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsAI )
			{
				instructions.text = "PLAYER 2 SELECT";

			}
			else
			{
				instructions.text = "SELECT YOUR OPPONENT"; // gives the 'right' feel
			}


			ShowDifficultySelect();
		}else{
			selectingTeam = 4;
			PlayerPrefs.SetInt("s"+PersistentData.pd.saveSlot+"-TeamIndex", PersistentData.pd.userTeamIndex);
			
			ShowDifficultySelect();
		}
	}
	
	/// <summary>
	/// Team 1 owns star slots 0–4 and team 2 slots 5–9; any other team value clears slots 0–4.
	/// </summary>
	private void ClearStars(int team){
		int s = 0;
		
		if(team == 2) s = 5;
		
		for(int i = s; i < 5+s; i++)
		{
			passingStars[i].SetActive(false);
			rushingStars[i].SetActive(false);
			rushDefStars[i].SetActive(false);
			passDefStars[i].SetActive(false);
			specialStars[i].SetActive(false);
		}
	}
	
	private void ShowStars(int i){
		ShowStars(i, selectingTeam);
	}
	
	/// <summary>
	/// Lights the first N stars of each category inside the team's slot range, where N is that
	/// team's rating; for example, team 2 with a passing rating of 3 activates passingStars 5, 6
	/// and 7. Ratings must stay within 0–5 to stay inside the team's five slots.
	/// </summary>
	private void ShowStars(int i, int team){
		ClearStars(team);
		
		int s = 0;
		
		if(team == 2) s = 5;
		
		for(int j = s; j < teamRatings[i,0]+s; j++)
		{
			passingStars[j].SetActive(true);
		}
		
		for(int j = s; j < teamRatings[i,1]+s; j++)
		{
			rushingStars[j].SetActive(true);
		}
		
		for(int j = s; j < teamRatings[i,2]+s; j++)
		{
			rushDefStars[j].SetActive(true);
		}
		
		for(int j = s; j < teamRatings[i,3]+s; j++)
		{
			passDefStars[j].SetActive(true);
		}
		
		for(int j = s; j < teamRatings[i,4]+s; j++)
		{
			specialStars[j].SetActive(true);
		}
	}

	public void ShowLogo(int i)
	{
		ShowLogo(i,selectingTeam);
	}

	/// <summary>
	/// Selection 1 records the user's team. Selection 2 records the computer's team only outside
	/// season mode, and never the team the user already holds, so both sides can't share a team.
	/// Any other selection value changes nothing.
	/// </summary>
	public void ShowLogo(int i, int selection)
	{
		if(selection == 1)
		{
			PersistentData.pd.userTeamIndex = i;
			// The indicator jumps to the hovered button's hit area, so hitAreas must be indexed by
			// team number.
			userTeamInd.transform.localPosition = hitAreas[i].transform.localPosition;

			ClearStars(selection);
			ShowStars(i,selection);
		}
		else if(selection == 2 && !seasonMode)
		{
			if(i != PersistentData.pd.userTeamIndex)
			{
				PersistentData.pd.compTeamIndex = i;
				compTeamInd.transform.localPosition = hitAreas[i].transform.localPosition;
				ClearStars(selection);
				ShowStars(i,selection);
			}
		}
	}
}
