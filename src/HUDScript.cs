/*
 * Drives the in-game overlay from the values held on GameSetup, copying scores, team totals,
 * per-player stats and a computed quarterback rating into NGUI labels when a panel opens. Update
 * polls MobileController between plays and routes to toggles for the game-stats, player-stats and
 * main-menu panels, which close one another through HideAllMenus. The matchup menu shown on enable
 * blocks these panels until a kickoff choice starts the game. The text of halftimeTxt records
 * whether the halftime panel is between halves or at the end of the game. SetLogos and
 * SetNamesAndNumbers fill team art and rosters once the teams are known.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour
{
	public GameSetup mainScript;
	public GameObject gameStats;
	public GameObject playerStatsOff;
	public GameObject playerStatsDef;
	public GameObject mainMenu;
	public GameObject matchupMenu;
	public GameObject ins1;
	public GameObject ins2;
	public GameObject lastShown;
	public GameObject[] HUDLogos;
	public GameObject[] gameStatsLogos;
	public GameObject[] matchupLogos;
	public GameObject halftimeBG;
	public GameObject closeBtn;
	public GameObject playSelectionBG;
	public GameObject playsBG;
	public GameObject formationHelp;
	public GameObject quarterIcon;
	public GameObject endGamePSBtn;
    public GameObject cameraTypeBtn;
	public bool gameIsOver;
	public UILabel[] numsOff;
	public UILabel[] namesOff;
	public UILabel[] rushes;
	public UILabel[] rushYards;
	public UILabel[] receptions;
	public UILabel[] recYards;
	public UILabel[] touchdowns;
	public UILabel[] numsDef;
	public UILabel[] namesDef;
	public UILabel[] tackles;
	public UILabel[] sacks;
	public UILabel[] knockdowns;
	public UILabel[] ints;
	public UILabel[] fumRec;
	public UILabel uScore;
	public UILabel cScore;
	public UILabel uTotalPlays;
	public UILabel cTotalPlays;
	public UILabel uRushingPlays;
	public UILabel cRushingPlays;
	public UILabel uPassingPlays;
	public UILabel cPassingPlays;
	public UILabel uTotalYards;
	public UILabel cTotalYards;
	public UILabel uRushingYards;
	public UILabel cRushingYards;
	public UILabel uPassingYards;
	public UILabel cPassingYards;
	public UILabel uSacks;
	public UILabel cSacks;
	public UILabel uTurnovers;
	public UILabel cTurnovers;
	public UILabel uUserSacks;
	public UILabel uUserInterceptions;
	public UILabel uCompSacks;
	public UILabel uCompInts;
	public UILabel qbRating;
	public UILabel qbComps;
	public UILabel qbAtt;
	public UILabel qbAccur;
	public UILabel qbYards;
	public UILabel qbTDs;
	public UILabel qbInts;
	public UILabel formationHelpTxt;
	public UILabel halftimeTxt;
	public UILabel soundLbl;
	public UILabel announcerLbl;
	public GameObject[] passingStars;
	public GameObject[] rushingStars;
	public GameObject[] rushDefStars;
	public GameObject[] passDefStars;
	public GameObject[] specialStars;
	/// <summary>
	/// Label tints for the sound and announcer switches: red for OFF, green for ON. They are built
	/// in Awake, so they exist before Start can call the toggles.
	/// </summary>
	private Color red;
	private Color green;

	void Awake()
	{
		red = new Color(211f / 255, 37f / 255, 37f / 255);
		green = new Color(57f / 255, 210f / 255, 37f / 255);
	}

	/// <summary>
	/// Each toggle flips whatever GameSetup currently holds, so a saved 0 turns a switch OFF only
	/// if its flag is on when Start runs. A missing key leaves the flag and label as they are.
	/// </summary>
	void Start()
	{
		if (PlayerPrefs.HasKey("SoundOn") && PlayerPrefs.GetInt("SoundOn") == 0)
		{
			ToggleSound();
		}
		if (PlayerPrefs.HasKey("AnnouncerOn") && PlayerPrefs.GetInt("AnnouncerOn") == 0)
		{
			ToggleAnnouncer();
		}
	}

	/// <summary>
	/// Resets the HUD for a new game: the matchup menu is open, the six timeout markers are visible
	/// and every strength star and matchup logo is hidden. SetLogos later turns on only the stars
	/// it needs, so it depends on this clearing.
	/// </summary>
	void OnEnable()
	{
		gameIsOver = false;
		lastShown = playerStatsOff;
		quarterIcon.SetActive(false);
		for (int i = 0;
             i < 6;
             i++)
            NGUITools.SetActive(mainScript.timeouts[i],true);
		endGamePSBtn.SetActive(false);
		matchupMenu.SetActive(true);
		playSelectionBG.SetActive(false);
		for (int i = 0;
             i < matchupLogos.Length;
             i++)
        {
            matchupLogos[i].SetActive(false);
        }
        for (int i = 0;
             i < passingStars.Length;
             i++)
        {
            rushingStars[i].SetActive(false);
        }
        for (int i = 0;
             i < passingStars.Length;
             i++)
        {
            passingStars[i].SetActive(false);
        }
        for (int i = 0;
             i < passingStars.Length;
             i++)
        {
            rushDefStars[i].SetActive(false);
        }
        for (int i = 0;
             i < passingStars.Length;
             i++)
        {
            passDefStars[i].SetActive(false);
        }
        for (int i = 0;
             i < passingStars.Length;
             i++)
            specialStars[i].SetActive(false);
	}

	/// <summary>
	/// Polled only while no play is running. The checks are chained with else-if, so at most one
	/// action runs per frame, with game stats checked first and the main menu last.
	/// </summary>
	void Update()
	{
        if (!mainScript.playActive)
        {
            if (MobileController.instance.ShowGameStats())
                ShowGameStats();
            else if (MobileController.instance.ShowPlayerStats())
                ShowPlayerStats();
            else if (MobileController.instance.CallTimeout())
                CallTimeout();
            else if (MobileController.instance.ShowMainMenu())
                ShowMainMenu();
        }
	}

	/// <summary>
	/// This method and the four below open an external page through Application.OpenURL and touch
	/// no game state.
	/// </summary>
	public void OpenSollaNex()
	{
		Application.OpenURL("http://www.studio.example/");
	}

	public void LinkToTwitter()
	{
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	public void LinkToGooglePlus()
	{
		Application.OpenURL("https://plus.google.com/+ExampleStudio/posts");
	}

	public void LinkToYouTube()
	{
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	public void LinkToFacebook()
	{
		Application.OpenURL("http://www.facebook.com/ExampleStudio");
	}

	/// <summary>
	/// The user's timeout also closes the main menu, which it can be called from. The P2 version
	/// leaves the menus alone.
	/// </summary>
	public void CallTimeout()
	{
		mainScript.callTimeout("user");
		mainMenu.SetActive(false);
	}

	public void CallTimeoutP2()
	{
		mainScript.callTimeout("P2");
	}

	public void ToggleSound()
	{
		if (mainScript.soundOn)
		{
			mainScript.stadium.GetComponent<AudioSource>().Stop();
			mainScript.soundOn = false;
			soundLbl.text = "OFF";
			soundLbl.color = red;
			PlayerPrefs.SetInt("SoundOn", 0);
		}
		else
		{
			mainScript.stadium.GetComponent<AudioSource>().Play();
			mainScript.soundOn = true;
			soundLbl.text = "ON";
			soundLbl.color = green;
			PlayerPrefs.SetInt("SoundOn", 1);
		}
	}

	public void ToggleAnnouncer()
	{
		if (mainScript.announcerOn)
		{
			mainScript.announcerOn = false;
			announcerLbl.text = "OFF";
			announcerLbl.color = red;
			PlayerPrefs.SetInt("AnnouncerOn", 0);
		}
		else
		{
			mainScript.announcerOn = true;
			announcerLbl.text = "ON";
			announcerLbl.color = green;
			PlayerPrefs.SetInt("AnnouncerOn", 1);
		}
	}

	/// <summary>
	/// SetLogos moves each computer-team logo to the right-hand slot. Both teams' logos are put
	/// back at the left-hand positions here, so a later game that uses either index as the user
	/// team starts from the default place.
	/// </summary>
	public void ExitGame()
	{
		HideAllMenus();
		mainScript.deactivatePlayers();
		HUDLogos[PersistentData.pd.compTeamIndex].transform.localPosition = new Vector3(-380f, 21f, 0f);
		gameStatsLogos[PersistentData.pd.compTeamIndex].transform.localPosition = new Vector3(276f, -135f, 0f);
		matchupLogos[PersistentData.pd.compTeamIndex].transform.localPosition = new Vector3(-137f, 115f, 0f);
		HUDLogos[PersistentData.pd.userTeamIndex].transform.localPosition = new Vector3(-380f, 21f, 0f);
		gameStatsLogos[PersistentData.pd.userTeamIndex].transform.localPosition = new Vector3(276f, -135f, 0f);
		matchupLogos[PersistentData.pd.userTeamIndex].transform.localPosition = new Vector3(-137f, 115f, 0f);

        // In season mode, a finished game stores both scores and flags the week for simulation
        // before returning to the season screen. Leaving mid-game returns there without storing
        // them.
        if (gameIsOver && PersistentData.pd.gameType == GameType.SeasonMode)
        {
            PersistentData.pd.simulateWeek = true;
            PersistentData.pd.userScore = mainScript.userScore;
            PersistentData.pd.compScore = mainScript.compScore;
            MenuController.instance.SwitchGameState(GameState.SeasonHome);
        }
        else if (PersistentData.pd.gameType == GameType.SeasonMode)
        {
            MenuController.instance.SwitchGameState(GameState.SeasonHome);
        }
        else
        {
            MenuController.instance.SwitchGameState(GameState.MainMenu);
        }
	}

	public void AllowSnap()
	{
		mainScript.allowSnap = true;
	}

	public void DisallowSnap()
	{
		mainScript.allowSnap = false;
	}

	/// <summary>
	/// Toggles the team stats panel unless the matchup menu is open. While the halftime panel is
	/// up, the first branch never runs and other menus are not hidden, so the call always refreshes
	/// and shows the stats next to the halftime panel.
	/// </summary>
	public void ShowGameStats()
	{
		if (!matchupMenu.activeInHierarchy)
		{
			if (gameStats.activeInHierarchy && !halftimeBG.activeInHierarchy)
			{
				HideGameStats();
			}
			else
			{
				if (!halftimeBG.activeInHierarchy)
					HideAllMenus();
				
                NGUITools.SetActive(gameStats, true);
                uScore.text = mainScript.userScore.ToString();
				cScore.text = mainScript.compScore.ToString();
				// Totals are sums of the per-kind counters, so if the user ran 12 plays and passed
				// 18, the label shows 30.
				uTotalPlays.text = (mainScript.totalRunPlays + mainScript.totalPassPlays).ToString();
				cTotalPlays.text = (mainScript.compTotalRunPlays + mainScript.compTotalPassPlays).ToString();
				uRushingPlays.text = mainScript.totalRunPlays.ToString();
				cRushingPlays.text = mainScript.compTotalRunPlays.ToString();
				uPassingPlays.text = mainScript.totalPassPlays.ToString();
				cPassingPlays.text = mainScript.compTotalPassPlays.ToString();
				uTotalYards.text = (mainScript.uPassYards + mainScript.uRushYards).ToString();
				cTotalYards.text = (mainScript.cRushYards + mainScript.cPassYards).ToString();
				uRushingYards.text = mainScript.uRushYards.ToString();
				cRushingYards.text = mainScript.cRushYards.ToString();
				uPassingYards.text = mainScript.uPassYards.ToString();
				cPassingYards.text = mainScript.cPassYards.ToString();
				uSacks.text = mainScript.uSacks.ToString();
				cSacks.text = mainScript.cSacks.ToString();
				uTurnovers.text = mainScript.uTurnovers.ToString();
				cTurnovers.text = mainScript.cTurnovers.ToString();
				uUserSacks.text = mainScript.userSacks.ToString();
				uUserInterceptions.text = mainScript.userInts.ToString();
				// The second player's sack and interception labels are written only in
				// three-player matches. In other modes they keep whatever text they already had.
				if (PersistentData.pd.quickMatchType == QuickMatchType.ThreePlayer)
				{
					uCompSacks.text = mainScript.userSacksP2.ToString();
					uCompInts.text = mainScript.userIntsP2.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Toggles whichever player-stats tab was shown last. Opening it reloads the labels from the
	/// user's arrays before the panel appears.
	/// </summary>
	public void ShowPlayerStats()
	{
		if (!matchupMenu.activeInHierarchy)
		{
			if (lastShown.activeInHierarchy)
			{
				NGUITools.SetActive(lastShown,false);
			}
			else
			{
				SetPlayerStats();
				if (!halftimeBG.activeInHierarchy)
					HideAllMenus();

                NGUITools.SetActive(lastShown,true);
			}
		}
	}

	/// <summary>
	/// An empty string hides the help box instead of showing a blank one. The halftime and
	/// end-of-game screens rely on this.
	/// </summary>
	public void SetFormationText(string t)
	{
		if (t == string.Empty)
		{
            NGUITools.SetActive(formationHelp,false);
			return;
		}
		formationHelpTxt.text = t;
        NGUITools.SetActive(formationHelp,true);
	}

	public void HideFormationText()
	{
        NGUITools.SetActive(formationHelp,false);
	}

	/// <summary>
	/// Both tab handlers record the tab in lastShown, so the next ShowPlayerStats toggle acts on
	/// it. They hide the other tab and refill the labels from the second-player arrays.
	/// </summary>
	public void ShowOffPlayerStats()
	{
		lastShown = playerStatsOff;
		HideDefPlayerStats();
		SetPlayerStatsP2();
        NGUITools.SetActive(lastShown,true);
	}

	public void ShowDefPlayerStats()
	{
		lastShown = playerStatsDef;
		HideOffPlayerStats();
		SetPlayerStatsP2();
        NGUITools.SetActive(lastShown,true);
	}

	/// <summary>
	/// Acts as a toggle, but it will not open the menu while the halftime panel is up.
	/// </summary>
	public void ShowMainMenu()
	{
		if (!mainScript.playActive && !matchupMenu.activeInHierarchy)
		{
			if (mainMenu.activeInHierarchy)
			{
				HideMainMenu();
			}
			else if (!halftimeBG.activeInHierarchy)
			{
				HideAllMenus();
                NGUITools.SetActive(mainMenu,true);
			}
		}
	}

	/// <summary>
	/// The order matters. halftimeBG must be active before ShowGameStats runs, so the stats fill in
	/// alongside it instead of closing other panels.
	/// </summary>
	public void ShowHalftime()
	{
		HideAllMenus();
		SetFormationText(string.Empty);
		mainScript.showedOneMinWarn = false;
		// StartSecondHalf checks for this exact text to tell halftime from the end of the game.
		halftimeTxt.text = "START 2nd HALF";
        NGUITools.SetActive(quarterIcon,true);
        NGUITools.SetActive(closeBtn,false);
        NGUITools.SetActive(playsBG,false);
        NGUITools.SetActive(playSelectionBG,false);
		if (PersistentData.pd.quickMatchType == QuickMatchType.ThreePlayer)
		{
			mainScript.playsSelectionP2.playsBG.SetActive(false);
			mainScript.playsSelectionP2.playsUIFrame.SetActive(false);
		}
        NGUITools.SetActive(halftimeBG,true);
		ShowGameStats();
	}

	/// <summary>
	/// Uses the same panel as halftime, with "END GAME" text, a fixed position and the end-game
	/// player-stats button, and it hides the on-screen controls.
	/// </summary>
	public void ShowEndOfGame()
	{
		HideAllMenus();
		SetFormationText(string.Empty);
		halftimeTxt.text = "END GAME";
		halftimeBG.transform.localPosition = new Vector3(425f, -529f, 0f);
        NGUITools.SetActive(endGamePSBtn,true);
        NGUITools.SetActive(quarterIcon,true);
        NGUITools.SetActive(closeBtn,false);
        NGUITools.SetActive(playsBG,false);
        NGUITools.SetActive(playSelectionBG,false);
		if (PersistentData.pd.quickMatchType == QuickMatchType.ThreePlayer)
		{
			mainScript.playsSelectionP2.playsBG.SetActive(false);
			mainScript.playsSelectionP2.playsUIFrame.SetActive(false);
		}
		NGUITools.SetActive(halftimeBG,true);
		ShowGameStats();

        MobileController.instance.ShowOnScreenControls(false);
	}

	/// <summary>
	/// Shared by the halftime and end-of-game panels. Any text other than "START 2nd HALF" leaves
	/// the game through ExitGame.
	/// </summary>
	public void StartSecondHalf()
	{
		if (halftimeTxt.text == "START 2nd HALF")
		{
			HideAllMenus();
			// Each side gets three timeouts back, which matches the six markers shown again below.
			mainScript.userTimeouts = 3;
			mainScript.compTimeouts = 3;
			for (int i = 0; i < 6; i++)
                NGUITools.SetActive(mainScript.timeouts[i],true);
			mainScript.ballOnHash = 0f;
			mainScript.ballOn = 16.8f;
            NGUITools.SetActive(closeBtn,true);
            NGUITools.SetActive(playsBG,true);
            NGUITools.SetActive(playSelectionBG,true);
            NGUITools.SetActive(halftimeBG,false);
			if (PersistentData.pd.quickMatchType == QuickMatchType.ThreePlayer)
			{
				mainScript.playsSelectionP2.playsBG.SetActive(true);
				mainScript.playsSelectionP2.playsUIFrame.SetActive(true);
			}
			mainScript.clockTimer = 0f;
			// getBallAtHalf is set by SelectKickoff and SelectKickReturn. A user who kicked off to
			// start the game gets the return plays now, and the other way round.
			if (mainScript.getBallAtHalf)
				mainScript.ShowKickReturnPlays();
			else
				mainScript.ShowKickoffPlays();
		}
		else
		{
			HideAllMenus();
			ExitGame();
		}
	}

	/// <summary>
	/// Closing the matchup menu lifts the block on the stats and menu toggles. It must happen
	/// before StartGame so play selection is reachable.
	/// </summary>
	public void SelectKickoff()
	{
        NGUITools.SetActive(matchupMenu,false);
		mainScript.getBallAtHalf = true;
		mainScript.StartGame();
		mainScript.ShowKickoffPlays();
	}

	public void SelectKickReturn()
	{
        NGUITools.SetActive(matchupMenu,false);
		mainScript.getBallAtHalf = false;
		mainScript.StartGame();
		mainScript.ShowKickReturnPlays();
	}

	public void HideGameStats()
	{
        NGUITools.SetActive(gameStats,false);
	}

	public void HideOffPlayerStats()
	{
        NGUITools.SetActive(playerStatsOff,false);
	}

	public void HideDefPlayerStats()
	{
        NGUITools.SetActive(playerStatsDef,false);
	}

	public void HideMainMenu()
	{
        NGUITools.SetActive(mainMenu,false);
	}

	public void HideAllMenus()
	{
        NGUITools.SetActive(gameStats,false);
        NGUITools.SetActive(playerStatsOff,false);
        NGUITools.SetActive(playerStatsDef,false);
        NGUITools.SetActive(mainMenu,false);
	}

	/// <summary>
	/// Same as HideAllMenus, but the team stats panel is left open.
	/// </summary>
	public void HideMostMenus()
	{
        NGUITools.SetActive(playerStatsOff,false);
        NGUITools.SetActive(playerStatsDef,false);
        NGUITools.SetActive(mainMenu,false);
	}

	/// <summary>
	/// Fills both stat tabs from the user's arrays: eight offensive rows, the passing line, the
	/// rating and fourteen defensive rows.
	/// </summary>
	private void SetPlayerStats()
	{
		for (int i = 0; i < 8; i++)
		{
			rushes[i].text = mainScript.rushes[i].ToString();
			rushYards[i].text = mainScript.rushYards[i].ToString();
			receptions[i].text = mainScript.receptions[i].ToString();
			recYards[i].text = mainScript.recYards[i].ToString();
			touchdowns[i].text = mainScript.tds[i].ToString();
		}
		qbAtt.text = mainScript.qbAtt.ToString();
		qbComps.text = mainScript.qbComp.ToString();
		int accuracy = 0;
		// With no attempts, accuracy stays 0%, which avoids dividing by zero. For example, 6
		// completions in 10 attempts gives 60%.
		if (mainScript.qbAtt > 0)
		{
			accuracy = Mathf.RoundToInt((float)mainScript.qbComp / (float)mainScript.qbAtt * 100f);
		}
		qbAccur.text = accuracy + "%";
		qbYards.text = mainScript.uPassYards.ToString();
		qbTDs.text = mainScript.qbTDs.ToString();
		qbInts.text = mainScript.qbInts.ToString();
		// The passer rating uses completion rate, yards per attempt, touchdown rate and
		// interception rate. Each term is scaled and clamped to 0..2.375, and then the sum is
		// multiplied by 100 and divided by 6, so the result runs from 0 to about 158. Example: 10
		// attempts, 6 completions, 80 yards, 1 TD and 0 INT give terms of 1.5, 1.25, 2 and 2.375,
		// for a total of 7.125 and a rating of 119.
		float attempts = mainScript.qbAtt;
		float rating = 0f;
		if (attempts > 0)
		{
			float percComp = (mainScript.qbComp / attempts) - 0.3f;
			percComp /= 0.2f;
			if (percComp > 2.375f)
			{
				percComp = 2.375f;
			}
			else if (percComp < 0)
			{
				percComp = 0f;
			}
			float avgYards = (mainScript.uPassYards / attempts) - 3f;
			avgYards /= 4f;
			if (avgYards > 2.375f)
			{
				avgYards = 2.375f;
			}
			else if (avgYards < 0)
			{
				avgYards = 0f;
			}
			float td = (mainScript.qbTDs / attempts) / 0.05f;
			if (td > 2.375f)
			{
				td = 2.375f;
			}
			else if (td < 0)
			{
				td = 0f;
			}
			// Fewer interceptions give a larger term. An interception rate of 9.5% or more clamps
			// the term to 0.
			float intRate = (0.095f - (mainScript.qbInts / attempts));
			intRate /= 0.04f;
			if (intRate > 2.375f)
			{
				intRate = 2.375f;
			}
			else if (intRate < 0)
			{
				intRate = 0f;
			}
			rating = (percComp + avgYards + td + intRate) * 100f;
			rating /= 6f;
		}
		qbRating.text = Mathf.RoundToInt(rating).ToString();
		for (int i = 0; i < 14; i++)
		{
			tackles[i].text = mainScript.tackles[i].ToString();
			sacks[i].text = mainScript.sacks[i].ToString();
			knockdowns[i].text = mainScript.knockdowns[i].ToString();
			ints[i].text = mainScript.ints[i].ToString();
			fumRec[i].text = mainScript.fumRec[i].ToString();
		}
	}

	/// <summary>
	/// Same layout and rating arithmetic as SetPlayerStats, but reads the second-player arrays,
	/// compTeamAtt-side yards and P2 passing counts.
	/// </summary>
	private void SetPlayerStatsP2()
	{
		for (int i = 0; i < 8; i++)
		{
			rushes[i].text = mainScript.rushesP2[i].ToString();
			rushYards[i].text = mainScript.rushYardsP2[i].ToString();
			receptions[i].text = mainScript.receptionsP2[i].ToString();
			recYards[i].text = mainScript.recYardsP2[i].ToString();
			touchdowns[i].text = mainScript.tdsP2[i].ToString();
		}
		qbAtt.text = mainScript.qbAttP2.ToString();
		qbComps.text = mainScript.qbCompP2.ToString();
		int accuracy = 0;
		if (mainScript.qbAttP2 > 0)
		{
			accuracy = Mathf.RoundToInt((float)mainScript.qbCompP2 / (float)mainScript.qbAttP2 * 100f);
		}
		qbAccur.text = accuracy + "%";
		qbYards.text = mainScript.cPassYards.ToString();
		qbTDs.text = mainScript.qbTDsP2.ToString();
		qbInts.text = mainScript.qbIntsP2.ToString();
		float attempts = mainScript.qbAttP2;
		float rating = 0f;
		if (attempts > 0)
		{
			float percComp = (mainScript.qbCompP2 / attempts) - 0.3f;
			percComp /= 0.2f;
			if (percComp > 2.375f)
			{
				percComp = 2.375f;
			}
			else if (percComp < 0)
			{
				percComp = 0f;
			}
			float avgYards = (mainScript.cPassYards / attempts) - 3f;
			avgYards /= 4f;
			if (avgYards > 2.375f)
			{
				avgYards = 2.375f;
			}
			else if (avgYards < 0)
			{
				avgYards = 0f;
			}
			float td = (mainScript.qbTDsP2 / attempts) / 0.05f;
			if (td > 2.375f)
			{
				td = 2.375f;
			}
			else if (td < 0)
			{
				td = 0f;
			}
			float intRate = (0.095f - (mainScript.qbIntsP2 / attempts));
			intRate /= 0.04f;
			if (intRate > 2.375f)
			{
				intRate = 2.375f;
			}
			else if (intRate < 0)
			{
				intRate = 0f;
			}
			rating = (percComp + avgYards + td + intRate) * 100f;
			rating /= 6f;
		}
		qbRating.text = Mathf.RoundToInt(rating).ToString();
		for (int i = 0; i < 14; i++)
		{
			tackles[i].text = mainScript.tacklesP2[i].ToString();
			sacks[i].text = mainScript.sacksP2[i].ToString();
			knockdowns[i].text = mainScript.knockdownsP2[i].ToString();
			ints[i].text = mainScript.intsP2[i].ToString();
			fumRec[i].text = mainScript.fumRecP2[i].ToString();
		}
	}

	/// <summary>
	/// Indices select one logo per team in each of the three logo sets. The loop bound is
	/// matchupLogos.Length, so HUDLogos and gameStatsLogos need at least that many entries.
	/// </summary>
	public void SetLogos(int userTeamIndex, int compTeamIndex)
	{
		for (int i = 0; i < matchupLogos.Length; i++)
		{
            matchupLogos[i].SetActive(false);
            HUDLogos[i].SetActive(false);
            gameStatsLogos[i].SetActive(false);
		}
        NGUITools.SetActive(HUDLogos[userTeamIndex],true);
        NGUITools.SetActive(HUDLogos[compTeamIndex],true);
		// The computer team's logo moves to the right-hand slot. The HUD copy keeps its current
		// height.
		HUDLogos[compTeamIndex].transform.localPosition = new Vector3(-186f, HUDLogos[compTeamIndex].transform.localPosition.y, 0f);
        NGUITools.SetActive(gameStatsLogos[userTeamIndex],true);
        NGUITools.SetActive(gameStatsLogos[compTeamIndex],true);
		gameStatsLogos[compTeamIndex].transform.localPosition = new Vector3(512f, -135f, 0f);
        NGUITools.SetActive(matchupLogos[userTeamIndex],true);
        NGUITools.SetActive(matchupLogos[compTeamIndex],true);
		matchupLogos[compTeamIndex].transform.localPosition = new Vector3(137f, 115f, 0f);
		// One row per team index, read by column: passing, rushing, rush defense, pass defense and
		// special teams. Each value is how many stars to turn on.
		short[,] ratings = new short[,]
		{
			{4,4,3,5,4},
			{3,2,2,2,2},
			{4,3,3,4,3},
			{3,4,3,3,2},
			{3,4,3,3,3},
			{2,3,2,2,2},
			{4,3,3,4,3},
			{3,3,2,3,2},
			{4,5,4,4,3},
			{5,4,4,4,3},
			{4,4,4,4,3},
			{5,4,4,5,3},
			{3,3,3,3,2},
			{5,4,4,4,4},
			{2,1,2,2,2},
			{3,4,2,3,2},
			{3,4,3,3,2},
			{2,5,2,2,1},
			{5,4,4,5,4},
			{3,3,2,2,2},
			{5,4,4,4,3},
			{2,2,2,3,3},
			{2,3,2,2,2},
			{3,4,4,4,3},
			{5,4,5,3,3},
			{4,3,3,2,3},
			{4,4,4,4,4},
			{4,5,4,5,4},
			{2,3,2,3,2},
			{2,3,2,2,1},
			{3,2,2,2,2},
			{3,3,2,2,3},
		};
		// Each star array holds the user's stars in slots 0 to 4 and the computer's in slots 5 to
		// 9. A rating of 3 for the computer lights slots 5, 6 and 7.
		int count = ratings[userTeamIndex, 0];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(passingStars[i],true);
		}
		count = ratings[compTeamIndex, 0];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(passingStars[i + 5],true);
		}
		count = ratings[userTeamIndex, 1];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(rushingStars[i],true);
		}
		count = ratings[compTeamIndex, 1];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(rushingStars[i + 5],true);
		}
		count = ratings[userTeamIndex, 2];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(rushDefStars[i],true);
		}
		count = ratings[compTeamIndex, 2];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(rushDefStars[i + 5],true);
		}
		count = ratings[userTeamIndex, 3];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(passDefStars[i],true);
		}
		count = ratings[compTeamIndex, 3];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(passDefStars[i + 5],true);
		}
		count = ratings[userTeamIndex, 4];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(specialStars[i],true);
		}
		count = ratings[compTeamIndex, 4];
		for (int i = 0; i < count; i++)
		{
            NGUITools.SetActive(specialStars[i + 5],true);
		}
	}

	/// <summary>
	/// Offensive labels take roster slots 0 to 8 and defensive labels take slots 16 to 29, so slots
	/// 9 to 15 are never shown. Each number gets a "#" prefix.
	/// </summary>
	public void SetNamesAndNumbers()
	{
		for (int i = 0; i < 9; i++)
		{
			numsOff[i].text = "#" + mainScript.userTeamAtt.number[i].ToString();
			namesOff[i].text = mainScript.userTeamAtt.playerName[i].ToString();
		}
		for (int i = 0; i < 14; i++)
		{
			numsDef[i].text = "#" + mainScript.userTeamAtt.number[i + 16].ToString();
			namesDef[i].text = mainScript.userTeamAtt.playerName[i + 16].ToString();
		}
	}

	/// <summary>
	/// Same slot mapping as SetNamesAndNumbers, read from the computer team's roster.
	/// </summary>
	public void SetNamesAndNumbersP2()
	{
		for (int i = 0; i < 9; i++)
		{
			numsOff[i].text = "#" + mainScript.compTeamAtt.number[i].ToString();
			namesOff[i].text = mainScript.compTeamAtt.playerName[i].ToString();
		}
		for (int i = 0; i < 14; i++)
		{
			numsDef[i].text = "#" + mainScript.compTeamAtt.number[i + 16].ToString();
			namesDef[i].text = mainScript.compTeamAtt.playerName[i + 16].ToString();
		}
	}
}
