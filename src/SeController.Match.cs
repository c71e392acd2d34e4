using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The match controller's state and its frame loop: it plays the engine at the chosen speed,
/// draws the players and the ball, shows the score, clock, commentary, goals and cards, opens the
/// tactics screen when the engine asks, and at full time saves the result and goes back to the
/// game's scene.
/// </summary>
public partial class SeController : MonoBehaviour
{
	#region scene references
	public GameObject playerPrefab;
	public GameObject refereePrefab;
	public GameObject physioPrefab;
	public GameObject medicPrefab;
	public GameObject ballPrefab;
	public GameObject pitchDebugPoint;
	public Material playerMaterial;
	/// <summary>
	/// One clip for each SND_ index.
	/// </summary>
	public AudioClip[] clips;
	public Sprite goalIcon;
	public Sprite redCard;
	public Sprite yellowCard;
	public Sprite secondYellow;
	public Sprite soundOnIcon;
	public Sprite soundOffIcon;
	public bool showDebugMarkings;
	public float zPos;
	public float fogDensity;
	#endregion

	public static float VOLUME_WHISTLE = 0.6f;
	public static float VOLUME_BALL = 0.5f;
	public static float VOLUME_ROAR = 1.0f;
	public static float VOLUME_JEER = 0.5f;

	/// <summary>
	/// Screen units per metre of pitch.
	/// </summary>
	private const float PITCH_SCALE = 0.1f;

	public int[] matchSpeeds = { 1, 2, 4, 8 };
	public int speedLevel;
	public int highlightMode;

	#region match
	public cSoccerEngine sm;
	public SeFixtureInfo seFixInfo;
	public Fixture g_matchday_nextfix;
	public int seed;
	public int ManagedClubID;
	/// <summary>
	/// The managed club's side, "home" or "away".
	/// </summary>
	public string homeAway;
	/// <summary>
	/// Sim time of the match shown, in seconds.
	/// </summary>
	public float time;
	public bool matchPaused;
	public bool matchFinished;
	public bool nightMatch;
	public string HomeColour1;
	public string HomeColour2;
	public string AwayHomeColour1;
	public string AwayHomeColour2;
	public string AwayColour1;
	public string AwayColour2;
	public string HomeLogoFilename = string.Empty;
	public string AwayLogoFilename = string.Empty;
	public FixtureKitHelper fixtureKitHelper;
	/// <summary>
	/// Draws for what the screens show before the engine has a figure (seeded with the match).
	/// </summary>
	public RNG Random = new RNG();
	#endregion

	#region live scores
	public List<LiveTableOutput> seLiveTable;
	public List<LiveScoresOutput> seLiveScores;
	public List<LiveScoresOutput> seAllGames;
	public int liveScoresCounter;
	#endregion

	#region views
	public MatchView currentView = MatchView.Pitch;
	public GameObject matchCanvas;
	public GameObject matchOverlayD;
	public GameObject topPanel;
	public GameObject statsPanel;
	public GameObject overViewScreen;
	public GameObject tacticsScreen;
	public GameObject playerStatsScreen;
	public GameObject tacticsControls;
	public GameObject matchControls;
	public GameObject pitchControls;
	public GameObject liveTable;
	public GameObject statistics;
	public GameObject liveScores;
	public GameObject allGames;
	public GameObject homePlayersPanel;
	public GameObject awayPlayersPanel;
	public GameObject homePlayerTemplate;
	public GameObject homePlayerSubTemplate;
	public GameObject awayPlayerTemplate;
	public GameObject awayPlayerSubTemplate;
	public GameObject tutorial;
	public Tutorial tutorialObject;
	public bool tutorialShown;
	public CanvasGroup[] scoreboard;
	public CanvasGroup[] matchControlsBar;
	public CanvasGroup commentaryBar;
	public TacticsMatchScreen tacticsMatchScreen;
	public bool isUltraThinScreen;
	public float screenMargin;
	public bool narrowScreen = true;
	public bool injuredPlayer;
	public bool playerSentOff;
	public bool halfTimeTacticsShown;
	public bool extraTimeTacticsShown;
	public bool extraHalfTimeTacticsShown;
	public bool halfStarted;
	public MatchTimeOfDay weatherController;
	public ExampleClass test;
	#endregion

	#region pitch
	public Camera[] cameras;
	public int currentCam;
	public GameObject pitchPrefab;
	public GameObject[] team1Players;
	public GameObject[] team2Players;
	public GameObject team1Keeper;
	public GameObject team2Keeper;
	public GameObject referee;
	public GameObject physio;
	public GameObject medic;
	public GameObject ball;
	public Transform ballVisual;
	public Transform ballShadow;
	public Transform ballVisualReal;
	public Transform ballShadowReal;
	public Quaternion ballRot;
	#endregion

