using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CielaSpike;
using System.Linq;
using System;

partial class InternationalGame : MonoBehaviour {
	public bool DEBUG_TOOLS_PROCESSING = false;
	public static bool isDesktop = false;

	/// <summary>
	/// Static singleton. Awake sets it only when no saved game is loading, and Init assigns it
	/// again, so static helpers such as ClubHasUnplayedMatchOnDate and GetCurrentUserClub reach
	/// this object through it.
	/// </summary>
	public static InternationalGame Instance = null;

	/// <summary>
	/// Chosen in Init as System.Random.Next(1000), so 0 to 999. PreFixture folds it into every
	/// fixture's seed, so the same fixture at the same time between the same clubs replays the same
	/// random stream.
	/// </summary>
	public int Seed;
	/// <summary>
	/// Game-mode RNG used for injuries, attendance and morale rolls. It is reseeded in Init and
	/// again by PreFixture for each fixture, so every draw after PreFixture depends on that
	/// fixture's seed rather than on earlier play.
	/// </summary>
	public RNG Random = new RNG();
	/// <summary>
	/// These four maps start as empty dictionaries owned by this object; PopulateStaticData assigns
	/// Game.instance's dictionaries to them, after which both objects refer to the same dictionary
	/// instances and a change through either shows in both.
	/// </summary>
	public Dictionary<int, CountryData> g_CountryData = new Dictionary<int, CountryData>();
	public Dictionary<int, PlayerData> g_PlayerData = new Dictionary<int, PlayerData>();
	public Dictionary<int, StadiumData> g_StadiumData = new Dictionary<int, StadiumData>();
	public Dictionary<int, InternationalClub> g_InternationalTeamData = new Dictionary<int, InternationalClub>();
	public Schedule Schedule = new Schedule();
	public InternationalComp Competition = new InternationalComp();
	/// <summary>
	/// Index of the human manager. Init builds ManagedClub with a single slot, so any value other
	/// than 0 is out of range there.
	/// </summary>
	public int g_currUser = 0;

	public int CurrentNamePackID = 16;
	public int DatabaseNamePackID = -1;
	public string CustomerCountryCode = String.Empty;
	public string CurrentNamePackName = "Ultra World Pack";

	//squad deadline date
	public System.DateTime squadDeadlineDate = System.DateTime.ParseExact("10/06/2018", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).AddDays(1).AddTicks(-1);

	//Game matchday data holders
	public TeamInter[] g_tm         = new TeamInter[2];
	/// <summary>
	/// National squad per country id, filled by PopulateStaticData. AddFriendlies only uses
	/// countries whose squad has at least 23 players as opponents, and PostFixture walks the squads
	/// of both clubs to count down match bans.
	/// </summary>
	public Dictionary<int,ClubPlayer> g_ClubPlayer = new Dictionary<int, ClubPlayer>();
	/// <summary>
	/// Raised by CheckForNotableMentionsMessage when a new leader appears for goals, clean sheets,
	/// assists or man-of-the-match awards; each is cleared right after its message is queued, so a
	/// raised flag never outlives one call.
	/// </summary>
	private bool NewGS = false, NewCS = false, NewASS = false, NewMom = false;

	//recent bans / suspensions
	public List<int> g_recentbans = new List<int>();

	//tactic data
	public TacticAction g_tacticaction = new TacticAction(23);

	//team attribute cache
	public int[] g_tm_aim = new int[2];

	//club player attributes
	public Dictionary<int, int>[] playerRatingCache = new Dictionary<int, int>[25];

	//engine quick data
	 public List<EngineQuick_TmStats> g_eq_tmstats = new List<EngineQuick_TmStats>()
                                                {
                                                    new EngineQuick_TmStats(23),
                                                    new EngineQuick_TmStats(23)
                                                };

	/// <summary>
	/// End-of-competition awards. Init replaces all five with fresh empty objects, and
	/// CalculateEndOfCompRewards overwrites them with the winners it finds.
	/// </summary>
	public BestPlayer GoldenBall = new BestPlayer();
	public BestPlayer BestYoungPlayer = new BestPlayer();
	public GoldenAwardsPlayer GoldenBoot = new GoldenAwardsPlayer();
	public GoldenAwardsPlayer GoldenGlove = new GoldenAwardsPlayer();
	public BestTeamDictionary TeamOfTheComp = new BestTeamDictionary();

	/// <summary>
	/// Stage the managed team reached. GameResult starts at StillIn; BlockCreditsSpending treats
	/// any other value as knocked out, and GetGameResultText gives no text for StillIn and the same
	/// semifinal text for both play-off values.
	/// </summary>
	public enum CompResult
	{
		StillIn,
		GroupStage,
		Last16,
		QuarterFinal,
		PlayOffLost,
		PlayOffWon,
		Final,
		Won
	}

	//Game date data
	public System.DateTime CurrentDate;
	public System.DateTime StartDate;
	/// <summary>
	/// While true, Continue neither advances CurrentDate nor its own hour counter, so every pass of
	/// the loop sees the same hour and repeats that hour's job.
	/// </summary>
	public bool timeLocked = false;

	//Match data
	public int g_matchday_flowpos;
	public Fixture g_matchday_nextfix;
	/// <summary>
	/// ResumeGameAfterMatch does nothing unless this is true; setupScreenAftermatch clears it only
	/// after its three-second wait.
	/// </summary>
	public bool ReturningFromMatchday;
	public int g_matchday_saveseed;
	public System.DateTime g_fixtureTime;

	//Managed Clubs
	public ManagedClubInter[] ManagedClub;

	//live scores
	public TopPlayerStats g_LeadingPlayerstats = new TopPlayerStats();
	/// <summary>
	/// Injury history keyed by player id in three parallel maps. Every injury appends one entry to
	/// InjuryStart, InjuryEnd and InjuryType together, so the three lists for a player stay the
	/// same length and share positions.
	/// </summary>
	public InjuredPlayers g_injuredPlayers;
	public TacticInfo g_tacticinfo;

	//List of Live Scores from API
	public List<LiveScoresOutput> g_LiveScores;
	public List<LiveScoresOutput> g_allGames;
	public List<LiveTableOutput> g_LiveTable;
	public List<PlayerStats> g_PLayerStatsPreMatch;

	/// <summary>
	/// Highest average rating over all group clubs, set by WorkOutBestClubRating during Init; it
	/// stays 0 if no club rates above 0.
	/// </summary>
	public int BestTeamRating;

	/// <summary>
	/// Match-engine description of the current fixture. SaveFixtureFromSE reads its home and away
	/// player arrays to turn engine slot numbers back into player ids, so the data loaded for the
	/// engine and the stats saved back must belong to the same match.
	/// </summary>
	public SeFixtureInfo g_fixInfo = new SeFixtureInfo();

	/// <summary>
	/// Cached credit balance; -1 means it has not been read from storage yet, and the SMCredits
	/// getter loads it on first use.
	/// </summary>
	public int smCredits = -1;

	public bool matchReportVisible = false;

	public UI ui;

	public int winner;
	public int second;
	public int third;
	public int runnersUp;
	public CompResult GameResult = CompResult.StillIn;

	/// <summary>
	/// Gates the ad calls: ResumeGameAfterMatch and CheckAdvertShouldBeShown only act on ads when
	/// this is true and the build is not desktop. It is also posted to the server as isfreegame.
	/// </summary>
	public bool IsFreeGame = false;
	/// <summary>
	/// Unix seconds of the moment the game was started, set by RecordStartedNewGameStats. It is
	/// mirrored in the prefcurrintergamestartdate preference and sent as startdate with the stats
	/// posts.
	/// </summary>
	public int GameStartDate = 0;

	/// <summary>
	/// Debug switch read by LoadTeamToSE: when not OFF, every match-engine attribute of every
	/// player in a fixture involving the managed club is overwritten with a fixed value chosen per
	/// side.
	/// </summary>
	public static DebugForceResults debugForceResults = DebugForceResults.OFF;

	public enum DebugForceResults
	{
		OFF,
		WIN,
		LOSE
	}

	//name pack pixel logos
	public string NamePackPlayerImageURL;
	public string NamePackClubImageURL;
	public string NamePackLeagueImageURL;
	public string NamePackCupImageURL;

	public InternationalGame()
	{
	}

	/// <summary>
	/// Registers the singleton only for a fresh session: while Constants.isGameLoading is set,
	/// Awake neither assigns Instance nor destroys a second copy.
	/// </summary>
	public void Awake()
	{
		//Check if instance already exists
		if (!Constants.isGameLoading) {
			// The first copy claims Instance; a later copy destroys its whole GameObject, not just
			// this component.
			if (Instance == null) {
				//if not, set instance to this
				Instance = this;
			} else if (Instance != this) {
				//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
				Destroy (gameObject);
			}
		}
	}

	// Use this for initialization
	void Start () {
		// A session that is being loaded skips InitGame, so its squad building does not run and
		// StartLoadedGame rebuilds the runtime state instead.
		if (Constants.isGameLoading)
		{
			StartLoadedGame();
		}
		else
		{
			InitGame();
		}
	}

	/// <summary>
	/// Sets up a fresh session: two empty team slots for matchday, a new injury store and the start
	/// date, then the rating cache and the static data in the order explained below.
	/// </summary>
	public void InitGame()
	{
		UI.GetInstance().HideGenericLoadingInt();
		g_tm[0] = new TeamInter();
		g_tm[1] = new TeamInter();
		g_injuredPlayers = new InjuredPlayers();

        // StartDate comes from a fixed count of Unix seconds through the FromEpochSeconds
        // extension, and CurrentDate starts equal to it, so the calendar begins there.
        StartDate = default(System.DateTime).FromEpochSeconds(1527836400);

        CurrentDate = StartDate;
		// The rating cache must be built before static data is copied in, because building the
		// squads reads projected ratings through it. No player data is copied in yet, so the slots
		// start without keys, and each player's key is added when his rating is first asked for.
		PopulatePlayerRatingCache();
		PopulateStaticData();
	}

	/// <summary>
	/// Rebuilds runtime state after a save is loaded: it marks the session as international,
	/// rebuilds formation grid positions, stores GameStartDate back into its preference, prunes and
	/// refreshes the schedule, recreates the rating cache, quick-stat lists and tactic data, and
	/// redraws the UI.
	/// </summary>
	public void StartLoadedGame()
	{
        Game.isInternational = true;

        FormationData.MakeGridPos();

        PlayerPrefs.SetInt("prefcurrintergamestartdate", GameStartDate);

        // Unplayed fixtures are removed before the competition refreshes its schedule, so the
        // refresh works on the pruned list.
        Schedule.RemoveUnplayedIntGames();

        Competition.RefreshScheduleAfterGameLoad();

        g_tacticinfo = new TacticInfo();

        //Engine Quick Data
        PopulatePlayerRatingCache();

        //Engine Quick Attribute Cache
        g_eq_tmstats = new List<EngineQuick_TmStats>()
        {
         new EngineQuick_TmStats(23),
         new EngineQuick_TmStats(23)
        };

		// The UI component is looked up by the GameObject name UI; DrawInternationalUI is called
		// on it at once, so the lookup must come first.
		ui = GameObject.Find ("UI").GetComponent<UI> ();

        ui.DrawInternationalUI();

        Player.InitPlayerProfiles ();

		g_tacticaction = new TacticAction (23);
	}

	/// <summary>
	/// Coroutine that builds a new game for managedTeamID. Ninja.JumpToUnity moves the following
	/// steps onto Unity's main thread for UI, competition setup, PlayerPrefs, web posts and saving,
	/// and Ninja.JumpBack moves data work back to a background thread. Later steps read what
	/// earlier ones create, so the order matters.
	/// </summary>
	public IEnumerator Init(int managedTeamID)
	{
		yield return Ninja.JumpToUnity;
		UI.SetLoadingScreenStatusInt (Translation.GetText ("loading-fixture-data"), 0.2f);
		UI.SetLoadingScreenStatusInt (Translation.GetText ("loading-groups"), 0.6f);

        yield return Ninja.JumpBack;

        // Instance is assigned here even if Awake already did so, because the code below and the
        // methods it calls reach this object through InternationalGame.Instance.
        Instance = this;
		Game.isInternational = true;

		g_tacticinfo = new TacticInfo();

		//make a seed
		System.Random rnd = new System.Random();
		Seed = rnd.Next(1000); //unity wouldn't let me use rnd.Next(Int32.MaxValue);
		// From here every draw through Random, such as the starting injuries below, follows from
		// Seed.
		Random.SetSeed(Seed);

		//make comp awards data
		GoldenBall = new BestPlayer();
		GoldenBoot = new GoldenAwardsPlayer();
		GoldenGlove = new GoldenAwardsPlayer();
		BestYoungPlayer = new BestPlayer();
		TeamOfTheComp = new BestTeamDictionary();

		FormationData.MakeGridPos();
		Player.InitPlayerProfiles ();

		//create the managed club
		ManagedClub = new ManagedClubInter[1];
		// The managed club goes in slot g_currUser of a one-slot array, so this relies on
		// g_currUser being 0.
		ManagedClub[g_currUser] = new ManagedClubInter();
		ManagedClub[g_currUser].Init(managedTeamID);

        yield return Ninja.JumpToUnity;
        UI.SetLoadingScreenStatusInt (Translation.GetText ("loading-please-wait"), 0.95f);
		// The competition is created on the main thread; AddFriendlies and WorkOutBestClubRating
		// both read Competition.groups, so they must run after this.
		Competition.InitCompetition();
        yield return Ninja.JumpBack;

        AddFriendlies();

		WorkOutBestClubRating();

        yield return Ninja.JumpToUnity;

        // Stamps GameStartDate and posts the new-game record; it uses PlayerPrefs and starts a web
        // request, both Unity calls, which is why it sits after JumpToUnity.
        RecordStartedNewGameStats(managedTeamID);

		SendWelcomeMessage();

		if (Constants.INTERNATIONAL_BETA_MODE && !Game.isDesktop)
		{
			ModalController.Instance().ShowBetaNotificationModal();
		}

		// Starting injuries are applied before SaveData so the first save already contains them.
		ApplyRandomInjuries();

		SaveInt.SaveData(true);

		yield return null;
	}

    /// <summary>
    /// Gives a random share of outfield players an injury at the start. Each non-goalkeeper costs
    /// one draw of GetRand() % 999; a managed-club player is hurt when it is below 20 and any other
    /// player when it is below 1, and not if already injured on CurrentDate. Other clubs' injured
    /// players also lose fitness. The method stops once the count reaches 7.5% of all players in
    /// Game.instance.g_PlayerData.
    /// </summary>
    private void ApplyRandomInjuries()
    {
        cInjuries.cInjuredPart injType = null;
        List<int> availableInjuries = new List<int>();
        Dictionary<int, PlayerData> allPlayers = new Dictionary<int, PlayerData>();

        //get the managed clubid
        int managedClubId = ManagedClub[0].ClubID;

        allPlayers = Game.instance.g_PlayerData;
        int totalNumberOfPlayersInGame = allPlayers.Count;
        int injuryRange = 999;
        int iInjuryRnd = 1;
        int totalPlayersInjured = 0;

        int loop = 0;

        bool exitLoop = false;

        int currClubId = -1;

        // Iterates the shared player map, which PopulateStaticData made the same dictionary as
        // this object's g_PlayerData.
        foreach (int pd in allPlayers.Keys)
        {
            //skip goalkeepers
            bool isStage1 = Player.GetPosition(pd) == 1;

            if (isStage1)
            {
                continue;
            }

            // The draw happens before the club checks below, so every outfield player uses one RNG
            // value whether or not he can be injured, which keeps later draws aligned for the same
            // Seed.
            iInjuryRnd = Random.GetRand() % injuryRange;

            //moved out to its own if statement so the following check runs on every loop, not just when a new inj. round is started
            if (InternationalPlayer.GetClubID(pd) != currClubId)
            {
                exitLoop = false;
            }
            else if (exitLoop && InternationalPlayer.GetClubID(pd) != managedClubId)
            {
                continue;
            }

			// Out of the 999 possible remainders, 20 gives a managed-club player about a 2% chance
			// and 1 gives other players about 0.1%.
			int injuryChance = (InternationalPlayer.GetClubID(pd) == managedClubId) ? 20 : 1;

			//skip players who are already injured
			if (iInjuryRnd < injuryChance && !InternationalPlayer.IsInjured(pd, CurrentDate))
            {
                // Checked before each new injury, so the cap is never passed: with 4000 players
                // the limit is 300, and the 301st candidate ends the method instead of being
                // injured.
                if (totalPlayersInjured >= totalNumberOfPlayersInGame * 0.075)
                {
                    Debug.Log("Total number of players = " + totalNumberOfPlayersInGame + ". Total number of injured players = " + totalPlayersInjured);
                    return;
                }

                availableInjuries.Clear();
                int injType_id = 0;
                int injLen = 0;

                // Injury types with severity up to 5 always enter the candidate list; each more
                // severe type enters on a separate 1-in-20 roll, so the list is rebuilt and can
                // differ for every injured player.
                int maxInjuryRange = 5;

                foreach (KeyValuePair<int, cInjuries.cInjuredPart> kvp1 in cInjuries.dataStatic)
                {
                    cInjuries.cInjuredPart injr = kvp1.Value;

                    if (injr.severity <= maxInjuryRange)
                    {
                        availableInjuries.Add(kvp1.Key);
                    }
                    else
                    {
                        if (Random.GetRand() % 20 == 0)
                        {
                            availableInjuries.Add(kvp1.Key);
                        }
                    }
                }
                injType_id = availableInjuries[Random.GetRand(availableInjuries.Count - 1)];
                injType = cInjuries.dataStatic[injType_id];
                // The length is drawn between the type's minDays and maxDays, and the recovery
                // date is that many days after CurrentDate.
                injLen = Instance.Random.GetRand(injType.minDays, injType.maxDays);
                System.DateTime recoveryDate = CurrentDate.AddDays(injLen);

                // The three history lists are created together the first time a player is injured,
                // which keeps them parallel.
                if (!g_injuredPlayers.InjuryStart.ContainsKey(pd))
                {
                    g_injuredPlayers.InjuryStart.Add(pd, new ListDate());
                    g_injuredPlayers.InjuryEnd.Add(pd, new ListDate());
                    g_injuredPlayers.InjuryType.Add(pd, new ListInt());
                }

                g_injuredPlayers.InjuryStart[pd].Add(CurrentDate);
                g_injuredPlayers.InjuryEnd[pd].Add(recoveryDate);
                g_injuredPlayers.InjuryType[pd].Add(injType_id);

                Debug.Log("Player " + Player.GetName(pd, false) + " " + pd + " Injured for " + injLen + " Date:" + recoveryDate + " Id:" + injType_id +" Count =" + loop);

                totalPlayersInjured++;

                currClubId = InternationalPlayer.GetClubID(pd);

                if (managedClubId == InternationalPlayer.GetClubID(pd))
                {
                    exitLoop = false;
                }

                //if this team isn't ours, update their fitness levels
                if (InternationalPlayer.GetClubID(pd) != managedClubId)
                {
                    var pStatusInf = InternationalPlayer.GetStatus(pd);
                    if (pStatusInf != null && pStatusInf.fitness > 50)
                    {
                        pStatusInf.fitness -= 10;
                        pStatusInf.fitness -= injLen + 1;

                        if (pStatusInf.fitness < 40)
                        {
                            pStatusInf.fitness = 40 + Random.GetRand()%10;
                        }
                    }
                }
            }

            loop++;
        }

        Debug.Log("Total number of players = " + totalNumberOfPlayersInGame + ". Total number of injured players = " + totalPlayersInjured);
    }

