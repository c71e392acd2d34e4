/*
 * Builds and refreshes the in-match overlay of SeController. It fills in team names and badges,
 * wires the playback, speed, sound, highlight, camera and tactics buttons, sets up the statistics
 * tabs and the per-player list, and appends rows to the live-scores feed. Every element is located
 * by hierarchy path with Transform.Find or GameObject.Find, so renaming or moving a scene child
 * breaks the matching lookup with a NullReferenceException. InitPlayerStatsView must run before
 * UpdatePlayerStats, because the update finds the rows it cloned by their "Player i" names. Club
 * matches load logo images through coroutines, while international matches use country flag
 * sprites set at once.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using DG.Tweening;
using myLib;

public partial class SeController : MonoBehaviour
{
    /// <summary>
    /// Prepares the top panel and the intro logos for one fixture. Listeners are added with
    /// AddListener, which accumulates, so running this twice on the same objects makes each button
    /// fire its handler twice per click.
    /// </summary>
    private void InitMatchOverlay(SeFixtureInfo fixInfo)
    {
        int homeClubID = fixInfo.fixtureInfo.home.clubDataID;
        int awayClubID = fixInfo.fixtureInfo.away.clubDataID;

        // All top-panel lookups below are relative to topPanel; the intro logos and the possession
        // bar are instead found from the scene root.
        Transform CanvasMatchOverlay = topPanel.transform;

        CanvasMatchOverlay.Find("HomeTeam/HomeName").GetComponent<Text>().text = Club.GetName(homeClubID);
        CanvasMatchOverlay.Find("AwayTeam/AwayName").GetComponent<Text>().text = Club.GetName(awayClubID);

        CanvasMatchOverlay.Find("MatchControls/Play").GetComponent<Button>().onClick.AddListener(() => togglePause(false, false));

        CanvasMatchOverlay.Find("MatchControls/Speed").GetComponent<Button>().onClick.AddListener(() => speedButton());
        // The label shows the current speed multiplier, e.g. if matchSpeeds[speedLevel] is 2 the
        // text becomes "X2".
        CanvasMatchOverlay.Find("MatchControls/Speed/Text").GetComponent<Text>().text = "X" + matchSpeeds[speedLevel];

        CanvasMatchOverlay.Find("MatchControls/SoundOn").GetComponent<Button>().onClick.AddListener(() => toggleSound());

        // The argument does not follow button order: Full passes 0, Short passes 2 and Extended
        // passes 1.
        CanvasMatchOverlay.Find("2dMode/Full").GetComponent<Button>().onClick.AddListener(() => highlightButton(0));
        CanvasMatchOverlay.Find("2dMode/Short").GetComponent<Button>().onClick.AddListener(() => highlightButton(2));
        CanvasMatchOverlay.Find("2dMode/Extended").GetComponent<Button>().onClick.AddListener(() => highlightButton(1));

        CanvasMatchOverlay.Find("CameraButton").GetComponent<Button>().onClick.AddListener(() => NextCamera());

        // GameObject.Find searches only active objects, so IntroLogos must be active when this
        // runs.
        Transform IntroLogos = GameObject.Find("OverlayCanvasMatch/MatchOverlay/IntroLogos").transform;
        
        if (Game.isInternational == false)
        {
            // Returning here also skips everything after the if/else: the tactics buttons,
            // possession colours, speed title and aggregate panel all stay unset.
            if(Game.instance == null)
            {
                return;
            }
            string homeLogoURL = HomeLogoFilename;
            string awayLogoURL = AwayLogoFilename;
            // Each badge gets its own coroutine, four in all, so the images appear when those
            // coroutines finish, not when this method returns; the home and away filenames are
            // each used for two targets.
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeLogoURL), homeLogoURL, CanvasMatchOverlay.Find("HomeTeam/HomeBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayLogoURL), awayLogoURL, CanvasMatchOverlay.Find("AwayTeam/AwayBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeLogoURL), homeLogoURL, IntroLogos.Find("HomeIntroBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayLogoURL), awayLogoURL, IntroLogos.Find("AwayIntroBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            IntroLogos.Find("HomeIntroBadge/HomeIntroName").GetComponent<Text>().text = Club.GetName(homeClubID);
            IntroLogos.Find("AwayIntroBadge/AwayIntroName").GetComponent<Text>().text = Club.GetName(awayClubID);
        } else
        {

            // In international matches the clubDataID is passed to CountryData.GetCode and the
            // resulting flag is assigned synchronously, with no coroutine and no Game.instance
            // check.
            CanvasMatchOverlay.Find("HomeTeam/HomeBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(homeClubID));
            CanvasMatchOverlay.Find("AwayTeam/AwayBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(awayClubID));

            IntroLogos.Find("HomeIntroBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(homeClubID));
            IntroLogos.Find("AwayIntroBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(awayClubID));

            // Only the intro names switch to InternationalClub.GetName; the top-panel names set
            // above always come from Club.GetName.
            IntroLogos.Find("HomeIntroBadge/HomeIntroName").GetComponent<Text>().text = InternationalClub.GetName(homeClubID);
            IntroLogos.Find("AwayIntroBadge/AwayIntroName").GetComponent<Text>().text = InternationalClub.GetName(awayClubID);
        }

        // The confirm handler captures homeClubID at setup time, so it always passes the home
        // side's id.
        tacticsControls.transform.Find("ConfirmBtn").GetComponent<Button>().onClick.AddListener(() => ConfirmTacticChanges(homeClubID));
        tacticsControls.transform.Find("CancelBtn").GetComponent<Button>().onClick.AddListener(() => CancelTacticsChanges());

        GameObject Last5Possesion = GameObject.Find("Last5Possesion");

        // The possession bars use each side's primary kit colour from fixtureKitHelper.
        Last5Possesion.transform.Find("Home").GetComponent<Image>().color = fixtureKitHelper.homeColour1;
        Last5Possesion.transform.Find("Away").GetComponent<Image>().color = fixtureKitHelper.awayColour1;
        Last5Possesion.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("last-5-poss");

        CanvasMatchOverlay.Find("MatchControls/SpeedTitle").GetComponent<Text>().text = Translation.GetText("game-speed");

        if (fixInfo.fixtureInfo.isLeg2 == true)
        {
            CanvasMatchOverlay.Find("ScorePanel/agg").gameObject.SetActive(true);
            // Aggregate is computed once here from the score at this moment, pairing the first
            // leg's away score with this leg's home score and vice versa. Example: leg1AwayScore 1
            // with home score 2, and leg1HomeScore 0 with away score 1, gives "( 3 - 1 )".
            CanvasMatchOverlay.Find("ScorePanel/agg/aggregatescore").GetComponent<Text>().text = "( " + (fixInfo.fixtureInfo.leg1AwayScore + sm.match.matchStats.teams["home"].score) + " - " + (fixInfo.fixtureInfo.leg1HomeScore + sm.match.matchStats.teams["away"].score) + " )";

        } else
        {
            // Outside a second leg the aggregate panel is hidden.
            CanvasMatchOverlay.Find("ScorePanel/agg").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Sets up the overview statistics panel and its tabs, and stores the live scores, live table
    /// and all-games panels in class fields.
    /// </summary>
    private void InitMatchStatsView(SeFixtureInfo fixInfo)
    {
        GameObject CanvasMatchOverlay = GameObject.Find("OverlayCanvasMatch");
        GameObject OverviewMode = CanvasMatchOverlay.transform.Find("OverviewMode").gameObject;
        GameObject StatsPanel = OverviewMode.transform.Find("statsPanel").gameObject;

        GameObject Panel = OverviewMode.transform.Find("statsPanel/Panel").gameObject;


        GameObject Stats = OverviewMode.transform.Find("statsPanel/Stats").gameObject;

        GameObject statsBtn = Panel.transform.Find("StatsBtn").gameObject;
        GameObject liveTableBtn = Panel.transform.Find("LiveTableBtn").gameObject;
        GameObject liveScoresBtn = Panel.transform.Find("LiveScoresBtn").gameObject;
        GameObject allGamesBtn = Panel.transform.Find("AllGamesBtn").gameObject;

        liveScores = StatsPanel.transform.Find("LatestScores").gameObject;
        liveTable = StatsPanel.transform.Find("Table").gameObject;
        allGames = StatsPanel.transform.Find("AllGames").gameObject;

        OverviewMode.transform.Find("statsPanel/Panel/StatsBtn/Text").GetComponent<Text>().text = Translation.GetText("match-statistics");
        OverviewMode.transform.Find("statsPanel/Panel/LiveTableBtn/Text").GetComponent<Text>().text = Translation.GetText("league-table-title");
        OverviewMode.transform.Find("statsPanel/Panel/LiveScoresBtn/Text").GetComponent<Text>().text = Translation.GetText("string-live-scores");
        allGamesBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("live-games");

        // The flag decides whether the tabs are wired at all; when it is off, only the match
        // statistics view is reachable.
        if (Constants.LIVE_SCORES_ENABLED)
        {
            Panel.transform.Find("StatsBtn").GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.Statistics));
            Panel.transform.Find("LiveTableBtn").GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.LiveTable));
            Panel.transform.Find("LiveScoresBtn").GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.LiveScores));
            allGamesBtn.GetComponent<Button>().onClick.AddListener(() => ChangeOverView(StatsView.OtherGames));

            Transform statsPanelTabs = CanvasMatchOverlay.transform.Find("OverviewMode/statsPanel/Panel");
            TabsBlue matchTabs = statsPanelTabs.GetComponent<TabsBlue>();
            // Marks the statistics tab as selected at start, matching the Stats panel shown below.
            matchTabs.TabSelected(statsPanelTabs.Find("StatsBtn").gameObject);
            

            // The helper row holds the column headings of the live league table and is only
            // labelled when live scores are enabled.
            GameObject liveTableHelper = liveTable.transform.Find("LeagueTablePanel/LeaguePanel/HelperRow").gameObject;
            liveTableHelper.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
            liveTableHelper.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("team");
            liveTableHelper.transform.Find("Played").GetComponent<Text>().text = Translation.GetText("p");
            liveTableHelper.transform.Find("GoalDiff").GetComponent<Text>().text = Translation.GetText("gd");
            liveTableHelper.transform.Find("Points").GetComponent<Text>().text = Translation.GetText("pts");
        }
        else
        {
            // With live scores off, the other three tab buttons are hidden and the statistics
            // button's background is made transparent.
            statsBtn.GetComponent<Image>().color = Color.clear;
            liveTableBtn.SetActive(false);
            liveScoresBtn.SetActive(false);
            allGamesBtn.SetActive(false);
        }

        // Runs in both branches: the statistics view always starts visible and the other three
        // panels hidden, whatever the previous state.
        Stats.SetActive(true);
        liveTable.SetActive(false);
        liveScores.SetActive(false);
        allGames.SetActive(false);

        // Stat1 to Stat6 map in order to possession, shots, shots on target, corners, yellow cards
        // and red cards.
        Stats.transform.Find("Stat1/StatName").GetComponent<Text>().text = Translation.GetText("possession");
        Stats.transform.Find("Stat2/StatName").GetComponent<Text>().text = Translation.GetText("shots");
        Stats.transform.Find("Stat3/StatName").GetComponent<Text>().text = Translation.GetText("shots-on-target");
        Stats.transform.Find("Stat4/StatName").GetComponent<Text>().text = Translation.GetText("attr-corners");
        Stats.transform.Find("Stat5/StatName").GetComponent<Text>().text = Translation.GetText("yellow-cards");
        Stats.transform.Find("Stat6/StatName").GetComponent<Text>().text = Translation.GetText("red-cards");

        Panel.transform.Find("StatsBtn/Text").GetComponent<Text>().text = Translation.GetText("match-statistics");

        Color homeColour1 = fixtureKitHelper.homeColour1;
        Color homeColour2 = fixtureKitHelper.homeColour2;
        Color awayColour1 = fixtureKitHelper.awayColour1;
        Color awayColour2 = fixtureKitHelper.awayColour2;


        // The loop visits every direct child of Stats, so each child must contain
        // StatBars/StatBarHome and StatBars/StatBarAway, or Find returns null and GetComponent
        // throws.
        foreach (Transform stat in Stats.transform)
        {
            stat.Find("StatBars/StatBarHome").GetComponent<Image>().color = homeColour1;
            stat.Find("StatBars/StatBarAway").GetComponent<Image>().color = awayColour1;
        }
        
    }

    /// <summary>
    /// Sets only the top-panel team names and badges, with no listeners. It has the same early
    /// return as InitMatchOverlay when Game.instance is null in a club match.
    /// </summary>
    private void InitOverview(SeFixtureInfo fixInfo)
    {
        int homeClubID = fixInfo.fixtureInfo.home.clubDataID;
        int awayClubID = fixInfo.fixtureInfo.away.clubDataID;

        Transform CanvasMatchOverlay = topPanel.transform;

        CanvasMatchOverlay.Find("HomeTeam/HomeName").GetComponent<Text>().text = Club.GetName(homeClubID);
        CanvasMatchOverlay.Find("AwayTeam/AwayName").GetComponent<Text>().text = Club.GetName(awayClubID);

        if (Game.isInternational == false)
        {
            if (Game.instance == null)
            {
                return;
            }
            string homeLogoURL = HomeLogoFilename;
            string awayLogoURL = AwayLogoFilename;
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(homeLogoURL), homeLogoURL, CanvasMatchOverlay.Find("HomeTeam/HomeBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(awayLogoURL), awayLogoURL, CanvasMatchOverlay.Find("AwayTeam/AwayBadge").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
        }
        else
        {

            CanvasMatchOverlay.Find("HomeTeam/HomeBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(homeClubID));
            CanvasMatchOverlay.Find("AwayTeam/AwayBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(awayClubID));
        }

    }


    /// <summary>
    /// True only for the two shootout states of the match state machine, SHOOTOUT and
    /// SHOOTOUT_LOOP; any other state value gives false.
    /// </summary>
    private bool CheckForShootout(int state)
    {
        return (state == (int)SMConstants.MatchStateMachine.SHOOTOUT || state == (int)SMConstants.MatchStateMachine.SHOOTOUT_LOOP);
    }



    /// <summary>
    /// Clones one row per player into the home and away panels from the starter and substitute
    /// templates.
    /// </summary>
    private void InitPlayerStatsView(SeFixtureInfo fixInfo)
    {

        GameObject CanvasMatchOverlay = GameObject.Find("OverlayCanvasMatch");
        GameObject Stats = CanvasMatchOverlay.transform.Find("PlayerStatsScreen/playerStatsPanel/Stats").gameObject;
        GameObject homePlayersPanel = Stats.transform.Find("HomePlayers").gameObject;
        GameObject awayPlayersPanel = Stats.transform.Find("AwayPlayers").gameObject;
        GameObject homePlayerTemplate = homePlayersPanel.transform.Find("HomePlayer").gameObject;
        GameObject homePlayerSubTemplate = homePlayersPanel.transform.Find("HomePlayerSub").gameObject;
        GameObject awayPlayerTemplate = awayPlayersPanel.transform.Find("AwayPlayer").gameObject;
        GameObject awayPlayerSubTemplate = awayPlayersPanel.transform.Find("AwayPlayerSub").gameObject;
        CanvasMatchOverlay.transform.Find("PlayerStatsScreen/playerStatsPanel/Panel/Text").GetComponent<Text>().text = Translation.GetText("player-statistics");

        GameObject tempHomePlayerGO;
        GameObject tempAwayPlayerGO;

        SeFixtureInfo.SePlayerInfo[] playerDataHome = fixInfo.fixtureInfo.home.players;
        SeFixtureInfo.SePlayerInfo[] playerDataAway = fixInfo.fixtureInfo.away.players;

        // Index 0 is skipped, so rows start at 1. Indexes 1 to 11 use the starter template and the
        // rest the substitute template; e.g. an array of length 18 yields 17 rows, 11 starters and
        // 6 substitutes.
        for (int i = 1; i < playerDataHome.Length; i++)
        {
            if (i <= 11)
            {
                tempHomePlayerGO = Instantiate(homePlayerTemplate, homePlayersPanel.transform, false);
                // Starter ratings begin as a random placeholder that UpdatePlayerStats later
                // replaces with match performance. For a non-negative random value the result is
                // in 6 to 10, e.g. 13 % 5 = 3, then 3 + 6 = 9.
                tempHomePlayerGO.transform.Find("Rating").GetComponentInChildren<Text>().text = (Random.GetRand() % 5 + 6).ToString();
            }
            else
            {
                tempHomePlayerGO = Instantiate(homePlayerSubTemplate, homePlayersPanel.transform, false);
                tempHomePlayerGO.transform.Find("Rating").GetComponentInChildren<Text>().text = "-";
            }
            // UpdatePlayerStats finds this row by exactly this name, so the two must stay in step.
            tempHomePlayerGO.transform.name = "Player " + i;
            // Clones are reset to the panel origin, leaving placement to the parent's layout.
            tempHomePlayerGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            // The number shown is the array index, not a value read from the player data.
            tempHomePlayerGO.transform.Find("Number").GetComponent<Text>().text = i.ToString();
            tempHomePlayerGO.transform.Find("Name").GetComponent<Text>().text = Player.GetShortName(playerDataHome[i].id);                     
            tempHomePlayerGO.transform.Find("Fitness").GetComponent<Text>().text = playerDataHome[i].fitness + "%";
            // The templates may be inactive, so each clone is activated explicitly.
            tempHomePlayerGO.SetActive(true);
        }

        // Mirrors the home loop for the away side, with the same index rules.
        for (int i = 1; i < playerDataAway.Length; i++)
        {
            if (i <= 11)
            {
                tempAwayPlayerGO = Instantiate(awayPlayerTemplate, awayPlayersPanel.transform, false);
                tempAwayPlayerGO.transform.Find("Rating").GetComponentInChildren<Text>().text = (Random.GetRand() % 5 + 6).ToString();
            }
            else
            {
                tempAwayPlayerGO = Instantiate(awayPlayerSubTemplate, awayPlayersPanel.transform, false);
                tempAwayPlayerGO.transform.Find("Rating").GetComponentInChildren<Text>().text = "-";
            }
            tempAwayPlayerGO.transform.name = "Player " + i;
            tempAwayPlayerGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            tempAwayPlayerGO.transform.Find("Number").GetComponent<Text>().text = i.ToString();
            tempAwayPlayerGO.transform.Find("Name").GetComponent<Text>().text = Player.GetShortName(playerDataAway[i].id);
            tempAwayPlayerGO.transform.Find("Fitness").GetComponent<Text>().text = playerDataAway[i].fitness + "%";
            tempAwayPlayerGO.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes ratings, fitness and substitution minutes on the rows made by InitPlayerStatsView.
    /// It uses the class fields for panels and templates, not the locals of that method, and every
    /// index from 1 up to the stats array length needs a matching "Player i" row, or .gameObject on
    /// a null Find result throws.
    /// </summary>
    private void UpdatePlayerStats()
    {
        GameObject playerObject;
        // Home Players
        cPlayerStats[] matchStatsHome = sm.match.matchStats.teams["home"].playerStats;
        cPlayerStats[] matchStatsAway = sm.match.matchStats.teams["away"].playerStats;

       

        for (int i = 1; i < matchStatsHome.Length; i++)
        {
            // Substitutions are matched by player index, the same index used for the row name.
            bool playerSubbedOff = sm.match.matchStats.teams["home"].sub.Exists(x => x.playerOff == i);
            bool playerSubbedOn = sm.match.matchStats.teams["home"].sub.Exists(x => x.playerOn == i);

            
            playerObject = homePlayersPanel.transform.Find("Player " + i).gameObject;

            if(i <= 11)
            {
                // Starters always show their current performance value.
                playerObject.transform.Find("Rating").GetComponentInChildren<Text>().text = matchStatsHome[i].perf.ToString();
            } else
            {
                //Sub not used
                playerObject.transform.Find("Rating").GetComponentInChildren<Text>().text = (playerSubbedOn) ? matchStatsHome[i].perf.ToString() : "-";
            }

            // If subbed off, add minute of match beside
            if(playerSubbedOff == true)
            {
                // Substitution time is divided by 60 and rounded up to a whole minute, e.g. time
                // 125 gives 2.08, shown as 3.
                int minute = (int)Mathf.Ceil(sm.match.matchStats.teams["home"].sub.Find(x => x.playerOff == i).time / 60f);
                // Inside this branch the flag is true, so the icon is only ever switched on here;
                // nothing in this method hides it again.
                playerObject.transform.Find("SubOff").gameObject.SetActive(playerSubbedOff);
                playerObject.transform.Find("SubOff/Text").GetComponent<Text>().text = minute.ToString();
            }

            if(playerSubbedOn)
            {
                // A player both subbed on and later off shows both icons, each with its own
                // minute.
                int minute = (int)Mathf.Ceil(sm.match.matchStats.teams["home"].sub.Find(x => x.playerOn == i).time / 60f);
                playerObject.transform.Find("SubOn").gameObject.SetActive(playerSubbedOn);
                playerObject.transform.Find("SubOn/Text").GetComponent<Text>().text = minute.ToString();
            }

            playerObject.transform.Find("Fitness").GetComponent<Text>().text = matchStatsHome[i].fitness + "%";
            
        }


        // Same logic for the away team, reading the "away" entry of matchStats.teams.
        for (int i = 1; i < matchStatsAway.Length; i++)
        {
            bool playerSubbedOff = sm.match.matchStats.teams["away"].sub.Exists(x => x.playerOff == i);
            bool playerSubbedOn = sm.match.matchStats.teams["away"].sub.Exists(x => x.playerOn == i);


            playerObject = awayPlayersPanel.transform.Find("Player " + i).gameObject;

            if (i <= 11)
            {
                playerObject.transform.Find("Rating").GetComponentInChildren<Text>().text = matchStatsAway[i].perf.ToString();
            }
            else
            {
                //Sub not used
                playerObject.transform.Find("Rating").GetComponentInChildren<Text>().text = (playerSubbedOn) ? matchStatsAway[i].perf.ToString() : "-";
            }

            // If subbed off, add minute of match beside
            if (playerSubbedOff == true)
            {
                int minute = (int)Mathf.Ceil(sm.match.matchStats.teams["away"].sub.Find(x => x.playerOff == i).time / 60f);
                playerObject.transform.Find("SubOff").gameObject.SetActive(playerSubbedOff);
                playerObject.transform.Find("SubOff/Text").GetComponent<Text>().text = minute.ToString();
            }

            if (playerSubbedOn)
            {
                int minute = (int)Mathf.Ceil(sm.match.matchStats.teams["away"].sub.Find(x => x.playerOn == i).time / 60f);
                playerObject.transform.Find("SubOn").gameObject.SetActive(playerSubbedOn);
                playerObject.transform.Find("SubOn/Text").GetComponent<Text>().text = minute.ToString();
            }

            playerObject.transform.Find("Fitness").GetComponent<Text>().text = matchStatsAway[i].fitness + "%";

        }

        // The templates are hidden after every update so only the cloned rows stay visible.
        if(homePlayerTemplate.activeSelf == true)
        {
            homePlayerTemplate.SetActive(false);
        }
        if (homePlayerSubTemplate.activeSelf == true)
        {
            homePlayerSubTemplate.SetActive(false);
        }
        if (awayPlayerTemplate.activeSelf == true)
        {
            awayPlayerTemplate.SetActive(false);
        }
        if (awayPlayerSubTemplate.activeSelf == true)
        {
            awayPlayerSubTemplate.SetActive(false);
        }

    }

    /// <summary>
    /// Appends one row to the live-scores list for the entry at seLiveScores[liveScoresCounter]. It
    /// reads liveScoresCounter but never changes it, so the caller picks the entry. It returns at
    /// once when live scores are disabled.
    /// </summary>
    private void DrawLiveGoalEvent(int minute)
    {
        if (Constants.LIVE_SCORES_ENABLED == false)
        {
            return;
        }

        // These lookups are local and do not reuse the liveScores field set by InitMatchStatsView.
        GameObject CanvasMatchOverlay = GameObject.Find("OverlayCanvasMatch");
        GameObject OverviewMode = CanvasMatchOverlay.transform.Find("OverviewMode").gameObject;
        GameObject StatsPanel = OverviewMode.transform.Find("statsPanel").gameObject;
        GameObject liveScores = StatsPanel.transform.Find("LatestScores").gameObject;

        GameObject scoresPanel = liveScores.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;
        GameObject helperPanel = scoresPanel.transform.Find("DetailsHelper").gameObject;

       
        // DetailsHelper acts as a template. Instantiate with a parent appends the clone as the
        // last child, so newer events follow older ones in the list.
        GameObject tempScoresPanel = Instantiate(helperPanel, helperPanel.transform.parent, false);

        RectTransform newScore = tempScoresPanel.GetComponent<RectTransform>();
        tempScoresPanel.transform.SetParent(scoresPanel.transform);
        // Local position takes this component's world x and y with z set to 0.
        newScore.localPosition = new Vector3(this.transform.position.x, this.transform.position.y, 0f);
        // Scale is copied from the template so the new row matches it.
        tempScoresPanel.transform.localScale = helperPanel.transform.localScale;


        // The team names and current scores are written for every event, goal or card.
        tempScoresPanel.transform.Find("HomeTeamName").GetComponent<Text>().text = seLiveScores[liveScoresCounter].homeClubName;
        tempScoresPanel.transform.Find("AwayTeamName").GetComponent<Text>().text = seLiveScores[liveScoresCounter].awayClubName;
        tempScoresPanel.transform.Find("HomeScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].homeScore.ToString();
        tempScoresPanel.transform.Find("AwayScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].awayScore.ToString();

        // The two branches cover both bool values, so every entry is drawn either as a goal or as
        // a card.
        if (seLiveScores[liveScoresCounter].goalEvent == true)
        {

            // The object name records the event kind and player, which helps when inspecting the
            // hierarchy.
            tempScoresPanel.name = "goalscorer " + seLiveScores[liveScoresCounter].playerName;

            if (seLiveScores[liveScoresCounter].HomeEvent == true)
            {
                tempScoresPanel.transform.Find("HomeTeamName/GoalScorerNameHome").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                tempScoresPanel.transform.Find("HomeTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();

                // Type 4 is labelled as an own goal and type 1 as a penalty; any other type leaves
                // the GoalType text as cloned from the template.
                if (seLiveScores[liveScoresCounter].type == 4)
                {
                    tempScoresPanel.transform.Find("HomeTeamName/GoalScorerNameHome/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("player-own-goals") + ")";

                }
                else if (seLiveScores[liveScoresCounter].type == 1) //Penalty
                {
                    tempScoresPanel.transform.Find("HomeTeamName/GoalScorerNameHome/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("p") + ")";
                }
            }
            else
            {
                // The away side uses its own name and type fields under AwayTeamName, while the
                // time label shares the GoalTime name on both sides.
                tempScoresPanel.transform.Find("AwayTeamName/GoalScorerNameAway").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                tempScoresPanel.transform.Find("AwayTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();
                if (seLiveScores[liveScoresCounter].type == 4)
                {
                    tempScoresPanel.transform.Find("AwayTeamName/GoalScorerNameAway/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("player-own-goals") + ")";

                }
                else if (seLiveScores[liveScoresCounter].type == 1) //Penalty
                {
                    tempScoresPanel.transform.Find("AwayTeamName/GoalScorerNameAway/GoalType").GetComponent<Text>().text = "(" + Translation.GetText("p") + ")";
                }
            }

            // Goal rows get the goal icon; card rows below get the red card sprite.
            tempScoresPanel.transform.Find("Image").GetComponent<Image>().sprite = goalIcon;
        }
        else if (seLiveScores[liveScoresCounter].goalEvent == false)
        {

            // Any non-goal entry is shown as a red card, with the name placed in the RedCardName
            // field of the matching side.
            tempScoresPanel.name = "Carded Player " + seLiveScores[liveScoresCounter].playerName;

            if (seLiveScores[liveScoresCounter].HomeEvent == true)
            {

                tempScoresPanel.transform.Find("HomeTeamName/RedCardNameHome").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                tempScoresPanel.transform.Find("HomeTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();
            }
            else
            {
                tempScoresPanel.transform.Find("AwayTeamName/RedCardNameAway").GetComponent<Text>().text = seLiveScores[liveScoresCounter].playerName;
                tempScoresPanel.transform.Find("AwayTeamName/GoalTime").GetComponent<Text>().text = seLiveScores[liveScoresCounter].eventTime.ToString();
            }
            tempScoresPanel.transform.Find("Image").GetComponent<Image>().sprite = redCard;


        }
        // The "Versus" label is set for every row, whichever kind of event it is.
        tempScoresPanel.transform.Find("Versus").GetComponent<Text>().text = Translation.GetText("Versus");
        // The clone copies the template's active state, so it is activated here to appear in the
        // list.
        tempScoresPanel.SetActive(true);
    }
    
}
