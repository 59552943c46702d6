/*
 * Slides the menu panels to show one screen at a time and turns gameplay and season scripts on or
 * off to match. `Awake` records each panel's starting local position and uses it as that panel's
 * resting spot. `SwitchGameState` first disables all six referenced scripts and then re-enables
 * only those the target state needs. It then tweens panels over 0.5 seconds: the chosen panel goes
 * to (0,0) and the others go back to recorded positions. `Start` opens on the main menu.
 */
using UnityEngine;

public enum GameState { MainMenu, GamePlay, TeamSelect, Season, SeasonHome, SeasonTeamSelect, GameOver };

public class MenuController
    : MonoBehaviour
{
    public static MenuController instance;

    public GameObject mainMenu;
    public GameObject teamSelect;
    public GameObject gameSelect;
    public GameObject seasonSelect;
    public GameObject seasonHome;
    public GameObject seasonTeamSelect;

    private Vector2 mainMenuOffScreenPosition;
    private Vector2 teamSelectOffScreenPosition;
    private Vector2 gameSelectOffScreenPosition;
    private Vector2 seasonSelectOffScreenPosition;
    private Vector2 seasonHomeOffScreenPosition;
    private Vector2 seasonTeamSelectOffScreenPosition;

    //need references to these objects;
    public GameSetup gameSetup;
    public CameraMovement cameraMovement;
    public BallScript ballScript;
    public SeasonHomeScript seasonHomeScript;
    public SeasonSelectScript seasonSelectScript;
    public HUDScript hudScript;

    private void Awake()
    {
        // Only the first instance becomes the shared one. A later instance does not replace it,
        // but it still records its own positions.
        if (instance == null)
        {
            instance = this;
        }

        // These reads must happen before any tween moves a panel. `Awake` runs before `Start`
        // calls `SwitchGameState`, so they capture the scene layout.
        mainMenuOffScreenPosition = mainMenu.transform.localPosition;
        teamSelectOffScreenPosition = teamSelect.transform.localPosition;
        gameSelectOffScreenPosition = gameSelect.transform.localPosition;
        seasonSelectOffScreenPosition = seasonSelect.transform.localPosition;
        seasonHomeOffScreenPosition = seasonHome.transform.localPosition;
        seasonTeamSelectOffScreenPosition = seasonTeamSelect.transform.localPosition;
    }

	// Use this for initialization
	void Start ()
    {
        SwitchGameState(GameState.MainMenu);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SwitchGameState(GameState state)
    {
        // Disabling everything first means each case only has to switch on its own scripts.
        // GameOver has no case, so it falls to default with all six disabled and no panel moved.
        hudScript.enabled = false;
        seasonSelectScript.enabled = false;
        cameraMovement.enabled = false;
        gameSetup.enabled = false;
        ballScript.enabled = false;
        seasonHomeScript.enabled = false;

        switch (state)
        {
            case GameState.MainMenu:

                // `MusicController` sets its instance in `OnEnable`, so it may be absent here.
                // Music is simply skipped when it is.
                if (MusicController.instance != null)
                {
                    MusicController.instance.PlayMusic();
                }

                // Team select goes to the main menu's recorded position, and in the other states
                // the main menu goes to team select's. The MainMenu and TeamSelect cases leave
                // seasonTeamSelect where it is.
                TweenPosition.Begin(teamSelect, 0.5f, mainMenuOffScreenPosition);
                TweenPosition.Begin(mainMenu, 0.5f, new Vector2(0.0f, 0.0f));
                TweenPosition.Begin(gameSelect, 0.5f, gameSelectOffScreenPosition);
                TweenPosition.Begin(seasonSelect, 0.5f, seasonSelectOffScreenPosition);
                TweenPosition.Begin(seasonHome, 0.5f, seasonHomeOffScreenPosition);
                // Unlike the music call, this has no null check, so a `MobileController` must be
                // present in the scene.
                MobileController.instance.ShowOnScreenControls(false);
                break;
            case GameState.TeamSelect:
                TweenPosition.Begin(teamSelect, 0.5f, new Vector2(0.0f, 0.0f));
                TweenPosition.Begin(mainMenu, 0.5f, teamSelectOffScreenPosition);
                TweenPosition.Begin(gameSelect, 0.5f, gameSelectOffScreenPosition);
                TweenPosition.Begin(seasonSelect, 0.5f, seasonSelectOffScreenPosition);
                TweenPosition.Begin(seasonHome, 0.5f, seasonHomeOffScreenPosition);
                MobileController.instance.ShowOnScreenControls(false);
                break;
            case GameState.GamePlay:
                if (MusicController.instance != null)
                {
                    MusicController.instance.PlayStadium();
                }
                // Only gameplay turns these four scripts back on, so ball, camera and HUD logic
                // stop in every menu state.
                hudScript.enabled = true;
                gameSetup.enabled = true;
                cameraMovement.enabled = true;
                ballScript.enabled = true;
                TweenPosition.Begin(teamSelect, 0.5f, mainMenuOffScreenPosition);
                TweenPosition.Begin(mainMenu, 0.5f, teamSelectOffScreenPosition);
                TweenPosition.Begin(gameSelect, 0.5f, new Vector2(0.0f, 0.0f));
                TweenPosition.Begin(seasonSelect, 0.5f, seasonSelectOffScreenPosition);
                TweenPosition.Begin(seasonHome, 0.5f, seasonHomeOffScreenPosition);
                TweenPosition.Begin(seasonTeamSelect, 0.5f, seasonTeamSelectOffScreenPosition);
                MobileController.instance.ShowOnScreenControls(false);
                break;
            case GameState.Season:
                seasonSelectScript.enabled = true;
                TweenPosition.Begin(teamSelect, 0.5f, mainMenuOffScreenPosition);
                TweenPosition.Begin(mainMenu, 0.5f, teamSelectOffScreenPosition);
                TweenPosition.Begin(gameSelect, 0.5f, gameSelectOffScreenPosition);
                TweenPosition.Begin(seasonSelect, 0.5f, new Vector2(0.0f, 0.0f));
                TweenPosition.Begin(seasonHome, 0.5f, seasonHomeOffScreenPosition);
                TweenPosition.Begin(seasonTeamSelect, 0.5f, seasonTeamSelectOffScreenPosition);
                MobileController.instance.ShowOnScreenControls(false);
                break;
            case GameState.SeasonHome:
                seasonHomeScript.enabled = true;
                TweenPosition.Begin(teamSelect, 0.5f, mainMenuOffScreenPosition);
                TweenPosition.Begin(mainMenu, 0.5f, teamSelectOffScreenPosition);
                TweenPosition.Begin(gameSelect, 0.5f, gameSelectOffScreenPosition);
                TweenPosition.Begin(seasonSelect, 0.5f, seasonSelectOffScreenPosition);
                TweenPosition.Begin(seasonHome, 0.5f, new Vector2(0.0f, 0.0f));
                TweenPosition.Begin(seasonTeamSelect, 0.5f, seasonTeamSelectOffScreenPosition);
                MobileController.instance.ShowOnScreenControls(false);
                break;
            case GameState.SeasonTeamSelect:
                print("YES!");
                // The season team picker reuses the season home script rather than the season
                // select script.
                seasonHomeScript.enabled = true;
                TweenPosition.Begin(teamSelect, 0.5f, mainMenuOffScreenPosition);
                TweenPosition.Begin(mainMenu, 0.5f, teamSelectOffScreenPosition);
                TweenPosition.Begin(gameSelect, 0.5f, gameSelectOffScreenPosition);
                TweenPosition.Begin(seasonSelect, 0.5f, seasonSelectOffScreenPosition);
                TweenPosition.Begin(seasonHome, 0.5f, seasonHomeOffScreenPosition);
                TweenPosition.Begin(seasonTeamSelect, 0.5f, new Vector2(0.0f, 0.0f));
                MobileController.instance.ShowOnScreenControls(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Takes no arguments, so it suits callers that can only invoke a no-argument method.
    /// </summary>
    public void SwitchToSeason()
    {
        SwitchGameState(GameState.Season);
    }
}