	/// <summary>
	/// Queues the welcome message and a deadline countdown once, when CurrentDate falls on a fixed
	/// welcome day and no game is loading; msgSent keeps it from firing twice on this object.
	/// </summary>
	private void SendWelcomeMessage()
    {
		System.DateTime welcomeMsgDate = System.DateTime.ParseExact("06/01/2018", "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        if (welcomeMsgDate.Date == InternationalGame.Instance.CurrentDate.Date && !msgSent && !Constants.isGameLoading)
        {
            InternationalMessages.Add(InternationalTextView.IntType.WELCOME_MESSAGE);
            // squadDeadlineDate is the last tick of the deadline day, so the span is whole days
            // plus almost one more and Days drops the fraction: a deadline day nine days after the
            // welcome day gives 9.
            InternationalMessages.Add(InternationalTextView.IntType.COUNTDOWNMSG, (int)(squadDeadlineDate - welcomeMsgDate).Days);
            msgSent = true;
        }
    }

    /// <summary>
    /// Records the start of a new game: GameStartDate becomes the current UTC time in Unix seconds,
    /// is stored in PlayerPrefs, and is posted with the team id and name, free-game flag, pass
    /// status and customer id. StatsRequestCallBack ignores the reply.
    /// </summary>
    private void RecordStartedNewGameStats(int managedTeamID)
    {
        //set game start Date to current time and save this to prefs
        GameStartDate = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        PlayerPrefs.SetInt("prefcurrintergamestartdate", GameStartDate);

        // instantiate AjaxRequest
        AjaxRequest stats = new AjaxRequest();
        // setup request details
        Dictionary<string, string> post_data = new Dictionary<string, string>();
        post_data.Add("action", "startedNewGame");
        post_data.Add("teamid", managedTeamID.ToString());
        post_data.Add("teamname", Game.instance.g_CountryData[managedTeamID].Name);
        post_data.Add("isfreegame", IsFreeGame ? "1" : "0");
        post_data.Add("usedpass", DoesUserHavePass() ? "1" : "0");
        post_data.Add("startdate", GameStartDate.ToString());
        post_data.Add("custid", PlayerPrefs.GetString("prefservercid"));
        // submit the request
        stats.Post(post_data, StatsRequestCallBack);
    }

    /// <summary>
    /// Posts the stage reached for the managed club together with the in-memory GameStartDate;
    /// PostFixture sends stage 1 after the managed club's second friendly.
    /// </summary>
    public void UpdateCompStage(int compStage)
    {
        int managedTeamID = ManagedClub[g_currUser].ClubID;

        // instantiate AjaxRequest
        AjaxRequest stats = new AjaxRequest();
        // setup request details
        Dictionary<string, string> post_data = new Dictionary<string, string>();
        post_data.Add("action", "updateGameStat");
        post_data.Add("compstage", compStage.ToString());
        post_data.Add("teamid", managedTeamID.ToString());
        post_data.Add("startdate", GameStartDate.ToString());
        post_data.Add("custid", PlayerPrefs.GetString("prefservercid"));
        // submit the request
        stats.Post(post_data, StatsRequestCallBack);
    }

    /// <summary>
    /// Posts the end status with the start date read back from PlayerPrefs rather than the
    /// GameStartDate field, so it sends whatever RecordStartedNewGameStats or StartLoadedGame last
    /// stored there.
    /// </summary>
    public void UpdateEndStatus(int endStage)
    {
        var gameStartDate = PlayerPrefs.GetInt("prefcurrintergamestartdate");

        // instantiate AjaxRequest
        AjaxRequest stats = new AjaxRequest();
        // setup request details
        Dictionary<string, string> post_data = new Dictionary<string, string>();
        post_data.Add("action", "updateEndStatus");
        post_data.Add("endstatus", endStage.ToString());
        post_data.Add("startdate", gameStartDate.ToString());
        post_data.Add("custid", PlayerPrefs.GetString("prefservercid"));
        // submit the request
        stats.Post(post_data, StatsRequestCallBack);
    }

    /// <summary>
    /// Posts a credit purchase; productID and cost are sent as given, cost under the key credits.
    /// </summary>
    public void RecordCreditsPurchase(string productID, string cost)
    {
        int managedTeamID = ManagedClub[g_currUser].ClubID;

        // instantiate AjaxRequest
        AjaxRequest stats = new AjaxRequest();
        // setup request details
        Dictionary<string, string> post_data = new Dictionary<string, string>();
        post_data.Add("action", "recordCreditsPurchase");
        post_data.Add("teamid", managedTeamID.ToString());
        post_data.Add("startdate", GameStartDate.ToString());
        post_data.Add("productid", productID);
        post_data.Add("credits", cost);
        post_data.Add("custid", PlayerPrefs.GetString("prefservercid"));
        // submit the request
        stats.Post(post_data, StatsRequestCallBack);
    }

    /// <summary>
    /// Receives the reply of every stats post and does nothing with it, so a failed post goes
    /// unnoticed.
    /// </summary>
    void StatsRequestCallBack(WWW response)
    {
    }

	/// <summary>
	/// Schedules two rounds of friendlies, one on each date in
	/// Constants.INTERNATIONAL_FRIENDLY_DATES. Every club in a competition group is a possible home
	/// side, and its opponent comes from the countries whose squad has at least 23 players. A pair
	/// is allowed only if the opponent has no friendly yet this round, is not in the home side's
	/// group, and has not already met it. The counts are logged at the end.
	/// </summary>
	void AddFriendlies()
    {
        // Despite their names, the first list holds every group club as a possible home side and
        // the second every country with a full squad as a possible opponent.
        List<int> clubsWith0Friendlies = new List<int>();
        List<int> clubsWith1Friendlies = new List<int>();

        // friendliesPerClub gets a list only for countries with at least 23 players, and
        // teamsClubHasPlayed lists each group club's own group members, the club itself included,
        // so a club is never paired with itself or a group rival.
        Dictionary<int, List<int>> friendliesPerClub = new Dictionary<int, List<int>>();
        Dictionary<int, List<int>> teamsClubHasPlayed = new Dictionary<int, List<int>>();
        foreach (InterCupGroup grp in Competition.groups)
        {
            foreach (int clubID in grp.clubid)
            {
                clubsWith0Friendlies.Add(clubID);
                teamsClubHasPlayed.Add(clubID, new List<int>());
                //add clubs in this group to the list of clubs this team is banned from playing in a friendly against
                foreach (int clubAID in grp.clubid)
                {
                    teamsClubHasPlayed[clubID].Add(clubAID);
                }
            }
        }
        foreach (KeyValuePair<int, ClubPlayer> kvp in g_ClubPlayer)
        {
            int ctryId = kvp.Key;
            // The 23-player threshold matches the squad size PopulateStaticData fills to.
            if (kvp.Value.NumPlys >= 23)
            {
                friendliesPerClub.Add(ctryId, new List<int>());
                clubsWith1Friendlies.Add(kvp.Key);
            }
        }

        // Both lists are reshuffled each round, so the second round pairs clubs in a new order.
        for (int loop = 0; loop < 2; loop++)
        {
            clubsWith0Friendlies.Shuffle();
            clubsWith1Friendlies.Shuffle();

            DateTime gameDate = default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_FRIENDLY_DATES[loop]);

            // iPairAttempts is not reset between home sides within a round: each search resumes
            // where the previous one stopped in the opponent list, and once it reaches twice the
            // number of opponents each remaining home side gets only the single attempt the
            // do-while always makes. With 40 opponents the budget is 80 tries for the round.
            int iPairAttempts = 0;
            int pairAttempt = 0;
            int multiplier = 0;

            while (pairAttempt < clubsWith0Friendlies.Count)
            {
                int teamA_id = clubsWith0Friendlies[pairAttempt];

                // A home side that already gained a friendly this round as someone's opponent has
                // more than loop entries and is skipped: in round 0 one entry is enough, in round
                // 1 two are needed.
                if (friendliesPerClub[teamA_id].Count > loop)
                {
                    pairAttempt++;
                    continue;
                }

                bool validPairFound = false;
                int contenderPartner = 0;

                do
                {
                    // The modulo wraps the shared counter around the opponent list, so a search
                    // can pass the end of the list and continue from the top.
                    contenderPartner = clubsWith1Friendlies[(iPairAttempts++) % clubsWith1Friendlies.Count];

                    // Count <= loop means the opponent has no friendly yet this round; the other
                    // two checks keep out group rivals and a repeat of the first-round pairing.
                    validPairFound = friendliesPerClub[contenderPartner].Count <= loop 
                        && teamsClubHasPlayed[teamA_id].IndexOf(contenderPartner) == -1
                        && friendliesPerClub[teamA_id].IndexOf(contenderPartner) == -1;

                } while (!validPairFound && iPairAttempts < clubsWith1Friendlies.Count*2);

                // The home side always hosts at its own home stadium; competitiontype 5 is the
                // value the rest of this class treats as a friendly.
                if (validPairFound) //stop as soon as I find the first valid pair
                {
                    int stadiumId  = InternationalClub.GetHomeStadiumDataID(teamA_id);

                    Fixture fixture = new Fixture();
                    fixture.countryid = 0;
                    fixture.competitiontype = 5;
                    fixture.stadiumid = stadiumId;
                    fixture.clubid[0] = teamA_id;
                    fixture.clubid[1] = contenderPartner;
                    fixture.Time = gameDate;
                    // Both sides record the pairing, which blocks them from a second game this
                    // round and from meeting again next round.
                    friendliesPerClub[teamA_id].Add(contenderPartner);
                    friendliesPerClub[contenderPartner].Add(teamA_id);
                    this.Schedule.AddFixture(fixture, fixture.Time);
                }

                pairAttempt++;
                multiplier++;
            }
        }


        // Only countries with a full squad have an entry here. A group club with other than two
        // friendlies is logged as an error, as is any other country with more than two.
        foreach (KeyValuePair<int, List<int>> kvp in friendliesPerClub)
        {
            int ctryId = kvp.Key;
            List<int> country_friendlies = kvp.Value;
            if (clubsWith0Friendlies.Contains(ctryId) && friendliesPerClub[ctryId].Count != 2)
            {
                Debug.LogError("FRIENDLIES: " + "not enough friendlies for country " + ctryId + " (" + CountryData.GetName(ctryId) + "), has " + friendliesPerClub[ctryId].Count + " friendlies");
            }
            else if (friendliesPerClub[ctryId].Count > 2)
            {
                Debug.LogError("FRIENDLIES: " + "too many friendlies for country " + ctryId + " (" + CountryData.GetName(ctryId) + "), has " + friendliesPerClub[ctryId].Count + " friendlies");
            }
            else
            {
                Debug.Log("FRIENDLIES: country " + ctryId + " (" + CountryData.GetName(ctryId) + "), has " + friendliesPerClub[ctryId].Count + " friendlies");
            }
        }
    }

	/// <summary>
	/// Finds the highest GetAverageRating among all group clubs; starting from 0 gives a result of
	/// 0 if there are no groups.
	/// </summary>
	void WorkOutBestClubRating()
	{
		int maxRating = 0;
		foreach(InterCupGroup grp in Competition.groups)
			foreach(int clubID in grp.clubid)
			{
				int rating = InternationalClub.GetAverageRating(clubID);
				if(rating > maxRating)
				{
					maxRating = rating;
				}
			}
		BestTeamRating = maxRating;
	}

	#region Player Cache

	/// <summary>
	/// Rebuilds every slot of playerRatingCache (25 by its declared length) as a new map from each
	/// id currently in g_PlayerData to 0, discarding any earlier cache. With an empty g_PlayerData
	/// every slot starts empty.
	/// </summary>
	public void PopulatePlayerRatingCache()
	{
		for(int loop = 0; loop < playerRatingCache.Length; loop++)
		{
			playerRatingCache[loop] = new Dictionary<int, int>();
			foreach (int plydtID in g_PlayerData.Keys)
			{
				playerRatingCache[loop].Add(plydtID, 0);
			}
		}
	}

	#endregion

	/// <summary>
	/// Builds the national squads. It first shares Game.instance's data maps, then adds each
	/// country's predetermined squad from InternationalSquadData, then ranks all players of each
	/// competing nationality through SortClubPlayerList and tops every squad up to 23 from that
	/// ranking. Countries in a competition pot that still have fewer than 23 are logged as errors.
	/// </summary>
	void PopulateStaticData()
	{
		g_CountryData = Game.instance.g_CountryData;
		g_PlayerData = Game.instance.g_PlayerData;

        g_StadiumData = Game.instance.g_StadiumData;
		g_InternationalTeamData = Game.instance.g_InternationalTeamData;

        Dictionary<int, List<int>> sortedPlayerList = new Dictionary<int, List<int>>();
        var emptySquadRespawnConstraint = new int[] { 14, 8176, 57344 };

		Debug.Log("InternationalGame::PopulateStaticData() - get predetermined squad data");
		//populate predetermined squad
		foreach (KeyValuePair<string, int[]> kvp in InternationalSquadData.internationalSquad)
		{
			// Predetermined squads are keyed by country code; a country missing from
			// g_InternationalTeamData is skipped whole.
			int countryId = CountryData.GetCountryIDFromCode(kvp.Key);
			var internationalSquad = kvp.Value;

            if (g_InternationalTeamData.ContainsKey(countryId))
            {
                if (!g_ClubPlayer.ContainsKey(countryId))
                    g_ClubPlayer.Add(countryId, new ClubPlayer());

                for (var i = 0; i < internationalSquad.Length; i++)
                {
                    // Predetermined entries are player data ids, and a mapped value of 0 is
                    // treated as not found. A player is added only if found, not already in the
                    // squad, and of this squad's nationality.
                    var playerID = Game.instance.playerDataIDToIndex(internationalSquad[i]);

                    if (playerID == 0)
                    {
                        Debug.Log("InternationalGame::PopulateStaticData() - player not found (" + internationalSquad[i] + ") country " + CountryData.GetName(countryId));
                    }
                    else if (g_ClubPlayer[countryId].players.Contains(playerID))
                    {
                        Debug.Log("InternationalGame::PopulateStaticData() - player already added! (" + internationalSquad[i] + ") country " + CountryData.GetName(countryId));
                    }
                    else if (PlayerData.GetCountryDataID(playerID) != countryId)
                    {
                        Debug.Log("InternationalGame::PopulateStaticData() - trying to add (" + internationalSquad[i] + ") to country " + CountryData.GetName(countryId));
                    }
                    else
                    {
                        g_ClubPlayer[countryId].AddPlayerNonStatic(countryId, playerID, DateTime.MinValue);
                    }
                }
            }
        }

		//cycle through all players and sort into respective country aspects
		foreach (KeyValuePair<int, PlayerData> kvp in g_PlayerData)
		{
			int countryId = kvp.Value.CountryDataID;
			int playerDataId = kvp.Key;

            // Only players whose nationality is a competing team and who pass PlayerExists enter
            // the ranking pool; a competing country gets a list even if none of its players pass.
            if (g_InternationalTeamData.ContainsKey(countryId))
            {
                //check if sortedPlayerList contains the current country
                if (!sortedPlayerList.ContainsKey(countryId))
                {
                    sortedPlayerList.Add(countryId, new List<int>());
                }
                if (PlayerData.PlayerExists(playerDataId))
                    sortedPlayerList[countryId].Add(playerDataId);
            }		
		}

        // SortClubPlayerList returns up to 23 ranked players per country picked by position group,
        // plus respawned keepers where needed.
        sortedPlayerList = SortClubPlayerList(sortedPlayerList);

        foreach (int countryID in sortedPlayerList.Keys)
		{
			//have to check the country was in the group config file
			if (g_InternationalTeamData.ContainsKey(countryID))
			{
                //this shouldn't ever happen now, as the squads are created above by dataID
                if (!g_ClubPlayer.ContainsKey(countryID))
                    g_ClubPlayer.Add(countryID, new ClubPlayer());
                
                // Except drops players already in the squad and any duplicates while keeping the
                // ranking order, so the top-up takes the best remaining players first.
                List<int> playerPoolList = sortedPlayerList[countryID].Except(new List<int>(g_ClubPlayer[countryID].players)).ToList();

                Debug.Log("InternationalGame::PopulateStaticData() - player count = " + g_ClubPlayer[countryID].NumPlys + " for country " + CountryData.GetName(countryID));

                //if country has less than 23, give some respawns
                if (g_ClubPlayer[countryID].NumPlys < 23)
				{
					// Counts start from what the predetermined squad already supplied, so a
					// country with 23 or more predetermined players gets nothing from the pool.
					int numPlayersNeeded = 23 - g_ClubPlayer[countryID].NumPlys;

                    Debug.Log("InternationalGame::PopulateStaticData() - need " + numPlayersNeeded + " for country " + CountryData.GetName(countryID) + " from players array");

                    // Math.Min stops the top-up at the pool size: a squad of 18 needing 5 with
                    // only 3 pool players ends at 21.
                    for (var i = 0; i < Math.Min(numPlayersNeeded, playerPoolList.Count); i++)
                    {
                        g_ClubPlayer[countryID].AddPlayerNonStatic(countryID, playerPoolList[i], DateTime.MinValue);
                    }
                }
			}
		}

        // All club ids in every pot; a short squad is an error only for these, other countries are
        // just logged.
        List<int> potSlotters = new List<int>(Competition.pots.SelectMany(i => i.Value).ToList());

        foreach(KeyValuePair<int, ClubPlayer> kvp in g_ClubPlayer)
        {
            if (kvp.Value.NumPlys < 23 && potSlotters.Contains(kvp.Key))
            {
                Debug.LogError("InternationalGame::PopulateStaticData() - final count for " + CountryData.GetName(kvp.Key) + " is " + kvp.Value.NumPlys);
            }
            else
            {
                Debug.Log("InternationalGame::PopulateStaticData() - final count for " + CountryData.GetName(kvp.Key) + " is " + kvp.Value.NumPlys);
            }
        }
	}