	#region sound
	public AudioSource[] sounds;
	public bool soundOn = true;
	public bool soundPlaying;
	public bool crowdOn;
	public bool roarOn;
	public bool playedMatchOutroSound;
	public float soundTime = -1;
	public float soundStart;
	public List<cSoundTrigger> soundTriggerList = new List<cSoundTrigger>();
	#endregion

	#region debug
	public cDebugInfo debugInfo;
	public cDebugStats debugStats;
	public int[] debugThrows;
	public int[] debugCatches;
	public int[] debugSaves;
	public int[] debugPost;
	public int[] debugCepts;
	public float debugDeadball;
	#endregion

	private bool introDone;
	private int eventsShown;
	private int linesShown;
	private int minuteShown = -1;
	private HashSet<string> eventRows = new HashSet<string>();

	/// <summary>
	/// Loads what the scene's inspector would hold, sizes the sound sources to the clips, keeps
	/// the tactics screens shut until Start has given them the match's tactics, and takes the
	/// saved speed and view.
	/// </summary>
	private void Awake()
	{
		playerPrefab = Resources.Load<GameObject>("MatchPlayer");
		refereePrefab = Resources.Load<GameObject>("MatchReferee");
		physioPrefab = Resources.Load<GameObject>("MatchPhysio");
		medicPrefab = Resources.Load<GameObject>("MatchMedic");
		ballPrefab = Resources.Load<GameObject>("MatchBall");
		pitchDebugPoint = Resources.Load<GameObject>("PitchDebugPoint");
		playerMaterial = Resources.Load<Material>("PlayerMaterial");
		goalIcon = Resources.Load<Sprite>("icon_goal");
		redCard = Resources.Load<Sprite>("icon_redcard");
		yellowCard = Resources.Load<Sprite>("icon_yellowcard");
		secondYellow = Resources.Load<Sprite>("icon_secondyellow");
		soundOnIcon = Resources.Load<Sprite>("icon_sound_on");
		soundOffIcon = Resources.Load<Sprite>("icon_sound_off");

		string[] clipNames = { "whistle", "ball", "crowd", "goal", "miss", "farmiss", "roar", "jeer", "crowd_int" };
		clips = new AudioClip[clipNames.Length];
		for (int i = 0; i < clipNames.Length; i++)
		{
			clips[i] = Resources.Load<AudioClip>("Sounds/" + clipNames[i]);
		}
		sounds = new AudioSource[clips.Length];

		string canvas = Game.isInternational ? "OverlayCanvasMatch_INT" : "OverlayCanvasMatch";
		GameObject.Find(canvas + "/TacticsScreenMatch").SetActive(false);
		GameObject.Find(canvas + "/TacticsScreen_Desktop").SetActive(false);
		if (!Game.isInternational)
		{
			Transform club = GameObject.Find(canvas).transform;
			overViewScreen = club.Find("OverviewMode").gameObject;
			tacticsScreen = club.Find("TacticsScreenMatch").gameObject;
			playerStatsScreen = club.Find("PlayerStatsScreen").gameObject;
		}

		speedLevel = Mathf.Min(PlayerPrefs.GetInt("MatchSpeed"), matchSpeeds.Length - 1);
		MatchView[] views = { MatchView.Pitch, MatchView.Overview, MatchView.PlayerStats };
		currentView = views[Mathf.Min(PlayerPrefs.GetInt("MatchViewChoice"), views.Length - 1)];
	}

	/// <summary>
	/// Takes the fixture the game handed to the engine, the managed club, the kits and the other
	/// games' live scores.
	/// </summary>
	private void SetMatchProperties()
	{
		if (Game.isInternational)
		{
			InternationalGame game = InternationalGame.Instance;
			seFixInfo = game.g_fixInfo;
			g_matchday_nextfix = game.g_matchday_nextfix;
			ManagedClubID = game.ManagedClub[game.g_currUser].ClubID;
			seLiveScores = game.g_LiveScores;
			seAllGames = game.g_allGames;
			seLiveTable = game.g_LiveTable;
		}
		else
		{
			Game game = Game.instance;
			seFixInfo = game.g_fixInfo;
			g_matchday_nextfix = game.g_matchday_nextfix;
			ManagedClubID = game.ManagedClub[game.g_currUser].ClubID;
			seLiveScores = game.g_LiveScores;
			seAllGames = game.g_allGames;
			seLiveTable = game.g_LiveTable;
		}

		SeFixtureInfo.SeFixtureInfoData info = seFixInfo.fixtureInfo;
		seed = info.seed;
		Random = new RNG(seed);
		HomeColour1 = info.home.colour;
		HomeColour2 = info.home.numberColour;
		AwayHomeColour1 = info.away.colour;
		AwayHomeColour2 = info.away.numberColour;
		AwayColour1 = info.away.colourAway;
		AwayColour2 = info.away.numberColourAway;
		HomeLogoFilename = info.home.clubDataID + ".png";
		AwayLogoFilename = info.away.clubDataID + ".png";
		nightMatch = g_matchday_nextfix.Time.Hour >= 19;
	}

