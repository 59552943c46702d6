/*
 * The scenes the scripts load, made in code as the editor would have saved them: each object with
 * the project's real scripts on it, the names and tags the scripts look up, and the inspector
 * fields a scene sets. Only what the scripts read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Engine.sceneLoader calls this with the name passed to Engine.LoadScene. Only "Splash" and
	/// "Title Screen" are built; any other name prints a notice and leaves the scene empty.
	/// </summary>
	public static void Load(string scene)
	{
		switch (scene)
		{
			case "Splash": Splash(); break;
			case "Title Screen": TitleScreen(); break;
			default: Console.WriteLine("Scene '" + scene + "' is not built by the host."); break;
		}
	}

	/// <summary>
	/// The parent is set with world position not kept, so the new object keeps a zero local
	/// position under its parent. The tag is set only when one is given.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// Returns the GameObject rather than the label, so callers that need the UILabel fetch it with
	/// GetComponent.
	/// </summary>
	static GameObject Label(string name, GameObject parent, string text)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	/// <summary>
	/// Splash's script is added directly instead of through Add, so it is not recorded in scripts
	/// and never passes through Fill. Its two labels are wired by hand.
	/// </summary>
	static void Splash()
	{
		GameObject root = Make("Splash");
		SplashScript splash = root.AddComponent<SplashScript>();
		splash.title = Label("Title", root, "AXIS FOOTBALL");
		splash.altText = Label("AltText", root, "Presented by the developers");
	}

	// Team folders under Uniforms/ and Resources/JerseryNumber/, in team-index order.
	static readonly string[] Teams = { "arizona", "atlanta", "baltimore", "buffalo", "carolina", "chicago", "cincinatti",
		"cleveland", "dallas", "denver", "detroit", "greenbay", "houston", "indianapolis", "jacksonville", "kansascity",
		"miami", "minnesota", "newengland", "neworleans", "newyorkhulks", "newyorkrockets", "oakland", "philadelphia",
		"pittsburgh", "sandiego", "sanfrancisco", "seattle", "stlouis", "tampabay", "tennessee", "washington" };

	/// <summary>
	/// Holds every script built for the title scene, in creation order. Fill walks this list, and
	/// Item hands out the first entry of a requested type, so when a type occurs twice the earlier
	/// registration wins.
	/// </summary>
	static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

	static T Add<T>(GameObject go) where T : MonoBehaviour
	{
		T script = go.AddComponent<T>();
		scripts.Add(script);
		return script;
	}

	/// <summary>
	/// Program.Visible sums local positions up the tree and only shows points within 640
	/// horizontally and 360 vertically. A panel placed at 2000 or 4000 is therefore off screen,
	/// with all its children, until it is moved in.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, float x, float y)
	{
		GameObject go = Make(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Order matters here. Objects and scripts are created and wired by hand first, then Fill
	/// supplies every public field still empty. The hand positions need the transforms Fill made.
	/// MatchScreen and SeasonScreens run last because they reparent and hide objects that only
	/// exist after Fill.
	/// </summary>
	static void TitleScreen()
	{
		// Clearing drops scripts from an earlier load, so Item cannot hand out an instance from a
		// previous build.
		scripts.Clear();
		Add<PersistentData>(Make("PersistentData"));
		GameObject sound = Make("PersistentSound", null, "PersistentSound");
		sound.AddComponent<AudioSource>();
		Add<AudioFadeScript>(sound);
		sound.AddComponent<UIWidget>();
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>().loop = true;
		Add<MusicController>(music);
		Make("ScreenFader", null, "ScreenFader").AddComponent<UIWidget>();
		GameObject camera = Make("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		CameraMovement cameraMovement = Add<CameraMovement>(camera);
		cameraMovement.enabled = false;
		// Both transform fields point at the camera object's own transform.
		cameraMovement.trans = camera.transform;
		cameraMovement.cameraTrans = camera.transform;
		TitleScreenCameraScript sky = Add<TitleScreenCameraScript>(Make("TitleCamera"));
		sky.sunrise = Make("sunrise").transform;
		sky.sunset = Make("sunset").transform;
		sky.sunrise.gameObject.AddComponent<MeshRenderer>();
		sky.sunset.gameObject.AddComponent<MeshRenderer>();

		GameObject gc = Make("GameController", null, "GameController");
		gc.AddComponent<AudioSource>();
		GameSetup game = Add<GameSetup>(gc);
		game.enabled = false;
		game.stadium = music; // the stadium sound is the music source in a match
		// These are added by type and registered by hand, so Fill can give any field of one of
		// these types the single instance on GameController.
		foreach (Type t in new[] { typeof(Plays), typeof(HashIDs), typeof(SollaNexScript), typeof(TeamRosterScript),
			typeof(AchievementManager), typeof(SceneFadeScript), typeof(UnityAdsManager) })
			scripts.Add((MonoBehaviour)gc.AddComponent(t));
		GameObject announcer = Make("Announcer", gc);
		announcer.AddComponent<AudioSource>();
		// The announcer's source is wired explicitly to the AudioSource on its own child object.
		Add<AnnouncerScript>(announcer).announcerAudio = announcer.GetComponent<AudioSource>();
		GameObject qb = Make("QBAudio", gc);
		qb.AddComponent<AudioSource>();
		Add<QBAudioScript>(qb);
		GameObject pool = Make("UniformPool");
		MobileUniformTexturePool texturePool = Add<MobileUniformTexturePool>(pool);
		// Single throws unless a team's uniform list holds exactly one "Home" and exactly one
		// "Away" entry, so every folder named in Teams must supply both.
		texturePool.allTeamUniforms = Teams.Select(t => new UnifromStruct { teamName = t,
			homeTexture = Uniform.GetUniformsFor(t).Single(u => u.UniformName == "Home").UniformTexture,
			awayTexture = Uniform.GetUniformsFor(t).Single(u => u.UniformName == "Away").UniformTexture }).ToList();
		Add<UniformManager>(pool);
		Add<TeamUniformSelector>(pool);

		// The field with both end zones, on layer 9, where a touch's ray picks a pass target; its top is the ground.
		GameObject field = Make("Field");
		field.layer = 9;
		// The box is 40 by 1 by 80 and centred at (0, -0.5, 24), so its top face lies at y 0. It
		// spans x from -20 to 20 and z from -16 to 64.
		field.transform.position = new Vector3(0, -0.5f, 24);
		field.AddComponent<BoxCollider>().size = new Vector3(40, 1, 80);
		GameObject ball = Make("Football");
		ball.transform.position = new Vector3(0, 1, -40);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.14f;
		ball.AddComponent<AudioSource>();
		Add<BallScript>(ball).enabled = false;
		// The same ball object fills both of GameSetup's ball fields.
		game.ball = game.football = ball;
		GameObject spot = Make("LandingSpot");
		spot.AddComponent<MeshRenderer>();
		spot.AddComponent<Animation>();
		game.landingSpotScript = Add<LandingSpotScript>(spot);
		game.landingSpot = spot;
		// The four lists start empty so the player loop can append to them. Because they are no
		// longer null, Fill leaves them alone.
		game.curUserPlayers = new List<GameObject>();
		game.curCompPlayers = new List<GameObject>();
		game.curUserScriptRef = new List<PlayerAI>();
		game.curCompScriptRef = new List<PlayerAI>();
		// Indexes 0 to 10 become UserPlayer0 to UserPlayer10, and 11 to 21 become CompPlayer0 to
		// CompPlayer10. For example, i = 13 gives CompPlayer2 at x 39, z 40. List order matches
		// the index.
		for (int i = 0; i < 22; i++)
		{
			GameObject p = Make((i < 11 ? "User" : "Comp") + "Player" + i % 11);
			p.transform.position = new Vector3(i * 3, 0, 40);
			Rigidbody body = p.AddComponent<Rigidbody>();
			body.useGravity = false; // players keep to the field; their scripts move them
			body.freezeRotation = true;
			CapsuleCollider capsule = p.AddComponent<CapsuleCollider>();
			capsule.center = new Vector3(0, 1, 0); // a player's capsule stands on the feet
			capsule.radius = 0.4f;
			p.AddComponent<AudioSource>();
			p.AddComponent<Animator>();
			// Because trans is set here, Fill skips it.
			PlayerAI ai = Add<PlayerAI>(p);
			ai.trans = p.transform;
			(i < 11 ? game.curUserPlayers : game.curCompPlayers).Add(p);
			(i < 11 ? game.curUserScriptRef : game.curCompScriptRef).Add(ai);
		}
		// These two names are also GameSetup's public field names, set by reflection at the end of
		// each pass. GetField returns null for an unknown name, so renaming either field makes the
		// SetValue call throw.
		foreach (string side in new[] { "homeSideline", "awaySideline" })
		{
			GameObject line = Make(side);
			SidelineManager manager = Add<SidelineManager>(line);
			manager.players = new SidelinePlayer[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject p = Make("Sideline" + i, line);
				p.AddComponent<Animator>();
				SidelinePlayer player = manager.players[i] = Add<SidelinePlayer>(p);
				player.bodyRend = Make("body", p).AddComponent<MeshRenderer>();
				// This UniformManager is added directly, not through Add. It stays out of scripts,
				// so Item keeps handing out the pool's instance.
				player.uniManager = p.AddComponent<UniformManager>();
				// Fill only sets public fields, so these two private fields are set here by
				// reflection. The renderer list holds the body renderer, and the jersey number
				// gets its own child renderer.
				typeof(UniformManager).GetField("uniformComponents", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player.uniManager, new Renderer[] { player.bodyRend });
				typeof(UniformManager).GetField("jerseyNumber", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player.uniManager, Make("number", p).AddComponent<MeshRenderer>());
			}
			typeof(GameSetup).GetField(side).SetValue(game, manager);
		}

		GameObject ui = Make("UI Root");
		// Every panel starts 2000 or 4000 units off centre, so none shows at load.
		GameObject mainMenu = Panel("MainMenu", ui, 2000, 0), teamSelect = Panel("TeamSelect", ui, -2000, 0);
		GameObject hud = Panel("HUD", ui, 0, 2000), seasonSelect = Panel("SeasonSelect", ui, 0, -2000);
		GameObject seasonHome = Panel("SeasonHome", ui, 4000, 0), seasonTeamSelect = Panel("SeasonTeamSelect", ui, -4000, 0);
		MenuController menu = Add<MenuController>(Make("MenuController", ui));
		menu.mainMenu = mainMenu; menu.teamSelect = teamSelect; menu.gameSelect = hud;
		menu.seasonSelect = seasonSelect; menu.seasonHome = seasonHome; menu.seasonTeamSelect = seasonTeamSelect;
		Add<MobileController>(Make("MobileController", hud));

		// The store's (0, -300) adds to the main menu's (2000, 0). It reaches the screen only
		// while the menu is centred.
		StoreEvenHandler store = Add<StoreEvenHandler>(Panel("Store", mainMenu, 0, -300));
		store.buyButton = Make("buyButton", store.gameObject);
		store.restoreButton = Make("restoreButton", store.gameObject);
		Buttons(store, store.buyButton, "buyGame");
		Buttons(store, store.restoreButton, "restorePurchaes");
		TitleScreenScript title = Add<TitleScreenScript>(mainMenu);
		title.logos = Panel("logos", mainMenu, -200, 0);
		title.navigation = Panel("navigation", mainMenu, 0, 0);
		// Credits and rules sit 900 units below the main menu, so they stay off screen even while
		// the menu is centred.
		title.credits = Panel("credits", mainMenu, 0, -900);
		Label("CreditsText", title.credits, "CREDITS | Design, code and art by the developers");
		title.rules = Panel("rules", mainMenu, 0, -900);
		Label("RulesText", title.rules, "RULES | Four downs to gain ten yards. Score more points than the other team.");
		title.quickMatchMenu = Panel("quickMatchMenu", mainMenu, 249, -1000);
		title.matchDes = Label("matchDes", title.quickMatchMenu, "").GetComponent<UILabel>();
		title.teamSelect = teamSelect;
		// Each name becomes a child button under navigation whose message goes to the
		// TitleScreenScript's object. The host's press command finds the button by this name.
		Buttons(title, title.navigation, "ShowQuickMatchTypes", "PlaySeasonMode", "ShowCredits", "ShowRules", "QuitGame", "ExitGame",
			"PlayMoreGames", "LinkToFacebook", "LinkToTwitter", "LinkToGooglePlus", "LinkToYouTube", "LinkToSollaNex", "LinkToKickStarter");
		Buttons(title, title.quickMatchMenu, "ShowPlayerVsAI", "ShowPlayerVsPlayer", "ShowCoachMode", "PlayPlayerVsAI",
			"PlayPlayerVsPlayer", "PlayAIVsAI", "ShowMainMenu");
		Buttons(title, title.credits, "ShowMainMenu");
		Buttons(title, title.rules, "ShowMainMenu");

		// The quick-match picker is registered first, so any TeamSelectionScript field that Fill
		// sets receives it rather than the season picker.
		TeamSelectScreen(teamSelect, false);
		TeamSelectScreen(seasonTeamSelect, true);

		Add<SeasonSelectScript>(seasonSelect).enabled = false;
		SeasonHomeScript home = Add<SeasonHomeScript>(seasonHome);
		home.enabled = false;
		// Holds one entry per team. Each item is linked back to the home script along with its
		// team index.
		home.seasonStatItems = new SeasonStatsUI[32];
		home.stats = Make("stats", seasonHome);
		// stats starts inactive, so its 32 items and their children are hidden.
		home.stats.SetActive(false);
		for (int i = 0; i < 32; i++)
		{
			SeasonStatsUI item = home.seasonStatItems[i] = Add<SeasonStatsUI>(Make("SeasonStats" + i, home.stats));
			item.seasonScript = home;
			item.teamIndex = i;
		}
		HUDScript hudScript = Add<HUDScript>(hud);
		hudScript.enabled = false;
		Add<PlaySelection>(Make("PlaySelection", hud));
		Add<AudibleScript>(Make("Audibles", hud));
		Add<KickControlScript>(Make("KickControl", hud));
		// The pause menu object is the HUD script's mainMenu field, and it starts inactive.
		hudScript.mainMenu = Make("PauseMenu", hud);
		Add<PauseMenuController>(hudScript.mainMenu);
		hudScript.mainMenu.SetActive(false);
		Add<ShowMessageScript>(Make("Message", hud));

		// Walks a copy of the list and fills each script's remaining public fields with scene
		// objects or blank assets.
		foreach (MonoBehaviour script in scripts.ToList()) Fill(script);
		// Fill created the four hand transforms as children named after their fields, so they can
		// only be placed after it runs.
		foreach (PlayerAI ai in game.curUserScriptRef.Concat(game.curCompScriptRef))
		{
			// A player carries his hands at his sides, at hand height.
			ai.rightHandFinger.localPosition = ai.rightHand.localPosition = new Vector3(0.3f, 1.1f, 0.2f);
			ai.leftHandFinger.localPosition = new Vector3(-0.3f, 1.1f, 0.2f);
		}
		MatchScreen(game, hudScript, hud);
		SeasonScreens(seasonSelect.GetComponent<SeasonSelectScript>(), home);
	}

	/// <summary>The match HUD: labels inside the panels that show them, panels closed until the
	/// scripts open them, and the buttons of each panel.</summary>
	static void MatchScreen(GameSetup game, HUDScript h, GameObject hud)
	{
		game.HUD = hud;
		// Fill created GameSetup's label fields as children of GameController. Moving them under
		// the HUD makes them show and hide with it.
		foreach (FieldInfo f in typeof(GameSetup).GetFields().Where(f => f.FieldType == typeof(UILabel)))
			((UILabel)f.GetValue(game)).transform.SetParent(hud.transform, false);
		// Each HUDScript label field is routed to a panel by name. A "qb" prefix, an "Off" suffix
		// or one of the five listed names goes to offensive stats. A "Def" suffix or the other
		// five names goes to defensive stats. The two named texts go to their own panels, an "Lbl"
		// suffix goes to the pause menu, and everything else goes to game stats. The "qb" test
		// runs first, so a qb field ending in "Def" still lands on offense.
		foreach (FieldInfo f in typeof(HUDScript).GetFields().Where(f => f.FieldType == typeof(UILabel) || f.FieldType == typeof(UILabel[])))
		{
			GameObject panel = f.Name.StartsWith("qb") || f.Name.EndsWith("Off") || new[] { "rushes", "rushYards", "receptions", "recYards", "touchdowns" }.Contains(f.Name)
				? h.playerStatsOff : f.Name.EndsWith("Def") || new[] { "tackles", "sacks", "knockdowns", "ints", "fumRec" }.Contains(f.Name) ? h.playerStatsDef
				: f.Name == "halftimeTxt" ? h.halftimeBG : f.Name == "formationHelpTxt" ? h.formationHelp : f.Name.EndsWith("Lbl") ? h.mainMenu : h.gameStats;
			foreach (UILabel l in f.GetValue(h) is UILabel[] all ? all : new[] { (UILabel)f.GetValue(h) }) l.transform.SetParent(panel.transform, false);
		}
		// HUDScript and PlaySelection hold the same two objects, so showing or hiding them from
		// either script acts on one panel.
		h.playsBG = game.playsSelection.playsBG;
		h.playSelectionBG = game.playsSelection.playsUIFrame;
		// The five star rows (10 items each) and the matchup logos go to the matchup menu. The
		// game-stats logos go to the game-stats panel.
		foreach (string field in new[] { "passingStars", "rushingStars", "rushDefStars", "passDefStars", "specialStars", "matchupLogos", "gameStatsLogos" })
			foreach (GameObject item in (GameObject[])typeof(HUDScript).GetField(field).GetValue(h))
				item.transform.SetParent((field == "gameStatsLogos" ? h.gameStats : h.matchupMenu).transform, false);
		PlaySelection plays = game.playsSelection;
		// All play graphics, flip buttons, both headers and the audible button go inside the play
		// frame, so hiding the frame hides them too.
		foreach (GameObject item in plays.offPlayGraphics.Concat(plays.defPlayGraphics).Concat(plays.flippedPlayGraphics).Concat(plays.flipBtns)
			.Concat(new[] { plays.offPlayHeader, plays.defPlayHeader, plays.audiblesBtn }))
			item.transform.SetParent(plays.playsUIFrame.transform, false);
		foreach (GameObject item in new[] { plays.playBtn1, plays.playBtn2, plays.playBtn3 }) item.transform.SetParent(plays.playsBG.transform, false);
		// The play graphics, the audible panel and button, and the kick panel start inactive.
		foreach (GameObject item in plays.offPlayGraphics.Concat(plays.defPlayGraphics).Concat(plays.flippedPlayGraphics)
			.Concat(new[] { plays.audiblesBG, game.audibleSelection.audibleBtn, game.audibleSelection.audibleBG, game.kickScript.kickBG }))
			item.SetActive(false);
		foreach (GameObject panel in new[] { h.gameStats, h.playerStatsOff, h.playerStatsDef, h.halftimeBG, h.formationHelp, h.closeBtn, h.ins1, h.ins2 })
			panel.SetActive(false);
		Buttons(h, hud, "ShowGameStats", "ShowOffPlayerStats", "ShowDefPlayerStats", "ShowMainMenu", "CallTimeout");
		Buttons(h, h.matchupMenu, "SelectKickoff", "SelectKickReturn");
		Buttons(h, h.mainMenu, "ToggleSound", "ToggleAnnouncer", "ExitGame", "HideMainMenu");
		Buttons(h, h.gameStats, "HideGameStats");
		Buttons(h, h.playerStatsOff, "HideOffPlayerStats");
		Buttons(h, h.playerStatsDef, "HideDefPlayerStats");
		Buttons(h, h.closeBtn, "HideAllMenus");
		Buttons(h, h.halftimeBG, "StartSecondHalf");
		Buttons(h, h.endGamePSBtn, "ExitGame");
		// The camera button hangs in the HUD but sends its message to the camera script's object.
		Buttons(game.cameraScript, h.cameraTypeBtn, "ToggleCameraType");
		// Formations 1 to 8 hang under the offense header and 9 to 16 under the defense header.
		// For example, SelectFormation10 is pressable only while defPlayHeader shows.
		for (int i = 1; i <= 16; i++) Buttons(plays, i <= 8 ? plays.offPlayHeader : plays.defPlayHeader, "SelectFormation" + i);
		// Plays 1 to 3 hang directly on the play background, while plays 4 to 6 each sit on their
		// own play button.
		Buttons(plays, plays.playsBG, "SelectPlay1", "SelectPlay2", "SelectPlay3");
		Buttons(plays, plays.playBtn1, "SelectPlay4");
		Buttons(plays, plays.playBtn2, "SelectPlay5");
		Buttons(plays, plays.playBtn3, "SelectPlay6");
		foreach (GameObject flip in plays.flipBtns) Buttons(plays, flip, "ToggleFlip");
		Buttons(plays, plays.audiblesBG, "HideAudibles");
		// The frame and background are deactivated only after every child and button is attached,
		// so the whole play picker starts hidden.
		plays.playsUIFrame.SetActive(false);
		plays.playsBG.SetActive(false);
	}

	/// <summary>The three save slots side by side, each with its labels, logos, open and erase buttons;
	/// the season home's standings, playoff and score panels with their buttons.</summary>
	static void SeasonScreens(SeasonSelectScript select, SeasonHomeScript home)
	{
		// Fill built each slot's logo array with 32 entries, because the field names end in
		// "Logos".
		GameObject[][] logos = { select.slot1Logos, select.slot2Logos, select.slot3Logos };
		for (int i = 0; i < 3; i++)
		{
			// The three slots sit at x -400, 0 and 400 inside the season-select panel, which
			// itself starts 2000 below centre.
			GameObject slot = Panel("Slot" + (i + 1), select.gameObject, -400 + 400 * i, 0);
			// Each of these four label arrays holds three entries from Fill, one per slot.
			foreach (Component c in new Component[] { select.weekTxt[i], select.recordTxt[i], select.diffTxt[i], select.emptySlotTxt[i] })
				c.transform.SetParent(slot.transform, false);
			select.emptySlotTxt[i].text = "EMPTY SLOT";
			foreach (GameObject logo in logos[i].Concat(new[] { select.deleteBtn[i] })) { logo.transform.SetParent(slot.transform, false); logo.SetActive(false); }
			// The slot panel carries the open button, while the erase button hangs on the slot's
			// own delete button.
			Buttons(select, slot, "SelectSlot" + (i + 1));
			Buttons(select, select.deleteBtn[i], "DeleteSlot" + (i + 1));
		}
		Buttons(select, select.gameObject, "FadeToTitleScreen");

		// Each of the four standings columns holds 32 labels, stacked 20 units apart under
		// standings. For example, index 5 sits at y -100.
		foreach (UILabel[] column in new[] { home.teamRanksLbl, home.teamRecordsLbl, home.teamPlusMinusLbl, home.teamNamesLbl })
			for (int i = 0; i < column.Length; i++) { column[i].transform.SetParent(home.standings.transform, false); column[i].transform.localPosition = new Vector3(0, -20 * i, 0); }
		foreach (UILabel label in home.playoffNamesLbl) label.transform.SetParent(home.playoffMenu.transform, false);
		foreach (UILabel label in new[] { home.userName, home.scoreMargin, home.statusText }) label.transform.SetParent(home.scoreSubmitWindow.transform, false);
		home.scoreSubmitWindow.SetActive(false);
		Buttons(home, home.gameObject, "ToggleSeasonStats", "SetCoachMode", "SetPlayerMode", "ShowScoreSubmit", "FadeToTitleScreen");
		// Creates ten sort buttons, SortOn1 to SortOn10, all under standings.
		for (int i = 1; i <= 10; i++) Buttons(home, home.standings, "SortOn" + i);
		Buttons(home, home.playGameBtn, "PlayWeek");
		Buttons(home, home.scoreSubmitWindow, "SubmitScore", "CloseScoreSubmit");
	}

	/// <summary>A team picker: the 32 team buttons, two rating views, the start button and the difficulty panel.</summary>
	static void TeamSelectScreen(GameObject panel, bool season)
	{
		TeamSelectionScript teams = Add<TeamSelectionScript>(panel);
		teams.seasonMode = season;
		// The difficulty panel sits 1000 below the picker, so it stays off screen while the picker
		// is centred.
		teams.diffBG = Panel("diffBG", panel, 0, -1000);
		teams.instructions = Label("instructions", panel, "").GetComponent<UILabel>();
		Buttons(teams, teams.diffBG, "SelectDifficulty1", "SelectDifficulty2", "SelectDifficulty3", "SelectDifficulty4", "HideDifficultySelect");
		Buttons(teams, panel, "FadeToTitleScreen");
		OnTeamSelectStats[] views = new OnTeamSelectStats[2];
		// Builds one scroll view per side. Side 0 selects team 1 and starts at index 0; side 1
		// selects team 2 and starts at index 1.
		for (int side = 0; side < 2; side++)
		{
			GameObject view = Make("TeamScrollView" + (side + 1), panel);
			view.AddComponent<UIGrid>();
			OnTeamSelectStats stats = views[side] = Add<OnTeamSelectStats>(view);
			stats.selectingTeam = side + 1;
			stats.startingIndex = side;
			stats.centerOnChild = view.AddComponent<UICenterOnChild>();
			// Adds one child per team, named from Teams, as the objects the view can centre on.
			stats.possibleCenterObjects = Teams.Select(t => Make(t, view)).ToList();
			stats.teamSelection = teams;
		}
		// The two views are linked to each other both ways.
		views[0].otherScrollView = views[1];
		views[1].otherScrollView = views[0];
		// Unlike the buttons made by Buttons, the start button also carries a UIButton and a
		// BoxCollider. Its message goes to the picker's panel, which holds TeamSelectionScript.
		GameObject start = Make("StartButton", panel);
		start.AddComponent<UIButton>();
		start.AddComponent<BoxCollider>();
		UIButtonMessage startMessage = start.AddComponent<UIButtonMessage>();
		startMessage.target = panel;
		startMessage.functionName = "SetTeamChoice";
		// Both views share this one start button.
		views[0].startButton = views[1].startButton = start;
		// Creates Hover0 to Hover31, one per team index.
		for (int i = 0; i < 32; i++) Buttons(teams, panel, "Hover" + i);
	}

	/// <summary>A button for each named method, sending to the script's object.</summary>
	static void Buttons(MonoBehaviour script, GameObject parent, params string[] methods)
	{
		// Each method gets a child named "<method>Button". The host lists and presses it only
		// while its parent chain is visible, and press matches it on functionName.
		foreach (string method in methods)
		{
			UIButtonMessage b = Make(method + "Button", parent).AddComponent<UIButtonMessage>();
			// The message goes to the script's object, not to the button's parent, so a button can
			// hang in one panel and call a script elsewhere.
			b.target = script.gameObject;
			b.functionName = method;
		}
	}

	// How many items an inspector array holds, by field name; others hold one.
	static int Size(string field)
	{
		// Fill calls this for each array it builds. Per-team lists get 32 entries, save-slot lists
		// 3, offensive stat rows 9 and defensive stat rows 14.
		switch (field)
		{
			case "logos": case "hitAreas": case "endZoneGraphics": case "jerseyNumbers": case "HUDLogos": case "teamNames":
			case "teamRanksLbl": case "teamRecordsLbl": case "teamPlusMinusLbl": case "teamNamesLbl": case "slots": return 32;
			case "passingStars": case "rushingStars": case "rushDefStars": case "passDefStars": case "specialStars": return 10;
			case "weekTxt": case "recordTxt": case "diffTxt": case "emptySlotTxt": case "deleteBtn": return 3;
			case "numsOff": case "namesOff": case "rushes": case "rushYards": case "receptions": case "recYards": case "touchdowns": return 9;
			case "numsDef": case "namesDef": case "tackles": case "sacks": case "knockdowns": case "ints": case "fumRec": return 14;
			case "playoffNamesLbl": return 16;
			case "uiCameras": return 2;
			case "offPlayGraphics": case "defPlayGraphics": case "flippedPlayGraphics": return 9;
			case "flipBtns": return 6;
			case "timeouts": return 6;
			case "playerSounds": return 14;
			// Any other name ending in "Logos", such as slot1Logos or matchupLogos, gets 32
			// entries; everything else gets 4.
			default: return field.EndsWith("Logos") ? 32 : 4;
		}
	}

	// Fields the scripts set themselves while playing; a scene leaves them empty.
	static readonly string[] RunTimeFields = { "userPlayer", "userPlayerP2", "ballHolder", "ballHolderScript", "handOffTarget",
		"passTarget", "inBlockWith", "inBlockWithScript", "coverageOn", "coveringPlayerScript", "lastShown" };

	/// <summary>Sets each inspector field the explicit wiring left empty: the scene's script of that
	/// type, a child object carrying the component, or a blank texture, material or clip.</summary>
	static void Fill(MonoBehaviour script)
	{
		// Only public instance fields are considered.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(script);
			// A field is skipped when it already holds a value (an empty array counts as unset) or
			// is listed in RunTimeFields. Since && binds tighter than ||, a listed field is
			// skipped even when it is null.
			if (v != null && !(v is Array a && a.Length == 0) || RunTimeFields.Contains(f.Name)) continue;
			Type t = f.FieldType;
			// Only one-dimensional arrays of a fillable element type are built. Arrays of project
			// scripts fall through to Item, which returns null for array types, so they stay
			// unset.
			if (t.IsArray && t.GetArrayRank() == 1 && Fillable(t.GetElementType()))
			{
				Array items = Array.CreateInstance(t.GetElementType(), Size(f.Name));
				// Names ending in "ogos" get team-named items, so a 32-long matchupLogos holds
				// "logo:arizona" through "logo:washington". Other arrays use the field name plus
				// index, as in weekTxt0 to weekTxt2.
				bool teams = f.Name.EndsWith("ogos");
				for (int i = 0; i < items.Length; i++) items.SetValue(Item(t.GetElementType(), teams ? "logo:" + Teams[i] : f.Name + i, script), i);
				f.SetValue(script, items);
			}
			else if (t == typeof(List<GameObject>)) f.SetValue(script, Enumerable.Range(0, 4).Select(i => Make(f.Name + i, script.gameObject)).ToList());
			else if ((v = Item(t, f.Name, script)) != null) f.SetValue(script, v);
		}
	}

	static bool Fillable(Type t)
	{
		// Textures, materials, clips, GameObjects and any component qualify. The exception is a
		// MonoBehaviour from the project's own assembly, identified by comparing with GameSetup's
		// assembly.
		return t == typeof(Texture) || t == typeof(Material) || t == typeof(AudioClip) || t == typeof(GameObject)
			|| typeof(Component).IsAssignableFrom(t) && !(typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(GameSetup).Assembly);
	}

	static object Item(Type t, string name, MonoBehaviour owner)
	{
		// Assets are blank: a 1×1 texture, an empty material, and a clip named after the field.
		if (t == typeof(Texture)) return new Texture2D(1, 1);
		if (t == typeof(Material)) return new Material();
		if (t == typeof(AudioClip)) return new AudioClip { name = name };
		// Types that are neither components nor GameObjects yield null.
		if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) return null;
		// A registered script of the requested type comes first, so every GameSetup field receives
		// the one on GameController.
		MonoBehaviour existing = scripts.FirstOrDefault(s => t.IsInstanceOfType(s));
		if (existing != null) return existing;
		// A field named "trans" always gets the owner's own transform.
		if (name == "trans") return owner.transform;
		// Next, a component of that type already on the owner is reused, such as a player's
		// Rigidbody or AudioSource. GameObject and Transform skip this step, so each such field
		// gets its own child.
		if (t != typeof(GameObject) && t != typeof(Transform) && owner.GetComponent(t) != null) return owner.GetComponent(t);
		// A project script that is not registered is left null rather than created.
		if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(GameSetup).Assembly) return null;
		// Otherwise a new child named after the field is made under the owner.
		GameObject go = Make(name, owner.gameObject);
		if (t == typeof(GameObject))
		{
			// GameObjects for GameSetup get a MeshRenderer. Any other owner gets a UISprite whose
			// sprite name is the field name, which Program.Screenshot lists.
			if (owner is GameSetup) go.AddComponent<MeshRenderer>();
			else go.AddComponent<UISprite>().spriteName = name;
			// loadingImage starts at alpha 0, below Program.Visible's 0.01 threshold, so it counts
			// as faded out.
			if (name == "loadingImage") go.GetComponent<UISprite>().alpha = 0;
			return go;
		}
		if (t == typeof(Transform)) return go.transform;
		// Renderer and Collider fields get a MeshRenderer or BoxCollider; any other component type
		// is added as itself.
		return go.AddComponent(t == typeof(Renderer) || t == typeof(Collider) ? (t == typeof(Renderer) ? typeof(MeshRenderer) : typeof(BoxCollider)) : t);
	}
}
