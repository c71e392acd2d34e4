/*
 * Fills a match report screen for a finished international fixture. InitMatchReportScreen runs
 * first: it finds the panels (under BottomPanel when isModal is set), translates the fixed labels,
 * and wires the tab buttons and the continue button. DrawMatchReport then stores the Fixture, and
 * FillFixtureData turns it into shared state: per-side player dictionaries, per-side formation
 * lists and a sorted list of match events. The other draw methods read that state to fill the
 * score header, both line-ups, the man of the match card, the statistic bars and the timeline. The
 * Home, Away and Stats panels are switched by ShowMatchReportTab so that one of them is visible at
 * a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatchReportScreenInt : MonoBehaviour
{
    /// <summary>
    /// The members are cast to int and stored in the second slot of each matchEvents entry.
    /// DrawTimeline and DrawMatchEvents switch on the raw numbers 0 to 5 in this order, so
    /// reordering the members changes which fixture list an event reads and which icon it gets.
    /// </summary>
    private enum MatchEventType
    {
        Goal,
        Assist,
        Injury,
        YellowCard,
        RedCard,
        Sub
    }

    /// <summary>
    /// Home is the first member and so equals 0. The checks "homeAway == 0" in DrawLineup,
    /// DrawTimeline and DrawMatchEvents rely on that to mean the home side.
    /// </summary>
    private enum MatchReportTeam
    {
        Home,
        Away,
    }

    /// <summary>
    /// Used only by ShowTab, which shows or hides the MatchFactscontents block inside the stats
    /// panel.
    /// </summary>
    private enum MatchReportTabs
    {
        MatchStats,
        MatchEvents
    }

    /// <summary>
    /// Set by DrawMatchReport. DrawLineup and DrawHomeTeam read this field rather than a parameter,
    /// so it must hold the current fixture before they run.
    /// </summary>
    private Fixture fixture;

    /// <summary>
    /// Set by path lookups in InitMatchReportScreen. Every draw method dereferences these panel
    /// fields, so they stay null and unusable until that method has run.
    /// </summary>
    private GameObject topPanel;
    private GameObject homeTeamStats;
    private GameObject MatchStats;
    private GameObject awayTeamStats;
    private GameObject lineupPlayerRow;
    private Button continueBtn;
    private GameObject HeaderTabs;
    private GameObject timelineContainer;
    private Button homeHelperBtn;
    private GameObject continueBtnDiabled;
    /// <summary>
    /// Assigned in the inspector. DrawTimeline and DrawMatchEvents copy these sprites onto each
    /// marker or row they clone, choosing one by event type.
    /// </summary>
    public Sprite goalIcon;
    public Sprite assistIcon;
    public Sprite yellowCardIcon;
    public Sprite redCardIcon;
    public Sprite injuryIcon;
    public Sprite subIcon;

    public GameObject gameCanvasDesktop;
    public GameObject overlayCanvasDesktop;

    /// <summary>
    /// DrawMatchEvents clones these row templates as children of matchEventsContainer: the goal
    /// rows when an assister name is pending, the sub rows for substitutions, and the event rows
    /// otherwise.
    /// </summary>
    private GameObject matchEventsContainer;
    private GameObject homeEventRow;
    private GameObject awayEventRow;
    private GameObject homeGoalRow;
    private GameObject awayGoalRow;
    private GameObject homeSubRow;
    private GameObject awaySubRow;
    /// <summary>
    /// Must be set before InitMatchReportScreen. When true, every panel is looked up under
    /// "BottomPanel/" and the continue buttons are neither looked up nor wired.
    /// </summary>
    public bool isModal = false;

    /// <summary>
    /// Copied from fixture.clubid in FillFixtureData. homeClubID is what splits the fixture's
    /// formations into the home and away lists.
    /// </summary>
    private int homeClubID;
    private int awayClubID;

    /// <summary>
    /// Keyed by player id and rebuilt for each report by FillFixtureData, one entry per slot of
    /// tm1_playerid or tm2_playerid. Every method decides a player's side by checking whether the
    /// id is a key here: an id found in homePlayers is home, and any other id is treated as away.
    /// </summary>
    private Dictionary<int, MatchReportPlayer> homePlayers;
    private Dictionary<int, MatchReportPlayer> awayPlayers;

    /// <summary>
    /// Formations split by club id. DrawHomeTeam and DrawAwayTeam show only element 0, so each list
    /// needs at least one entry for its side.
    /// </summary>
    private List<Formation> homeFormations;
    private List<Formation> awayFormations;

    /// <summary>
    /// Each entry is {minute, (int)MatchEventType, index into the matching fixture list}. For
    /// example {67, 3, 1} stands for fixture.yellow[1] at minute 67. The list is sorted by
    /// FillFixtureData.
    /// </summary>
    private List<int[]> matchEvents;

    /// <summary>
    /// Holds the timeline detail popups that are currently open. A marker click closes every other
    /// popup in this list before toggling its own.
    /// </summary>
    private List<GameObject> activePlayers;

    /// <summary>
    /// Tab ids passed to ShowMatchReportTab. Each id matches exactly one of the three panels.
    /// </summary>
    private const int MATCH_STATS_TAB = 1;
    private const int AWAY_STATS_TAB = 2;
    private const int HOME_STATS_TAB = 3;

    /// <summary>
    /// Reset in InitMatchReportScreen. It makes the continue button show at most one after-match ad
    /// per initialisation.
    /// </summary>
    private bool AdShown;

    public void Update()
    {

    }

    /// <summary>
    /// Must run once before DrawMatchReport. The lookups below assume that both the modal and the
    /// non-modal prefab contain these child paths. Transform.Find returns null for a missing path,
    /// and reading .gameObject on that null throws.
    /// </summary>
    public void InitMatchReportScreen()
    {
        topPanel = isModal ? transform.Find("BottomPanel/TopPanel").gameObject : transform.Find("TopPanel").gameObject;
        homeTeamStats = isModal ? transform.Find("BottomPanel/HomeTeamStats").gameObject : transform.Find("HomeTeamStats").gameObject;
        MatchStats = isModal ? transform.Find("BottomPanel/MatchStats").gameObject : transform.Find("MatchStats").gameObject;
        awayTeamStats = isModal ? transform.Find("BottomPanel/AwayTeamStats").gameObject : transform.Find("AwayTeamStats").gameObject;
        HeaderTabs = isModal ? transform.Find("BottomPanel/Headers").gameObject : transform.Find("Headers").gameObject;
        
        activePlayers = new List<GameObject>();
        // The timeline sits inside the stats panel, so it is hidden whenever another tab is shown.
        timelineContainer = MatchStats.transform.Find("TimelineContainer").gameObject;
        // Only the non-modal screen has a continue button, so in modal mode continueBtn and
        // continueBtnDiabled stay unassigned.
        if (!isModal)
        {
            AdShown = false;
            // On desktop the button lives under a separate Continue object on this screen.
            // Elsewhere it is a child of the top panel.
            continueBtn = Game.isDesktop ? transform.Find("Continue/ContinueBtn").GetComponent<Button>() : topPanel.transform.Find("ContinueBtn").GetComponent<Button>();
            continueBtn.GetComponentInChildren<Text>().text = Translation.GetText("continue");
            // On the first press, if no ad has been shown yet and the game says one is due, the ad
            // is shown, the flag is set and the screen stays. The next press takes the else branch
            // and continues. If no ad is due, the first press continues straight away.
            continueBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (!AdShown && InternationalGame.Instance.CheckAdvertShouldBeShown())
                {
                    AdsController.Instance.ShowAfterMatchAd();
                    AdShown = true;
                }
                else
                {
                    // The coroutine is started on InternationalGame's instance, so its lifetime is
                    // tied to that object rather than to this screen's GameObject.
                    InternationalGame.Instance.StartCoroutine(UI.GetInstance().ContinueButtonClickInt(continueBtn));
                }
                });
            continueBtnDiabled = Game.isDesktop ? transform.Find("Continue/ContinueBtnDisabled").gameObject : topPanel.transform.Find("ContinueBtnDisabled").gameObject;
            continueBtnDiabled.GetComponentInChildren<Text>().text = Translation.GetText("continue");

            // A non-zero MatchdayType on the first managed club swaps the live button for the
            // disabled copy, so the continue action cannot be triggered from this screen.
            if (InternationalGame.Instance.ManagedClub[0].MatchdayType != 0)
            {
                continueBtn.gameObject.SetActive(false);
                continueBtnDiabled.SetActive(true);
            }
        }
        // Fixed labels are translated here once. The draw methods later fill only the values
        // beside them.
        topPanel.transform.Find("ScorePanel/pen/pentitle").GetComponent<Text>().text = Translation.GetText("PenMarker");
        MatchStats.transform.Find("MatchFactscontents/Possession/Title").GetComponent<Text>().text = Translation.GetText("possession");
        MatchStats.transform.Find("MatchFactscontents/shots/Title").GetComponent<Text>().text = Translation.GetText("shots");
        MatchStats.transform.Find("MatchFactscontents/Shotsontarget/Title").GetComponent<Text>().text = Translation.GetText("shots-on-target");
        MatchStats.transform.Find("MatchFactscontents/Corners/Title").GetComponent<Text>().text = Translation.GetText("attr-corners");
        MatchStats.transform.Find("MatchFactscontents/AttendanceTitle").GetComponent<Text>().text = Translation.GetText("attendance") + ":";
        HeaderTabs.transform.Find("MatchstatsTab/Text").GetComponent<Text>().text = Translation.GetText("stats");
        HeaderTabs.transform.Find("HomeTeamTab/Text").GetComponent<Text>().text = Translation.GetText("home");
        HeaderTabs.transform.Find("AwayTeamTab/Text").GetComponent<Text>().text = Translation.GetText("away");
        MatchStats.transform.Find("goalkeepermanofthematch/Panel/Manofthematchtitle").GetComponent<Text>().text = Translation.GetText("playerinfo-manofmatch");
        MatchStats.transform.Find("goalkeepermanofthematch/goals").GetComponent<Text>().text = Translation.GetText("goals-conceded");
        MatchStats.transform.Find("goalkeepermanofthematch/rating").GetComponent<Text>().text = Translation.GetText("Squad-Rating");
        MatchStats.transform.Find("Manofthematch/Panel/Manofthematchtitle").GetComponent<Text>().text = Translation.GetText("playerinfo-manofmatch");
        MatchStats.transform.Find("Manofthematch/goals").GetComponent<Text>().text = Translation.GetText("goals");
        MatchStats.transform.Find("Manofthematch/assists").GetComponent<Text>().text = Translation.GetText("assists");
        MatchStats.transform.Find("Manofthematch/rating").GetComponent<Text>().text = Translation.GetText("Squad-Rating");
        
        // Each tab hides the other two panels directly and then calls ShowMatchReportTab. That
        // call sets all three panels again, so exactly one of them ends up active.
        HeaderTabs.transform.Find("MatchstatsTab").GetComponent<Button>().onClick.AddListener(() =>
        {
            awayTeamStats.gameObject.SetActive(false);
            homeTeamStats.gameObject.SetActive(false);
            ShowMatchReportTab(MATCH_STATS_TAB);
        });
        HeaderTabs.transform.Find("HomeTeamTab").GetComponent<Button>().onClick.AddListener(() =>
        {
            awayTeamStats.gameObject.SetActive(false);
            MatchStats.gameObject.SetActive(false);
            ShowMatchReportTab(HOME_STATS_TAB);
        });
        HeaderTabs.transform.Find("AwayTeamTab").GetComponent<Button>().onClick.AddListener(() =>
        {
            MatchStats.gameObject.SetActive(false);
            homeTeamStats.gameObject.SetActive(false);
            ShowMatchReportTab(AWAY_STATS_TAB);
        });

    }


    /// <summary>
    /// Order matters here. FillFixtureData must run first because every later draw reads the player
    /// dictionaries, formation lists and events it builds. DrawTimeline is a coroutine that waits
    /// for the end of the frame, so the timeline is filled after this method returns, while the
    /// stats tab is already showing.
    /// </summary>
    public void DrawMatchReport(Fixture fix)
    {
        fixture = fix;
        FillFixtureData(fixture);
        DrawHomeTeam(fixture);
        DrawAwayTeam(fixture);
        DrawMatchFacts(fixture);
        DrawManOfMatch(fixture);
        DrawMatchStats(fixture);
        StartCoroutine(DrawTimeline(fixture));
        // Re-enables the MatchFactscontents block in case ShowTab hid it earlier.
        // ShowMatchReportTab then makes the stats panel the visible tab.
        ShowTab(MatchReportTabs.MatchStats);
        int tabToShow = MATCH_STATS_TAB;
        ShowMatchReportTab(tabToShow);
    }

    /// <summary>
    /// The body reads the fixture field rather than the parameter named fixure. DrawMatchReport
    /// sets that field to the same object it passes in here.
    /// </summary>
    private void DrawHomeTeam(Fixture fixure)
    {
        GameObject teamInfo = homeTeamStats.transform.Find("Team Info").gameObject;
        GameObject TimelineContainer = timelineContainer.transform.Find("Timeline").gameObject;
        // The club id is mapped to a country code and then to a flag sprite. The same flag goes on
        // the home stats panel and on the home end of the timeline.
        teamInfo.transform.Find("TeamBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[0]));
        TimelineContainer.transform.Find("HomeTeamBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[0]));

        // Shows only the first home formation. homeFormations[0] throws if FillFixtureData found
        // no formation for the home club.
        teamInfo.transform.Find("Formation").GetComponentInChildren<Text>().text = FormationData.GetName(homeFormations[0].formationid);
        teamInfo.transform.Find("Panel/Title").GetComponentInChildren<Text>().text = Club.GetName(fixture.clubid[0]);
        // Fills the 23 player rows of the home panel from fixture.tm1_playerid.
        DrawLineup(homeTeamStats, MatchReportTeam.Home);
        homeTeamStats.transform.Find("Firstteamtable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
        homeTeamStats.transform.Find("SubsTable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
    }

    private void DrawAwayTeam(Fixture fixture)
    {
        GameObject teamInfo = awayTeamStats.transform.Find("Team Info").gameObject;
        GameObject TimelineContainer = timelineContainer.transform.Find("Timeline").gameObject;
        // Mirrors DrawHomeTeam for the away side: clubid[1], awayFormations[0] and the
        // AwayTeamBadge on the timeline.
        teamInfo.transform.Find("Formation").GetComponentInChildren<Text>().text = FormationData.GetName(awayFormations[0].formationid);
        teamInfo.transform.Find("Panel/Title").GetComponentInChildren<Text>().text = Club.GetName(fixture.clubid[1]);
        teamInfo.transform.Find("TeamBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[1]));
        TimelineContainer.transform.Find("AwayTeamBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[1]));
        DrawLineup(awayTeamStats, MatchReportTeam.Away);
        awayTeamStats.transform.Find("Firstteamtable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
        awayTeamStats.transform.Find("SubsTable/Panel/Title").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
    }


    /// <summary>
    /// Fills rows 0 to 22 of one side's panel. Rows 0 to 10 are in Firstteamtable and rows 11 to 22
    /// are in the substitutes scroll panel, each named "Playerrow" plus its index. The side's id
    /// array needs at least 23 entries, and each id must be a key in that side's dictionary, or the
    /// lookups throw.
    /// </summary>
    private void DrawLineup(GameObject team, MatchReportTeam homeAway)
    {
        // homeAway == 0 is the Home member, so this takes tm1_playerid for the home side and
        // tm2_playerid for the away side.
        int[] onpitch = (homeAway == 0) ? fixture.tm1_playerid : fixture.tm2_playerid;
        Dictionary<int, MatchReportPlayer> players = (homeAway == MatchReportTeam.Home) ? homePlayers : awayPlayers;

        GameObject firstXI = team.transform.Find("Firstteamtable").gameObject;
        GameObject subsXI = team.transform.Find("SubsTable/ScrollView/SubsPanel").gameObject;
        // Worked example: row 4 is Firstteamtable/Playerrow4, and row 15 is
        // SubsTable/ScrollView/SubsPanel/Playerrow15.
        for (int row = 0; row < 23; row++)
        {
            GameObject rowHolder;
            if (row <= 10)
            {
                rowHolder = firstXI.transform.Find("Playerrow" + row).gameObject;
            }
            else
            {
                rowHolder = subsXI.transform.Find("Playerrow" + row).gameObject;
            }

            // playerID is declared inside the loop, so each row's click lambda captures its own id
            // and opens that row's player.
            int playerID = onpitch[row];
            int goalsToDraw = players[playerID].goals.Count;
            int assistsToDraw = players[playerID].assists.Count;
            int yellowCardsToDraw = players[playerID].yellow.Count;
            int redCardsToDraw = players[playerID].red.Count;
            int injuriesToDraw = players[playerID].injuries.Count;
            int subsToDraw = players[playerID].sub.Count;

            rowHolder.transform.Find("Playername").GetComponent<Text>().text = Player.GetShortName(playerID);
            // The rows are reused from report to report, so the listener of the last one is removed
            // first.
            rowHolder.transform.Find("Playername").GetComponent<Button>().onClick.RemoveAllListeners();
            rowHolder.transform.Find("Playername").GetComponent<Button>().onClick.AddListener(() =>
            {
                UI.GetInstance().ShowPlayerPageInt(playerID);
            });
            // Each badge is either turned on with a fresh count or turned off. Values from a
            // report drawn earlier on the same reused rows therefore never stay visible.
            if (goalsToDraw > 0)
            {
                rowHolder.transform.Find("Goals").gameObject.SetActive(true);
                rowHolder.transform.Find("Goals").GetComponentInChildren<Text>().text = goalsToDraw.ToString();
            }
            else
            {
                rowHolder.transform.Find("Goals").gameObject.SetActive(false);
            }


            if (assistsToDraw > 0)
            {
                rowHolder.transform.Find("assists").gameObject.SetActive(true);
                rowHolder.transform.Find("assists").GetComponentInChildren<Text>().text = assistsToDraw.ToString();
            }
            else
            {
                rowHolder.transform.Find("assists").gameObject.SetActive(false);
            }

            // A rating of zero or less hides the star completely, rather than showing a zero.
            if (players[playerID].performance > 0)
            {
                rowHolder.transform.Find("RatingStar").gameObject.SetActive(true);
                rowHolder.transform.Find("RatingStar/rating").GetComponent<Text>().text = players[playerID].performance.ToString();
            }
            else
            {
                rowHolder.transform.Find("RatingStar").gameObject.SetActive(false);
            }

            // Cards and injuries show only an icon with no count, so two yellows look the same as
            // one.
            if (yellowCardsToDraw > 0)
            {
                rowHolder.transform.Find("yellowcard").gameObject.SetActive(true);
            }
            else
            {
                rowHolder.transform.Find("yellowcard").gameObject.SetActive(false);
            }

            if (redCardsToDraw > 0)
            {
                rowHolder.transform.Find("Redcard").gameObject.SetActive(true);
            }
            else
            {
                rowHolder.transform.Find("Redcard").gameObject.SetActive(false);
            }

            if (injuriesToDraw > 0)
            {
                rowHolder.transform.Find("Injuryicon").gameObject.SetActive(true);
            }
            else
            {
                rowHolder.transform.Find("Injuryicon").gameObject.SetActive(false);
            }

            // Both sub labels are hidden first. FillFixtureData adds each substitution record to
            // both the player going off and the player coming on, so playeroffid decides which
            // label a record fills. A player who came on and later went off shows both labels. If
            // several records fall on the same label, the last one's minute is shown.
            rowHolder.transform.Find("Subtimeoff").gameObject.SetActive(false);
            rowHolder.transform.Find("Subtimeon").gameObject.SetActive(false);
            for (int i = 0; i < subsToDraw; i++)
            {
                if (players[playerID].sub[i].playeroffid == playerID)
                {
                    rowHolder.transform.Find("Subtimeoff").GetComponentInChildren<Text>().text = players[playerID].sub[i].time.ToString();
                    rowHolder.transform.Find("Subtimeoff").gameObject.SetActive(true);
                }
                else
                {
                    rowHolder.transform.Find("Subtimeon").GetComponentInChildren<Text>().text = players[playerID].sub[i].time.ToString();
                    rowHolder.transform.Find("Subtimeon").gameObject.SetActive(true);
                }
            }
            // Rows are re-enabled on every draw, because nothing here hides a row whose player is
            // missing.
            rowHolder.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys every child of the side's Firstteamtable, including the Playerrow objects that
    /// DrawLineup finds by name. DrawLineup therefore cannot run on that panel after this.
    /// </summary>
    private void ClearLineup(GameObject team)
    {
        foreach (Transform child in team.transform.Find("Firstteamtable"))
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    private void DrawMatchFacts(Fixture fixture)
    {
        // The stored language uses an underscore, such as "fr_FR", while CultureInfo expects
        // "fr-FR". "en-EN" is not a known culture name, so it is mapped to "en-GB" before the
        // culture is created.
        var lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (lang == "en-EN")
        {
            lang = "en-GB";
        }

        // Header flags and names come from clubid[0] for the home side and clubid[1] for the away
        // side. The scores come from score[0] and score[1] in the same order.
        topPanel.transform.Find("HomeTeamImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[0]));
        topPanel.transform.Find("AwayTeamImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[1]));
        topPanel.transform.Find("HomeTeam/teamname").GetComponent<Text>().text = InternationalClub.GetName(fixture.clubid[0]);
        topPanel.transform.Find("AwayTeam/teamname").GetComponent<Text>().text = InternationalClub.GetName(fixture.clubid[1]);
        topPanel.transform.Find("ScorePanel/hometeamscore").GetComponent<Text>().text = fixture.score[0].ToString();
        topPanel.transform.Find("ScorePanel/awayteamscore").GetComponent<Text>().text = fixture.score[1].ToString();

        GameObject competition = MatchStats.transform.Find("Competition").gameObject;
        competition.transform.Find("Comp").GetComponent<Text>().text = Helpers.getCompetitionName(fixture.competitiontype, fixture.competitionid, fixture.countryid);
        // The format gives the abbreviated weekday, the two-digit day, the abbreviated month and
        // the four-digit year, with the weekday and month names taken from the culture built
        // above.
        competition.transform.Find("Date").GetComponent<Text>().text = fixture.Time.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(lang));
        competition.transform.Find("Stadium").GetComponent<Text>().text = StadiumData.GetName(fixture.stadiumid);

        // Both branches hide the aggregate label, so it stays hidden for every competition type.
        if (fixture.competitiontype == (int)CompetitionType.Cup)
        {
            topPanel.transform.Find("ScorePanel/agg").gameObject.SetActive(false);
        }
        else 
        {
            topPanel.transform.Find("ScorePanel/agg").gameObject.SetActive(false);
        }

        // Penalties are shown only while the competition as a whole is in its cup stage and either
        // side scored in a shootout. For example, pen {4, 3} displays "(4 - 3)", and pen {0, 0}
        // hides the marker.
        if (InternationalGame.Instance.Competition.Status == InternationalCompStatus.CupStage && (fixture.pen[0] > 0 || fixture.pen[1] > 0))
        {
            topPanel.transform.Find("ScorePanel/pen").gameObject.SetActive(true);
            topPanel.transform.Find("ScorePanel/pen/penscore").GetComponent<Text>().text = "(" + fixture.pen[0] + " - " + fixture.pen[1] + ")";
        }
        else
        {
            topPanel.transform.Find("ScorePanel/pen").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Finds the man of the match's side by checking whether the id is a key in homePlayers, and
    /// takes his rating and counts from that side's dictionary. The id must be in one of the two
    /// dictionaries, or the away lookup throws. The goalkeeper card or the outfield card is shown,
    /// chosen by the player's position.
    /// </summary>
    private void DrawManOfMatch(Fixture fixture)
    {
        int playerID = fixture.manofmatch;
        GameObject outfield;
        bool isKeeper = Player.GetPosition(playerID) == (int)Position.Goalkeeper;
        MatchReportTeam manOfMatchTeam = homePlayers.ContainsKey(playerID) ? MatchReportTeam.Home : MatchReportTeam.Away;
        MatchReportPlayer manOfMatchPlayer = (manOfMatchTeam == MatchReportTeam.Home) ? homePlayers[playerID] : awayPlayers[playerID];

        if (isKeeper)
        {
            outfield = MatchStats.transform.Find("goalkeepermanofthematch").gameObject;
            outfield = MatchStats.transform.Find("Manofthematch/Panel").gameObject;
            MatchStats.transform.Find("goalkeepermanofthematch").gameObject.SetActive(true);
            MatchStats.transform.Find("Manofthematch").gameObject.SetActive(false);
        }
        else
        {
            outfield = MatchStats.transform.Find("Manofthematch").gameObject;
            MatchStats.transform.Find("goalkeepermanofthematch").gameObject.SetActive(false);
            MatchStats.transform.Find("Manofthematch").gameObject.SetActive(true);
        }

        
        // Both cards get the name, rating and click handler whatever the position, so the card
        // that is active always has current data.
        GameObject motm = MatchStats.transform.Find("Manofthematch").gameObject;
        GameObject motmgk = MatchStats.transform.Find("goalkeepermanofthematch").gameObject;
        motm.transform.Find("Playernamemotm").GetComponent<Text>().text = Player.GetName(playerID, false);
        motm.transform.Find("ratingnumber").GetComponent<Text>().text = manOfMatchPlayer.performance.ToString();

        motmgk.transform.Find("Playernamemotm").GetComponent<Text>().text = Player.GetName(playerID, false);
        motmgk.transform.Find("ratingnumber").GetComponent<Text>().text = manOfMatchPlayer.performance.ToString();

        // The cards are reused between reports, so the old listener is removed before each add.
        // Otherwise one click would open several player pages.
        motm.transform.Find("Playernamemotm").GetComponent<Button>().onClick.RemoveAllListeners();
        motm.transform.Find("Playernamemotm").GetComponent<Button>().onClick.AddListener(() =>
        {
            UI.GetInstance().ShowPlayerPageInt(playerID);
        });

        motmgk.transform.Find("Playernamemotm").GetComponent<Button>().onClick.RemoveAllListeners();
        motmgk.transform.Find("Playernamemotm").GetComponent<Button>().onClick.AddListener(() =>
        {
            UI.GetInstance().ShowPlayerPageInt(playerID);
        });

        // An empty photo file name skips the download, so the image keeps whatever sprite it
        // already had.
        string photoFileName = InternationalGame.Instance.g_PlayerData[playerID].PhotoFileName;

        if (photoFileName.Length == 0)
        {
        }
        else
        {
            // LoadImage runs as a coroutine on this component. It fetches the photo through the
            // shared player image cache into the outfield card's image, and stops if this screen
            // is deactivated before it finishes.
            StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(photoFileName), photoFileName, motm.transform.Find("MomImagePanel/motmplayerimage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.players.example/images/player/"));
        }

        string photoFileNameMOM = InternationalGame.Instance.g_PlayerData[playerID].PhotoFileName;
        // The goalkeeper card's image gets its own load, but only when the man of the match is a
        // keeper.
        if (isKeeper)
        {
            if (photoFileNameMOM.Length == 0)
            {
            }
            else
            {
                StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(photoFileName), photoFileName, motmgk.transform.Find("MomImagePanel/motmplayerimage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.players.example/images/player/"));
            }
        }

        // A keeper's "goals" figure is the goals his side conceded, which is the other side's
        // score. After a 2-1 home win, a home keeper shows 1 and an away keeper shows 2.
        if (isKeeper)
        {
            if (manOfMatchTeam == MatchReportTeam.Home)
            {
                motmgk.transform.Find("numberofgoals").GetComponent<Text>().text = fixture.score[1].ToString();
            }
            else
            {
                motmgk.transform.Find("numberofgoals").GetComponent<Text>().text = fixture.score[0].ToString();
            }
        }
        else
        {
            // Outfield players show their own goal and assist counts, which FillFixtureData
            // collected from the fixture's goal and assist lists.
            motm.transform.Find("numberofgoals").GetComponent<Text>().text = manOfMatchPlayer.goals.Count.ToString();
            motm.transform.Find("numberofassists").GetComponent<Text>().text = manOfMatchPlayer.assists.Count.ToString();
        }
    }

    /// <summary>
    /// Draws four two-sided bars: possession, shots, shots on target and corners. It also draws the
    /// card badges for each side and the attendance. All bars share the width of the possession bar
    /// and are coloured from the home side's home kit and the away side's home or away kit.
    /// </summary>
    private void DrawMatchStats(Fixture fixture)
    {
        GameObject matchStatContents = MatchStats.transform.Find("MatchFactscontents").gameObject;
        GameObject competition = MatchStats.transform.Find("Competition").gameObject;

        matchStatContents.transform.Find("Panel/Manofthematchtitle").GetComponent<Text>().text = Translation.GetText("match-stats");
        competition.transform.Find("Panel/Title").GetComponent<Text>().text = Translation.GetText("match-details");

        InternationalClub ClubHome = InternationalGame.Instance.g_InternationalTeamData[fixture.clubid[0]];
        InternationalClub ClubAway = InternationalGame.Instance.g_InternationalTeamData[fixture.clubid[1]];

        // The kit helper gets the home side's home colours and both sets of the away side's
        // colours. Only homeColour1 and awayColour1 are read back for the bars.
        FixtureKitHelper kitHelper = new FixtureKitHelper();
        kitHelper.SetFixtureKits(
            ClubHome.HomeColour1,
            ClubHome.HomeColour2,
            ClubAway.HomeColour1,
            ClubAway.HomeColour2,
            ClubAway.AwayColour1,
            ClubAway.AwayColour2
        );

        // The bar size is read from the laid-out RectTransform, so the halves computed below are
        // in the same units as the prefab's bar.
        var actualBarLength = matchStatContents.transform.Find("Possession/PercentageBar").GetComponent<RectTransform>().rect.width;
        var barHeight = matchStatContents.transform.Find("Possession/PercentageBar").GetComponent<RectTransform>().rect.height;

        float homeStat;
        float awayStat;
        float homeBarLength;
        float awayBarLength;
        float totalBarLength;
        // Gives a small share a visible minimum of 80 units. The shortfall is taken from the other
        // half, so the two halves still add up to the full bar. Example with a 400-unit bar and
        // possession of 15 to 85: 60 and 340 become 80 and 320.
        int minBarWidth = 80;

        homeBarLength = fixture.possession[0] / 100f * actualBarLength;
        awayBarLength = fixture.possession[1] / 100f * actualBarLength;

        // Because this is an else-if, only one side is ever raised. If the bar is narrower than
        // 160 units and both halves fall below 80, only the home half is corrected.
        if (homeBarLength < minBarWidth)
        {
            awayBarLength -= (minBarWidth - homeBarLength);
            homeBarLength = minBarWidth;
        }
        else if (awayBarLength < minBarWidth)
        {
            homeBarLength -= (minBarWidth - awayBarLength);
            awayBarLength = minBarWidth;
        }

        matchStatContents.transform.Find("Possession/PercentageBar/Home").GetComponent<Image>().color = kitHelper.homeColour1;
        matchStatContents.transform.Find("Possession/PercentageBar/Away").GetComponent<Image>().color = kitHelper.awayColour1;

        matchStatContents.transform.Find("Possession/PercentageBar/Home").GetComponent<RectTransform>().sizeDelta = new Vector2(homeBarLength, barHeight);
        matchStatContents.transform.Find("Possession/HomeText").GetComponent<Text>().text = fixture.possession[0] + "%";
        matchStatContents.transform.Find("Possession/PercentageBar/Away").GetComponent<RectTransform>().sizeDelta = new Vector2(awayBarLength, barHeight);
        matchStatContents.transform.Find("Possession/AwayText").GetComponent<Text>().text = fixture.possession[1] + "%";


        // These two arrays line up by index with the objects array: shots, shots on target and
        // corners.
        int[] homestats = new int[] { fixture.shotsongoal[0], fixture.shotsontarget[0], fixture.corners[0] };
        int[] awaystats = new int[] { fixture.shotsongoal[1], fixture.shotsontarget[1], fixture.corners[1] };
        Transform[] objects = new Transform[] { matchStatContents.transform.Find("shots"),
            matchStatContents.transform.Find("Shotsontarget"),
            matchStatContents.transform.Find("Corners")
            };


        // Each stat gets a share of the bar in proportion to the two sides' values. With a
        // 400-unit bar, shots of 6 and 2 give 300 and 100, and both stay above 80. Corners of 1
        // and 9 give 40 and 360, which become 80 and 320.
        for (int i = 0; i < homestats.Length; i++)
        {
            homeStat = homestats[i];
            awayStat = awaystats[i];
            totalBarLength = homeStat + awayStat;

            // When both values are 0, the share would be 0/0 in float. The bar is split evenly
            // instead.
            if (totalBarLength > 0)
            {
                homeBarLength = homeStat / totalBarLength * actualBarLength;
                awayBarLength = awayStat / totalBarLength * actualBarLength;

                if (homeBarLength < minBarWidth)
                {
                    awayBarLength -= (minBarWidth - homeBarLength);
                    homeBarLength = minBarWidth;
                }
                else if (awayBarLength < minBarWidth)
                {
                    homeBarLength -= (minBarWidth - awayBarLength);
                    awayBarLength = minBarWidth;
                }

            }
            else
            {
                homeBarLength = actualBarLength / 2;
                awayBarLength = actualBarLength / 2;
            }


            objects[i].Find("PercentageBar/Home").GetComponent<Image>().color = kitHelper.homeColour1;
            objects[i].Find("PercentageBar/Away").GetComponent<Image>().color = kitHelper.awayColour1;

            objects[i].Find("PercentageBar/Home").GetComponent<RectTransform>().sizeDelta = new Vector2(homeBarLength, barHeight);
            // homeStat is a float holding a whole number, so ToString prints it without decimals,
            // for example "6".
            objects[i].Find("HomeText").GetComponent<Text>().text = homeStat.ToString();
            objects[i].Find("PercentageBar/Away").GetComponent<RectTransform>().sizeDelta = new Vector2(awayBarLength, barHeight);
            objects[i].Find("AwayText").GetComponent<Text>().text = awayStat.ToString();
        }

        int homeTeamYellowCards = 0;
        int awayTeamYellowCards = 0;
        int homeTeamRedCards = 0;
        int awayTeamRedCards = 0;


        // Cards are counted per side by whether the player is a key in homePlayers. Any id not
        // found there counts as away.
        for (int row = 0; row < fixture.yellow.Count; row++)
        {
            if (homePlayers.ContainsKey((fixture.yellow[row].playerid)))
            {
                homeTeamYellowCards += 1;
            }
            else
            {
                awayTeamYellowCards += 1;
            }
        }

        for (int row = 0; row < fixture.red.Count; row++)
        {
            if (homePlayers.ContainsKey((fixture.red[row].playerid)))
            {
                homeTeamRedCards += 1;
            }
            else
            {
                awayTeamRedCards += 1;
            }
        }

        // A side's card badge is shown with its count only when the count is positive, and hidden
        // otherwise.
        if (homeTeamYellowCards > 0)
        {
            matchStatContents.transform.Find("hometeamyellowcards").gameObject.SetActive(true);
            matchStatContents.transform.Find("hometeamyellowcards").GetComponentInChildren<Text>().text = homeTeamYellowCards.ToString();
        }
        else
        {
            matchStatContents.transform.Find("hometeamyellowcards").gameObject.SetActive(false);
        }
        if (awayTeamYellowCards > 0)
        {
            matchStatContents.transform.Find("awayteamyellowcards").gameObject.SetActive(true);
            matchStatContents.transform.Find("awayteamyellowcards").GetComponentInChildren<Text>().text = awayTeamYellowCards.ToString();
        }
        else
        {
            matchStatContents.transform.Find("awayteamyellowcards").gameObject.SetActive(false);
        }

        if (homeTeamRedCards > 0)
        {
            matchStatContents.transform.Find("hometeamredcards").gameObject.SetActive(true);
            matchStatContents.transform.Find("hometeamredcards").GetComponentInChildren<Text>().text = homeTeamRedCards.ToString();
        }
        else
        {
            matchStatContents.transform.Find("hometeamredcards").gameObject.SetActive(false);
        }

        if (awayTeamRedCards > 0)
        {
            matchStatContents.transform.Find("awayteamredcards").gameObject.SetActive(true);
            matchStatContents.transform.Find("awayteamredcards").GetComponentInChildren<Text>().text = awayTeamRedCards.ToString();
        }
        else
        {
            matchStatContents.transform.Find("awayteamredcards").gameObject.SetActive(false);
        }

        GameObject Infomation = MatchStats.transform.Find("MatchFactscontents").gameObject;
        // Writes the stadium name again into the same Text that DrawMatchFacts already filled.
        competition.transform.Find("Stadium").GetComponent<Text>().text = StadiumData.GetName(fixture.stadiumid);
        // The pattern inserts group separators from the current culture. In an English culture,
        // 45210 becomes "45,210", and 0 prints as "0" because of the final 0 in the pattern.
        Infomation.transform.Find("Attendance").GetComponent<Text>().text = string.Format("{0:#,###0}", fixture.attendance); 

    }


    /// <summary>
    /// Places one clickable marker per goal, injury, card or substitution on the home or away lane
    /// of the timeline, at an x position proportional to the minute. It also sets the kick-off,
    /// half-time and full-time labels, and moves the half-time and extra-time labels when the match
    /// ran to 120 minutes.
    /// </summary>
    private IEnumerator DrawTimeline(Fixture fixture)
    {
        // Waits for the end of the frame so that layout has given the lanes their real widths
        // before positions are computed from them.
        yield return new WaitForEndOfFrame();
        GameObject homeTeamEvents = timelineContainer.transform.Find("Timeline/HomeTeamEvents").gameObject;
        GameObject awayTeamEvents = timelineContainer.transform.Find("Timeline/AwayTeamEvents").gameObject;
        GameObject HomeHelperIncident = homeTeamEvents.transform.Find("HelperIncedent").gameObject;
        GameObject AwayHelperIncident = awayTeamEvents.transform.Find("HelperIncedent").gameObject;
        // The screen is reused from match to match, so the markers of the last report drawn are
        // removed first; the templates stay.
        foreach (GameObject lane in new GameObject[] { homeTeamEvents, awayTeamEvents })
        {
            // Instantiate names each copy "HelperIncedent(Clone)", so only the earlier markers
            // match and the template itself is kept. Destroy is deferred until the end of the
            // frame, so removing children while this loop walks them does not disturb it.
            foreach (Transform marker in lane.transform)
            {
                if (marker.name == "HelperIncedent(Clone)")
                {
                    Destroy(marker.gameObject);
                }
            }
        }
        // Kick-off, half time and full time labels
        timelineContainer.transform.Find("Timeline/KO").GetComponent<Text>().text = Game.instance.IsChinaBuild ? Translation.GetText("mrbar-ko") : Translation.GetText("kick-off-abbr");
        timelineContainer.transform.Find("Timeline/HT").GetComponent<Text>().text = Game.instance.IsChinaBuild ? Translation.GetText("mrbar-ht") : Translation.GetText("half-time-abbr");
        timelineContainer.transform.Find("Timeline/FT").GetComponent<Text>().text = Game.instance.IsChinaBuild ? Translation.GetText("mrbar-ft") : Translation.GetText("full-time-abbr");

        bool currentEvent = true;
        bool isExtraTime = false;
        float matchLength = 90;
        // Only competition type 6 is checked for extra time. If any event there is after minute
        // 90, the timeline scale becomes 120 minutes instead of 90.
        if (fixture.competitiontype == 6)
        {
            for (int row = 0; row < matchEvents.Count; row++)
            {
                int time = matchEvents[row][0];
                if (time > 90)
                {
                    isExtraTime = true;
                    break;
                }
            }
        }
        if (isExtraTime)
        {
            matchLength = 120;
        }

        // Events arrive in the order FillFixtureData sorted them. Assists reach the default branch
        // and are skipped, so the timeline has markers for goals, injuries, cards and
        // substitutions only.
        for (int row = 0; row < matchEvents.Count; row++)
        {
            int time = matchEvents[row][0];
            int eventType = matchEvents[row][1];
            int arrayPosition = matchEvents[row][2];
            bool isHome = false;

            int playerID = 0;
            switch (eventType)
            {
                case 0:
                    playerID = fixture.goal[arrayPosition].playerid;
                    break;
                case 2:
                    playerID = fixture.injury[arrayPosition].playerid;
                    break;
                case 3:
                    playerID = fixture.yellow[arrayPosition].playerid;
                    break;
                case 4:
                    playerID = fixture.red[arrayPosition].playerid;
                    break;
                case 5:
                    // A substitution's marker, side and name come from the player who came on.
                    playerID = fixture.sub[arrayPosition].playeronid;
                    break;
                default:
                    continue;
            }

            // The lane is chosen by whether the player is a key in homePlayers. Any other id goes
            // on the away lane.
            MatchReportTeam homeAway = homePlayers.ContainsKey(playerID) ? MatchReportTeam.Home : MatchReportTeam.Away;
            isHome = (homeAway == 0) ? true : false;

            GameObject matchEventHelpers = isHome ? HomeHelperIncident : AwayHelperIncident;
            GameObject matchevent = isHome ? homeTeamEvents : awayTeamEvents;
            GameObject matchEventTemp;
            // Each branch clones the lane's hidden HelperIncedent template into that lane and sets
            // the icon. Goals and the default share the goal icon.
            switch (eventType)
            {
                case 0:
                case 1:
                default:
                    matchEventTemp = Instantiate(matchEventHelpers, matchevent.transform);
                    matchEventTemp.transform.GetComponent<UnityEngine.UI.Image>().sprite = goalIcon;
                    break;
                case 2:
                    matchEventTemp = Instantiate(matchEventHelpers, matchevent.transform);
                    matchEventTemp.transform.GetComponent<UnityEngine.UI.Image>().sprite = injuryIcon;
                    break;
                case 3:
                    matchEventTemp = Instantiate(matchEventHelpers, matchevent.transform);
                    matchEventTemp.transform.GetComponent<UnityEngine.UI.Image>().sprite = yellowCardIcon;
                    break;
                case 4:
                    matchEventTemp = Instantiate(matchEventHelpers, matchevent.transform);
                    matchEventTemp.transform.GetComponent<UnityEngine.UI.Image>().sprite = redCardIcon;

                    break;
                case 5:
                    matchEventTemp = Instantiate(matchEventHelpers, matchevent.transform);
                    matchEventTemp.transform.GetComponent<UnityEngine.UI.Image>().sprite = subIcon;
                    break;

            }
            matchEventTemp.transform.Find("IncedentTime").GetComponent<Text>().text = time.ToString();
            matchEventTemp.SetActive(true);

            float timelineWidth = matchevent.GetComponent<RectTransform>().rect.width;
            Vector3 testcall = matchEventTemp.GetComponent<RectTransform>().localPosition;
            // Lane x is measured from its centre, so minute 0 sits at minus half the width.
            // Example with a 600-unit lane on the 90-minute scale: minute 30 is 600/90*30-300 =
            // -100, minute 45 is at 0 and minute 90 is at +300. Only x changes, and y and z are
            // kept from the template.
            float posX = (timelineWidth / matchLength) * time - timelineWidth / 2;
            matchEventTemp.GetComponent<RectTransform>().localPosition = new Vector3(posX, testcall.y, testcall.z);

            GameObject eventDetails = matchEventTemp.transform.Find("EventDetail").gameObject;
            eventDetails.transform.Find("NAME").GetComponent<Text>().text = Player.GetName(playerID, false);
            // A click closes every other open popup, empties the list, toggles its own popup and
            // records it if it is now open. Leaving eventDetails itself out of the loop keeps the
            // toggle from seeing a popup that was just hidden.
            matchEventTemp.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                foreach (GameObject player in activePlayers)
                {
                    if (player != eventDetails)
                    {
                        player.SetActive(false);
                    }
                }
                activePlayers.Clear();
                eventDetails.gameObject.SetActive(!eventDetails.activeSelf); // toggle
                if (eventDetails.activeSelf)
                {
                    activePlayers.Add(eventDetails);
                }
            });
            // On desktop, hovering shows the popup and leaving hides it. Each new clone gets its
            // own EventTrigger component to hold the two entries.
            if (Game.isDesktop)
            {
                EventTrigger.Entry eventTriggerEntryEnter = new EventTrigger.Entry();
                eventTriggerEntryEnter.eventID = EventTriggerType.PointerEnter;
                eventTriggerEntryEnter.callback.AddListener((eventData) => { eventDetails.gameObject.SetActive(true); });
                EventTrigger.Entry eventTriggerEntryExit = new EventTrigger.Entry();
                eventTriggerEntryExit.eventID = EventTriggerType.PointerExit;
                eventTriggerEntryExit.callback.AddListener((eventData) => { eventDetails.gameObject.SetActive(false); });
                Button tempButton = matchEventTemp.transform.GetComponent<Button>();
                EventTrigger eventTrigger = matchEventTemp.AddComponent<EventTrigger>();
                eventTrigger.triggers.Add(eventTriggerEntryEnter);
                eventTrigger.triggers.Add(eventTriggerEntryExit);
            }
            // On other platforms, each marker adds a listener to all three tab buttons and an
            // EventTrigger component to each of them. A tab press or a pointer entering a tab then
            // hides this marker's popup.
            if (!Game.isDesktop)
            {
                GameObject homeTeamButton = HeaderTabs.transform.Find("HomeTeamTab").gameObject;
                GameObject awayTeamButton = HeaderTabs.transform.Find("AwayTeamTab").gameObject;
                GameObject matchStatsButton = HeaderTabs.transform.Find("MatchstatsTab").gameObject;

                HeaderTabs.transform.Find("HomeTeamTab").GetComponent<Button>().onClick.AddListener(() =>
                {
                    eventDetails.gameObject.SetActive(false);
                });
                HeaderTabs.transform.Find("AwayTeamTab").GetComponent<Button>().onClick.AddListener(() =>
                {
                    eventDetails.gameObject.SetActive(false);
                });
                HeaderTabs.transform.Find("MatchstatsTab").GetComponent<Button>().onClick.AddListener(() =>
                {
                    eventDetails.gameObject.SetActive(false);
                });

                EventTrigger.Entry eventTriggerEntryEnter = new EventTrigger.Entry();
                eventTriggerEntryEnter.eventID = EventTriggerType.PointerEnter;
                eventTriggerEntryEnter.callback.AddListener((eventData) => { eventDetails.gameObject.SetActive(false); });
                homeTeamButton.AddComponent<EventTrigger>().triggers.Add(eventTriggerEntryEnter);
                awayTeamButton.AddComponent<EventTrigger>().triggers.Add(eventTriggerEntryEnter);
                matchStatsButton.AddComponent<EventTrigger>().triggers.Add(eventTriggerEntryEnter);

            }
        }
            
        // With a 120-minute scale, the half-time label moves to minute 45 and the extra-time label
        // is placed at minute 90 and shown. Example with a 600-unit timeline: HT at 600/120*45-300
        // = -75, and ET at 600/120*90-300 = 150.
        if (isExtraTime)
        {
            GameObject ET = timelineContainer.transform.Find("Timeline/ET").gameObject;
            GameObject HT = timelineContainer.transform.Find("Timeline/HT").gameObject;
            float timelineWidth = timelineContainer.transform.Find("Timeline").GetComponent<RectTransform>().rect.width;
            Vector3 testcall2 = HT.GetComponent<RectTransform>().localPosition;
            float posX = (timelineWidth / matchLength) * 45 - timelineWidth / 2;
            HT.GetComponent<RectTransform>().localPosition = new Vector3(posX, testcall2.y, testcall2.z);
            testcall2 = ET.GetComponent<RectTransform>().localPosition;
            posX = (timelineWidth / matchLength) * 90 - timelineWidth / 2;
            ET.GetComponent<RectTransform>().localPosition = new Vector3(posX, testcall2.y, testcall2.z);
            ET.SetActive(true);
        }
        
        // The final yield lets the coroutine end one frame later, with no further work.
        yield return null;

    }


    /// <summary>
    /// Builds the list view of events as cloned rows under matchEventsContainer. It depends on the
    /// sort in FillFixtureData: at an equal minute an assist (type 1) comes before its goal (type
    /// 0). The assist row stores the assister's id and is skipped, and the following goal row shows
    /// that id as its second name. For example, {70, 1, 0} then {70, 0, 2} gives one goal row
    /// naming the scorer and the assister.
    /// </summary>
    private void DrawMatchEvents(Fixture fixture)
    {
        int playerID = 0;
        int playerOffID = 0;
        for (int row = 0; row < matchEvents.Count; row++)
        {
            int time = matchEvents[row][0];
            int eventType = matchEvents[row][1];
            int arrayPosition = matchEvents[row][2];
            bool isHome = false;

            switch (eventType)
            {
                case 0:
                    playerID = fixture.goal[arrayPosition].playerid;
                    break;
                // Records the assister for the next goal row and skips the rest of this iteration,
                // so no separate row is made for an assist.
                case 1:
                    playerOffID = fixture.assist[arrayPosition].playerid;
                    continue;
                case 2:
                    playerID = fixture.injury[arrayPosition].playerid;
                    break;
                case 3:
                    playerID = fixture.yellow[arrayPosition].playerid;
                    break;
                case 4:
                    playerID = fixture.red[arrayPosition].playerid;
                    break;
                case 5:
                    playerID = fixture.sub[arrayPosition].playeronid;
                    playerOffID = fixture.sub[arrayPosition].playeroffid;
                    break;
                default:
                    continue;
            }

            // As on the timeline, the side is chosen by whether the player is a key in
            // homePlayers, and any other id is treated as away.
            MatchReportTeam homeAway = homePlayers.ContainsKey(playerID) ? MatchReportTeam.Home : MatchReportTeam.Away;
            isHome = (homeAway == 0) ? true : false;

            GameObject matchEventTemp;
            switch (eventType)
            {
                case 0:
                case 1:
                default:
                    // Any non-zero playerOffID selects the two-name goal row, with that player
                    // beside the assist icon. Otherwise a plain one-name event row is used.
                    if (playerOffID > 0)
                    {
                        matchEventTemp = Instantiate((isHome) ? homeGoalRow : awayGoalRow, matchEventsContainer.transform);
                        matchEventTemp.transform.GetChild(0).Find("Image2").GetComponent<UnityEngine.UI.Image>().sprite = assistIcon;
                        matchEventTemp.transform.GetChild(0).Find("Player2").GetComponent<Text>().text = Player.GetName(playerOffID, false);
                    }
                    else
                    {
                        matchEventTemp = Instantiate((isHome) ? homeEventRow : awayEventRow, matchEventsContainer.transform);
                    }
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<UnityEngine.UI.Image>().sprite = goalIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerID, false);
                    break;
                case 2:
                    matchEventTemp = Instantiate((isHome) ? homeEventRow : awayEventRow, matchEventsContainer.transform);
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<UnityEngine.UI.Image>().sprite = injuryIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerID, false);
                    break;
                case 3:
                    matchEventTemp = Instantiate((isHome) ? homeEventRow : awayEventRow, matchEventsContainer.transform);
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<UnityEngine.UI.Image>().sprite = yellowCardIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerID, false);
                    break;
                case 4:
                    matchEventTemp = Instantiate((isHome) ? homeEventRow : awayEventRow, matchEventsContainer.transform);
                    matchEventTemp.transform.GetChild(0).Find("Image1").GetComponent<UnityEngine.UI.Image>().sprite = redCardIcon;
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerID, false);
                    break;
                case 5:
                    // Substitution rows show the player coming on first and the player going off
                    // second, both taken from the same sub record.
                    matchEventTemp = Instantiate((isHome) ? homeSubRow : awaySubRow, matchEventsContainer.transform);
                    matchEventTemp.transform.GetChild(0).Find("Player1").GetComponent<Text>().text = Player.GetName(playerID, false);
                    matchEventTemp.transform.GetChild(0).Find("Player2").GetComponent<Text>().text = Player.GetName(playerOffID, false);
                    break;
            }
            matchEventTemp.transform.GetChild(0).Find("Time").GetComponent<Text>().text = time.ToString();
            matchEventTemp.SetActive(true);
            // Clearing the id after each goal lets an assist name attach to only one goal row.
            if (eventType == 0) // reset goal assist
            {
                playerOffID = 0;
            }
        }
    }

    /// <summary>
    /// Shows the match facts block for the MatchStats tab and hides it for any other tab value.
    /// </summary>
    private void ShowTab(MatchReportTabs tab)
    {
        if (tab == MatchReportTabs.MatchStats)
        {
            MatchStats.transform.Find("MatchFactscontents").gameObject.SetActive(true);
        }
        else
        {
            MatchStats.transform.Find("MatchFactscontents").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the shared state from scratch on each call, so nothing from a report drawn earlier
    /// carries over. Every draw method that DrawMatchReport calls afterwards depends on what this
    /// method builds.
    /// </summary>
    private void FillFixtureData(Fixture fixture)
    {
        homePlayers = new Dictionary<int, MatchReportPlayer>();
        awayPlayers = new Dictionary<int, MatchReportPlayer>();

        homeFormations = new List<Formation>();
        awayFormations = new List<Formation>();

        matchEvents = new List<int[]>();


        homeClubID = fixture.clubid[0];
        awayClubID = fixture.clubid[1];


        // A formation whose clubid is not the home club's goes to the away list, whatever its club
        // id is.
        for (int i = 0; i < fixture.formation.Length; i++)
        {
            if (fixture.formation[i].clubid == homeClubID)
            {
                homeFormations.Add(fixture.formation[i]);
            }
            else
            {
                awayFormations.Add(fixture.formation[i]);
            }
        }

        // Loops over the length of tm1_playerid and indexes every tm2 array and every performance
        // and time array with the same row. All those arrays need at least that many entries. A
        // repeated id within one side overwrites the earlier entry.
        for (int row = 0; row < fixture.tm1_playerid.Length; row++)
        {
            int homePlayerID = fixture.tm1_playerid[row];
            int homePerformance = fixture.tm1_performance[row];
            int homeStarted = fixture.tm1_timestarted[row];
            int homeFinished = fixture.tm1_timefinished[row];

            int awayPlayerID = fixture.tm2_playerid[row];
            int awayPerformance = fixture.tm2_performance[row];
            int awayStarted = fixture.tm2_timestarted[row];
            int awayFinished = fixture.tm2_timefinished[row];

            homePlayers[homePlayerID] = new MatchReportPlayer
            {
                playerID = homePlayerID,
                performance = homePerformance,
                timeStarted = homeStarted,
                timeFinished = homeFinished
            };

            awayPlayers[awayPlayerID] = new MatchReportPlayer
            {
                playerID = awayPlayerID,
                performance = awayPerformance,
                timeStarted = awayStarted,
                timeFinished = awayFinished
            };
        }

        // Each goal becomes one event entry and is added to its scorer's record. A scorer who is
        // not home is looked up in awayPlayers, which throws if he is not there either. The
        // assist, injury, card and sub loops below follow the same pattern.
        for (int row = 0; row < fixture.goal.Count; row++)
        {
            matchEvents.Add(new[] { fixture.goal[row].time, (int)MatchEventType.Goal, row });

            int playerID = fixture.goal[row].playerid;

           

            if (homePlayers.ContainsKey(playerID))
            {
                homePlayers[playerID].goals.Add(fixture.goal[row]);
            }
            else
            {
                awayPlayers[playerID].goals.Add(fixture.goal[row]);
            }
        }
        for (int row = 0; row < fixture.assist.Count; row++)
        {
            matchEvents.Add(new[] { fixture.assist[row].time, (int)MatchEventType.Assist, row });

            int playerID = fixture.assist[row].playerid;
            if (homePlayers.ContainsKey(playerID))
            {
                homePlayers[playerID].assists.Add(fixture.assist[row]);
            }
            else
            {
                awayPlayers[playerID].assists.Add(fixture.assist[row]);
            }

        }
        for (int row = 0; row < fixture.injury.Count; row++)
        {
            matchEvents.Add(new[] { fixture.injury[row].time, (int)MatchEventType.Injury, row });

            int playerID = fixture.injury[row].playerid;
            if (homePlayers.ContainsKey(playerID))
            {
                homePlayers[playerID].injuries.Add(fixture.injury[row]);
            }
            else
            {
                awayPlayers[playerID].injuries.Add(fixture.injury[row]);
            }
        }
        for (int row = 0; row < fixture.yellow.Count; row++)
        {
            matchEvents.Add(new[] { fixture.yellow[row].time, (int)MatchEventType.YellowCard, row });

            int playerID = fixture.yellow[row].playerid;
            if (homePlayers.ContainsKey(playerID))
            {
                homePlayers[playerID].yellow.Add(fixture.yellow[row]);
            }
            else
            {
                awayPlayers[playerID].yellow.Add(fixture.yellow[row]);
            }
        }
        for (int row = 0; row < fixture.red.Count; row++)
        {
            matchEvents.Add(new[] { fixture.red[row].time, (int)MatchEventType.RedCard, row });

            int playerID = fixture.red[row].playerid;
            if (homePlayers.ContainsKey(playerID))
            {
                homePlayers[playerID].red.Add(fixture.red[row]);
            }
            else
            {
                awayPlayers[playerID].red.Add(fixture.red[row]);
            }
        }
        // A substitution record is added to both players, with the side decided by the player
        // coming on. The player going off must be in the same side's dictionary, or the lookup
        // throws.
        for (int row = 0; row < fixture.sub.Count; row++)
        {
            matchEvents.Add(new[] { fixture.sub[row].time, (int)MatchEventType.Sub, row });

            int playerID = fixture.sub[row].playeronid;
            int playerIDoff = fixture.sub[row].playeroffid;
            if (homePlayers.ContainsKey(playerID))
            {
                homePlayers[playerID].sub.Add(fixture.sub[row]);
                homePlayers[playerIDoff].sub.Add(fixture.sub[row]);
            }
            else
            {
                awayPlayers[playerID].sub.Add(fixture.sub[row]);
                awayPlayers[playerIDoff].sub.Add(fixture.sub[row]);
            }
        }

        // Sorts the events by minute from latest to earliest, and at an equal minute by higher
        // event type first. For minutes 12, 75 (goal) and 75 (sub), the order is 75 sub, 75 goal,
        // then 12. List.Sort is not stable, so entries with the same minute and type have no fixed
        // order.
        matchEvents.Sort(delegate (int[] a, int[] b)
        {
            if (b[0] < a[0])
            {
                return -1;
            }
            else if (b[0] > a[0])
            {
                return 1;
            }
            return b[1] - a[1];
        });

    }

    /// <summary>
    /// Activates the panel whose id matches and deactivates the other two. Any value other than 1,
    /// 2 or 3 hides all three panels.
    /// </summary>
    private void ShowMatchReportTab(int TabToShow)
    {
        MatchStats.SetActive(TabToShow == MATCH_STATS_TAB);
        awayTeamStats.SetActive(TabToShow == AWAY_STATS_TAB);
        homeTeamStats.SetActive(TabToShow == HOME_STATS_TAB);

    }

}
