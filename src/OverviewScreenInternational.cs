/*
 * Builds the international tournament overview screen. It shows the group table for the managed
 * club's group, the next fixture or a no-fixture notice, the inbox, and a top-three stats panel
 * with translated labels. DrawOverviewScreen is the entry point. It picks the screen object and
 * team id, then draws the table, the fixture, the inbox and the stats. DrawStatistics stores the
 * competition's groups in shared fields and rebuilds six per-player stat dictionaries.
 * DrawStatsData then ranks the dictionary chosen by currentStatView. The scroll buttons move
 * currentStatView through a fixed six-view ring and redraw only the stats panel.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.Events;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OverviewScreenInternational : MonoBehaviour
{
    /// <summary>
    /// Numeric values follow declaration order: GoalScorers 0, BestAVP 1, MostAssists 2, MostMoM 3,
    /// YC 4, RC 5, CleanSheets 6. CycleStatViews moves through a different order, and it never
    /// reaches CleanSheets.
    /// </summary>
    private enum StatsView { GoalScorers, BestAVP, MostAssists, MostMoM, YC, RC, CleanSheets };

    private GameObject overviewScreen;
    public int stadiumid;

    private int teamID;

    private InternationalInboxScreen inboxScreen;
    private static UI ui;
    private List<InterCupGroup> groups;
    private InternationalComp Comp;
    /// <summary>
    /// Every stat dictionary maps a player id to a four-item list: [stat value, appearances, club
    /// id stored as a float, sub appearances]. DrawStatsData sorts on index 0 and casts index 2
    /// back to int.
    /// </summary>
    private Dictionary<int, List<float>> goalScorers = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> avgPerform = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> assists = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> MoMList = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> YellowCards = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> RedCards = new Dictionary<int, List<float>>();
    /// <summary>
    /// Because the field is never set at startup, it holds the enum default, GoalScorers, so the
    /// first draw shows goal scorers. It keeps its value across redraws, so a later
    /// DrawOverviewScreen shows whichever view the user last cycled to.
    /// </summary>
    private StatsView currentStatView;
    private bool stateChange;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Caches the UI component and creates the inbox helper. DrawOverviewScreen calls inboxScreen,
    /// so Awake must run before any draw.
    /// </summary>
    void Awake()
    {
        ui = GameObject.Find("UI").GetComponent<UI>();
        inboxScreen = new InternationalInboxScreen();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitOverviewScreen()
    {
    }

    /// <summary>
    /// Draws the overview screen.
    /// </summary>
    /// <param name="teamid">Uses this instead of the usual way of selecting the club - by getting it from the db, doing this will set the overviewScreen to the 'unmanaged' overview screen</param>
    public void DrawOverviewScreen(int teamid = 0)
    {
        GameObject gameCanvas = UI.GetInstance().gameCanvas;

        // A teamid of 0 means "use the current user's managed club". Any other value is taken as
        // the team to show, and the unmanaged screen variant is used.
        teamID = teamid;

        if(teamID == 0)
        {
            overviewScreen = gameCanvas.transform.Find("OverviewScreen").gameObject;

            teamID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID; 
        }
        else
        {
            overviewScreen = gameCanvas.transform.Find("unmanagedOverviewScreen").gameObject; 
        }

        // The table, fixture and stats methods fill their own child objects.
        // TranslateOverviewScreen runs last, so its fixed labels are written after the draws
        // finish.
        DrawGroupTable();
        DrawNextFixture(overviewScreen);
        inboxScreen.DrawInboxScreen();
        DrawStatistics();

        TranslateOverviewScreen();

        //If is in desktop, show the backbtn button in top left
        if (Game.isDesktop)
        {
            // The back button is only switched on here. It is not switched off on other platforms.
            GameObject.Find("OverlayCanvas").transform.Find("SideBar/Menu/Panel/BackBtn").gameObject.SetActive(true);
        }
        else
        {
        }
    }

    /// <summary>
    /// Draws the stats page.
    /// </summary>
    private void DrawStatistics()
    {
        GameObject statsNode = UI.screens[202].transform.Find("LeftElements/Stats").gameObject;
        InternationalGame game = InternationalGame.Instance;
        // Comp and groups are shared fields. PopulatePlayerStatsData iterates groups, so both must
        // be assigned before InitialiseOnClicks and the populate and draw calls that follow.
        Comp = game.Competition;
        groups = Comp.groups;

        // Handlers are rewired on every draw. Because each button is cleared first, each button
        // ends up with a single handler however often the overview is redrawn.
        InitialiseOnClicks();

        PopulatePlayerStatsData();
        DrawStatsData(currentStatView); 
    }


    /// <summary>
    /// Initialises the on click events for the stats matches. Shouldn;t be called more than once.
    /// </summary>
    private void InitialiseOnClicks()
    {
        GameObject statsNode = UI.screens[202].transform.Find("LeftElements/Stats").gameObject;
        statsNode.transform.Find("LeftScroll").GetComponent<Button>().onClick.RemoveAllListeners();
        statsNode.transform.Find("RightScroll").GetComponent<Button>().onClick.RemoveAllListeners();

        // The left scroll cycles backwards and the right scroll cycles forwards. Both redraw only
        // the stats panel, not the rest of the screen.
        statsNode.transform.Find("LeftScroll").GetComponent<Button>().onClick.AddListener(() => { CycleStatViews(false); });
        statsNode.transform.Find("RightScroll").GetComponent<Button>().onClick.AddListener(() => { CycleStatViews(true); });

        statsNode.transform.Find("StatsHeader/TitleBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        // The title button opens the competitions screen on tab 3. The dropdown index is read from
        // currentStatView at click time, not when the listener is added. So after cycling to
        // assists, index 2 is passed.
        statsNode.transform.Find("StatsHeader/TitleBtn").GetComponent<Button>().onClick.AddListener(() => 
        {
            UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Comps, new CompetitionScreenInternationalScreenStackOpts()
            {
                tabIndex = 3,
                dropDownIndex = (int) currentStatView  //this is the same value as the competitionScreenInternational italss Statscontroller enum, 
            }); 
        }); //cup overall tab
    }

    /// <summary>
    /// Shows the next statistics
    /// </summary>
    /// <param name="cycleRight">If set to <c>true</c> cycle right.</param>
    private void CycleStatViews(bool cycleRight)
    {
        // Forward order is GoalScorers → MostAssists → BestAVP → MostMoM → RC → YC and back to
        // GoalScorers. Backward order is the reverse. For example, left from GoalScorers goes to
        // YC. The panel is redrawn with the new view before currentStatView is updated.
        switch (currentStatView)
        {
            case StatsView.GoalScorers:
                if (cycleRight)
                {
                    DrawStatsData(StatsView.MostAssists);
                    currentStatView = StatsView.MostAssists;
                }
                else
                {
                    DrawStatsData(StatsView.YC);
                    currentStatView = StatsView.YC;
                }
                break;
            case StatsView.MostAssists:
                if (cycleRight)
                {
                    DrawStatsData(StatsView.BestAVP);
                    currentStatView = StatsView.BestAVP;
                }
                else
                {
                    DrawStatsData(StatsView.GoalScorers);
                    currentStatView = StatsView.GoalScorers;
                }
                break;
            case StatsView.BestAVP:
                if (cycleRight)
                {
                    DrawStatsData(StatsView.MostMoM);
                    currentStatView = StatsView.MostMoM;
                }
                else
                {
                    DrawStatsData(StatsView.MostAssists);
                    currentStatView = StatsView.MostAssists;
                }
                break;
            case StatsView.MostMoM:
                if (cycleRight)
                {
                    DrawStatsData(StatsView.RC);
                    currentStatView = StatsView.RC;
                }
                else
                {
                    DrawStatsData(StatsView.BestAVP);
                    currentStatView = StatsView.BestAVP;
                }
                break;
            case StatsView.RC:
                if (cycleRight)
                {
                    DrawStatsData(StatsView.YC);
                    currentStatView = StatsView.YC;
                }
                else
                {
                    DrawStatsData(StatsView.MostMoM);
                    currentStatView = StatsView.MostMoM;
                }
                break;
            case StatsView.YC:
                if (cycleRight)
                {
                    DrawStatsData(StatsView.GoalScorers);
                    currentStatView = StatsView.GoalScorers;
                }
                else
                {
                    DrawStatsData(StatsView.RC);
                    currentStatView = StatsView.RC;
                }
                break;
        }
    }

    /// <summary>
    /// Forms dictionary based on the group clubs. Key is playerid and list is stats
    /// </summary>
    /// <returns>The player stats data.</returns>
    private void PopulatePlayerStatsData()
    {
        // goalScorers gets a fresh dictionary while the other five are cleared in place. Either
        // way, each rebuild starts from empty, so stats from an earlier draw never stay behind.
        goalScorers = new Dictionary<int, List<float>>();

        avgPerform.Clear();
        assists.Clear();
        MoMList.Clear();
        YellowCards.Clear();
        RedCards.Clear();
        // Only clubs listed in the groups are read. For each of the group's numclubs table slots,
        // clubix gives an index into clubid, which is used to find that club's players.
        foreach (InterCupGroup group in groups)
        {
            for (int x = 0; x < group.numclubs; x++)
            {
                int ix = group.clubix[x];
                int clubId = group.clubid[ix];
                List<int> players = InternationalClub.GetPlayers(clubId);
                foreach (int playerId in players)
                {
                    // A player's international stats for this club come back as a dictionary of
                    // entries. The inner loop reads them one by one. For each stat, only the first
                    // qualifying entry per player is kept, so later entries never replace it.
                    Dictionary<float, PlayerStats> lst = InternationalPlayer.GetInternationalStats(playerId, clubId);
                    for (int s = 0; s < lst.Count; s++)
                    {
                        // Most lists need a non-zero value. Average performance needs AvP above 4
                        // and at least three total appearances. For example, AvP 6.5 with 2 starts
                        // and 1 sub appearance qualifies, but the same AvP with 2 starts alone
                        // does not.
                        PlayerStats stats = lst[s];
                        //goal scorers
                        if (stats.GS != 0 && !goalScorers.ContainsKey(playerId))//we dont overwrite, a player can have two entries
                            goalScorers.Add(playerId, new List<float> { stats.GS, stats.App, clubId, stats.SubApp });
                        //avg perf
                        if (stats.AvP > 4f && stats.App + stats.SubApp >= 3 && !avgPerform.ContainsKey(playerId))//we dont overwrite, a player can have two entries
                            avgPerform.Add(playerId, new List<float> { stats.AvP, stats.App, clubId, stats.SubApp });
                        //Assists
                        if (stats.Ass != 0 && !assists.ContainsKey(playerId))//we dont overwrite, a player can have two entries
                            assists.Add(playerId, new List<float> { stats.Ass, stats.App, clubId, stats.SubApp });
                        //MoM
                        if (stats.MoM != 0 && !MoMList.ContainsKey(playerId))//we dont overwrite, a player can have two entries
                            MoMList.Add(playerId, new List<float> { stats.MoM, stats.App, clubId, stats.SubApp });
                        //Yellow Cards
                        if (stats.YC != 0 && !YellowCards.ContainsKey(playerId))//we dont overwrite, a player can have two entries
                            YellowCards.Add(playerId, new List<float> { stats.YC, stats.App, clubId, stats.SubApp });
                        //Red Cards
                        if (stats.RC != 0 && !RedCards.ContainsKey(playerId))//we dont overwrite, a player can have two entries
                            RedCards.Add(playerId, new List<float> { stats.RC, stats.App, clubId, stats.SubApp });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stats the data.
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="stats">Stats.</param>
    private Dictionary<int, List<float>> getData(StatsView stats)
    {
        // Besides returning the chosen dictionary, this sets the stats header title to match that
        // view. It returns the live field, not a copy, so callers work on the current contents.
        GameObject statsNode = UI.screens[202].transform.Find("LeftElements/Stats").gameObject;
        GameObject headerNode = statsNode.transform.Find("StatsHeader").gameObject;

        string titleBtnPath = "TitleBtn/Text";

        switch (stats)
        {
            case StatsView.GoalScorers:
                headerNode.transform.Find(titleBtnPath).GetComponent<Text>().text = Translation.GetText("stats-page-goalscorers");
                return goalScorers;
            case StatsView.MostAssists:
                headerNode.transform.Find(titleBtnPath).GetComponent<Text>().text = Translation.GetText("stats-page-assisters");
                return assists;
            case StatsView.BestAVP:
                headerNode.transform.Find(titleBtnPath).GetComponent<Text>().text = Translation.GetText("stats-page-avp");
                return avgPerform;
            case StatsView.MostMoM:
                headerNode.transform.Find(titleBtnPath).GetComponent<Text>().text = Translation.GetText("stats-page-mom");
                return MoMList;
            case StatsView.YC:
                headerNode.transform.Find(titleBtnPath).GetComponent<Text>().text = Translation.GetText("stats-page-yc");
                return YellowCards;
            case StatsView.RC:
                headerNode.transform.Find(titleBtnPath).GetComponent<Text>().text = Translation.GetText("stats-page-rc");
                return RedCards;
            // CleanSheets has no dictionary and falls through to null.
            default:
                return null;
        }
    }

    private void DrawStatsData(StatsView stats)
    {
        GameObject statsNode = UI.screens[202].transform.Find("LeftElements/Stats").gameObject;
        InternationalGame game = InternationalGame.Instance;
        Comp = game.Competition;

        GameObject headerNode = statsNode.transform.Find("StatsHeader").gameObject;
        GameObject contNode = statsNode.transform.Find("Container").gameObject;
        string titleBtnPath = "TitleBtn/Text"; 
        // The tournament title set here is replaced straight away by getData's view-specific
        // title, so the header ends up showing the stat name.
        headerNode.transform.Find(titleBtnPath).GetComponent<Text>().text = Translation.GetText("stats-page-tournament-title");

        int panelCount = contNode.transform.childCount; // the number of panels
        // The pairs are copied into a list so they can be sorted without touching the dictionary.
        List<KeyValuePair<int, List<float>>> topThree = getData(stats).ToList();

        // Sorts on the stat value in descending order. Ties compare as equal, and List.Sort is not
        // stable, so tied players may appear in any order.
        topThree.Sort(delegate (KeyValuePair<int, List<float>> x, KeyValuePair<int, List<float>> y) {
            if (x.Value[0] < y.Value[0]) return 1;
            if (x.Value[0] > y.Value[0]) return -1;
            return 0;
        });

        int i = 0;

        // i is the number of filled slots, capped at 3. Five entries give 3, two entries give 2,
        // and none gives 0.
        if (topThree.Count < 3)
            i = topThree.Count;
        else
            i = 3;

        if (i > 0)
        {
            int j = 1;
            // Sorted entry pId fills the panel named Player(pId+1), so the highest value goes into
            // Player1.
            for (int pId = 0; pId < i; pId++)
            {
                int playerID = topThree[pId].Key;
                float value = topThree[pId].Value[0];
                // The club id comes from the list's third item, stored as a float, and is cast
                // back to int. It is used for the country label and its click handler.
                int clubID = (int)topThree[pId].Value[2];

                string player = "Player" + j.ToString();

                GameObject tmp = contNode.transform.Find(player).gameObject;

                GameObject PlayerName = tmp.transform.Find("Player Name").gameObject;
                GameObject team = tmp.transform.Find("Country").gameObject;
                GameObject total = tmp.transform.Find("Total").gameObject;

                PlayerName.GetComponent<Button>().onClick.RemoveAllListeners();
                // playerID and clubID are declared inside the loop, so each listener captures its
                // own row's ids rather than the last row's.
                PlayerName.GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().ShowPlayerPageInt(playerID); });
                team.GetComponent<Button>().onClick.RemoveAllListeners();
                team.GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(clubID); });

                PlayerName.GetComponent<Text>().text = Player.GetName(playerID);
                team.GetComponent<Text>().text = InternationalClub.GetName(clubID);
                // Average performance is shown with two decimals. For example, 7.456 shows as
                // 7.46. Counts use the plain float text, so 3 shows as "3".
                if (stats == StatsView.BestAVP)
                    total.GetComponent<Text>().text = value.ToString("n2");
                else
                    total.GetComponent<Text>().text = value.ToString();

                string photoFileName = Game.instance.g_PlayerData[playerID].PhotoFileName;
                // An empty photo file name loads the default image. Otherwise the photo is loaded
                // by a coroutine on this component, using the game's image cache.
                if (photoFileName.Length == 0) //No imgproxy support yet
                {
                    Game.instance.LoadDefaultImage(photoFileName, tmp.transform.Find("PlayerImageBox/Player Image").GetComponent<Image>());
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(photoFileName), photoFileName, tmp.transform.Find("PlayerImageBox/Player Image").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", @"https://cdn.soccerwiki.org/images/player/"));
                }
                j++;
            }
        }

        // Unfilled slots are blanked from Player3 downwards until slot i+1 is reached. With one
        // entry, Player3 and then Player2 get "not-applicable", and Player1 keeps the entry.
        if (i < 3)
        {
            int j = 3;
            for (int a = 3; a > i; a--)
            {
                string player = "Player" + j.ToString();
                GameObject tmp = contNode.transform.Find(player).gameObject;

                GameObject PlayerName = tmp.transform.Find("Player Name").gameObject;
                GameObject team = tmp.transform.Find("Country").gameObject;
                GameObject total = tmp.transform.Find("Total").gameObject;

                if (!Game.isDesktop)
                {
                    UnityEngine.UI.Image PlayerImage = tmp.transform.Find("PlayerImageBox/Player Image").GetComponent<UnityEngine.UI.Image>();
                }
                    
                PlayerName.GetComponent<Text>().text = Translation.GetText("not-applicable");
                team.GetComponent<Text>().text = Translation.GetText("not-applicable");
                total.GetComponent<Text>().text = Translation.GetText("not-applicable");
                if (!Game.isDesktop)
                {
                    // The placeholder image is reset only off desktop. On desktop, an empty slot
                    // keeps the image it last showed.
                    Game.instance.LoadDefaultImage(string.Empty, tmp.transform.Find("PlayerImageBox/Player Image").GetComponent<Image>());
                }
                    
                j--;
            }
        }
    }


    private void DrawGroupTable()
    {
        // The table always uses the group that contains ManagedClub[0]'s club id, whatever teamID
        // was chosen. FirstOrDefault gives null if no group contains that club.
        GameObject leftElementsNode = UI.screens[202].transform.Find("LeftElements/GroupTableContainer/GroupTable").gameObject;

        //find user's group
        InterCupGroup group = InternationalGame.Instance.Competition.groups.FirstOrDefault(i => i.clubid.Contains(InternationalGame.Instance.ManagedClub[0].ClubID));

        // Clicking the table header opens the competitions screen with no stack options.
        leftElementsNode.transform.Find("InternationalTableHeader").GetComponent<Button>().onClick.RemoveAllListeners();
        leftElementsNode.transform.Find("InternationalTableHeader").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Comps); });

        int j = 0;
        int position = 1;

        // clubix gives the display order, so the rows are filled top to bottom in that order. Each
        // value indexes the per-club arrays: clubid, gamespld, gameswon, gamesdrawn, goalsfor and
        // goalsagainst.
        foreach (int clubIndex in group.clubix)
        {
            // Each row's listener captures its own clubID, so each row opens its own club screen.
            int clubID = group.clubid[clubIndex];

            leftElementsNode.transform.Find("InternationalTableRow" + j).GetComponent<Button>().onClick.RemoveAllListeners();
            leftElementsNode.transform.Find("InternationalTableRow" + j).GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(clubID); });

            leftElementsNode.transform.Find("InternationalTableRow" + j + "/TeamName").GetComponent<Text>().text = CountryData.GetName(clubID);
            leftElementsNode.transform.Find("InternationalTableRow" + j + "/logo").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(clubID));

            int gamesplayed = 0, goaldifference = 0, points = 0, won =0, drawn =0;

            // Before any group game is played the stat arrays are empty, and every row shows 0
            // played, 0 difference and 0 points.
            if (group.gamespld.Count > 0)
            {
                gamesplayed = group.gamespld[clubIndex];
                won = group.gameswon[clubIndex];
                drawn = group.gamesdrawn[clubIndex];
                goaldifference = group.goalsfor[clubIndex] - group.goalsagainst[clubIndex];
                // A win is worth three points and a draw one. For example, 2 wins and 1 draw give
                // 7. Goal difference is goals for minus goals against, so 5 for and 2 against
                // gives 3.
                points = (won * 3) + drawn;
            }

            // Position is the row number counted from 1. It follows clubix order and is not worked
            // out from points here.
            leftElementsNode.transform.Find("InternationalTableRow" + j + "/position").GetComponent<Text>().text = position.ToString();
            leftElementsNode.transform.Find("InternationalTableRow" + j + "/games-played").GetComponent<Text>().text = gamesplayed.ToString();
            leftElementsNode.transform.Find("InternationalTableRow" + j + "/goal-difference").GetComponent<Text>().text = goaldifference.ToString();
            leftElementsNode.transform.Find("InternationalTableRow" + j + "/points").GetComponent<Text>().text = points.ToString();
            position++;
            j++;

        }
    }

    private void TranslateOverviewScreen()
    {
        // The screen is looked up through UI.screens[202] by hierarchy paths, not through the
        // overviewScreen field.
        GameObject table = UI.screens[202].transform.Find("LeftElements/GroupTableContainer/GroupTable").gameObject;
        GameObject nextFix = UI.screens[202].transform.Find("LeftElements/NextFixtureContainer/NextFixture").gameObject;
        GameObject inbox = UI.screens[202].transform.Find("OverviewInbox/Inbox").gameObject;

        nextFix.transform.Find("NextFixtureTitle/Text").GetComponent<Text>().text = Translation.GetText("next-fixture");
        nextFix.transform.Find("KickOff").GetComponent<Text>().text = Translation.GetText("csum-ko"); 
        nextFix.transform.Find("Competition").GetComponent<Text>().text = Translation.GetText("world-cup-name");
        inbox.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("inbox");
        table.transform.Find("InternationalTableHeader/TeamName").GetComponent<Text>().text = Translation.GetText("team");
        table.transform.Find("InternationalTableHeader/games-played").GetComponent<Text>().text = Translation.GetText("p");
        table.transform.Find("InternationalTableHeader/goal-difference").GetComponent<Text>().text = Translation.GetText("gd");
        table.transform.Find("InternationalTableHeader/points").GetComponent<Text>().text = Translation.GetText("pts");
    }

    //Next Fixture
    private void DrawNextFixture(GameObject overviewScreen)
    {
        // The fixture is always looked up for ManagedClub[0]. A null result means there is no next
        // fixture and selects the no-fixture branch below.
        int clubid = InternationalGame.Instance.ManagedClub[0].ClubID;
        NextFixtureInfo fixture = InternationalGame.Instance.GetNextFixture(clubid);
        GameObject nextFixture = overviewScreen.transform.Find("LeftElements/NextFixtureContainer/NextFixture").gameObject;

        Text Location = nextFixture.transform.Find("Location").GetComponent<Text>();
        Text Competition = nextFixture.transform.Find("Competition").GetComponent<Text>();
        Text Date = nextFixture.transform.Find("Date").GetComponent<Text>();
        Text KickOff = nextFixture.transform.Find("KickOff/Value").GetComponent<Text>();
        Text HomeTeam = nextFixture.transform.Find("HomeTeam").GetComponent<Text>();
        Text AwayTeam = nextFixture.transform.Find("AwayTeam").GetComponent<Text>();
        Image HomeTeamImg = nextFixture.transform.Find("HomeTeamImg").GetComponent<Image>();
        Image AwayTeamImg = nextFixture.transform.Find("AwayTeamImg").GetComponent<Image>();
        Text NoFixture = nextFixture.transform.Find("NoFixtures").GetComponent<Text>();
        Text cupRound = nextFixture.transform.Find("CompStage").GetComponent<Text>();
        Button NextFixtureScreenBtn = nextFixture.transform.Find("NextFixtureTitle").GetComponent<Button>();

        // All click handlers are cleared before being re-added, so repeated draws don't stack
        // them. The team handlers read fixture.fixture when clicked, not now.
        NextFixtureScreenBtn.onClick.RemoveAllListeners();
        NextFixtureScreenBtn.onClick.AddListener(() => { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Schedule); });

        //Set the culture so dates are correct
        string culture = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        // PrefLang is turned from underscore to hyphen form to make a culture name. For example,
        // "fr_FR" becomes "fr-FR". "en-EN" is mapped to "en-GB" so CultureInfo gets a culture it
        // recognises.
        if (culture == "en-EN") culture = "en-GB";

        HomeTeam.GetComponent<Button>().onClick.RemoveAllListeners();
        HomeTeam.GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(fixture.fixture.clubid[0]); });
        AwayTeam.GetComponent<Button>().onClick.RemoveAllListeners();
        AwayTeam.GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(fixture.fixture.clubid[1]); });

        HomeTeamImg.GetComponent<Button>().onClick.RemoveAllListeners();
        HomeTeamImg.GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(fixture.fixture.clubid[0]); });
        AwayTeamImg.GetComponent<Button>().onClick.RemoveAllListeners();
        AwayTeamImg.GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(fixture.fixture.clubid[1]); });

        // Both branches set the visibility of every fixture widget, so whatever an earlier draw
        // showed or hid is fully reset.
        if (fixture != null)
        {
            Date.gameObject.SetActive(true);
            Location.gameObject.SetActive(true);
            HomeTeamImg.gameObject.SetActive(true);
            AwayTeamImg.gameObject.SetActive(true);
            HomeTeam.gameObject.SetActive(true);
            AwayTeam.gameObject.SetActive(true);
            KickOff.gameObject.SetActive(true);
            Competition.gameObject.SetActive(true);
            nextFixture.transform.Find("KickOff").gameObject.SetActive(true);

            NoFixture.gameObject.SetActive(false);
            cupRound.gameObject.SetActive(true);

            int opponentClubID = 0;
            int userClubID = InternationalGame.Instance.GetCurrentUserClubID();

            if (fixture.fixture.clubid[0] == userClubID) { opponentClubID = fixture.fixture.clubid[1]; }
            else { opponentClubID = fixture.fixture.clubid[0]; }

            // For a non-league fixture, the round label shows the club's group name during the
            // group stage, or the current cup round if the club is still in the cup. Otherwise the
            // label keeps its old text. A league-type fixture is shown as a friendly and hides the
            // competition name.
            if (fixture.fixture.competitiontype != (int)CompetitionType.LEAGUE)
            {
                if (InternationalGame.Instance.Competition.Status == InternationalCompStatus.GroupStage)
                {
                    // First throws if no group contains clubid. Because the status is GroupStage,
                    // the club is expected to be in a group.
                    string groupName = InternationalGame.Instance.Competition.groups.First(i => i.clubid.Contains(clubid)).groupName;
                    cupRound.text = groupName;
                }
                else if (InternationalGame.Instance.Competition.cup.InCup.Contains(clubid))
                {
                    cupRound.text = Helpers.GetInternationalCupRoundText(InternationalGame.Instance.Competition.cup.CurrentRound);
                }
            }
            else
            {
                cupRound.text = Translation.GetText("friendly");
                Competition.gameObject.SetActive(false);
            }

            HomeTeamImg.sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.fixture.clubid[0]));
            AwayTeamImg.sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.fixture.clubid[1]));
            HomeTeam.text = InternationalClub.GetName(fixture.fixture.clubid[0]);
            AwayTeam.text = InternationalClub.GetName(fixture.fixture.clubid[1]);

            int compId = fixture.fixture.competitiontype;

            // The date and kick-off time use the preference culture, so day and month names are
            // localised. For example, "ddd dd MMM yyyy" gives a day name, day, month name and
            // year. "HH:mm" gives a 24-hour time.
            Date.text = fixture.date.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(culture));

            KickOff.text = fixture.date.ToString("HH:mm", CultureInfo.CreateSpecificCulture(culture));

            Location.text = StadiumData.GetName(fixture.fixture.stadiumid);

            Competition.text = Helpers.getCompetitionName(fixture.fixture.competitiontype, fixture.fixture.competitionid, fixture.fixture.countryid); //World Cup Group Stage
        }
        else
        {
            //check we are in cup stage or groups
            bool awaitingGroupDraw = false;

            // With no fixture, the status decides between "waiting-for-draw" and "knocked-out".
            // Any status outside the group and cup checks leaves awaitingGroupDraw false, so
            // "knocked-out" is shown.
            InternationalCompStatus status = InternationalGame.Instance.Competition.Status;

            if (status == InternationalCompStatus.GroupStage
                || status == InternationalCompStatus.GroupStageComplete)
            {
                // The clubs in the first two table places (clubix) of each group are the ones
                // waiting for the draw; every other club is knocked out.
                awaitingGroupDraw = InternationalGame.Instance.Competition.groups.Any(i => i.clubix.Take(2).Any(ix => i.clubid[ix] == clubid));
            }
            else if (status == InternationalCompStatus.CupStage
                    || status == InternationalCompStatus.AwaitingCupDraw)
            {
                // In the cup stages, a club still listed in the cup is waiting for the next draw.
                // A club not listed has been knocked out.
                awaitingGroupDraw = InternationalGame.Instance.Competition.cup.InCup.Contains(clubid);
            }


            // The notice replaces the fixture details. Every detail widget, including the round
            // label, is hidden below.
            NoFixture.gameObject.SetActive(true);
            if (awaitingGroupDraw) { NoFixture.GetComponent<Text>().text = Translation.GetText("waiting-for-draw"); }
            else { NoFixture.GetComponent<Text>().text = Translation.GetText("knocked-out"); }

            Date.gameObject.SetActive(false);
            Location.gameObject.SetActive(false);
            HomeTeamImg.gameObject.SetActive(false);
            AwayTeamImg.gameObject.SetActive(false);
            HomeTeam.gameObject.SetActive(false);
            AwayTeam.gameObject.SetActive(false);
            KickOff.gameObject.SetActive(false);
            Competition.gameObject.SetActive(false);
            nextFixture.transform.Find("KickOff").gameObject.SetActive(false);
            cupRound.gameObject.SetActive(false);

        }
    }
}
