/*
 * Sets up a match-day scene once, when Unity calls Start, and fills the fields that the other
 * parts of this partial class read. It picks the international or domestic overlay canvas, fits
 * the UI and cameras to the screen's aspect ratio and to desktop or mobile, and caches panels,
 * controls and templates. It then loads the fixture, draws live tables when enabled, and creates
 * the soccer engine and the tactics screen. After that it builds kit, keeper and referee
 * materials, spawns every sprite and builds the stadium. The order matters: topPanel must be
 * chosen before the scoreboard lookups, and sm must exist before tactics, debug markings and the
 * init chain run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Facebook.Unity;

public partial class SeController : MonoBehaviour
{
	/// <summary>
	/// Runs its steps strictly top to bottom. Most lookups use GameObject.Find, which only returns
	/// active objects, so each object named in a path must still be active when it is looked up,
	/// even if it gets hidden right after.
	/// </summary>
	private void Start()
	{
		// Caps rendering at 30 frames per second and stops the device from dimming or sleeping
		// during a match.
		Application.targetFrameRate = 30;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The roster size sets both sprite arrays. With 18 players each team gets 17 outfield
		// slots, and with 23 it gets 22. The keeper at players[1] is spawned separately.
		NUM_PLAYERS = Game.isInternational ? 23 : 18;
		team1Players = new GameObject[NUM_PLAYERS - 1];
		team2Players = new GameObject[NUM_PLAYERS - 1];

		if (Game.isInternational)
		{
			// The old domestic canvas is renamed and then hidden. Renaming the international
			// canvas to "OverlayCanvasMatch" lets every later Find by that name or path reach it,
			// so the rest of Start does not need to know which variant is live.
			var oldMatch = GameObject.Find("OverlayCanvasMatch");
			oldMatch.name = "OverlayCanvasMatch_Old";
			oldMatch.SetActive(false);

			var newMatch = GameObject.Find("OverlayCanvasMatch_INT");
			newMatch.name = "OverlayCanvasMatch";

			// These references start on the international canvas. The desktop branch below can
			// replace some of them again.
			overViewScreen 	= newMatch.transform.Find("OverviewMode").gameObject;
			tacticsScreen 	= newMatch.transform.Find("TacticsScreenMatch").gameObject;
			playerStatsScreen 	= newMatch.transform.Find("PlayerStatsScreen").gameObject;

			tacticsControls	= newMatch.transform.Find("MatchOverlay/MatchDayTopPanel/TacticsControls").gameObject;
			matchControls	= newMatch.transform.Find("MatchOverlay/MatchDayTopPanel/MatchControls").gameObject;
			pitchControls	= newMatch.transform.Find("MatchOverlay/MatchDayTopPanel/2dMode").gameObject;

			liveTable = newMatch.transform.Find("OverviewMode/statsPanel/Table").gameObject;
			statistics = newMatch.transform.Find("OverviewMode/statsPanel/Stats").gameObject;
			liveScores = newMatch.transform.Find("OverviewMode/statsPanel/LatestScores").gameObject;
			allGames = newMatch.transform.Find("OverviewMode/statsPanel/AllGames").gameObject;
		}
		else
		{
			// Hides the international canvas, so the later Find("OverlayCanvasMatch") can only
			// reach the domestic one.
			GameObject.Find("OverlayCanvasMatch_INT").SetActive(false);
		}

		// Zoom in on the match view for ultrathin screens
		matchCanvas = GameObject.Find("OverlayCanvasMatch");

		// Ratios are height divided by width. 1080/1920 gives exactly 9/16 (0.5625), which is the
		// layout the canvas was sized for. Anything narrower counts as ultrathin.
		float defaultAspectRatio	= 9f / 16f;
		float desktopAspectRatio	= 3f / 4f;
		float desktopOffset		= 0f;
		float phoneAspectRatio		= (Screen.height + 111) / (float)Screen.width;  //iPhoneXR reports 896 instead of 1080, so we add 111 pixels for the notch
		float deviceAspectRatio = (Screen.height + desktopOffset) / Screen.width;
		float deviceScaleFactor = deviceAspectRatio / defaultAspectRatio;

		// Example: 1125/2436 ≈ 0.4618, which is below 0.5625, so deviceScaleFactor ≈ 0.821. The
		// reference width becomes 1920/0.821 ≈ 2338.5, and screenMargin ≈ (2338.5 − 1920)/2 ≈
		// 209.3.
		if (deviceAspectRatio < defaultAspectRatio)
		{
			isUltraThinScreen = true;

			// Reduce Canvas margins to maintain UI positioning on wider aspect ratios.
			screenMargin = (1920f / deviceScaleFactor - 1920f) / 2;

			CanvasScaler scaler = matchCanvas.GetComponent<CanvasScaler>();

			// Only the width changes. The height stays as authored, so the canvas matches the
			// wider shape of the screen.
			scaler.referenceResolution = new Vector2(1920f / deviceScaleFactor, scaler.referenceResolution.y);

			// Because we zoom in by reducing the canvas width, the match needs to be zoomed out using FOV.
			GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>().fieldOfView += 1;

			// Insets the left and right edges of every direct child of the canvas by screenMargin
			// and keeps their vertical offsets. This pulls the UI back into the 16:9 region in the
			// middle of the screen.
			for (int i = 0; i < matchCanvas.transform.childCount; i++)
			{
				RectTransform child = matchCanvas.transform.GetChild(i).GetComponent<RectTransform>();

				child.offsetMin = new Vector2(screenMargin, child.offsetMin.y);
				child.offsetMax = new Vector2(-screenMargin, child.offsetMax.y);
			}
		}

		if (Game.isDesktop)
		{
			// Uses an exact float comparison. Only a true 4:3 resolution such as 768/1024 = 0.75
			// keeps the AspectRatioFitter. A 4:3 screen can never be ultrathin, so the +1
			// field-of-view step above and the 4/3 multiplier below never both apply.
			if (deviceAspectRatio != desktopAspectRatio)
			{
				// Disable the AspectRatioFitter component on screens that are not 4:3.
				matchCanvas.GetComponent<AspectRatioFitter>().enabled = false;
			}

			if (deviceAspectRatio == desktopAspectRatio)
			{
				// Widens the game camera by a third, so a field of view of 60 would become 80. The
				// three cinema cameras are set to fixed values, and letterbox bars are shown.
				float fovMultiplier = 4 / 3f;
				GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>().fieldOfView = GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>().fieldOfView * fovMultiplier;
				GameObject.Find("CinemaCamera1").GetComponent<Camera>().fieldOfView = 95;
				GameObject.Find("CinemaCamera2").GetComponent<Camera>().fieldOfView = 110;
				GameObject.Find("CinemaCamera3").GetComponent<Camera>().fieldOfView = 110;

				matchCanvas.transform.Find("LetterBoxImageTop").gameObject.SetActive(true);
				matchCanvas.transform.Find("LetterBoxImageBottom").gameObject.SetActive(true);

				// On 4:3 the standard top panel is used and the desktop one is hidden. Both panels
				// must still be active here for GameObject.Find to locate them.
				topPanel = GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel");
				topPanel.SetActive(true);
				GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop").gameObject.SetActive(false);

			}
			else
			{
				topPanel = GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop");
				topPanel.SetActive(true);
				GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel").gameObject.SetActive(false);
			}

			CanvasScaler matchCamvasScaler = GameObject.Find("OverlayCanvasMatch").GetComponent<CanvasScaler>();

			matchCamvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;

			// With a constant pixel size the scale is 0.65 × width / 1920. At 1920 wide that is
			// 0.65, and at 1024 wide it is about 0.347.
			float referenceResolutionMultiplier = 1920f / (float)Screen.width;

			matchCamvasScaler.scaleFactor = 0.65f / referenceResolutionMultiplier;

			// Disable previous overlay views.
			tacticsScreen.SetActive(false);

			// Change to the desktop scaled UI for views.
			tacticsScreen = GameObject.Find("OverlayCanvasMatch").transform.Find("TacticsScreen_Desktop").gameObject;

			// MODIFY TEAM SHEET COMPONENTS TO MATCH SCREEN ADJUSTMENTS.

			if (deviceAspectRatio == desktopAspectRatio)
			{
				// The layout numbers differ by variant. On the international desktop screen
				// SubBench sits at the root of the tactics screen, while the domestic one has it
				// under TacticsBG.
				if (Game.isInternational == false)
				{
					tacticsScreen.transform.Find("TacticPitch/Formation").GetComponent<RectTransform>().sizeDelta = new Vector2(860, 936);
					tacticsScreen.transform.Find("TacticPitch/Formation").GetComponent<RectTransform>().localPosition = new Vector3(0, -4.74f, 0);
					tacticsScreen.transform.Find("TacticsBG/SubBench").GetComponent<GridLayoutGroup>().cellSize = new Vector2(130, 90);
					tacticsScreen.transform.Find("TacticsBG/SubBench").GetComponent<GridLayoutGroup>().spacing = new Vector2(89.83f, 50);
					tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").GetComponent<VerticalLayoutGroup>().spacing = -100;
				}
				else
				{
					tacticsScreen.transform.Find("TacticPitch/Formation").GetComponent<RectTransform>().sizeDelta = new Vector2(750, 936);
					tacticsScreen.transform.Find("TacticPitch/Formation").GetComponent<RectTransform>().localPosition = new Vector3(0, -4.74f, 0);
					tacticsScreen.transform.Find("SubBench").GetComponent<GridLayoutGroup>().cellSize = new Vector2(130, 110);
					tacticsScreen.transform.Find("SubBench").GetComponent<GridLayoutGroup>().spacing = new Vector2(89.83f, 50);
					tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").GetComponent<VerticalLayoutGroup>().spacing = -100;
				}
			}

			// Swaps the overview field to the desktop version, so later code that uses
			// overViewScreen drives the desktop panel.
			overViewScreen.SetActive(false);
			overViewScreen = GameObject.Find("OverlayCanvasMatch").transform.Find("OverviewMode_Desktop").gameObject;
			overViewScreen.SetActive(true);

			// Re-points the control groups to whichever top panel was chosen above. Without this
			// they would keep pointing at the domestic or international standard panel.
			tacticsControls	= topPanel.transform.Find("TacticsControls").gameObject;
			matchControls	= topPanel.transform.Find("MatchControls").gameObject;
			pitchControls	= topPanel.transform.Find("2dMode").gameObject;

			// Desktop adjustment of Last 5 Possession Bar.
			StartCoroutine(AdjustLast5PossesionForDesktop());
		}
		else
		{
			// Disable the AspectRatioFitter component on non-desktop platforms (iOS, Android)
			matchCanvas.GetComponent<AspectRatioFitter>().enabled = false;
			// Mobile always uses the standard top panel, and the controls are found through the
			// MatchOverlay path.
			topPanel = GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel");
			matchOverlayD = matchCanvas.transform.Find("MatchOverlay").gameObject;
			tacticsControls	= matchOverlayD.transform.Find("MatchDayTopPanel/TacticsControls").gameObject;
			matchControls	= matchOverlayD.transform.Find("MatchDayTopPanel/MatchControls").gameObject;
			pitchControls	= matchOverlayD.transform.Find("MatchDayTopPanel/2dMode").gameObject;
		}

		statsPanel = matchCanvas.transform.Find("PlayerStatsScreen/playerStatsPanel/Stats").gameObject;

		// GET FIXTURE INFO

		seFixInfo = new SeFixtureInfo();

		SetMatchProperties();

		// The live table button starts hidden. It is only shown for league fixtures (type 2) or
		// continental fixtures (type 4) in the group stage, after draw points are added and the
		// tables are drawn. The bool passed to DrawLeagueTablesTesting is true only in the
		// continental case.
		if (Game.instance != null && Constants.LIVE_SCORES_ENABLED)
		{
			GameObject overviewMode = matchCanvas.transform.Find("OverviewMode").gameObject;

			GameObject liveTableButton = overviewMode.transform.Find("statsPanel/Panel/LiveTableBtn").gameObject;
			liveTableButton.SetActive(false);

			// Trigger all draw penalty points before starting game/simulation.
			if (g_matchday_nextfix.competitiontype == 2)
			{
				AddStartGameDrawPoints();
				DrawLeagueTablesTesting(false);

				liveTableButton.SetActive(true);
			}
			else if (g_matchday_nextfix.competitiontype == 4)
			{
				// Indexes the continental competition list by the fixture's competitionid. The id
				// must be a valid index into that list.
				ContinentalComp comp = Game.instance.g_continentalCompetitions[g_matchday_nextfix.competitionid];

				if (comp.Status == ContinentalCompStatus.GroupStage)
				{
					AddStartGameDrawPoints();
					DrawLeagueTablesTesting(true);

					liveTableButton.SetActive(true);
				}
			}

			DrawAllCurrentGamesPlayed();
		}

		statsPanel = matchCanvas.transform.Find("PlayerStatsScreen/playerStatsPanel/Stats").gameObject;

		// Caches the row templates for home and away, for both starters and substitutes, for use
		// in building the player stats view.
		homePlayersPanel = statsPanel.transform.Find("HomePlayers").gameObject;
		awayPlayersPanel = statsPanel.transform.Find("AwayPlayers").gameObject;
		homePlayerTemplate = homePlayersPanel.transform.Find("HomePlayer").gameObject;
		homePlayerSubTemplate = homePlayersPanel.transform.Find("HomePlayerSub").gameObject;
		awayPlayerTemplate = awayPlayersPanel.transform.Find("AwayPlayer").gameObject;
		awayPlayerSubTemplate = awayPlayersPanel.transform.Find("AwayPlayerSub").gameObject;

		// Localises the two tactics buttons through Translation using the keys "cancel" and
		// "confirm".
		tacticsControls.transform.Find("CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
		tacticsControls.transform.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");

		GameObject.Find("IntroCamera").GetComponent<Camera>().enabled = true;

		UpdateCameraZoom();

		// These ids drive the weather, the home/away choice and the stadium below.
		int homeTeamDataID = seFixInfo.fixtureInfo.home.clubDataID;
		int awayTeamDataID = seFixInfo.fixtureInfo.away.clubDataID;

		weatherController = GameObject.Find("PitchExtras/Sun").GetComponent<MatchTimeOfDay>();

		// International matches pass the home team's stadium id. Domestic matches pass the club
		// data id straight through.
		if(Game.isInternational)
		{
			weatherController.RandomiseTimeOfDay(InternationalGame.Instance.g_InternationalTeamData[homeTeamDataID].StadiumDataID);
		}
		else
		{
			weatherController.RandomiseTimeOfDay(homeTeamDataID);
		}

		SetFogDensity();


		// Find all the components we need to turn on and off to show/hide ui elements
		scoreboard = new CanvasGroup[3];

		// These lookups follow topPanel, so the scoreboard and control-bar groups belong to the
		// same panel that was chosen for desktop, 4:3 or mobile.
		Transform topPanelTransform = topPanel.transform;
		scoreboard[0] = topPanelTransform.Find("HomeTeam").GetComponent<CanvasGroup>();
		scoreboard[1] = topPanelTransform.Find("AwayTeam").GetComponent<CanvasGroup>();
		scoreboard[2] = topPanelTransform.Find("ScorePanel").GetComponent<CanvasGroup>();

		matchControlsBar = new CanvasGroup[4];

		matchControlsBar[0] = topPanelTransform.Find("2dMode").GetComponent<CanvasGroup>();
		matchControlsBar[1] = topPanelTransform.Find("Background").GetComponent<CanvasGroup>();
		matchControlsBar[2] = topPanelTransform.Find("MatchControls").GetComponent<CanvasGroup>();
		matchControlsBar[3] = topPanelTransform.Find("CameraButton").GetComponent<CanvasGroup>();

		commentaryBar = GameObject.Find("OverlayCanvasMatch/MatchOverlay/CommentryBox").GetComponent<CanvasGroup>();

		// On the first run the key is written as 0 and highlightButton is not called, so
		// highlightMode keeps its current value. On later runs the saved mode is applied.
		if (!PlayerPrefs.HasKey("HighlightMode"))
		{
			PlayerPrefs.SetInt("HighlightMode", 0);
		}
		else
		{
			highlightButton(PlayerPrefs.GetInt("HighlightMode"));
		}

		test = gameObject.AddComponent<ExampleClass>();

		// Creates one AudioSource per clip at matching indices. The sounds array must already hold
		// at least clips.Length slots.
		for (int j = 0; j < clips.Length; j++)
		{
			sounds[j] = gameObject.AddComponent<AudioSource>();
			sounds[j].clip = clips[j];
		}

		// The engine is created only after the UI is ready. The tactics, match stats and pitch
		// dimensions used below all come from sm.
		sm = new cSoccerEngine(seed, this);

		sm.match.highlightMode = highlightMode;

		ballRot = Quaternion.identity;

		print(gameObject.name);

		// Any home club data id other than ManagedClubID gives "away". That key selects both the
		// tactics and the player stats shown on the tactics screen.
		homeAway = (homeTeamDataID == ManagedClubID) ? "home" : "away";

		cTactics tacticsMatch = sm.match.getTeamTactics(homeAway, true);

		// initialise tactics match screen
		tacticsMatchScreen = tacticsScreen.GetComponent<TacticsMatchScreen>();
		// The screen is given the live match tactics. copy() then loads originalInst from their
		// current inst before play begins.
		tacticsMatchScreen.tacticsMatch = tacticsMatch;
		tacticsMatchScreen.originalInst.copy(tacticsMatchScreen.tacticsMatch.inst);
		tacticsMatchScreen.matchPlayerStats = sm.match.matchStats.teams[homeAway].playerStats;

		fixtureKitHelper = new FixtureKitHelper();
		// The six kit colours go in as home primary/secondary, away-home pair and away pair. The
		// helper's resolved colours are read back from homeColour1/2 and awayColour1/2.
		fixtureKitHelper.SetFixtureKits(
		                                HomeColour1,
		                                HomeColour2,
		                                AwayHomeColour1,
		                                AwayHomeColour2,
		                                AwayColour1,
		                                AwayColour2
		                                );

		// generate kits

		Material homeTeam1 = new Material(playerMaterial);
		Material homeTeam2 = new Material(playerMaterial);
		homeTeam1.color = fixtureKitHelper.homeColour1;
		homeTeam2.color = fixtureKitHelper.homeColour2;

		Material awayTeam1 = new Material(playerMaterial);
		Material awayTeam2 = new Material(playerMaterial);
		awayTeam1.color = fixtureKitHelper.awayColour1;
		awayTeam2.color = fixtureKitHelper.awayColour2;

		// If the away primary exactly equals the home primary, the away kit swaps its two colours
		// so the teams differ.
		if (awayTeam1.color == homeTeam1.color)
		{
			awayTeam1.color = fixtureKitHelper.awayColour2;
			awayTeam2.color = fixtureKitHelper.awayColour1;
		}

		// Goalkeeper colour fallback: green, then red if green is within 0.35 of either team's
		// primary, then blue if red is too. Blue is not checked again.
		Material keeperColour = new Material(playerMaterial);
		keeperColour.color = Color.green;

		float tolerance = 0.35f;

		if (compareColours(keeperColour.color, homeTeam1.color, tolerance) || compareColours(keeperColour.color, awayTeam1.color, tolerance))
		{
			keeperColour.color = Color.red;

			if (compareColours(keeperColour.color, homeTeam1.color, tolerance) || compareColours(keeperColour.color, awayTeam1.color, tolerance))
			{
				keeperColour.color = Color.blue;
			}
		}

		// Referee colour follows the same pattern with black, then yellow, then cyan.
		Material refColour = new Material(playerMaterial);
		refColour.color = Color.black;

		if (compareColours(refColour.color, homeTeam1.color, tolerance) || compareColours(refColour.color, awayTeam1.color, tolerance))
		{
			refColour.color = Color.yellow;
			if (compareColours(refColour.color, homeTeam1.color, tolerance) || compareColours(refColour.color, awayTeam1.color, tolerance))
			{
				refColour.color = Color.cyan;
			}
		}

		string homeName = seFixInfo.fixtureInfo.home.name;
		string awayName = seFixInfo.fixtureInfo.away.name;

		// Temporary gk movement
		team1Keeper = GameObject.Instantiate(playerPrefab);
		// Home goalkeeper from players[1]. Its name is written to all four text meshes, and both
		// models share the keeperColour material.
		team1Keeper.name = homeName + " " + seFixInfo.fixtureInfo.home.players[1].surName;

		team1Keeper.transform.SetParent(transform, false);
		team1Keeper.transform.Translate(-Vector2.right * 2);

		team1Keeper.transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;
		team1Keeper.transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;
		team1Keeper.transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;
		team1Keeper.transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[1].surName;

		team1Keeper.transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
		team1Keeper.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
		team1Keeper.transform.Find("NightShadow").gameObject.SetActive(nightMatch ? true : false);

		team2Keeper = GameObject.Instantiate(playerPrefab);
		team2Keeper.name = awayName + " " + seFixInfo.fixtureInfo.away.players[1].surName;

		team2Keeper.transform.SetParent(transform, false);
		team2Keeper.transform.Translate(-Vector2.right * 2);

		team2Keeper.transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;
		team2Keeper.transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;
		team2Keeper.transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;
		team2Keeper.transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[1].surName;

		team2Keeper.transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
		team2Keeper.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
		team2Keeper.transform.Find("NightShadow").gameObject.SetActive(nightMatch ? true : false);

		GameObject matchDebugText = GameObject.Find("debugMatchText");

		// i runs from 1 to NUM_PLAYERS−1. Slot i−1 takes players[i+1], so with 18 players the
		// slots 0..16 map to players[2..18]. players must have at least NUM_PLAYERS+1 entries, and
		// index 0 is not read here.
		for (int i = 1; i < NUM_PLAYERS; i++)
		{
			team1Players[i - 1] = GameObject.Instantiate(playerPrefab);
			team1Players[i - 1].name = homeName + " " + seFixInfo.fixtureInfo.home.players[i + 1].surName;

			team1Players[i - 1].transform.SetParent(transform, false);

			team1Players[i - 1].transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;
			team1Players[i - 1].transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;
			team1Players[i - 1].transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;
			team1Players[i - 1].transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.home.players[i + 1].surName;

			// Every home outfield sprite shares the same two material instances, so changing
			// homeTeam1 or homeTeam2 later recolours the whole team.
			team1Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterials = new Material[] {homeTeam1, homeTeam2};
			team1Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterials = new Material[] {homeTeam1, homeTeam2};

			// Moves each sprite i units along its negative local x so they start spread out. z is
			// then set to zPos − 0.5.
			team1Players[i - 1].transform.Translate(-Vector2.right * (i * 1));

			team1Players[i - 1].transform.localPosition = new Vector3(team1Players[i - 1].transform.localPosition.x, team1Players[i - 1].transform.localPosition.y, zPos - 0.5f);
			team1Players[i - 1].transform.Find("NightShadow").gameObject.SetActive(nightMatch ? true : false);

			// A squad player listed with pos 1 is given the goalkeeper material on both models.
			if (seFixInfo.fixtureInfo.home.players[i + 1].pos == 1)
			{
				team1Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
				team1Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
			}
		}

		// Mirrors the home loop for the away squad, using the away materials and the away players
		// list.
		for (int i = 1; i < NUM_PLAYERS; i++)
		{
			team2Players[i - 1] = GameObject.Instantiate(playerPrefab);
			team2Players[i - 1].name = awayName + " " + seFixInfo.fixtureInfo.away.players[i + 1].surName;
			team2Players[i - 1].transform.SetParent(transform, false);
			team2Players[i - 1].transform.Find("Name/PlayerName").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;
			team2Players[i - 1].transform.Find("Name/NameShadow").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;
			team2Players[i - 1].transform.Find("RealName/PlayerNameReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;
			team2Players[i - 1].transform.Find("RealName/NameShadowReal").GetComponent<TextMesh>().text = seFixInfo.fixtureInfo.away.players[i + 1].surName;

			team2Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterials = new Material[] {awayTeam1, awayTeam2};
			team2Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterials = new Material[] {awayTeam1, awayTeam2};

			team2Players[i - 1].transform.Translate(-Vector2.right * (i * 1));

			team2Players[i - 1].transform.localPosition = new Vector3(team2Players[i - 1].transform.localPosition.x, team2Players[i - 1].transform.localPosition.y, zPos - 0.5f);
			team2Players[i - 1].transform.Find("NightShadow").gameObject.SetActive(nightMatch ? true : false);

			if (seFixInfo.fixtureInfo.away.players[i + 1].pos == 1)
			{
				team2Players[i - 1].transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
				team2Players[i - 1].transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = keeperColour;
			}
		}

		// The international build takes both team ids. The domestic build uses only the home id.
		// The bool flags are passed the same way in both.
		if (Game.isInternational)
		{
			// Set the stadium to be built for the international game.
			GameObject.Find("PitchExtras").GetComponentInChildren<StadiumGenerator>(true).GenerateStadiumInt(homeTeamDataID, awayTeamDataID, true, false);
		}
		else
		{
			GameObject.Find("PitchExtras").GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(homeTeamDataID, true, false);
		}

		// Hoardings

		if (Game.instance.IsChinaBuild == false)
		{
			// Takes the current material list of one hoarding, replaces slot 1 with the
			// advertising material and gives the same array to all four sides. The source renderer
			// must have at least two materials.
			Material[] HoardingsMaterialsAll = GameObject.Find("PitchExtras/HoardingsE").GetComponent<MeshRenderer>().materials;
			HoardingsMaterialsAll[1] = Resources.Load<Material>("PitchAdvertising");

			GameObject.Find("PitchExtras/HoardingsE").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
			GameObject.Find("PitchExtras/HoardingsN").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
			GameObject.Find("PitchExtras/HoardingsW").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
			GameObject.Find("PitchExtras/HoardingsS").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
		}
		else
		{
			Material[] HoardingsMaterialsAll = GameObject.Find("PitchExtras/HoardingsN").GetComponent<MeshRenderer>().materials;
			HoardingsMaterialsAll[1] = Resources.Load<Material>("PitchAdvertisingChinaSM18");

			GameObject.Find("PitchExtras/HoardingsE").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
			GameObject.Find("PitchExtras/HoardingsN").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
			GameObject.Find("PitchExtras/HoardingsW").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
			GameObject.Find("PitchExtras/HoardingsS").GetComponent<MeshRenderer>().materials = HoardingsMaterialsAll;
		}

		if (showDebugMarkings == true)
		{ 
			// Debug points use a 104 × 78 pitch centred on the origin, so pw = 52 and pd = 39. For
			// example, a penalty spot distance of 11 places the spots at x = −41 and x = 41.
			float pitchwidth = 104f; 
			float pitchdepth = 78f;
			float pw = pitchwidth / 2f;
			float pd = pitchdepth / 2f;
			cMatchSetup.cDimensions dimensions = sm.matchSetup.dimensions;

			List<v3d> markings = new List<v3d>();

			// The markings list holds 31 points in total: 2 penalty spots, 4 goalposts, 8
			// penalty-box corners, 8 goal-area corners, 5 centre-circle points and 4 corner flags.
			markings.Add(new v3d(dimensions.penaltyspot - pw, 0, 0));
			markings.Add(new v3d(pw - dimensions.penaltyspot, 0, 0));

			// goal centres and corners
			markings.Add(new v3d(-pw, -dimensions.goal.vy / 2, 0));
			markings.Add(new v3d(pw, -dimensions.goal.vy / 2, 0));
			markings.Add(new v3d(-pw, dimensions.goal.vy / 2, 0));
			markings.Add(new v3d(pw, dimensions.goal.vy / 2, 0));
			//penaltybox

			markings.Add(new v3d(-pw, -dimensions.penaltyarea.y / 2, 0));
			markings.Add(new v3d(dimensions.penaltyarea.x - pw, dimensions.penaltyarea.y / 2, 0));
			markings.Add(new v3d(-pw, dimensions.penaltyarea.y / 2, 0));
			markings.Add(new v3d(dimensions.penaltyarea.x - pw, -dimensions.penaltyarea.y / 2, 0));
			markings.Add(new v3d(pw - dimensions.penaltyarea.x, -dimensions.penaltyarea.y / 2, 0));
			markings.Add(new v3d(pw, dimensions.penaltyarea.y / 2, 0));
			markings.Add(new v3d(pw - dimensions.penaltyarea.x, dimensions.penaltyarea.y / 2, 0));
			markings.Add(new v3d(pw, -dimensions.penaltyarea.y / 2, 0));

			//goalarea

			markings.Add(new v3d(-pw, -dimensions.goalarea.y / 2, 0));
			markings.Add(new v3d(dimensions.goalarea.x - pw, dimensions.goalarea.y / 2, 0));
			markings.Add(new v3d(-pw, dimensions.goalarea.y / 2, 0));
			markings.Add(new v3d(dimensions.goalarea.x - pw, -dimensions.goalarea.y / 2, 0));
			markings.Add(new v3d(pw - dimensions.goalarea.x, -dimensions.goalarea.y / 2, 0));
			markings.Add(new v3d(pw, dimensions.goalarea.y / 2, 0));
			markings.Add(new v3d(pw - dimensions.goalarea.x, dimensions.goalarea.y / 2, 0));
			markings.Add(new v3d(pw, -dimensions.goalarea.y / 2, 0));

			//centreCircle

			markings.Add(new v3d(0, 0, 0));
			markings.Add(new v3d(dimensions.centreCircle, 0, 0));
			markings.Add(new v3d(-dimensions.centreCircle, 0, 0));
			markings.Add(new v3d(0, dimensions.centreCircle, 0));
			markings.Add(new v3d(0, -dimensions.centreCircle, 0));

			// corners

			markings.Add(new v3d(-pw, -pd, 0));
			markings.Add(new v3d(pw, -pd, 0));
			markings.Add(new v3d(-pw, pd, 0));
			markings.Add(new v3d(pw, pd, 0));

			// Each point is converted with pitchToScreen and spawned as a child named
			// "DebugPoint:" followed by its list index.
			for(int i = 0; i < markings.Count; i++)
			{
				GameObject debugPoint = Instantiate(pitchDebugPoint, transform, false);
				debugPoint.transform.localPosition = pitchToScreen(markings[i]);

				debugPoint.name = "DebugPoint:" + i;
			}
		}

		// The referee is placed at the same depth as the players and turned −90° around z. Its
		// material is the refColour chosen above.
		referee = GameObject.Instantiate(refereePrefab);
		referee.name = "RefereeSprite";

		referee.transform.SetParent(transform, false);
		referee.transform.Translate(-Vector2.right);
		referee.transform.localPosition = new Vector3(referee.transform.localPosition.x, referee.transform.localPosition.y, zPos - 0.5f);
		referee.transform.localRotation = Quaternion.Euler(0, 0, -90);

		referee.transform.Find("PlayerModel").GetComponent<MeshRenderer>().sharedMaterial = refColour;
		referee.transform.Find("PlayerModelRealSize").GetComponent<MeshRenderer>().sharedMaterial = refColour;
		referee.transform.Find("NightShadow").gameObject.SetActive(nightMatch ? true : false);

		// The physio and medic get the same −90° rotation and night-shadow handling as the
		// referee, but their z is left at the prefab value.
		physio = GameObject.Instantiate(physioPrefab);
		physio.name = "PhysioSprite";

		physio.transform.SetParent(transform, false);
		physio.transform.Translate(-Vector2.right);
		physio.transform.localRotation = Quaternion.Euler(0, 0, -90);
		physio.transform.Find("NightShadow").gameObject.SetActive(nightMatch ? true : false);

		medic = GameObject.Instantiate(medicPrefab);
		medic.name = "MedicSprite";

		medic.transform.SetParent(transform, false);
		medic.transform.Translate(-Vector2.right);
		medic.transform.localRotation = Quaternion.Euler(0, 0, -90);
		medic.transform.Find("NightShadow").gameObject.SetActive(nightMatch ? true : false);

		ball = GameObject.Instantiate(ballPrefab);
		ball.name = "BallSprite";

		ball.transform.SetParent(transform, false);
		ball.transform.Translate(-Vector2.right);

		// Caches the ball's visual and shadow transforms in both scales so later updates don't
		// need to look them up again.
		ballVisual = ball.transform.Find("BallVisual");
		ballShadow = ball.transform.Find("BallShadow");
		ballVisualReal = ball.transform.Find("BallVisualReal");
		ballShadowReal = ball.transform.Find("BallShadowReal");

		// The init chain runs only once the engine, kits and every sprite exist. ChangeView then
		// applies the stored currentView.
		initMatch(seFixInfo);
		InitMatchOverlay(seFixInfo);
		SetupMatchCameras();
		SetUpSideBar();
		InitMatchStatsView(seFixInfo);
		InitPlayerStatsView(seFixInfo);
		ChangeView(currentView, false);

		//Tutorial
		if (Application.identifier.Contains("com.jallevik.sm2018"))
		{
			// A particular application identifier selects the alternative tutorial object. Every
			// other build uses "Tutorial".
			tutorial = matchCanvas.transform.Find("ChinaTutorial").gameObject;
		}
		else
		{
			tutorial = matchCanvas.transform.Find("Tutorial").gameObject;
		}

		tutorialObject = tutorial.GetComponent<Tutorial>();
		tutorialObject.InitTutorial();

		// If the tutorial is enabled and at its match-day stage, it is moved on one stage and
		// tutorialShown is set.
		if (tutorialObject.getEnableTutorial() && tutorialObject.isMatchDayTutorial())
		{
			tutorialObject.GotoNextStage();
			tutorialShown = true;
		}

		// setup kit colors for commentary
		sm.match.commentary.SetupHomeAwayColours(fixtureKitHelper.homeColour1, fixtureKitHelper.awayColour1);

		// Background music for the match
		GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MATCH_BACKGROUND);

		// PlayerPrefs.GetInt returns 0 for a missing key, so sound is on unless "SFX" has been
		// saved as a non-zero value.
		if (PlayerPrefs.GetInt("SFX") == 0)
		{
			soundOn = true;
		}
		else
		{
			soundOn = false;
		}
	}
}
