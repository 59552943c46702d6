/*
 * Runs one whole match. OnEnable resets every match counter, builds both rosters and starts the
 * intro. Each play then moves through setPlay, setupPlay (formations, AI assignments, ball
 * collisions), snapBall, the FixedUpdate simulation, endPlay, spotting at afterPlayTimer 30, and
 * cleanUpPlay, which advances the down, scores, changes possession and reopens play selection.
 * Update reads touches for snapping, kicking, throwing and switching defenders. FixedUpdate moves
 * the controlled player, runs both teams' AI every fourth tick, keeps the clock and detects
 * incompletions, field goals, out-of-bounds and touchdowns. The shared fields ballOn, ballState,
 * ballHolder, playType, userOnOffense and turnover carry each stage's result into the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Passed to endPlay and kept in playEndType for the after-play spotting and cleanUpPlay. Safety is
/// never passed in; cleanUpPlay assigns it directly when the ball is spotted behind the offense's
/// own goal line.
/// </summary>
public enum PlayEndType
{
    Tackle,
    OOB,
    Incomplete,
    Touchdown,
    Safety,
    MadeFG
}

/// <summary>
/// Kept as a singleton in self. Each team's players sit at fixed list indexes, and the code below
/// relies on them: slot 5 takes the snap, hands off and holds kicks, slot 6 kicks, slot 9 returns
/// kicks, and slots 6 to 10 are the pass targets.
/// </summary>
public class GameSetup : MonoBehaviour {
	/// <summary>
	/// A touch that lands on any 2D collider seen by one of these cameras counts as a HUD press, so
	/// it neither throws nor cycles defenders.
	/// </summary>
	public Camera[] uiCameras;
	/// <summary>
	/// curUserPlayers, curUserScriptRef and the matching comp lists run in parallel: index i in
	/// each refers to the same on-field player. Every loop assumes at least 11 entries.
	/// </summary>
	public List<GameObject> curUserPlayers;
	public List<GameObject> curCompPlayers;
	public TeamAttributes userTeamAtt;
	public TeamAttributes compTeamAtt;
	public List<PlayerAI> curUserScriptRef;
	public List<PlayerAI> curCompScriptRef;
	public GameObject playerPrefab;
	public GameObject football;
	public Texture[] endZoneGraphics;
	public Renderer endZone1, endZone2;
    public LandingSpotScript landingSpotScript;

    /// <summary>
    /// Cleared after each touch-driven defender switch and set again by SetCycleDelay 0.15 s later.
    /// Without this, a touch held on screen would switch the player on every frame.
    /// </summary>
    bool allowCycle = true;

	//get player numbers
	public GameObject userPlayer;
    public GameObject userPlayerP2;
    float userPlayerSpeed;
    float userPlayerSpeedP2;
    bool userSprint = false;
    bool userSprintP2 = false;
    PlayerAI userPlayerScript;
    PlayerAI userPlayerScriptP2;
    public GameObject ballHolder;
	public PlayerAI ballHolderScript;
	Transform ballHolderHand;
	Animator ballHolderAnim;
	Animator anim;
    Animator animP2;
	/// <summary>
	/// Ball phase, mirrored into the ball animator: 0 reset or pre-snap, 1 held, 2 pass in flight,
	/// 3 handoff toss, 4 dead on the ground, 5 kick in flight, 6 loose and live. Checks throughout
	/// FixedUpdate, findClosestUserPlayer and setBallHolder branch on these numbers.
	/// </summary>
	public int ballState = 0;
	public Animator ballAnim;

	//stats
	public int totalRunPlays = 0;
	public int totalPassPlays = 0;
	public int conseqRunPlays = 0;
	public int conseqPassPlays = 0;
	public int compTotalRunPlays = 0;
	public int compTotalPassPlays = 0;
	public int compConseqRunPlays = 0;
	public int compConseqPassPlays = 0;
	
	/// <summary>
	/// Team yardage and turnover totals (u for the user's team, c for the computer's). They feed
	/// the yardage achievements and are copied into PersistentData when the game ends.
	/// </summary>
	public int uPassYards = 0, uRushYards = 0, cPassYards = 0, cRushYards = 0, uSacks = 0, cSacks = 0, uTurnovers = 0, cTurnovers = 0;
	/// <summary>
	/// Per-player defensive counters for the controlled players. They are reset in OnEnable.
	/// </summary>
	public int userSacks = 0, userInts = 0, userSacksP2 = 0, userIntsP2 = 0;

    bool bulletPass = false;
	/// <summary>
	/// Slot of the user-controlled player in the user lists, or -1 when none is controlled. The
	/// touch and bumper cycling step through slots in the order 0 to 7, then 9, 8, 10.
	/// </summary>
	int userPlayerIndex = 0;
    int userPlayerIndexP2 = 0;
    public SollaNexScript axisScript;
    /// <summary>
    /// Receiver slot for the comp team's passes. findOpenReceiver sets it for the AI quarterback,
    /// findUserReceiver sets it when the comp side is human-controlled, and executeThrow reads it
    /// to send that receiver to the catch point.
    /// </summary>
    int compReceiver;

	public bool onsideKick = false;
	
	//ball position
	enum BallPos { hand, arm }
	BallPos ballPosition = BallPos.hand;
	/// <summary>
	/// Local offsets under the carrier's arm bone and finger bone. BallPosition reapplies whichever
	/// pair matches the current attachment each frame.
	/// </summary>
	Vector3 armPosition = new Vector3(0.0001f, 0.00005f, 0.00075f);
	Quaternion armRotation = Quaternion.Euler(277, 223, 230);
    Vector3 handPosition = new Vector3(0.00025f, 0.00065f, 0.0006f);
	Quaternion handRotation = Quaternion.Euler(0, 295, 206);

    bool savedFlip = false;
    

	//Play variables
	public int samePlayCounter = 0;
	public Texture blackTexture, whiteTexture;
	public Texture altBlackTexture, altWhiteTexture;
	public Texture[] jerseyNumbers;
	public Material[] faceSkins, bodySkins;
	public int userTeamIndex = 0;
	public int compTeamIndex = 1;
	/// <summary>
	/// This short[,] is never assigned in the methods below; plays travel as short[][] through
	/// setPlay and setupPlay.
	/// </summary>
	short[,] currentPlay;
	bool ballOnTee = false;
	public GameObject[] timeouts;
	/// <summary>
	/// Each team starts with 3. timeouts[] holds the user's icons at 0 to 2 and the computer's at 3
	/// to 5. callTimeout hides the icon at the count left after the decrement: with 3 left a user
	/// timeout hides index 2 and a comp timeout hides index 5.
	/// </summary>
	public int userTimeouts = 3, compTimeouts = 3;
	public SidelineManager homeSideline, awaySideline;
	/// <summary>
	/// Computer score minus user score, recorded at halftime. A value of 21 or more together with a
	/// user win earns the comeback achievement at game end.
	/// </summary>
	int halftimeMargin = 0;

	/// <summary>
	/// Counts FixedUpdate ticks while a play is live. Pass announcements, the blitz check, the
	/// QB-in-pocket call and the handoff are keyed to particular tick counts.
	/// </summary>
	public int playTimer = 0;
	/// <summary>
	/// Counts ticks after endPlay. Tick 30 spots the ball and tallies yards, and tick 115 runs
	/// cleanUpPlay. The starting value of 1000 keeps both from firing before the first play.
	/// </summary>
	public int afterPlayTimer = 1000;
	public bool playActive = false;
	public bool pausedPlay = false;

	public GameObject ball;
	public BallScript ballScript;
	public KickControlScript kickScript;
	public GameObject kickControlBG;
	/// <summary>
	/// Line of scrimmage as a z position in field units, where 24 units equal 50 yards. The offense
	/// always drives toward larger z, 0 and 48 are the goal lines, and the start value 16.8 is the
	/// 35-yard line by setYardline's conversion.
	/// </summary>
	public float ballOn = 16.8f;
	float tempBallPos;
	/// <summary>
	/// Lateral x of the ball at the snap. After each play it is clamped to the range -1.7 to 1.7,
	/// and formations and the ball are offset by it.
	/// </summary>
	public float ballOnHash = 0.0f;
	/// <summary>
	/// z the offense must reach for a new first down. setFirstDown always sets it 4.8 units (10
	/// yards) past ballOn.
	/// </summary>
	public float firstDown = 0;
	/// <summary>
	/// Current down. cleanUpPlay increments it after each play, and a value of 5 means the offense
	/// failed on fourth down.
	/// </summary>
	public int down = 0;
	public PlayType playType;
	public bool ballThrown = false;
	/// <summary>
	/// Which side the user's team plays. Almost every branch in setupPlay, endPlay and cleanUpPlay
	/// splits on it. It is changed by changePossession, by the kickoff menus and by the
	/// turnover-touchdown branch of cleanUpPlay.
	/// </summary>
	public bool userOnOffense = true;
	public bool userIsHomeTeam = false;
	
	public HashIDs hash;
	
	public Plays plays;
	
	public TeamRosterScript teamRosterScript;
	
	public CameraMovement cameraScript;
	
	bool mouseDown = false;

	public Vector3 passDestination = new Vector3();
	public GameObject handOffTarget;
    public GameObject passDestAnim;
    public GameObject landingSpot;
	/// <summary>
	/// Slot index of the runner who receives the handoff, read from the play header. setBallHolder
	/// compares against it to allow a tossed ball to be caught and to restore ball collisions.
	/// </summary>
	int handOffTargetIndex;
	
	/// <summary>
	/// playTimer tick at which a run's handoff fires. It is -1 on pass and kick plays so the
	/// handoff ticks never match.
	/// </summary>
	int allowThrowAt = 0;

	/// <summary>
	/// Set once the ball is past the line in the QB's hands, or held by anyone other than slot 5.
	/// It stops the user's touch throw and keeps the scramble setup from running a second time in a
	/// play.
	/// </summary>
	public bool convergeOnBall = false;

	public GameObject passTarget;

	/// <summary>
	/// Set by setTurnover when the defense gains the ball. While set, the touchdown test flips
	/// direction (z at or below 0), spotting uses the smaller z, and the other team becomes the
	/// blockers.
	/// </summary>
	public bool turnover = false;
	
	public  GameObject lineOfScrimmage;
	public GameObject firstDownLine;
	public Transform lineOfScrimTrans, firstDownTrans;
	
	public bool throwStarted = false;
	
	public int difficulty = 4;

	/// <summary>
	/// Gates the snap between plays. setPlay sets it to -10. It then counts up to 99, and snap
	/// touches are accepted only while it is between 1 and 99. The cadence sound plays at tick 20.
	/// OnEnable and cleanUpPlay park it at 101, which keeps the snap closed until the next play is
	/// chosen.
	/// </summary>
	int UIVisibleTimer = 0;
	
	/// <summary>
	/// Cleared by snapBall and set again by setupPlay, so a second snap touch during a live play
	/// does nothing.
	/// </summary>
	public bool allowSnap = true;
	/// <summary>
	/// True for the try after a touchdown. On a try a made kick scores 1, a touchdown scores 2 and
	/// the clock does not start. changePossession clears it.
	/// </summary>
	public bool runningPat = false;
	public bool playOver = false;
	public int fumbleTimer = 0;
	PlayEndType playEndType;
	
	/// <summary>
	/// Counts halves, not quarters: 1 before halftime, 2 after. Each half runs gameLength seconds
	/// on the clock.
	/// </summary>
	int quarter = 1;
	
	//ui
	public PlaySelection playsSelection;
    public PlaySelection playsSelectionP2;
    public AudibleScript audibleSelection;
    public HUDScript hudScript;
	
	public UILabel lblYardline, downAndDist, clock;
	public UILabel lblHomeScore, lblAwayScore;
    UILabel lblUserScore, lblCompScore;
	public Transform yardlineArrow;
	
	public GameObject HUD;
	/// <summary>
	/// Runs the clock in FixedUpdate. snapBall turns it on, except on tries.
	/// </summary>
	bool runClock = false;
	/// <summary>
	/// Elapsed seconds of the current half. Displayed time is gameLength minus its ceiling.
	/// </summary>
	public float clockTimer = 0;
	int gameLength = 300; //5 mins per quarter
	/// <summary>
	/// Displayed clock seconds when the last play ended with the clock still running. FixedUpdate
	/// stops the clock once the display falls more than 10 seconds below it.
	/// </summary>
	int endOfPlayTimer = 0;
	public int userScore = 0;
	public int compScore = 0;
	public Transform nameHolder, nameHolderP2, playerTxtTrans, playerTxtP2Trans;

	public UILabel playerTxt;
	public UILabel playerTxtP2;
    bool dayGame = false;
	public Material daySkybox, nightSkybox, overcastSkybox;
	public GameObject rainFX, snowFX;
	public GameObject fgNets, fgUprights;
	public GameObject tee;
	public GameObject passCircle;
    public GameObject stadium;
    public Transform passCircleTrans;

    float turnSmoothing = 15f;
    float speedDampTime = 0.2f;

    /// <summary>
    /// savedOffPlay is the computer's offensive play, picked in cleanUpPlay before the user chooses
    /// a defense. savedDefPlay and savedPlay hold the halves of a two-selector pairing, so an
    /// audible can reuse the defense.
    /// </summary>
    short[][] savedOffPlay, savedDefPlay;
    short[][] savedPlay;

    //statistics for game over screen

	//off stats
    public int[] rushes = new int[8];
    public int[] rushYards = new int[8];
    public int[] receptions = new int[8];
    public int[] recYards = new int[8];
    public int[] tds = new int[8];

    //def stats
    public int[] tackles = new int[14];
    public int[] sacks = new int[14];
    public int[] knockdowns = new int[14];
    public int[] ints = new int[14];
    public int[] fumRec = new int[14];

    //qb stats
    public int qbComp = 0;
    public int qbAtt = 0;
    public int qbTDs = 0;
    public int qbInts = 0;
	
	//off stats
    public int[] rushesP2 = new int[8];
    public int[] rushYardsP2 = new int[8];
    public int[] receptionsP2 = new int[8];
    public int[] recYardsP2 = new int[8];
    public int[] tdsP2 = new int[8];

    //def stats
    public int[] tacklesP2 = new int[14];
    public int[] sacksP2 = new int[14];
    public int[] knockdownsP2 = new int[14];
    public int[] intsP2 = new int[14];
    public int[] fumRecP2 = new int[14];

    //qb stats
    public int qbCompP2 = 0;
    public int qbAttP2 = 0;
    public int qbTDsP2 = 0;
    public int qbIntsP2 = 0;
	
    /// <summary>
    /// True between cleanUpPlay and the next snap. The end-of-half check runs only while it is set,
    /// so a half never ends in the middle of a live play.
    /// </summary>
    bool checkForEnd = true;

    /// <summary>
    /// Set when a timeout is taken, so only one timeout is allowed per stoppage. setupPlay clears
    /// both flags, and AI_SnapBall does not snap while either is set.
    /// </summary>
    bool timeoutCalled = false, timeoutCalledP2 = false;

    /// <summary>
    /// extendTime is set when a touchdown ends at 0:00 outside a try, so the try is still played.
    /// changePossession clears it.
    /// </summary>
    public bool getBallAtHalf = false, extendTime = false;

    public ShowMessageScript showMessageScript;

    public bool soundOn = true;
    public bool announcerOn = true;
    public bool showedOneMinWarn = false;
    public bool fumbleOcc = false;
    public QBAudioScript qbAudioScript;
    public SceneFadeScript fadeScript;
    public AnnouncerScript announcerScript;

	//difficulty
	public int userDifficulty;
	/// <summary>
	/// Net number of steps addScore has moved difficulty away from the chosen level. Positive
	/// values are steps up, negative values are steps down, limited to -5 to 5.
	/// </summary>
	int dynamicDif = 0;

    /// <summary>
    /// Instruction panels are shown at most once per match: the first on the user's first offensive
    /// setup, the second on the first user pass play.
    /// </summary>
    bool shownIns1 = false, shownIns2 = false;
    /// <summary>
    /// Record which side has already picked a play when both teams choose through selectors.
    /// cleanUpPlay and timeouts reset them.
    /// </summary>
    public bool playSelectedOff = false, playSelectedDef = false;
	/// <summary>
	/// Clock state saved when the first selector pick pauses the clock; restored when the second
	/// pick completes the pair.
	/// </summary>
	bool savedRunClock = false;
    bool mouseToThrow = false;
    /// <summary>
    /// Slots handed back to setUserPlayer and setUserPlayerP2 when a new defensive play is set up.
    /// OnEnable sets both to 0.
    /// </summary>
    int savedUserPlayer = 0, savedCompPlayer = 0;

    /// <summary>
    /// Set by ForceQBToScramble when the ball is still unthrown after its random delay. setupPlay
    /// clears it for every play.
    /// </summary>
    public bool forceQBScamble = false;

    /// <summary>
    /// kickOff marks that the current selection came from the kickoff menus, so setPlay swaps which
    /// control layout it shows. snapTouch holds off touch throws until 0.15 s after a return snap.
    /// </summary>
    bool kickOff = false, snapTouch = true;

    public static GameSetup self;

    public TeamUniformSelector uniformSelector;

	/// <summary>
	/// The first instance claims self and any later one destroys its GameObject. Team indexes and
	/// difficulty come from PersistentData, then every counter, stat and flag is reset so the match
	/// starts from zero. setFirstDown runs before setYardline because the yardline text reads
	/// firstDown and the first-down line's visibility. Both rosters are built before the HUD names
	/// are set, and all players stay hidden until setupPlay places them.
	/// </summary>
	void OnEnable()
	{
        if (self == null)
        {
            self = this;
        }
        else if (self != this)
        {
            Destroy(gameObject);
        }

        allowCycle = true;

        savedUserPlayer = savedCompPlayer = 0;

		//cap frame rate at a reasonable number
		Application.targetFrameRate = 80;
		
		userTeamIndex = PersistentData.pd.userTeamIndex;
		compTeamIndex = PersistentData.pd.compTeamIndex;
		difficulty = PersistentData.pd.difficulty;

        userDifficulty = difficulty;

        if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode)
        {
            // In CoachMode the skill used for AI tuning is compressed with integer division:
            // difficulty 6 gives 6 / 3 + 1 = 3, and difficulty 1 gives 1.
            userDifficulty = (difficulty / 3) + 1;
        }
        else
        {
            //remove options for coach mode
            hudScript.cameraTypeBtn.SetActive(false);
        }

        // Weeks past 12 count as playoffs here and in StartGameIntro, which passes seasonWeek - 13
        // as the playoff index, so week 13 is index 0.
        if (PersistentData.pd.gameType == GameType.SeasonMode && PersistentData.pd.seasonWeek > 12)
        {
            //night skybox for play offs
            RenderSettings.skybox = nightSkybox;
        }
        else
        {
            RenderSettings.skybox = daySkybox;
        }
        
        //for stats
        ////////////////////
        rushes = new int[8];
        rushYards = new int[8];
        receptions = new int[8];
        recYards = new int[8];
        tds = new int[8];

        tackles = new int[14];
        sacks = new int[14];
        knockdowns = new int[14];
        ints = new int[14];
        fumRec = new int[14];

        qbComp = 0;
        qbAtt = 0;
        qbTDs = 0;
        qbInts = 0;


        rushesP2 = new int[8];
        rushYardsP2 = new int[8];
        receptionsP2 = new int[8];
        recYardsP2 = new int[8];
        tdsP2 = new int[8];

        tacklesP2 = new int[14];
        sacksP2 = new int[14];
        knockdownsP2 = new int[14];
        intsP2 = new int[14];
        fumRecP2 = new int[14];

        qbCompP2 = 0;
        qbAttP2 = 0;
        qbTDsP2 = 0;
        qbIntsP2 = 0;


        uPassYards = 0; 
        uRushYards = 0; 
        cPassYards = 0; 
        cRushYards = 0; 
        uSacks = 0; 
        cSacks = 0; 
        uTurnovers = 0; 
        cTurnovers = 0;

        userSacksP2 = 0; 
        userIntsP2 = 0; 
        userSacks = 0; 
        userInts = 0; 

        userTimeouts = 3; 
        compTimeouts = 3;

        extendTime = false;
        timeoutCalled = false;
        timeoutCalledP2 = false;

        soundOn = true;
        announcerOn = true;

        fumbleOcc = false;

        dynamicDif = 0;
        shownIns1 = false;
        shownIns2 = false;
        userSprintP2 = false;
        userSprint = false;

        samePlayCounter = 0;

        ballOn = 16.8f;
        ballOnHash = 0.0f;

        playActive = false;
        runClock = false;
        savedRunClock = false;
        ballOnTee = false;

        userOnOffense = true;
        // 101 is outside the snap window of 1 to 99, so no touch can snap before the first play is
        // chosen and setPlay lowers it.
        UIVisibleTimer = 101;
        afterPlayTimer = 1000;
        allowSnap = true;
        runningPat = false;

        clockTimer = 0;
        gameLength = 300; //5 mins per quarter

        totalRunPlays = 0;
        totalPassPlays = 0;
        conseqRunPlays = 0;
        conseqPassPlays = 0;
        compTotalRunPlays = 0;
        compTotalPassPlays = 0;
        compConseqRunPlays = 0;
        compConseqPassPlays = 0;

        userScore = 0;
        compScore = 0;

        quarter = 1;

        userIsHomeTeam = PersistentData.pd.userIsHome;

        playOver = false;
        checkForEnd = true;
        showedOneMinWarn = false;
        playSelectedDef = playSelectedOff = false;

        lblHomeScore.text = "0";
        lblAwayScore.text = "0";

        // addScore writes scores through these aliases rather than through the home and away
        // labels directly.
        lblUserScore = userIsHomeTeam ? lblHomeScore : lblAwayScore;
        lblCompScore = userIsHomeTeam ? lblAwayScore : lblHomeScore;

		setFirstDown();
		setYardline();

        // Both end zones show the home team's graphic.
        if (userIsHomeTeam)
        {
            endZone1.material.mainTexture = endZoneGraphics[userTeamIndex];
            endZone2.material.mainTexture = endZoneGraphics[userTeamIndex];
        }
        else
        {
            endZone1.material.mainTexture = endZoneGraphics[compTeamIndex];
            endZone2.material.mainTexture = endZoneGraphics[compTeamIndex];
        }

        // Each sideline wears its team's uniform: version 1 is home, 0 is away.
        int homeIndex = userIsHomeTeam ? userTeamIndex : compTeamIndex, awayIndex = userIsHomeTeam ? compTeamIndex : userTeamIndex;
        foreach (SidelinePlayer p in homeSideline.players) p.uniManager.ApplyUniform(uniformSelector.GetUniformsForTeam(homeIndex, 1), 1);
        foreach (SidelinePlayer p in awaySideline.players) p.uniManager.ApplyUniform(uniformSelector.GetUniformsForTeam(awayIndex, 0), 0);
		
		// Places the ball half a unit past the starting line of scrimmage, on the current hash.
		ballScript.trans.position = new Vector3(ballOnHash, 0, ballOn + 0.5f);
        
		cameraScript.init();

        if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode)
        {
            cameraScript.SetCameraType(CameraType.Coach);
        }
        else
        {
            cameraScript.SetCameraType(CameraType.Normal);
        }
        cameraScript.setNewCamPos(ballOn);

        hudScript.SetLogos(userTeamIndex, compTeamIndex);

		CreateUserTeam();
		CreateCompTeam();
        hudScript.SetNamesAndNumbers();

		deactivatePlayers();

        StartCoroutine(StartGameIntro());
	}

    /// <summary>
    /// Waits 1.5 s after setup, then plays the quick-match intro, the playoff intro chosen by week,
    /// or the regular-season intro.
    /// </summary>
    IEnumerator StartGameIntro()
    {
        yield return new WaitForSeconds(1.5f);

        if (PersistentData.pd.gameType == GameType.QuickMatch)
        {
            //show game intro
            announcerScript.PlayGameIntro();
        }
        else if (PersistentData.pd.seasonWeek > 12)
        {
            //playoff game - play playoff intro based on type
            announcerScript.PlayPlayoffIntro(PersistentData.pd.seasonWeek - 13);
        }
        else
        {
            //regular season game - show game intro
            announcerScript.PlayGameIntro();
        }
    }

	/// <summary>
	/// Loads roster rows 1 to 30 (row 0 is not read) into TeamAttributes slots 0 to 29. It then
	/// tints the 11 on-field models with the team colour, scaled from 0-255 bytes to 0-1 (255
	/// becomes 1.0), and gives each model a reference back to this object.
	/// </summary>
	public void CreateUserTeam()
	{
        short[,] teamMember = teamRosterScript.GetTeamStats(userTeamIndex);
        string[,] teamNames = teamRosterScript.GetTeamNames(userTeamIndex);
        short[] colors = teamRosterScript.GetTeamColors(userTeamIndex);

        float r = colors[0] / 255f;
        float g = colors[1] / 255f;
        float b = colors[2] / 255f;
		//create team attribute instance and set variables
		userTeamAtt = new TeamAttributes();
        for (int i = 1; i < 31; i++)
        {
            userTeamAtt.onUserTeam = true;

            // Column 3 of the name table and column 2 are parsed with int.Parse, so a non-numeric
            // entry in either throws here and the team is not built.
            userTeamAtt.SetAttributes(i - 1, teamMember[i, (int)Attributes.acceleration], teamMember[i, (int)Attributes.speed], teamMember[i, (int)Attributes.trackSkills], 
                                      teamMember[i, (int)Attributes.agility], teamMember[i, (int)Attributes.strength], teamMember[i, (int)Attributes.tackling],
                                      teamMember[i, (int)Attributes.throwingAcc], teamMember[i, (int)Attributes.kickingPower], 
                                      teamMember[i, (int)Attributes.kickingAcc], teamMember[i, (int)Attributes.awareness], int.Parse(teamNames[i, 3]), 
                                      teamNames[i, 0], teamNames[i, 1], int.Parse(teamNames[i, 2]));

            //set index
            if (i < 17)
            {
                // statsIndex maps a roster row to a stat-array index. Rows 1 to 16 give row - 2
                // (row 2 gives 0, row 9 gives 7); rows 17 to 30 give row - 17 (row 17 gives 0, row
                // 30 gives 13). Indexes of 8 or more fail the length checks on the 8-entry offense
                // arrays, so those players add no offensive stats.
                userTeamAtt.statsIndex[i - 1] = i - 2;
            }
            else
            {
                userTeamAtt.statsIndex[i - 1] = i - 17;
            }
        }

        //set team colors for user team
        for (int i = 0; i < 11; i++)
        {
            // Alpha is 0 in the colour passed to the shader's _TeamColor property.
            curUserScriptRef[i].rend.material.SetColor("_TeamColor", new Color(r, g, b, 0));
            curUserScriptRef[i].SetReferences(this);
        }
	}

	/// <summary>
	/// Same load as CreateUserTeam for the computer's roster and the comp lists. The shared
	/// statsIndex mapping lets the P2 stat arrays use the same indexes.
	/// </summary>
	public void CreateCompTeam()
	{
        short[,] teamMember = teamRosterScript.GetTeamStats(compTeamIndex);
        string[,] teamNames = teamRosterScript.GetTeamNames(compTeamIndex);
        short[] colors = teamRosterScript.GetTeamColors(compTeamIndex);

        float r = colors[0] / 255f;
        float g = colors[1] / 255f;
        float b = colors[2] / 255f;
		//create team attribute instance and set variables
		compTeamAtt = new TeamAttributes();
        for (int i = 1; i < 31; i++)
        {
            compTeamAtt.onUserTeam = false;

            compTeamAtt.SetAttributes(i - 1, teamMember[i, (int)Attributes.acceleration], teamMember[i, (int)Attributes.speed], teamMember[i, (int)Attributes.trackSkills],
                                      teamMember[i, (int)Attributes.agility], teamMember[i, (int)Attributes.strength], teamMember[i, (int)Attributes.tackling],
                                      teamMember[i, (int)Attributes.throwingAcc], teamMember[i, (int)Attributes.kickingPower],
                                      teamMember[i, (int)Attributes.kickingAcc], teamMember[i, (int)Attributes.awareness], int.Parse(teamNames[i, 3]),
                                      teamNames[i, 0], teamNames[i, 1], int.Parse(teamNames[i, 2]));

            //set index
            if (i < 17)
            {
                compTeamAtt.statsIndex[i - 1] = i - 2;
            }
            else
            {
                compTeamAtt.statsIndex[i - 1] = i - 17;
            }
        }

        //set team colors for comp team
        for (int i = 0; i < 11; i++)
        {
            curCompScriptRef[i].rend.material.SetColor("_TeamColor", new Color(r, g, b, 0));
            curCompScriptRef[i].SetReferences(this);
        }
	}

	public void StartGame()
	{
	}
	
	/// <summary>
	/// Accepts "user", "comp" or "P2", only between plays and not when the clock reads 0:00 or 5:00
	/// (the text at the start of a half). Each branch spends one timeout, stops the clock, hides
	/// the audible and kick UI and cancels a pending computer snap. The computer can call one only
	/// while it has the ball.
	/// </summary>
	public void callTimeout(string player)
	{
		if(!playActive && clock.text != "0:00" && clock.text != "5:00")
		{
			if(!timeoutCalled && player == "user" && userTimeouts > 0)
			{
				// The StopCoroutine("AI_SnapBall") calls in these branches cancel the pending snap
				// because setupPlay starts it with the string overload; Unity's string
				// StopCoroutine cannot stop a coroutine started from an IEnumerator.
				timeoutCalled = true;
				userTimeouts--;
				runClock = false;
				
				
				// checkForEnd is true only after cleanUpPlay, so a timeout taken while the
				// finished play is still settling leaves the selector for cleanUpPlay to show.
				if(checkForEnd)
				{
					playsSelection.showPlaysUI();
					MobileController.instance.ShowOnScreenControls(false);

					if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
					{
                        playsSelectionP2.showPlaysUI();
                    }

                    // Both selections are cleared so each side must choose again after the
                    // timeout.
                    playSelectedDef = false;
                    playSelectedOff = false;
				}
				
				// Entries 7 and 8 of offPlayGraphics are read as the flip buttons. If either is
				// visible, it is hidden so the timeout does not leave them on screen.
				if (playsSelection.offPlayGraphics[7].activeInHierarchy || playsSelection.offPlayGraphics[8].activeInHierarchy)
				{
					//flip buttons active - hide them going into timeout
					playsSelection.HideFlipBtns();
				}

				// userTimeouts has already been decremented, so going from 3 to 2 hides icon 2 and
				// the last timeout hides icon 0.
				NGUITools.SetActive(timeouts[userTimeouts], false);
				audibleSelection.HideAudibleBtn();
				audibleSelection.HideAudibleBG();
				kickScript.deactivate();

				ShowMessage("TIMEOUT");

                //cancel ai computer snap coroutine
                StopCoroutine("AI_SnapBall");
			}
			else if(!timeoutCalled && player == "comp" && compTimeouts > 0 && !userOnOffense)
			{
				timeoutCalled = true;
				compTimeouts--;
				runClock = false;
				
				if(checkForEnd)
				{
					playsSelection.showPlaysUI();
					MobileController.instance.ShowOnScreenControls(false);
				}
				
				audibleSelection.HideAudibleBtn();
				audibleSelection.HideAudibleBG();
				// Computer icons live at 3 to 5, so the icon hidden is 3 plus the count left.
				NGUITools.SetActive(timeouts[3+compTimeouts], false);
				kickScript.deactivate();

				ShowMessage("TIMEOUT");

                //cancel ai computer snap coroutine
                StopCoroutine("AI_SnapBall");
			}
            else if (!timeoutCalledP2 && player == "P2" && compTimeouts > 0)
            {
                // The P2 branch draws from the computer's timeouts and icons, because P2 controls
                // the computer's team.
                timeoutCalledP2 = true;
                compTimeouts--;
                runClock = false;

                playSelectedDef = false;
                playSelectedOff = false;

                if (checkForEnd)
                {
                    playsSelection.showPlaysUI();
                    playsSelectionP2.showPlaysUI();
                    MobileController.instance.ShowOnScreenControls(false);
                }

                if (playsSelection.offPlayGraphics[7].activeInHierarchy || playsSelection.offPlayGraphics[8].activeInHierarchy)
                {
                    //flip buttons active - hide them going into timeout
                    playsSelection.HideFlipBtns();
                }
                else if (playsSelectionP2.offPlayGraphics[7].activeInHierarchy || playsSelectionP2.offPlayGraphics[8].activeInHierarchy)
                {
                    //flip buttons active - hide them going into timeout
                    playsSelectionP2.HideFlipBtns();
                }

                NGUITools.SetActive(timeouts[3 + compTimeouts], false);
                audibleSelection.HideAudibleBtn();
                audibleSelection.HideAudibleBG();
                kickScript.deactivate();

                ShowMessage("TIMEOUT");

                //cancel ai computer snap coroutine
                StopCoroutine("AI_SnapBall");
            }
		}
	}

    public void ShowMessage(string m)
    {
        showMessageScript.ShowMessage(m);
    }

	/// <summary>
	/// Sets the user up to receive a kickoff. In a quick match with the two-selector mode, the
	/// second selector gets the kickoff plays. kickOff makes setPlay show the control layout for
	/// the side that will have the ball after the kick.
	/// </summary>
	public void ShowKickReturnPlays()
	{
        playsSelection.init();
        userOnOffense = false;
		playsSelection.SetToDefense();
		playsSelection.ForceKickReturnPlays();
		playsSelection.showPlaysUI();

        if (PersistentData.pd.gameType == GameType.QuickMatch && PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
        {
            playsSelectionP2.init();
            playsSelectionP2.SetToOffense();
            playsSelectionP2.ForceKickoffPlays();
            playsSelectionP2.showPlaysUI();
        }

        kickOff = true;
	}

	/// <summary>
	/// Mirror of ShowKickReturnPlays: the user kicks off and, in the two-selector quick match, the
	/// second selector gets return plays.
	/// </summary>
	public void ShowKickoffPlays()
	{
        playsSelection.init();
        userOnOffense = true;
		playsSelection.SetToOffense();
		playsSelection.ForceKickoffPlays();
		playsSelection.showPlaysUI();

        if (PersistentData.pd.gameType == GameType.QuickMatch && PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
        {
            playsSelectionP2.init();
            playsSelectionP2.SetToDefense();
            playsSelectionP2.ForceKickReturnPlays();
            playsSelectionP2.showPlaysUI();
        }

        kickOff = true;
	}

	/// <summary>
	/// Called by the play selectors. With two selectors, the first pick (not an audible) is stored
	/// in savedPlay and the clock paused, and the second pick completes the pair for setupPlay.
	/// With one selector the computer fills the other side at once: getDefPlay when the user has
	/// the ball, or savedOffPlay from cleanUpPlay when it does not. The snap window is then armed
	/// and the audible button shown only for run or pass plays.
	/// </summary>
	public void setPlay(short[][] userPlay, bool flip, bool audible, bool offensivePlay)
	{
        //ignore pat
        if (runningPat && offensivePlay && userPlay[0][4] == 7)
        {
            //running pat, and on defense - punt is active, but pat can't be punted
            //so ignore this play
            return;
        }

        // Both flags false means this is the first pick of the pair.
        if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer && audible == false 
            && playSelectedDef == false && playSelectedOff == false)
        {
            //wait for both plays to be selected before sending to setupPlay

            //make sure passed in play is off or def
            if (offensivePlay == true)
            {
                //human player on offense - need to store passed in play for later
                playSelectedOff = true;

                // The running state is saved so it can be restored when the second selector
                // completes the pair.
                savedRunClock = runClock;

                //stop the clock
                runClock = false;

                savedPlay = userPlay;
                savedFlip = flip;

                if (userOnOffense)
                {
                    //user is on offense
                    playsSelection.HidePlaysSection();
                }
                else
                {
                    playsSelectionP2.HidePlaysSection();
                }
            }
            else
            {

                //two human players - hide one player's plays
                if (userOnOffense)
                {
                    //user on offense, hide play from users on defense (p2)
                    playsSelectionP2.HidePlaysSection();
                }
                else
                {
                    playsSelection.HidePlaysSection();
                }

                playSelectedDef = true;
                savedPlay = userPlay;
            }

            return;
        }
        else if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
        {
            //both plays are selected - call setupPlay with the saved play and passed in play
            runClock = savedRunClock;

            //hide play formation graphic
            hudScript.HideFormationText();

            // An audible changes only the offense, so it is paired with the defense saved from the
            // original pairing.
            if (audible)
            {
                setupPlay(userPlay, savedDefPlay, savedFlip, audible);
            }
            else
            {
                // playSelectedOff means the offense picked first, so the incoming userPlay is the
                // defense and savedPlay the offense; otherwise the roles are reversed.
                if (playSelectedOff)
                {
                    //user on offense, set userPlay to defPlay
                    savedDefPlay = userPlay;
                    setupPlay(savedPlay, userPlay, savedFlip, audible);
                }
                else
                {
                    savedDefPlay = savedPlay;
                    setupPlay(userPlay, savedPlay, flip, audible);
                }
            }

            playsSelection.hidePlaysUI();
            playsSelectionP2.hidePlaysUI();
        }
        else
        {
            if (userOnOffense)
            {
                // Plays are compared by reference, so choosing the same play array again counts as
                // a repeat. An audible resets the count.
                if (savedPlay == userPlay && !audible)
                {
                    samePlayCounter++;
                }
                else
                {
                    samePlayCounter = 0;
                }

                savedPlay = userPlay;
                //AI chooses a defensive play
                setupPlay(userPlay, getDefPlay(), flip, audible);

                if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
                {
                    // On a kickoff the user kicks and will be tackling after the kick, so
                    // defensive controls are shown; a normal offensive play gets offensive
                    // controls.
                    if (kickOff)
                    {
                        MobileController.instance.ShowDefenseControls(true);
                    }
                    else
                    {
                        MobileController.instance.ShowOffenseControls(true);
                    }
                }


                kickOff = false;
            }
            else
            {
                samePlayCounter = 0;
                //AI offensive play was chosen beforehand
                hudScript.HideFormationText();
                // The computer's offense was chosen in cleanUpPlay so its formation text could be
                // shown before the user picked; it is never flipped.
                setupPlay(savedOffPlay, userPlay, false, audible);

                if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
                {
                    if (kickOff)
                    {
                        MobileController.instance.ShowOffenseControls(true);
                    }
                    else
                    {
                        MobileController.instance.ShowDefenseControls(true);
                    }
                }

                kickOff = false;
            }


            playsSelection.hidePlaysUI();
        }

        // Starting at -10 gives ten ticks before a touch can snap, so the tap that chose the play
        // is not read as a snap.
        UIVisibleTimer = -10;

		//show audible button
        if (userPlay[0][0] < 3 && userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
		{
			audibleSelection.ShowAudibleBtn();
		}
        else if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
		{
			if((playSelectedOff && savedPlay[0][0] < 3) || (playSelectedDef && userPlay[0][0] < 3))
			{
				audibleSelection.ShowAudibleBtn();
			}
			else
			{
				audibleSelection.HideAudibleBtn();
			}
		}
        else
        {
            audibleSelection.HideAudibleBtn();
        }

		audibleSelection.HideAudibleBG();
	}

	//script to dynamically set the position of the ball 
	private void BallPosition()
	{
		if(ballHolder != null)
		{
			if(ballPosition == BallPos.arm)
			{
				ballScript.trans.localRotation = armRotation;
				ballScript.trans.localPosition = armPosition;

				if(ballHolderAnim.GetFloat("Speed") < 0.1f)
				{
					ballScript.trans.parent = ballHolderScript.rightHandFinger;
					ballPosition = BallPos.hand;
				}
			}
            else if(ballPosition == BallPos.hand)
            {
                ballScript.trans.localRotation = handRotation;
                ballScript.trans.localPosition = handPosition;

				if(ballHolderAnim.GetFloat("Speed") > 0.1f)
				{
					if(!(ballHolderScript.position == "QB" && ballHolderScript.trans.position.z <= ballOn))
					{
						ballScript.trans.parent = ballHolderScript.rightHand;
						ballPosition = BallPos.arm;
					}
				}
            }
        }
    }
	
	//switch user player between the players' positions
	public void ChangePlayer(int bumper)
	{
        if (playType != PlayType.Kickoff && playOver == false && userOnOffense == false)
        {
            if (bumper == 0)
            {
                if (userPlayerIndex == 10)
                {
                    userPlayerIndex = 0;
                }
                else if (userPlayerIndex == 7)
                {
                    userPlayerIndex = 9;
                }
                else if (userPlayerIndex == 9)
                {
                    userPlayerIndex = 8;
                }
                else if (userPlayerIndex == 8)
                {
                    userPlayerIndex = 10;
                }
                else
                {
                    userPlayerIndex++;
                }

                setUserPlayer(userPlayerIndex);
            }
            else if (bumper == 1)
            {
                if (userPlayerIndex == 0)
                {
                    userPlayerIndex = 10;
                }
                else if (userPlayerIndex == 9)
                {
                    userPlayerIndex = 7;
                }
                else if (userPlayerIndex == 8)
                {
                    userPlayerIndex = 9;
                }
                else if (userPlayerIndex == 10)
                {
                    userPlayerIndex = 8;
                }
                else
                {
                    userPlayerIndex--;
                }

                setUserPlayer(userPlayerIndex);
            }
        }
	}

	/// <summary>
	/// Turns a snap-area touch into a snap. On kicks the meter needs two presses: kick state 1
	/// moves to 2, and the next press sets 3 and snaps. An onside kick goes straight from 1 to 3 on
	/// the first press. On other plays a receive touch snaps at once and starts FirstTouch, so the
	/// same touch is not also read as a throw.
	/// </summary>
	private void KickOff()
	{
		if(PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
		{
			if(allowSnap)
			{
				if(playType == PlayType.FG || playType == PlayType.Punt || playType == PlayType.Kickoff)
				{
					if(userOnOffense && MobileController.instance.KickMeter())
					{
						if(kickScript.getKickState() == 1)
						{
							kickScript.setKickState(2);
							
							if(onsideKick)
							{
								kickScript.setKickState(3);
								
								snapBall();
							}
						}
						else
						{
							kickScript.setKickState(3);
							
							snapBall();
						}
					}
				}
				else
				{
					if(userOnOffense && allowSnap)
					{
						if(MobileController.instance.RecieveKick())
						{
							snapBall();
							
							snapTouch = false;
							
							StartCoroutine(FirstTouch());
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs per rendered frame and handles touch input: the snap window between plays, throw
	/// targets during pass plays, and defender cycling when no play is active. The ball attachment
	/// is refreshed first.
	/// </summary>
	void Update()
	{	
		//updates ball in players hand
		BallPosition();
		
		if(playActive == false)
		{
			// Counts up only to 99, so once the window opens it stays open until setPlay or
			// cleanUpPlay moves the timer.
			if(UIVisibleTimer < 99)
			{
				UIVisibleTimer++;
			}
			
			if(UIVisibleTimer == 20)
			{
                // At tick 20 after a run or pass is chosen, the QB cadence plays, provided a snap
                // is still allowed and sound is on.
                if (allowSnap && soundOn == true)
				{
					if(playType == PlayType.Run || playType == PlayType.Pass)
					{
						qbAudioScript.playCadenceClip();
					}
				}
			}

			//snap ball conditions
			if(PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
			{
				if(UIVisibleTimer > 0 && UIVisibleTimer < 100)
				{
					// A snap touch must report y above 71 and no plays, stats, menu or
					// player-stats panel may be open, so taps on those overlays do not snap.
					if(MobileController.instance.MobileTouchPosition().y > 71 && !playsSelection.playsBG.activeInHierarchy
				   	&& !hudScript.gameStats.activeInHierarchy && !hudScript.mainMenu.activeInHierarchy
				   		&& !hudScript.playerStatsDef.activeInHierarchy && !hudScript.playerStatsOff.activeInHierarchy)
					{
						KickOff();
					}
				}		
			}
		}
		else
		{
			//active play
			if(PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
			{
				//find closest player so you can still move your player when ball isn't thrown/is on ground
				if(MobileController.instance.FindClosestPlayerOnDefense())
				{ 
					// The nearest user player is taken over only when the user is defending, after
					// a turnover, or while the ball is loose.
					if(!userOnOffense || turnover || ballState == 6)
					{
						setUserPlayer(findClosestUserPlayer());
					}
				}

                if (playType == PlayType.Pass && MobileController.instance.PassDown())
                {
                    mouseDown = true;
                }
				
				// Lifting the finger during the throw windup turns the pass into a lob: initThrow
				// sets bulletPass, and releasing before executeThrow clears it.
				if(throwStarted && MobileController.instance.PassUp())
				{
					bulletPass = false;
				}

                //user sprint
                if (MobileController.instance.SprintButtonDown())
                {
                    userSprint = true;
                }
                else if (MobileController.instance.SprintButtonUp())
                {
                    userSprint = false;
                }
			}
		}

		// snapTouch stays false for 0.15 s after a receive snap, so the snapping touch cannot also
		// pick a pass target.
		if(playActive && snapTouch)
		{
     		if(PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
			{
				if((userOnOffense || PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer))
				{
					if(playType == PlayType.Pass)
					{
						if(ballHolder != null)
						{
							// A target can be chosen only before any throw starts and before the
							// QB has run past the line.
							if(!throwStarted && !ballThrown && !convergeOnBall)
							{
								foreach(Touch t in Input.touches)
								{
									// Layer 5 is Unity's built-in UI layer. A touch that hits it,
									// or any 2D collider under a UI camera, is treated as a HUD
									// press.
									int layerMask = 1 << 5;
                                    
									RaycastHit hit;
									Ray ray = Camera.main.ScreenPointToRay(t.position);
									
									Debug.DrawRay(ray.origin, ray.direction * 1000f, Color.red);
									
									if(!Physics.Raycast(ray, out hit, 1000, layerMask))
									{
                                        bool isOverGUI = false;

                                        foreach (Camera c in uiCameras)
                                        {
                                            Vector2 pos = c.ScreenToWorldPoint(t.position);

                                            Collider2D[] colliders = Physics2D.OverlapPointAll(pos);
                                            if (colliders.Length > 0)
                                            {
                                                isOverGUI = true;
                                                break;
                                            }
                                        }

										if(!isOverGUI)
										{
											if(playActive)
											{
												// Only a ray hitting layer 9 gives a throw target.
												// The first touch that hits it starts the throw and
												// the loop stops.
												int newLayerMask = 1 << 9;

                                                Ray newRay = Camera.main.ScreenPointToRay(t.position);
												if(Physics.Raycast(newRay, out hit, 1000, newLayerMask))
												{
													//throw to the touched point
													initThrow(hit.point);
													
													break;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if(playType == PlayType.Pass)
			{
				if(throwStarted)
				{
					// The ball leaves only when the QB animator reaches the throw-end state with
					// TackleType 0, so the release matches the animation and a tackle during the
					// windup keeps the ball.
					if(ballHolderAnim.GetCurrentAnimatorStateInfo(0).nameHash == hash.qbThrowEndState && !ballThrown && ballHolderAnim.GetInteger("TackleType") == 0)
					{
						executeThrow();
					}
				}
			}
		}
		else
		{
			//cycle when on def
			if(!userOnOffense && allowCycle && userPlayerIndex != -1)
			{
				// Between plays on defense, a touch on the right half of the screen steps forward
				// through the cycle order and a touch on the left half steps backward, using the
				// same order as ChangePlayer. With no player controlled (coach mode, a kickoff)
				// there is nothing to cycle.
				foreach(Touch t in Input.touches)
				{		
					int layerMask = 1 << 5;
                    
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(t.position);
					
					if(!Physics.Raycast(ray, out hit, 1000, layerMask))
					{
                        bool isOverGUI = false;

                        foreach (Camera c in uiCameras)
                        {
                            Vector2 pos = c.ScreenToWorldPoint(t.position);

                            Collider2D[] colliders = Physics2D.OverlapPointAll(pos);
                            if (colliders.Length > 0)
                            {
                                isOverGUI = true;
                                break;
                            }
                        }

						if(!isOverGUI)
						{
							int bumperSelect = 0;

							if(t.position.x > Screen.width / 2f)
							{
								bumperSelect = 1;
							}

							if(bumperSelect == 1)
							{
								if(userPlayerIndex == 10)
								{
									userPlayerIndex = 0;
								}
								else if(userPlayerIndex == 7)
								{
									userPlayerIndex = 9;
								}
								else if(userPlayerIndex == 9)
								{
									userPlayerIndex = 8;
								}
								else if(userPlayerIndex == 8)
								{
									userPlayerIndex = 10;
								}
								else
								{
									userPlayerIndex++;
								}
							}
							else
							{
								if(userPlayerIndex == 0)
								{
									userPlayerIndex = 10;
								}
								else if(userPlayerIndex == 9)
								{
									userPlayerIndex = 7;
								}
								else if(userPlayerIndex == 8)
								{
									userPlayerIndex = 9;
								}
								else if(userPlayerIndex == 10)
								{
									userPlayerIndex = 8;
								}
								else
								{
									userPlayerIndex--;
								}
							}

							print(userPlayerIndex);
							
							setUserPlayer(userPlayerIndex);

							// Cycling is locked until SetCycleDelay reopens it, so a touch held
							// across frames switches only once every 0.15 s.
							allowCycle = false;
							
							StartCoroutine(SetCycleDelay());
						}
					}
				
				}
			}
		}
	}

	/// <summary>
	/// Lets the returner start accepting throw touches 0.15 s after the snap.
	/// </summary>
	IEnumerator FirstTouch()
	{
		yield return new WaitForSeconds(0.15f);
		
		snapTouch = true;
	}
	
	IEnumerator SetCycleDelay()
	{
		yield return new WaitForSeconds(0.15f);

		allowCycle = true;
	}

	/// <summary>
	/// Runs on each physics tick. In order it: checks for the end of a half, keeps the name labels
	/// over the players, moves the controlled player, runs the clock, and then either simulates the
	/// live play or handles the after-play spotting and cleanup.
	/// </summary>
	void FixedUpdate()
	{
		//end of half/game
		if(checkForEnd && !extendTime && clock.text == "0:00")
		{
			// A second-half tie is not ended. clockTimer is set to gameLength - 59, so the next
			// update shows 0:59 (300 - 241 = 59), and the check repeats each time the clock runs
			// out while the scores are level.
			if(quarter > 1 && userScore == compScore) //tie, go to ot
			{
				clockTimer = gameLength - 59;
				clock.text = "0:59";
			}
			else
			{
                //end game/half
                deactivatePlayers();
                audibleSelection.HideAudibleBtn();
                allowSnap = false;

                playOver = true;

                Cursor.visible = true;

                playerTxt.text = string.Empty;

                // Resetting the text to 5:00 also blocks timeouts, because callTimeout refuses
                // while the clock reads 5:00.
                clock.text = "5:00";

                if (quarter == 1)
                {
                    quarter = 2;

                    kickScript.deactivate();

                    //halftime!
                    hudScript.ShowHalftime();

                    // Holds timeouts off through halftime; setupPlay clears the flag for the next
                    // play.
                    timeoutCalled = true; //force the game to not allow a timeout

                    halftimeMargin = compScore - userScore;

                    downAndDist.text = "1st & 10";
                }
                else
                {
                    //game is over!
                    hudScript.gameIsOver = true;

                    //deactivate kick meter/quit button
                    kickScript.deactivate();

                    //check for bowl win achievement
                    if (PersistentData.pd.seasonWeek == 15)
                    {
                        // Week 15 is the bowl game. The achievement checks here use
                        // PersistentData's chosen difficulty, not the value addScore adjusts.
                        announcerScript.PlayWonAxisBowl();

                        if (PersistentData.pd.difficulty <= 4)
                        {
                            AchievementManager.am.EarnAchievement(14);
                        }
                    }
                    else
                    {
                        announcerScript.PlayEndGame();
                    }

                    //store stats for the game over screen
                    PersistentData.pd.userPassYards = uPassYards;
                    PersistentData.pd.userRushYards = uRushYards;
                    PersistentData.pd.compRushYards = cRushYards;
                    PersistentData.pd.compPassYards = cPassYards;
                    PersistentData.pd.userTurnovers = uTurnovers;
                    PersistentData.pd.compTurnovers = cTurnovers;
                    PersistentData.pd.userSacks = uSacks;
                    PersistentData.pd.compSacks = cSacks;

                    //check for achievements
                    if (cPassYards + cRushYards < 200)
                    {
                        // Holding the computer under 200 combined yards earns this achievement;
                        // the totals are the yards summed at each after-play spotting.
                        AchievementManager.am.EarnAchievement(2);
                    }

                    // Needs a halftime deficit of 21 or more (halftimeMargin is computer minus
                    // user) and a final win.
                    if (halftimeMargin >= 21 && userScore > compScore && PersistentData.pd.difficulty <= 4)
                    {
                        AchievementManager.am.EarnAchievement(12);
                    }

                    if (userScore - compScore >= 21 && PersistentData.pd.difficulty <= 4)
                    {
                        AchievementManager.am.EarnAchievement(13);
                    }

                    hudScript.ShowEndOfGame();
                }

                runClock = false;
			}
		}
		
		if(userPlayer != null)
		{
			//positions label above players
			nameHolder.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
			playerTxtTrans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
			
			nameHolder.position = userPlayerScript.trans.position;
		}
		
		if(ballHolder != null)
		{
			// The second label follows the carrier only when the ball belongs to the computer's
			// team, whether on its own possession or after the user turns it over.
			if((!userOnOffense && !turnover) || (userOnOffense && turnover))
			{
				nameHolderP2.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
				playerTxtP2Trans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
				nameHolderP2.position = ballHolderScript.trans.position;
			}
		}
		
		if(userPlayer != null && !playOver && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
		{	
			Vector2 joystickInput = MobileController.instance.GetAnologInput();

			float horizontal = joystickInput.x;
			float vertical = joystickInput.y;
			
			// Before the snap on defense, the A button holds the player still. Moving toward
			// negative z is stopped once the player is within 1.3 units of the line, and a player
			// stopped this way faces 180 degrees.
			if(!playActive && !userOnOffense)
			{
                if (MobileController.instance.AButtonDown())
				{
					//freeze player when a button is pressed on the comp team
					vertical = horizontal = 0;
				}
				
				//freeze on LOS when on def
				if(vertical < 0)
				{
					if(userPlayerScript.trans.position.z < ballOn + 1.3f)
					{
						vertical = 0;
						
						if(horizontal == 0)
						{
							userPlayerScript.trans.eulerAngles = new Vector3(0, 180, 0);
						}
					}
				}
			}

			MovementManagement(horizontal, vertical);

			//check for int during pass
			if((ballState == 2 && passDestination.z > ballOn) || (ballState == 5 && (playType == PlayType.Punt || playType == PlayType.Kickoff)))
			{
				userPlayerScript.CheckForInt();
			}

			//force players on defense to start at LOS
			if(!userOnOffense)
			{
				if(!playActive)
				{
					// Pre-snap defenders are pushed back to at least 0.8 units past the line, so
					// the user cannot line up offside.
					if(userPlayerScript.trans.position.z < ballOn + 0.8f) 
					{
						userPlayerScript.trans.position = new Vector3(userPlayerScript.trans.position.x, 0, ballOn + 0.8f);
					}
				}
				else
				{
					// The controlled defender tackles only while the defense has not taken the
					// ball. After a turnover on offense, the user's players become the tacklers
					// instead.
					if(!turnover)
					{
						userPlayerScript.checkForBeginTackle();
						userPlayerScript.checkForApplyTackle();
					}
				}
			}
			else if(turnover)
			{
				userPlayerScript.checkForBeginTackle();
				userPlayerScript.checkForApplyTackle();
			}
		}
		
		//keep track of time
		if(runClock)
		{
			// Each physics tick adds 0.02 s of game time to clockTimer.
			clockTimer += 0.02f;
			
			int displayTime = gameLength - Mathf.CeilToInt(clockTimer);
			
			// After a play that left the clock running, the clock stops once it has run more than
			// 10 displayed seconds past endOfPlayTimer; a play ending at 200 stops at 189.
			if(!playActive && endOfPlayTimer > displayTime + 10)
			{
				runClock = false;
			}
			
			if(clock.text == "1:00" && !showedOneMinWarn)
			{
				ShowMessage("1:00 WARNING");
				showedOneMinWarn = true;
			}
			
			// displayTime is an int, so division and remainder are whole. For example, clockTimer
			// 65.3 rounds up to 66, leaving 234: 3 minutes and 54 seconds, shown as "3:54". A
			// single-digit second gets a leading zero, as in "2:05".
			float seconds = displayTime % 60;
			//get minutes
			float minutes = (displayTime / 60) % 60;
			
			//secs to string
			string clockText = minutes.ToString() + ":";
			
			if(seconds > 9)
			{
				clockText += seconds.ToString();
			}
			else
			{
				clockText += "0" + seconds.ToString();
			}
			
			clock.text = clockText;
			
			if(minutes <= 0 && seconds <= 0)
			{
				clock.text = "0:00";
			}
		}

		//allow game to start again after delay
        if(playActive)
        {
            // The tick counts below are tied to playTimer: tick 5 announces the pass, tick 50
            // checks for blitzes, and tick 200 calls the QB in the pocket if he still holds the
            // ball behind the line.
            playTimer++;

            if (playTimer == 5 && playType == PlayType.Pass)
            {
                announcerScript.PlayPassPlayStart();
            }

            if (playTimer == 50 && playType == PlayType.Pass)
            {
                checkForBlitzers();
            }

            if (playTimer == 200)
            {
                if (ballHolder != null)
                {
                    if (ballScript.trans.position.z < ballOn)
                    {
                        if (ballHolder == curUserPlayers[5] || ballHolder == curCompPlayers[5])
                        {
                            announcerScript.PlayQbInPocket();
                        }
                    }
                }
            }

            //hand ball off
            if (playType == PlayType.Run)
            {
                // Five ticks before allowThrowAt the handoff animation flag is raised. At
                // allowThrowAt it is dropped and the ball is tossed. Pass and kick plays use -1,
                // so neither tick matches.
                if (playTimer == allowThrowAt - 5)
                {
                    ballHolderAnim.SetBool(hash.handBallBool, true);
                }
                else if (playTimer == allowThrowAt)
                {
                    ballHolderAnim.SetBool(hash.handBallBool, false);

                    handOffBall();
                }
            }

            if (playType == PlayType.FG || playType == PlayType.Punt || playType == PlayType.Kickoff) 
            {
                //kick the ball at the correct point in the kicker's animation
                if (!ballThrown)
                {
                    Animator kickerAnim;

                    if (userOnOffense)
                    {
                        kickerAnim = curUserScriptRef[6].getAnimator();
                    }
                    else
                    {
                        kickerAnim = curCompScriptRef[6].getAnimator();
                    }

                    // The kick launches on the frame the kicker's animation reaches the kick-end
                    // state, so the ball leaves the foot in time with the motion.
                    if (kickerAnim.GetCurrentAnimatorStateInfo(0).nameHash == hash.kickBallEnd)
                    {
                        executeKick();
                    }
                }
            }

            //check ball trajectory - when it's close to the ground, set it as ended.
            if ((ballState == 2 && ballScript.trans.position.y <= 0.35f) || (Mathf.Abs(ballScript.trans.position.x) > 19 || ballScript.trans.position.z > 59))
            {
                // A pass that has dropped to 0.35 or lower, or a ball past 19 units from centre or
                // beyond z 59 in any state, ends the play as incomplete.
                ballScript.PlayBallSound(0);

                if (!runningPat && ballState == 2)
                {
                    announcerScript.PlayIncomplete();
                }

                ballState = 4;
                ballAnim.SetInteger("BallState", ballState);

                endPlay(PlayEndType.Incomplete);
            }
            else if (playType == PlayType.FG && ballThrown)
            {
                //check for field goal end conditions
                if (ballScript.trans.position.z >= 53)
                {
                    ballState = 0;
                    ballAnim.SetInteger("BallState", ballState);

                    if (ballScript.trans.position.x < 1.56f)
                    {
                        if (ballScript.trans.position.x > -1.56f)
                        {
                            if (ballScript.trans.position.y >= 1.6f)
                            {
                                if (runningPat)
                                {
                                    addScore(1);
                                    endPlay(PlayEndType.MadeFG);
                                    ShowMessage("IT'S GOOD");
                                }
                                else
                                {
                                    addScore(3);
                                    endPlay(PlayEndType.MadeFG);
                                    ShowMessage("IT'S GOOD");

                                    announcerScript.PlayMadeFG();

                                    //check for fg ach
                                    if (userOnOffense && PersistentData.pd.difficulty <= 7 && ballOn < 35)
                                    {
                                        AchievementManager.am.EarnAchievement(10);
                                    }
                                }
                            }
                            else
                            {
                                ShowMessage("NO GOOD");

                                announcerScript.PlayMissedFG();

                                endPlay(PlayEndType.Incomplete);
                            }
                        }
                        else
                        {
                            ShowMessage("NO GOOD");

                            announcerScript.PlayMissedFG();

                            endPlay(PlayEndType.Incomplete);
                        }
                    }
                    else
                    {
                        ShowMessage("NO GOOD");

                        announcerScript.PlayMissedFG();

                        endPlay(PlayEndType.Incomplete);
                    }
                }

                //if ball is on the ground, and no FG, set end
                if (ballScript.trans.position.y <= 0.2f)
                {
                    ShowMessage("NO GOOD");

                    ballScript.PlayBallSound(0);
                    ballState = 4;
                    ballAnim.SetInteger("BallState", ballState);

                    endPlay(PlayEndType.Incomplete);
                }
            }
            else
            {
                if ((playType == PlayType.Punt || playType == PlayType.Kickoff) && ballThrown)
                {
                    //check to see if the ball is out of bounds
                    if ((ballHolder == null && Mathf.Abs(ballScript.trans.position.x) > 12.8f) || (ballScript.trans.position.z > 48 && playType == PlayType.Punt))
                    {
                        //kickoffs out of bounds should count as a turnover
                        if (playType == PlayType.Kickoff)
                        {
                            if (Mathf.Abs(ballScript.trans.position.x) > 12.8f)
                            {
                                turnover = true;
                            }
                        }

                        resetCatchTypes();

                        ballAnim.SetInteger("BallState", 6);
                        endPlay(PlayEndType.OOB);

                        ballScript.rigidbd.velocity *= 1.5f;
                    }

                    //check if ball is resting on ground
                    if (ballScript.trans.position.y <= 0.2f)
                    {
                        //check for 5 yard move to see if the ball should go live
                        if (ballScript.trans.position.z - ballOn > 5f)
                        {
                            //reset ignore collisions
                            if (ballState != 6)
                            {
                                for (int i = 0; i < 11; i++)
                                {
                                    Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[i].capCollider, false);
                                    Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[i].capCollider, false);
                                }
                            }

                            resetCatchTypes();

                            landingSpot.GetComponent<Renderer>().enabled = false;

                            //set 6 live
                            ballState = 6;
                            ballAnim.SetInteger("BallState", ballState);
                        }
                    }
                }
                else if (ballState == 6 && playType != PlayType.Punt && playType != PlayType.Kickoff)
                {
                    //fix ball + fumble bug
                    ballScript.trans.position = new Vector3(ballScript.trans.position.x, 0, ballScript.trans.position.z);

                    fumbleTimer++;
                    //end play when no one has ball
                    if (Mathf.Abs(ballScript.trans.position.x) > 12.8)
                    {
                        endPlay(PlayEndType.OOB);
                    }
                }
            }
			
			if(!convergeOnBall && ballHolder != null)
			{
				// When the QB carries the ball past the line, pass coverage ends: the pass circle
				// is hidden, the defense reacts as to a handoff, and the offense becomes blockers.
				// The computer's offense gets blockers only when P2 controls it.
				if(ballScript.trans.position.z > ballOn)
				{
					if(ballHolder == curUserPlayers[5] || ballHolder == curCompPlayers[5]) 
					{					
						passCircle.SetActive(false);
						
						convergeOnBall = true;
						
                        if (userOnOffense)
						{
							for(int i = 0; i < 11; i++)
							{
								curCompScriptRef[i].detectHandoff();
							}
						}
						else
						{
							for(int i = 0; i < 11; i++)
							{
								curUserScriptRef[i].detectHandoff();
							}
						}
						
						announcerScript.PlayQbSccrambling();
						
						ballHolderAnim.SetInteger(hash.stanceInt, 0);
						
                        //enable blockers
                        if (userOnOffense)
                        {
                            enableAllBlockers(curUserScriptRef);
                        }
                        else
                        {
                            //2 player
                            if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                            {
                                enableAllBlockers(curCompScriptRef);
                            }
                        }
					}
				}
			}

            // Between ticks 50 and 200, a non-QB carrier more than 2 units past the line triggers
            // the running call.
            if (playTimer > 50 && playTimer < 200)
            {
                if (playType == PlayType.Run)
                {
                    //announcer calls run
                    if (ballHolder != null)
                    {
                        if (ballHolder != curUserPlayers[5] && ballHolder != curCompPlayers[5])
                        {
                            if (ballHolderScript.trans.position.z > ballOn + 2)
                            {
                                announcerScript.PlayRunningWithBall();
                            }
                        }
                    }
                }
            }
			
            // Both teams' AI runs every fourth tick. Controlled players are skipped, except in
            // CoachMode, where the user's whole team runs AI. The carrier uses runOffenseBH only
            // in the branches that pick it out explicitly.
            if(playTimer % 4 == 0) {
                //AI for both teams
                for (int i = 0; i < 11; i++)
                {
                    if (userOnOffense)
                    {
                        if ((PersistentData.pd.quickMatchType == QuickMatchType.CoachMode || userPlayer != curUserPlayers[i]))
                        {
                            if (ballHolder == null || ballHolder != curUserPlayers[i] || PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
                            {
                                curUserScriptRef[i].runOffense();       
                            }
                            else
                            {
                                curUserScriptRef[i].runOffenseBH();
                            }
                        }

                        // A P2-controlled computer player skips its AI whenever the match type is
                        // SinglePlayer.
                        if (PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer || userPlayerP2 != curCompPlayers[i])
                        {
                            //player 2 controlled player doesn't run AI
                            curCompScriptRef[i].runDefense();
                        }
                    }
                    else
                    {
                        //check to see if player is one of the controlled players
                        if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode || userPlayer != curUserPlayers[i])
                        {
                            curUserScriptRef[i].runDefense();
                        }

                        if (PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer || userPlayerP2 != curCompPlayers[i])
                        {
                            if (ballHolder != null && ballHolder == curCompPlayers[i])
                            {
                                curCompScriptRef[i].runOffenseBH();
                            }
                            else
                            {
                                //comp team has ball
                                curCompScriptRef[i].runOffense();
                            }
                        }
                    }

                } 
			}
			
			if(ballHolder != null)
			{	
				// Each physics tick the ball snaps back to the bone's origin; BallPosition then
				// reapplies the arm or hand offset in Update.
				ballScript.trans.localRotation = Quaternion.identity;
				ballScript.trans.localPosition = Vector3.zero;
				
				// A carrier beyond |x| 12.8 or behind z -4.8 (the back of the end zone, since 4.8
				// units is 10 yards) is out of bounds.
				if(Mathf.Abs(ballHolderScript.trans.position.x) > 12.8f)
				{
                    announcerScript.PlayRunningOOB();
					endPlay(PlayEndType.OOB);
				}
				else if(ballHolderScript.trans.position.z < -4.8f)
				{
					endPlay(PlayEndType.OOB);
				}
				
				//if the ball holder is in or past the endzone, set as touchdown
				if(ballHolderScript.trans.position.z >= 48f && !turnover || ballHolderScript.trans.position.z <= 0 && turnover)
				{
					// Touchdowns are credited to the offense only on ordinary plays, not tries or
					// returns. A passing touchdown also counts for the QB, and the QB's own runs
					// add to no receiver total.
					if(userOnOffense && !turnover && !runningPat)
					{
						if(playType == PlayType.Pass && ballThrown)
						{
							qbTDs++;							
						}

						if(ballHolder != curUserPlayers[5] && ballHolderScript.statsIndex < tds.Length)
						{
							//make sure player isn't qb
							tds[ballHolderScript.statsIndex]++;
						}
					}
					else if(!userOnOffense && !turnover && !runningPat)
					{
						if(playType == PlayType.Pass && ballThrown)
						{
							qbTDsP2++;							
						}

						if(ballHolder != curCompPlayers[5] && ballHolderScript.statsIndex < tds.Length)
						{
							//make sure player isn't qb
							tdsP2[ballHolderScript.statsIndex]++;
						}
					}
					
					// A touchdown returned by the user's team after taking the ball from the
					// computer's offense earns this achievement at difficulty 4 or lower.
					if(!userOnOffense && ballHolderScript.trans.position.z <= 0 && turnover) //turnover check
					{
						if(PersistentData.pd.difficulty <= 4)
						{
							AchievementManager.am.EarnAchievement(11);
						}
					}
					
					
					if(!runningPat)
					{
						ShowMessage("TOUCHDOWN");
						announcerScript.PlayTouchdown();
					}
					else
					{
						ShowMessage("2PT GOOD");
					}
					
					endPlay(PlayEndType.Touchdown);
					
					//cheer
                    if (soundOn && userIsHomeTeam)
                    {
                        if (userOnOffense || (!userOnOffense && turnover))
                        {
                            qbAudioScript.playCrowdCheer();
                        }
                    }
					else if(soundOn && !userIsHomeTeam)
					{
						if(!userOnOffense || (userOnOffense && turnover))
						{
							qbAudioScript.playCrowdCheer();
						}
					}
				}
			}
        }
		else if (!checkForEnd)
		{
            afterPlayTimer++;
			//keep names above players after the play
            if (userPlayer != null)
            {
                //positions label above players
                nameHolder.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
                playerTxtTrans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);

                nameHolder.position = userPlayerScript.trans.position;
            }

            if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer && userPlayerP2 != null)
            {
                //positions label above players
                nameHolderP2.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
                playerTxtP2Trans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);

                nameHolderP2.position = userPlayerScriptP2.trans.position;
            }

            //decelerate all players from their play speed 
            for (int i = 0; i < curUserScriptRef.Count; i++)
            {
                Animator currAnimator = curUserScriptRef[i].getAnimator();
                float speedAnim = currAnimator.GetFloat(hash.speedFloat) - 0.05f;
                if (currAnimator.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
                {
                    currAnimator.SetFloat(hash.speedFloat, speedAnim);
                }

                currAnimator = curCompScriptRef[i].getAnimator();
                speedAnim = currAnimator.GetFloat(hash.speedFloat) - 0.05f;
                if (currAnimator.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
                {
                    currAnimator.SetFloat(hash.speedFloat, speedAnim);
                }
            }

            if (afterPlayTimer == 30)
            {
                if (ballHolder != null || playType == PlayType.Punt || playType == PlayType.Kickoff)
                {
                    float previousBallOn = ballOn;
                    // The spot uses forward progress. A carrier who went out of bounds returns to
                    // tempBallPos, the z saved in endPlay. On a normal play the spot is the
                    // further of the ball's z and tempBallPos, and after a turnover the lesser,
                    // since the return runs the other way.
                    if (Mathf.Abs(ballScript.trans.position.x) > 12.8f)
                    {
                        //moved out of bounds, re-set to last position
                        ballOn = tempBallPos;
                    }
                    else if (!turnover)
                    {
                        //normal play - place ball at BH position
                        ballOn = Mathf.Max(ballScript.trans.position.z, tempBallPos);
                    }
                    else
                    {
                        ballOn = Mathf.Min(ballScript.trans.position.z, tempBallPos);
                    }

                    //count stats for user
                    if (!turnover && !fumbleOcc)
                    {
                        if (playType == PlayType.Run || playType == PlayType.Pass)
                        {
                            float gainEndZ = ballOn;

                            if (playEndType == PlayEndType.Touchdown)
                            {
                                gainEndZ = 48f;
                            }

                            // Yards are the spot change scaled by 50 over 24. From 16.8 to 21.6
                            // gives 4.8 / 24 × 50 = 10 yards. A touchdown counts to z 48.
                            int playYards = Mathf.RoundToInt((gainEndZ - previousBallOn) / 24f * 50f);

                            if (playYards > 35)
                            {
                                announcerScript.PlayPlayOverAfterLongGain();
                            }

                            // Runs by the QB add to team rushing but not to any player's stats.
                            // Only completed passes add passing yards.
                            if (playType == PlayType.Run && ballHolderScript.position != "QB")
                            {
                                if (userOnOffense)
                                {
                                    uRushYards += playYards;

                                    if (ballHolderScript.statsIndex < rushYards.Length)
                                    {
                                        //make sure player isn't qb
                                        rushYards[ballHolderScript.statsIndex] += playYards;
                                    }

                                    // A single run of 50 or more yards (at difficulty 7 or lower),
                                    // more than 200 team rushing yards, or more than 500 total
                                    // yards each earns an achievement.
                                    if (playYards >= 50 && PersistentData.pd.difficulty <= 7)
                                    {
                                        AchievementManager.am.EarnAchievement(8);
                                    }

                                    if (uRushYards > 200)
                                    {
                                        AchievementManager.am.EarnAchievement(3);
                                    }

                                    if (uRushYards + uPassYards > 500)
                                    {
                                        AchievementManager.am.EarnAchievement(5);
                                    }
                                }
                                else
                                {
                                    cRushYards += playYards;

                                    if (ballHolderScript.statsIndex < rushYardsP2.Length)
                                    {
                                        //make sure player isn't qb
                                        rushYardsP2[ballHolderScript.statsIndex] += playYards;
                                    }
                                }
                            }
                            else if (playType == PlayType.Pass && ballHolder != null && ballThrown)
                            {
                                if (userOnOffense)
                                {
                                    uPassYards += playYards;

                                    if (ballHolderScript.statsIndex < recYards.Length)
                                    {
                                        //make sure player isn't qb
                                        recYards[ballHolderScript.statsIndex] += playYards;
                                    }

                                    if (playYards >= 75 && PersistentData.pd.difficulty <= 7)
                                    {
                                        AchievementManager.am.EarnAchievement(7);
                                    }

                                    if (uPassYards > 400)
                                    {
                                        AchievementManager.am.EarnAchievement(4);
                                    }

                                    if (uRushYards + uPassYards > 500)
                                    {
                                        AchievementManager.am.EarnAchievement(5);
                                    }
                                }
                                else
                                {
                                    cPassYards += playYards;

                                    if (ballHolderScript.statsIndex < recYardsP2.Length)
                                    {
                                        //make sure player isn't qb
                                        recYardsP2[ballHolderScript.statsIndex] += playYards;
                                    }
                                }
                            }
                        }
                    }

                    //set hash and on down markers
                    if (ballScript.trans.position.x < -1.7f)
                    {
                        // The next snap is clamped to the hash marks at ±1.7, or stays where the
                        // ball lies if it is between them.
                        ballOnHash = -1.70f;
                    }
                    else if (ballScript.trans.position.x > 1.7f)
                    {
                        ballOnHash = 1.70f;
                    }
                    else
                    {
                        ballOnHash = ballScript.trans.position.x;
                    }

                    //check if ball went into end zone
                    if (ballOn > 48f)
                    {
                        if (playType == PlayType.Punt || playType == PlayType.Kickoff || turnover)
                        {
                            ballOn = 38.4f;
                        }
                        else
                        {
                            ShowMessage("TOUCHDOWN");
                            playEndType = PlayEndType.Touchdown;
                        }
                    }
                    else if (ballOn < 0 && turnover)
                    {
                        ShowMessage("TOUCHDOWN");
                        playEndType = PlayEndType.Touchdown;
                    }
                }
            }


            // Cleanup waits while the halftime screen is open, so the next plays are not offered
            // over it.
            if (afterPlayTimer == 115 && !hudScript.halftimeBG.activeInHierarchy)
			{
				cleanUpPlay();
			}
			
			//keep ball on tee on kickoffs
			if(ballOnTee)
			{
				// Between plays on a kickoff, the ball is held on the tee each tick with zero
				// velocity, so physics cannot knock it off.
				ballScript.trans.position = new Vector3(-0.2f, 0.1485f, ballOn - 0.197f);
				
				ballScript.trans.eulerAngles = new Vector3(70, 0, 0);
				ballScript.rigidbd.velocity = Vector3.zero;
				ballScript.rigidbd.angularVelocity = Vector3.zero;
			}
		}
	}

    /// <summary>
    /// Counts defenders with defType 3. More than five of them triggers the announcer's blitz call.
    /// </summary>
    void checkForBlitzers()
    {
        int blitzerCount = 0;
        if (userOnOffense)
        {
            for (int i = 0; i < 11; i++)
            {
                if (curCompScriptRef[i].defType == 3)
                {
                    blitzerCount++;
                }
            }

            if (blitzerCount > 5)
            {
                announcerScript.PlayBlitz();
                
            }
        }
        else
        {
            for (int i = 0; i < 11; i++)
            {
                if (curUserScriptRef[i].defType == 3)
                {
                    blitzerCount++;
                }
            }

            if (blitzerCount > 5)
            {
                announcerScript.PlayBlitz();
                
            }
        }
        
    }

    /// <summary>
    /// Restores ball collisions with all 22 players. setupPlay then ignores selected ones again,
    /// and kicks use it so anyone can touch the ball.
    /// </summary>
    public void resetIgnoreCollision()
    {
        for (int i = 0; i < 11; i++)
        {
            Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[i].capCollider, false);
            Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[i].capCollider, false);
        }
    }
	
	/// <summary>
	/// Places the tee and ball just behind ballOn and freezes the ball's physics. While ballOnTee
	/// is set, FixedUpdate keeps repeating the placement between plays.
	/// </summary>
	public void setBallOnTee()
	{
		//ball on tee
		ballOnTee = true;
		tee.SetActive(true);
		tee.transform.position = new Vector3(-0.2f, 0, ballOn - 0.145f);
		
		ballScript.trans.position = new Vector3(-0.2f, 0.1485f, ballOn - 0.197f);
		ballScript.trans.eulerAngles = new Vector3(70, 0, 0);
		ballScript.rigidbd.velocity = Vector3.zero;
		ballScript.rigidbd.angularVelocity = Vector3.zero;
	}
	
	/// <summary>
	/// amt is credited to the team on offense. A safety is passed as -2 and gives 2 to the other
	/// team. Outside the SinglePlayer match type, the scoring change also adjusts difficulty.
	/// </summary>
	private void addScore(int amt)
	{
		//-2 is a safety for the other team
		if(userOnOffense)
		{
			if(amt == -2)
			{
				compScore+=2;
				lblCompScore.text = compScore.ToString();
			}
			else
			{
				userScore+= amt;
				lblUserScore.text = userScore.ToString();
			}
		}
		else
		{
			if(amt == -2)
			{
				userScore+=2;
				lblUserScore.text = userScore.ToString();
			}
			else
			{
				compScore+= amt;
				lblCompScore.text = compScore.ToString();
			}
		}

        //check difficulty and set accordingly before kickoff
        if (PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
        {
            //if difficulty has been changed by computer, reset after the trailing team takes the lead
            if (dynamicDif > 0 && userScore > compScore)
            {
                difficulty -= dynamicDif;
                dynamicDif = 0;

                print("User came back - setting DDA back to 0. Difficulty is now: " + difficulty);
            }
            else if (difficulty > 1 && dynamicDif < 0 && compScore > userScore)
            {
                difficulty -= dynamicDif;
                dynamicDif = 0;

                print("Comp came back - setting DDA back to 0. Difficulty is now: " + difficulty);
            }

            // After a score of more than 2 points, difficulty moves by 1 when the scorer leads by
            // more than 7, at most 5 steps each way. For example, a computer touchdown to lead
            // 14-0 raises difficulty 4 to 5, and a later user lead returns it to 4.
            if (amt > 2 && difficulty >= 1)
            {
                if (!userOnOffense)
                {
                    if (compScore > userScore + 7 && dynamicDif < 5)
                    {
                        dynamicDif++;
                        difficulty++;

                        print("User needs help. Difficulty is now: " + difficulty);
                    }
                }
                else
                {
                    if (userScore > compScore + 7 && dynamicDif > -5)
                    {
                        dynamicDif--;
                        difficulty--;

                        print("Comp needs help. Difficulty is now: " + difficulty);
                    }
                }
            }
        }
	}

	/// <summary>
	/// Chooses the computer's defense. It predicts run or pass from the user's play history,
	/// buckets the down distance, then picks a random play from the chosen section.
	/// </summary>
	short[][] getDefPlay()
	{
		short[][][] defPlaySection;
		
		// Field units: 2.4 is about 5 yards and 4.9 about 10.
		float distToFirst = firstDown - ballOn;
		
		// Consecutive plays weigh ten times as much as totals. Two straight runs out of 5 total
		// runs, against 3 passes, give 25 against 3, which predicts a run.
		int runs = conseqRunPlays*10 + totalRunPlays;
		int passes = conseqPassPlays*10 + totalPassPlays;
		
		bool run;
		
		if(runs > passes)
		{
			// The predicted side is defended 3 times in 4; Random.Range with int bounds excludes
			// 4.
			int rand = UnityEngine.Random.Range(0, 4);
			
			if(rand == 0)
			{
				run = false;
			}
			else
			{
				run = true;
			}
		}
		else
		{
			int rand = UnityEngine.Random.Range(0, 4);
			
			if(rand == 0)
			{
				run = true;
			}
			else
			{
				run = false;
			}
		}
		
		// bucketRoll only picks a bucket. In the 1 to 4.9 distance
		// range, for example, 0 gives short, 1 gives long and 2 to 5 give mid defenses.
		int bucketRoll = UnityEngine.Random.Range(0, 6);

        // Under 1 unit to go, or inside z 45 near the goal line, goal-line defense is chosen 4
        // times in 6.
        if (distToFirst < 1 || ballOn >= 45)
        {
            //get defensive plays
            if (bucketRoll <= 1)
            {
                if (run)
                {
                    defPlaySection = plays.def_shortRun;
                }
                else
                {
                    //pass
                    defPlaySection = plays.def_shortPass;
                }
            }
            else
            {
                defPlaySection = plays.def_goal;
            }
        }
        else if (distToFirst < 2.4f)
		{
			if(bucketRoll == 0)
			{
				defPlaySection = plays.def_goal;
			}
			else if(bucketRoll == 1)
			{
				if(run)
				{
					defPlaySection = plays.def_midRun;
				}
				else
				{
					//pass
					defPlaySection = plays.def_midPass;
				}
			}
			else
			{
				if(run)
				{
					defPlaySection = plays.def_shortRun;
				}
				else
				{
					//pass
					defPlaySection = plays.def_shortPass;
				}
			}
		}
		else if(distToFirst < 4.9f)
		{
			if(bucketRoll == 0)
			{
				if(run)
				{
					defPlaySection = plays.def_shortRun;
				}
				else
				{
					//pass
					defPlaySection = plays.def_shortPass;
				}
			}
			else if(bucketRoll == 1)
			{
				defPlaySection = plays.def_long;
			}
			else
			{
				if(run)
				{
					defPlaySection = plays.def_midRun;
				}
				else
				{
					//pass
					defPlaySection = plays.def_midPass;
				}
			}
		}
		else if(distToFirst < 12)
		{
			if(bucketRoll == 0)
			{
				if(run)
				{
					defPlaySection = plays.def_midRun;
				}
				else
				{
					//pass
					defPlaySection = plays.def_midPass;
				}
			}
			else if(bucketRoll == 1)
			{
				defPlaySection = plays.def_prevent;
			}
			else
			{
				defPlaySection = plays.def_long;
			}
		}
		else
		{
			if(bucketRoll == 0)
			{
				defPlaySection = plays.def_long;
			}
			else
			{
				defPlaySection = plays.def_prevent;
			}
		}
		
		// The section itself is picked uniformly.
		int ranPlay = UnityEngine.Random.Range(0, defPlaySection.Length);
			
		return defPlaySection[ranPlay];
	}
	
	/// <summary>
	/// Chooses the computer's offense. It first makes the try and fourth-down decisions, then
	/// weights run or pass by its own history and buckets the distance as getDefPlay does.
	/// </summary>
	short[][] getOffPlay()
	{
		// userDif is the user's lead. The computer has the ball here, so a positive value means
		// the computer trails.
		int userDif = userScore - compScore;

        int secondsLeft = gameLength - Mathf.CeilToInt(clockTimer);
        // Integer division makes minutes whole: 119 seconds left gives 1.
        float minutes = (secondsLeft / 60) % 60;
		
		if(runningPat)
		{
			//check for 2pt conditions first
			bool goForTwo = false;
			
			// On a try, the computer goes for two when trailing by 2 or 9, or by 5, 12 or 13 in
			// the last two minutes of the second half; otherwise it kicks.
			if(userDif == 2 || userDif == 9)
			{
				goForTwo = true;
			}
			else if(quarter == 2 && minutes < 2)
			{
				if(userDif == 5 || userDif == 12 || userDif == 13)
				{
					goForTwo = true;
				}
			}
			
			if(!goForTwo)
			{
				return plays.spc_fieldGoal;
			}
		}
		else if(down == 4) 
		{			
			// On fourth down it goes for it only when trailing by more than 3 in the last two
			// minutes of the second half. Otherwise it kicks a field goal past z 26 (about the
			// opponent's 46) or punts.
			if(quarter == 2 && userDif > 3 && minutes < 2)
			{
				//go for it - play normal off
			}
			else
			{
				if(ballOn > 26)
				{
					//fg condition
					return plays.spc_fieldGoal;
				}
				else
				{
					//punt condition
					return plays.spc_punt;
				}
			}
		}

        short[][][] offPlaysSection;
		
		float distToFirst = firstDown - ballOn;
		
		int runs = compConseqRunPlays*10 + compTotalRunPlays;
		// Passes weigh 15 per consecutive pass, plus 5 added below. With no runs and one pass,
		// passes are 21 against 0 runs.
		int passes = compConseqPassPlays*15 + compTotalPassPlays;

        passes += 5;

		bool run;
		
		// Heavier recent passing leads to a run 3 times in 4, so the computer mixes its calls.
		if(passes > runs)
		{
			int rand = UnityEngine.Random.Range(0, 4);
			
			if(rand == 0)
			{
				run = false;
			}
			else
			{
				run = true;
			}
		}
		else
		{
			int rand = UnityEngine.Random.Range(0, 4);
			
			if(rand == 0)
			{
				run = true;
			}
			else
			{
				run = false;
			}
		}

		int bucketRoll = UnityEngine.Random.Range(0, 6);

        // Long plays are forced when the computer trails by more than 14, or trails at all in the
        // last two minutes of the second half.
        if (userDif > 14 || (userDif > 0 && quarter == 2 && minutes < 2))
        {
            offPlaysSection = plays.off_long;
        }
		else if(distToFirst < 1 || ballOn >= 45)
		{
			//get offensive plays
			if(bucketRoll <= 1)
			{				
				if(run)
				{
					offPlaysSection = plays.off_shortRun;
				}
				else
				{
					//pass
					offPlaysSection = plays.off_shortPass;
				}
			}
			else
			{
				offPlaysSection = plays.off_goal;
			}
		}
		else if(distToFirst < 2.4f)
		{
			if(bucketRoll == 0)
			{
				offPlaysSection = plays.off_goal;
			}
			else if(bucketRoll == 1)
			{
				if(run)
				{
					offPlaysSection = plays.off_midRun;
				}
				else
				{
					//pass
					offPlaysSection = plays.off_midPass;
				}
			}
			else
			{
				if(run)
				{
					offPlaysSection = plays.off_shortRun;
				}
				else
				{
					//pass
					offPlaysSection = plays.off_shortPass;
				}
			}
		}
		else if(distToFirst < 4.9f)
		{
			if(bucketRoll == 0)
			{
				if(run)
				{
					offPlaysSection = plays.off_shortRun;
				}
				else
				{
					//pass
					offPlaysSection = plays.off_shortPass;
				}
			}
			else if(bucketRoll == 1)
			{
				offPlaysSection = plays.off_long;
			}
			else
			{
				if(run)
				{
					offPlaysSection = plays.off_midRun;
				}
				else
				{
					//pass
					offPlaysSection = plays.off_midPass;
				}
			}
		}
		else if(distToFirst < 12)
		{
			if(bucketRoll == 0)
			{
				if(run)
				{
					offPlaysSection = plays.off_midRun;
				}
				else
				{
					//pass
					offPlaysSection = plays.off_midPass;
				}
			}
			else if(bucketRoll == 1)
			{
				offPlaysSection = plays.off_bomb;
			}
			else
			{
				offPlaysSection = plays.off_long;
			}
		}
		else
		{
			if(bucketRoll == 0)
			{
				offPlaysSection = plays.off_long;
			}
			else
			{
				offPlaysSection = plays.off_bomb;
			}
		}
		int ranPlay = UnityEngine.Random.Range(0, offPlaysSection.Length);
		
		return offPlaysSection[ranPlay];
	}
	
	/// <summary>
	/// Turns the two chosen plays into a formation on the field. It announces special teams, picks
	/// the computer's kick counterparts, places and skins both teams, gives each player its
	/// assignment, sets playType and play counters, and decides which players ignore ball
	/// collisions. An audible keeps everyone where they stand and only reassigns routes.
	/// </summary>
	void setupPlay(short[][] play, short[][] defPlay, bool flip, bool audible)
	{
		//make sure timeouts are refreshed
		timeoutCalled = false;
		timeoutCalledP2 = false;
		fumbleOcc = false;
		onsideKick = false;

        forceQBScamble = false;
		
		// Special-teams plays are recognised by reference equality with the arrays in plays.
		if(play == plays.spc_fieldGoal)
		{
            if (!runningPat)
            {
                announcerScript.PlayFgSelection();
            }
		}
		else if(play == plays.spc_punt || play == plays.spc_puntProtect)
		{
            announcerScript.PlayPuntSelection();

			kickScript.setNormalKickAngle();
		}
		else if(play == plays.spc_kickoffMid || play == plays.spc_kickoffRight || play == plays.spc_onsideKick)
		{
            if (play == plays.spc_onsideKick)
            {
                onsideKick = true;
                defPlay = plays.dspc_kickRetOnside;

                kickScript.setOnsideKickAngle();
            }
            else
            {
                announcerScript.PlayKickoffSelection();

                onsideKick = false;
                kickScript.setNormalKickAngle();
            }
			
		}
		else if(runningPat)
		{
            // A try run from scrimmage starts at z 47, one unit (about 2 yards) from the goal. A
            // kicked try stays at 40.8.
            announcerScript.PlayTwoPointConSel();

			ballOn = 47.0f;
			ballScript.trans.position = new Vector3(ballOnHash + 0.1f, 0, ballOn);
		}

        // Outside the SinglePlayer match type, the computer's side of a kick is chosen here: block
        // units against the user's field goals and punts, a return or the onside unit against
        // kickoffs.
        if (PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
        {
            //AI chooses def for special teams plays
            if (userOnOffense)
            {
                if (play == plays.spc_fieldGoal)
                {
                    defPlay = plays.dspc_fgBlock;
                }
                else if (play == plays.spc_punt || play == plays.spc_puntProtect)
                {
                    defPlay = plays.dspc_puntBlock;
                }
                else if (play == plays.spc_kickoffMid || play == plays.spc_kickoffRight)
                {
                    //choose a kickoff return play
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        defPlay = plays.dspc_kickRetMid;
                    }
                    else
                    {
                        defPlay = plays.dspc_kickRetRight;
                    }
                }
                else if (play == plays.spc_onsideKick)
                {
                    defPlay = plays.dspc_kickRetOnside;
                }
            }
            else
            {
                //user chose a kick return - AI chooses the kickoff
                if (defPlay == plays.dspc_kickRetLeft || defPlay == plays.dspc_kickRetMid || defPlay == plays.dspc_kickRetRight)
                {
                    // When the computer kicks off, trailing, in the last minute of the second
                    // half, it tries an onside kick.
                    int user_dif = userScore - compScore;
                    int secondsLeft = gameLength - Mathf.CeilToInt(clockTimer);
                    float minutes = (secondsLeft / 60) % 60;

                    onsideKick = false;

                    if (user_dif > 0 && quarter == 2 && minutes < 1)
                    {
                        play = plays.spc_onsideKick;
                        onsideKick = true;
                    }
                    else if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        announcerScript.PlayKickoffSelection();

                        play = plays.spc_kickoffMid;
                    }
                    else
                    {
                        announcerScript.PlayKickoffSelection();

                        play = plays.spc_kickoffRight;
                    }
                }
            }
        }

        //activate fgUprights once ball is at endzone +1
        if (ballOn < 4)
        {
            fgNets.GetComponent<Renderer>().enabled = false;
            fgUprights.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            fgNets.GetComponent<Renderer>().enabled = true;
            fgUprights.GetComponent<Renderer>().enabled = true;
        }
		
		
		// Formation tables use row 0 for the roster id, rows 1 and 2 for x and z offsets in half
		// units, and row 3 for per-player play info. Offense is indexed by header entry 4, defense
		// by the defensive play's first entry and header entry 3.
		short[,] usedforms, oppforms;
		
		if(userOnOffense)
		{
			usedforms = plays.offensiveFormations[play[0][4]];
			oppforms = plays.defensiveFormations[defPlay[0][0], play[0][3]];
		}
		else
		{
			oppforms = plays.offensiveFormations[play[0][4]];
			usedforms = plays.defensiveFormations[defPlay[0][0], play[0][3]];
		}
		
		
		int xChange = 1;
		// Flipping mirrors every x offset and route by multiplying by -1.
		if(flip)
		{
			xChange = -1;
		 }
		
		if(!audible)
		{
			lineOfScrimmage.transform.position = new Vector3(0, 0.01f, ballOn); //change LOS marker
			
			playTimer = 0;
			
			deactivatePlayers(); 
		}
		else
		{
			if(soundOn == true)
			{
				qbAudioScript.playAudibleClip();
			}
		}
		
		for(int i = 0; i < 11; i++)
		{
			int getId = usedforms[0, i];
			
			// Between plays, texture and attributes are loaded per roster id. Skin colour above 3
			// uses the black texture set, and the away team uses the alternate textures.
			if(!audible)
			{
				if(userTeamAtt.skinColor[getId] > 3)
				{
					if(userIsHomeTeam)
					{
                        curUserScriptRef[i].rend.material.mainTexture = blackTexture;
					}
					else
					{
                        curUserScriptRef[i].rend.material.mainTexture = altBlackTexture;
					}
				}
				else
				{
					if(userIsHomeTeam)
					{
                        curUserScriptRef[i].rend.material.mainTexture = whiteTexture;
					}
					else
					{
                        curUserScriptRef[i].rend.material.mainTexture = altWhiteTexture;
					}
				}
				
				userTeamAtt.TransferAttributes(getId, curUserScriptRef[i]);
				
				curUserPlayers[i].SetActive(true);

                if (userOnOffense)
                {
                    // Offense stands 0.3 behind its offsets: a z offset of -2 places a player at
                    // ballOn - 1.3. Offense faces +z.
                    curUserScriptRef[i].trans.position = new Vector3(usedforms[1, i] * 0.5f * xChange + ballOnHash, 0, usedforms[2, i] * 0.5f + ballOn - 0.3f);
                    curUserScriptRef[i].trans.eulerAngles = Vector3.zero;
                }
                else
                {
                    // Defense stands 0.3 past the line and faces 180 degrees. Its depth is capped
                    // at z 52.5, so deep returners stay inside the field on short kicks.
                    curUserScriptRef[i].trans.position = new Vector3(usedforms[1, i] * 0.5f * xChange + ballOnHash, 0, Mathf.Min(usedforms[2, i] * 0.5f + ballOn + 0.3f, 52.5f));
                    curUserScriptRef[i].trans.eulerAngles = new Vector3 (0, 180, 0);
                }
            }
		}
		
		
		for(int i = 0; i < 11; i++)
		{
			int getId = oppforms[0, i];
			
			if(!audible)
			{
				if(compTeamAtt.skinColor[getId] > 3)
				{
					if(!userIsHomeTeam)
					{
						curCompScriptRef[i].rend.material.mainTexture = blackTexture;
					}
					else
					{
						curCompScriptRef[i].rend.material.mainTexture = altBlackTexture;
					}
				}
				else
				{
					if(!userIsHomeTeam)
					{
						curCompScriptRef[i].rend.material.mainTexture = whiteTexture;
					}
					else
					{
						curCompScriptRef[i].rend.material.mainTexture = altWhiteTexture;
					}
				}
				
				compTeamAtt.TransferAttributes(getId, curCompScriptRef[i]);
				
				curCompPlayers[i].SetActive(true);
				
				if(!userOnOffense)
				{
					curCompScriptRef[i].trans.position = new Vector3(oppforms[1, i] * 0.5f * xChange + ballOnHash, 0, oppforms[2, i] * 0.5f + ballOn - 0.3f);
					curCompScriptRef[i].trans.eulerAngles = Vector3.zero;
				}
				else
				{
					curCompScriptRef[i].trans.position = new Vector3(oppforms[1, i] * 0.5f * xChange + ballOnHash, 0, Mathf.Min(oppforms[2, i] * 0.5f + ballOn + 0.3f, 52.5f));
					curCompScriptRef[i].trans.eulerAngles = new Vector3(0, 180, 0);
				}
			}
		}
		
		//set all player routes, lines, and assignments based on formation data
		for(int i = 0; i < 11; i++)
		{
			if(userOnOffense)
			{
				// Play rows 1 to 11 give each slot's assignment. Both teams receive the offense's
				// play type through setPlayInfo.
				curUserScriptRef[i].setupOffPlay(play[i+1], xChange);
				curCompScriptRef[i].setupDefPlay(defPlay[i+1], xChange);
			}
			else
			{
				curCompScriptRef[i].setupOffPlay(play[i+1], xChange);
				curUserScriptRef[i].setupDefPlay(defPlay[i+1], xChange);
			}
			
			curUserScriptRef[i].setPlayInfo(usedforms[3, i], play[0][0]);

			curCompScriptRef[i].setPlayInfo(oppforms[3, i], play[0][0]);
		}
		
		passCircle.SetActive(false);
		
		// Header entry 0 is the play type: 1 run, 2 pass, 3 field goal, 4 punt, 5 kickoff. Each
		// type updates the matching run or pass streak counters.
		if(play[0][0] == 1)
		{
			//run play
			playType = PlayType.Run;
			
			if(userOnOffense)
			{
				conseqRunPlays++;
				conseqPassPlays = 0;
				totalRunPlays++;
				// Header entry 2 names the handoff target slot, and entry 1 the tick of the
				// handoff.
				handOffTargetIndex = play[0][2];
				handOffTarget = curUserPlayers[handOffTargetIndex];
			}
			else
			{
				compConseqRunPlays++;
				compConseqPassPlays = 0;
				compTotalRunPlays++;
				handOffTargetIndex = play[0][2];
				handOffTarget = curCompPlayers[handOffTargetIndex];
			}
			
			//how long qb has to hold ball
			allowThrowAt = play[0][1];
		}
		else if(play[0][0] == 2)
		{
			//pass play
			
			playType = PlayType.Pass;
			//qb can hold on to ball
			allowThrowAt = -1;
			
			if(userOnOffense)
			{
				conseqRunPlays = 0;
				conseqPassPlays++;
				totalPassPlays++;
			}
			else
			{
				compConseqRunPlays = 0;
				compConseqPassPlays++;
				compTotalPassPlays++;
			}
		}
		else if(play[0][0] == 3)
		{
			//field goal
			
			//set holder and kicker to proper direction
			if(userOnOffense)
			{
				// For a field goal, the holder (slot 5) and kicker (slot 6) are angled 45 degrees
				// apart, and the holder stands 0.2 right of slot 2.
				curUserScriptRef[5].trans.eulerAngles = new Vector3(0, -45, 0);
				curUserScriptRef[6].trans.eulerAngles = new Vector3(0, 45, 0);
				curUserScriptRef[5].trans.position = new Vector3(curUserScriptRef[2].trans.position.x+0.2f, 0, curUserScriptRef[5].trans.position.z); 
				
				//only activate kick meter when on offense
				if(PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
				{
					// The kick meter's aim speed comes from the kicker's accuracy. It is activated
					// only for a human kicker.
					kickScript.setAimSpeed(curUserScriptRef[6].getKickingAccuracy());
					kickScript.activate();
				}
			}
			else
			{
				curCompScriptRef[5].trans.eulerAngles = new Vector3(0, -45, 0);
				curCompScriptRef[6].trans.eulerAngles = new Vector3(0, 45, 0);
				curCompScriptRef[5].trans.position = new Vector3(curCompScriptRef[2].trans.position.x+0.2f, 0, curCompScriptRef[5].trans.position.z); 
				
				//activate kick meter for player 2
				if(PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
				{
					kickScript.setAimSpeed(curCompScriptRef[6].getKickingAccuracy());
					kickScript.activate();
				}
			}
			
			kickScript.setNormalKickAngle();
			playType = PlayType.FG;
			//don't allow throws
			allowThrowAt = -1;
		}
		else if(play[0][0] == 4)
		{
			//punt
			
			if(userOnOffense)
			{
				//keep kicker in the field
				if(curUserScriptRef[6].trans.position.z < -4.5f)
				{
					curUserScriptRef[6].trans.position = new Vector3(ballOnHash, 0, -4.5f);
				}
			}
			else
			{
				//keep kicker in the field
				if(curCompScriptRef[6].trans.position.z < -4.5f)
				{
					curCompScriptRef[6].trans.position = new Vector3(ballOnHash, 0, -4.5f);
				}
			}
			
			if(userOnOffense)
			{
				// The deep returner is held to z 43 or placed at z 52 when the line is already
				// past 43, keeping him behind the ball.
				if(curCompScriptRef[9].trans.position.z > 43)
				{
					if(ballOn > 43)
					{
						//place the returner behind ball
						curCompScriptRef[9].trans.position = new Vector3(ballOnHash, 0, 52);
					}
					else
					{
						curCompScriptRef[9].trans.position = new Vector3(ballOnHash, 0, 43);
					}
				}
			}
			else
			{
                if (curUserScriptRef[9].trans.position.z > 43)
                {
                    curUserScriptRef[9].trans.position = new Vector3(ballOnHash, 0, 43);
                }
            }
			
			if(userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
			{
				kickScript.setAimSpeed(curUserScriptRef[6].getKickingAccuracy());
				kickScript.activate();
			}
			else if(PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
			{
				kickScript.setAimSpeed(curCompScriptRef[6].getKickingAccuracy());
				kickScript.activate();
			}
			
			kickScript.setNormalKickAngle();
			playType = PlayType.Punt;
			//don't allow throws
			allowThrowAt = -1;
		}
		else if(play[0][0] == 5)
		{
			//kickoff

            //hide yard lines
            firstDownLine.GetComponent<Renderer>().enabled = false;
			lineOfScrimmage.GetComponent<Renderer>().enabled = false;
			
			setBallOnTee();
			playType = PlayType.Kickoff;
			
			if(userOnOffense)
			{
				curUserScriptRef[6].trans.eulerAngles = new Vector3(0, 30, 0);
			}
			else
			{
				curCompScriptRef[6].trans.eulerAngles = new Vector3(0, 30, 0);
			}

            if (userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
            {
                kickScript.setAimSpeed(curUserScriptRef[6].getKickingAccuracy());
                kickScript.activate();
            }
            else if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
            {
                kickScript.setAimSpeed(curCompScriptRef[6].getKickingAccuracy());
                kickScript.activate();
            }

            allowThrowAt = -1;
		}

        if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
        {
            //instructions
            if (userOnOffense && shownIns1 == false)
            {
                //on the user's first run of the game, there will be instructions on how to play
                NGUITools.SetActive(hudScript.ins1, true);
                TweenPosition.Begin(hudScript.ins1, 0.75f, new Vector3(0, 300, 0));
                shownIns1 = true;
            }
            else if (playType == PlayType.Pass && shownIns2 == false && userOnOffense)
            {
                NGUITools.SetActive(hudScript.ins2, true);
                TweenPosition.Begin(hudScript.ins2, 0.75f, new Vector3(0, 325, 0));
                shownIns2 = true;
            }
        }
		
        // Per-play ball and throw state is reset after positioning, so nothing from the last play
        // leaks into the snap.
        allowSnap = true;
        mouseDown = false; 
		
		ballThrown = false;
		turnover = false;
		throwStarted = false;
		ballState = 0;
		ballAnim.SetInteger("BallState", ballState);

		playTimer = 0;
		convergeOnBall = false;
		
		playOver = false;
		
		passDestination = new Vector3();
		
		// All ball collisions are restored first, then the offense's own players ignore the ball,
		// so a snap or toss does not bounce off linemen.
		resetIgnoreCollision();

		//ignore collision between the ball and players (so it doesn't prematurely make contact after the snap)
		if(userOnOffense)
		{
			// For runs and passes, the QB lines up 0.1 right of slot 2.
			if(play[0][0] < 3)
			{
				curUserScriptRef[5].trans.position = new Vector3(curUserScriptRef[2].trans.position.x + 0.1f, 0, curUserScriptRef[5].trans.position.z);
			}

			// On passes only slots 0 to 4 ignore the ball, so receivers 6 to 10 can still catch
			// it. The runner, the punter and the QB are restored afterwards so they can take the
			// ball.
			for(int i = 0; i < 11; i++)
			{
				Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[i].capCollider);
				if(i == 4 && playType == PlayType.Pass) {break;}
			}
			
			if(playType == PlayType.Run)
			{
				Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[handOffTargetIndex].capCollider, false);
			}
			else if(playType == PlayType.Punt)
			{
				Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[6].capCollider, false);
			}
			
			Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[5].capCollider, false);
		}
		else
		{
			if(play[0][0] < 3)
			{
				curCompScriptRef[5].trans.position = new Vector3(curCompScriptRef[2].trans.position.x + 0.1f, 0, curCompScriptRef[5].trans.position.z);
			}

			for(int i = 0; i < 11; i++)
			{
				Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[i].capCollider);
				if(i == 4 && playType == PlayType.Pass) {break;}
			}
			
			if(playType == PlayType.Run)
			{
				Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[handOffTargetIndex].capCollider, false);
			}
			else if(playType == PlayType.Punt)
			{
				Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[6].capCollider, false);
			}
			
			Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[5].capCollider, false);
		}
		
		if(userOnOffense)
		{
            if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
            {
                // On offense the user's opponent in the SinglePlayer match type is given a
                // defender, except on kickoffs. In CoachMode the computer snaps the ball itself.
                if (playType == PlayType.Kickoff)
                {
                    setUserPlayerP2(-1);
                }
                else
                {
                    setUserPlayerP2(savedCompPlayer);
                }
            }
            else if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode && !audible)
            {
                StartCoroutine("AI_SnapBall");
            }

        }
		else
		{
            // On defense no player is controlled during kickoffs or in CoachMode. Outside the
            // SinglePlayer match type the computer offense schedules its own snap.
            if (playType == PlayType.Kickoff || PersistentData.pd.quickMatchType == QuickMatchType.CoachMode)
            {
                setUserPlayer(-1);
            }
            else
            {
                setUserPlayer(savedUserPlayer);
            }
            
            if (audible == false && PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
            {
                StartCoroutine("AI_SnapBall");
            }
		}
	}
	
	/// <summary>
	/// Launches a kick. Power comes from the kicker's rating, averaged with the meter for a human
	/// kicker or with a random roll for the computer. The landing spot is ballOn plus a third of
	/// the power. The returner is put under the ball and the kicking team heads downfield.
	/// </summary>
	void executeKick()
	{
		ballOnTee = false;
		ballState = 5;
		ballAnim.SetInteger("BallState", ballState);
		ballThrown = true;

        List<PlayerAI> kickingTeam;
        if (userOnOffense)
        {
            kickingTeam = curUserScriptRef;

            setUserPlayer(-1);
        }
        else
        {
            kickingTeam = curCompScriptRef;
        }

        // Meter angle is divided by 3 and offset by the hash to give the landing x.
        float kickDir = kickScript.getKickAngle()/3f + ballOnHash;
        float power;

        if (userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
        {
            //player is on offense - use kick meter and skill for kicking strength
            power = kickingTeam[6].getKickingPower();
            kickingTeam[5].getAnimator().SetBool(hash.hasBallBool, false);

            // Human kicks average the rating with the meter's power, so a perfect meter cannot
            // fully cover a weak kicker.
            power = (power + kickScript.getKickPower()) / 2f;
        }
        else
        {
            power = kickingTeam[6].getKickingPower();
            kickingTeam[5].getAnimator().SetBool(hash.hasBallBool, false);

            if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
            {
                power = (power + kickScript.getKickPower()) / 2f;
            }
            else
            {
                if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
                {
                    playerTxt.text = string.Empty;
                }

                playerTxtP2.text = string.Empty;

                //higher difficulty lowers the minimum power
                int powerRoll = UnityEngine.Random.Range(90 - userDifficulty, 99);

                power = (power + powerRoll) / 2f;

                if (playType == PlayType.FG)
                {
                    float fgangle = userDifficulty / 20f;
                    kickDir = UnityEngine.Random.Range(-2f - fgangle, 2f + fgangle);
                }
                else
                {
                    resetIgnoreCollision();

                    kickDir = UnityEngine.Random.Range(-8f, 8f);

                    //make ball go out of bounds if they kick from deep in the field
                    if (ballOn > 20f)
                    {
                        // For computer kicks from past z 20, power drops by four times the
                        // distance beyond 20, plus or minus difficulty, and the aim moves toward a
                        // sideline at ±11 ± 2. From z 26 that removes about 24 power.
                        power -= ((ballOn - 20f) * 4) + UnityEngine.Random.Range(difficulty * -1, difficulty);

                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            kickDir = 11 + UnityEngine.Random.Range(-2f, 2f);
                        }
                        else
                        {
                            kickDir = -11 + UnityEngine.Random.Range(-2f, 2f);
                        }
                    }
                }
            }
        }

        if(playType == PlayType.FG)
        {
            announcerScript.PlayFgAttempt();
        }
		
		Vector3 endSpot;
		if(playType == PlayType.Kickoff)
		{
			if(quarter == 1 && userScore == 0 && compScore == 0)
			{
				announcerScript.PlayFirstKickoff();
			}

			if(onsideKick) 
			{
				// An onside kick lands short and to one side: power 80 gives x = 1 + 4 = 5 and z =
				// ballOn + 3 + 2.
				endSpot = new Vector3(1 + (power/20), 0, ballOn + 3 + (power/40));
				
				//allow onside kicks to be recovered
				resetIgnoreCollision();
			}
			else
			{
				endSpot = new Vector3(kickDir, 0, ballOn + (power/3)); 
			}
		}
		else
		{
			// Power 90 travels 30 units, about 62.5 yards by the 24-units-per-50-yards scale.
			endSpot = new Vector3(kickDir, 0, ballOn + (power/3));
		}

		if(playType == PlayType.Punt || playType == PlayType.Kickoff)
		{
			//show where the ball will land
			landingSpot.transform.position = new Vector3(endSpot.x, 0.05f, endSpot.z);
			landingSpot.GetComponent<Renderer>().enabled = true;

            //move the returner under the kick
            if (playType == PlayType.Punt && userOnOffense == false)
            {
                // The user's returner is placed half a unit beyond a punt's landing spot, or at z
                // 43.1 for deeper kicks, and faces the kicker.
                if (endSpot.z < 43.1f)
                {
                    curUserScriptRef[9].trans.position = endSpot + new Vector3(0f, 0f, 0.5f);
                }
                else
                {
                    curUserScriptRef[9].trans.position = new Vector3(endSpot.x, 0f, 43.1f);
                }

                curUserScriptRef[9].trans.eulerAngles = new Vector3(0, 180, 0);

                if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
                {
                    setUserPlayer(9);
                }
            }
            else if (playType == PlayType.Kickoff && !onsideKick)
            {
                if (userOnOffense == false)
                {
                    if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
                    {
                        setUserPlayer(9);
                        curUserScriptRef[9].trans.position = endSpot;
                    }
                    else
                    {
                        curUserScriptRef[9].target = endSpot;
                    }
                }
                else
                {
                    curCompScriptRef[9].target = endSpot;
                }
            }

            if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
            {
                if (playType == PlayType.Punt && userOnOffense == true)
                {
                    setUserPlayerP2(9);

                    if (endSpot.z < 43.1f)
                    {
                        curCompScriptRef[9].trans.position = endSpot + new Vector3(0f, 0f, 0.5f);
                    }
                    else
                    {
                        curCompScriptRef[9].trans.position = new Vector3(endSpot.x, 0f, 43.1f);
                    }

                    curCompScriptRef[9].trans.eulerAngles = new Vector3(0, 180, 0);
                }
                else if (playType == PlayType.Kickoff && !onsideKick)
                {
                    if (userOnOffense)
                    {
                        curCompScriptRef[9].trans.position = endSpot;
                        setUserPlayerP2(9);
                    }
                    else
                    {
                        curUserScriptRef[9].trans.position = endSpot;
                        setUserPlayer(9);
                    }
                }
            }
		}
		
		// The kicker is turned to 25 degrees after the kick. On computer kicks its marker circle
		// is hidden.
		if(userOnOffense)
		{
			curUserScriptRef[6].trans.eulerAngles = new Vector3(0, 25, 0);
		}
		else
		{
			curCompScriptRef[6].trans.eulerAngles = new Vector3(0, 25, 0);

            if (PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
            {
                curCompScriptRef[6].circleRend.enabled = false;
            }
		}
		
		// The ball is released before kickBall, so the carrier update in FixedUpdate no longer
		// pins it to a hand.
		ballHolder = null;
		ballScript.kickBall(endSpot);	
		kickScript.deactivate(); //turn off meter
		
		// On an onside kick the whole kicking team chases the landing spot. On other kicks each
		// player runs straight downfield to the landing depth.
		if(playType == PlayType.Punt || playType == PlayType.Kickoff)
		{
			passDestination = endSpot;
			
			if(onsideKick)
			{
				if(userOnOffense)
				{
					foreach(PlayerAI p in curUserScriptRef)
					{
						p.target = passDestination;
					}
				}
				else
				{
					foreach(PlayerAI p in curCompScriptRef)
					{
						p.target = passDestination;
					}
				}
			}
			else
			{
				if(userOnOffense)
				{
					foreach(PlayerAI p in curUserScriptRef)
					{
						p.target = new Vector3(p.trans.position.x, 0, endSpot.z);
					}
				}
				else
				{
					foreach(PlayerAI p in curCompScriptRef)
					{
                        p.target = new Vector3(p.trans.position.x, 0, endSpot.z);
					}
				}
			}
		}
	}

    /// <summary>
    /// Waits a random 2 to 3.5 s, then snaps unless a timeout was taken. If a snap is not yet
    /// allowed it restarts itself by name, so callTimeout's string StopCoroutine can still cancel
    /// it.
    /// </summary>
    IEnumerator AI_SnapBall()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 3.5f));

        if (!timeoutCalled && !timeoutCalledP2)
        {
            if (allowSnap)
            {
                snapBall();
            }
            else
            {
                StartCoroutine("AI_SnapBall");
            }
        }
    }

	/// <summary>
	/// Starts the play. It hides instructions, starts the clock outside tries, schedules the AI
	/// scramble, places the pass circle under the touch, gives control of the returner on kickoffs
	/// and activates all 22 players. On kickoffs the ball stays on the tee until executeKick.
	/// </summary>
	void snapBall()
	{
        //hide stuff at snap
        NGUITools.SetActive(hudScript.ins1, false);
        NGUITools.SetActive(hudScript.ins2, false);

        if(soundOn == true && playType != PlayType.Kickoff)
		{
			qbAudioScript.playSnapClip();
		}

		// Clearing checkForEnd stops the end-of-half check and routes FixedUpdate into the
		// after-play branch once endPlay runs.
		checkForEnd = false;
		if(!runningPat)
		{
			runClock = true; //don't run clock when running pats
		}
		
		if(playType == PlayType.Pass)
		{
			// The scramble timer is started only for a computer-controlled QB.
			if(!userOnOffense || PersistentData.pd.quickMatchType == QuickMatchType.CoachMode)
			{
				StartCoroutine(ForceQBToScramble());
			}
		}
		
		
		if(playType == PlayType.Pass)
		{
			if(userOnOffense || PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
			{
				//raycast for travel plane
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(MobileController.instance.MobileTouchPosition());
				int layerMask = -10;
				
				if(Physics.Raycast(ray, out hit, 1000, layerMask))
				{
					passCircleTrans.position = new Vector3(hit.point.x, 0.15f, hit.point.z);
				}
				
				passCircleTrans.localScale = new Vector3(1, 0.0125f, 1);
			}
		}
		
		if(playType == PlayType.Kickoff)
		{
			if(PersistentData.pd.quickMatchType != QuickMatchType.CoachMode && !userOnOffense)
			{
				//set user player to the kickoff return man
				setUserPlayer(9);
			}
			else if(PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
			{
				//set user player to the kickoff return man
				setUserPlayerP2(9);
			}
		}
		
		if(PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
		{
			Cursor.visible = false;
		}
		
		audibleSelection.HideAudibleBtn();
	    
		// playActive and setPlayActive switch the AI and FixedUpdate into live-play mode;
		// allowSnap then blocks a second snap.
		playActive = true;
		
		for(int i = 0; i < 11; i++)
		{
			curUserScriptRef[i].setPlayActive(true);
			curCompScriptRef[i].setPlayActive(true);
		}
		
		if(playType != PlayType.Kickoff)
		{
			ballScript.snapBall();
		}
		
		allowSnap = false;
	}
	
	/// <summary>
	/// After a random 2.5 to 4 s, a QB still holding the ball is flagged to scramble.
	/// </summary>
	IEnumerator ForceQBToScramble()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(2.5f, 4f));
		
		if(!ballThrown)
		{
            forceQBScamble = true;
		}
	}
	
	/// <summary>
	/// Starts a human throw toward target. It hides the pass circle, releases player control so the
	/// animation is not steered by the joystick, shows the landing marker, turns the QB and
	/// triggers the throw animation. executeThrow launches the ball when the animation finishes.
	/// </summary>
	void initThrow(Vector3 target)
	{
		passCircle.SetActive(false);
		
		mouseDown = false;
		
		throwStarted = true;
		bulletPass = true;
		
		if(userOnOffense)
		{
			setUserPlayer(-1);
		}
		else if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
		{
			setUserPlayerP2(-1);
		}
		
		passDestination = target;

        landingSpotScript.ShowPassLocation(passDestination);

        if (ballHolder != null)
        {
		    axisScript.FaceDirection(ballHolder, passDestination);
        }
		
		//face player correct direction
		Quaternion rotate = Quaternion.LookRotation(target - ballHolderScript.trans.position, Vector3.up);

		ballHolderScript.rigidbd.MoveRotation(rotate);

		if(userOnOffense)
		{
			anim.SetBool(hash.throwBallBool, true);
		}
		else if(PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
		{
			animP2.SetBool(hash.throwBallBool, true);
		}
	}
	
	/// <summary>
	/// Launches the pass once the throw animation ends. It marks the ball in flight, picks an
	/// announcer line from the pass length, sends the nearest or chosen receiver to the catch
	/// point, records the attempt and turns the QB into a blocker.
	/// </summary>
	public void executeThrow()
	{
		Debug.DrawLine(passCircleTrans.position, passDestination, Color.cyan);

		ballThrown = true;
		ballState = 2;
		ballAnim.SetInteger("BallState", ballState);
		
		throwStarted = false;

		float dist = Vector3.Distance(ballScript.trans.position, passDestination);
		
		if(PersistentData.pd.quickMatchType == QuickMatchType.CoachMode || (!userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer))
		{
			//comp throws - randomly use bullet passes
			if(UnityEngine.Random.Range(0, 2) == 1)
			{
				bulletPass = true;
			}
		}

        //play pass transcript

        float yardage = (passDestination.z - ballOn) / 24f * 50f;
        // A roll of 0 gives the generic call. Rolls 1 to 3 favour length (long above 40 yards).
        // Rolls 4 and 5 favour bullet passes and use 25 yards for long.
        int rand = UnityEngine.Random.Range(0, 6);

        if (rand == 0)
        {
            announcerScript.PlayThrowingTheBall();
        }
        else if (rand < 4)
        {
            if (yardage > 40f)
            {
                announcerScript.PlayLongPass();
            }
            else if (yardage < 0f)
            {
                announcerScript.PlayScreenPass();
            }
            else if (yardage < 6f)
            {
                announcerScript.PlayShortPass();
            }
            else if (bulletPass)
            {
                announcerScript.PlayBulletPass();
            }
            else
            {
                announcerScript.PlayThrowingTheBall();
            }
        }
        else
        {
            if (bulletPass)
            {
                announcerScript.PlayBulletPass();
            }
            else if (yardage > 25f)
            {
                announcerScript.PlayLongPass();
            }
            else if (yardage < 0f)
            {
                announcerScript.PlayScreenPass();
            }
            else if (yardage < 6f)
            {
                announcerScript.PlayShortPass();
            }
            else
            {
                announcerScript.PlayThrowingTheBall();
            }
        }
		
		ballScript.throwBall(passDestination, dist, bulletPass);
        
        if (ballHolder != null)
        {
            axisScript.FaceDirection(ballHolder, passDestination);
        }

		Animator anim2;
		
		Vector3 endPos = new Vector3(passDestination.x, 0, passDestination.z);

		if(userOnOffense)
		{
			qbAtt++;
			anim2 = curUserScriptRef[5].getAnimator();
			anim2.SetBool(hash.hasBallBool, false);
			anim2.SetFloat(hash.speedFloat, 0.0f); 
			
			// A user pass goes to whichever receiver slot from 6 to 10 is nearest the chosen spot.
			int reciever = findUserReceiver(curUserScriptRef);
			passTarget = curUserPlayers[reciever];

			
			curUserScriptRef[reciever].gotoCatchPos(endPos);
			curUserScriptRef[5].reachedGoal = true;
			
			//set qb as blocker if ball is being thrown
			curUserScriptRef[5].blockType = 1;
			
			curUserScriptRef[5].lookForBlockers = true;

			curUserScriptRef[5].caughtAnim = false;
			curUserScriptRef[5].getAnimator().SetBool(hash.throwBallBool, false);
		}
		else
		{
			qbAttP2++;
			anim2 = curCompScriptRef[5].getAnimator();
			anim2.SetBool(hash.hasBallBool, false);
			anim2.SetFloat(hash.speedFloat, 0.0f); 
			
			if(PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
			{
				// With both teams human-controlled, P2's pass also goes to the nearest receiver.
				// Otherwise compReceiver keeps the slot findOpenReceiver chose.
				compReceiver = findUserReceiver(curCompScriptRef);
			}
			else
			{
				playerTxtP2.text = string.Empty;
				curCompScriptRef[5].circleRend.enabled = false;
			}
			
			passTarget = curCompPlayers[compReceiver];
			
			curCompScriptRef[compReceiver].gotoCatchPos(endPos);
			curCompScriptRef[5].reachedGoal = true;
			
			//set qb as blocker if ball is being thrown
			curCompScriptRef[5].blockType = 1;
			
			curCompScriptRef[5].lookForBlockers = true;
	
			curCompScriptRef[5].caughtAnim = false;
			curCompScriptRef[5].getAnimator().SetBool(hash.throwBallBool, false);
		}
		
		ballHolder = null;
	}
	
	/// <summary>
	/// Tosses the ball from the QB to handOffTarget. The QB stops colliding with the ball, turns to
	/// the runner and becomes a blocker, and the ball enters state 3 so setBallHolder credits a
	/// rush on the catch.
	/// </summary>
	void handOffBall()
	{
		announcerScript.PlayHandoff();
		
		Animator anim2;
		
		if(userOnOffense)
		{
			anim2 = curUserScriptRef[5].getAnimator();
			Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[5].capCollider);
			
			Quaternion rotate = Quaternion.LookRotation(handOffTarget.transform.position - curUserScriptRef[5].trans.position, Vector3.up);
			
			curUserScriptRef[5].rigidbd.MoveRotation(rotate);
			
			curUserScriptRef[5].reachedGoal = true;
			
			//set qb as blocker after the handoff
			curUserScriptRef[5].blockType = 1;
			curUserScriptRef[5].lookForBlockers = true;
			
			curUserScriptRef[5].caughtAnim = false;
		}
		else
		{
			anim2 = curCompScriptRef[5].getAnimator();
			Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[5].capCollider);
			
			Quaternion rotate = Quaternion.LookRotation(handOffTarget.transform.position - curCompScriptRef[5].trans.position, Vector3.up);
			
			curCompScriptRef[5].rigidbd.MoveRotation(rotate);
			
			curCompScriptRef[5].lookForBlockers = true;
			
			curCompScriptRef[5].reachedGoal = true;
			
			curCompScriptRef[5].circleRend.enabled = false;
			
			curCompScriptRef[5].blockType = 1;
			curCompScriptRef[5].caughtAnim = false;
		}
		
		anim2.SetLayerWeight(1, 1);
		anim2.SetBool(hash.hasBallBool, false);
		
		// The toss starts at hand height with a wider collider (0.2). setBallHolder shrinks it
		// back to 0.1 once the ball is caught.
		ballScript.trans.position = new Vector3(ballScript.trans.position.x, 0.8f, ballScript.trans.position.z);
		ballScript.ballCollider.radius = 0.2f;
		
		ballState = 3;
		ballAnim.SetInteger("BallState", ballState);
		ballHolder = null;
		ballThrown = true;
		ballScript.tossBall(handOffTarget);
	}
	
	/// <summary>
	/// The computer QB's read. It checks receiver slots 6 to 10 in order and throws to the first
	/// who is open, leading him and adding an accuracy error. It does nothing in the SinglePlayer
	/// match type, where P2 throws.
	/// </summary>
	public void findOpenReceiver()
	{
        //no AI qb when two players play
        if(PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
        {
            return;
        }

		List<PlayerAI> qb;
		List<PlayerAI> possibleCoverage;
		
		if(userOnOffense)
		{
			qb = curUserScriptRef;
			possibleCoverage = curCompScriptRef;
		}
		else
		{
			qb = curCompScriptRef;
			possibleCoverage = curUserScriptRef;
		}
		
		// The required separation shrinks over the play. At playTimer 100 the release term is 2.5
		// - 1.5 = 1.0; from about tick 167 it is 0.
		float scaledPlayTimer = playTimer * 0.015f;

        float releaseTimeFormula = 2.5f - scaledPlayTimer;

        if (releaseTimeFormula < 0)
        {
            releaseTimeFormula = 0;
        }
		
		// Needed gap to the nearest defender. At userDifficulty 4 and tick 100 it is 1.1 + 0.4 +
		// 1.5 = 3.0, falling to 1.5 late in the play.
		float recievingCond = 1.1f + (0.1f * userDifficulty) + (releaseTimeFormula * 1.5f);
		
		for(int i = 6; i < 11; i++)
		{
			// Only non-blocking receivers more than 4.5 units from the hash are considered.
			if(qb[i].blockType == 0)
			{
				if(Mathf.Abs(qb[i].trans.position.x - ballOnHash) > 4.5f)
				{
					float closestDist = 100;
					
					for(int j = 0; j < 11; j++)
					{
						if(!possibleCoverage[j].isBlocking)
						{
							float dist = Vector3.Distance(qb[i].trans.position, possibleCoverage[j].trans.position);
							
							Vector3 newerDir = possibleCoverage[j].trans.position - qb[i].trans.position;

							//penalize if defender is behind target
							if(Vector3.Dot(qb[i].trans.forward, newerDir) < 0)
							{
								dist *= 1.5f;
							}

							if(dist < closestDist)
							{
								closestDist = dist;
							}

						}
					}
					
					//check the closest dist for defender
					if(closestDist > recievingCond) 
					{
						float distToPos = Vector3.Distance(ballHolderScript.trans.position, qb[i].trans.position);		
						float leadDist = distToPos * 0.6f;
						
						// The lead is 60% of the QB-to-receiver distance, or a fixed 1 for a
						// receiver still behind the line.
						if(qb[i].trans.position.z < ballOn)
						{
							leadDist = 1;
						}
						
						//lead the receiver
						Vector3 newDir = qb[i].trans.position + qb[i].trans.forward * leadDist;
						
						// Lead points past z 52.5 are pulled back to the end line at the current
						// pass x.
						if(newDir.z > 52.5f)
						{
							newDir = new Vector3(passDestination.x, 0, 52.5f);
						}
						
						float radius = recievingCond * 1f;
						
						// The lead point must also be at least the separation distance from every
						// defender.
						bool notTooClose = true;
						
						for(int j = 0; j < 11; j++)
						{
							if(!possibleCoverage[j].isBlocking)
							{
								float dist = Vector3.Distance(newDir, possibleCoverage[j].trans.position);
								
								if(dist < radius)
								{
									notTooClose = false;
									break;
								}
							}
						}
						
						//accuracy factor - the smaller, the better
						float accFac = 0;
						
						// Accuracy error applies only to throws past the line. It grows when the
						// QB throws on the move or behind himself and with distance, is scaled up
						// for low throwing accuracy and high difficulty, then halved.
						if(newDir.z > ballOn)
						{
							if(ballHolderAnim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
							{
								accFac += 0.1f + (userDifficulty * 0.2f);
							}

							Vector3 newerDir = passCircleTrans.position - ballHolderScript.trans.position;

                            //penalize if passing behind the qb
							if(Vector3.Dot(ballHolderScript.trans.forward, newerDir) < 0)
							{
								accFac += userDifficulty * 0.15f;
							}
							
							//longer passes are less accurate
							accFac += Vector3.Distance(ballHolderScript.trans.position, newDir) * 0.075f;

							// Accuracy 79 multiplies the error by 1.2. At userDifficulty 3 the
							// next factor is 1.0. A 1.65 base then becomes 1.98, halved to 0.99.
							accFac *= (1 + (99 - (float)ballHolderScript.getThrowingAccuracy()) / 100);
							
							accFac *= 0.8f + (userDifficulty/15f);
							
							accFac /= 2;
						}
						
						// The error is a random point in a circle of that radius, applied to x and
						// z.
						Vector2 offsetPosXY = UnityEngine.Random.insideUnitCircle * accFac;
						
						// The throw starts only if the lead point is clear and inside |x| 12. The
						// first qualifying slot in order wins.
						if(notTooClose && Mathf.Abs(newDir.x) < 12)
						{
							throwStarted = true;
							
							bulletPass = false;
							
							passDestination = new Vector3(newDir.x + offsetPosXY.x, 0, newDir.z + offsetPosXY.y);
							
							ballHolderAnim.SetBool(hash.throwBallBool, true);
							
							ballHolderScript.trans.rotation = Quaternion.LookRotation(passDestination - ballHolderScript.trans.position);
							
							compReceiver = i;
							
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the receiver slot from 6 to 10 nearest passDestination, or -1 if none is within
	/// 10000 units.
	/// </summary>
	int findUserReceiver(List<PlayerAI> players)
	{
		int rec = -1;
		
		float minDist = 10000;
		
		for(int i = 6; i < 11; i++)
		{
			float distance = Vector3.Distance(players[i].trans.position, passDestination);
			
			if(distance < minDist)
			{
				rec = i;
				minDist = distance;
			}
		}
		return rec;
	}

    public void shakeCamera()
    {
        cameraScript.shakeOnce(0.75f, 0.2f, 0.05f);
    }
	
	/// <summary>
	/// Stops the live play. It makes the tackle calls, decides whether the clock stops, switches to
	/// the after-play phase, lets the computer call a late timeout, saves the ball's z for spotting
	/// and freezes every player's target and blocking state.
	/// </summary>
	public void endPlay(PlayEndType type)
	{
        if (runningPat && type == PlayEndType.Incomplete)
        {
            announcerScript.PlayFailedTwoPointCon();
        }

        if (type == PlayEndType.Tackle)
        {
            // A tackle behind z -0.5 is called as a safety, and one short of the line without a
            // turnover as a loss.
            if (ballHolderScript.trans.position.z < -0.5f)
            {
                announcerScript.PlaySafety();
            }
            else if (ballHolderScript.trans.position.z < ballOn && !turnover)
            {
                announcerScript.PlayTackledForLoss();
            }
            else
            {
                announcerScript.PlayNormalTackle();
            }
            
            ballHolderAnim.SetFloat(hash.speedFloat, 0.0f);
        }

		Cursor.visible = true;
		
		// Incompletions, tackles, touchdowns, fourth-down plays, kicks and turnovers stop the
		// clock. Out-of-bounds and made field goals on other downs keep it running and record
		// endOfPlayTimer for the 10-second runoff.
		if(type == PlayEndType.Incomplete || PlayEndType.Tackle == type || type == PlayEndType.Touchdown || down == 4 || playType == PlayType.Punt || playType == PlayType.Kickoff || turnover)
		{
			runClock = false;
			
			// A touchdown as time expires, outside a try, sets extendTime so the try can still be
			// played.
			if(type == PlayEndType.Touchdown && clock.text == "0:00" && !runningPat)
			{
				extendTime = true;
			}
		}
		else
		{
			//remember when the play ended
			endOfPlayTimer = gameLength - Mathf.CeilToInt(clockTimer);
		}
		
		//time of play
		int secondsLeft = gameLength - Mathf.CeilToInt(clockTimer);
		float minutes = (secondsLeft / 60) % 60;
		
		passCircle.SetActive(false);
		
		playOver = true;
		playActive = false;
		
		playEndType = type;
		
		afterPlayTimer = 0;
		
		// With the clock still running on downs 1 to 3 in the final minute, the computer calls a
		// timeout when the user leads or in the first half. playActive is already false, so
		// callTimeout accepts it.
		if(runClock && down < 4 && minutes < 1)
		{
			//comp stops the clock late in a half
			if(userScore > compScore || quarter == 1)
            {
                if(PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
                {
                    callTimeout("comp");
                }
			}
		}

        // tempBallPos is the fallback spot for out-of-bounds and the floor or ceiling for forward
        // progress at afterPlayTimer 30.
        if (ballHolder != null || (playType == PlayType.Punt && type == PlayEndType.Tackle))
        {
			//save position of ball for spot calculations
			tempBallPos = ballScript.trans.position.z;
		}

        // Targets are pinned to current positions and catch and blocking animations are cleared,
        // so players stop pursuing.
        for (int i = 0; i < curUserScriptRef.Count; i++)
        {
            curUserScriptRef[i].target = curUserScriptRef[i].trans.position;
            curCompScriptRef[i].target = curCompScriptRef[i].trans.position;

            //reset blockers
            Animator curAnim = curUserScriptRef[i].getAnimator();
            curAnim.SetInteger(hash.catchTypeInt, 0);
            if (curAnim.GetBool(hash.isBlockingBool))
            {
                curAnim.SetFloat(hash.speedFloat, 0.0f);
                curAnim.SetBool(hash.isBlockingBool, false);
            }

            curAnim = curCompScriptRef[i].getAnimator();
            curAnim.SetInteger(hash.catchTypeInt, 0);
            if (curAnim.GetBool(hash.isBlockingBool))
            {
                curAnim.SetFloat(hash.speedFloat, 0.0f);
                curAnim.SetBool(hash.isBlockingBool, false);
            }
			
			if(userOnOffense)
			{
				curUserScriptRef[i].coveringPlayerScript = null;
			}
			else
			{
				curCompScriptRef[i].coveringPlayerScript = null;
			}
		}
	}
	
	/// <summary>
	/// Moves the game to the next snap. It hides players, advances the down, resolves safeties,
	/// first downs, touchdowns, tries, kicks and turnovers, changes possession, updates the
	/// yardline, resets the ball and reopens play selection if time remains. The order matters:
	/// possession must change before the computer's next offense is chosen.
	/// </summary>
	public void cleanUpPlay()
	{		
		//reset plays if the ball hasn't been snapped
		playSelectedDef = false;
		playSelectedOff = false;
        savedFlip = false;
		
		checkForEnd = true;
		ballScript.toss = false;

        if (playType == PlayType.Kickoff)
        {
            tee.SetActive(false);

            //show yard line and 1st down line
            firstDownLine.GetComponent<Renderer>().enabled = true;
            lineOfScrimmage.GetComponent<Renderer>().enabled = true;
        }
		
		//disable graphics
		passCircle.SetActive(false);
		landingSpot.GetComponent<Renderer>().enabled = false;
		
		for(int i = 0; i < curUserScriptRef.Count; i++)
		{
			curCompScriptRef[i].circleRend.enabled = false;
			curUserScriptRef[i].circleRend.enabled = false;
		}
		
		deactivatePlayers(); //hide players for formation change
		
		setUserPlayer(-1);

        if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
        {
            setUserPlayerP2(-1);
        }
		
		down++;
		
		// An onside kick recovered by the kicking team restarts the downs at the recovery spot.
		if(onsideKick && !turnover)
		{
			setFirstDown();
		}

        //if defense scores (fumble, etc), set spot back to 38
        if (ballOn > 48f && turnover)
        {
            ballOn = 38.4f;
        }
		
		// A spot behind z 0 without a turnover is a safety. addScore(-2) gives 2 points to the
		// other team, and changePossession sets a free kick from 12.
		if(ballOn < 0 && !turnover)
		{
			down = 1;
			addScore(-2);
			
			playEndType = PlayEndType.Safety;
			
			runClock = false;
			
			changePossession(ChangePosType.Kickoff);
			
			announcerScript.PlaySafety();

		}
		
		if(ballOn >= firstDown)
		{
			setFirstDown();
		}

        // On a turnover touchdown the sides swap before addScore(6), so the points go to the team
        // that scored.
        if (playEndType == PlayEndType.Touchdown && turnover == true)
        {
            if (userOnOffense)
            {
                playsSelection.SetToDefense();
                userOnOffense = false;

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.SetToOffense();
                }
            }
            else
            {
                playsSelection.SetToOffense();
                userOnOffense = true;

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.SetToDefense();
                }
            }

        }
		// A touchdown, a failed fourth down (down 5), a punt or a field goal ends the possession
		// here.
		if(playEndType == PlayEndType.Touchdown || down == 5 || playType == PlayType.Punt || playType == PlayType.FG)
		{
            if (playEndType == PlayEndType.Touchdown)
			{
				if(runningPat)
				{
					addScore(2);
					announcerScript.PlayMadeTwoPointCon();
					changePossession(ChangePosType.Kickoff);
				}
				else
				{
					//score first
					addScore(6);
					
					// After 6 points the try is set at 40.8, 7.2 units or 15 yards from the goal.
					// The formation is forced below.
					runningPat = true; 
					
					ballOn = 40.8f;
					ballOnHash = 0f;
				}
			}
			else if(playEndType == PlayEndType.MadeFG || runningPat)
			{
				changePossession(ChangePosType.Kickoff);
			}
			else
			{
				if(down == 5)
				{
                    if (playType == PlayType.Run || playType == PlayType.Pass)
                    {
                        announcerScript.PlayFailed4thDownCon();
                    }
				}
				
				changePossession(ChangePosType.AtPos);
			}
		}
		else if(runningPat)
		{
			changePossession(ChangePosType.Kickoff);
		}
		else if(turnover)
		{
			changePossession(ChangePosType.AtPos);
		}
		
		// After a kickoff with no turnover, the selectors switch to offense or defense for the
		// receiving side.
		if(!turnover)
		{
			if(onsideKick || playType == PlayType.Kickoff)
			{
				if(userOnOffense)
				{
					playsSelection.SetToOffense();

                    if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                    {
                        playsSelectionP2.SetToDefense();
                    }
				}
				else
				{
					playsSelection.SetToDefense();

                    if(PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                    {
                        playsSelectionP2.SetToOffense();
                    }
				}		
			}
		}

		setYardline();
		
		// The ball is unparented and its motion cleared, so it sits at the new spot.
		ballScript.rigidbd.velocity = Vector3.zero;
		ballScript.rigidbd.angularVelocity = Vector3.zero;
		ballScript.trans.eulerAngles = Vector3.forward;
		ballScript.trans.parent = null;
		
		ballHolder = null;
		
		// Selection reopens unless the half has run out, with two exceptions: extendTime allows a
		// try, and a second-half tie goes on. After kickoffs the ad coroutine shows it.
		if(clock.text != "0:00" || extendTime || (quarter > 1 && userScore == compScore))
		{
			if(playType == PlayType.Kickoff) 
			{
				StartCoroutine(ShowAdBeforePlaySSection());
			}
			else
			{
				playsSelection.showPlaysUI();
			}
			
            MobileController.instance.ShowOnScreenControls(false);

            if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
			{
                playsSelectionP2.showPlaysUI();
			}

            if (!runningPat)
            {
                // The down-and-distance call is skipped at the kickoff spots and after kickoffs.
                if (ballOn != 16.8f && ballOn != 12f && playType != PlayType.Kickoff)
                {
                    //don't play down and dist for kickoffs (will interrupt)
                    announcerScript.PlayDownAndDist();
                }
            }
		}

        //formation hud 
        if (!userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
        {
            // The computer's offense is chosen now so its formation can be shown as a hint while
            // the user picks a defense. Header entry 4 selects the text.
            savedOffPlay = getOffPlay();
            
            int formation = savedOffPlay[0][4];

            if (formation == 0 || formation == 1)
            {
                hudScript.SetFormationText("OFFENSE: 3WR, 1RB, 1TE");
            }
            else if (formation == 2)
            {
                hudScript.SetFormationText("OFFENSE: 5WR");
            }
            else if (formation == 3 || formation == 4)
            {
                hudScript.SetFormationText("OFFENSE: 2WR, 2RB, 1TE");
            }
            else if (formation == 5)
            {
                hudScript.SetFormationText("OFFENSE: 4WR, 1RB");
            }
            else if (formation == 6)
            {
                hudScript.SetFormationText("OFFENSE: 1WR, 2RB, 2TE");
            }
            else if (formation == 7)
            {
                hudScript.SetFormationText("OFFENSE: PUNT");
            }
            else if (formation == 8)
            {
                hudScript.SetFormationText("OFFENSE: FIELD GOAL");
            }
            else
            {
                hudScript.SetFormationText(string.Empty);
            }
        }


		// Parking the timer at 101 closes the snap window until setPlay arms it.
		UIVisibleTimer = 101;
		
		ballScript.trans.position = new Vector3(ballOnHash + 0.1f, 0, ballOn);
		
		cameraScript.resetCamera();

        if (PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
        {
            playerTxtP2.text = string.Empty;
        }

        //force special teams formation on 4th down and on the try after a touchdown
        if (down == 4 || (playEndType == PlayEndType.Touchdown && runningPat))
        {
            if (userOnOffense)
            {
                playsSelection.ForceOffFormation(7);

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.ForceDefFormation(7);
                }
            }
            else
            {
                playsSelection.ForceDefFormation(7);

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.ForceOffFormation(7);
                }
            }
        }
    }
	
	/// <summary>
	/// Kickoff sets the free-kick spot and the kickoff and return menus without swapping sides.
	/// AtPos flips the field for the other team and swaps sides. Both reset the first down, the try
	/// flag and extendTime.
	/// </summary>
	void changePossession(ChangePosType type)
	{
		if(type == ChangePosType.Kickoff)
		{
            if (playEndType == PlayEndType.Safety)
            {
                // 12 is the 25-yard line for a kick after a safety; 16.8 is the 35-yard line.
                ballOn = 12f;
            }
            else
            {
                ballOn = 16.8f;
            }
            
		    ballOnHash = 0.1f;
					
			if(userOnOffense)
			{
				playsSelection.ForceKickoffPlays();

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.ForceKickReturnPlays();
                }
			}
			else
			{
				playsSelection.ForceKickReturnPlays();

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.ForceKickoffPlays();
                }
			}
		}
		else if(type == ChangePosType.AtPos)
		{
			// The spot is mirrored for the new offense: a ball at z 30 becomes z 18.
			ballOn = 48f - ballOn;
			ballOnHash = 0f;
				
			// A kickoff tackled in the end zone comes out at 9.6 (the 20-yard line). A kickoff
			// with no carrier is placed at 16.8.
			if(playType == PlayType.Kickoff && playEndType == PlayEndType.Tackle)
			{
                if (ballHolder != null)
                {
                    if (ballHolderScript.trans.position.z > 48f)
                    {
                        ballOn = 9.6f;
                    }
                }
                else
                {
                    ballOn = 16.8f;
                }
            }

		}
		
		if(type != ChangePosType.Kickoff)
		{
			if(userOnOffense)
			{
				playsSelection.SetToDefense();

                userOnOffense = false;

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.SetToOffense();
                }
			}
			else
			{
				playsSelection.SetToOffense();

                userOnOffense = true;

                if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
                {
                    playsSelectionP2.SetToDefense();
                }
			}
		}

		setFirstDown();
		
		runningPat = false;
		extendTime = false;

        cameraScript.resetCamera();
	}
	
	/// <summary>
	/// After a kickoff, if an ad is ready and the game was not purchased, the announcer leads in,
	/// the ad plays, and the selector and down call follow on timed delays. Otherwise the selector
	/// opens at once.
	/// </summary>
	private IEnumerator ShowAdBeforePlaySSection()
	{
		if(UnityAdsHelper.IsReady() && UnityAdsHelper.isInitialized 
           && UnityAdsHelper.isSupported && !StoreEvenHandler.didPurchaseGame)
		{
			yield return new WaitForSeconds(0.5f);
			announcerScript.PlayBeforeAd();
			
			yield return new WaitForSeconds(3f);
			UnityAdsHelper.ShowAd();
			
			yield return new WaitForSeconds(2f);
			announcerScript.PlayAfterAd();
			playsSelection.showPlaysUI();
			
			yield return new WaitForSeconds(2f);
			announcerScript.PlayDownAndDist();
		}
		else
		{
			playsSelection.showPlaysUI();
			announcerScript.PlayDownAndDist();
		}
	}
	
	/// <summary>
	/// Starts a new set of downs at ballOn with 4.8 units (10 yards) to go. When the target reaches
	/// the goal line at 48, the line is hidden to mark goal-to-go.
	/// </summary>
	void setFirstDown()
	{
		down = 1;
		firstDown = ballOn + 4.8f;

        if (firstDown >= 48f)
        {
            //hide line - goal to go
            firstDownLine.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            firstDownLine.GetComponent<Renderer>().enabled = true;
            firstDownLine.transform.position = new Vector3(0, 0.01f, firstDown);
        }
	}
	
	/// <summary>
	/// Shows the yardline and down text. Below z 24 the yard is ballOn / 24 × 50 (16.8 gives 35);
	/// beyond it, 50 minus the overshoot (30 gives 37.5, rounded to 38) with the arrow flipped.
	/// Distance is the unit gap divided by 0.4795, so 4.8 shows 10. A hidden line shows "Gl", and a
	/// gap under 0.49 shows "In".
	/// </summary>
	void setYardline()
	{
		float yardline;
		
		if(ballOn < 24)
		{
			yardline = (ballOn/24)*50;
			yardlineArrow.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			yardline = 50 - ((ballOn-24)/24)*50;
			yardlineArrow.localScale = new Vector3(1, -1, 1);
		}
		
		yardline = Mathf.Round(yardline);
		
		lblYardline.text = yardline.ToString();
		
		string firstDownText;
		float distDown = (firstDown - ballOn)/0.4795f;
		
		if(!firstDownLine.GetComponent<Renderer>().enabled)
		{
			firstDownText = "Gl";
		}
		else if(distDown < 0.49f)
		{
			firstDownText = "In";
		}
		else
		{
			firstDownText = Mathf.Round(distDown).ToString();
		}
		
		string downAndDistTxt = "1st & " + firstDownText;
		
		if(down == 2)
		{
			downAndDistTxt = "2nd & " + firstDownText;
		}
		else if(down == 3)
		{
			downAndDistTxt = "3rd & " + firstDownText;
		}
		else if(down == 4)
		{
			downAndDistTxt = "4th & " + firstDownText;
		}
		
		downAndDist.text = downAndDistTxt;
	}
	
	public void deactivatePlayers()
	{
		for(int i = 0; i < curUserPlayers.Count; i++)
		{
			curCompPlayers[i].SetActive(false);
			curUserPlayers[i].SetActive(false);
		}
	}

    /// <summary>
    /// Finds a running lane for a carrier near the line. It casts 31 forward rays spaced 0.3 apart
    /// across 9 units centred on the hash, marks each blocked (0) or open, and replaces each open
    /// run with its length. It then scores each cell within 5 of the carrier as closeness plus run
    /// length and returns the middle of the best run.
    /// </summary>
    public Vector3 findHole()
    {
        float start_sequence = ballOnHash - 4.5f;
        int[] holesFound = new int[31];

        for (int i = 0; i < holesFound.Length; i++)
        {
            Vector3 holeSequence = new Vector3(start_sequence + (i * 0.3f), 1f, ballOn - 1f);

            if (Physics.Raycast(holeSequence, Vector3.forward, 3f))
            {
                holesFound[i] = 0;

                Debug.DrawLine(holeSequence, holeSequence + Vector3.forward * 3f, Color.red);
            }
            else
            {
                holesFound[i] = 1;

                Debug.DrawLine(holeSequence, holeSequence + Vector3.forward * 3f, Color.cyan);
            }
        }

        //now store the hole sequence length in every open index
        for (int i = 0; i < holesFound.Length; i++)
        {
            if (holesFound[i] == 0)
            {
                continue;
            }

            int holeSequenceMarker = i;
            while ((holeSequenceMarker + 1) < holesFound.Length && holesFound[holeSequenceMarker + 1] != 0)
            {
                holeSequenceMarker++;
            }

            int holeSequenceLength = holeSequenceMarker - i + 1;

            holeSequenceMarker = i; //reset hole sequence position
            while (holeSequenceMarker < i + holeSequenceLength)
            {
                //set these indexes to the hole length
                holesFound[holeSequenceMarker] = holeSequenceLength;

                holeSequenceMarker++;
            }

            //now skip to the next sequence found
            i = holeSequenceLength + i;
        }

        //find the best hole close to the ball holder
        int userPosFound = Mathf.FloorToInt((ballHolderScript.trans.position.x - start_sequence) / 0.3f) + 1;
        int triggerRadius = 5;

        int minSearch = userPosFound - triggerRadius;
        int maxSearch = userPosFound + triggerRadius;

        if (minSearch < 0)
        {
            minSearch = 0;
        }

        if (maxSearch > holesFound.Length - 1)
        {
            maxSearch = holesFound.Length - 1;
        }

        int best_run_postion = 0;
        int best_run_score = -1000; 

        for (int i = minSearch; i <= maxSearch; i++)
        {
            // Score = 5 - distance + run length. From cell 16, a run of 3 at cells 18 to 20 scores
            // 6 at cell 18, beating a blocked cell 16 at 5.
            int score = triggerRadius - Mathf.Abs(userPosFound - i) + holesFound[i];
            if (score > best_run_score)
            {
                best_run_score = score;
                best_run_postion = i;
            }
        }

        //find the start of the best hole
        int start_pos_of_hole_seq = best_run_postion;
        // Walks back from the best cell over open cells to the start of its run, so the returned x
        // is the run's centre.
        for (int i = best_run_postion - 1; i > best_run_postion - holesFound[best_run_postion]; i--)
        {
            if (i < 0 || i >= holesFound.Length)
            {
                break;
            }
            else if (holesFound[i] == 0)
            {
                break;
            }

            start_pos_of_hole_seq--;
        }

        //return the middle of the hole
        float hole_positon = start_sequence + (start_pos_of_hole_seq * 0.3f) + ((holesFound[best_run_postion] / 2f) * 0.3f);
        
        return new Vector3(hole_positon, 0f, ballOn - 0.1f);
    }
	
	/// <summary>
	/// Returns the nearest non-blocking user player to the ball's point of interest: the pass
	/// target while a pass is in flight, the ball while it is free, or the carrier. Returns -1 if
	/// all are blocking.
	/// </summary>
	int findClosestUserPlayer()
	{
		int select = -1;
		float minDist = 10000;
		
		//check for ball position
		Vector3 checkPos;
		
		if(ballHolder == null) //for punts
		{
			if(ballState == 2)
			{
				checkPos = passDestination;
			}
			else
			{
				checkPos = ballScript.trans.position;
			}
		}
		else
		{
			checkPos = ballHolderScript.trans.position;
		}
		
		for(int i = 0; i < 11; i++)
		{
			if(!curUserScriptRef[i].isBlocking)
			{
				float dist = Vector3.Distance(curUserScriptRef[i].trans.position, checkPos);
				
				if(dist < minDist)
				{
					select = i;
					minDist = dist;
				}
			}
		}
		
		return select;
	}
	
	/// <summary>
	/// Switches control to a user slot, or clears control for -1. The old player's marker and label
	/// are removed, and between plays its Speed is zeroed so it does not keep running on its own.
	/// The new player's speed, name and marker are loaded.
	/// </summary>
	public void setUserPlayer(int index)
	{
		if(userPlayer != null)
		{
			userPlayerScript.circleRend.enabled = false;
			playerTxt.text = string.Empty;
			
			if(!playActive && !playOver)
			{
				anim.SetFloat(hash.speedFloat, 0.0f);
			}
		}
		
		userPlayerIndex = index;
		
		if(index != -1)
		{
			userPlayer = curUserPlayers[index];
			anim = curUserScriptRef[index].getAnimator();
			userPlayerScript = curUserScriptRef[index];
			userPlayerSpeed = userPlayerScript.getSpeed();
			
			playerTxt.text = "#" + userPlayerScript.getNumber() + " " +  userPlayerScript.getName();
			
			nameHolder.position = userPlayerScript.trans.position;
			
			userPlayerScript.circleRend.enabled = true;
        }
		else
		{
			userPlayer = null;
			playerTxt.text = string.Empty;
		}
	}

    /// <summary>
    /// Same as findClosestUserPlayer, searching the computer's team.
    /// </summary>
    int findClosestUserPlayerP2()
    {
        int select = -1;
        float minDist = 10000;

        //check for ball position
        Vector3 checkPos;

        if (ballHolder == null) //for punts
        {
            if (ballState == 2)
            {
                checkPos = passDestination;
            }
            else
            {
                checkPos = ballScript.trans.position;
            }
        }
        else
        {
            checkPos = ballHolderScript.trans.position;
        }

        for (int i = 0; i < 11; i++)
        {
            if (!curCompScriptRef[i].isBlocking)
            {
                float dist = Vector3.Distance(curCompScriptRef[i].trans.position, checkPos);

                if (dist < minDist)
                {
                    select = i;
                    minDist = dist;
                }
            }
        }

        return select;
    }

    /// <summary>
    /// P2 counterpart of setUserPlayer on the computer's team. P2's label shows only the name,
    /// without the number.
    /// </summary>
    public void setUserPlayerP2(int index)
    {
        if (userPlayerP2 != null)
        {
            userPlayerScriptP2.circleRend.enabled = false;
            playerTxtP2.text = string.Empty;

            if (!playActive && !playOver)
            {
                animP2.SetFloat(hash.speedFloat, 0.0f);
            }
        }

        userPlayerIndexP2 = index;

        if (index != -1)
        {
            userPlayerP2 = curCompPlayers[index];
            animP2 = curCompScriptRef[index].getAnimator();
            userPlayerScriptP2 = curCompScriptRef[index];
            userPlayerSpeedP2 = userPlayerScriptP2.getSpeed();

            playerTxtP2.text = userPlayerScriptP2.getName();

            nameHolderP2.position = userPlayerScriptP2.trans.position;

            userPlayerScriptP2.circleRend.enabled = true;
        }
        else
        {
            userPlayerP2 = null;
            playerTxtP2.text = string.Empty;
        }
    }

	/// <summary>
	/// Clears catch animations and caught flags on all 22 players, so a missed catch does not
	/// replay.
	/// </summary>
	public void resetCatchTypes()
	{
		for(int i = 0; i < 11; i++)
		{
			Animator anim2;
			
			anim2 = curUserScriptRef[i].getAnimator();
			anim2.SetInteger(hash.catchTypeInt, 0);
			curUserScriptRef[i].caughtAnim = false;
			
			anim2 = curCompScriptRef[i].getAnimator();
			anim2.SetInteger(hash.catchTypeInt, 0);
			curCompScriptRef[i].caughtAnim = false;
		}
	}
	
	/// <summary>
	/// Gives the ball to slot index of the given team, or clears the carrier for -1. It applies the
	/// toss and turnover rules, credits rushes and receptions, attaches the ball to a hand,
	/// restores collisions after a handoff, switches blockers and pursuit, and moves user or P2
	/// control to the new carrier.
	/// </summary>
	public void setBallHolder(int index, bool onUserTeam)
	{
		//a tossed ball can only be picked up by the offense
		if(ballScript.toss && index != handOffTargetIndex)
		{
			if((onUserTeam && !userOnOffense) || (!onUserTeam && userOnOffense))
			{
				return;
			}
		}
		
		//ball picked up by the defense
		if((onUserTeam && !userOnOffense) || (!onUserTeam && userOnOffense))
		{
			setTurnover();
		}
		
		if(ballScript.toss)
		{
			ballScript.toss = false;
		}
		
		if(index != -1 && playActive)
		{
			if(playType == PlayType.Pass && ballThrown)
			{
				resetCatchTypes();
			}
			
			// Catch distance in yards past the line. More than 40 gives the long-completion call.
			float distFromLOS = (ballScript.trans.position.z - ballOn) / 24 * 50;

            if (ballState == 2)
            {
                if (distFromLOS > 40f)
                {
                    announcerScript.PlayCompletedLong();
                }
                else
                {
                    announcerScript.PlayCompletedPass();
                }
            }
			
			if(ballHolder != null)
			{
				ballHolderScript.circleRend.enabled = false;
			}
			
			if(onUserTeam)
			{
				ballHolder = curUserPlayers[index];
				ballHolderScript = curUserScriptRef[index];
				
				// A non-QB taking the handoff toss (state 3) on a run is a rush. A catch of a pass
				// in flight (state 2) by the offense is a completion and a reception. Both are
				// length-checked.
				if(ballState == 3 && index != 5 && playType == PlayType.Run
                    //make sure stats are valid
                    && ballHolderScript.statsIndex < rushes.Length) //if handed off, add to rushing stats
				{
					rushes[ballHolderScript.statsIndex]++;
				}
				else if(ballState == 2 && userOnOffense
                    && ballHolderScript.statsIndex < receptions.Length)
				{
					qbComp++;
					
					//add to catch stats
					receptions[ballHolderScript.statsIndex]++;
				}
			}
			else
			{
				ballHolder = curCompPlayers[index];
				ballHolderScript = curCompScriptRef[index];

				ballHolderScript.circleRend.enabled = true;
				
				if(ballState == 3 && index != 5 && playType == PlayType.Run && ballHolderScript.statsIndex < rushesP2.Length)
				{
					rushesP2[ballHolderScript.statsIndex]++;
				}
				else if(ballState == 2 && !userOnOffense && ballHolderScript.statsIndex < receptionsP2.Length)
				{
					qbCompP2++;
					receptionsP2[ballHolderScript.statsIndex]++;
				}
			}

			if((!userOnOffense && !turnover) || (userOnOffense && turnover))
			{
				playerTxtP2.text = ballHolderScript.getName();
			}
			
			ballScript.ballCollider.radius = 0.1f;
			
			ballHolderAnim = ballHolderScript.getAnimator();
			
			ballHolderScript.lookForBlockers = false;
			ballHolderScript.blockType = 0;
			ballHolderScript.setCatchType(0);
			ballHolderScript.trans.position = new Vector3(ballHolderScript.trans.position.x, 0, ballHolderScript.trans.position.z);
			
			// The QB already has its ball flag set from the snap, so it is set here only for
			// others or on pass plays.
			if(index != 5 || playType == PlayType.Pass)
			{
				//qb should already have ball parameter set to true
				ballHolderAnim.SetBool(hash.hasBallBool, true);
				ballHolderScript.reachedGoal = false;
				ballHolderScript.caughtAnim = false;
			}
			
			landingSpot.GetComponent<Renderer>().enabled = false;
			
			ballHolderAnim.SetLayerWeight(2, 1);
			
			ballScript.rigidbd.useGravity = false;
			ballScript.rigidbd.detectCollisions = false;

            // On field goals the holder takes the ball in the left hand.
            if (playType != PlayType.FG)
            {
                ballScript.trans.parent = ballHolderScript.rightHandFinger;
                ballPosition = BallPos.hand;
            }
            else
            {
                //FG - holder takes the ball in the left hand
                ballScript.trans.parent = ballHolderScript.leftHandFinger;
                ballPosition = BallPos.hand;
            }
			
			ballScript.trans.localPosition = Vector3.zero;
			ballScript.trans.localRotation = Quaternion.identity;
			
			ballScript.rigidbd.velocity = Vector3.zero;
			ballScript.rigidbd.angularVelocity = Vector3.zero;
			
			//re-enable ball collisions once the handoff target has the ball
			if(playType == PlayType.Run || playType == PlayType.Punt)
			{
				if(index == handOffTargetIndex)
				{
					if(userOnOffense)
					{
						for(int i = 0; i < 11; i++)
						{
							Physics.IgnoreCollision(ballScript.ballCollider, curUserScriptRef[i].capCollider, false);
						}
					}
					else
					{
						for(int i = 0; i < 11; i++)
						{
							Physics.IgnoreCollision(ballScript.ballCollider, curCompScriptRef[i].capCollider, false);
						}
					}
				}
			}
			
			// The carrier never collides with the ball it holds.
			Physics.IgnoreCollision(ballHolderScript.capCollider, ballScript.ballCollider);
			
			if(index != 5)
			{
				// Any non-QB carrier turns the play into pursuit: both teams reset, defenders
				// chase, and the carrier's team becomes blockers, or the sides swap blocking roles
				// after a turnover.
				convergeOnBall = true;
				
				if(userOnOffense)
				{
					//reset AI players for new target
					for(int i = 0; i < 11; i++)
					{
						curUserScriptRef[i].resetSpeed();
						curCompScriptRef[i].detectHandoff();
					}
					
					if(turnover)
					{
						//defenders become blockers
                        enableAllBlockers(curCompScriptRef);
						disableAllBlockers(curUserScriptRef);
					}
					else if(playType == PlayType.Pass)
					{
						enableAllBlockers(curUserScriptRef);
					}
				}
				else
				{
					//reset AI players for new target
					for(int i = 0; i < 11; i++)
					{
						curCompScriptRef[i].resetSpeed();
						curUserScriptRef[i].detectHandoff();
					}
					
					if(turnover)
					{
						//defenders become blockers
                        enableAllBlockers(curUserScriptRef);
						disableAllBlockers(curCompScriptRef);
					}
					else if(playType == PlayType.Pass)
					{
						enableAllBlockers(curCompScriptRef);
					}
				}
			}
			
			if(userOnOffense && onUserTeam)
			{
				//set user pos to catcher or runningback if on correct team
				if(ballHolderScript.getPosition() != "QB" || playType == PlayType.Pass || ballState == 6)
				{
					setUserPlayer(index);
				}
			}
			
			if(!userOnOffense && onsideKick && turnover)
			{
				//onside kick recovered by the user
				setUserPlayer(index);
			}

            if (PersistentData.pd.quickMatchType == QuickMatchType.SinglePlayer)
            {
                //change P2 control focus
                if (!userOnOffense)
                {
                    if (ballHolderScript.getPosition() != "QB" || playType == PlayType.Pass || ballState == 6)
                    {
                        setUserPlayerP2(index);
                    }
                }

                if (userOnOffense && onsideKick && turnover)
                {
                    //onside kick recovered by player 2
                    setUserPlayerP2(index);
                }
            }

            if (!userOnOffense && onUserTeam && PersistentData.pd.quickMatchType == QuickMatchType.CoachMode)
			{
				setUserPlayer(index);
			}
			
			ballState = 1;
			ballAnim.SetInteger("BallState", ballState);
			
			// A computer-controlled carrier runs toward z 52 at its current x.
			if(!userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.SinglePlayer)
			{
				ballHolderScript.target = new Vector3(ballHolderScript.trans.position.x, 0, 52);
			}
		}
		else
		{
			ballHolder = null;
			ballHolderScript = null;
		}
	}
	
	/// <summary>
	/// Puts all 11 players of a team into blocking mode.
	/// </summary>
	void enableAllBlockers(List<PlayerAI> playersScripts)
	{
		for(int i = 0; i < 11; i++)
		{
            playersScripts[i].lookForBlockers = true;
			playersScripts[i].blockType = 1;
		}
	}
	
	/// <summary>
	/// Takes all 11 out of blocking mode, so they tackle or pursue instead.
	/// </summary>
	void disableAllBlockers(List<PlayerAI> playersScripts)
	{
		for(int i = 0; i < 11; i++)
		{
			playersScripts[i].lookForBlockers = false;
			playersScripts[i].blockType = 0;
		}
	}
	
	/// <summary>
	/// Looks up the slot, then applies the same pickup rules as the index overload.
	/// </summary>
	public void setBallHolder(GameObject go, bool onUserTeam)
	{
		setBallHolder(getPlayerIndex(go), onUserTeam);
	}
	
	/// <summary>
	/// Returns the slot in whichever list holds go. Both teams use slots 0 to 10, so the caller's
	/// onUserTeam tells which list is meant. -1 if go is in neither.
	/// </summary>
	public int getPlayerIndex(GameObject go)
	{
		for(int i = 0; i < 11; i++)
		{
			if(curUserPlayers[i] == go)
			{
				return i;
			}
		}
		
		for(int j = 0; j < 11; j++)
		{
			if(curCompPlayers[j] == go)
			{
				return j;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Flags the turnover and counts it for the team that lost the ball, on runs and passes only.
	/// All catch and goal states are cleared, and both QBs leave their throw and stance animations.
	/// </summary>
	void setTurnover()
	{
		turnover = true;
        if (playType == PlayType.Run || playType == PlayType.Pass)
        {

            if (userOnOffense)
            {
                uTurnovers++;
            }
            else
            {
                cTurnovers++;
            }
        }
		
		//reset catch animations
		for(int i = 0; i < 11; i++)
		{
			curUserScriptRef[i].setCatchType(0);
			curUserScriptRef[i].caughtAnim = false;
			curUserScriptRef[i].reachedGoal = false;
			
			curCompScriptRef[i].setCatchType(0);
			curCompScriptRef[i].caughtAnim = false;
			curCompScriptRef[i].reachedGoal = false;
		}
		
		Animator anim2;
		anim2 = curUserScriptRef[5].getAnimator();
		anim2.SetBool(hash.throwBallBool, false);
		anim2.SetInteger(hash.stanceInt, 0);
		
		anim2 = curCompScriptRef[5].getAnimator();
		anim2.SetBool(hash.throwBallBool, false);
		anim2.SetInteger(hash.stanceInt, 0);
	}
	
	/// <summary>
	/// Drives the user's player from stick input. Turning is allowed before the snap or while in
	/// locomotion, and never during a throw windup. Speed eases toward 5.5. Animation speed is
	/// capped at 1.015.
	/// </summary>
	void MovementManagement(float horizontal, float vertical)
	{
		if(horizontal != 0 || vertical != 0)
		{
			if(!playActive || (anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState))
			{
				if(!throwStarted) //freeze players while the ball is being thrown
				{
					setRotation(horizontal, vertical, userPlayer, userPlayerScript);
				}
			}
			
			anim.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime);
		}
		else
		{
			anim.SetFloat(hash.speedFloat, 0.0f);
		}
		
		float speedPenalty = 0;

        // Defenders start slow after the snap and recover over 50 ticks. At tick 25 the penalty is
        // 0.15.
        if (!userOnOffense && playActive && playTimer < 50)
        {
            speedPenalty = ((50 - playTimer) / 50f) * 0.3f;
        }
		
		//cap maximum speed
        anim.speed = Mathf.Min(userPlayerSpeed - speedPenalty, 1.015f);
	}

    /// <summary>
    /// P2 version of MovementManagement. The early slowdown applies when P2 defends (0.35 at tick
    /// 0). Sprint adds 0.3 up to 1.10, using one sprint unit each call while in locomotion.
    /// </summary>
    void MovementManagementP2(float horizontal, float vertical)
    {
        if (horizontal != 0 || vertical != 0)
        {
            if (!playActive || (animP2.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState))
            {
                if (!throwStarted) //freeze players while the ball is being thrown
                {
                    setRotation(horizontal, vertical, userPlayerP2, userPlayerScriptP2);
                }
            }

            animP2.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime);
        }
        else
        {
            animP2.SetFloat(hash.speedFloat, 0.0f);
        }

        float speedPenalty = 0;

        if (userOnOffense && playActive && playTimer < 50)
        {
            speedPenalty = ((50 - playTimer) / 50f) * 0.35f;
        }

        if (!userOnOffense && userSprintP2 && userPlayerScriptP2.sprint > 0)
        {
            if (animP2.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
            {
                animP2.speed = Mathf.Min(userPlayerSpeedP2 + 0.3f, 1.10f);
                userPlayerScriptP2.sprint--;
            }
            else
            {
                animP2.speed = userPlayerSpeedP2 - speedPenalty;
            }
        }
        else
        {
            animP2.speed = userPlayerSpeedP2 - speedPenalty;
        }
    }
	
	/// <summary>
	/// Turns the player toward the stick direction by lerping the rigidbody's rotation by
	/// turnSmoothing × deltaTime each call. At 15 and 1/60 s, that is a quarter of the way per
	/// frame.
	/// </summary>
	void setRotation(float horizontal, float vertical, GameObject p, PlayerAI pScript)
	{
		Vector3 newDirection = new Vector3(horizontal, 0, vertical);
		
		if(newDirection != Vector3.zero)
		{
			Quaternion rotation = Quaternion.LookRotation(newDirection, Vector3.up);
			
			//stagger rotation to be smoother
			Quaternion actualRot = Quaternion.Lerp(pScript.rigidbd.rotation, 
	                                      rotation, 
	                                      turnSmoothing * Time.deltaTime);
			
			pScript.rigidbd.MoveRotation(actualRot);
		}
	}
}