	/// <summary>
	/// Live league tables start with every game now being played counted as a draw.
	/// </summary>
	private void AddStartGameDrawPoints()
	{
		List<int> playing = new List<int> { seFixInfo.fixtureInfo.home.clubDataID, seFixInfo.fixtureInfo.away.clubDataID };
		foreach (LiveScoresOutput game in seAllGames)
		{
			playing.Add(game.homeClubID);
			playing.Add(game.awayClubID);
		}
		foreach (LiveTableOutput row in seLiveTable)
		{
			if (playing.Contains(row.clubID))
			{
				row.currentPoints += 1;
				row.played += 1;
			}
		}
	}

	private void initMatch(SeFixtureInfo fixInfo)
	{
		resetDebugStats();
		matchCanvas.transform.Find("MatchOverlay/ContinueBtn").gameObject.SetActive(false);
		DrawPitch();
		DrawScore();
	}

	private void Update()
	{
		if (sm == null)
		{
			return;
		}
		if (!introDone)
		{
			introDone = true;
			GameObject.Find("IntroCamera").GetComponent<Camera>().enabled = false;
			DrawCurrentCam();
		}
		if (tacticsMatchScreen.confirmChanges)
		{
			tacticsMatchScreen.ConfirmChanges();
		}

		if (!matchPaused && !matchFinished)
		{
			sm.update(Time.deltaTime * matchSpeeds[speedLevel]);
			time = sm.match.time;
			ShowEvents();
			CheckForcedTactics();
			if (sm.match.finished)
			{
				matchFinished = true;
				ShowFullTime();
			}
		}

		DrawPitch();
		DrawScore();
		updateSound();
	}

	/// <summary>
	/// Puts the goals and cards that happened since the last frame into the overview, and
	/// refreshes the stats once a match minute.
	/// </summary>
	private void ShowEvents()
	{
		List<cMatchEvent> events = sm.match.events;
		for (; eventsShown < events.Count; eventsShown++)
		{
			cMatchEvent e = events[eventsShown];
			if (e.state == cMatch.STATE_GOAL)
			{
				ShowMatchEvent(e.team, e.player, "goal", e.state, e.goalType);
			}
			else if (e.state == cMatch.STATE_YELLOW)
			{
				ShowMatchEvent(e.team, e.player, "yellow", e.state, 0);
			}
			else if (e.state == cMatch.STATE_RED)
			{
				ShowMatchEvent(e.team, e.player, "red", e.state, 0);
			}
		}

		int minute = (int)(sm.match.clock / 60);
		if (minute != minuteShown)
		{
			minuteShown = minute;
			updateMatchStats();
			UpdatePlayerStats();
			ShowLiveScores(minute);
		}
	}

	/// <summary>
	/// A player's first goal or card of a kind gets a row; later ones are added to it.
	/// </summary>
	private void ShowMatchEvent(string team, int playerIx, string kind, int state, int goalType)
	{
		if (eventRows.Add(team + kind + playerIx))
		{
			CreateMatchEventUI(team, playerIx, state, goalType);
		}
		else
		{
			UpdateMatchEvents(team, playerIx, kind, goalType);
		}
	}

	private void ShowLiveScores(int minute)
	{
		if (!Constants.LIVE_SCORES_ENABLED)
		{
			return;
		}
		while (liveScoresCounter < seLiveScores.Count && seLiveScores[liveScoresCounter].eventTime <= minute)
		{
			DrawLiveGoalEvent(minute);
			UpDateAllCurrentGamesPlayed(seLiveScores[liveScoresCounter].eventTime, sm.match.clock);
			liveScoresCounter++;
		}
	}

