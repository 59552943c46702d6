/*
 * Runs the title menu: buttons slide panels in and out with half-second position tweens, show a
 * description of each quick-match type, and set the shared game type and match type before asking
 * the menu controller for the next state. Quick-match buttons first restore the main menu layout,
 * then start team selection. Season mode goes to the season screen with the match type forced to
 * player versus computer. The remaining buttons quit or open fixed web pages.
 */
using UnityEngine;

public class TitleScreenScript : MonoBehaviour {

	public GameObject logos;
	public GameObject navigation;
	public GameObject credits;
	public GameObject rules;
	public GameObject teamSelect;
	public GameObject quickMatchMenu;
	public UILabel matchDes;

	private SceneFadeScript fadeScript;

	void Start () {
		// Keeps the object tagged PersistentSound alive across scene loads.
		DontDestroyOnLoad (GameObject.FindGameObjectWithTag("PersistentSound"));
	}
	
	private void PlayQuickMatch() {
		PersistentData.pd.gameType = GameType.QuickMatch;
		// A quick match started here always puts the user's side at home.
		PersistentData.pd.userIsHome = true;
			
		MenuController.instance.SwitchGameState (GameState.TeamSelect);
	}
	
	public void PlaySeasonMode() {
		PersistentData.pd.gameType = GameType.SeasonMode;
		PersistentData.pd.quickMatchType = QuickMatchType.PlayerVsAI;
		MenuController.instance.SwitchGameState (GameState.Season);
	}

	public void ExitGame() {
		Application.Quit();
	}

	public void ShowPlayerVsAI()
	{
		matchDes.color = new Color(1,1,143f/255f);
		matchDes.text = "QUICK MATCH AGAINST THE COMPUTER";
	}

	public void ShowPlayerVsPlayer()
	{
		matchDes.color = new Color(1,1,143f/255f);
		matchDes.text = "LOCAL MULTIPLAYER\nREQUIRES TWO CONTROLLERS";
	}

	public void ShowCoachMode()
	{
		matchDes.color = new Color(1,1,143f/255f);
		matchDes.text = "CALL THE PLAYS AND\nWATCH THE ACTION!";
	}

	public void PlayPlayerVsAI()
	{
		// PlayQuickMatch does not set quickMatchType, so it is set here before the call.
		ShowMainMenu ();
		PersistentData.pd.quickMatchType = QuickMatchType.PlayerVsAI;
		PlayQuickMatch ();
	}

	public void PlayPlayerVsPlayer()
	{
		ShowMainMenu ();
	}

	public void PlayAIVsAI()
	{
		ShowMainMenu ();
		// The computer-versus-computer button runs as CoachMode.
		PersistentData.pd.quickMatchType = QuickMatchType.CoachMode;
		PlayQuickMatch ();
	}

	public void ShowQuickMatchTypes()
	{
		// Offsets are relative to the current position, so repeated calls push the panel a further
		// 1500 each time; ShowMainMenu restores absolute x positions.
		TweenPosition.Begin (navigation, .5f, new Vector3 (navigation.transform.localPosition.x + 1500, 
		                                                   navigation.transform.localPosition.y, 0));
		TweenPosition.Begin (quickMatchMenu, .5f, new Vector3 (249, -60,0));
	}

	public void ShowCredits()
	{
		TweenPosition.Begin (logos, .5f, new Vector3 (logos.transform.localPosition.x - 1500, 
		                                              logos.transform.localPosition.y, 0));
		TweenPosition.Begin (navigation, .5f, new Vector3 (navigation.transform.localPosition.x + 1500, 
		                                                   navigation.transform.localPosition.y, 0));
		TweenPosition.Begin (credits, .5f, new Vector3 (0, -100, 0));
	}

	public void ShowRules()
	{
		TweenPosition.Begin (logos, .5f, new Vector3 (logos.transform.localPosition.x - 1500, 
		                                              logos.transform.localPosition.y, 0));
		TweenPosition.Begin (navigation, .5f, new Vector3 (navigation.transform.localPosition.x + 1500, 
		                                                   navigation.transform.localPosition.y, 0));
		TweenPosition.Begin (rules, .5f, new Vector3 (0, -100, 0));
	}

	/// <summary>
	/// Puts logos and navigation back at fixed x positions and parks the credits, rules and
	/// quick-match panels far below, at y -900 or -1000.
	/// </summary>
	public void ShowMainMenu()
	{
		TweenPosition.Begin (logos, .5f, new Vector3 (-200, logos.transform.localPosition.y, 0));
		TweenPosition.Begin (navigation, .5f, new Vector3 (0, navigation.transform.localPosition.y, 0));
		TweenPosition.Begin (rules, .5f, new Vector3 (0, -900, 0));
		TweenPosition.Begin (credits, .5f, new Vector3 (0, -900, 0));
		TweenPosition.Begin (quickMatchMenu, .5f, new Vector3 (249, -1000,0));
	}

	public void QuitGame()
	{
		Application.Quit ();
	}
	
	/// <summary>
	/// These buttons open fixed web pages through the platform's default handler.
	/// </summary>
	public void PlayMoreGames() {
		Application.OpenURL ("http://www.studio.example");
	}
	
	public void LinkToFacebook() {
		Application.OpenURL ("http://www.facebook.com/ExampleStudio");
	}
	
	public void LinkToTwitter() {
		Application.OpenURL ("https://twitter.com/examplestudiodev");
	}

	public void LinkToGooglePlus() {
		Application.OpenURL ("https://plus.google.com/+ExampleStudioDev/posts");
	}

	public void LinkToYouTube() {
		Application.OpenURL ("https://www.youtube.com/channel/UC0000000000000000000000");
	}
	
	public void LinkToSollaNex() {
		Application.OpenURL ("http://studio.example");
	}
	
	public void LinkToKickStarter() {
		Application.OpenURL ("https://www.kickstarter.com/projects/000000000/example-game");
	}
}