    /// <summary>
    /// Ranks and trims each country's list in place and returns the same dictionary. Players are
    /// sorted by GetRatingQuick on CurrentDate, then picked best-first by group: up to 3 with
    /// position 1, then up to 6 each matching masks 14, 8176 and 57344. A player already taken is
    /// skipped by later groups, so he counts only for the first group that matches him. Missing
    /// keepers are respawned, and the list is filled to 23 with the best players left.
    /// </summary>
    private Dictionary<int, List<int>> SortClubPlayerList(Dictionary<int, List<int>> players)
    {
        foreach (var countryID in players.Keys.ToList())
        {
            List<int> newPlayerList = new List<int>();

            players[countryID] = players[countryID].OrderByDescending(i => InternationalPlayer.GetRatingQuick(i, this.CurrentDate)).ToList();
            newPlayerList.AddRange(players[countryID].Where(i => !newPlayerList.Contains(i) && Player.GetPosition(i, true) == 1).Take(3));
            newPlayerList.AddRange(players[countryID].Where(i => !newPlayerList.Contains(i) && (Player.GetPosition(i, true) & 14) != 0).Take(6));
            newPlayerList.AddRange(players[countryID].Where(i => !newPlayerList.Contains(i) && (Player.GetPosition(i, true) & 8176) != 0).Take(6));
            newPlayerList.AddRange(players[countryID].Where(i => !newPlayerList.Contains(i) && (Player.GetPosition(i, true) & 57344) != 0).Take(6));
            // Counts players whose GetPosition, called without the second argument, is exactly 1,
            // and respawns one through giveRespawnToClub with potential limit 75 until there are
            // three; a country with none gets three respawns.
            while (newPlayerList.Count(i => Player.GetPosition(i) == 1) < 3)
            {
                newPlayerList.Add(giveRespawnToClub(countryID, 1, 75));
            }
            //fill up to 23 with best players
            if (newPlayerList.Count < 23)
            {
                // The position groups give at most 21 players, so this adds the rest: for example
                // 2 keepers + 6 + 6 + 6 plus one respawned keeper is 21, and the 2 best unpicked
                // players make 23. If too few players remain, the list stays short.
                newPlayerList.AddRange(players[countryID].Where(i => !newPlayerList.Contains(i)).Take(23 - newPlayerList.Count()));
            }
            players[countryID] = newPlayerList;
        }
        return players;
    }

