/*
 * Builds and refreshes a Unity screen for a group-then-knockout international tournament: group
 * tables, per-turn group results, upcoming fixtures, seven player-stat leaderboards and a knockout
 * bracket, each under its own tab of one prefab. drawCompScreen is the entry point. It rebuilds
 * the tab lookups, redraws every tab from InternationalGame.Instance.Competition and finally shows
 * the requested tab. The methods share the tab dictionaries, the cached group list and the
 * Results-tab template objects, so the init methods must run before any draw method. Lists are
 * rebuilt by destroying earlier clones and cloning hidden template children again, while fixed
 * slots such as group table rows and bracket matches are overwritten in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MonoBehaviour on the competition screen root. Its gameObject becomes CompScreen, and every UI
/// lookup is a Transform.Find path relative to it. Find returns null for a missing path, so
/// renaming a child in the prefab makes the matching .gameObject or GetComponent call throw a
/// NullReferenceException.
/// </summary>
public class CompetitionScreenInternational : MonoBehaviour
{
#region private members 	
    /// <summary>
    /// The order matters: the int values 0-4 double as the tabIndex parameter of drawCompScreen,
    /// where 3 is Stats and 4 is Knockout.
    /// </summary>
    enum CompTabs
    {
        Tables,
        Results,
        Fixtures,
        Stats,
        Knockout,
    }
    /// <summary>
    /// Values 0-6 are the dropDownIndex accepted by drawCompScreen; each maps to one container
    /// under the Stats tab in SwitchStatsViews.
    /// </summary>
    enum StatsViews
    {
        Goals,
        AvgPerform,
        Assists,
        MoM,
        Yellows,
        Reds,
        CleanSheets,
    }
    /// <summary>
    /// Cached from Comp.groups by drawGroupStages. The tables, results, fixtures, paging and stats
    /// code all read this list, and the paging code treats groups[0] as the reference for turn
    /// counts.
    /// </summary>
    private List<InterCupGroup> groups = null;
    /// <summary>
    /// Both dictionaries are replaced on each drawCompScreen call by resetTabObjects, so after
    /// initTabButtons and initTabContents they hold exactly one entry per CompTabs value.
    /// </summary>
    private Dictionary<CompTabs, GameObject> tabContents = new Dictionary<CompTabs, GameObject>();  // main tab content , "Tables", "Results", "stats"
    private Dictionary<CompTabs, GameObject> tabButtons = new Dictionary<CompTabs, GameObject>();   // main tab link (to content)

    private GameObject gameCanvas;
    /// <summary>
    /// The component's own GameObject, set at the start of drawCompScreen; every tab root is found
    /// beneath it.
    /// </summary>
    private GameObject CompScreen = null;
    /// <summary>
    /// GroupStageContent under the Tables tab. Group table panels are cloned into it from
    /// groupHelper, and removeOldGroupStageRows keeps only child 0 here when clearing.
    /// </summary>
    private GameObject groupPanel = null;
    private GameObject groupHelper = null;
    /// <summary>
    /// Headings/Headers container holding the five tab buttons and the stats View button;
    /// switchTabs uses its TabsBlue component to highlight and unhighlight tabs.
    /// </summary>
    private GameObject NavBar = null;
   
    private int currentRound = 0;
    private int resultsRound = 0;
    /// <summary>
    /// Written by switchTabs and reset to Tables by initTabButtons, so on each redraw it is Tables
    /// until the requested tab is applied.
    /// </summary>
    private CompTabs currentTab = CompTabs.Tables;
    /// <summary>
    /// Tournament state read on every draw: its groups, its cup turns and its Status, which decides
    /// between the group layout and the knockout layout.
    /// </summary>
    private InternationalComp Comp = null;

    // For Results Tab
    GameObject contentPanel = null;
    /// <summary>
    /// Results-tab objects found by initResultsGameObjects. drawGroupResults and drawResultsRows
    /// clone GroupHeadingHelper and HelperRow into Results, and Header's CompName text is reused
    /// for the title.
    /// </summary>
    GameObject Header = null;
    GameObject Results = null;
    GameObject GroupHeadingHelper = null;
    GameObject HelperRow = null;

    /// <summary>
    /// Per-player leaderboards keyed by player ID and filled by populatePlayerStatsData. Each value
    /// list holds [stat, App, clubID, SubApp]; avgPerform stores the same layout as floats, and
    /// cleanSheetsArray lists stop at [stat, App, clubID].
    /// </summary>
    private Dictionary<int, List<int>> goalScorers = new Dictionary<int, List<int>>();          // len is number of players who gamespld > 0
    private Dictionary<int, List<float>> avgPerform = new Dictionary<int, List<float>>();
    private Dictionary<int, List<int>> assists = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> MoMList = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> YellowCards = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> RedCards = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> cleanSheetsArray = new Dictionary<int, List<int>>();

    /// <summary>
    /// View button in the nav bar and the dropdown it opens. switchTabs shows the button only on
    /// the Stats tab; the dropdown sits under Headings on non-desktop builds and directly under the
    /// screen on desktop.
    /// </summary>
    UnityEngine.UI.Button statsViewsBtn = null;
    GameObject statsViewsContent = null;
#endregion
    /// <summary>
    /// Single-argument overload; it forwards to the two-argument version with dropDownIndex 0, the
    /// Goals view.
    /// </summary>
    public void drawCompScreen(int tabIndex = (int)CompTabs.Tables)
    {
        drawCompScreen(tabIndex, 0);
    }

    /// <summary>
    /// Rebuilds the whole screen and opens a tab. tabIndex is a CompTabs value, and dropDownIndex
    /// is a StatsViews value used only when tabIndex is 3 (Stats). The init calls must run in this
    /// order: initTabButtons sets NavBar and statsViewsBtn, which the switchTabs call inside
    /// initTabContents needs, and initResultsGameObjects needs the filled tabContents.
    /// </summary>
    public void drawCompScreen(int tabIndex = (int)CompTabs.Tables, int dropDownIndex = 0)
    {
        InternationalGame screenRoot = InternationalGame.Instance;

        // init CompScreen gameobjects
        gameCanvas = UI.GetInstance().gameCanvas;
        CompScreen = gameObject;
        // Fresh dictionaries are needed because initTabButtons and initTabContents use
        // Dictionary.Add, which throws on a duplicate key when the screen is redrawn.
        resetTabObjects();
        initTabButtons();
        initTabContents();
        initResultsGameObjects();
        
        // Group table panels are cloned from the GroupHelper child of this content object and
        // placed back under it.
        groupPanel = tabContents[CompTabs.Tables].transform.Find("GroupPanel/ScrollView/GroupStageContent").gameObject;
        groupHelper = groupPanel.transform.Find("GroupHelper").gameObject;
        // Comp must be set before drawGroupStages and DrawKnockoutFixtures, which read its groups,
        // Status and cup turns.
        Comp = screenRoot.Competition;

        // The same translated competition name is written to the Tables header here and to the
        // Results and Fixtures headers in drawGroupStages.
        tabContents[CompTabs.Tables].transform.Find("CompHeadings/CompName").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("world-cup-name");
        CompScreen.transform.Find("NotStarted").gameObject.SetActive(false);
        drawGroupStages();

        // The bracket is drawn for every status; the status check inside decides between real
        // fixtures and the group-placing placeholder labels.
        DrawKnockoutFixtures();

        // These three statuses swap the Fixtures tab button for the Knockout one and redirect a
        // request for the default tab 0 (Tables) to 4 (Knockout). For example, drawCompScreen(0)
        // during CupStage opens Knockout, while drawCompScreen(1) still opens Results.
        if (Comp.Status == InternationalCompStatus.CupStage || Comp.Status == InternationalCompStatus.AwaitingCupDraw || Comp.Status == InternationalCompStatus.GroupStageComplete)
        {
            tabButtons[CompTabs.Knockout].SetActive(true);
            tabButtons[CompTabs.Fixtures].SetActive(false);
         
            DrawKnockoutFixtures();

            if (tabIndex == 0)
                tabIndex = 4;
        }

        // Player stats data
        populatePlayerStatsData();
        // The leaderboards must be filled first: each Draw*Data method below only reads the
        // dictionaries built by populatePlayerStatsData.
        DrawGoalScorersData();
        DrawAvgPerformanceData();
        DrawAssistsData();
        DrawMoMData();
        DrawYellowCardData();
        DrawRedCardData();
        DrawCleanSheetsData();
        // Applied last so that the requested tab replaces the Tables default set during
        // initTabContents.
        switchTabs((CompTabs)tabIndex);

        // Only the Stats tab has sub-views. For tab 3 the chosen StatsViews container is activated
        // and the dropdown is closed.
        if (tabIndex == 3)
        {
            switchDropdown((StatsViews)dropDownIndex);
        }
    }

    /// <summary>
    /// Caches the Results tab's scroll view, its header and the two templates (GroupHeading and
    /// HelperRow) that result rows are cloned from. These fields stay in use until the next
    /// drawCompScreen replaces them.
    /// </summary>
    private void initResultsGameObjects()
    {
        contentPanel = tabContents[CompTabs.Results].transform.Find("ResultsPanel/ScrollView").gameObject;
        Header = tabContents[CompTabs.Results].transform.Find("CompHeadings").gameObject;
        Results = contentPanel.transform.Find("ResultsContent/Fixtures").gameObject;
        GroupHeadingHelper = Results.transform.Find("GroupHeading").gameObject;
        HelperRow = Results.transform.Find("HelperRow").gameObject;
    }

    private void resetTabObjects()
    {
        tabContents = new Dictionary<CompTabs, GameObject>();
        tabButtons = new Dictionary<CompTabs, GameObject>();
    }


    /// <summary>
    /// Looks up the five tab buttons, translates their labels and the stats dropdown entries, and
    /// wires click handlers for the tabs, the View button and each dropdown entry.
    /// </summary>
    private void initTabButtons()
    {   
        NavBar = CompScreen.transform.Find("Headings/Headers").gameObject;
        tabButtons.Add( CompTabs.Tables,    NavBar.transform.Find("TablesTab").gameObject);
        tabButtons.Add( CompTabs.Results,   NavBar.transform.Find("ResultsTab").gameObject);
        tabButtons.Add( CompTabs.Fixtures,  NavBar.transform.Find("FixturesTab").gameObject);
        tabButtons.Add( CompTabs.Stats,     NavBar.transform.Find("StatsTab").gameObject);
        tabButtons.Add( CompTabs.Knockout,  NavBar.transform.Find("KnockoutTab").gameObject);

        NavBar.transform.Find("TablesTab/Text").GetComponent<Text>().text = Translation.GetText("tables");
        NavBar.transform.Find("ResultsTab/Text").GetComponent<Text>().text = Translation.GetText("results");
        NavBar.transform.Find("FixturesTab/Text").GetComponent<Text>().text = Translation.GetText("fixtures");
        NavBar.transform.Find("StatsTab/Text").GetComponent<Text>().text = Translation.GetText("stats");
        NavBar.transform.Find("KnockoutTab/Text").GetComponent<Text>().text = Translation.GetText("knockout");

        currentTab = CompTabs.Tables;

        // Each lambda captures its own tab, because a C# foreach variable is fresh on every
        // iteration, so each button switches to its own tab.
        foreach (CompTabs tab in Enum.GetValues(typeof(CompTabs)))
        {
            tabButtons[tab].GetComponent<Button>().onClick.AddListener
            (
                () =>
                {
                    switchTabs(tab);
                }
            ); 
        }

        statsViewsBtn = NavBar.transform.Find("StatsViewsBtn").GetComponent<UnityEngine.UI.Button>();

        // Non-desktop layouts keep the dropdown under Headings, while desktop layouts keep it at
        // the screen root.
        if(!Game.isDesktop)
        {
            statsViewsContent = CompScreen.transform.Find("Headings/StatsViewsContent").gameObject;
        }
        else
        {
            statsViewsContent = CompScreen.transform.Find("StatsViewsContent").gameObject;
        }

        statsViewsBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("view");
        statsViewsContent.transform.Find("Goals").GetComponent<Text>().text = Translation.GetText("csum-goal");
        statsViewsContent.transform.Find("AvgPerform").GetComponent<Text>().text = Translation.GetText("Squad-AvgPerformance");
        statsViewsContent.transform.Find("Assists").GetComponent<Text>().text = Translation.GetText("Squad-Assists");
        statsViewsContent.transform.Find("MoM").GetComponent<Text>().text = Translation.GetText("playerinfo-manofmatch");
        statsViewsContent.transform.Find("Yellow").GetComponent<Text>().text = Translation.GetText("playerinfo-yellowcard");
        statsViewsContent.transform.Find("Red").GetComponent<Text>().text = Translation.GetText("playerinfo-redcard");
        statsViewsContent.transform.Find("CleanSheets").GetComponent<Text>().text = Translation.GetText("player-clean-sheets");

        // Listeners are cleared before being added, so repeated drawCompScreen calls leave one
        // handler per dropdown button instead of stacking duplicates.
        statsViewsBtn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("Goals").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("AvgPerform").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("Assists").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("MoM").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("Yellow").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("Red").GetComponent<Button>().onClick.RemoveAllListeners();
        statsViewsContent.transform.Find("CleanSheets").GetComponent<Button>().onClick.RemoveAllListeners();

        // Passing null toggles the dropdown, so each click flips it between open and closed.
        statsViewsBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            ToggleStatsViewsContent(null);
        });

        // Each entry opens its container and then, through SwitchStatsViews, closes the dropdown
        // again.
        statsViewsContent.transform.Find("Goals").GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchStatsViews(StatsViews.Goals);
        });

        statsViewsContent.transform.Find("AvgPerform").GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchStatsViews(StatsViews.AvgPerform);
        });

        statsViewsContent.transform.Find("Assists").GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchStatsViews(StatsViews.Assists);
        });

        statsViewsContent.transform.Find("MoM").GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchStatsViews(StatsViews.MoM);
        });

        statsViewsContent.transform.Find("Yellow").GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchStatsViews(StatsViews.Yellows);
        });

        statsViewsContent.transform.Find("Red").GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchStatsViews(StatsViews.Reds);
        });

        statsViewsContent.transform.Find("CleanSheets").GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchStatsViews(StatsViews.CleanSheets);
        });
    }

    /// <summary>
    /// Maps each tab to its content root and starts on Tables. The switchTabs call relies on NavBar
    /// and statsViewsBtn from initTabButtons, so this method must run after it.
    /// </summary>
    private void initTabContents()
    {
        tabContents.Add(CompTabs.Tables,   CompScreen.transform.Find("GroupStages").gameObject);
        tabContents.Add(CompTabs.Results,     CompScreen.transform.Find("Results").gameObject);
        tabContents.Add(CompTabs.Fixtures,    CompScreen.transform.Find("Fixtures").gameObject);
        tabContents.Add(CompTabs.Stats,       CompScreen.transform.Find("StatsContainer").gameObject);
        tabContents.Add(CompTabs.Knockout,    CompScreen.transform.Find("Knockout").gameObject);
        
        switchTabs(CompTabs.Tables);
    }

    /// <summary>
    /// Thin wrapper that drawCompScreen uses to pick the initial stats view.
    /// </summary>
    private void switchDropdown(StatsViews selectedTab)
    {
        SwitchStatsViews(selectedTab);
    }
    
    /// <summary>
    /// Shows the selected tab's content and highlights its button, and hides and unhighlights every
    /// other tab present in tabContents. It also shows the View button only on Stats and always
    /// closes the stats dropdown, so switching tabs never leaves the dropdown open.
    /// </summary>
    private void switchTabs(CompTabs selectedTab)
    {
        foreach (CompTabs key in Enum.GetValues(typeof(CompTabs)))
        {
            if (selectedTab == key)
            {
                currentTab = key;
                // Highlight current tab label
                NavBar.GetComponent<TabsBlue>().SelectTab(tabButtons[key]);

                // Show content for current tab
                tabContents[key].SetActive(true);
            }
            else if(tabContents.ContainsKey(key))
            {
                NavBar.GetComponent<TabsBlue>().UnselectTab(tabButtons[key]);

                // Hide content for other tabs
                tabContents[key].SetActive(false);
            }
        }

        statsViewsBtn.gameObject.SetActive(selectedTab == CompTabs.Stats);
        ToggleStatsViewsContent(false);
    }
    
#region group tab methods
    /// <summary>
    /// Redraws the group tables and the Results and Fixtures tabs. Header belongs to the Results
    /// tab, so initResultsGameObjects must have run first. Old group panels are destroyed before
    /// groups is refreshed; Results then opens on the latest played turn and Fixtures on the first
    /// turn with an unplayed match.
    /// </summary>
    private void drawGroupStages()
    {
        CompScreen.transform.Find("NotStarted").gameObject.SetActive(false);
        CompScreen.transform.Find("GroupStages").gameObject.SetActive(true);

        Header.transform.Find("CompName").GetComponent<Text>().text = Translation.GetText("world-cup-name");
        GameObject fixturesHeader = tabContents[CompTabs.Fixtures].transform.Find("CompHeadings").gameObject;
        fixturesHeader.transform.Find("CompName").GetComponent<Text>().text = Translation.GetText("world-cup-name");

        removeOldGroupStageRows();

        // From here on, every group, paging and stats method reads this shared list.
        groups = Comp.groups;

        drawGroups();
        drawResults(getLatestResultsTurnIndex());
        drawFixtures(getNextFixtureTurnIndex()); 
    }

    /// <summary>
    /// Public paging target for the Results Next/Prev buttons. It clears earlier result clones,
    /// then draws the given turn for every group.
    /// </summary>
    public void drawResults(int turnIndex)
    {
        removeOldResultsRows();

        drawGroupResults(turnIndex);
    }

    /// <summary>
    /// Finds the newest played turn, using possession[0] of a turn's first fixture as the played
    /// marker (non-zero means played). Turns are checked from the last one down to index 1; if none
    /// matches, or there are no groups, the method returns 0. Example: with three turns where only
    /// turns 0 and 1 are played, turn 2 fails the check and 1 is returned.
    /// </summary>
    public int getLatestResultsTurnIndex()
    {
        bool hasGroups = groups.Count > 0;
        if (hasGroups) // use groups[0] because number of turns is the same for all groups
        {
            for (int i = groups[0].turn.Count-1; i > 0; i--) // reverse for loop to start at the end and work backwards
            {
                Turn turn = groups[0].turn[i];
                if(turn.Fixture[0].possession[0] != 0)
                {   
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first turn index containing any unplayed fixture (possession[0] == 0). It scans
    /// groups in list order and, inside each group, turns from 0 upward and every fixture of each
    /// turn. The first group with an unplayed match returns at once, so later groups only matter
    /// when every turn of the earlier groups is played. If everything is played, it returns 0.
    /// </summary>
    public int getNextFixtureTurnIndex()
    {   
        foreach (InterCupGroup group in groups)
        {
            for (int i = 0; i < group.turn.Count; i++)
            {
                Turn turn = group.turn[i];
                for(int k = 0; k < turn.NumFixtures; k++)
                {
                    if (turn.Fixture[k].possession[0] == 0)
                        return i;
                }   
            }
        }
        return 0;
    }

    /// <summary>
    /// Public paging target for the Fixtures Next/Prev buttons. The locals contentPanel and Results
    /// hide the Results-tab fields of the same names and point at the Fixtures tab, so those fields
    /// are left untouched.
    /// </summary>
    public void drawFixtures(int turnIndex) 
    {
        GameObject contentPanel = tabContents[CompTabs.Fixtures].transform.Find("FixturesPanel/ScrollView").gameObject;
        GameObject Results      = contentPanel.transform.Find("FixturesContent/Fixtures").gameObject;
        GameObject Heading      = Results.transform.Find("GroupHeading").gameObject;
        GameObject Helper       = Results.transform.Find("HelperRow").gameObject;

        // Earlier fixture clones are destroyed first; otherwise rows from two turns would be
        // listed together.
        removeOldFixtureRows();

        drawGroupFixtures(Helper, Results, Heading, turnIndex);      
    }

    /// <summary>
    /// Clones one table panel per group from groupHelper, in group order. Each panel gets the group
    /// letter and translated column headers, then its rows are filled by drawGroupTable.
    /// </summary>
    private void drawGroups()
    {
        int groupIndex = 0;
        foreach(InterCupGroup group in groups)
        {
            GameObject Parent = Instantiate(groupHelper);
            // localScale is copied after SetParent because the one-argument SetParent keeps world
            // scale, which can change the local scale under a scaled canvas.
            Parent.transform.SetParent(groupPanel.transform);
            Parent.transform.localScale = groupHelper.transform.localScale;
            Parent.SetActive(true);

            // The letter comes from the group's position in the list, not from a value stored on
            // the group.
            Parent.transform.Find("GroupHeader/GroupName").GetComponent<Text>().text = Translation.GetText("Group") + " " + Helpers.GetCupGroupLetter(groupIndex);

            // headers
            Parent.transform.Find("LeagueHeaders/Pos").GetComponent<Text>().text        =   Translation.GetText("Squad-Position");
            Parent.transform.Find("LeagueHeaders/TeamName").GetComponent<Text>().text   =   Translation.GetText("team");
            Parent.transform.Find("LeagueHeaders/Played").GetComponent<Text>().text     =   Translation.GetText("p");
            Parent.transform.Find("LeagueHeaders/Won").GetComponent<Text>().text        =   Translation.GetText("w");
            Parent.transform.Find("LeagueHeaders/Drawn").GetComponent<Text>().text      =   Translation.GetText("d");
            Parent.transform.Find("LeagueHeaders/Lost").GetComponent<Text>().text       =   Translation.GetText("l");
            Parent.transform.Find("LeagueHeaders/GoalDiff").GetComponent<Text>().text   =   Translation.GetText("gd");
            Parent.transform.Find("LeagueHeaders/Points").GetComponent<Text>().text     =   Translation.GetText("pts"); 
            Parent.transform.Find("LeagueHeaders/Form").GetComponent<Text>().text       =   Translation.GetText("Squad-Form"); 

            drawGroupTable(group, Parent);
            groupIndex++;
        }
    }

    /// <summary>
    /// Writes a group's standings into the panel's existing Row1, Row2, ... children. Rows are
    /// overwritten, not cloned, so a panel needs at least as many RowN children as the group has
    /// teams. group.clubix gives the display order as indexes into the group's per-club arrays.
    /// </summary>
    private void drawGroupTable(InterCupGroup group, GameObject Parent)
    {
        // add team names, position, form
        int rowID1 = 1;
        // rowID1 is the shown position and rowID2 selects the RowN child; both start at 1 and
        // advance together.
        int rowID2 = 1;
        foreach(int idx in group.clubix)
        {
            GameObject Row = Parent.transform.Find("Row" + rowID2).gameObject;
            int clubID = group.clubid[idx];

            // calc wins, losses and draws
            int won = 0;
            int drawn = 0;
            int lost = 0;
            int gamesPlayed = 0;
            
            int goalsDiff = 0;
            int pts = 0;

            // Before any game is recorded the gamespld list is empty and the row shows zeros. Lost
            // and points are derived: with 3 played, 1 won and 1 drawn, lost is 3-1-1 = 1 and
            // points are 1*3+1 = 4. Goal difference is goalsfor minus goalsagainst.
            if (group.gamespld.Count > 0)
            {
                gamesPlayed = group.gamespld[idx];
                won = group.gameswon[idx];
                drawn = group.gamesdrawn[idx];
                lost = gamesPlayed - won - drawn;
                goalsDiff = group.goalsfor[idx] - group.goalsagainst[idx];
                
                pts = won * 3 + drawn;
            }
            
            Row.transform.Find("Pos").GetComponent<Text>().text           = rowID1.ToString();
            Row.transform.Find("TeamName").GetComponent<Text>().text      = InternationalClub.GetName(clubID);
            // These rows are reused on every redraw, so old handlers are removed before the club
            // link is attached. clubID is a per-iteration local, so each row opens its own team.
            Row.transform.Find("TeamName").GetComponent<Button>().onClick.RemoveAllListeners();
            Row.transform.Find("TeamName").GetComponent<Button>().onClick.AddListener(() => 
            {
                UI.GetInstance().DrawClubScreenInternational(clubID);
            });
            Row.transform.Find("TeamImage").GetComponent<Button>().onClick.RemoveAllListeners();
            Row.transform.Find("TeamImage").GetComponent<Button>().onClick.AddListener(() => 
            {
                UI.GetInstance().DrawClubScreenInternational(clubID);
            });
            // The flag is looked up from the country code of the team ID, the same pattern every
            // row type on this screen uses.
            Row.transform.Find("TeamImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(clubID));
            Row.transform.Find("Played").GetComponent<Text>().text        = gamesPlayed.ToString();
            Row.transform.Find("Won").GetComponent<Text>().text           = won.ToString();
            Row.transform.Find("Drawn").GetComponent<Text>().text         = drawn.ToString();
            Row.transform.Find("Lost").GetComponent<Text>().text          = lost.ToString();
            Row.transform.Find("GoalDiff").GetComponent<Text>().text      = goalsDiff.ToString();
            Row.transform.Find("Points").GetComponent<Text>().text        = pts.ToString(); 
            // Form is a preformatted string per club, shown as it is.
            Row.transform.Find("Form").GetComponent<Text>().text          = group.form[idx]; 

            rowID1++;
            rowID2++;
        }
    }

    /// <summary>
    /// For each group whose first fixture in this turn has been played, adds a heading with the
    /// group letter and rows for that group's played fixtures. It then sets up the Next/Prev
    /// buttons and the empty-state panel. setHeader is reset at the top of every group, so each
    /// qualifying group gets exactly one heading.
    /// </summary>
    private void drawGroupResults(int turnIndex)
    {   
        int groupNum = 0;
        bool hasResults = false;
        bool setHeader = true;
        Header.transform.Find("CompName").GetComponent<Text>().text = Translation.GetText("world-cup-name");
       
        foreach (InterCupGroup group in groups)
        {   
            setHeader = true;
            var turn = group.turn[turnIndex];
            GameObject groupHeading = null;
            // A group is listed only when fixture 0 of the turn is played. If a group's first
            // match is unplayed, the group shows nothing for this turn even when later matches are
            // played.
            if (turn.Fixture[0].possession[0] != 0)
            {
                if(setHeader)
                {   
                    groupHeading= UnityEngine.Object.Instantiate(GroupHeadingHelper);
                    groupHeading.transform.SetParent(Results.transform);
                    // The heading copies HelperRow's scale; as in drawGroups, the scale is set
                    // after SetParent.
                    groupHeading.transform.localScale = HelperRow.transform.localScale;
                    groupHeading.SetActive(true);
                    groupHeading.name = "Group " + Helpers.GetCupGroupLetter(groupNum);
                    groupHeading.transform.Find("GroupName").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("cup-group-letter"), new Dictionary<string, string>
                    {
                        {"Letter", Helpers.GetCupGroupLetter(groupNum).ToString()}
                    });

                    setHeader = false;
                }
                // Rows are appended under Results right after the heading, so sibling order gives
                // one heading followed by its rows, group by group.
                drawResultsRows(turn, Results.transform);
                hasResults = true;
            }
            groupNum++;
        }
        UnityEngine.UI.Button nextBtn = tabContents[CompTabs.Results].transform.Find("CompHeadings/NextBtn").GetComponent<UnityEngine.UI.Button>();
        UnityEngine.UI.Button prevBtn = tabContents[CompTabs.Results].transform.Find("CompHeadings/PrevBtn").GetComponent<UnityEngine.UI.Button>();
        // The Fixtures tab's Next/Prev labels are also translated here, on every Results redraw.
        tabContents[CompTabs.Results].transform.Find("CompHeadings/NextBtn").GetComponentInChildren<UnityEngine.UI.Text>().text = Translation.GetText("next");
        tabContents[CompTabs.Results].transform.Find("CompHeadings/PrevBtn").GetComponentInChildren<UnityEngine.UI.Text>().text = Translation.GetText("previous");

        tabContents[CompTabs.Fixtures].transform.Find("CompHeadings/PrevBtn").GetComponentInChildren<UnityEngine.UI.Text>().text = Translation.GetText("previous");
        tabContents[CompTabs.Fixtures].transform.Find("CompHeadings/NextBtn").GetComponentInChildren<UnityEngine.UI.Text>().text = Translation.GetText("next");

        GameObject noResults = tabContents[CompTabs.Results].transform.Find("ResultsPanel/ScrollView/ResultsContent/NoResults").gameObject;

        noResults.transform.Find("Panel/Text").GetComponentInChildren<UnityEngine.UI.Text>().text = Translation.GetText("gn-No-Results"); 
        
        // With no played group in this turn, both paging buttons are disabled and the No Results
        // panel is shown. Otherwise paging is computed from turnIndex and the panel is hidden.
        if(!hasResults)
        {   
            noResults.SetActive(true);
            nextBtn.interactable = false;
            prevBtn.interactable = false;
        }
        else
        {
            initResultsNextPrevButtons(nextBtn, prevBtn, turnIndex);
            noResults.SetActive(false);
        }
    }   
    /// <summary>
    /// Maps a knockout round index to its translated name: 0 round of 16, 1 quarter-final, 2
    /// semi-final, 3 third place, 4 final. Any other value gives an empty string.
    /// </summary>
    private string getKnockoutResultsName(int roundToShow)
    {   
        string roundName = string.Empty;
        if (roundToShow == 0)
            roundName = Translation.GetText("round-of-16");
        else if (roundToShow == 1)
            roundName = Translation.GetText("quarter-final");
        else if (roundToShow == 2)
            roundName = Translation.GetText("semi-final");
        else if (roundToShow == 3)
            roundName = Translation.GetText("third");
        else if (roundToShow == 4)
            roundName = Translation.GetText("final");

        return roundName;
    }

    
	/// <summary>
	/// Fills the Fixtures tab for one turn. For each group with unplayed fixtures it clones a
	/// heading showing the group letter and the date or date range of those fixtures, then clones
	/// one row per unplayed fixture. Dates are formatted with a specific culture built from the
	/// saved language preference.
	/// </summary>
	private void drawGroupFixtures( GameObject helperRow, GameObject parent, GameObject groupHeadingHelper, int turnIndex)
	{
        int groupNum = 0;
        bool hasFixtures = false;
        // Any underscores in the saved language become hyphens to form a culture name for
        // CreateSpecificCulture, and en-EN is replaced with en-GB.
        string localCode = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
            if(localCode == "en-EN"){ localCode = "en-GB"; }
		
        foreach(var thisgroupGame in groups)
        {   
            var turn = thisgroupGame.turn[turnIndex];
            // Only fixtures whose possession[0] is 0, meaning not yet played, count toward the
            // heading's dates and the rows.
            var upcomingFixtures = new List<Fixture>();
            for(int i = 0; i < turn.NumFixtures; i++)
            {
                if (turn.Fixture[i].possession[0] == 0)
                    upcomingFixtures.Add(turn.Fixture[i]);
            }
            if (upcomingFixtures.Count > 0)
            {   
                GameObject groupHeading= UnityEngine.Object.Instantiate(groupHeadingHelper);
                groupHeading.transform.SetParent(parent.transform);
                groupHeading.transform.localScale = helperRow.transform.localScale;
                groupHeading.SetActive(true);
                groupHeading.name = "Group " + Helpers.GetCupGroupLetter(groupNum);
                groupHeading.transform.Find("GroupName").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("cup-group-letter"), new Dictionary<string, string>
                {
                    {"Letter", Helpers.GetCupGroupLetter(groupNum).ToString()}
                });
                
                // The heading's date depends on the number of unplayed fixtures. One fixture shows
                // its full date. Two fixtures show one full date if both fall on the same day,
                // otherwise a range from the first to the second in list order. Three or more show
                // the earliest to the latest. The short 'ddd d' form drops month and year from the
                // start of a range.
                switch (upcomingFixtures.Count)
                {
                    case 1:
                        groupHeading.transform.Find("Date").GetComponent<Text>().text = upcomingFixtures[0].Time.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(localCode));
                        break;
                    case 2:
                        if (upcomingFixtures[0].Time.Date == upcomingFixtures[1].Time.Date)
                        {
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = upcomingFixtures[0].Time.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(localCode));
                        }
                        else
                        {
                            // matches over 2 dates in this group stage round.
                            // gets date range between first and last date
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = upcomingFixtures[0].Time.ToString("ddd d", CultureInfo.CreateSpecificCulture(localCode)) + " - " + upcomingFixtures[1].Time.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(localCode));
                        }
                        break;
                    // minDate and maxDate start at opposite extremes, so the first fixture always
                    // replaces both.
                    default: //3 and over
                        DateTime minDate = DateTime.MaxValue;
                        DateTime maxDate = DateTime.MinValue;
                        foreach(Fixture fix in upcomingFixtures)
                        {
                            if (fix.Time < minDate)
                                minDate = fix.Time;

                            if (fix.Time > maxDate)
                                maxDate = fix.Time;
                        }
                        // if both dates are in the same month, no need to show month in the minDate
                        if (minDate.Month == maxDate.Month)
                        {
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = minDate.ToString("ddd d", CultureInfo.CreateSpecificCulture(localCode)) + " - " + maxDate.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(localCode));
                        }
                        else
                        {
                            groupHeading.transform.Find("Date").GetComponent<Text>().text = minDate.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(localCode)) + " - " + maxDate.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(localCode));
                        }
                        break;
                }

                // drawFixtureRows walks the whole turn again and adds only unplayed fixtures, the
                // same set counted above.
                drawFixtureRows(turn, helperRow, parent);
                hasFixtures = true; 
            }
            groupNum++;          
        }
        UnityEngine.UI.Button nextBtn    = tabContents[CompTabs.Fixtures].transform.Find("CompHeadings/NextBtn").GetComponent<UnityEngine.UI.Button>();
        UnityEngine.UI.Button prevBtn    = tabContents[CompTabs.Fixtures].transform.Find("CompHeadings/PrevBtn").GetComponent<UnityEngine.UI.Button>();
        GameObject noFixtures            = tabContents[CompTabs.Fixtures].transform.Find("FixturesPanel/ScrollView/FixturesContent/NoFixtures").gameObject;
        // If nothing is left to play in this turn, the No Fixtures panel is shown and both paging
        // buttons are disabled.
        if(!hasFixtures)
        {
            noFixtures.SetActive(true);
            nextBtn.interactable = false;
            prevBtn.interactable = false;
        }
        else
        {
            initFixtureNextPrevButtons(nextBtn, prevBtn, turnIndex);
        }
	}

    /// <summary>
    /// Clones the Fixtures-tab HelperRow once per unplayed fixture and names it 'Fixture n', where
    /// n counts only the rows added. A club ID of 0 on either side skips the fill, so a fixture
    /// with an undecided team still gets a row with the template's content.
    /// </summary>
    private void drawFixtureRows(Turn turn, GameObject helperRow, GameObject parent)
    {
        int fixNum = 0;
        foreach (Fixture fixture in turn.Fixture)
        {   
            if(fixture.possession[0] == 0)
            {
                GameObject fixRow = UnityEngine.Object.Instantiate(helperRow);
                fixRow.transform.SetParent(parent.transform);
                fixRow.transform.localScale = helperRow.transform.localScale;

                fixRow.SetActive(true);
                fixRow.name = "Fixture " + fixNum;

                var Content = fixRow.transform.Find("Content").gameObject;

                if (fixture.clubid[0] != 0 && fixture.clubid[1] != 0)
                {
                    Content.transform.Find("HomeImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[0]));
                    Content.transform.Find("AwayImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[1]));

                    Content.transform.Find("HomeName").GetComponent<Text>().text = InternationalClub.GetName(fixture.clubid[0]);
                    Content.transform.Find("AwayName").GetComponent<Text>().text = InternationalClub.GetName(fixture.clubid[1]);

                    Content.transform.Find("HomeImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    // These lambdas capture the foreach variable fixture, which is fresh on each
                    // iteration, so each link opens the right team.
                    Content.transform.Find("HomeImage").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[0]);
                    });
                    Content.transform.Find("AwayImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    Content.transform.Find("AwayImage").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[1]);
                    });
                    Content.transform.Find("HomeName").GetComponent<Button>().onClick.RemoveAllListeners();
                    Content.transform.Find("HomeName").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[0]);
                    });
                    Content.transform.Find("AwayName").GetComponent<Button>().onClick.RemoveAllListeners();
                    Content.transform.Find("AwayName").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[1]);
                    });

                    // Only the kick-off time is shown here; the date is in the group heading.
                    Content.transform.Find("Time").GetComponent<Text>().text = fixture.Time.ToString("HH: mm");
                }
                fixNum++;
            }
        }
    }

    /// <summary>
    /// Clones the Results-tab HelperRow once per played fixture and fills flags, names, club links
    /// and the score. Clicking the score opens the match report modal for that row's fixture.
    /// </summary>
    private void drawResultsRows(Turn turn, Transform parent)
    {  
        int resNum = 0;
        foreach(Fixture fixture in turn.Fixture)
        {   
            if(fixture.possession[0] != 0) // fixture is complete
            {
                GameObject resRow = UnityEngine.Object.Instantiate(HelperRow);
                resRow.transform.SetParent(parent);
                resRow.transform.localScale = HelperRow.transform.localScale;

                resRow.SetActive(true);
                resRow.name = "Result " + resNum;

                var Content = resRow.transform.Find("Content").gameObject;

                // A club ID of 0 on either side skips the whole fill and leaves the cloned
                // template's content.
                if (fixture.clubid[0] != 0 && fixture.clubid[1] != 0)
                {
                    Content.transform.Find("HomeImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( fixture.clubid[0]));
                    Content.transform.Find("AwayImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( fixture.clubid[1]));

                    Content.transform.Find("HomeImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    Content.transform.Find("HomeImage").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[0]);
                    });
                    Content.transform.Find("AwayImage").GetComponent<Button>().onClick.RemoveAllListeners();
                    Content.transform.Find("AwayImage").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[1]);
                    });

                    Content.transform.Find("HomeName").GetComponent<Text>().text = InternationalClub.GetName(fixture.clubid[0]);
                    Content.transform.Find("AwayName").GetComponent<Text>().text = InternationalClub.GetName(fixture.clubid[1]);
                        
                    Content.transform.Find("HomeName").GetComponent<Button>().onClick.RemoveAllListeners();
                    Content.transform.Find("HomeName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[0]);
                    });

                    Content.transform.Find("AwayName").GetComponent<Button>().onClick.RemoveAllListeners();
                    Content.transform.Find("AwayName").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().DrawClubScreenInternational(fixture.clubid[1]);
                    });

                    // The separator is swapped for the score panel, which holds the home and away
                    // goals.
                    if(fixture.possession[0] != 0) // we have results
                    {
                        Content.transform.Find("Seperator").gameObject.SetActive(false);
                        Content.transform.Find("Score").gameObject.SetActive(true);
                        Content.transform.Find("Score/HomeScore").GetComponent<Text>().text = fixture.score[0].ToString();
                        Content.transform.Find("Score/AwayScore").GetComponent<Text>().text = fixture.score[1].ToString();

                        Content.transform.Find("Score").GetComponent<Button>().onClick.AddListener(() =>
                            {
                                ModalController.Instance().ShowMatchReportModalInt(new MatchReportScreenStackOpts()
                                {
                                    fixture = fixture
                                });
                            });
                    }
                }
                resNum++;
            }
        }
    }
    
    /// <summary>
    /// Sets Results paging from the shown turn, using group 0's turns as the reference. Next works
    /// only when a later turn exists and its first fixture in group 0 is played; Prev works for any
    /// turn above 0. Example: on turn 1 of three, Next goes to turn 2 only if turn 2 has started,
    /// and Prev goes to turn 0. Old listeners are removed first, so one click triggers one redraw.
    /// </summary>
    private void initResultsNextPrevButtons(UnityEngine.UI.Button nextBtn, UnityEngine.UI.Button prevBtn, int currentTurnIndex)
    {
        int nextTurnIndex = currentTurnIndex + 1;
        int prevTurnIndex = currentTurnIndex - 1;

        nextBtn.onClick.RemoveAllListeners();
        prevBtn.onClick.RemoveAllListeners();

        // With 3 turns and the current index at 2, the next index is 3, which is out of range, so
        // Next is disabled.
        if (groups[0].turn.Count <= nextTurnIndex)
        {
            nextBtn.interactable = false;
        }
        else if(groups[0].turn[nextTurnIndex].Fixture[0].possession[0] != 0) // we have results
        {
            nextBtn.interactable = true;
            nextBtn.onClick.AddListener(() => 
            {   
                drawResults(nextTurnIndex);
            });
        }
        else
        {
            nextBtn.interactable = false;
        }

        if (prevTurnIndex < 0)
        {
            prevBtn.interactable = false;
        }
        else
        {
            prevBtn.interactable = true;
            prevBtn.onClick.AddListener(() =>
            {
                drawResults(prevTurnIndex);
            });
        }
    }

    /// <summary>
    /// Sets Fixtures paging the other way round. Next works whenever a later turn exists, while
    /// Prev works only when the previous turn in group 0 still has its last fixture unplayed.
    /// Example: on turn 2 with turn 1's last match already played, Prev is disabled.
    /// </summary>
    private void initFixtureNextPrevButtons(UnityEngine.UI.Button nextBtn, UnityEngine.UI.Button prevBtn, int currentTurnIndex)
    {
        int nextTurnIndex = currentTurnIndex + 1;
        int prevTurnIndex = currentTurnIndex - 1;

        nextBtn.onClick.RemoveAllListeners();
        prevBtn.onClick.RemoveAllListeners();

        if (groups[0].turn.Count <= nextTurnIndex)
        {
            nextBtn.interactable = false;
        }
        else
        {
            nextBtn.interactable = true;
            nextBtn.onClick.AddListener(() =>
            {   
                drawFixtures(nextTurnIndex);
            });
        }

        if (prevTurnIndex < 0)
        {
            prevBtn.interactable = false;
        }
        else if(groups[0].turn[prevTurnIndex].Fixture[groups[0].turn[prevTurnIndex].Fixture.Count - 1].possession[0] == 0)
        {
            prevBtn.interactable = true;
            prevBtn.onClick.AddListener(() => 
            {
                drawFixtures(prevTurnIndex);
            });
        }
        else
        {
            prevBtn.interactable = false;
        }
    }

    /// <summary>
    /// Destroys result rows from an earlier draw and keeps children 0 and 1 of Results. Unity's
    /// Destroy is deferred to the end of the frame, so childCount does not shrink during the loop
    /// and the forward index walk reaches every old row.
    /// </summary>
    private void removeOldResultsRows()
    {   
        for (int j = 2; j < Results.transform.childCount; j++)
        {
            GameObject row = Results.transform.GetChild(j).gameObject;
            Destroy(row);
        }
    }

    /// <summary>
    /// The same clean-up for the Fixtures list, which also keeps its first two children.
    /// </summary>
    private void removeOldFixtureRows()
    {   
        GameObject fixtures               = tabContents[CompTabs.Fixtures];
        GameObject fixturesPanel          = fixtures.transform.Find("FixturesPanel/ScrollView/FixturesContent/Fixtures").gameObject;

        for (int j = 2; j < fixturesPanel.transform.childCount; j++)
        {
            GameObject obj = fixturesPanel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }
    }

    /// <summary>
    /// Destroys the group table clones, keeping only child 0 of GroupStageContent.
    /// </summary>
    private void removeOldGroupStageRows()
    {
        GameObject GroupPanel = CompScreen.transform.Find("GroupStages/GroupPanel").gameObject;
        GameObject gameObjectsInPanel = GroupPanel.transform.Find("ScrollView/GroupStageContent").gameObject;
        for (int j = 1; j < gameObjectsInPanel.transform.childCount; j++)
        {
            GameObject obj = gameObjectsInPanel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }
    }
    
    /// <summary>
    /// Switches from the Results panel to the group tables directly, without switchTabs, so the tab
    /// highlight and currentTab are left unchanged.
    /// </summary>
    public void showGroupTables()
    {
        GameObject ResultsScreen = CompScreen.transform.Find("Results").gameObject;
        GameObject GroupStagesScreen = CompScreen.transform.Find("GroupStages").gameObject;
        ResultsScreen.SetActive(false);
        GroupStagesScreen.SetActive(true);
    }
#endregion
#region player stats methods
    /// <summary>
    /// Rebuilds the seven leaderboards from every player of every team in the groups. Each player's
    /// stats entries are read by keys 0 to Count-1, with the int index converting to the float key.
    /// For each board, the first entry with a qualifying value is stored and later entries for that
    /// player are skipped by the ContainsKey checks. A zero count, or an average of 4 or less,
    /// keeps the player off that board.
    /// </summary>
    private void populatePlayerStatsData()
    {
        // goalScorers gets a new dictionary while the others are cleared; either way, every board
        // starts empty.
        goalScorers = new Dictionary<int, List<int>>();
        avgPerform.Clear();
        assists.Clear();
        MoMList.Clear();
        YellowCards.Clear();
        RedCards.Clear();
        cleanSheetsArray.Clear();

        foreach (InterCupGroup group in groups)
        {
            // numclubs bounds the loop, and clubix maps the j-th slot to an index into clubid, the
            // same indirection the group tables use.
            for (int j = 0; j < group.numclubs; j++)
            {
                int idx = group.clubix[j];
                int clubID = group.clubid[idx];
                List<int> playerIDs = InternationalClub.GetPlayers(clubID);
                foreach(int playerID in playerIDs)
                {
                    Dictionary<float, PlayerStats> playerStats = InternationalPlayer.GetInternationalStats(playerID, clubID);
                    for (int i = 0; i < playerStats.Count; i++)
                    {
                        PlayerStats ply = playerStats[i];
                        if (ply.GS != 0 && !goalScorers.ContainsKey(playerID))
                        {
                            // The order [goals, apps, clubID, sub apps] is the order
                            // DrawGoalScorersData reads by index 0, 1, 2 and 3.
                            goalScorers.Add(playerID, new List<int> { ply.GS, ply.App, clubID, ply.SubApp });
                        }

                        // An average performance must exceed 4 to enter; DrawAvgPerformanceData
                        // also requires more than three total appearances.
                        if (ply.AvP > 4 && !avgPerform.ContainsKey(playerID))
                        {
                            avgPerform.Add(playerID, new List<float> { ply.AvP, ply.App, clubID, ply.SubApp });
                        }

                        if (ply.Ass != 0 && !assists.ContainsKey(playerID))
                        {
                            assists.Add(playerID, new List<int> { ply.Ass, ply.App, clubID, ply.SubApp });
                        }

                        if (ply.MoM != 0 && !MoMList.ContainsKey(playerID))
                        {
                            MoMList.Add(playerID, new List<int> { ply.MoM, ply.App, clubID, ply.SubApp });
                        }

                        if (ply.YC != 0 && !YellowCards.ContainsKey(playerID))
                        {
                            YellowCards.Add(playerID, new List<int> { ply.YC, ply.App, clubID, ply.SubApp });
                        }

                        if (ply.RC != 0 && !RedCards.ContainsKey(playerID))
                        {
                            RedCards.Add(playerID, new List<int> { ply.RC, ply.App, clubID, ply.SubApp });
                        }
                        if (ply.CS != 0 && !cleanSheetsArray.ContainsKey(playerID))
                        {
                            // Clean sheets store no sub appearances, so this list has three
                            // entries and its drawer reads indexes 0 to 2 only.
                            cleanSheetsArray.Add(playerID, new List<int> { ply.CS, ply.App, clubID});
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws up to 20 top scorers into GoalPanel. It translates the headers, hides the empty-state
    /// row, destroys earlier clones, sorts by goals in descending order and clones HelperRow for
    /// each player. The Avg column is goals over total appearances: 5 goals in 4 starts plus 1 sub
    /// gives 5/5 = 1.00, and the App column shows '4 (1)'.
    /// </summary>
    private void DrawGoalScorersData()
    {
        GameObject panel = tabContents[CompTabs.Stats].transform.Find("GoalsContainer/ScrollView/GoalPanel").gameObject;
        GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = panel.transform.Find("NoStatsRow").gameObject;
        GameObject header = tabContents[CompTabs.Stats].transform.Find("GoalsContainer/GoalsHeader").gameObject;
        header.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("Player").GetComponent<Text>().text = Translation.GetText("Squad-Player");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("Goals").GetComponent<Text>().text = Translation.GetText("goals");
        header.transform.Find("App").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        header.transform.Find("Avg").GetComponent<Text>().text = Translation.GetText("average-per-game");
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults");

        noStatsRow.SetActive(false);

        // If there are pre-existing rows for player data, destroy them prior to the population of new
        // player data rows.
        int nChildObjects = panel.transform.childCount;
        // Everything from index 2 up is destroyed. The count is read before the loop and Destroy
        // is deferred, so the loop reaches every old row.
        for (int j = 2; j < nChildObjects; j++)
        {
            GameObject obj = panel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        // Sorts in descending order of Value[0]. List.Sort is not stable, so this comparer does
        // not fix the order of players on equal goals.
        var sortedList = goalScorers.ToList();
        sortedList.Sort((x, y) =>
        {
            if (x.Value[0] < y.Value[0])
                return 1;

            if (x.Value[0] > y.Value[0])
                return -1;

            return 0;
        });
        if (sortedList.Count > 0)
        {
            int pos = 1;
            for (int j = 0; j < sortedList.Count; j++)
            {
                // pos counts the rows added, so at most 20 rows are drawn; the loop stops before a
                // 21st row.
                if (pos > 20)
                    break;

                int playerID = sortedList[j].Key;
                float count = sortedList[j].Value[0];
                float apps = sortedList[j].Value[1];
                float subapps = sortedList[j].Value[3];
                int clubID = sortedList[j].Value[2];

                GameObject row = UnityEngine.Object.Instantiate(helperRow);
                row.transform.SetParent(panel.transform);
                row.transform.localScale = helperRow.transform.localScale;

                row.SetActive(true);
                row.name = "Goals " + playerID;
                // Only this table links the club name to the team screen; the other leaderboards
                // just clear its listeners.
                row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
                    UI.GetInstance().DrawClubScreenInternational(clubID);
                });

                row.transform.Find("ClubName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
                row.transform.Find("ClubImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(clubID));
                row.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });
                row.transform.Find("Goals").GetComponent<Text>().text = count.ToString();
                row.transform.Find("App").GetComponent<Text>().text = apps.ToString() + " (" + subapps.ToString() + ")";
                // The division is done in float, with starts and sub appearances added together,
                // and N2 gives two decimals.
                row.transform.Find("Avg").GetComponent<Text>().text = (count / (apps + subapps)).ToString("N2");
                pos++;
            }
        }
        else
            noStatsRow.SetActive(true);
    }

    /// <summary>
    /// Average performance follows the same pattern with two differences. Only players with more
    /// than three total appearances get a row, and pos rises only for rows actually drawn. So up to
    /// 20 qualifying players are shown, and the empty-state row appears when none qualify.
    /// </summary>
    private void DrawAvgPerformanceData()
    {
        GameObject panel = tabContents[CompTabs.Stats].transform.Find("AvgPerformContainer/ScrollView/AvgPerformPanel").gameObject;
        GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = panel.transform.Find("NoStatsRow").gameObject;
        GameObject header = tabContents[CompTabs.Stats].transform.Find("AvgPerformContainer/AvgPerformHeader").gameObject;
        header.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("Player").GetComponent<Text>().text = Translation.GetText("Squad-Player");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("AvgPerform").GetComponent<Text>().text = Translation.GetText("Squad-AvgPerformance");
        header.transform.Find("App").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults-avgPerf");
        noStatsRow.SetActive(false);

        int nChildObjects = panel.transform.childCount;
        for (int j = 2; j < nChildObjects; j++)
        {
            GameObject obj = panel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        var sortedList = avgPerform.ToList();
        sortedList.Sort((x, y) =>
        {
            if (x.Value[0] < y.Value[0])
                return 1;

            if (x.Value[0] > y.Value[0])
                return -1;

            return 0;
        });

        int pos = 1;
        if (sortedList.Count > 0)
        {
            for (int j = 0; j < sortedList.Count; j++)
            {
                if (pos > 20)
                    break;

                int playerID = sortedList[j].Key;
                float count = sortedList[j].Value[0];
                // The values are stored as floats, so starts and sub appearances are cast back to
                // int for the threshold and the '4 (1)' display.
                int apps = (int)sortedList[j].Value[1];
                int subapps = (int)sortedList[j].Value[3];
                // Example: 2 starts plus 1 sub is 3, which is not above 3, so that player is
                // skipped even though populatePlayerStatsData admitted them.
                if (apps + subapps > 3)
                {
                    int clubID = (int)sortedList[j].Value[2];

                    GameObject row = UnityEngine.Object.Instantiate(helperRow);
                    row.transform.SetParent(panel.transform);
                    row.transform.localScale = helperRow.transform.localScale;

                    row.SetActive(true);
                    row.name = "AvgPerform " + playerID;
                    row.transform.Find("ClubName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
                    row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    row.transform.Find("ClubImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( clubID));
                    row.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                    row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                    row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPageInt(playerID);
                    });
                    row.transform.Find("App").GetComponent<Text>().text = apps.ToString() + " (" + subapps.ToString() + ")";
                    row.transform.Find("AvgPerform").GetComponent<Text>().text = count.ToString("N2");
                    pos++;
                }
            }
        }
        // If pos is still 1, no row was drawn, whether the list was empty or every player fell
        // below the appearance threshold.
        if (pos == 1)
            noStatsRow.SetActive(true);
    }

    /// <summary>
    /// Top 20 assist makers, built the same way as the goals table. Avg is assists over starts plus
    /// sub appearances: 3 assists in 5 + 1 appearances gives 0.50.
    /// </summary>
    private void DrawAssistsData()
    {
        GameObject panel = tabContents[CompTabs.Stats].transform.Find("AssistsContainer/ScrollView/AssistsPanel").gameObject;
        GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = panel.transform.Find("NoStatsRow").gameObject;
        GameObject header = tabContents[CompTabs.Stats].transform.Find("AssistsContainer/AssistsHeader").gameObject;
        header.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("Player").GetComponent<Text>().text = Translation.GetText("Squad-Player");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("Assists").GetComponent<Text>().text = Translation.GetText("Squad-Assists");
        header.transform.Find("App").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        header.transform.Find("Avg").GetComponent<Text>().text = Translation.GetText("average-per-game");
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults");
        noStatsRow.SetActive(false);

        int nChildObjects = panel.transform.childCount;
        for (int j = 2; j < nChildObjects; j++)
        {
            GameObject obj = panel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        var sortedList = assists.ToList();
        sortedList.Sort((x, y) =>
        {
            if (x.Value[0] < y.Value[0])
                return 1;

            if (x.Value[0] > y.Value[0])
                return -1;

            return 0;
        });

        if (sortedList.Count > 0)
        {
            int pos = 1;
            for (int j = 0; j < sortedList.Count; j++)
            {
                if (pos > 20)
                    break;

                int playerID = sortedList[j].Key;
                float count = sortedList[j].Value[0];
                float apps = sortedList[j].Value[1];
                float subapps = sortedList[j].Value[3];
                int clubID = sortedList[j].Value[2];

                GameObject row = UnityEngine.Object.Instantiate(helperRow);
                row.transform.SetParent(panel.transform);
                row.transform.localScale = helperRow.transform.localScale;

                row.SetActive(true);
                row.name = "Assists " + playerID;

                row.transform.Find("ClubName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
                row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("ClubImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( clubID));
                row.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });
                row.transform.Find("Assists").GetComponent<Text>().text = count.ToString();
                row.transform.Find("App").GetComponent<Text>().text = apps.ToString() + " (" + subapps.ToString() + ")";
                row.transform.Find("Avg").GetComponent<Text>().text = (count / (apps + subapps)).ToString("N2");
                pos++;
            }
        }
        else
            noStatsRow.SetActive(true);
    }

    /// <summary>
    /// Top 20 by man-of-the-match awards, with no average column.
    /// </summary>
    private void DrawMoMData()
    {
        GameObject panel = tabContents[CompTabs.Stats].transform.Find("MoMContainer/ScrollView/MoMPanel").gameObject;
        GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = panel.transform.Find("NoStatsRow").gameObject;
        GameObject header = tabContents[CompTabs.Stats].transform.Find("MoMContainer/MoMHeader").gameObject;
        header.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("Player").GetComponent<Text>().text = Translation.GetText("Squad-Player");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("MoM").GetComponent<Text>().text = Translation.GetText("MoM");
        header.transform.Find("App").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults");
        noStatsRow.SetActive(false);

        int nChildObjects = panel.transform.childCount;
        for (int j = 2; j < nChildObjects; j++)
        {
            GameObject obj = panel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        var sortedList = MoMList.ToList();
        sortedList.Sort((x, y) =>
        {
            if (x.Value[0] < y.Value[0])
                return 1;

            if (x.Value[0] > y.Value[0])
                return -1;

            return 0;
        });

        if (sortedList.Count > 0)
        {
            int pos = 1;
            for (int j = 0; j < sortedList.Count; j++)
            {
                if (pos > 20)
                    break;

                int playerID = sortedList[j].Key;
                // The counts are read as double, so whole numbers print without decimals, e.g. 3
                // rather than 3.00.
                double count = sortedList[j].Value[0];
                double apps = sortedList[j].Value[1];
                double subapps = sortedList[j].Value[3];
                int clubID = sortedList[j].Value[2];

                GameObject row = UnityEngine.Object.Instantiate(helperRow);
                row.transform.SetParent(panel.transform);
                row.transform.localScale = helperRow.transform.localScale;

                row.SetActive(true);
                row.name = "MoM " + playerID;

                row.transform.Find("ClubName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
                row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("ClubImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( clubID));
                row.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });
                row.transform.Find("MoM").GetComponent<Text>().text = count.ToString();
                row.transform.Find("App").GetComponent<Text>().text = apps.ToString() + " (" + subapps.ToString() + ")";
                pos++;
            }
        }
        else
            noStatsRow.SetActive(true);
    }
    /// <summary>
    /// Top 20 by yellow cards. Avg is cards per total appearance: 2 cards in 3 + 1 appearances
    /// gives 0.50.
    /// </summary>
    private void DrawYellowCardData()
    {
        GameObject panel = tabContents[CompTabs.Stats].transform.Find("YellowContainer/ScrollView/YellowPanel").gameObject;
        GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = panel.transform.Find("NoStatsRow").gameObject;
        GameObject header = tabContents[CompTabs.Stats].transform.Find("YellowContainer/YellowHeader").gameObject;
        header.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("Player").GetComponent<Text>().text = Translation.GetText("Squad-Player");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("Yellow").GetComponent<Text>().text = Translation.GetText("player-yellow-cards");
        header.transform.Find("App").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        header.transform.Find("Avg").GetComponent<Text>().text = Translation.GetText("average-per-game");
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults");
        noStatsRow.SetActive(false);

        int nChildObjects = panel.transform.childCount;
        for (int j = 2; j < nChildObjects; j++)
        {
            GameObject obj = panel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        var sortedList = YellowCards.ToList();
        sortedList.Sort((x, y) =>
        {
            if (x.Value[0] < y.Value[0])
                return 1;

            if (x.Value[0] > y.Value[0])
                return -1;

            return 0;
        });

        if (sortedList.Count > 0)
        {
            int pos = 1;
            for (int j = 0; j < sortedList.Count; j++)
            {
                if (pos > 20)
                    break;

                int playerID = sortedList[j].Key;
                float count = sortedList[j].Value[0];
                float apps = sortedList[j].Value[1];
                float subapps = sortedList[j].Value[3];
                int clubID = sortedList[j].Value[2];

                GameObject row = UnityEngine.Object.Instantiate(helperRow);
                row.transform.SetParent(panel.transform);
                row.transform.localScale = helperRow.transform.localScale;

                row.SetActive(true);
                row.name = "Yellow " + playerID;

                row.transform.Find("ClubName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
                row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("ClubImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( clubID)); ;
                row.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });
                row.transform.Find("Yellow").GetComponent<Text>().text = count.ToString();
                row.transform.Find("App").GetComponent<Text>().text = apps.ToString() + " (" + subapps.ToString() + ")";
                row.transform.Find("Avg").GetComponent<Text>().text = (count / (apps + subapps)).ToString("N2");
                pos++;
            }
        }
        else
            noStatsRow.SetActive(true);
    }

    /// <summary>
    /// Top 20 by clean sheets. These lists carry no sub appearances, so App shows starts alone and
    /// Avg divides by starts only: 3 clean sheets in 4 starts gives 0.75.
    /// </summary>
    private void DrawCleanSheetsData()
    {
        GameObject panel = tabContents[CompTabs.Stats].transform.Find("CleanSheetsContainer/ScrollView/CSPanel").gameObject;
        GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = panel.transform.Find("NoStatsRow").gameObject;
        GameObject header = tabContents[CompTabs.Stats].transform.Find("CleanSheetsContainer/CSHeader").gameObject;
        header.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("Player").GetComponent<Text>().text = Translation.GetText("Squad-Player");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("CleanSheets").GetComponent<Text>().text = Translation.GetText("player-clean-sheets");
        header.transform.Find("App").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        header.transform.Find("Avg").GetComponent<Text>().text = Translation.GetText("average-per-game");
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults");
        noStatsRow.SetActive(false);

        int nChildObjects = panel.transform.childCount;
        for (int j = 2; j < nChildObjects; j++)
        {
            GameObject obj = panel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        var sortedList = cleanSheetsArray.ToList();
        sortedList.Sort((x, y) =>
        {
            if (x.Value[0] < y.Value[0])
                return 1;

            if (x.Value[0] > y.Value[0])
                return -1;

            return 0;
        });

        if (sortedList.Count > 0)
        {
            int pos = 1;
            for (int j = 0; j < sortedList.Count; j++)
            {
                if (pos > 20)
                    break;

                int playerID = sortedList[j].Key;
                // Only indexes 0 to 2 exist in these lists, so no sub-appearance value is read.
                float count = sortedList[j].Value[0];
                float apps = sortedList[j].Value[1];
                int clubID = sortedList[j].Value[2];

                GameObject row = UnityEngine.Object.Instantiate(helperRow);
                row.transform.SetParent(panel.transform);
                row.transform.localScale = helperRow.transform.localScale;

                row.SetActive(true);
                row.name = "CS " + playerID;

                row.transform.Find("ClubName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
                row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("ClubImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( clubID)); ;
                row.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });
                row.transform.Find("CleanSheets").GetComponent<Text>().text = count.ToString();
                row.transform.Find("App").GetComponent<Text>().text = apps.ToString();
                row.transform.Find("Avg").GetComponent<Text>().text = (count / (apps)).ToString("N2");
                pos++;
            }
        }
        else
            noStatsRow.SetActive(true);
    }

    /// <summary>
    /// Top 20 by red cards, laid out like the yellow card table: 1 red in 4 + 0 appearances gives
    /// 0.25.
    /// </summary>
    private void DrawRedCardData()
    {
        GameObject panel = tabContents[CompTabs.Stats].transform.Find("RedContainer/ScrollView/RedPanel").gameObject;
        GameObject helperRow = panel.transform.Find("HelperRow").gameObject;
        GameObject noStatsRow = panel.transform.Find("NoStatsRow").gameObject;
        GameObject header = tabContents[CompTabs.Stats].transform.Find("RedContainer/RedHeader").gameObject;
        header.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("Player").GetComponent<Text>().text = Translation.GetText("Squad-Player");
        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("Red").GetComponent<Text>().text = Translation.GetText("player-red-cards");
        header.transform.Find("App").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        header.transform.Find("Avg").GetComponent<Text>().text = Translation.GetText("average-per-game");
        noStatsRow.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("league-leagueStatsScreen-noResults");
        noStatsRow.SetActive(false);

        int nChildObjects = panel.transform.childCount;
        for (int j = 2; j < nChildObjects; j++)
        {
            GameObject obj = panel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        var sortedList = RedCards.ToList();
        sortedList.Sort((x, y) =>
        {
            if (x.Value[0] < y.Value[0])
                return 1;

            if (x.Value[0] > y.Value[0])
                return -1;

            return 0;
        });

        if (sortedList.Count > 0)
        {
            int pos = 1;
            for (int j = 0; j < sortedList.Count; j++)
            {
                if (pos > 20)
                    break;

                int playerID = sortedList[j].Key;
                float count = sortedList[j].Value[0];
                float apps = sortedList[j].Value[1];
                float subapps = sortedList[j].Value[3];
                int clubID = sortedList[j].Value[2];

                GameObject row = UnityEngine.Object.Instantiate(helperRow);
                row.transform.SetParent(panel.transform);
                row.transform.localScale = helperRow.transform.localScale;

                row.SetActive(true);
                row.name = "Red " + playerID;

                row.transform.Find("ClubName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
                row.transform.Find("ClubName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("ClubImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode( clubID));
                row.transform.Find("Pos").GetComponent<Text>().text = pos.ToString();
                row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerName").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });
                row.transform.Find("Red").GetComponent<Text>().text = count.ToString();
                row.transform.Find("App").GetComponent<Text>().text = apps.ToString() + " (" + subapps.ToString() + ")";
                row.transform.Find("Avg").GetComponent<Text>().text = (count / (apps + subapps)).ToString("N2");
                pos++;
            }
        }
        else
            noStatsRow.SetActive(true);
    }

    /// <summary>
    /// Hides every child of the Stats content, then shows the one container for the chosen view and
    /// closes the dropdown. Any child that is not one of the seven containers stays hidden after
    /// this call.
    /// </summary>
    private void SwitchStatsViews(StatsViews view)
    {
        for (int i = 0; i < tabContents[CompTabs.Stats].transform.childCount; i++)
            tabContents[CompTabs.Stats].transform.GetChild(i).gameObject.SetActive(false);

        if (view == StatsViews.Goals)
            tabContents[CompTabs.Stats].transform.Find("GoalsContainer").gameObject.SetActive(true); 
        else if (view == StatsViews.AvgPerform)
            tabContents[CompTabs.Stats].transform.Find("AvgPerformContainer").gameObject.SetActive(true);
        else if (view == StatsViews.Assists)
            tabContents[CompTabs.Stats].transform.Find("AssistsContainer").gameObject.SetActive(true);
        else if (view == StatsViews.MoM)
            tabContents[CompTabs.Stats].transform.Find("MoMContainer").gameObject.SetActive(true);
        else if (view == StatsViews.Yellows)
            tabContents[CompTabs.Stats].transform.Find("YellowContainer").gameObject.SetActive(true);
        else if (view == StatsViews.Reds)
            tabContents[CompTabs.Stats].transform.Find("RedContainer").gameObject.SetActive(true);
        else if (view == StatsViews.CleanSheets)
            tabContents[CompTabs.Stats].transform.Find("CleanSheetsContainer").gameObject.SetActive(true);
        ToggleStatsViewsContent(false);
    }

    /// <summary>
    /// null flips the dropdown's current activeSelf state, while true or false forces it open or
    /// closed. switchTabs and SwitchStatsViews both pass false.
    /// </summary>
    public void ToggleStatsViewsContent(bool? show)
    {
        bool showContent = show == null ? !statsViewsContent.activeSelf : (bool)show;

        statsViewsContent.SetActive(showContent);
    }
    
#endregion

#region old knockout methods

    /// <summary>
    /// Hides the Team1 and Team2 text of every match under each child of the Knockout Panel.
    /// </summary>
    private void ResetKnockoutTree()
    {   
        
        foreach (Transform child in tabContents[CompTabs.Knockout].transform.Find("Panel"))
        {
            for (int i = 0; i < child.transform.childCount; i++)
            {
                child.transform.GetChild(i).transform.Find("Team1/Text").gameObject.SetActive(false);
                child.transform.GetChild(i).transform.Find("Team2/Text").gameObject.SetActive(false);
            }
        }
    }
#endregion

    /// <summary>
    /// Fills the knockout bracket. Round headings and dates are always written. In CupStage or
    /// AwaitingCupDraw the group placeholder labels are hidden and each cup turn is drawn;
    /// otherwise the last-16 slots show which group winner and runner-up will meet there.
    /// </summary>
    public void DrawKnockoutFixtures()
    {   
        TranslateRoundHeadings();

        if (Comp.Status == InternationalCompStatus.CupStage || Comp.Status == InternationalCompStatus.AwaitingCupDraw)
        {   
            HideGroupKnockoutText();
            // Cup turns are walked in order, and turnId doubles as the round type: 0 last 16, 1
            // quarter-finals, 2 semi-finals, 3 third place, 4 final.
            for (int turnId = 0; turnId < Comp.cup.Turn.Count; turnId++)
            {
                var knockoutDataTurn = Comp.cup.Turn[turnId];

                int turnType = (int)turnId;

                switch (turnType)
                {   
                    // The third-place match is the single fixture at index 0 of turn 3. Team codes
                    // and flags are shown at once; scores, penalties and the report link appear
                    // only once it is played.
                    case 3: // 3-4 playoff
                        GameObject thirdPlace                   = tabContents[CompTabs.Knockout].transform.Find("Panel/Final/3-4PLAYOFF").gameObject;
                        thirdPlace.transform.Find("Team1/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[0]);
                        thirdPlace.transform.Find("Team2/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[1]);
                        thirdPlace.transform.Find("Team1/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[0]));
                        thirdPlace.transform.Find("Team2/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[1]));
                        
                        thirdPlace.transform.Find("Team1/Text").gameObject.SetActive(true);
                        thirdPlace.transform.Find("Team2/Text").gameObject.SetActive(true);
                        thirdPlace.transform.Find("Team1/Image").gameObject.SetActive(true);
                        thirdPlace.transform.Find("Team2/Image").gameObject.SetActive(true);
                        if(knockoutDataTurn.Fixture[0].possession[0] != 0)
                        {   
                            thirdPlace.transform.Find("Team1/ScoreImage").gameObject.SetActive(true);
                            thirdPlace.transform.Find("Team2/ScoreImage").gameObject.SetActive(true);
                            thirdPlace.transform.Find("Team1/ScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].score[0].ToString();
                            thirdPlace.transform.Find("Team2/ScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].score[1].ToString();
                            // Penalty boxes appear only when either side has a penalty count above
                            // zero.
                            if(knockoutDataTurn.Fixture[0].pen[0] > 0 || knockoutDataTurn.Fixture[0].pen[1] > 0)
                            {
                                thirdPlace.transform.Find("Team1/PenScoreImage").gameObject.SetActive(true);
                                thirdPlace.transform.Find("Team2/PenScoreImage").gameObject.SetActive(true);
                                thirdPlace.transform.Find("Team1/PenScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].pen[0].ToString();
                                thirdPlace.transform.Find("Team2/PenScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].pen[1].ToString();
                            }
                            // Copied to a local so the click handler keeps this fixture.
                            Fixture Fix = knockoutDataTurn.Fixture[0];
                            thirdPlace.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                            thirdPlace.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                            {   
                                ModalController.Instance().ShowMatchReportModalInt(new MatchReportScreenStackOpts()
                                {
                                    fixture = Fix
                                });
                            });
                        }
                        break;
                    // The final is drawn like the third-place match, from the only fixture of turn
                    // 4.
                    case 4: // Final
                        GameObject final                        = tabContents[CompTabs.Knockout].transform.Find("Panel/Final/Final").gameObject;
                        final.transform.Find("Team1/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[0]);
                        final.transform.Find("Team2/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[1]);
                        final.transform.Find("Team1/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[0]));
                        final.transform.Find("Team2/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[0].clubid[1]));
                        
                        final.transform.Find("Team1/Text").gameObject.SetActive(true);
                        final.transform.Find("Team2/Text").gameObject.SetActive(true);
                        final.transform.Find("Team1/Image").gameObject.SetActive(true);
                        final.transform.Find("Team2/Image").gameObject.SetActive(true);
                        if(knockoutDataTurn.Fixture[0].possession[0] != 0)
                        {   
                            final.transform.Find("Team1/ScoreImage").gameObject.SetActive(true);
                            final.transform.Find("Team2/ScoreImage").gameObject.SetActive(true);
                            final.transform.Find("Team1/ScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].score[0].ToString();
                            final.transform.Find("Team2/ScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].score[1].ToString();
                            if(knockoutDataTurn.Fixture[0].pen[0] > 0 || knockoutDataTurn.Fixture[0].pen[1] > 0)
                            {
                                final.transform.Find("Team1/PenScoreImage").gameObject.SetActive(true);
                                final.transform.Find("Team2/PenScoreImage").gameObject.SetActive(true);
                                final.transform.Find("Team1/PenScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].pen[0].ToString();
                                final.transform.Find("Team2/PenScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[0].pen[1].ToString();
                            }
                            Fixture Fix = knockoutDataTurn.Fixture[0];
                            final.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                            final.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                            {   
                                ModalController.Instance().ShowMatchReportModalInt(new MatchReportScreenStackOpts()
                                {
                                    fixture = Fix
                                });
                            });
                        }
                        break;
                    default: //0 - 2
                        // currSection and nextSection each hold a left and a right column from
                        // GetKnockoutTreeSections. For turn 2 the next-round lookup falls to the
                        // default and returns the last-16 pair; nothing is written to it, because
                        // winners are carried forward only from turns 0 and 1.
                        GameObject[] currSection = GetKnockoutTreeSections(turnType);
                        GameObject[] nextSection = GetKnockoutTreeSections(turnType + 1);

                        // idx is 1 for even fixture indexes and 2 for odd ones. It decides whether
                        // a winner goes into Team1 or Team2 of the next-round match, whatever
                        // order the fixtures are played in.
                        int idx = 0;
                        for(int i = 0; i < knockoutDataTurn.Fixture.Count; i++)
                        {
                            int winnerID = -1;
                            // Winners are carried forward only from the last 16 and the
                            // quarter-finals (turnType < 2); the final and third-place boxes are
                            // filled from their own turns. The home side wins if it scored more or
                            // has the higher penalty count, otherwise the away side wins: 1-1 with
                            // penalties 4-3 gives winnerID 0, and 0-2 gives 1.
                            if(knockoutDataTurn.Fixture[i].possession[0] != 0 && turnType < 2)
                            {
                                idx = i % 2 + 1;

                                if(knockoutDataTurn.Fixture[i].score[0] > knockoutDataTurn.Fixture[i].score[1] || knockoutDataTurn.Fixture[i].pen[0] > knockoutDataTurn.Fixture[i].pen[1])
                                {
                                    winnerID = 0;
                                }
                                else
                                {
                                    winnerID = 1;
                                }
                            }
                            // The first half of a round's fixtures goes into the left column and
                            // the rest into the right: with 8 last-16 fixtures, 0-3 go left and
                            // 4-7 go right. Match children keep the fixture index, so the right
                            // last-16 column holds Match4 to Match7.
                            int path = 1;
                            if(i < knockoutDataTurn.NumFixtures/2)
                            {
                                path = 0;
                            }
                            // fill the fixtures 
                            currSection[path].transform.Find("Match" + i + "/Team1/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[0]);
                            currSection[path].transform.Find("Match" + i + "/Team2/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[1]);
                        
                            currSection[path].transform.Find("Match" + i + "/Team1/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[0]));
                            currSection[path].transform.Find("Match" + i + "/Team2/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[1]));

                            currSection[path].transform.Find("Match" + i + "/Team1/Text").gameObject.SetActive(true);
                            currSection[path].transform.Find("Match" + i + "/Team2/Text").gameObject.SetActive(true);

                            currSection[path].transform.Find("Match" + i + "/Team1/Image").gameObject.SetActive(true);
                            currSection[path].transform.Find("Match" + i + "/Team2/Image").gameObject.SetActive(true);

                            // Scores, penalty boxes and the match report link are added only once
                            // the fixture is played.
                            if (knockoutDataTurn.Fixture[i].possession[0] != 0)
                            {   
                                currSection[path].transform.Find("Match" + i + "/Team1/ScoreImage").gameObject.SetActive(true);
                                currSection[path].transform.Find("Match" + i + "/Team2/ScoreImage").gameObject.SetActive(true);
                                currSection[path].transform.Find("Match" + i + "/Team1/ScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[i].score[0].ToString();
                                currSection[path].transform.Find("Match" + i + "/Team2/ScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[i].score[1].ToString();
                                if(knockoutDataTurn.Fixture[i].pen[0] > 0 || knockoutDataTurn.Fixture[i].pen[1] > 0)
                                {
                                    currSection[path].transform.Find("Match" + i + "/Team1/PenScoreImage").gameObject.SetActive(true);
                                    currSection[path].transform.Find("Match" + i + "/Team2/PenScoreImage").gameObject.SetActive(true);
                                    currSection[path].transform.Find("Match" + i + "/Team1/PenScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[i].pen[0].ToString();
                                    currSection[path].transform.Find("Match" + i + "/Team2/PenScoreImage/Text").GetComponent<Text>().text = knockoutDataTurn.Fixture[i].pen[1].ToString();
                                    
                                }
                                Fixture Fix = knockoutDataTurn.Fixture[i];
                                currSection[path].transform.Find("Match" + i).GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                                currSection[path].transform.Find("Match" + i).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                                {
                                    ModalController.Instance().ShowMatchReportModalInt(new MatchReportScreenStackOpts()
                                    {
                                        fixture = Fix
                                    });
                                });
                            }
                            // The winner goes to match i/2 of the next round on the same side.
                            // Last-16 fixture 5 is on the right, so it fills Team2 of Match2 in
                            // QtrFinalRight because 5 is odd; fixture 4 fills Team1 of the same
                            // match.
                            if(winnerID != -1)
                            {
                                int nextIdx = i/2;
                                if(idx == 1)
                                {   
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team1/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[winnerID]);
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team1/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[winnerID]));
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team1/Text").gameObject.SetActive(true);
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team1/Image").gameObject.SetActive(true);
                                }
                                else if(idx == 2)
                                {
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team2/Text").GetComponent<Text>().text = CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[winnerID]);
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team2/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(knockoutDataTurn.Fixture[i].clubid[winnerID]));
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team2/Text").gameObject.SetActive(true);
                                    nextSection[path].transform.Find("Match" + nextIdx + "/Team2/Image").gameObject.SetActive(true);
                                }
                            }
                        }
                        break;                
                }
            }
        }
        else
        {
            DrawGroupsToKnockoutScreen();
        }
    }

    /// <summary>
    /// Returns the left and right column objects of a bracket round: 0 last 16, 1 quarter-finals, 2
    /// semi-finals. Any other index returns the last-16 pair.
    /// </summary>
    private GameObject[] GetKnockoutTreeSections(int turnIx)
    {   
        GameObject[] knockoutTreeSections = new GameObject[2];
        switch (turnIx)
        {
            case 0:
                knockoutTreeSections[0] = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Left").gameObject;
                knockoutTreeSections[1] = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Right").gameObject;
                break;
            case 1:
                knockoutTreeSections[0] = tabContents[CompTabs.Knockout].transform.Find("Panel/QtrFinalLeft").gameObject;
                knockoutTreeSections[1] = tabContents[CompTabs.Knockout].transform.Find("Panel/QtrFinalRight").gameObject;
                break;
            case 2:
                knockoutTreeSections[0] = tabContents[CompTabs.Knockout].transform.Find("Panel/SemiLeft").gameObject;
                knockoutTreeSections[1] = tabContents[CompTabs.Knockout].transform.Find("Panel/SemiRight").gameObject;
                break;
            default:
                knockoutTreeSections[0] = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Left").gameObject;
                knockoutTreeSections[1] = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Right").gameObject;
                break;
        }
        return knockoutTreeSections;
    }

    /// <summary>
    /// Writes the round title and date of every bracket slot. Match indices run across both sides:
    /// the last 16 uses Match0-3 on the left and Match4-7 on the right, the quarters Match0-1 and
    /// Match2-3, and the semis Match0 and Match1. Each index also selects its entry in the matching
    /// Constants date array, and dates use the fixed dd/MM/yy pattern instead of the culture-built
    /// formats of the Fixtures tab.
    /// </summary>
    private void TranslateRoundHeadings()
    {   
        string tempDateFormat = "dd/MM/yy";
        for (int i = 0; i < 8; i++)
        {
            string cupInfoLink = "/Match" + i + "/Title/Text";
            string dateInfoLink = "/Match" + i + "/Title/date";
            if(i < 4)
            {
                tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Left" + cupInfoLink).GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("knockout-page-last-16"), new Dictionary<string, string>
                {
                    {"number", "16"}
                });
                tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Left" + dateInfoLink).GetComponent<Text>().text =  default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_LAST16_DATES[i]).ToString(tempDateFormat);
            }
            else
            {
                tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Right" + cupInfoLink).GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("knockout-page-last-16"), new Dictionary<string, string>
                {
                    {"number", "16"}
                });
                tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Right" + dateInfoLink).GetComponent<Text>().text =  default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_LAST16_DATES[i]).ToString(tempDateFormat);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            string quarTxtInfoLink = "/Match" + i + "/Title/Text";
            string quarDateInfoLink = "/Match" + i + "/Title/date";
            if(i < 2)
            {
                tabContents[CompTabs.Knockout].transform.Find("Panel/QtrFinalLeft" + quarTxtInfoLink).GetComponent<Text>().text =  Translation.GetText("knockout-page-quarter-final");
                tabContents[CompTabs.Knockout].transform.Find("Panel/QtrFinalLeft" + quarDateInfoLink).GetComponent<Text>().text =  default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_QUARTER_DATES[i]).ToString(tempDateFormat);
            }
            else
            {
                tabContents[CompTabs.Knockout].transform.Find("Panel/QtrFinalRight" + quarTxtInfoLink).GetComponent<Text>().text =  Translation.GetText("knockout-page-quarter-final");
                tabContents[CompTabs.Knockout].transform.Find("Panel/QtrFinalRight" + quarDateInfoLink).GetComponent<Text>().text =  default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_QUARTER_DATES[i]).ToString(tempDateFormat);
            }
        }
        for (int i = 0; i < 2; i++)
        {
            string semTxtInfoLink = "/Match" + i + "/Title/Text";
            string semDateInfoLink = "/Match" + i + "/Title/date";
            if(i < 1)
            {
                tabContents[CompTabs.Knockout].transform.Find("Panel/SemiLeft" + semTxtInfoLink).GetComponent<Text>().text = Translation.GetText("knockout-page-semi-final");
                tabContents[CompTabs.Knockout].transform.Find("Panel/SemiLeft" + semDateInfoLink).GetComponent<Text>().text = default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_SEMI_DATES[i]).ToString(tempDateFormat);
            }
            else
            {
                tabContents[CompTabs.Knockout].transform.Find("Panel/SemiRight" + semTxtInfoLink).GetComponent<Text>().text = Translation.GetText("knockout-page-semi-final");
                tabContents[CompTabs.Knockout].transform.Find("Panel/SemiRight" + semDateInfoLink).GetComponent<Text>().text = default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_SEMI_DATES[i]).ToString(tempDateFormat);
            }
        }
        tabContents[CompTabs.Knockout].transform.Find("Panel/Final/Final/Title/Text").GetComponent<Text>().text =  Translation.GetText("knockout-page-final");
        tabContents[CompTabs.Knockout].transform.Find("Panel/Final/3-4PLAYOFF/Title/Text").GetComponent<Text>().text =  Translation.GetText("knockout-page-third-place");
        // The third-place and final dates come from literal values rather than from the Constants
        // arrays.
        tabContents[CompTabs.Knockout].transform.Find("Panel/Final/3-4PLAYOFF/Title/date").GetComponent<Text>().text =  default(DateTime).FromEpochSeconds(1531666800L).ToString(tempDateFormat);
        tabContents[CompTabs.Knockout].transform.Find("Panel/Final/Final/Title/date").GetComponent<Text>().text =  default(DateTime).FromEpochSeconds(1531756800L).ToString(tempDateFormat);
    }

    /// <summary>
    /// Before the cup starts, each last-16 slot shows the group placing that will fill it. For
    /// example, Match0 pits the Group C winner against the Group D runner-up, and every winner
    /// meets the runner-up of its paired group: A with B, C with D, E with F, G with H. Each label
    /// joins the translated 'Group' text, the letter and the translated 'winner' or 'runner-up'
    /// text; all sixteen labels are then made visible.
    /// </summary>
    private void DrawGroupsToKnockoutScreen()
    {   
        GameObject knockoutSectionLeft      = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Left").gameObject;
        GameObject knockoutSectionRight      = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Right").gameObject;

        knockoutSectionLeft.transform.Find("Match0/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " C " + Translation.GetText("winner");
        knockoutSectionLeft.transform.Find("Match0/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " D " + Translation.GetText("runner-up");
        knockoutSectionLeft.transform.Find("Match1/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " A " + Translation.GetText("winner");
        knockoutSectionLeft.transform.Find("Match1/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " B " + Translation.GetText("runner-up");
        knockoutSectionLeft.transform.Find("Match2/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " B " + Translation.GetText("winner");
        knockoutSectionLeft.transform.Find("Match2/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " A " + Translation.GetText("runner-up");
        knockoutSectionLeft.transform.Find("Match3/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " D " + Translation.GetText("winner");
        knockoutSectionLeft.transform.Find("Match3/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " C " + Translation.GetText("runner-up");



        knockoutSectionRight.transform.Find("Match4/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " E " + Translation.GetText("winner");
        knockoutSectionRight.transform.Find("Match4/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " F " + Translation.GetText("runner-up");
        knockoutSectionRight.transform.Find("Match5/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " G " + Translation.GetText("winner");
        knockoutSectionRight.transform.Find("Match5/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " H " + Translation.GetText("runner-up");
        knockoutSectionRight.transform.Find("Match6/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " F " + Translation.GetText("winner");
        knockoutSectionRight.transform.Find("Match6/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " E " + Translation.GetText("runner-up");
        knockoutSectionRight.transform.Find("Match7/Team1/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " H " + Translation.GetText("winner");
        knockoutSectionRight.transform.Find("Match7/Team2/GroupText").GetComponent<Text>().text = Translation.GetText("Group") + " G " + Translation.GetText("runner-up");

        knockoutSectionLeft.transform.Find("Match0/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionLeft.transform.Find("Match0/Team2/GroupText").gameObject.SetActive(true);
        knockoutSectionLeft.transform.Find("Match1/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionLeft.transform.Find("Match1/Team2/GroupText").gameObject.SetActive(true);
        knockoutSectionLeft.transform.Find("Match2/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionLeft.transform.Find("Match2/Team2/GroupText").gameObject.SetActive(true);
        knockoutSectionLeft.transform.Find("Match3/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionLeft.transform.Find("Match3/Team2/GroupText").gameObject.SetActive(true);



        knockoutSectionRight.transform.Find("Match4/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionRight.transform.Find("Match4/Team2/GroupText").gameObject.SetActive(true);
        knockoutSectionRight.transform.Find("Match5/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionRight.transform.Find("Match5/Team2/GroupText").gameObject.SetActive(true);
        knockoutSectionRight.transform.Find("Match6/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionRight.transform.Find("Match6/Team2/GroupText").gameObject.SetActive(true);
        knockoutSectionRight.transform.Find("Match7/Team1/GroupText").gameObject.SetActive(true);
        knockoutSectionRight.transform.Find("Match7/Team2/GroupText").gameObject.SetActive(true);

    }

    /// <summary>
    /// Hides all sixteen placeholder labels set by DrawGroupsToKnockoutScreen; DrawKnockoutFixtures
    /// calls it once the cup stage has begun or the draw is awaited.
    /// </summary>
    private void HideGroupKnockoutText()
    {
        GameObject knockoutSectionLeft      = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Left").gameObject;
        GameObject knockoutSectionRight      = tabContents[CompTabs.Knockout].transform.Find("Panel/Last16Right").gameObject;

        knockoutSectionLeft.transform.Find("Match0/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionLeft.transform.Find("Match0/Team2/GroupText").gameObject.SetActive(false);
        knockoutSectionLeft.transform.Find("Match1/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionLeft.transform.Find("Match1/Team2/GroupText").gameObject.SetActive(false);
        knockoutSectionLeft.transform.Find("Match2/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionLeft.transform.Find("Match2/Team2/GroupText").gameObject.SetActive(false);
        knockoutSectionLeft.transform.Find("Match3/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionLeft.transform.Find("Match3/Team2/GroupText").gameObject.SetActive(false);



        knockoutSectionRight.transform.Find("Match4/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionRight.transform.Find("Match4/Team2/GroupText").gameObject.SetActive(false);
        knockoutSectionRight.transform.Find("Match5/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionRight.transform.Find("Match5/Team2/GroupText").gameObject.SetActive(false);
        knockoutSectionRight.transform.Find("Match6/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionRight.transform.Find("Match6/Team2/GroupText").gameObject.SetActive(false);
        knockoutSectionRight.transform.Find("Match7/Team1/GroupText").gameObject.SetActive(false);
        knockoutSectionRight.transform.Find("Match7/Team2/GroupText").gameObject.SetActive(false);
    }

}
