/*
 * Builds and manages the list of player rows on an international squad screen. It clones a hidden
 * "PlayerRow" template under a panel once for each player. DrawSquad drives the flow: it marks up
 * to 23 first-team players, orders the squad by position and then rating, and fills each clone
 * according to currentScreen. It then wires the column header toggles and hides the club's rows
 * that are outside the first team. Header toggles go through SortPlayerRows to one of four sort
 * methods, each of which reorders rows by moving their sibling index. ShowPlayerInfo switches rows
 * between general and stats columns and fills the squadStats table that stats sorting reads, so
 * stats sorting needs it to have run first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SquadListInternational : MonoBehaviour {
    GameObject screen;
    GameObject panel;
    int clubID = default(int);
    /// <summary>
    /// Set by DrawSquad to the first player in position/rating order whose row was newly created.
    /// </summary>
    int selectedPlayerID = 0;
    GameObject SelectedRow = null;

    /// <summary>
    /// When true, the three sort methods that read InternationalClub.GetPlayers reorder only
    /// first-team players, so rows of other players keep their place.
    /// </summary>
    bool isSquadModal = false;

    /// <summary>
    /// Holds only true values, so DrawSquadRow tests for membership with ContainsKey rather than
    /// reading the value.
    /// </summary>
    Dictionary<int, bool> teamPlayers;
    /// <summary>
    /// One float array per stat line, laid out as [playerID, App, GS, Ass, MoM, AvP, YC, RC].
    /// Lookups match element 0 against the player ID and take the first hit.
    /// </summary>
    List<float[]> squadStats = new List<float[]>();
    Dictionary<int, PlayerStats> squadPlayersStats;

    bool isOwnSquad = true;
    /// <summary>
    /// May be rewritten to 210 by SquadRowScreenSpecifics while rows are drawn. The later header
    /// setup in SquadListScreenSpecifics then sees the new value.
    /// </summary>
    int currentScreen;

    GameObject generalHeader;
    GameObject statsHeader;

    /// <summary>
    /// Keyed by info type (0 general, 1 stats, in the same order as the dropdown options). Each
    /// value lists the sibling indices of children under a row's PlayerContentGeneral that stay
    /// active for that type. For example, with type 1 the child at index 10 is shown and the child
    /// at index 3 is hidden.
    /// </summary>
    Dictionary<int, List<int>> infoToDisplay = new Dictionary<int, List<int>>()
    {
        { 0, new List<int>{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 18 }  },//general
        { 1, new List<int>{ 0, 1, 2, 9, 10, 11, 12, 13, 14, 15 } }//stats
    };

    public SquadListInternational(GameObject squadScreen, GameObject screenPanel, int currSCreen)
    {
        // Stores the screen root, the row container and the screen code that choose which child
        // paths and buttons each row uses.
        screen = squadScreen;
        panel = screenPanel;
        currentScreen = currSCreen;
    }
    public void PopulateTeamPlayers(int clubID)
    {
        // Rebuilt from scratch on each call, so players marked for an earlier club do not carry
        // over.
        teamPlayers = new Dictionary<int, bool>();
        List<int> players = InternationalGame.Instance.g_ClubPlayer[clubID].players.ToList<int>();
        int startNum = 0;
        for (int i = 0; i < players.Count; i++)
        {
            // The cap counts only players who pass GetFirstTeam, in list order. If 25 players
            // qualify, the first 23 are marked and the last two are not.
            if(startNum < 23 && InternationalPlayer.GetFirstTeam(players[i]))
            {
                teamPlayers[players[i]] = true;
                startNum++;
            }
        }
    }
    void populatePlayerStatsData(int teamID)
    {
        // Cleared first so a second call does not leave duplicate rows for the same player ahead
        // of the fresh ones.
        squadStats.Clear();

        // Any exception stops the fill at that point, leaving squadStats holding only the rows
        // added before it.
        try
        {
            List<int> players = InternationalGame.Instance.g_ClubPlayer[teamID].players.ToList<int>();
            foreach (int player in players)
            {
                List<PlayerStats> pStats = InternationalPlayer.GetStats(player);
                // A player with no stats still gets an all-zero row, so index lookups by player ID
                // find an entry for them.
                if (pStats.Count == 0)
                {
                    squadStats.Add(new float[] { player, 0f, 0f, 0f, 0f, 0f, 0f, 0f });
                }
                else
                {
                    // A player with several stat entries gets one row per entry. Lookups by ID
                    // only ever read the first of these.
                    for (int i = 0; i < pStats.Count; i++)
                    {
                        PlayerStats stats = pStats[i];
                        squadStats.Add(new float[] { player, stats.App, stats.GS, stats.Ass, stats.MoM, stats.AvP, stats.YC, stats.RC });
                    }
                }
            }
        }
        catch (Exception) { }
    }

    //draw squad logic -------------------------------->>
    public void DrawSquad(int teamID)
    {
        InternationalGame ig = InternationalGame.Instance;

        GameObject playerRowPrefab = panel.transform.Find("PlayerRow").gameObject;
        // The template is switched on before cloning so that each clone starts active. It is
        // switched off again once all rows exist, so the template itself never shows in the list.
        playerRowPrefab.SetActive(true);

        clubID = teamID;
        // Must run before any DrawSquadRow call, because DrawSquadRow reads teamPlayers to set
        // each row's firstTeam flag.
        PopulateTeamPlayers(teamID);
        List<int> squad = InternationalClub.GetPlayers(teamID);
        List<KeyValuePair<int, List<int>>> sortedPlayers = SortSquadByPosAndRating(squad);
        for (int i = 0; i < sortedPlayers.Count; i++)
        {
            int playerID = sortedPlayers[i].Key;
            // Rows are looked up by the name "Player<ID>". A player who already has a row is
            // skipped and keeps their existing row and position in the list.
            if(panel.transform.Find("Player" + playerID) == null)
            {
                GameObject playerClone = UnityEngine.Object.Instantiate(playerRowPrefab, panel.transform, false);
                // Copies the template's scale onto the clone, so the clone matches the template's
                // size under the panel.
                playerClone.transform.localScale = playerRowPrefab.transform.localScale;

                DrawSquadRow(playerID, playerClone, teamID);
                if (i == 0) selectedPlayerID = playerID;
            }
        }
        playerRowPrefab.SetActive(false);
        // Runs after all rows are drawn, so it sees any change the row code made to currentScreen.
        SquadListScreenSpecifics();
    }
    void SquadListScreenSpecifics()
    {
        // Both codes do the same work. It caches the two header objects that ShowPlayerInfo
        // toggles, wires the sort toggles and filters rows to the first team. Any other code
        // leaves the headers unset.
        switch (currentScreen)
        {
            case 203:
                generalHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerGeneralHeaders").gameObject;
                statsHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerStatslHeader").gameObject;

                SetupHeadingToggledButtons();
                SquadShowTeam();
                break;
            case 210:
                generalHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerGeneralHeaders").gameObject;
                statsHeader = screen.transform.Find("SquadContainer").transform.Find("PlayerStatslHeader").gameObject;

                SetupHeadingToggledButtons();
                SquadShowTeam();
                break;
        }
    }
    public void ClearSquadList()
    {
        // Every row except the template is removed.
        foreach (Transform child in panel.transform)
        {
            if (child.name != "PlayerRow")
            {
                // Destroy only takes effect at the end of the frame, so the dying row is renamed
                // first. A DrawSquad in the same frame then will not find it as "Player<ID>" and
                // skip drawing that player.
                child.name = "ToboDeleted";
                UnityEngine.Object.Destroy(child.gameObject);
            }

        }
    }
    void SquadRowScreenSpecifics(GameObject playerClone, int playerID)
    {
        int playerIndex = squadStats.FindIndex(X => X[0] == playerID);
        DateTime currDate = InternationalGame.Instance.CurrentDate;
        Color positionColor = Player.GetPositionColour(playerID);
        PlayerAttributes playerAttributes = Attributes.GetAttributesForDisplay(playerID);

        // Any player whose club differs from the first managed club switches the screen code to
        // 210 for this row and every row drawn after it, except on screen 21. Later rows then lose
        // the remove button.
        if (InternationalPlayer.GetClubID(playerID) != InternationalGame.Instance.ManagedClub[0].ClubID && currentScreen != 21)
            currentScreen = 210;

        switch (currentScreen)
        {
            // Fills the general columns. groupedAttrs holds rating at index 0, defense at 1 and
            // attack at 2. Attack and defense show "??" for -1, and a negative rating shows the
            // hidden-attribute string.
            case 203:
                playerClone.transform.Find("PlayerContentGeneral/POSImage").GetComponent<Image>().color = positionColor;
                playerClone.transform.Find("PlayerContentGeneral/PlayerPos").GetComponent<Text>().color = positionColor;
                playerClone.transform.Find("PlayerContentGeneral/PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                playerClone.transform.Find("PlayerContentGeneral/PlayerName").GetComponent<Text>().text = Player.GetName(playerID);
                playerClone.transform.Find("PlayerContentGeneral/PlayerCondition").GetComponent<Text>().text = InternationalPlayer.GetFitness(playerID, currDate).ToString() + "%";
                playerClone.transform.Find("PlayerContentGeneral/PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
                playerClone.transform.Find("PlayerContentGeneral/PlayerMoral").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(InternationalPlayer.GetMorale(playerID, currDate));
                playerClone.transform.Find("PlayerContentGeneral/Attack/Num").GetComponent<Text>().text = playerAttributes.groupedAttrs[2] != -1 ? playerAttributes.groupedAttrs[2].ToString() : "??";
                playerClone.transform.Find("PlayerContentGeneral/Defense/Num").GetComponent<Text>().text = playerAttributes.groupedAttrs[1] != -1 ? playerAttributes.groupedAttrs[1].ToString() : "??";
                int rating = playerAttributes.groupedAttrs[0];
                playerClone.transform.Find("PlayerContentGeneral/PlayerRating/Image/Num").GetComponent<Text>().text = rating < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : rating.ToString();

                playerClone.GetComponent<Button>().onClick.AddListener(() => {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });

                InternationalPlayer.GetPlayerInfoString(playerID, clubID, playerClone);

                // Before a fixed cutoff date, the remove header and each row's remove button are
                // shown, and the button opens the transfer search screen for that player. From the
                // cutoff on, both are hidden.
                DateTime natChangesTime = DateTime.ParseExact("11/06/2018", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                if (InternationalGame.Instance.CurrentDate >= natChangesTime)
                {
                    screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Remove").gameObject.SetActive(false);
                    playerClone.transform.Find("PlayerContentGeneral/RemovePlayerBtn").gameObject.SetActive(false);
                }
                else
                {
                    screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Remove").gameObject.SetActive(true);
                    playerClone.transform.Find("PlayerContentGeneral/RemovePlayerBtn").gameObject.SetActive(true);
                    playerClone.transform.Find("PlayerContentGeneral/RemovePlayerBtn").GetComponent<Button>().onClick.AddListener(() => {
                        UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.TransferSearch, playerID);
                    });
                }
                break;
            // Same fill as 203, except the remove header and button are always hidden.
            case 210:
                playerClone.transform.Find("PlayerContentGeneral/POSImage").GetComponent<Image>().color = positionColor;
                playerClone.transform.Find("PlayerContentGeneral/PlayerPos").GetComponent<Text>().color = positionColor;
                playerClone.transform.Find("PlayerContentGeneral/PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                playerClone.transform.Find("PlayerContentGeneral/PlayerName").GetComponent<Text>().text = Player.GetName(playerID);
                playerClone.transform.Find("PlayerContentGeneral/PlayerCondition").GetComponent<Text>().text = InternationalPlayer.GetFitness(playerID, currDate).ToString() + "%";
                playerClone.transform.Find("PlayerContentGeneral/PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
                playerClone.transform.Find("PlayerContentGeneral/PlayerMoral").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(InternationalPlayer.GetMorale(playerID, currDate));
                playerClone.transform.Find("PlayerContentGeneral/Attack/Num").GetComponent<Text>().text = playerAttributes.groupedAttrs[2] != -1 ? playerAttributes.groupedAttrs[2].ToString() : "??";
                playerClone.transform.Find("PlayerContentGeneral/Defense/Num").GetComponent<Text>().text = playerAttributes.groupedAttrs[1] != -1 ? playerAttributes.groupedAttrs[1].ToString() : "??";
                rating = playerAttributes.groupedAttrs[0];
                playerClone.transform.Find("PlayerContentGeneral/PlayerRating/Image/Num").GetComponent<Text>().text = rating < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : rating.ToString();

                playerClone.GetComponent<Button>().onClick.AddListener(() => {
                    UI.GetInstance().ShowPlayerPageInt(playerID);
                });

                InternationalPlayer.GetPlayerInfoString(playerID, clubID, playerClone);
                screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Remove").gameObject.SetActive(false);
                playerClone.transform.Find("PlayerContentGeneral/RemovePlayerBtn").gameObject.SetActive(false);
                
                break;
            // This layout uses the PlayerContent child instead of PlayerContentGeneral and shows
            // only position and name. Both the compare button and a click on the row start a
            // comparison with this player.
            case 21:
                playerClone.transform.Find("PlayerContent/POSImage").GetComponent<Image>().color = positionColor;
                playerClone.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().color = positionColor;
                playerClone.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                playerClone.transform.Find("PlayerContent/PlayerName").GetComponent<Text>().text = Player.GetName(playerID);

                playerClone.transform.Find("PlayerContent/CompareBtn").GetComponent<Button>().onClick.AddListener(() => {
                    ModalController.Instance().playerProfileScreenInt.ComparePlayer(playerID);
                });
                playerClone.GetComponent<Button>().onClick.AddListener(() => {
                    ModalController.Instance().playerProfileScreenInt.ComparePlayer(playerID);
                });
                break;
        }
    }
    //click events ---------------------->>
    public void SquadShowTeam()
    {
        // Skips the template and touches only rows whose player currently belongs to clubID. Each
        // such row is shown if its firstTeam flag is set and hidden otherwise. Rows of players
        // from other clubs keep whatever state they had.
        int limit = panel.transform.childCount;
        for (int i = 0; i < limit; i++)
        {
            if (panel.transform.GetChild(i).name != "PlayerRow")
            {
                GameObject child = panel.transform.GetChild(i).gameObject;
                bool firsTeam = child.transform.GetComponent<PlayerRow>().firstTeam;
                int childClubID = InternationalPlayer.GetClubID(child.transform.GetComponent<PlayerRow>().playerID);
                if (childClubID == clubID)
                    child.SetActive(firsTeam);
            }
        }
    }
    public void DrawSquadRow(int playerID, GameObject playerClone, int teamID)
    {
        // The name and the PlayerRow fields set here are what later find, filter and sort this
        // row: Find by "Player<ID>", SquadShowTeam by firstTeam, SquadShowPlayersInPos by
        // playerPosition, and ShowPlayerInfo by playerID.
        playerClone.name = "Player" + playerID;
        playerClone.GetComponent<PlayerRow>().firstTeam = teamPlayers.ContainsKey(playerID) ? true : false;
        playerClone.GetComponent<PlayerRow>().playerPosition = Player.GetPosition(playerID);
        playerClone.GetComponent<PlayerRow>().playerID = playerID;
        SquadRowScreenSpecifics(playerClone, playerID);
    }
    void SetupHeadingToggledButtons()
    {
        // Scans the first three children of SquadContainer. Each ToggleButton among their children
        // sorts the rows using its own object name, so those names must match the cases in
        // SortPlayerRows.
        for (int i = 0; i < 3; i++)
        {
            foreach (Transform child in screen.transform.Find("SquadContainer").GetChild(i))
            {
                if (child.GetComponent<ToggleButton>() != null)
                {
                    child.GetComponent<ToggleButton>().onClick.AddListener((bool a) => {
                        SortPlayerRows(child.GetComponent<ToggleButton>(), child.transform.name);
                    });

                }

            }
        }
    }
    //sorting logic -------------------------------->>
    public List<KeyValuePair<int, List<int>>> SortSquadByPosAndRating(List<int> Players, bool accending = true)
    {
        Dictionary<int, List<int>> playerRowProps = new Dictionary<int, List<int>>();
        foreach (int playerID in Players)
        {
            // Each entry holds [position, rating as an int]. Players is added to a Dictionary, so
            // a duplicate ID throws.
            playerRowProps.Add(playerID, new List<int> { Player.GetPosition(playerID, true), (int)PlayerData.GetRating(playerID) });
        }
        List<KeyValuePair<int, List<int>>> sortedPlayers = playerRowProps.ToList();
        int multiplyer = 1;
        if (!accending)
            multiplyer = -1;
        // Only the position order flips with the accending flag; ties on position always put the
        // higher rating first. For example, A(pos 1, rating 70), B(pos 1, rating 80) and C(pos 2,
        // rating 60) sort ascending as B, A, C, and descending as C, B, A.
        sortedPlayers.Sort(delegate (KeyValuePair<int, List<int>> x, KeyValuePair<int, List<int>> y) {
            int result = multiplyer * x.Value[0].CompareTo(y.Value[0]);
            if (result != 0) return result;
            else return -1 * x.Value[1].CompareTo(y.Value[1]);
        });
        return sortedPlayers;
    }
    public void SquadSortRowsByPosRating(bool accending)
    {
        InternationalGame ig = InternationalGame.Instance;
        int currClubID = clubID;
        List<int> squad = InternationalClub.GetPlayers(currClubID);
        // The method group GetFirstTeam serves as the filter, keeping only the players it returns
        // true for.
        if (isSquadModal) { squad = squad.Where(InternationalPlayer.GetFirstTeam).ToList(); }
        List<KeyValuePair<int, List<int>>> positionSortedPlayers = SortSquadByPosAndRating(squad, accending);
        for (int i = 0; i < positionSortedPlayers.Count; i++)
        {
            int playerID = positionSortedPlayers[i].Key;
            // Rows are placed from sibling index 2 onward, leaving the first two slots in front of
            // the sorted rows. Every player in the list needs a drawn row, since Find is used
            // directly.
            panel.transform.Find("Player" + playerID).SetSiblingIndex((i + 2));
        }
    }
    public void SquadSortRowsByString(bool accending, string ColumnName)
    {
        InternationalGame ig = InternationalGame.Instance;
        int currClubID = clubID;
        List<int> squad = InternationalClub.GetPlayers(currClubID);
        if (isSquadModal) { squad = squad.Where(InternationalPlayer.GetFirstTeam).ToList(); }
        Dictionary<int, string> playerRowProps = new Dictionary<int, string>();
        foreach (int playerID in squad)
        {
            // Only "PlayerName" adds entries. Any other column leaves the dictionary empty, so
            // nothing moves.
            if (ColumnName == "PlayerName") { playerRowProps.Add(playerID, Player.GetName(playerID)); }
        }
        List<KeyValuePair<int, string>> sortedPlayers = playerRowProps.ToList();
        int multiplyer = 1;
        if (!accending)
            multiplyer = -1;
        // Uses string.CompareTo, which compares by the current culture. Descending order flips the
        // sign, so names run from Z to A.
        sortedPlayers.Sort(delegate (KeyValuePair<int, string> x, KeyValuePair<int, string> y) {
            return multiplyer * x.Value.CompareTo(y.Value);
        });
        for (int i = 0; i < sortedPlayers.Count; i++)
        {
            int playerID = sortedPlayers[i].Key;
            panel.transform.Find("Player" + playerID).SetSiblingIndex((i + 2));
        }
    }
    public void SquadSortRowsByInt(bool accending, string ColumnName)
    {
        InternationalGame ig = InternationalGame.Instance;
        int currClubID = clubID;
        List<int> squad = InternationalClub.GetPlayers(currClubID);
        if (isSquadModal) { squad = squad.Where(InternationalPlayer.GetFirstTeam).ToList(); }
        Dictionary<int, int> playerRowProps = new Dictionary<int, int>();
        foreach (int playerID in squad)
        {
            PlayerAttributes playerAttributes = Attributes.GetAttributesForDisplay(playerID);
            int rating = 0, attack = 0, defense = 0;

            // Both branches read the same indices: rating 0, attack 2, defense 1.
            if (playerAttributes.isKeeper)
            {
                rating = playerAttributes.groupedAttrs[0];
                attack = playerAttributes.groupedAttrs[2];
                defense = playerAttributes.groupedAttrs[1];
            }
            else
            {
                rating = playerAttributes.groupedAttrs[0];
                attack = playerAttributes.groupedAttrs[2];
                defense = playerAttributes.groupedAttrs[1];
            }
            
            // The column key chooses which value each player is sorted by. A hidden attribute
            // stays at -1, so in ascending order it sorts before every shown value. A column not
            // listed here adds nothing, and no row is reordered.
            if (ColumnName == "PlayerAge") { playerRowProps.Add(playerID, (int)Player.GetAge(playerID)); }
            else if (ColumnName == "PlayerRating") { playerRowProps.Add(playerID, rating); }
            else if (ColumnName == "PlayerMoral") { playerRowProps.Add(playerID, (int)InternationalPlayer.GetMorale(playerID)); }
            else if (ColumnName == "PlayerCondition") { playerRowProps.Add(playerID, (int)InternationalPlayer.GetFitness(playerID)); }
            else if (ColumnName == "Attack") { playerRowProps.Add(playerID, attack); }
            else if (ColumnName == "Defense") { playerRowProps.Add(playerID, defense); }
            else if (ColumnName == "PlayerValue") { playerRowProps.Add(playerID, (int)Player.GetValue(playerID)); }
        }
        List<KeyValuePair<int, int>> sortedPlayers = playerRowProps.ToList();
        int multiplyer = 1;
        if (!accending)
            multiplyer = -1;
        sortedPlayers.Sort(delegate (KeyValuePair<int, int> x, KeyValuePair<int, int> y) {
            return multiplyer * x.Value.CompareTo(y.Value);
        });
        for (int i = 0; i < sortedPlayers.Count; i++)
        {
            int playerID = sortedPlayers[i].Key;
            panel.transform.Find("Player" + playerID).SetSiblingIndex((i + 2));
        }
    }
    public void SquadSortRowsByStats(bool accending, string ColumnName)
    {
        InternationalGame ig = InternationalGame.Instance;
        int currClubID = clubID;
        // Reads the club's full player list and ignores isSquadModal. Each player needs an entry
        // in squadStats, which ShowPlayerInfo(1) fills. The column keys map to the squadStats
        // layout: App 1, Goals 2, Ass 3, MoM 4, Avg 5, YC 6, RC 7.
        List<int> squad = InternationalGame.Instance.g_ClubPlayer[currClubID].GetPlayersNonStatic();
        Dictionary<int, float> playerRowProps = new Dictionary<int, float>();
        foreach (int playerID in squad)
        {
            int playerIndex = squadStats.FindIndex(x => x[0] == playerID);
            if (ColumnName == "PlayerApp") { playerRowProps.Add(playerID, squadStats[playerIndex][1]); }
            else if (ColumnName == "PlayerGoals") { playerRowProps.Add(playerID, squadStats[playerIndex][2]); }
            else if (ColumnName == "PlayerAss") { playerRowProps.Add(playerID, squadStats[playerIndex][3]); }
            else if (ColumnName == "PlayerMoM") { playerRowProps.Add(playerID, squadStats[playerIndex][4]); }
            else if (ColumnName == "PlayerAvg") { playerRowProps.Add(playerID, squadStats[playerIndex][5]); }
            else if (ColumnName == "PlayerYC") { playerRowProps.Add(playerID, squadStats[playerIndex][6]); }
            else if (ColumnName == "PlayerRC") { playerRowProps.Add(playerID, squadStats[playerIndex][7]); }
        }
        List<KeyValuePair<int, float>> sortedPlayers = playerRowProps.ToList();
        int multiplyer = 1;
        if (!accending)
            multiplyer = -1;
        // float.CompareTo, with the sign flipped for descending order. For example, goal counts 3,
        // 0, 5 order as 0, 3, 5 ascending and 5, 3, 0 descending.
        sortedPlayers.Sort(delegate (KeyValuePair<int, float> x, KeyValuePair<int, float> y) {
            return multiplyer * x.Value.CompareTo(y.Value);
        });
        for (int i = 0; i < sortedPlayers.Count; i++)
        {
            int playerID = sortedPlayers[i].Key;
            panel.transform.Find("Player" + playerID).SetSiblingIndex((i + 2));
        }
    }
    public void PopulatedSortOrderDropdown(Dropdown dropdown)
    {
        // Option 0 is general and option 1 is stats. These indices match the infoType values that
        // ShowPlayerInfo and infoToDisplay expect. The label is set directly to the first option's
        // text.
        dropdown.ClearOptions();
        dropdown.options.Add(new Dropdown.OptionData { text = Translation.GetText("general") });
        dropdown.options.Add(new Dropdown.OptionData { text = Translation.GetText("stats") });
        dropdown.transform.Find("Label").GetComponent<Text>().text = Translation.GetText("general");
    }
    /// Players info selection logic -------------------------------->>
    public void ShowPlayerInfo(int infoType)
    {
        GameObject screenContainer = screen.transform.Find("SquadContainer").gameObject;
        switch (infoType)
        {
            // Only the stats view needs data loading. It rebuilds squadStats from the current
            // clubID before the rows are filled.
            case 0:
                break;
            case 1:
                populatePlayerStatsData(clubID);
                break;
        }
        // A header is active only when its sibling index equals infoType. This only works because
        // the general header sits at index 0 and the stats header at index 1 under SquadContainer.
        // It also needs DrawSquad to have cached both headers.
        generalHeader.SetActive(generalHeader.transform.GetSiblingIndex() == infoType);
        statsHeader.SetActive(statsHeader.transform.GetSiblingIndex() == infoType);

        // Starts at child 1, so child 0 is never changed. Each remaining child must have
        // PlayerContentGeneral, PlayerContentStats and a PlayerRow component.
        for (int i = 1; i < panel.transform.childCount; i++)
        {
            GameObject childGeneral = panel.transform.GetChild(i).transform.Find("PlayerContentGeneral").gameObject;
            GameObject childYouth = panel.transform.GetChild(i).transform.Find("PlayerContentGeneral").gameObject;
            GameObject childStats = panel.transform.GetChild(i).transform.Find("PlayerContentStats").gameObject;
            int playerID = panel.transform.GetChild(i).GetComponent<PlayerRow>().playerID;
            if (infoType == 1)
            {
                childStats.SetActive(true);
                childYouth.SetActive(false);
                Color positionColor = Player.GetPositionColour(playerID);
                childStats.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID);
                childStats.transform.Find("POSImage").GetComponent<Image>().color = positionColor;
                childStats.transform.Find("PlayerPos").GetComponent<Text>().color = positionColor;
                childStats.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                // Takes the player's first stat line. Each value is shown with float.ToString.
                int playerInex = squadStats.FindIndex(y => y[0] == playerID);
                childStats.transform.Find("PlayerApp").GetComponent<Text>().text = squadStats[playerInex][1].ToString();
                childStats.transform.Find("PlayerGoals").GetComponent<Text>().text = squadStats[playerInex][2].ToString();
                childStats.transform.Find("PlayerAssists").GetComponent<Text>().text = squadStats[playerInex][3].ToString();
                childStats.transform.Find("PlayerMoM").GetComponent<Text>().text = squadStats[playerInex][4].ToString();
                childStats.transform.Find("PlayerYellow").GetComponent<Text>().text = squadStats[playerInex][6].ToString();
                childStats.transform.Find("PlayerRed").GetComponent<Text>().text = squadStats[playerInex][7].ToString();
                // A zero average means no rated games and shows "-". Any other value shows with
                // two decimals, so 6.5 becomes "6.50".
                if (squadStats[playerInex][5] == 0)
                { childStats.transform.Find("PlayerAvg").GetComponent<Text>().text = "-"; }
                else { childStats.transform.Find("PlayerAvg").GetComponent<Text>().text = squadStats[playerInex][5].ToString("N2"); }
            }
            else
            {
                childStats.SetActive(false);
                childYouth.SetActive(true);
            }
            // Shows only the general-content children whose sibling index is listed for this info
            // type.
            foreach (Transform child in childGeneral.transform)
            {
                if (infoToDisplay[infoType].Contains(child.GetSiblingIndex()))
                {
                    child.gameObject.SetActive(true);
                    DateTime natChangesTime = DateTime.ParseExact("11/06/2018", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The child at index 18 is listed for the general view but is still hidden
                    // once the cutoff date has passed, or when the list is not the current user's
                    // club.
                    if(child.GetSiblingIndex() == 18 && (InternationalGame.Instance.CurrentDate >= natChangesTime || clubID != InternationalGame.Instance.GetCurrentUserClubID()))
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }
    public void SortPlayerRows(ToggleButton toggleButton, string toggleName)
    {
        // Maps a header toggle's object name to a sort method and column key, and uses the
        // toggle's isToggled state as the ascending flag. A name not listed here does nothing.
        switch (toggleName)
        {
            case "Pos":
                SquadSortRowsByPosRating(toggleButton.isToggled);
                break;
            case "Name":
                SquadSortRowsByString(toggleButton.isToggled, "PlayerName");
                break;
            case "Rating":
                SquadSortRowsByInt(toggleButton.isToggled, "PlayerRating");
                break;
            case "Age":
                SquadSortRowsByInt(toggleButton.isToggled, "PlayerAge");
                break;
            case "Value":
                SquadSortRowsByInt(toggleButton.isToggled, "PlayerValue");
                break;
            case "Condition":
                SquadSortRowsByInt(toggleButton.isToggled, "PlayerCondition");
                break;
            case "PlayerMoral":
                SquadSortRowsByInt(toggleButton.isToggled, "PlayerMoral");
                break;
            case "Appearances":
                SquadSortRowsByStats(toggleButton.isToggled, "PlayerApp");
                break;
            case "Goals":
                SquadSortRowsByStats(toggleButton.isToggled, "PlayerGoals");
                break;
            case "Assists":
                SquadSortRowsByStats(toggleButton.isToggled, "PlayerAss");
                break;
            case "Mom":
                SquadSortRowsByStats(toggleButton.isToggled, "PlayerMoM");
                break;
            case "Yellow":
                SquadSortRowsByStats(toggleButton.isToggled, "PlayerYC");
                break;
            case "Red":
                SquadSortRowsByStats(toggleButton.isToggled, "PlayerRC");
                break;
            case "Attack":
                SquadSortRowsByInt(toggleButton.isToggled, "Attack");
                break;
            case "Defense":
                SquadSortRowsByInt(toggleButton.isToggled, "Defense");
                break;
        }
    }
    public void SquadShowPlayersInPos(int position, int playerID)
    {
        int limit = panel.transform.childCount;
        for (int i = 0; i < limit; i++)
        {
            // Skips the template. The row for playerID is always hidden. Any other row is shown
            // only if its position bits overlap the mask. For example, mask 6 (binary 110) shows
            // rows with position 2 or 4 and hides position 1.
            if (panel.transform.GetChild(i).name != "PlayerRow")
            {
                GameObject child = panel.transform.GetChild(i).gameObject;
                int childPosition = child.transform.GetComponent<PlayerRow>().playerPosition;
                if (playerID == child.transform.GetComponent<PlayerRow>().playerID)
                {
                    child.SetActive(false);
                    continue;
                }
                child.SetActive((childPosition & position) != 0);
            }
        }
    }
    //getters & setters -------------------------------->>
    public void SetClubID(int clubid)
    {
        // Sets the club that the sort methods, SquadShowTeam and ShowPlayerInfo work on.
        clubID = clubid;
    }
    public void SetSquadModalFlag(bool squadModal)
    {
        isSquadModal = squadModal;
    }
    public void SetPanel(GameObject newPanel)
    {
        // Every later lookup, draw, sort and filter acts on the new container. Rows already built
        // under the old panel are not moved.
        panel = newPanel;
    }
}