	private void DrawPitch()
	{
		foreach (string side in new[] { "home", "away" })
		{
			cMatchTeam team = sm.match.teams[side];
			GameObject[] players = side == "home" ? team1Players : team2Players;
			for (int p = 1; p < team.pos.Length; p++)
			{
				GameObject player = p == 1 ? (side == "home" ? team1Keeper : team2Keeper) : (p - 2 < players.Length ? players[p - 2] : null);
				if (player == null)
				{
					continue;
				}
				bool onPitch = team.pos[p] != null;
				if (player.activeSelf != onPitch)
				{
					player.SetActive(onPitch);
				}
				if (onPitch)
				{
					player.transform.localPosition = pitchToScreen(team.pos[p]) + new Vector3(0, 0, -0.5f);
				}
			}
		}

		v3d at = sm.match.ballPos;
		ball.transform.localPosition = pitchToScreen(new v3d(at.vx, at.vy, 0));
		ballVisual.localPosition = new Vector3(0, 0, -at.vz * PITCH_SCALE);
		ballVisualReal.localPosition = ballVisual.localPosition;
		referee.transform.localPosition = pitchToScreen(new v3d(at.vx * 0.8f, Math.Max(-30f, Math.Min(30f, at.vy + 8)), 0)) + new Vector3(0, 0, -0.5f);
	}

	private void DrawScore()
	{
		Transform score = topPanel.transform.Find("ScorePanel");
		cTeamStats home = sm.matchStats.teams["home"];
		cTeamStats away = sm.matchStats.teams["away"];
		score.Find("HomeScore").GetComponent<Text>().text = home.score.ToString();
		score.Find("AwayScore").GetComponent<Text>().text = away.score.ToString();

		TimeSpan clock = TimeSpan.FromSeconds(sm.match.clock);
		score.Find("Time").GetComponent<Text>().text = sm.match.half == 5
			? Translation.GetText("penalties") + " " + home.shootout + " - " + away.shootout
			: ((int)clock.TotalMinutes).ToString("00") + ":" + clock.Seconds.ToString("00");

		if (seFixInfo.fixtureInfo.isLeg2)
		{
			score.Find("agg/aggregatescore").GetComponent<Text>().text = "( " + (seFixInfo.fixtureInfo.leg1AwayScore + home.score) + " - " + (seFixInfo.fixtureInfo.leg1HomeScore + away.score) + " )";
		}

		cCommentary commentary = sm.match.commentary;
		if (linesShown != commentary.lines.Count)
		{
			linesShown = commentary.lines.Count;
			Text line = commentaryBar.transform.Find("Text").GetComponent<Text>();
			line.text = commentary.current;
			line.color = commentary.currentColour;
		}
	}

	/// <summary>
	/// Shows the final stats and the button that leaves the match.
	/// </summary>
	private void ShowFullTime()
	{
		updateMatchStats();
		UpdatePlayerStats();
		GameObject continueButton = matchCanvas.transform.Find("MatchOverlay/ContinueBtn").gameObject;
		continueButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("continue");
		continueButton.GetComponent<Button>().onClick.AddListener(ExitMatch);
		continueButton.SetActive(true);
	}

	/// <summary>
	/// Writes the result into the fixture and goes back to the game's scene, which carries on
	/// after the match (InternationalGame.ResumeGameAfterMatch).
	/// </summary>
	private void ExitMatch()
	{
		if (Game.isInternational)
		{
			Fixture fixture = InternationalGame.Instance.g_matchday_nextfix;
			InternationalGame.Instance.SaveFixtureFromSE(ref fixture, sm.matchStats, sm.matchSetup);
		}
		soundStop();
		// The game's scene is built anew, so the screens kept from the old one go, as on a restart.
		UI.screens.Clear();
		UI.bottomBars.Clear();
		SceneManager.LoadScene("SP_Generated_Scene");
	}

	private Vector3 pitchToScreen(v3d position)
	{
		return new Vector3(position.vx * PITCH_SCALE, position.vy * PITCH_SCALE, zPos - position.vz * PITCH_SCALE);
	}

	/// <summary>
	/// True when every channel of the two colours is within tolerance of the other's.
	/// </summary>
	private bool compareColours(Color a, Color b, float tolerance)
	{
		return Mathf.Abs(a.r - b.r) < tolerance && Mathf.Abs(a.g - b.g) < tolerance && Mathf.Abs(a.b - b.b) < tolerance;
	}

	/// <summary>
	/// Plays the sound of that SND_ index, when sound is on; true if it plays.
	/// </summary>
	private bool playSound(int id, float volume = 1.0f, bool loop = false)
	{
		if (!soundOn)
		{
			return false;
		}
		AudioSource source = sounds[id];
		source.volume = volume;
		source.loop = loop;
		source.Play();
		soundPlaying = true;
		return true;
	}

	/// <summary>
	/// Stops the crowd loop for a moment; updateSound starts it again.
	/// </summary>
	private void stopCrowd()
	{
		sounds[SND_CROWD].Stop();
		sounds[SND_CROWD_INT].Stop();
		crowdOn = false;
	}
}