    /// <summary>
    /// Reads the credit balance from ES2 storage on first use and caches it. If loading throws, it
    /// saves 0 under the same key and uses 0; if that also throws, the value stays -1 and the next
    /// read tries again.
    /// </summary>
    public int SMCredits
    {
        get
        {
            if (this.smCredits == -1)
            {
                try
                {
                    this.smCredits = ES2.Load<int>("unity_assetspolygon_count");
                }
                catch (Exception)
                {
                    try
                    {
                        //try and make this key
                        ES2.Save(0, "unity_assetspolygon_count");
                        this.smCredits = 0;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return this.smCredits;
        }
    }

    /// <summary>
    /// Caches the new balance, then writes it through the overload below.
    /// </summary>
    public void SaveSMCreditValue(int balance)
    {
        this.smCredits = balance;
        SaveSMCreditValue();
    }

    /// <summary>
    /// Writes the cached balance to ES2; a failed write is swallowed, so memory and storage can
    /// disagree until the next successful save.
    /// </summary>
    public void SaveSMCreditValue()
    {
        try
        {
            ES2.Save(this.smCredits, "unity_assetspolygon_count");
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Respawns a player for clubId and returns the new id, or 0 if no candidate was found. It
    /// scans ids from NextPlayerID minus a random 3000 to 4000 up to NextPlayerID - 1, skipping
    /// those without a matching position bit (when position is not 0) and those that already
    /// respawned another player. The first candidate below maxPotential is respawned on a fixed
    /// epoch date; otherwise the first skipped candidate is used as a fallback.
    /// </summary>
    public static int giveRespawnToClub(int clubId, int position = 0, short maxPotential = 75)
    {
        int playerID = 0;
        int found2 = 0;
        // Draws from Game.instance.Random, not this class's Random.
        int start = Game.instance.g_PlayerData_NextPlayerID - Game.instance.Random.GetRand(3000, 4000);

        for (int loop = start; loop < Game.instance.g_PlayerData_NextPlayerID; loop++)
        {
            if (position != 0 && (PlayerData.GetPosition(loop) & position) == 0)
                continue;

            if (PlayerData.HasRespawnedAnotherPlayer(loop))
                continue;

            if (Player.GetPotential(loop) < maxPotential)
            {
                playerID = Generator.RespawnPlayer(loop, Extensions.FromEpochSeconds(default(System.DateTime), 1527836400), 18, clubId);
                break;
            }
            else if (found2 == 0)
            {
                found2 = loop;
            }
        }


        // Fallback: respawns the first high-potential candidate on CurrentDate, then sets
        // potential to maxPotential and rating to maxPotential - 10 clamped to 60..75. A limit of
        // 75 gives 65, 90 gives 75 and 65 gives 60.
        if (playerID == 0 && found2 > 0)
        {
            playerID = Generator.RespawnPlayer(found2, Game.instance.CurrentDate, 18, clubId);
            Game.instance.g_PlayerData[playerID].Potential = maxPotential;
            Game.instance.g_PlayerData[playerID].Rating = (short)Math.Max(60, Math.Min(75, maxPotential - 10));
        }

        return playerID;
    }

	/// <summary>
	/// Main game loop, run as a coroutine. Each pass advances one hour, lets Matchday.ProcessInt
	/// decide whether play must stop, and runs the job for the current hour. It ends when a step
	/// sets stopLooping or after 71 hours, then refreshes the calendar and changes screen.
	/// </summary>
	public IEnumerator Continue()
	{
		yield return Ninja.JumpToUnity;
		
		bool stopLooping = false;
		int hourOfDay = CurrentDate.Hour;
		int counter = 0;
		int nextScreen = -1;

		do
		{
			// The counter reaches 72 at the start of the 72nd pass, which breaks before that pass
			// advances time, so one call moves the clock at most 71 hours.
			if (++counter == 72)
			{
				stopLooping = true;
				break;
			}

            // These dates are rebuilt every pass. The equality tests match only when CurrentDate
            // is exactly midnight of that day at the top of the pass, before this hour's advance.
            System.DateTime deadlineDay = System.DateTime.ParseExact("10/06/2018", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            System.DateTime deadlineDayApproaching = System.DateTime.ParseExact("07/06/2018", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            System.DateTime deadlineDayPassed = System.DateTime.ParseExact("11/06/2018", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

			if (this.CurrentDate == deadlineDay)
            {
                InternationalMessages.Add(InternationalTextView.IntType.DEADLINE_DAY);
            } else if (this.CurrentDate == deadlineDayApproaching)
            {
                Helpers.NotFullyPorted("This could be improved ");
                InternationalMessages.Add(InternationalTextView.IntType.COUNTDOWNMSG, 3);
            } else if (this.CurrentDate == deadlineDayPassed)
            {
                InternationalMessages.Add(InternationalTextView.IntType.DEADLINE_DAY_PASSED);
            }
			#region Matchday & Time
			// hourOfDay is a separate counter started from CurrentDate.Hour; it wraps from 23 to 0
			// alongside the clock.
			if (timeLocked == false)
			{
				CurrentDate = CurrentDate.AddHours(1);
                AppInterface.UpdateSpinnerDate(CurrentDate);
				if(hourOfDay == 23)
					hourOfDay = 0;
				else
					hourOfDay++;
			}
			#endregion
			

			#region Process matchday
			bool processMatchDay = true;
			yield return Ninja.JumpToUnity;
			
            // processMatchDay is always true here, so the result of Matchday.ProcessInt alone sets
            // stopLooping.
            stopLooping = processMatchDay && Matchday.ProcessInt();

            if (stopLooping)
            {
                // Matchday flow position: 0 opens screen 202 and moves to 1, 13 opens screen 202
                // and resets to 0, and at 12 only the hour counter moves two hours ahead while
                // CurrentDate does not.
                if (g_matchday_flowpos == 0)
                {
                    nextScreen = 202;
                    g_matchday_flowpos++;
                }
                if (g_matchday_flowpos == 13)
                {
                    nextScreen = 202;
                    g_matchday_flowpos = 0;
                }
                if (g_matchday_flowpos == 12)
                {
                    hourOfDay += 2;
                }
            }
            #endregion

			#region Hourly events

			// Hour-based jobs. A case that assigns stopLooping replaces the value the matchday
			// step gave for this pass.
			switch (hourOfDay)
			{
			// At hour 7 training runs; on the first day of a month morale is processed first. A
			// true result from InternationalPlayer.Process stops the loop and opens screen 4.
			case 7:
                #region Training

                //if a month has passed, update players
                if (CurrentDate.Day == 1)
                    Player.ProcessMorale();

                stopLooping = InternationalPlayer.Process();

                if (stopLooping)
                    nextScreen = 4;

                break;
			#endregion
			case 8:
                break;
			case 9:

				break;
			// At hour 10: after the squad deadline, a coach training report goes out each
			// Wednesday while still in the competition, numbered in whole weeks since the
			// deadline; for example 15.4 days gives (int)15.4 / 7 = 2. Then a scout report is sent
			// if the managed club's next fixture is 14 to under 38 hours away.
			case 10:
				#region News
				//only runs on a Wednesday
				if (CurrentDate.DayOfWeek == DayOfWeek.Wednesday && CurrentDate > squadDeadlineDate)
				{
					//send a coach training report every week after the squad deadline
					if(GameResult == CompResult.StillIn)
						stopLooping = InternationalClub.CreateCoachTrainingReport((int)(CurrentDate - squadDeadlineDate).TotalDays / 7);
				}

				//send scout opposition message for the next fixture
				NextFixtureInfo newInfo = GetNextFixture(this.ManagedClub[0].ClubID);

				if(newInfo != null)
				{
					//now for the next match, are there less then 38 hours till kick off?
					double hoursUntilFixture = (newInfo.fixture.Time - this.CurrentDate).TotalHours;
					// The window is 24 hours wide and this runs once a day at hour 10, so a
					// fixture normally falls in it on one day only: kick-off at 20:00 the next day
					// is 34 hours away and is reported, the same day's 20:00 is 10 hours away and
					// is not.
					if(hoursUntilFixture >= 14 && hoursUntilFixture < 38)
					{
						InternationalClub.CreateScoutOppositionReportMessage(newInfo.fixture);
						stopLooping = true;
					}
				}
				break;
			#endregion
			case 11:
				break;
			case 12:

				break;
			// At hour 0 only the loading spinner text is refreshed.
			case 0:
				#region Update loading spinner date text
				UI.GetInstance().UpdateLoadingSpinnerText();
				break;
			#endregion
			// At hour 20 the competition advances by its status: first initialisation, the cup
			// draw from the groups (with a group summary message), or the next round's draw (with
			// a round summary).
			case 20:
				#region Comp Redraw
				// check user comp status
				switch (Competition.Status)
				{
                    case InternationalCompStatus.NotInitialised:
                        Competition.InitCompetition();
                        break;
                    case InternationalCompStatus.GroupStageComplete:
                        SendGroupSummaryMessage();
                        Competition.DrawCupFromGroups();
                        break;
                    case InternationalCompStatus.AwaitingCupDraw:
                        Competition.DrawNextRound(Competition.CurrentCupTurnID);
                        SendRoundFinishedMessage(Competition);
						break;
				}
				#endregion
				break;
			}
			#endregion
		}
		while (!stopLooping);
        #region Post Loop

        // After the loop, on the main thread: a screen chosen inside the loop wins; otherwise the
        // overview opens only when no matchday flow is in progress.
        yield return Ninja.JumpToUnity;

        UI.GetInstance().UpdateGameCalendarInt();
        if (nextScreen != -1)
        {
            UI.GetInstance().ChangeScreenInternational(nextScreen);
        } else if (g_matchday_flowpos == 0)
        {
            UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Overview, false);
        }
           
		#endregion Post Loop

	}

    /// <summary>
    /// Same as ClubHasUnplayedMatchOnDate for the current game date.
    /// </summary>
    public static Fixture ClubHasUnplayedMatchToday(int clubid)
    {
        return ClubHasUnplayedMatchOnDate(clubid, InternationalGame.Instance.CurrentDate);
    }

    /// <summary>
    /// Returns the first unplayed fixture of clubid on the calendar day of thedate, or null. A
    /// fixture counts as unplayed while possession[0] is 0, the same marker SaveFixtureFromSE
    /// checks before writing a result. Club id 0 always gives null.
    /// </summary>
    public static Fixture ClubHasUnplayedMatchOnDate(int clubid, System.DateTime thedate)
    {
        if (clubid == 0)
            return null;
        System.DateTime date = Helpers.TruncateDate(thedate);

        System.DateTime mdEnd = date.AddDays(1);
        mdEnd.AddSeconds(-60);

        FixtureSetList fs = InternationalGame.Instance.Schedule.schedule;

        for (int i = fs.Count(), x = 0; x < i; x++)
        {
            // The scan ends at the first fixture set dated at or after mdEnd, so sets later in the
            // list are never examined.
            if (fs[x].Date >= mdEnd)
                return null;

            if (fs[x].Date >= date && fs[x].Date <= mdEnd)
            {
                List<Fixture> fixtures = fs[x].Fixtures;

                for (int ii = fixtures.Count, xx = 0; xx < ii; xx++)
                {
                    Fixture fix = fixtures[xx];
                    if (fix.possession[0] == 0)
                    {
                        if (fix.clubid[0] == clubid || fix.clubid[1] == clubid)
                        {
                            return fix;
                        }
                    }
                }
            }
        }

        return null;
    }

    public void PreFixture(Fixture fixture, System.DateTime fixturetime)
    {
        PreFixture(fixture, fixturetime, false);
    }

    /// <summary>
    /// Prepares a fixture for play: reseeds Random from Seed, the kick-off time and both club ids,
    /// loads both teams into g_tm unless this is a replay, and sets the attendance.
    /// </summary>
    public void PreFixture(Fixture fixture, System.DateTime fixturetime, bool replay)
    {
        //load names and attributes - team1
        int fix_seed = (this.Seed + fixturetime.GetEpochSeconds() + fixture.clubid[0] + fixture.clubid[1]) * 1234 % 32768;
        // For example Seed 10, time 100 and clubs 3 and 4 give (117 * 1234) % 32768 = 144378 %
        // 32768 = 13306. With real epoch times the product can exceed the int range and wrap in an
        // unchecked context, and % keeps the sign, so the seed can be negative.
        this.Random.SetSeed(fix_seed);

        //Check if its a user attended game
        if (!replay)
        {
            // isAIGame is true only when neither club is the managed one; LoadTeam receives it for
            // both teams.
            bool isAIGame = false;
            int[] calibration_offset = new int[2];
            int[] calibration = new int[2];

            //Populate Calibration Offset
            calibration_offset[0] = 1;
            calibration[0] = 1;
            calibration_offset[1] = 1;
            calibration[1] = 1;

            //Check if either of the team is the managed team
            if (fixture.clubid[0] == this.ManagedClub[g_currUser].ClubID ||
                fixture.clubid[1] == this.ManagedClub[g_currUser].ClubID)
            {
                //Either teams are user controlled
                //No offset needed for this game
                isAIGame = false;
            }
            else
            {
                //Both are AI teams
                isAIGame = true;
            }

            //No Need for calibration offset anymore!
            calibration_offset[0] = 1;
            calibration[0] = 0;

            calibration_offset[1] = 1;
            calibration[1] = 0;

            // Both slots are reloaded with calibration 0 and offset 1 whatever the match.
            this.g_tm[0].LoadTeam(0, fixture.clubid[0], fixturetime, isAIGame, calibration[0], calibration_offset[0], fixture.competitiontype, fixture.competitionid);
            this.g_tm[1].LoadTeam(1, fixture.clubid[1], fixturetime, isAIGame, calibration[1], calibration_offset[1], fixture.competitiontype, fixture.competitionid);

        }
        int st_cap = 0;

        // Attendance is the club-based estimate plus 750 minus GetRand() % 1501, so it lands
        // within 750 either side of the estimate.
        fixture.attendance = InternationalClub.GetAttendance(fixture.clubid[0], fixture.clubid[1], fixture.stadiumid);
        st_cap = StadiumData.GetSize(fixture.stadiumid);
        fixture.attendance = fixture.attendance + 750;
        fixture.attendance = fixture.attendance - Random.GetRand() % 1501;
        // At or over capacity it is set to capacity minus 0 to 50, and below 500 it is redrawn
        // between 500 and 600. An estimate of 30000 in a 25000 stadium gives 24950 to 25000; an
        // estimate of 200 gives -550 to 950, and anything under 500 is redrawn.
        if (fixture.attendance >= st_cap)
        {
            fixture.attendance = st_cap;
            fixture.attendance = fixture.attendance - (Random.GetRand() % 51);
        }

        if (fixture.attendance < 500)
        {
            fixture.attendance = Random.GetRand(500, 600);
        }

    }

    /// <summary>
    /// Applies a played fixture's consequences: the friendly stage update, injury records, fitness
    /// and injury messages for the managed club, ban countdowns and new bans, managed-club morale,
    /// the cup update, leader messages and result news.
    /// </summary>
    public void PostFixture(Fixture fixture, System.DateTime fixturetime)
    {
        // A fixture with no possession recorded is treated as unplayed: an error is logged and,
        // when the managed club is involved, 50/50 possession and a 5-0 win for the managed club
        // are written in.
        if (fixture.possession[0] == 0 || fixture.possession[1] == 0)
        {
            Debug.LogError("Game::PostFixture() - called for a fixture that has not yet been played");
            if (fixture.clubid[0] == this.ManagedClub[g_currUser].ClubID || fixture.clubid[1] == this.ManagedClub[g_currUser].ClubID)
            {
                fixture.possession[0] = 50;
                fixture.possession[1] = 50;
                int teamNum = 0;
                teamNum = (fixture.clubid[0] == this.ManagedClub[g_currUser].ClubID) ? 0 : 1;
                fixture.score[teamNum] = 5;
                fixture.score[1-teamNum] = 0;
            }
        }

        bool isFriendlyMatch = false;

        
        // competitiontype 5 is a friendly; after the managed club's match on the second friendly
        // date, competition stage 1 is reported.
        if(fixture.competitiontype == 5)
        {
            isFriendlyMatch = true;
            if(fixture.clubid.ToList<int>().Contains(GetCurrentUserClubID()))
            {
                //update status after playing friendly 2
                if (fixturetime == default(System.DateTime).FromEpochSeconds(Constants.INTERNATIONAL_FRIENDLY_DATES[1]))
                {
                    UpdateCompStage(1);
                }
            }
        }

		#region Pro-rata value for training and fitness
		// tmid is the managed club's side in the fixture (0 home, 1 away) or -1 when it did not
		// play; the injury messages and morale updates below run only when it is 0 or 1.
		int memberA = this.ManagedClub[g_currUser].ClubID;
		int tmid = -1;
		int other_tmid = -1;
		if (fixture.clubid[0] == memberA)
		{
			tmid = 0;
			other_tmid = 1;
		}
		else if (fixture.clubid[1] == memberA)
		{
			tmid = 1;
			other_tmid = 0;
		}
		List<int> plyrids = null;
		bool is_recent = true;
		int o_clubid = this.ManagedClub[g_currUser].ClubID;
		if (tmid >= 0)
		{
			plyrids = InternationalClub.GetPlayers(memberA, fixturetime);
			// LatestFixturePlayedDate only moves forward: an older fixture leaves it unchanged.
			if (fixturetime < this.ManagedClub[g_currUser].LatestFixturePlayedDate)
			{
				is_recent = false;
			}
			else
			{
				this.ManagedClub[g_currUser].LatestFixturePlayedDate = fixturetime;
			}
            // Messages of type 1122 are removed from the managed club's list after each of its
            // fixtures.
            List<Message> klas = InternationalGame.Instance.ManagedClub[Game.instance.g_currUser].messages;
            for (int i = 0; i < klas.Count; i++) {
                if(klas[i].Type == 1122) {
                    klas.RemoveAt(i); 
                }
            }
		}
		#endregion

		#region Record injuries
		// Every injury from the fixture is stored in the three parallel history lists, with the
		// fixture time as start and that time plus the length as end.
		for (int loop = 0; loop < fixture.injury.Count; loop++)
		{
			int pyrid = fixture.injury[loop].playerid;
			System.DateTime stop = fixturetime.AddDays(fixture.injury[loop].length);
			int typ = fixture.injury[loop].type;
			if (!this.g_injuredPlayers.InjuryStart.ContainsKey(pyrid))
			{
				this.g_injuredPlayers.InjuryStart.Add(pyrid, new ListDate());
				this.g_injuredPlayers.InjuryStart[pyrid].Add(fixturetime);
				this.g_injuredPlayers.InjuryEnd.Add(pyrid, new ListDate());
				this.g_injuredPlayers.InjuryEnd[pyrid].Add(stop);
				this.g_injuredPlayers.InjuryType.Add(pyrid, new ListInt());
				this.g_injuredPlayers.InjuryType[pyrid].Add(typ);
			}
			else
			{
				// A second record with the same start time is skipped, so running PostFixture
				// twice for one fixture does not duplicate the injury.
				if (!this.g_injuredPlayers.InjuryStart[pyrid].Contains(fixturetime))
				{
					this.g_injuredPlayers.InjuryStart[pyrid].Add(fixturetime);
					this.g_injuredPlayers.InjuryEnd[pyrid].Add(stop);
					this.g_injuredPlayers.InjuryType[pyrid].Add(typ);
				}
			}
			// For a managed-club player the user gets an injury message unless he is the club's
			// top scorer, and fitness above 50 drops by 10 plus length plus one, with anything
			// under 40 replaced by 40 plus GetRand() % 10.
			if (tmid > -1 && plyrids.Contains(pyrid))
			{
				if ((CurrentDate - fixturetime).Minutes < 180)
				{
					if (Club.GetTopScorer(memberA) == pyrid) {
						//Skip topscorer injury msg.
					} else {
						InternationalMessages.Add(InternationalTextView.IntType.IN_MATCH_INJURY, pyrid, typ, stop, fixture.injury[loop].length);
					}

					//adjust match fitness
					PlayerStatusInfo pStat = InternationalPlayer.GetStatus(pyrid);
					if (pStat.fitness > 50)
					{
						pStat.fitness -= 10;
						pStat.fitness -= fixture.injury[loop].length + 1;
						if (pStat.fitness < 40)
						{
							pStat.fitness = 40 + Random.GetRand() % 10;
						}
					}
				}
			}
		}
		#endregion Record_injuries

		// Bans are handled only for non-friendlies. The countdown for both squads runs before this
		// match's red cards are recorded, so a ban given here is not reduced by the same match.
		if (!isFriendlyMatch)
		{
			#region Remove bans

			//decrement all suspensions for the club
			for (int ctr = 0; ctr < 2; ctr++)
			{
				int clubnum = fixture.clubid[ctr];
				int[] plyrsids = g_ClubPlayer[clubnum].GetPlayersNonStatic().ToArray();
				for (int pl = g_ClubPlayer[clubnum].NumPlys, plix = 0; plix < pl; plix++)
				{
					int plyrix = plyrsids[plix];
					// A ban is decremented only while positive and removed when it reaches 0, so
					// an entry already at 0 is simply cleared.
					if (Competition.matchban.ContainsKey(plyrix))
					{
						if (Competition.matchban[plyrix] > 0)
						{
							Competition.matchban[plyrix]--;
						}
						if (Competition.matchban[plyrix] == 0)
						{
							Competition.matchban.Remove(plyrix);
						}
					}
				}
			}
			// g_recentbans is replaced, so it holds only the bans from this fixture.
			this.g_recentbans = new List<int>();
			#endregion

			#region Record bans

			//store recent bans so that they can be stored as a flag in the database
			for (int i = 0; i < fixture.red.Count; i++)
			{
				// A red card bans for 3 matches, or 1 when the player has at least two yellow
				// cards in this fixture; two yellows and a red give 1. Bans are recorded only for
				// competitiontype 6, overwriting any existing count.
				int plyrid = fixture.red[i].playerid;
				int numMatches = 3;
				//check whether this was a 2nd yellow
				int ybooked = 0;
				for (int ii = 0; ii < fixture.yellow.Count; ii++)
				{
					if (fixture.yellow[ii].playerid == plyrid)
					{
						ybooked++;
						if (ybooked >= 2)
						{
							numMatches = 1;
							break;
						}
					}
				}

				//add / update to the details list
				if (fixture.competitiontype == 6)
				{
					if (Competition.matchban.ContainsKey(plyrid))
						Competition.matchban[plyrid] = numMatches;
					else
						Competition.matchban.Add(plyrid, numMatches);
					this.g_recentbans.Add(plyrid);
				}
			}
			#endregion
		}

		#region Update your health and morale

		// Morale changes apply to the managed club only and are skipped for friendlies. The squad
		// is sorted by rating and its top 15 count as salient.
		if (tmid > -1)
		{
			if ((CurrentDate - fixturetime).Minutes < 180 && fixture.competitiontype != 5)
			{
                int numPlayers = plyrids.Count;
                Constants.MatchOutcome outcome = Constants.MatchOutcome.Drawn;

                // outcome is from the managed club's side: 2-1 with tmid 1 is Lost.
                if (fixture.score[0] != fixture.score[1])
				{
					if (fixture.score[0] > fixture.score[1])
					{
						outcome = ((tmid == 0 ? Constants.MatchOutcome.Won : Constants.MatchOutcome.Lost));
					}
					else
					{
						outcome = ((tmid == 1 ? Constants.MatchOutcome.Won : Constants.MatchOutcome.Lost));
					}
				}
				bool bigMatch = Fixture.IsBigMatch(fixture);
				plyrids.Sort(CustomSort.SortByRatingDesc);
				//get first 15 players
				List<int> first15players = plyrids.Take(15).ToList<int>();

                //update this team
                for (int iipt = 0; iipt < numPlayers; iipt++)
				{
					// idxonpitch finds the player in this side's match slots; perf stays 0 for
					// anyone outside them, and the ±1 win or loss impact is given only to players
					// with perf above 0.
					int curr_pl = plyrids[iipt];
					int idxonpitch = ((tmid == 0) ? System.Array.IndexOf(fixture.tm1_playerid, curr_pl) : System.Array.IndexOf(fixture.tm2_playerid, curr_pl));
					bool isSalient = first15players.IndexOf(curr_pl) > -1;
					bool allow_adapt = true;
					int perf = 0;
					int impact = 0;
					if (idxonpitch > -1)
					{
						perf = (tmid == 0 ? fixture.tm1_performance[idxonpitch] : fixture.tm2_performance[idxonpitch]);
					}

					if (perf > 0)
					{
						impact = (outcome == Constants.MatchOutcome.Drawn ? 0 : (outcome == Constants.MatchOutcome.Won ? 1 : -1));
					}
					//reduce chances of big positive morale for bench players after big game
					if (bigMatch)
					{
						// In a big match a salient player who did not play but was fit and not
						// suspended gets impact -1, and a non-salient player who played without
						// losing gets +1.
						if (isSalient && perf == 0)
						{
							allow_adapt = !InternationalPlayer.IsInjured(curr_pl, CurrentDate) &&
								!InternationalPlayer.IsSuspended(curr_pl, this.ManagedClub[0].AssociationID, fixture.competitiontype, fixture.competitionid);
							if (allow_adapt)
							{
								impact = -1;
							}
						}
						else if (!isSalient && perf > 0 && outcome != Constants.MatchOutcome.Lost)
						{
							impact = 1;
						}
					}
					//Process individual impacts
					if (perf > 0)
					{
                        // For players who played, the order decides: sent off -2, injured -1, perf
                        // 9 or more +1, perf 1 to 4 -1, perf 5 -1 on a 1-in-3 roll, and perf 6 to
                        // 8 the impact on a roll.
                        bool sentOff = false;
                        bool injured = false;
                        foreach (GameEvent card in fixture.red)
                        {
                            if (card.playerid == curr_pl)
                            {
                                sentOff = true;
                                break;
                            }
                        }
                        foreach (Injury inj in fixture.injury)
                        {
                            if (inj.playerid == curr_pl)
                            {
                                injured = true;
                                break;
                            }
                        }

                        if (sentOff)
                        {
                            InternationalPlayer.ChangeMorale(plyrids[iipt], -2, true);
                        }
                        else if (injured)
                        {
                            InternationalPlayer.ChangeMorale(plyrids[iipt], -1, true);
                        }
                        else if (perf >= 9)
						{
                            InternationalPlayer.ChangeMorale(plyrids[iipt], 1, true);
                        }
                        else if (perf > 0 && perf < 6)
						{
							if (perf <= 4)
							{
								InternationalPlayer.ChangeMorale(plyrids[iipt], -1, true);
							} else if (Random.GetRand() % 3 == 0)
							{
								InternationalPlayer.ChangeMorale(plyrids[iipt], -1, true);
							}
						}
						else if (impact != 0)
						{
							// Odds for perf 6 to 8: 1 in 10 normally; in a big match 1 in 2 for
							// salient players and certain for others, since any value % 1 is 0.
							int randOdds = 10;
							if (bigMatch)
							{
								randOdds = isSalient ? 2 : 1;
							}
							if (Random.GetRand() % randOdds == 0)
							{
								InternationalPlayer.ChangeMorale(plyrids[iipt], impact, true);
							}
						}
					}
					else if (impact != 0 && Random.GetRand() % 2 == 0)
					{
						// A player who did not play can only have impact -1, from the big-match
						// rule, so a fit top-15 player left out of a big match gets ChangeMorale
						// -1 on a 1-in-2 roll.
						InternationalPlayer.ChangeMorale(plyrids[iipt], impact, true);
					}
				}

			}

		}
		#endregion Record your match stats

		//3, Record competition aggregate score, if its a cup game
		if (fixture.competitiontype == 6)
		{
			Competition.PostFixture(fixture, fixturetime);
		}

		//4, check live Scores Player's stat records
		if (g_LeadingPlayerstats != null)
		{
			#region Check for Notable Mentions
			CheckForNotableMentionsMessage(fixture);
			#endregion
		}

        // Result news is checked for every fixture, friendlies included.
        CheckResultMessageToSend(fixture);
    }

    /// <summary>
    /// Chooses a news message for a result. Despite the names, index 0 is always the home club and
    /// 1 the away club; the bool passed to the message is true for a home win and false for an away
    /// win, and a draw sends nothing. Ratings come from GetTopFifteenTeamRating.
    /// </summary>
    private void CheckResultMessageToSend(Fixture fixture)
    {
        int winner = 0;
        int loser = 1;
        int[] clubid = new int[] { fixture.clubid[winner], fixture.clubid[loser] };

        int[] overalls = new int[] { InternationalClub.GetTopFifteenTeamRating(clubid[winner]), InternationalClub.GetTopFifteenTeamRating(clubid[loser]) };
        int overallDif = Mathf.Abs(overalls[winner] - overalls[loser]);

        int goalDif = Mathf.Abs(fixture.score[winner] - fixture.score[loser]);

        
        InternationalComp comp = InternationalGame.Instance.Competition;

        Debug.Log("Current cup turn " + comp.CurrentCupTurnID);

        // For a home win the checks run in order and only the first match sends: a surprise when
        // home is rated more than 3 lower (80 beating 85), a competition clash when both exceed 89
        // and the margin is over 2, else a cup clash in the cup stage when away exceeds 89. The
        // away-win branch mirrors this.
        if (fixture.score[winner] > fixture.score[loser])
        {
            if (overalls[winner] < overalls[loser] && overallDif > 3)
            {
                InternationalMessages.Add(InternationalTextView.IntType.SURPRISE_RESULT, clubid[winner], clubid[loser], fixture.score[winner], fixture.score[loser], true, fixture);
            }
            else if (overalls[winner] > 89 && overalls[loser] > 89 && goalDif > 2)
            {
                InternationalMessages.Add(InternationalTextView.IntType.CLASH_OF_THE_TIGANTS_IN_COMP, clubid[winner], clubid[loser], fixture.score[winner], fixture.score[loser], true);
            }
            else if (comp.Status == InternationalCompStatus.CupStage && overalls[loser] > 89)
            {
                InternationalMessages.Add(InternationalTextView.IntType.CLASH_OF_THE_TIGANTS_IN_CUP, clubid[winner], clubid[loser], fixture.score[winner], fixture.score[loser], true);
            }
        }
        else if (fixture.score[winner] < fixture.score[loser])
        {
            if (overalls[winner] > overalls[loser] && overallDif > 3)
            {
                InternationalMessages.Add(InternationalTextView.IntType.SURPRISE_RESULT, clubid[winner], clubid[loser], fixture.score[winner], fixture.score[loser], false, fixture);
            }
            else if (overalls[winner] > 89 && overalls[loser] > 89 && goalDif > 2)
            {
                InternationalMessages.Add(InternationalTextView.IntType.CLASH_OF_THE_TIGANTS_IN_COMP, clubid[winner], clubid[loser], fixture.score[winner], fixture.score[loser], false);
            }
            else if (comp.Status == InternationalCompStatus.CupStage && overalls[winner] > 89)
            {
                InternationalMessages.Add(InternationalTextView.IntType.CLASH_OF_THE_TIGANTS_IN_CUP, clubid[winner], clubid[loser], fixture.score[winner], fixture.score[loser], false);
            }
        }

        // During the group stage each result may also trigger the group outcome message.
        if (comp.Status == InternationalCompStatus.GroupStage || comp.Status == InternationalCompStatus.GroupStageComplete)
        {
            this.ClubsOutOFGroupMessageSent(fixture);
        }
    }

    /// <summary>
    /// Positive when the winner is rated higher, zero or negative when it is not.
    /// </summary>
    private int GetClubRatingDifference(int winningClub, int losingClub)
    {
        int[] overalls = new int[] { InternationalClub.GetTopFifteenTeamRating(winningClub), InternationalClub.GetTopFifteenTeamRating(losingClub) };
        int difference = overalls[0] - overalls[1];

        return difference;
    }

    /// <summary>
    /// Builds the summary message for a finished cup round, chosen by cup.CurrentRound. Rounds 1
    /// and 2 share the same logic with different message types; round 3 reports clubs from the
    /// stored fixtures of later rounds.
    /// </summary>
    private void SendRoundFinishedMessage(InternationalComp Comp)
    {
        switch (Comp.cup.CurrentRound)
        {
            case 1:
                var r1 = InternationalComp.GetRoundFixtures(Comp.CurrentCupTurnID);
                Fixture megaUpsetFix = new Fixture();
                int upsetSize = 0;
                int upsetSizeSecond = 0;
                int[] clubsInvolved = new int[5];
                Dictionary<int, int> clubsLost = new Dictionary<int, int>();
                bool sentBiggestUpset = false;
                // clubsInvolved slots 0 and 1 hold the winner and loser of the chosen game and
                // slots 2 to 4 the three highest-rated losers; currentIndex starts at the first
                // loser slot.
                int currentIndex = 2;

                foreach (Fixture fix in r1)
                {
                    // A home win counts on goals or, with goals level, on penalties; the away
                    // branch below mirrors this with the sides swapped.
                    if (fix.score[0] > fix.score[1] || fix.pen[0] > fix.pen[1])
                    {
                        //if the rating difference is at or below the biggest upset so far, declare this one the "biggest upset"
                        if(GetClubRatingDifference(fix.clubid[0], fix.clubid[1]) <= upsetSize)
                        {
                            // A win where the winner is not rated higher replaces the pick when
                            // its difference is at or below the lowest seen, and sets
                            // sentBiggestUpset. For differences -4, -2 and +6 in that order the
                            // pick is the -4 game.
                            megaUpsetFix = fix;
                            upsetSize = GetClubRatingDifference(fix.clubid[0], fix.clubid[1]);
                            clubsInvolved[0] = fix.clubid[0];
                            clubsInvolved[1] = fix.clubid[1];
                            sentBiggestUpset = true;
                        }
                        //if biggest upset not reported yet, but not great enough, store it as in the biggest upset of the remaining potential upsets
                        else if (GetClubRatingDifference(fix.clubid[0], fix.clubid[1]) > upsetSizeSecond && !sentBiggestUpset)
                        {
                            // Until such an upset is found, the pick follows the win with the
                            // largest positive difference: for +3 then +6 the pick is the +6 game.
                            // Once sentBiggestUpset is set this branch no longer runs.
                            megaUpsetFix = fix;
                            upsetSizeSecond = GetClubRatingDifference(fix.clubid[0], fix.clubid[1]);
                            clubsInvolved[0] = fix.clubid[0];
                            clubsInvolved[1] = fix.clubid[1];
                        }
                        // Every loser is recorded with its rating for the loser slots.
                        clubsLost.Add(fix.clubid[1], InternationalClub.GetTopFifteenTeamRating(fix.clubid[1]));
                    }
                    else if (fix.score[1] > fix.score[0] || fix.pen[1] > fix.pen[0])
                    {
                        if (GetClubRatingDifference(fix.clubid[1], fix.clubid[0]) <= upsetSize)
                        {
                            megaUpsetFix = fix;
                            upsetSize = GetClubRatingDifference(fix.clubid[1], fix.clubid[0]);
                            clubsInvolved[0] = fix.clubid[1];
                            clubsInvolved[1] = fix.clubid[0];
                            sentBiggestUpset = true;
                        }
                        else if (GetClubRatingDifference(fix.clubid[1], fix.clubid[0]) > upsetSizeSecond && !sentBiggestUpset)
                        {
                            megaUpsetFix = fix;
                            upsetSizeSecond = GetClubRatingDifference(fix.clubid[1], fix.clubid[0]);
                            clubsInvolved[0] = fix.clubid[1];
                            clubsInvolved[1] = fix.clubid[0];
                        }
                        clubsLost.Add(fix.clubid[0], InternationalClub.GetTopFifteenTeamRating(fix.clubid[0]));
                    }
                }
                // Losers are ordered by rating, highest first, and the first three fill slots 2 to
                // 4; with fewer losers the remaining slots stay 0.
                clubsLost = clubsLost.OrderByDescending(clubID => clubID.Value).ToDictionary(i => i.Key, i => i.Value);
                foreach (var key in clubsLost.Keys)
                {
                    if (currentIndex > 4)
                    {
                        break;
                    }

                    clubsInvolved[currentIndex] = key;
                    currentIndex++;
                }

                InternationalMessages.Add(InternationalTextView.IntType.CLUBSOUT_R1, 
                    clubsInvolved[0], clubsInvolved[1], sentBiggestUpset, clubsInvolved[2], clubsInvolved[3], clubsInvolved[4]);

                break;
            case 2:
                var r2 = InternationalComp.GetRoundFixtures(Comp.CurrentCupTurnID);
                megaUpsetFix = new Fixture();
                upsetSize = 0;
                upsetSizeSecond = 0;
                clubsInvolved = new int[5];
                clubsLost = new Dictionary<int, int>();
                sentBiggestUpset = false;
                currentIndex = 2;

                foreach (Fixture fix in r2)
                {
                    if (fix.score[0] > fix.score[1] || fix.pen[0] > fix.pen[1])
                    {
                        //if the rating difference is at or below the biggest upset so far, declare this one the "biggest upset"
                        if (GetClubRatingDifference(fix.clubid[0], fix.clubid[1]) <= upsetSize)
                        {
                            megaUpsetFix = fix;
                            upsetSize = GetClubRatingDifference(fix.clubid[0], fix.clubid[1]);
                            clubsInvolved[0] = fix.clubid[0];
                            clubsInvolved[1] = fix.clubid[1];
                            sentBiggestUpset = true;
                        }
                        //if biggest upset not reported yet, but not great enough, store it as in the biggest upset of the remaining potential upsets
                        else if (GetClubRatingDifference(fix.clubid[0], fix.clubid[1]) > upsetSizeSecond && !sentBiggestUpset)
                        {
                            megaUpsetFix = fix;
                            upsetSizeSecond = GetClubRatingDifference(fix.clubid[0], fix.clubid[1]);
                            clubsInvolved[0] = fix.clubid[0];
                            clubsInvolved[1] = fix.clubid[1];
                        }
                        clubsLost.Add(fix.clubid[1], InternationalClub.GetTopFifteenTeamRating(fix.clubid[1]));
                    }
                    else if (fix.score[1] > fix.score[0] || fix.pen[1] > fix.pen[0])
                    {
                        if (GetClubRatingDifference(fix.clubid[1], fix.clubid[0]) <= upsetSize)
                        {
                            megaUpsetFix = fix;
                            upsetSize = GetClubRatingDifference(fix.clubid[1], fix.clubid[0]);
                            clubsInvolved[0] = fix.clubid[1];
                            clubsInvolved[1] = fix.clubid[0];
                            sentBiggestUpset = true;
                        }
                        else if (GetClubRatingDifference(fix.clubid[1], fix.clubid[0]) > upsetSizeSecond && !sentBiggestUpset)
                        {
                            megaUpsetFix = fix;
                            upsetSizeSecond = GetClubRatingDifference(fix.clubid[1], fix.clubid[0]);
                            clubsInvolved[0] = fix.clubid[1];
                            clubsInvolved[1] = fix.clubid[0];
                        }
                        clubsLost.Add(fix.clubid[0], InternationalClub.GetTopFifteenTeamRating(fix.clubid[0]));
                    }
                }
                clubsLost = clubsLost.OrderByDescending(clubID => clubID.Value).ToDictionary(i => i.Key, i => i.Value);
                foreach (var key in clubsLost.Keys)
                {
                    if (currentIndex > 4)
                    {
                        break;
                    }

                    clubsInvolved[currentIndex] = key;
                    currentIndex++;
                }

                InternationalMessages.Add(InternationalTextView.IntType.CLUBSOUT_R2,
                    clubsInvolved[0], clubsInvolved[1], sentBiggestUpset, clubsInvolved[2], clubsInvolved[3], clubsInvolved[4]);

                break;
            // Round 3 reads stored fixtures directly: slots 0 and 1 get the clubs of the first
            // fixture for round id 4, and slots 2 and 3 those of the first fixture for round id 3.
            case 3:
                var r3_quarters = InternationalComp.GetRoundFixtures(Comp.CurrentCupTurnID);
                var r3_semis = InternationalComp.GetRoundFixtures(3);
                var r3_final = InternationalComp.GetRoundFixtures(4);
                clubsInvolved = new int[5];

                clubsInvolved[0] = r3_final[0].clubid[0];     
                clubsInvolved[1] = r3_final[0].clubid[1];     
                clubsInvolved[2] = r3_semis[0].clubid[0];     
                clubsInvolved[3] = r3_semis[0].clubid[1];     

                InternationalMessages.Add(InternationalTextView.IntType.CLUBSOUT_R3,
                    clubsInvolved[0], clubsInvolved[1], clubsInvolved[2], clubsInvolved[3]);

                break;
        }
    }

    /// <summary>
    /// Summarises the group stage. The first two clubs of each group in group.clubix order go to
    /// first and the rest to second, and each dictionary is then ordered by rating, highest first.
    /// </summary>
    private void SendGroupSummaryMessage()
    {
        InternationalComp Comp = InternationalGame.Instance.Competition;
        //use comp.groups to return the ids of the clubs that came top 2 of each group
        
        List<InterCupGroup> groups = Comp.groups;

        Dictionary<int, int> first = new Dictionary<int, int>();
        Dictionary<int, int> second = new Dictionary<int, int>();
        foreach(InterCupGroup group in groups)
        {
            int counter = 0;
            foreach(int clubix in group.clubix)
            {
                if (counter < 2)
                {
                    first.Add(group.clubid[clubix], InternationalClub.GetTopFifteenTeamRating(group.clubid[clubix]));
                }
                else
                {
                    second.Add(group.clubid[clubix], InternationalClub.GetTopFifteenTeamRating(group.clubid[clubix]));
                }
                counter++;
            }
        }
        
        first = first.OrderByDescending(clubID => clubID.Value).ToDictionary(i => i.Key, i => i.Value);
        second = second.OrderByDescending(clubID => clubID.Value).ToDictionary(i => i.Key, i => i.Value);

        int[] clubsInvolved = new int[8];
        int z = 0;
        // Slots 0 to 2 take the three highest-rated of first; any later club from first rated
        // below 190 is written to slot 7, so the last such club wins, and slot 7 stays -1 if there
        // is none. Slots 3 to 6 take the four highest-rated of second.
        clubsInvolved[7] = -1;

        foreach (var firstClubID in first.Keys)
        {
            if (z < 3)
            {
                clubsInvolved[z] = (int)firstClubID;
                z++;
            }
            else if (InternationalClub.GetTopFifteenTeamRating(firstClubID) < 190)
            {
                clubsInvolved[7] = (int)firstClubID;
            }
        }
        foreach (var secondClubID in second.Keys)
        {
            if (z < 7)
            {
                clubsInvolved[z] = (int)secondClubID;
                z++;
            }
            else
            {
                break;
            }
        }
        
        InternationalMessages.Add(InternationalTextView.IntType.GROUP_ADVANCEMENT, clubsInvolved[0], clubsInvolved[1], 
            clubsInvolved[2], clubsInvolved[3], clubsInvolved[4], clubsInvolved[5], clubsInvolved[6], clubsInvolved[7]);
    }

    /// <summary>
    /// Sends the outcome message for the home club's group once that group has a four-entry
    /// gamespld list and every club in it has played at least three games, and returns whether it
    /// sent. Clubs are listed in clubix order with the club scoring most goals, the first one found
    /// on ties.
    /// </summary>
    private bool ClubsOutOFGroupMessageSent (Fixture fix)
    {
        bool messageSent = false;

        int ix1 = fix.clubid[0];
        int ix2 = fix.clubid[1];

        InterCupGroup group = this.GetClubGroup(ix1);

        if(group.gamespld.Count != 4)
        {
            return messageSent;
        }

        for (int loop = 0; loop < group.numclubs; loop++)
        {
            if (group.gamespld[loop] < 3)
            {
                return messageSent;
            }
        }
        
        int[] idcs = new int[4];
        int loopidx = 0;
        int mostGoals = -1;
        int mostGoalsClub = -1;
        bool clubunbeaten = false;

        foreach (int lp in group.clubix)
        {
            int pld = group.gamespld[lp];
            int won = group.gameswon[lp];
            int drn = group.gamesdrawn[lp];
            int lst = pld - won - drn;
            int gd = group.goalsfor[lp] - group.goalsagainst[lp];

            if(group.goalsfor[lp] > mostGoals)
            {
                mostGoals = group.goalsfor[lp];
                mostGoalsClub = group.clubid[lp];
            }
            int pts = (won * 3) + drn;
            // With three games, 9 points means three wins; a club with two wins and a draw has 7
            // and does not set the flag.
            if(pts == 9) //means unbeaten
            {
                clubunbeaten = true;
            }
            idcs[loopidx] = group.clubid[lp];
            loopidx++;
        }

        InternationalMessages.Add(InternationalTextView.IntType.GROUP_OUTCOME, idcs[0], idcs[1], idcs[2], idcs[3], group.groupName, mostGoalsClub, mostGoals, clubunbeaten);

        messageSent = true;


        return messageSent;
    }

    /// <summary>
    /// Returns the first group whose clubid list contains club, or null.
    /// </summary>
    private InterCupGroup GetClubGroup(int club)
    {
        InternationalComp Comp = InternationalGame.Instance.Competition;
        //find the group the club is in
        List<InterCupGroup> groups = Comp.groups;
        foreach (InterCupGroup group in groups)
        {
            foreach (int clubix in group.clubid)
            {
                if(club == clubix)
                {
                    return group;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Set once the welcome messages are queued; it lasts only as long as this object.
    /// </summary>
    bool msgSent = false;

    /// <summary>
    /// Updates the tournament leaders from both squads' international stats and queues one message
    /// per category whose leader changed. A player must beat the current leader strictly and pass a
    /// floor: more than 2 goals, clean sheets or assists, or more than 1 man-of-the-match award.
    /// With the leader on 3 goals, a player with 4 takes over and the message carries 4.
    /// </summary>
    void CheckForNotableMentionsMessage(Fixture fix)
    {
        //check both squads' stats against the leading player stats and replace if greater
        if(fix.competitiontype == 5)
        {
            //no message for friendlies
            return;
        }

        int[] clubids = fix.clubid;

        List<int> homeclubPlayers = InternationalClub.GetPlayers(clubids[0]);
        List<int> awayclubPlayers = InternationalClub.GetPlayers(clubids[1]);

        // The away list is appended to the list returned for the home club, so one loop covers
        // both squads.
        homeclubPlayers.AddRange(awayclubPlayers);

        foreach(int plyr in homeclubPlayers)
        {

            Dictionary<float, PlayerStats> stats = InternationalPlayer.GetInternationalStats(plyr, InternationalPlayer.GetClubID(plyr));

            // stats is keyed by float, and stats[i] looks up key i, so this loop reads the entries
            // keyed 0 to Count - 1.
            for (int i = 0; i < stats.Count; i++)
            {
                PlayerStats stat = stats[i];

                if (stat.GS > g_LeadingPlayerstats.goalsAmount && stat.GS > 2)
                {
                    g_LeadingPlayerstats.goalsAmount = stat.GS;
                    g_LeadingPlayerstats.TopScorerID = plyr;
                    NewGS = true;
                }

                if (stat.CS > g_LeadingPlayerstats.numberOfCleanSheets && stat.CS > 2)
                {
                    g_LeadingPlayerstats.numberOfCleanSheets = stat.CS;
                    g_LeadingPlayerstats.TopCleanSheetsID = plyr;
                    NewCS = true;
                }

                if (stat.Ass > g_LeadingPlayerstats.numberOfAssists && stat.Ass > 2)
                {
                    g_LeadingPlayerstats.numberOfAssists = stat.Ass;
                    g_LeadingPlayerstats.TopAssistsID = plyr;
                    NewASS = true;
                }

                if (stat.MoM > g_LeadingPlayerstats.numberOfMoMAwards && stat.MoM > 1)
                {
                    g_LeadingPlayerstats.MomID = plyr;
                    g_LeadingPlayerstats.numberOfMoMAwards = stat.MoM;
                    NewMom = true;
                }

            }
        }

        if (NewGS == true)
        {
            InternationalMessages.Add(InternationalTextView.IntType.TOP_GOALS, g_LeadingPlayerstats.TopScorerID, g_LeadingPlayerstats.goalsAmount);
            NewGS = false;
        }

        if (NewCS == true)
        {
            InternationalMessages.Add(InternationalTextView.IntType.TOP_CLEANSHEETS, g_LeadingPlayerstats.TopCleanSheetsID, g_LeadingPlayerstats.numberOfCleanSheets);
            NewCS = false;
        }

        if (NewASS == true)
        {
            InternationalMessages.Add(InternationalTextView.IntType.TOP_ASSISTS, g_LeadingPlayerstats.TopAssistsID, g_LeadingPlayerstats.numberOfAssists);
            NewASS = false;
        }

        if (NewMom == true)
        {
            // The flags are cleared after every message, so NewMom can only be true if the leader
            // was set in this call, which makes him a player of this fixture; the fixture's other
            // club is passed with him.
            int conceedingClub = fix.clubid[0];
            conceedingClub = fix.clubid[0] == InternationalPlayer.GetClubID(g_LeadingPlayerstats.MomID) ? fix.clubid[1] : conceedingClub;

            InternationalMessages.Add(InternationalTextView.IntType.MOM, g_LeadingPlayerstats.MomID, conceedingClub, g_LeadingPlayerstats.numberOfMoMAwards);
            NewMom = false;
        }
    }

    /// <summary>
    /// Returns 0 when the current user's slot is empty.
    /// </summary>
    public int GetCurrentUserClubID()
    {
        var userClub = ManagedClub[g_currUser];
        if (userClub != null)
            return userClub.ClubID;
        else
            return 0;
    }

    /// <summary>
    /// Passing 0 means the current user; any other value is used as the index. Returns null when
    /// the singleton, the array or the slot is missing.
    /// </summary>
    public static ManagedClubInter GetCurrentUserClub(int currUser)
    {
        if (currUser == 0)
        {
            currUser = Instance.g_currUser;
        }
        if (Instance == null || Instance.ManagedClub == null || Instance.ManagedClub.Length == 0 || Instance.ManagedClub[currUser] == null)
        {
            return null;
        }
        return Instance.ManagedClub[currUser];
    }

    public NextFixtureInfo GetNextFixture(int clubid)
    {
        return GetNextFixture(clubid, null);
    }

    /// <summary>
    /// Returns the first fixture of clubid in the first schedule set dated at or after CurrentDate,
    /// optionally limited to one competitiontype. Played fixtures are not skipped. Club id 0 or no
    /// match returns null.
    /// </summary>
    public NextFixtureInfo GetNextFixture(int clubid, int? comptype)
    {
        if (clubid == 0)
            return null;
        System.DateTime date = this.CurrentDate;

        FixtureSetList fs = this.Schedule.schedule;

        for (int i = fs.Count(), x = 0; x < i; x++)
        {
            if (fs[x].Date >= date)
            {
                for (int ii = fs[x].Fixtures.Count, xx = 0; xx < ii; xx++)
                {
                    if (fs[x].Fixtures[xx].clubid[0] == clubid || fs[x].Fixtures[xx].clubid[1] == clubid)
                    {
                        // A type mismatch skips only this fixture; the search continues through
                        // the same set and later ones.
                        if (comptype != null)
                        {
                            if (fs[x].Fixtures[xx].competitiontype != (int)comptype)
                            {
                                continue;
                            }
                        }
                        NextFixtureInfo result = new NextFixtureInfo()
                        {
                            leaguedataid = null,
                            date = fs[x].Date,
                            fixture = fs[x].Fixtures[xx]
                        };
                        return result;
                    }
                }
            }
        }

        return null;

    }

    /// <summary>
    /// Same search from a given date and without a type filter; CheckAdvertShouldBeShown calls it
    /// with a time two hours ahead.
    /// </summary>
    public NextFixtureInfo GetNextFixture(int clubid, System.DateTime date)
    {
        if (clubid == 0)
            return null;

        FixtureSetList fs = this.Schedule.schedule;

        for (int i = fs.Count(), x = 0; x < i; x++)
        {
            if (fs[x].Date >= date)
            {
                for (int ii = fs[x].Fixtures.Count, xx = 0; xx < ii; xx++)
                {
                    if (fs[x].Fixtures[xx].clubid[0] == clubid || fs[x].Fixtures[xx].clubid[1] == clubid)
                    {
                        NextFixtureInfo result = new NextFixtureInfo()
                        {
                            leaguedataid = null,
                            date = fs[x].Date,
                            fixture = fs[x].Fixtures[xx]
                        };
                        return result;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Like ClubHasUnplayedMatchOnDate, but only fixture sets whose Date equals thedate exactly,
    /// time included, are checked.
    /// </summary>
    public static Fixture ClubHasUnplayedMatchNow(int clubid, System.DateTime thedate)
    {
        if (clubid == 0)
            return null;
        System.DateTime date = Helpers.TruncateDate(thedate);

        System.DateTime mdEnd = date.AddDays(1);
        mdEnd.AddSeconds(-60);

        FixtureSetList fs = InternationalGame.Instance.Schedule.schedule;

        for (int i = fs.Count(), x = 0; x < i; x++)
        {
            if (fs[x].Date >= mdEnd)
                return null;

            if (fs[x].Date == thedate)
            {
                List<Fixture> fixtures = fs[x].Fixtures;

                for (int ii = fixtures.Count, xx = 0; xx < ii; xx++)
                {
                    Fixture fix = fixtures[xx];
                    if (fix.possession[0] == 0)
                    {
                        if (fix.clubid[0] == clubid || fix.clubid[1] == clubid)
                        {
                            return fix;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Builds the match-engine description of a fixture: seed, date, stadium, capacity and
    /// attendance, both teams through LoadTeamToSE, and the extra-time and penalty flags. It may
    /// reload both teams first, and it finally records the fixture's stadium as the home club's
    /// stadium.
    /// </summary>
    public void LoadFixtureToSE(Fixture fixture, System.DateTime fixturetime, int fixtureseed)
    {
        //load names and attributes - team1
        SeFixtureInfo.SeFixtureInfoData fInfo = g_fixInfo.fixtureInfo;
		fInfo.seed = fixtureseed;
        fInfo.date = fixturetime.ToString();
        int sdid = fixture.stadiumid;
		fInfo.stadium = StadiumData.GetName(sdid);
		fInfo.capacity = StadiumData.GetSize(sdid);

        fInfo.attendance = fixture.attendance;
		//make sure both teams are loaded
		if (Constants.LIVE_SCORES_ENABLED && (g_tm[0].clubid != ManagedClub[g_currUser].ClubID && g_tm[1].clubid != ManagedClub[g_currUser].ClubID))
		{
			// Teams are reloaded here only with live scores enabled and when neither loaded slot
			// holds the managed club. Both sides start at calibration 1, offset 1; competitiontype
			// 4 sets calibration 0 with offset 1, type 5 calibration 2 with offset 0, and other
			// types choose from the strength gap.
			int[] calibration_offset = new int[2];
			int[] calibration = new int[2];
			bool isAIGame = false;
			calibration_offset[0] = 1;
			calibration[0] = 1;
			calibration_offset[1] = 1;
			calibration[1] = 1;

			if (fixture.clubid[0] == ManagedClub[g_currUser].ClubID ||
				fixture.clubid[1] == ManagedClub[g_currUser].ClubID)
			{
				//Either teams are user controlled
				//No offset needed for this game
				isAIGame = false;
			}
			else
			{
				//Both are AI teams
				isAIGame = true;
			}

			
			if (fixture.competitiontype == 4)
			{
				//Calibration for knock out game
				calibration_offset[0] = 1;
				calibration[0] = 0;
				calibration_offset[1] = 1;
				calibration[1] = 0;
			}
            else if (fixture.competitiontype == 5)
            {
                calibration_offset[0] = 0;
                calibration[0] = 2;
                calibration_offset[1] = 0;
                calibration[1] = 2;
            }
			else
			{
				int home_team_str = Team.GetStrengthInt(fixture.clubid[0]);
                int away_team_str = Team.GetStrengthInt(fixture.clubid[1]);

                // A gap of more than 60 either way changes the values: home 300 against away 370
                // gives 360 < 370, so home gets calibration 1, offset 0 and away 2, offset 1.
                // Within 60 the starting values stay.
                if (home_team_str + 60 < away_team_str)
                {
                    //Home side is the home underdog
                    calibration_offset[0] = 0;
                    calibration[0] = 1;
                    calibration_offset[1] = 1;
                    calibration[1] = 2;
                }
                else if (home_team_str > away_team_str + 60)
                {
                    //Home side is the home favourite
                    calibration_offset[0] = 1;
                    calibration[0] = 2;
                    calibration_offset[1] = 0;
                    calibration[1] = 1;
                }
            }
			this.g_tm[0].LoadTeam(0, fixture.clubid[0], fixturetime, isAIGame, calibration[0], calibration_offset[0], fixture.competitiontype, fixture.competitionid);
			this.g_tm[1].LoadTeam(1, fixture.clubid[1], fixturetime, isAIGame, calibration[1], calibration_offset[1], fixture.competitiontype, fixture.competitionid);
		}

        fInfo.home = LoadTeamToSE(this.g_tm[0], "home", fixture);

        fInfo.away = LoadTeamToSE (this.g_tm[1], "away", fixture);

		// Extra time and penalties are on for every match in the cup stage and off otherwise,
		// except that competitiontype 6 turns them on when IsInterFinal says the fixture is the
		// final. isLeg2 is false in both branches.
		if (Competition.Status == InternationalCompStatus.CupStage)
		{
			fInfo.extraTime = true;
			fInfo.penalties = true;
		}
		else if(fixture.competitiontype == 5)
		{
			fInfo.extraTime = false;
			fInfo.penalties = false;
		}
		else
		{
			fInfo.extraTime = false;
			fInfo.penalties = false;
		}

		if(fixture.competitiontype == 6)
		{
            bool isFinalCupGame = EngineQuick.IsInterFinal(fixture);

            fInfo.isLeg2 = false;

            if (isFinalCupGame)
            {
                //final with extra time and penalties
                fInfo.penalties = true;
                fInfo.extraTime = true;
            }
		}
		else
		{
            fInfo.isLeg2 = false;
		}

		//the home team owns the stadium
		g_InternationalTeamData[fixture.clubid[0]].StadiumDataID = (short)fixture.stadiumid;
    }

    /// <summary>
    /// Converts a loaded TeamInter into engine team data. Engine slot 0 is left empty and lineup[n]
    /// goes to slot n + 1; role indices and player instructions are shifted by one the same way,
    /// and SaveFixtureFromSE maps engine slots back through this array.
    /// </summary>
    public SeFixtureInfo.SeFixtureInfoTeamData LoadTeamToSE(TeamInter tm, string homeAway, Fixture fixture)
    {
        SeFixtureInfo.SeFixtureInfoTeamData se_d = new SeFixtureInfo.SeFixtureInfoTeamData();
        se_d.players = new SeFixtureInfo.SePlayerInfo[tm.lineup.Length + 1];
        int tId = tm.clubid;
        int mrId = Club.GetManagerID(tId);
        InternationalClub cIs = g_InternationalTeamData[tId];

        se_d.clubDataID = tId;
        se_d.name = InternationalClub.GetName(tId);
        se_d.manager = (mrId > 0) ? ManagerData.GetName(mrId) : string.Empty;
        se_d.kitID = cIs.KitID.ToString();
        se_d.kitIDAway = cIs.AwayKitID.ToString();
        se_d.colour = cIs.HomeColour1;
        se_d.numberColour = cIs.HomeColour2;
        se_d.colourAway = cIs.AwayColour1;
        se_d.numberColourAway = cIs.AwayColour2;
        // Every club except the managed one is marked as AI.
        se_d.isAI = (tId == ManagedClub[g_currUser].ClubID) ? false : true;

        float distribution_mul = 1.0f;
        float mor_mul = 1.0f;
        float wrk_mul = 1.0f;
        float long_pass = 1.0f;
        float talent = 1.0f;

        // For the managed club the morale factor and the stamina and work-rate factor are 0, and
        // at home the distribution factor is 0 as well; for other clubs all factors stay 1.
        if (tId == this.ManagedClub[g_currUser].ClubID)
        {
            if (homeAway == "home")
            {
                distribution_mul = 0;
                mor_mul = 0;
                wrk_mul = 0;
            }
            else
            {
                mor_mul = 0;
                wrk_mul = 0;
            }
        }
        else
        {
            if (homeAway == "away")
            {
            }
        }

        for (int count = 0, loop = 0; loop < tm.lineup.Length; loop++, count++)
        {
            int pl_id = tm.lineup[loop];
            se_d.players[count + 1] = new SeFixtureInfo.SePlayerInfo();
            var pl = se_d.players[count + 1];
            pl.id = pl_id;
            // Attribute multiplier from morale: morale * factor / 10 * 0.25 + 0.75. With factor 1
            // a morale of 8 gives 0.95 and 0 gives 0.75; with factor 0 it is always 0.75.
            float multiplier = InternationalPlayer.GetMorale(pl_id, CurrentDate) * mor_mul / 10 * 0.25f + 0.75f;
            pl.foreName = PlayerData.GetForename(pl_id);
            pl.surName = PlayerData.GetSurname(pl_id);
            pl.pos = PlayerData.GetPosition(pl_id);
			pl.injType = 0;
            // GetFoot's value indexes r, l, b, so it must be 0, 1 or 2.
            pl.foot = new string[] { "r", "l", "b" }[(int)PlayerData.GetFoot(pl_id)];
            pl.rating = InternationalPlayer.GetMatchDayRating(pl_id);
            pl.fitness = InternationalPlayer.GetFitness(pl_id, System.DateTime.MinValue);
            int height = PlayerData.GetHeight(pl_id);
            // Height and weight are set only when positive; height is divided by 100.
            if (height > 0)
                pl.height = height / 100f;
            int weight = PlayerData.GetWeight(pl_id);
            if (weight > 0)
                pl.weight = weight;
            PlayerAttributes pla = Attributes.GetAttributesForMatchEngine(pl_id, null);

            // Forcing applies only to fixtures involving the managed club: with WIN every
            // attribute of the managed side becomes 20 and of the other side 10; with LOSE the
            // managed side gets 10 and the other 15.
            if (debugForceResults != DebugForceResults.OFF)
            {
                int currManagedClubID = Instance.ManagedClub[0].ClubID;
                if (fixture.clubid[0] == currManagedClubID || fixture.clubid[1] == currManagedClubID)
                {
                    if (tId == Instance.ManagedClub[Instance.g_currUser].ClubID)
                    {
                        if (debugForceResults == DebugForceResults.WIN)
                        {
                            for (int i = 0; i < pla.attrs.Length; i++)
                            {
                                pla.attrs[i] = 20;
                            }
                        }
                        else if (debugForceResults == DebugForceResults.LOSE)
                        {
                            for (int i = 0; i < pla.attrs.Length; i++)
                            {
                                pla.attrs[i] = 10;
                            }
                        }
                    }
                    else
                    {
                        if (debugForceResults == DebugForceResults.WIN)
                        {
                            for (int i = 0; i < pla.attrs.Length; i++)
                            {
                                pla.attrs[i] = 10;
                            }
                        }
                        else if (debugForceResults == DebugForceResults.LOSE)
                        {
                            for (int i = 0; i < pla.attrs.Length; i++)
                            {
                                pla.attrs[i] = 15;
                            }
                        }
                    }
                }
            }

            // Aggression, pace, strength, aerial ability and long shots ignore the multiplier; the
            // others scale by it, and dribbling scales by its square, so 0.9 gives 0.81.
            pl.aggression = (float)pla.attrs[0];
            pl.composure = (float)pla.attrs[1] * talent * multiplier;
            pl.concentration = (float)pla.attrs[2] * long_pass * multiplier;
            pl.pace = (float)pla.attrs[4];
            pl.strength = (float)pla.attrs[5];
            pl.aerialAbility = (float)pla.attrs[6];
            pl.leadership = (float)pla.attrs[8] * multiplier;

            // attrs indices 10 to 16 mean different things by role: for keepers 10 command of
            // area, 11 distribution, 12 handling, 13 one-on-ones, 14 shot stopping, 15
            // positioning, 16 saving penalties; for outfield players 10 marking, 11 tackling, 12
            // positioning, 13 creativity, 14 movement, 15 finishing, 16 dribbling. Fields of the
            // other role are 0.
            pl.positioning = pla.isKeeper ? ((float)pla.attrs[15] * multiplier) : ((float)pla.attrs[12] * multiplier);
            pl.commandOfArea = pla.isKeeper ? ((float)pla.attrs[10] * multiplier) : 0;
            pl.distribution = pla.isKeeper ? ((float)pla.attrs[11] * multiplier * distribution_mul) : 0;
            pl.handling = pla.isKeeper ? ((float)pla.attrs[12] * multiplier) : 0;
            pl.oneOnOnes = pla.isKeeper ? ((float)pla.attrs[13] * multiplier) : 0;
            pl.shotStopping = pla.isKeeper ? ((float)pla.attrs[14] * multiplier) : 0;
            pl.savingPenalties = pla.isKeeper ? ((float)pla.attrs[16] * multiplier) : 0;

            pl.flair = pla.isKeeper ? 0 : ((float)pla.attrs[7] * multiplier);
            pl.marking = pla.isKeeper ? 0 : ((float)pla.attrs[10] * multiplier);
            pl.tackling = pla.isKeeper ? 0 : ((float)pla.attrs[11] * multiplier);
            pl.creativity = pla.isKeeper ? 0 : ((float)pla.attrs[13] * multiplier);
            pl.movement = pla.isKeeper ? 0 : ((float)pla.attrs[14] * multiplier);
            pl.finishing = pla.isKeeper ? 0 : ((float)pla.attrs[15] * multiplier);
            pl.dribbling = pla.isKeeper ? 0 : ((float)pla.attrs[16] * multiplier * multiplier);

            pl.longshots = pla.isKeeper ? 0 : ((float)pla.attrs[17]);
            pl.crossing = pla.isKeeper ? 0 : ((float)pla.attrs[18] * multiplier * distribution_mul);
            pl.control = pla.isKeeper ? 0 : ((float)pla.attrs[19] * multiplier);
            pl.longPassing = pla.isKeeper ? 0 : ((float)pla.attrs[20] * multiplier * distribution_mul);
            pl.passing = pla.isKeeper ? 0 : ((float)pla.attrs[21] * multiplier * distribution_mul);
            pl.corners = pla.isKeeper ? 0 : ((float)pla.attrs[22] * multiplier * distribution_mul);
            pl.freekicks = pla.isKeeper ? 0 : ((float)pla.attrs[23] * multiplier);
            pl.penalties = pla.isKeeper ? 0 : ((float)pla.attrs[24] * multiplier);
            pl.stamina = pla.isKeeper ? 0 : ((float)pla.attrs[25] * multiplier * wrk_mul);
            pl.workRate = pla.isKeeper ? 0 : ((float)pla.attrs[27] * multiplier * wrk_mul);
        }

        se_d.formationID = tm.formationid;
        se_d.inst = new cInstructions();
        cInstructions inst = se_d.inst;
        {
            inst.attackingstyle 	= tm.attackingstyle;
            // Role indices point into lineup, so each gets +1 to match the engine slots.
            inst.captain 			= tm.captain + 1;
            inst.cornertaker 		= tm.cornertaker + 1;
            inst.counterattack 		= tm.counterattack;
            inst.deadballtaker 		= tm.deadballtaker + 1;
            inst.formationid 		= tm.formationid;
            inst.menbehindball 		= tm.menbehindball;
            inst.mentality 			= tm.mentality;
            inst.passingstyleid 	= tm.passingstyleid;
            inst.penaltytaker 		= tm.penaltytaker + 1;
            inst.playmaker 			= tm.playmaker + 1;
            inst.playoffside 		= tm.playoffside;
            inst.pressingid 		= tm.pressingid;
            inst.tacklingstyle 		= tm.tacklingstyle;
            inst.targetman 			= tm.targetman + 1;
            inst.tempoid 			= tm.tempoid;
            inst.tightmarking 		= tm.tightmarking;
            inst.useplaymaker 		= tm.useplaymaker;
            inst.usetargetman 		= tm.usetargetman;
            inst.plyrinst = new int[tm.plyrinst.Length + 1];
            for (int loop = 0; loop < tm.plyrinst.Length; loop++)
            {
                inst.plyrinst[loop + 1] = tm.plyrinst[loop];
            }
        }
        return se_d;
    }

    /// <summary>
    /// Copies the engine's result into fixture, but only while possession[0] is still 0, so a
    /// fixture already saved is not overwritten. Engine player slots are turned back into ids
    /// through g_fixInfo's home and away arrays.
    /// </summary>
    public void SaveFixtureFromSE(ref Fixture fixture, cMatchStats matchStats, cMatchSetup matchSetup)
    {
        SeFixtureInfo si = this.g_fixInfo;
        cPlayerStats[][] plStats = new cPlayerStats[2][];
        SeFixtureInfo.SeFixtureInfoTeamData[] seinfotm = new SeFixtureInfo.SeFixtureInfoTeamData[2] { si.fixtureInfo.home, si.fixtureInfo.away };
        int tm1ClubId = si.fixtureInfo.home.clubDataID;
        int tm2ClubId = si.fixtureInfo.away.clubDataID;
        float tot_poss = 0;
        string[] hoAw = { "home", "away" };
        float[] poss = new float[2];
        int scrIdx = 0, ycRcIdx = 0, rcIdx = 0, injIdx = 0, subIdx = 0, possIdx = 0, shtIdx = 0, shtOTIdx = 0, crnIdx = 0, frmIdx = 0;

        //only write the result if the fixture has not been played yet
        if (fixture.possession[0] == 0)
        {
			for (int clubIx = 0; clubIx < hoAw.Length; clubIx++)
            {
                tot_poss += matchStats.teams[hoAw[clubIx]].poss;
                poss[clubIx] = matchStats.teams[hoAw[clubIx]].poss;
            }
            // Possession becomes whole percentages adding to 100: 320 and 480 give round(40) = 40
            // for home and 60 for away; with no possession recorded it is 50/50.
            if (tot_poss != 0)
            {
                poss[0] = Mathf.Round(poss[0] / tot_poss * 100);
                poss[1] = 100 - poss[0];
            }
            else
            {
                poss[0] = 50;
                poss[1] = 50;
            }

            //update fitness
            for (int clubIx = 0; clubIx < hoAw.Length; clubIx++)
            {
                // Only managed-club players get their fitness set from the engine; plStats slot
                // plIx is the same engine slot as players[plIx].
                plStats[clubIx] = matchStats.teams[hoAw[clubIx]].playerStats; //players played with
                for (int plIx = 0; plIx < plStats[clubIx].Length; plIx++)
                {
                    if (plStats[clubIx][plIx] != null)
                    {
                        //update player fitness for the managed club
                        if (InternationalPlayer.GetClubID(seinfotm[clubIx].players[plIx].id) == this.ManagedClub[g_currUser].ClubID)
                        {
							PlayerStatusInfo ps = InternationalPlayer.GetStatus(seinfotm[clubIx].players[plIx].id);
                            ps.fitness = (int)plStats[clubIx][plIx].fitness;
                        }
                    }
                }
            }
			for (int clubIx = 0; clubIx < hoAw.Length; clubIx++)
            {
                cTeamStats team = matchStats.teams[hoAw[clubIx]];
                fixture.score[clubIx] = team.score;
                #region Goals
                for (int scrIx = 0; scrIx < team.scorerIDs.Count; scrIx++) //iterate each scoring player
                {
                    int scrid = team.scorerIDs[scrIx];
                    List<cScorerInfo> scr = team.scorerInfo[scrid];
                    for (int goalIx = 0; goalIx < scr.Count; goalIx++) //iterate each goal scored
                    {
                        Goal goal = new Goal();
                        int sec = (int)Mathf.Ceil(scr[goalIx].time / 60);
                        goal.time = sec;
                        goal.playerid = seinfotm[clubIx].players[scrid].id;

                        // Engine goal types 2 and 300 map to 1 and 4; 1 and any other value map to
                        // 0.
                        switch (scr[goalIx].goalType)
                        {
                            case 2:
                                goal.type = 1;
                                break;
                            case 300:
                                goal.type = 4;
                                break;
                            case 1:
                                goal.type = 0;
                                break;
                            default:
                                goal.type = 0;
                                break;
                        }
                        fixture.goal.Add(goal);
                        scrIdx++;

                        //assists
                        int ass = scr[goalIx].assister;
                        // An assister of 0 means no assist, as engine slot 0 holds no player.
                        if (ass != 0)
                        {
                            Assist assist = new Assist();
                            assist.playerid = seinfotm[clubIx].players[ass].id;
                            assist.time = sec;
                            assist.type = 0;
                            fixture.assist.Add(assist);
                            ycRcIdx++;
                        }
                    }
                }
                #endregion

                #region Cards
                for (int plIx = 0; plIx < team.ycIDs.Count; plIx++)
                {
                    int plid = team.ycIDs[plIx];
                    List<float> yc = team.ycInfo[plid];
                    for (int card = 0; card < yc.Count; card++)
                    {
                        int sec = (int)Mathf.Ceil(yc[card] / 60);
                        GameEvent ycard = new GameEvent();
                        ycard.time = sec;
                        ycard.playerid = seinfotm[clubIx].players[plid].id;
                        fixture.yellow.Add(ycard);
                        rcIdx++;
                    }
                }
                for (int plIx = 0; plIx < team.rcIDs.Count; plIx++)
                {
                    int plid = team.rcIDs[plIx];
                    float rc = team.rcInfo[plid];
                    int sec = (int)Mathf.Ceil(rc / 60);
                    GameEvent rcard = new GameEvent();
                    rcard.time = sec;
                    rcard.playerid = seinfotm[clubIx].players[plid].id;
                    fixture.red.Add(rcard);
                    injIdx++;
                }
                #endregion

                #region Injuries
                for (int plIx = 0; plIx < team.injIDs.Count; plIx++)
                {
                    int plid = team.injIDs[plIx];
                    List<cInjInfo> inj = team.injInfo[plid];
                    int injSec = 0, injLen = -1, injType = 0;
                    int injLenCur = 0;
                    for (int count = 0; count < inj.Count; count++)
                    {
                        // Of several injuries to one player only the longest is kept; if none has
                        // a positive length, length -1 and time 0 remain.
                        if (inj[count].injLen > injLenCur)
                        {
                            injSec = (int)Mathf.Ceil(inj[count].time / 60);
                            injLen = inj[count].injLen;
                            injType = inj[count].injType;
                            injLenCur = injLen;
                        }
                    }
                    Injury injury = new Injury();
					
                    injury.playerid = seinfotm[clubIx].players[plid].id;
                    injury.time = injSec;

                    // The level of facility 64 shortens the injury with integer division: level 0
                    // not at all, 1 by a tenth, 2 by a sixth, 3 by a quarter, so 20 days become
                    // 20, 18, 17 or 15.
                    switch (Facilities.GetFacilityLevel(64))
                    {
                        case 0:
                            injury.length = injLen;
                            break;

                        case 1:
                            injury.length = injLen - (injLen / 10);
                            break;

                        case 2:
                            injury.length = injLen - (injLen / 6);
                            break;

                        case 3:
                            injury.length = injLen - (injLen / 4);
                            break;
                    }

                    injury.type = injType;

                    fixture.injury.Add(injury);
                    subIdx++;
                }
                #endregion

                #region Subs
                for (int subIx = 0; subIx < team.sub.Count; subIx++)
                {
                    var isu = new Sub();
                    isu.playeronid = seinfotm[clubIx].players[team.sub[subIx].playerOn].id;
                    isu.playeroffid = seinfotm[clubIx].players[team.sub[subIx].playerOff].id;
                    isu.time = (int)Mathf.Ceil(team.sub[subIx].time / 60);
                    fixture.sub.Add(isu);
                    shtIdx++;
                }
                #endregion

                #region Stats
                fixture.possession[clubIx] = (int)poss[clubIx];
                fixture.shotsongoal[clubIx] = team.shot;
                fixture.shotsontarget[clubIx] = team.shotot;
                fixture.corners[clubIx] = team.corner;
                Formation f = new Formation();
                f.formationid = seinfotm[clubIx].inst.formationid;
                f.clubid = seinfotm[clubIx].clubDataID;
                f.time = 0;
                fixture.formation[clubIx] = f;
                #endregion
                possIdx++;
            }

            // Shoot-out scores are stored only for competitiontype 6.
            if(fixture.competitiontype == 6)
			{
				//if knockout game, record penalties 
				fixture.pen[0] = matchStats.teams["home"].shootout;
				fixture.pen[1] = matchStats.teams["away"].shootout;
			}

            #region Save Appearance Stats
            // Appearance arrays cover starting plus subs positions, and position loop is engine
            // slot loop + 1. Starters start at minute 0, a substitute at the minute he came on; an
            // unused one is marked -1/-1 with performance 0. A player who played finishes at the
            // minute he went off, or 90.
            for (int loop = 0; loop < matchSetup.playerSetup.starting + matchSetup.playerSetup.subs; loop++)
            {
                fixture.tm1_playerid[loop] = (int)seinfotm[0].players[loop + 1].id;

                bool subIsPast = false;
                bool allow_end = false;
                RNG rndur = new RNG();
                if (loop < matchSetup.playerSetup.starting)
                {
                    fixture.tm1_timestarted[loop] = 0;
                    subIsPast = true;
                }
                else
                {
                    for (int i = 0; i < matchStats.teams["home"].sub.Count; i++)
                    {
                        if (matchStats.teams["home"].sub[i].playerOn == loop + 1)
                        {
                            fixture.tm1_timestarted[loop] = (int)Mathf.Ceil(matchStats.teams["home"].sub[i].time / 60); //time is in seconds, so cast to minutes.
                            subIsPast = true;
                            break;
                        }
                    }
                }
                if (subIsPast)
                {
                    for (int i = 0; i < matchStats.teams["home"].sub.Count; i++)
                    {
                        if (matchStats.teams["home"].sub[i].playerOff == loop + 1)
                        {
                            fixture.tm1_timefinished[loop] = (int)Mathf.Ceil(matchStats.teams["home"].sub[i].time / 60);
                            allow_end = true;
                            break;
                        }
                    }
                    if (!allow_end)
                    {
                        fixture.tm1_timefinished[loop] = 90;
                    }
                    float app = 0;
                    if (matchStats.teams["home"].playerStats[loop + 1] != null)
                    {
                        app = matchStats.teams["home"].playerStats[loop + 1].perf;
                    }
                    // Performance outside 0 to 10 becomes 5, and the cast truncates, so 7.8 is
                    // stored as 7.
                    if (app < 0 || app > 10)
                        app = 5;
                    fixture.tm1_performance[loop] = (int)app;
                }
                else
                {
                    fixture.tm1_timestarted[loop] = -1;
                    fixture.tm1_timefinished[loop] = -1;
                    fixture.tm1_performance[loop] = 0;
                }
                fixture.tm2_playerid[loop] = (int)seinfotm[1].players[loop + 1].id;

                //Away
                subIsPast = false;
                allow_end = false;
                if (loop < matchSetup.playerSetup.starting)
                {
                    fixture.tm2_timestarted[loop] = 0;
                    subIsPast = true;
                }
                else
                {
                    for (int i = 0; i < matchStats.teams["away"].sub.Count; i++)
                    {
                        if (matchStats.teams["away"].sub[i].playerOn == loop + 1)
                        {
                            fixture.tm2_timestarted[loop] = (int)Mathf.Ceil(matchStats.teams["away"].sub[i].time / 60);
                            subIsPast = true;
                            break;
                        }
                    }
                }
                if (subIsPast)
                {
                    for (int i = 0; i < matchStats.teams["away"].sub.Count; i++)
                    {
                        if (matchStats.teams["away"].sub[i].playerOff == loop + 1)
                        {
                            fixture.tm2_timefinished[loop] = (int)Mathf.Ceil(matchStats.teams["away"].sub[i].time / 60);
                            allow_end = true;
                            break;
                        }
                    }
                    if (!allow_end)
                    {
                        fixture.tm2_timefinished[loop] = 90;
                    }

                    float app = 0;
                    if (matchStats.teams["away"].playerStats[loop + 1] != null)
                    {
                        app = matchStats.teams["away"].playerStats[loop + 1].perf;
                    }
                    if (app < 0 || app > 10)
                        app = 5;
                    fixture.tm2_performance[loop] = (int)app;
                }
                else
                {
                    fixture.tm2_timestarted[loop] = -1;
                    fixture.tm2_timefinished[loop] = -1;
                    fixture.tm2_performance[loop] = 0;
                }
            }
			#endregion

			//man of the match
			fixture.manofmatch = FindSeMoM(fixture);
        }
    }

    /// <summary>
    /// Picks man of the match from the first 18 slots of each side. Only a non-zero id with at
    /// least 45 minutes between start and finish qualifies: a starter off at 60 qualifies, a sub on
    /// at 50 does not, and unused subs give -1 - -1 = 0. Highest performance wins, equal
    /// performance goes to more goals, and otherwise the earlier find (home first, lower slot)
    /// keeps it. Returns 0 if no qualifier has performance or goals above 0.
    /// </summary>
    public int FindSeMoM(Fixture fixture)
    {
        int plsp = 18;//incl substitutes
        int off = 0;
        int t = 0, humax = 0, aimax = 0, momid = 0, imax = 0, goalsmax = 0, ii = 0;
        int ii1idx, ii2idx;
        
        for (off = 0; off < 2; off++)
        {
            for (t = 0; t < plsp; t++)
            {
                if (off == 0)
                {
                    ii1idx = fixture.tm1_timestarted[t];
                    ii2idx = fixture.tm1_timefinished[t];
                    ii = ii2idx - ii1idx;
                    int plid = fixture.tm1_playerid[t];
                    if (plid == 0)
                        continue;
                    int pl_g_c = GetGoalsFromFixtureForPlayer(fixture, plid);
                    if (fixture.tm1_performance[t] > imax && ii >= 45)
                    {
                        humax = t;
                        aimax = off;
                        momid = plid;
                        imax = fixture.tm1_performance[t];
                        goalsmax = pl_g_c;
                    }
                    else if (fixture.tm1_performance[t] == imax && ii >= 45 && pl_g_c > goalsmax)
                    {
                        //give mom to the player with more goals among equal performers
                        humax = t;
                        aimax = off;
                        momid = plid;
                        imax = fixture.tm1_performance[t];
                        goalsmax = pl_g_c;
                    }
                } else
                {
                    ii1idx = fixture.tm2_timestarted[t];
                    ii2idx = fixture.tm2_timefinished[t];
                    ii = ii2idx - ii1idx;
                    int plid = fixture.tm2_playerid[t];
                    if (plid == 0)
                        continue;
                    int pl_g_c = GetGoalsFromFixtureForPlayer(fixture, plid);
                    if (fixture.tm2_performance[t] > imax && ii >= 45)
                    {
                        humax = t;
                        aimax = off;
                        momid = plid;
                        imax = fixture.tm2_performance[t];
                        goalsmax = pl_g_c;
                    }
                    else if (fixture.tm2_performance[t] == imax && ii >= 45 && pl_g_c > goalsmax)
                    {
                        humax = t;
                        aimax = off;
                        momid = plid;
                        imax = fixture.tm2_performance[t];
                        goalsmax = pl_g_c;
                    }
                }
            }
        }
        return momid;
    }

    /// <summary>
    /// Counts all of a player's goals in a match.
    /// </summary>
    /// <param name="fixture">The fixture.</param>
    /// <param name="playerID">The player ID.</param>
    /// <returns>A tally of how many goals the player scored.</returns>
    private int GetGoalsFromFixtureForPlayer(Fixture fixture, int playerID)
    {
        // Counts every goal entry credited to the player, whatever its type.
        int result = 0;
        // Add directly.
        for (int x = 0; x < fixture.goal.Count; x++)
        {
            if (fixture.goal[x].playerid == playerID)
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Runs once the game returns from a match: restores the overlay bars, processes the
    /// after-matchday work, hides the top bar on desktop, loads an ad for free mobile games, and
    /// starts the delayed report setup.
    /// </summary>
    public void ResumeGameAfterMatch ()
	{
		if (this.ReturningFromMatchday == true)
		{
			this.ui = GameObject.Find ("UI").GetComponent<UI> ();
			this.ui.CheckForOverlayElementInter (Constants.OverlayElement.TOP_BAR);
			this.ui.CheckForOverlayElementInter (Constants.OverlayElement.SIDE_BAR);
			UI.GetInstance ().topBarInt.GetComponent<TopBarInt> ().Init ();
			this.matchReportVisible = true;

			Matchday.ProcessAfterMatchDayInt ();

			if (Game.isDesktop) {
				this.ui.topBarInt.gameObject.SetActive (false);
			}

			if (IsFreeGame && !Game.isDesktop) {
				AdsController.Instance.LoadAfterMatchAd ();
			}

			StartCoroutine (setupScreenAftermatch ());

			this.ui.ShowInternationalModeBackground ();
		}
	}

	/// <summary>
	/// Waits three seconds, redraws the UI, clears ReturningFromMatchday and enables the continue
	/// button of screen 209, whose path differs between mobile and desktop layouts.
	/// </summary>
	public IEnumerator setupScreenAftermatch()
	{

        yield return new WaitForSeconds(3f);

        this.ui = GameObject.Find("UI").GetComponent<UI>();
        this.ui.DrawInternationalUI();
        this.ui.topBarInt.SetActive(false);
        this.ReturningFromMatchday = false;

		//initial match report screen
		var matchReportScreen = UI.screens [209];

		if (!Game.isDesktop)
		{
			matchReportScreen.transform.Find ("TopPanel/ContinueBtn").gameObject.SetActive (true);
			matchReportScreen.transform.Find ("TopPanel/ContinueBtnDisabled").gameObject.SetActive (false);
		}
		else
		{
			matchReportScreen.transform.Find ("Continue/ContinueBtn").gameObject.SetActive (true);
			matchReportScreen.transform.Find ("Continue/ContinueBtnDisabled").gameObject.SetActive (false);
		}

		yield return null;
	}

	#region end of comp awards

	/// <summary>
	/// The three award calculations are independent; each replaces only its own fields.
	/// </summary>
	public void CalculateEndOfCompRewards()
	{
		CalculateGoldenPlayerAward();
		BestPlayersPlayersAward();
		TeamOfTheTournament();
	}

	/// <summary>
	/// Golden boot and glove over every player of every group club: position 1 players are compared
	/// on clean sheets, everyone else on goals. Each stats entry is compared on its own and must
	/// beat the best so far strictly, so the first player found keeps a tie; with no value above 0
	/// the awards stay empty objects.
	/// </summary>
	public void CalculateGoldenPlayerAward()
	{
		GoldenAwardsPlayer leagueGroupGoldenPlayer = new GoldenAwardsPlayer();
		GoldenAwardsPlayer leagueGroupGoldenPlayerGlove = new GoldenAwardsPlayer();
		int groupWinnerMostGoals = 0;
		int groupWinnerGKOnLeastGoals = 0;

		string compName = this.Competition.name;
		foreach (InterCupGroup grp in this.Competition.groups)
		{
			foreach (int ClubId in grp.clubid)
			{
				List<int> plyrsIds = InternationalClub.GetPlayers(ClubId);
				for (int plIx = 0; plIx < plyrsIds.Count; plIx++)
				{
					int plyrid = plyrsIds[plIx];
					Dictionary<float, PlayerStats> stats = InternationalPlayer.GetInternationalStats(plyrid, ClubId);
					int pos = Player.GetPosition(plyrid);
					for (int sIx = 0; sIx < stats.Count; sIx++)
					{
						//get gk
						if (pos == 1)
						{
							if (stats[sIx].CS > groupWinnerGKOnLeastGoals)
							{
								string playerName = Player.GetName(plyrid, false);
								leagueGroupGoldenPlayerGlove = new GoldenAwardsPlayer()
								{
									playerID = plyrid,
									totalCleanSheets = stats[sIx].CS,
									playerName = playerName,
									compName = compName,
								};
								groupWinnerGKOnLeastGoals = stats[sIx].CS;
							}
						}
						//outfield goals
						else
						{
							if (stats[sIx].GS > groupWinnerMostGoals)
							{
								string playerName = Player.GetName(plyrid, false);
								leagueGroupGoldenPlayer = new GoldenAwardsPlayer()
								{
									playerID = plyrid,
									totalGoals = stats[sIx].GS,
									playerName = playerName,
									compName = compName,
								};
								groupWinnerMostGoals = stats[sIx].GS;
							}
						}
					}
				}
			}
		}

		this.GoldenBoot = leagueGroupGoldenPlayer;
		this.GoldenGlove = leagueGroupGoldenPlayerGlove;
	}

	/// <summary>
	/// Best and best young player by average form from each player's stats[0]. Only players with at
	/// least 3 form entries count, and the average uses integer division, so 7, 8, 8 gives 23 / 3 =
	/// 7. Age 23 or under also competes for the young award, so one player can win both. Ties keep
	/// the first found.
	/// </summary>
	public void BestPlayersPlayersAward()
	{
		BestPlayer bestPlayerInLeague = new BestPlayer();
		BestPlayer bestYoungPlayerInLeague = new BestPlayer();

		int avgPointsInLeague = 0;
		int avgPointsInLeagueU23 = 0;

		string leagueName = this.Competition.name;

		foreach (InterCupGroup grp in this.Competition.groups)
		{
			foreach (int ClubID in grp.clubid)
			{
				List<int> plyrsIds = InternationalClub.GetPlayers(ClubID);

				for (int plIx = 0; plIx < plyrsIds.Count; plIx++)
				{
					int playerId = plyrsIds[plIx];
					int averagePoints = 0;
					int averagePointsU23 = 0;
					int totalPoints = 0;
					int age = Player.GetAge(playerId);
					Dictionary<float, PlayerStats> stats = InternationalPlayer.GetInternationalStats(playerId, ClubID);
					//form only processed if there are at least 3 recorded
					if (stats.Count > 0 && stats[0].form.Count >= 3)
					{
						for (int ii = 0; ii < stats[0].form.Count; ii++)
						{
							totalPoints += stats[0].form[ii];
						}
						//only playes who are under 23, qualify for the best young player award
						if (age <= 23)
						{
							averagePointsU23 = totalPoints / stats[0].form.Count;
							if (averagePointsU23 > avgPointsInLeagueU23)
							{
								bestYoungPlayerInLeague = new BestPlayer()
								{
									playerID = playerId,
									clubID = ClubID,
									averagePoints = averagePointsU23,
									leagueName = leagueName,
								};
								avgPointsInLeagueU23 = averagePointsU23;
							}
						}

						averagePoints = totalPoints / stats[0].form.Count;
						if (averagePoints > avgPointsInLeague)
						{
							bestPlayerInLeague = new BestPlayer()
							{
								playerID = playerId,
								clubID = ClubID,
								averagePoints = averagePoints,
								leagueName = leagueName,
							};
							avgPointsInLeague = averagePoints;
						}
					}
				}
			}
		}

		this.GoldenBall = bestPlayerInLeague;
		this.BestYoungPlayer = bestYoungPlayerInLeague;
	}

	/// <summary>
	/// Builds the team of the tournament. Each player is filed under the first position bit set in
	/// his preferred position, and only players with appearances of at least 75% of their club's
	/// games count, with their average performance; 4 club games need 3 appearances. Each list is
	/// sorted best first and the best fill left, right and centre slots.
	/// </summary>
	public void TeamOfTheTournament()
	{
		//key is position
		Dictionary<string, Dictionary<int, float>> bestInLeague = new Dictionary<string, Dictionary<int, float>>();
		foreach (InterCupGroup grp in this.Competition.groups)
		{
			foreach (int ClubID in grp.clubid)
			{
				List<int> plyrsIds = InternationalClub.GetPlayers(ClubID);
				Dictionary<int, PlayerStats> stats = InternationalClub.GetInternationalStats(ClubID);
				int allAppearances = InternationalClub.GetNumberOfGamesInt(ClubID);
				for (int plIx = 0; plIx < plyrsIds.Count; plIx++)
				{
					int plyrid = plyrsIds[plIx];
					float av_p = 0;

					int prefPosition = PlayerData.GetPreferredPosition(plyrid);
					string pos = string.Empty;
					if ((prefPosition & 1) != 0)
						pos = "gk";
					else if ((prefPosition & 2) != 0)
						pos = "def_left";
					else if ((prefPosition & 4) != 0)
						pos = "def_centre";
					else if ((prefPosition & 8) != 0)
						pos = "def_right";
					else if ((prefPosition & 128) != 0)
						pos = "mid_left";
					else if ((prefPosition & 256) != 0)
						pos = "mid_centre";
					else if ((prefPosition & (512 | 64)) != 0)
						pos = "mid_right";
					else if ((prefPosition & 57344) != 0)
						pos = "forward";

					if (stats.ContainsKey(plyrid) && stats[plyrid].App >= 0.75 * allAppearances)
					{
						av_p = stats[plyrid].AvP;
					}

					if (av_p > 0)
					{
						if (!bestInLeague.ContainsKey(pos))
						{
							bestInLeague.Add(pos, new Dictionary<int, float>());
						}
						if (!bestInLeague[pos].ContainsKey(plyrid))
						{
							bestInLeague[pos].Add(plyrid, av_p);
						}
						else
						{
							bestInLeague[pos][plyrid] = av_p;
						}
					}
				}
			}
		}

		// Each of the eight keys must have at least one qualifying player above, because reading a
		// missing key with the indexer throws KeyNotFoundException.
		bestInLeague["gk"] = bestInLeague["gk"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
		bestInLeague["def_left"] = bestInLeague["def_left"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
		bestInLeague["def_centre"] = bestInLeague["def_centre"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
		bestInLeague["def_right"] = bestInLeague["def_right"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
		bestInLeague["mid_left"] = bestInLeague["mid_left"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
		bestInLeague["mid_centre"] = bestInLeague["mid_centre"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
		bestInLeague["mid_right"] = bestInLeague["mid_right"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
		bestInLeague["forward"] = bestInLeague["forward"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);

		BestTeamDictionary bestTeam = new BestTeamDictionary();
		foreach (string pos in bestInLeague.Keys)
		{
			bestTeam.Add(pos, new PlayerForBestTeamList());
			int midfieldDecoy = 0;
			int attackersDecoy = 0;
			int rightDecoy = 0;
			int leftDecoy = 0;
			int added = 0;
			foreach (int plyrid in bestInLeague[pos].Keys)
			{
				int prefPosition = PlayerData.GetPreferredPosition(plyrid);
				float ap = bestInLeague[pos][plyrid];
				int clubID = InternationalPlayer.GetClubID(plyrid);
				// Defence and midfield lists take at most one left, one right and two centre
				// players, tested in that order with masks 9362, 37448 and 18724, and stop at the
				// first player who fits no open slot once four are added. The keeper list takes
				// only its best player and the forward list its best two.
				if (pos == "def_left" || pos == "def_centre" || pos == "def_right" || pos == "mid_left" || pos == "mid_centre" || pos == "mid_right")
				{
					if ((prefPosition & 9362) != 0 && leftDecoy == 0)
					{
						PlayerForBestTeam player = new PlayerForBestTeam()
						{
							playerID = plyrid,
							playerPosition = prefPosition,
							posString = pos + "-left",
							playerAvg = ap,
							clubID = clubID,
						};
						bestTeam[pos].Add(player);
						added++;
						leftDecoy++;
					}
					else if ((prefPosition & 37448) != 0 && rightDecoy == 0)
					{
						PlayerForBestTeam player = new PlayerForBestTeam()
						{
							playerID = plyrid,
							playerPosition = prefPosition,
							posString = pos + "-right",
							playerAvg = ap,
							clubID = clubID,
						};
						bestTeam[pos].Add(player);
						added++;
						rightDecoy++;
					}
					else if ((prefPosition & 18724) != 0 && midfieldDecoy < 2)
					{
						PlayerForBestTeam player = new PlayerForBestTeam()
						{
							playerID = plyrid,
							playerPosition = prefPosition,
							posString = pos + "-centre-" + midfieldDecoy,
							playerAvg = ap,
							clubID = clubID,
						};
						bestTeam[pos].Add(player);
						added++;
						midfieldDecoy++;
					}
					else if (added == 4)
					{
						break;
					}
				}
				else
				{
					if (pos == "gk")
					{
						PlayerForBestTeam player = new PlayerForBestTeam()
						{
							playerID = plyrid,
							playerPosition = prefPosition,
							posString = pos,
							playerAvg = ap,
							clubID = clubID,
						};
						bestTeam[pos].Add(player);
						break;
					}
					else if (pos == "forward" && attackersDecoy < 2)
					{
						PlayerForBestTeam player = new PlayerForBestTeam()
						{
							playerID = plyrid,
							playerPosition = prefPosition,
							posString = pos + "-" + attackersDecoy,
							playerAvg = ap,
							clubID = clubID,
						};
						bestTeam[pos].Add(player);
						attackersDecoy++;
					}
					else if (added == 2)
					{
						break;
					}
				}
			}
		}

		this.TeamOfTheComp = bestTeam;
	}
	#endregion end of comp awards

	/// <summary>
	/// Maps GameResult to display text; StillIn gives an empty string.
	/// </summary>
	public string GetGameResultText()
	{
		string returnable = string.Empty;

		switch (this.GameResult)
		{
			case CompResult.GroupStage:
				returnable = global::Translation.GetText("comp-result-group");
				break;
			case CompResult.Last16:
				returnable = global::Translation.TemplateReplace(global::Translation.GetText("comp-result-last16"), new Dictionary<string, string>()
				{
					{"number", "16"}
				});
				break;
			case CompResult.QuarterFinal:
				returnable = global::Translation.GetText("comp-result-quarters");
				break;
			case CompResult.PlayOffLost:
				returnable = global::Translation.GetText("comp-result-semifinal");
				break;
			case CompResult.PlayOffWon:
				returnable = global::Translation.GetText("comp-result-semifinal");
				break;
			case CompResult.Final:
				returnable = global::Translation.GetText("comp-result-runnerup");
				break;
			case CompResult.Won:
				returnable = global::Translation.GetText("comp-result-winner");
				break;
		}

		return returnable;
	}

    /// <summary>
    /// Reads the pass expiry from PlayerPrefs; the fixed sentinel string means no pass and gives
    /// DateTime.MinValue.
    /// </summary>
    public static System.DateTime GetInterPassExpireDate()
    {
        System.DateTime expireDate = System.DateTime.MinValue;

        if (PlayerPrefs.GetString("prefinterpassexpire") != "0000-00-00 00:00:00")
        {
            expireDate = System.DateTime.Parse(PlayerPrefs.GetString("prefinterpassexpire"));
        }

        return expireDate;
    }

    /// <summary>
    /// A pass is active when an expiry was stored and it is later than the device's local time.
    /// </summary>
    public static bool DoesUserHavePass()
    {
        System.DateTime expireDate = InternationalGame.GetInterPassExpireDate();

        bool hasActivePass = false;

        if (expireDate != System.DateTime.MinValue && expireDate > System.DateTime.Now)
        {
            hasActivePass = true;
        }

        return hasActivePass;
    }

    /// <summary>
    /// Decides on an ad after the next match, for free games on non-desktop builds only. A friendly
    /// qualifies only on the second friendly date; a competitiontype 6 match qualifies when
    /// GetNextFixture finds no managed-club fixture from two hours ahead, or the one it finds
    /// already has possession recorded. Any other type gives no ad.
    /// </summary>
    public bool CheckAdvertShouldBeShown ()
	{
		bool adShouldBeShown = false;
		if (IsFreeGame && !Game.isDesktop)
		{
			Fixture fix = this.g_matchday_nextfix;

			int uTeam = this.ManagedClub [g_currUser].ClubID;

			if (fix.competitiontype == 5)
			{
				//show ad on friendly 2
				if (fix.Time == default(System.DateTime).FromEpochSeconds(Constants.INTERNATIONAL_FRIENDLY_DATES[1]))
				{
					adShouldBeShown = true;
				}
			}
			else if (fix.competitiontype == 6)
			{
				//check to see if the club is playing again on the same day
				NextFixtureInfo nextFix = GetNextFixture (uTeam, CurrentDate.AddHours(2));
				if (nextFix == null)
				{
					//different days mean a break between fixtures and an advert can be shown
					adShouldBeShown = true;
				}
				else if (nextFix.fixture.possession [0] != 0)
				{
					//the next fixture has already been played by the game engine
					adShouldBeShown = true;
				}
			}
		}

		return adShouldBeShown;
	}

    /// <summary>
    /// Shows the loading overlay and posts a restart request; the callback removes the overlay and
    /// lowers the stored ticket count.
    /// </summary>
    public void RemoveInterTicket()
    {
        UI.GetInstance().ShowGenericLoadingInt();

        // instantiate AjaxRequest
        AjaxRequest stats = new AjaxRequest();
        // setup request details
        Dictionary<string, string> post_data = new Dictionary<string, string>();
        post_data.Add("action", "restartInterGame");
        // submit the request
        stats.Post(post_data, RemoveInterTicketCallback);
    }

    /// <summary>
    /// The reply is not inspected, so the count drops by one for any reply.
    /// </summary>
    private void RemoveInterTicketCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoadingInt();
        var numTickets = PlayerPrefs.GetInt("prefnumintertickets");
        PlayerPrefs.SetInt("prefnumintertickets", numTickets - 1);
    }

    /// <summary>
    /// Returns true and shows a toast once the managed team's result is anything but StillIn; while
    /// still in, spending is allowed.
    /// </summary>
    public bool BlockCreditsSpending()
    {
        bool result = false;

        if (this.GameResult != CompResult.StillIn)
        {
            Helpers.ShowToast(Translation.GetText("knocked-out"));
            result = true;
        }

        return result;
    }
}
