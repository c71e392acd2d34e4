/*
 * Builds and fills the end-of-tournament statistics screen for the international game mode: a tab
 * bar switches between four panels (competition podium, the managed team's numbers, individual
 * awards and the team of the tournament). Init must run first, because it caches the hierarchy
 * objects, wires the tab and menu buttons, fills the stat-row dictionaries and writes translated
 * labels. DrawStats then reads those dictionaries and pulls live values from the InternationalGame
 * singleton and helper classes, also unlocking achievements as it goes. The return-to-menu button
 * deletes the international save and, after a one-second delay, tears down the game singletons and
 * reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class StatsScreenInt : MonoBehaviour
{
    /// <summary>
    /// Only switchTabs and initTabButtons write this field, and nothing here reads it.
    /// </summary>
    StatsTabs currentTab;
	GameObject groupPanel, groupHelper, StatsScreen, NavBar, Panel;
    Button RestartCompBtn, MainMenuBtn;
    /// <summary>
    /// Tab enum value to the panel it shows (tabContents) and to its header button (tabButtons);
    /// switchTabs looks up both by the same key.
    /// </summary>
    Dictionary<StatsTabs, GameObject> tabContents = new Dictionary<StatsTabs, GameObject>();
    Dictionary<StatsTabs, GameObject> tabButtons = new Dictionary<StatsTabs, GameObject>();
    /// <summary>
    /// Each map sends a stat enum value to the UI row that displays it, and DrawStats iterates
    /// these keys, so only the values added in Init are ever drawn.
    /// </summary>
    Dictionary<TeamStats, GameObject> teamStats = new Dictionary<TeamStats, GameObject>();
    Dictionary<CompStats, GameObject> compStats = new Dictionary<CompStats, GameObject>();
    Dictionary<Awards, GameObject> awardsStats = new Dictionary<Awards, GameObject>();
    Dictionary<TOTCPlayers, GameObject> teamOfThetournament = new Dictionary<TOTCPlayers, GameObject>();

    /// <summary>
    /// Must be called before DrawStats, since DrawStats relies on Panel and the row dictionaries
    /// that are set here.
    /// </summary>
    public void Init()
    {
        InternationalGame s = InternationalGame.Instance;
        StatsScreen = gameObject;
        // The order matters: initTabContents assigns Panel and tabContents, which both
        // InitRestartButtons and TranslateScreen dereference, so those two have to come after it.
        resetTabObjects();
        initTabButtons();
        initTabContents();
        InitRestartButtons();

        // The close button in the top panel is hidden, so this screen can only be left through the
        // bottom-panel menu button.
        StatsScreen.transform.Find("TopPanel/HomeTeam/Close").gameObject.SetActive(false);
        // Each panel is looked up by a fixed child path under Panel; if a path is missing, Find
        // returns null and the following .gameObject throws.
        GameObject team = transform.Find("Panel/TeamStats").gameObject;
        GameObject comp = transform.Find("Panel/CompStats").gameObject;
        GameObject awards = transform.Find("Panel/Awards").gameObject;
        GameObject totc = transform.Find("Panel/BestTeam").gameObject;

        //team stats
        teamStats.Add(TeamStats.MatchesWon, team.transform.Find("MatchesWon").gameObject);
        teamStats.Add(TeamStats.MatchesPlayed, team.transform.Find("MatchesPlayed").gameObject);
        teamStats.Add(TeamStats.GoalsConceded, team.transform.Find("GoalsConceded").gameObject);
        teamStats.Add(TeamStats.GoalsScored, team.transform.Find("GoalsScored").gameObject);
        teamStats.Add(TeamStats.CleanSheets, team.transform.Find("CleanSheets").gameObject);
        teamStats.Add(TeamStats.KeyPlayer, team.transform.Find("KeyPlayer").gameObject);
        teamStats.Add(TeamStats.CompStatus, team.transform.Find("CompStatus").gameObject);
        teamStats.Add(TeamStats.BestAVP, team.transform.Find("BestAVP").gameObject);

        //comp stats
        compStats.Add(CompStats.Winner, comp.transform.Find("Winner").gameObject);
        compStats.Add(CompStats.Second, comp.transform.Find("Second").gameObject);
        compStats.Add(CompStats.Third, comp.transform.Find("Third").gameObject);

        //Awards stats
        awardsStats.Add(Awards.GoldenBall, awards.transform.Find("GoldenBall").gameObject);
        awardsStats.Add(Awards.BestYoungPlayer, awards.transform.Find("BestYoungPlayer").gameObject);
        awardsStats.Add(Awards.GoldenBoot, awards.transform.Find("GoldenBoot").gameObject);
        awardsStats.Add(Awards.GoldenGlove, awards.transform.Find("GoldenGlove").gameObject);
        // The whole team-of-the-tournament pitch is handled as one row under the single
        // TOTCPlayers key, which DrawStats passes to ShowTeamOfTheCompInt.
        teamOfThetournament.Add(TOTCPlayers.TeamOfTheComp, totc.transform.Find("BottomPanel (1)").gameObject);
        // Runs last because it writes into rows reached through tabContents and Panel, which are
        // filled above.
        TranslateScreen();
    }

    /// <summary>
    /// Caches the header bar, maps each tab to its button, sets the translated tab captions and
    /// attaches one click handler per tab.
    /// </summary>
    private void initTabButtons()
    {
        NavBar = StatsScreen.transform.Find("Headers").gameObject;
        tabButtons.Add(StatsTabs.Comp, NavBar.transform.Find("CompTeamTab").gameObject);
        tabButtons.Add(StatsTabs.Team, NavBar.transform.Find("TeamStatsTab").gameObject);
        tabButtons.Add(StatsTabs.Awards, NavBar.transform.Find("AwardsTab").gameObject);
        tabButtons.Add(StatsTabs.TOTC, NavBar.transform.Find("BestTeamTabs").gameObject);

        //Update text
        NavBar.transform.Find("CompTeamTab/Text").GetComponent<Text>().text = Translation.GetText("stats-page-int-comp-stats");
        NavBar.transform.Find("TeamStatsTab/Text").GetComponent<Text>().text = Translation.GetText("stats-page-int-team-stats");
        NavBar.transform.Find("AwardsTab/Text").GetComponent<Text>().text = Translation.GetText("stats-page-int-awards-stats");
        NavBar.transform.Find("BestTeamTabs/Text").GetComponent<Text>().text = Translation.GetText("stats-page-int-tott-stats");

        // Only records Team as the starting tab; it does not change which panel is active, so what
        // is visible at first depends on the scene's own setup.
        currentTab = StatsTabs.Team;
    
        // Every StatsTabs value needs an entry in tabButtons here, or the indexer throws. Since C#
        // 5 each foreach iteration has its own tab variable, so each lambda keeps its own tab
        // rather than the last one.
        foreach(StatsTabs tab in System.Enum.GetValues(typeof(StatsTabs)))
        {
            tabButtons[tab].GetComponent<Button>().onClick.AddListener(()=>switchTabs(tab));
        }
    }

	/// <summary>
	/// Assigns Panel, which is the root for the content panels and for the bottom buttons used by
	/// later setup steps.
	/// </summary>
	private void initTabContents()
    {
        Panel = StatsScreen.transform.Find("Panel").gameObject;
        tabContents.Add(StatsTabs.Comp, Panel.transform.Find("CompStats").gameObject);
        tabContents.Add(StatsTabs.Team, Panel.transform.Find("TeamStats").gameObject);
        tabContents.Add(StatsTabs.Awards, Panel.transform.Find("Awards").gameObject);
        tabContents.Add(StatsTabs.TOTC, Panel.transform.Find("BestTeam").gameObject);
    }

    /// <summary>
    /// Writes the localized caption into each row's Title child; values are written separately by
    /// DrawStats into the Value children.
    /// </summary>
    private void TranslateScreen()
    {
        StatsScreen.transform.Find("TopPanel/HomeTeam/teamname").GetComponent<Text>().text = Translation.GetText("tournament-overview");
        tabContents[StatsTabs.Team].transform.Find("MatchesWon/Title").GetComponent<Text>().text = Translation.GetText("matches-won");
        tabContents[StatsTabs.Team].transform.Find("MatchesPlayed/Title").GetComponent<Text>().text = Translation.GetText("matches-played");
        tabContents[StatsTabs.Team].transform.Find("GoalsConceded/Title").GetComponent<Text>().text = Translation.GetText("goals-conceded");
        tabContents[StatsTabs.Team].transform.Find("GoalsScored/Title").GetComponent<Text>().text = Translation.GetText("goals-scored");
        tabContents[StatsTabs.Team].transform.Find("CleanSheets/Title").GetComponent<Text>().text = Translation.GetText("clean-sheets");
        tabContents[StatsTabs.Team].transform.Find("KeyPlayer/Title").GetComponent<Text>().text = Translation.GetText("key-player");
        tabContents[StatsTabs.Team].transform.Find("CompStatus/Title").GetComponent<Text>().text = Translation.GetText("comp-status");
        tabContents[StatsTabs.Team].transform.Find("BestAVP/Title").GetComponent<Text>().text = Translation.GetText("best-avp");
        tabContents[StatsTabs.Comp].transform.Find("Second/Title").GetComponent<Text>().text = Translation.GetText("runner-up");
        tabContents[StatsTabs.Comp].transform.Find("Winner/Title").GetComponent<Text>().text = Translation.GetText("winner");
        // The third-place title uses the ordinal-number text key instead of a dedicated podium
        // key.
        tabContents[StatsTabs.Comp].transform.Find("Third/Title").GetComponent<Text>().text = Translation.GetText("ordinal-name-3");
        tabContents[StatsTabs.Awards].transform.Find("GoldenBall/Title").GetComponent<Text>().text = Translation.GetText("golden-ball");
        tabContents[StatsTabs.Awards].transform.Find("BestYoungPlayer/Title").GetComponent<Text>().text = Translation.GetText("best-young-player");
        tabContents[StatsTabs.Awards].transform.Find("GoldenBoot/Title").GetComponent<Text>().text = Translation.GetText("golden-boot");
        tabContents[StatsTabs.Awards].transform.Find("GoldenGlove/Title").GetComponent<Text>().text = Translation.GetText("golden-glove");
        Panel.transform.Find("BottomPanel/RestartBtn/Text").GetComponent<Text>().text = Translation.GetText("restart-game");
        Panel.transform.Find("BottomPanel/ReturnMainMenuBtn/Text").GetComponent<Text>().text = Translation.GetText("return-to-menu");
    }

    /// <summary>
    /// Only the return-to-menu button gets a handler here; it removes the international save file
    /// if there is one, then starts the teardown coroutine.
    /// </summary>
    private void InitRestartButtons()
    {
        MainMenuBtn = Panel.transform.Find("BottomPanel/ReturnMainMenuBtn").GetComponent<Button>();
        MainMenuBtn.onClick.AddListener(() =>
        {
            // The save is deleted before leaving, so no international career is left to resume
            // from the menu.
            if (SaveInt.DoesSaveFileExist())
            {
                ES2.Delete("SM2018_save_INT");
            }

            // The coroutine runs on this MonoBehaviour, so it keeps going only while this object
            // stays active and alive for the one-second wait.
            StartCoroutine(ExecuteExitCode());
        });
    }

	  /// <summary>
	  /// Walks every tab value: the chosen one is marked selected through the TabsBlue component
	  /// and its panel shown, while every other tab is unselected and hidden.
	  /// </summary>
	  private void switchTabs(StatsTabs selectedTab)
    {
        foreach(StatsTabs tab in System.Enum.GetValues(typeof(StatsTabs)))
        {
            if (selectedTab == tab)
            {
                currentTab = tab;
                NavBar.GetComponent<TabsBlue>().SelectTab(tabButtons[tab]);
                tabContents[tab].SetActive(true);
                
            } else{
                // Guards the indexer for tabs without a panel; a selected tab has no such check
                // and needs entries in both dictionaries.
                if (tabContents.ContainsKey(tab))
                {
                    NavBar.GetComponent<TabsBlue>().UnselectTab(tabButtons[tab]);
                    tabContents[tab].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the two tab dictionaries with empty ones, so the Add calls in initTabButtons and
    /// initTabContents do not hit duplicate keys when Init runs again.
    /// </summary>
    private void resetTabObjects()
    {
        tabContents = new Dictionary<StatsTabs, GameObject>();
        tabButtons = new Dictionary<StatsTabs, GameObject>();
    }

	/// <summary>
	/// Fills every registered row with current values. The value getters also unlock achievements
	/// when the managed team is involved, so each call can fire those unlock calls again.
	/// </summary>
	public void DrawStats()
    {
        //Fill team data
        int clubId = InternationalGame.Instance.ManagedClub[0].ClubID;
        Panel.transform.Find("TeamStats/Team/Title").GetComponent<Text>().text = CountryData.GetName(clubId);
        Panel.transform.Find("TeamStats/Team/Value").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(clubId));

        foreach(TeamStats stat in teamStats.Keys){
            GameObject row = teamStats[stat];
            row.transform.Find("Value").GetComponent<Text>().text = GetTeamStatsValue(stat);
        }
        
        
        // Podium rows get a flag from GetCountryImage and a name from GetCompStatsValue, both
        // keyed by the same CompStats value.
        foreach(CompStats stat in compStats.Keys){
            GameObject row = compStats[stat];
            row.transform.Find("CountryImage").GetComponent<Image>().sprite = GetCountryImage(stat);
            row.transform.Find("Value").GetComponent<Text>().text = GetCompStatsValue(stat);
        }
        
        
        // Each award row gets the winner's country flag, their photo (possibly loaded
        // asynchronously) and their name.
        foreach(Awards stat in awardsStats.Keys){
            GameObject row = awardsStats[stat];
            row.transform.Find("CountryImage").GetComponent<Image>().sprite = GetAwardsCountryImage(stat);
            GetPlayerImage(stat, row);
            row.transform.Find("Value").GetComponent<Text>().text = GetAwardsStatsValue(stat);
        }

        // There is one entry, so ShowTeamOfTheCompInt runs once for the pitch row.
        foreach(TOTCPlayers player in teamOfThetournament.Keys){
            GameObject row = teamOfThetournament[player];
            ShowTeamOfTheCompInt(row);
        }
    }

    /// <summary>
    /// Turns one TeamStats value into display text for the managed team; counts come from
    /// InternationalClub, and the KeyPlayer and BestAVP cases scan the team's per-player stats.
    /// </summary>
    private string GetTeamStatsValue(TeamStats stat)
   {
        string value = string.Empty;
        int clubId = InternationalGame.Instance.ManagedClub[0].ClubID;
        Dictionary<int, PlayerStats> statsList;

        switch(stat){
            case TeamStats.MatchesWon:
                value = InternationalClub.GetNumberOfGamesWonInt(clubId).ToString();
                break;
            case TeamStats.MatchesPlayed:
                value = InternationalClub.GetNumberOfGamesPlayedInt(clubId).ToString();
                break;
            case TeamStats.GoalsConceded:
                value = InternationalClub.GetNumberOfGoalsConcededInt(clubId).ToString();
                break;
            case TeamStats.GoalsScored:
                value = InternationalClub.GetNumberOfGoalsScoredInt(clubId).ToString();
                break;
            case TeamStats.CleanSheets:
                value = InternationalClub.GetNumberOfCleanSheetsInt(clubId).ToString();
                break;
            // Picks the player with the most goals plus assists. For example, A at 3+2=5 and B at
            // 4+1=5 gives A if A is enumerated first, because ties do not replace the current
            // pick.
            case TeamStats.KeyPlayer:
                // Get most goal contributions
                statsList = InternationalClub.GetInternationalStats(clubId);
                int topStat = 0;
                foreach (int i in statsList.Keys)
                {
                    PlayerStats stats = statsList[i];
                    // The comparison is strict and starts from 0, so a squad where nobody has a
                    // goal or assist leaves the value empty.
                    if(topStat < (stats.Ass + stats.GS)){
                        topStat = stats.Ass + stats.GS;
                        value = Player.GetName(i);
                    }
                }
                break;
            case TeamStats.CompStatus:
                value = InternationalGame.Instance.GetGameResultText();
                break;
            // Same scan as KeyPlayer, but over average rating (AvP); players at 0.0 or below are
            // never chosen, and an empty stats list yields an empty string.
            case TeamStats.BestAVP:
                statsList = InternationalClub.GetInternationalStats(clubId);
                float topAVGstat = 0.0f;
                foreach (int i in statsList.Keys)
                {
                    PlayerStats stats = statsList[i];
                    if(topAVGstat < stats.AvP){
                        topAVGstat = stats.AvP;
                        value = Player.GetName(i);
                    }
                }
                break;
            default:
                break;
        }

        return value;
    }

    /// <summary>
    /// Returns the award winner's name and, when that winner's club id matches the managed team,
    /// unlocks the matching achievement.
    /// </summary>
    private string GetAwardsStatsValue(Awards stat)
   {
        string value = string.Empty;
        int clubId = InternationalGame.Instance.ManagedClub[0].ClubID;
        switch(stat){
            case Awards.GoldenBall:
                value = Player.GetName(InternationalGame.Instance.GoldenBall.playerID);
                // A player's club id in this mode is their national team, so this checks whether
                // the award went to one of the user's players.
                if(InternationalPlayer.GetClubID(InternationalGame.Instance.GoldenBall.playerID) == clubId)
                {
                    Achievements.WonGoldenBall();
                }
                break;
            case Awards.BestYoungPlayer:
                value = Player.GetName(InternationalGame.Instance.BestYoungPlayer.playerID);
                if(InternationalPlayer.GetClubID(InternationalGame.Instance.BestYoungPlayer.playerID) == clubId)
                {
                    Achievements.WonBestYoungPlayerAward();
                }
                break;
            case Awards.GoldenBoot:
                value = Player.GetName(InternationalGame.Instance.GoldenBoot.playerID);
                if(InternationalPlayer.GetClubID(InternationalGame.Instance.GoldenBoot.playerID) == clubId)
                {
                    Achievements.WonGoldenBootAward();
                }
                break;
            case Awards.GoldenGlove:
                value = Player.GetName(InternationalGame.Instance.GoldenGlove.playerID);
                if(InternationalPlayer.GetClubID(InternationalGame.Instance.GoldenGlove.playerID) == clubId)
                {
                    Achievements.WonGoldenGlove();
                }
                break;
        }

        return value;
    }

    /// <summary>
    /// Maps each podium place to the club name stored on InternationalGame; only first place also
    /// triggers the cup-win achievement check.
    /// </summary>
    private string GetCompStatsValue(CompStats stat)
   {
        string value = string.Empty;
        int clubId = InternationalGame.Instance.ManagedClub[0].ClubID;
        switch(stat){
            case CompStats.Winner:
                value = InternationalClub.GetName(InternationalGame.Instance.winner);
                if(InternationalGame.Instance.winner == clubId)
                {
                    Achievements.CheckWinCup_Int();
                }
                break;
            case CompStats.Second:
                value = InternationalClub.GetName(InternationalGame.Instance.second);
                break;
            case CompStats.Third:
                value = InternationalClub.GetName(InternationalGame.Instance.third);
                break;
        }

        return value;
    }

    /// <summary>
    /// Resolves the flag for a podium place through CountryData's code for that club id; any
    /// unlisted value returns null.
    /// </summary>
    private Sprite GetCountryImage(CompStats stat)
   {
        Sprite sprite = null;
        int clubId = InternationalGame.Instance.ManagedClub[0].ClubID;
        switch(stat){
            case CompStats.Winner:
                sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalGame.Instance.winner));
                break;
            case CompStats.Second:
                sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalGame.Instance.second));
                break;
            case CompStats.Third:
                sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalGame.Instance.third));
                break;
        }
        return sprite;
    }

    /// <summary>
    /// Flags for award rows come from the winning player's club id, so they show the nationality of
    /// the team the player played for.
    /// </summary>
    private Sprite GetAwardsCountryImage(Awards stat)
   {
        Sprite sprite = null;
        int clubId = InternationalGame.Instance.ManagedClub[0].ClubID;
        switch(stat){
            case Awards.GoldenBall:
                sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalPlayer.GetClubID(InternationalGame.Instance.GoldenBall.playerID)));
                break;
            case Awards.BestYoungPlayer:
                sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalPlayer.GetClubID(InternationalGame.Instance.BestYoungPlayer.playerID)));
                break;
            case Awards.GoldenBoot:
                sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalPlayer.GetClubID(InternationalGame.Instance.GoldenBoot.playerID)));
                break;
            case Awards.GoldenGlove:
                sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalPlayer.GetClubID(InternationalGame.Instance.GoldenGlove.playerID)));
                break;
        }
        return sprite;
    }

    /// <summary>
    /// Sets the photo on an award row from the player data's PhotoFileName: an empty name falls
    /// back to the default image right away, otherwise the image is loaded by a coroutine with a
    /// cache.
    /// </summary>
    private void GetPlayerImage(Awards stat, GameObject statRow)
   {
        Sprite sprite = null;
        int clubId = InternationalGame.Instance.ManagedClub[0].ClubID;
        switch(stat){
            case Awards.GoldenBall:
                string pictureName = Game.instance.g_PlayerData[InternationalGame.Instance.GoldenBall.playerID].PhotoFileName;
                // Checks Length directly, so a null PhotoFileName would throw here rather than use
                // the default image.
                if (pictureName.Length == 0)
                {
                    Game.instance.LoadDefaultImage(pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>());                    
                }
                else
                {
                    // The image arrives later through the coroutine, so the row can show its
                    // previous sprite until the load finishes.
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(pictureName), pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.soccerwiki.org/images/player/"));
                }
                break;
            case Awards.BestYoungPlayer:
                pictureName = Game.instance.g_PlayerData[InternationalGame.Instance.BestYoungPlayer.playerID].PhotoFileName;
                if (pictureName.Length == 0)
                {
                    Game.instance.LoadDefaultImage(pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>());                    
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(pictureName), pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.soccerwiki.org/images/player/"));
                }
                break;
            case Awards.GoldenBoot:
                pictureName = Game.instance.g_PlayerData[InternationalGame.Instance.GoldenBoot.playerID].PhotoFileName;
                if (pictureName.Length == 0)
                {
                    Game.instance.LoadDefaultImage(pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>());                    
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(pictureName), pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.soccerwiki.org/images/player/"));
                }
                break;
            case Awards.GoldenGlove:
                pictureName = Game.instance.g_PlayerData[InternationalGame.Instance.GoldenGlove.playerID].PhotoFileName;
                if (pictureName.Length == 0)
                {
                    Game.instance.LoadDefaultImage(pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>());                    
                }
                else
                {
                    StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(pictureName), pictureName, statRow.transform.Find("PlayerImage").GetComponent<Image>(), Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.soccerwiki.org/images/player/"));
                }
                break;
        }
    }

	/// <summary>
	/// Enum.GetValues returns these in declared order, which sets the order in which initTabButtons
	/// and switchTabs walk the tabs.
	/// </summary>
	private enum StatsTabs
    {
        Comp,
        Team,
        Awards,
        TOTC
    }

    /// <summary>
    /// One value per row on the team tab; GetTeamStatsValue has a case for each value.
    /// </summary>
    private enum TeamStats
    {
        MatchesWon,
        MatchesPlayed,
        GoalsConceded,
        GoalsScored,
        CleanSheets,
        KeyPlayer,
        CompStatus,
        BestAVP
    } 

    private enum CompStats
    {
        Winner,
        Second,
        Third
    }

    /// <summary>
    /// Only the four awards registered in Init get a row, since DrawStats iterates awardsStats and
    /// not this enum.
    /// </summary>
    private enum Awards
    {
        GoldenBall,
        BestYoungPlayer,
        GoldenBoot,
        GoldenGlove,
        MostAssists
    }

    /// <summary>
    /// Has one value because the whole best-team pitch is drawn as a single row.
    /// </summary>
    private enum TOTCPlayers
    {
        TeamOfTheComp
    }

    /// <summary>
    /// Places each team-of-the-tournament player on the pitch under statRow, sets a flag shirt,
    /// name and rating, and opens the player's profile modal on a click.
    /// </summary>
    public void ShowTeamOfTheCompInt(GameObject statRow)
    {
        System.DateTime date = Game.instance.CurrentDate;
        GameObject positions = statRow.transform.Find("Pitch").gameObject;
        GameObject playerRow;
        int myNationalTeam = InternationalGame.Instance.ManagedClub[0].ClubID;

        BestTeamDictionary teamOfTheComp = InternationalGame.Instance.TeamOfTheComp;
        // Each position name sets a starting child index on the pitch, and players after the first
        // in that position take the following indices.
        int position = 0;
        foreach(string position_name in teamOfTheComp.List.Keys)
        {
            // Starting indices leave gaps for extra players: two def_centre players fill children
            // 2 and 3, so def_right starts at 4; two mid_centre players fill 6 and 7 before
            // mid_right at 8. A name not listed here keeps the index left by the previous group.
            if(position_name == "gk")
            {
                position = 0;
            } else if(position_name == "def_left")
            {
                position = 1;
            } else if(position_name == "def_centre")
            {
                position = 2;
            } else if(position_name == "def_right")
            {
                position = 4;
            } else if(position_name == "mid_left")
            {
                position = 5;
            } else if(position_name == "mid_centre")
            {
                position = 6;
            } else if(position_name == "mid_right")
            {
                position = 8;
            } else if(position_name == "forward")
            {
                position = 9;
            }
            // Count() and List[i] are used together, so the group is read by index in its stored
            // order.
            for (int i = 0; i < teamOfTheComp.List[position_name].Count(); i++)
            {
                int playerId = teamOfTheComp.List[position_name].List[i].playerID;
                int clubId = teamOfTheComp.List[position_name].List[i].clubID;
                // Any player from the managed national team in the best team unlocks the
                // achievement, once per such player per draw.
                if(InternationalPlayer.GetClubID(playerId) == myNationalTeam)
				{
					Achievements.WonTeamOfTheTournament();
				}
                // GetChild throws if position goes past the pitch's child count, so the layout
                // needs enough children for every player in the group.
                playerRow = positions.transform.GetChild(position).gameObject;

                // The shirt text is hidden so the country flag sprite shows on its own.
                playerRow.transform.Find("PlayerShirt/Text").gameObject.SetActive(false);
				playerRow.transform.Find("PlayerShirt").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(clubId));
				// Old listeners are removed first; redrawing without this would stack handlers and
				// open several modals per click.
				playerRow.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.RemoveAllListeners();
                // playerId is declared inside the loop, so each lambda keeps the id of its own
                // player.
                playerRow.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.AddListener(() =>
                {
                    ModalController.Instance().ShowPlayerProfileModalInt(playerId);
                });

                playerRow.transform.Find("PlayerShirt").GetComponent<Button>().onClick.RemoveAllListeners();
                playerRow.transform.Find("PlayerShirt").GetComponent<Button>().onClick.AddListener(() =>
                {
                    ModalController.Instance().ShowPlayerProfileModalInt(playerId);
                });
				
                playerRow.transform.Find("PlayerShirt/Panel/PlayerRating").GetComponent<Image>().color = new Color32(000, 115, 172, 255);
				playerRow.transform.Find("PlayerShirt/Panel/Text").GetComponent<Text>().text = Player.GetName(playerId, false);
				// Formats the average to one decimal place, e.g. 7.84 becomes "7.8".
				playerRow.transform.Find("PlayerShirt/Panel/PlayerRating/Text").GetComponent<Text>().text = teamOfTheComp.List[position_name].List[i].playerAvg.ToString("f1");
                // Moves to the next pitch slot for the next player in the same position group.
                position++;
            }
        }
    }

     /// <summary>
     /// Resets global game state and reloads the scene so the main menu starts fresh.
     /// </summary>
     private static IEnumerator ExecuteExitCode()
    {
        // The one-second wait delays teardown after the click.
        yield return new WaitForSeconds(1);
        GameObject gameContainer = GameObject.Find("GameContainer").gameObject;
        // The singletons are cleared before the container is destroyed, so later lookups find null
        // instead of a destroyed object.
        Game.instance = null;
        InternationalGame.Instance = null;
        Destroy(gameContainer);

        // Clear the UI Controller
        UI.screens.Clear();
        UI.bottomBars.Clear();

        // Correctly clear the image controller
        ImageController.Clear();

        // Force regeneration of worlds on first run
        Constants.runOnce = true;

        // Clear Old Data
        Transfers.ResetTransferData();

        // Make sure that we return to the main menu
        Save.currentSlot = -1;

        // The scene is unloaded and loaded again under the same name; LoadScene in single mode
        // also replaces the loaded scenes.
        SceneManager.UnloadSceneAsync("SP_Generated_Scene");
        SceneManager.LoadScene("SP_Generated_Scene");
        yield return null;
    }
}
