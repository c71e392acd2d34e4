/*
 * Sets up and refreshes a squad list screen for international play in one of two modes: the
 * managed club's own squad on screen 203, or another team's squad on screen 210 with the add
 * button hidden. An Init method picks the screen object and mode, and InitSquadScreen builds a
 * SquadListInternational and wires the add button and sort dropdown. TranslateSquadScreen then
 * fills the title and header labels. DrawSquadInternational clears the list, returns the dropdown
 * to its first option and draws the given team. One of the Init methods must run first, since
 * later calls rely on the screen and list objects it creates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class SquadScreenInternational : MonoBehaviour
{
    public GameObject squadScreen;
    private bool isOwnSquad;
    private int teamID;
    private Dictionary<int, bool> teamPlayers;

    private GameObject overlayCanvas;
    private SquadListInternational squadListInternational;

    public void InitManagedSquadScreen()
    {
        isOwnSquad = true;
        // Screen index 203 matches the list id that InitSquadScreen passes when isOwnSquad is
        // true.
        squadScreen = UI.screens[203];
        overlayCanvas = GameObject.Find("OverlayCanvas");
        InitSquadScreen();
        // Only the first managed club is drawn here. The unmanaged path draws nothing until a
        // caller invokes DrawSquadInternational.
        DrawSquadInternational(InternationalGame.Instance.ManagedClub[0].ClubID);
        TranslateSquadScreen();

    }

    public void InitUnmanagedSquadScreen()
    {
        isOwnSquad = false;
        squadScreen = UI.screens[210];
        overlayCanvas = GameObject.Find("OverlayCanvas");
        InitSquadScreen();
        // This runs after InitSquadScreen because that method finds and wires the add button in
        // both modes. Hiding it later overrides that for other teams' squads.
        squadScreen.transform.Find("AddPlayerButton").gameObject.SetActive(false);
        TranslateSquadScreen();

    }

    public void InitSquadScreen()
    {
        GameObject squadList = squadScreen.transform.Find("SquadContainer/ScrollView/SquadPanel").gameObject;

        // isOwnSquad must already be set by the calling Init method, so the list id (203 or 210)
        // matches the screen index chosen there.
        if (isOwnSquad)
        {
            squadListInternational = new SquadListInternational(squadScreen, squadList, 203);
        }
        else
        {
            squadListInternational = new SquadListInternational(squadScreen, squadList, 210);
        }

        GameObject squadContainer = squadScreen.transform.Find("SquadContainer").gameObject;
        GameObject dropdown = squadScreen.transform.Find("Dropdown").gameObject;
        GameObject addPlayerButton = squadScreen.transform.Find("AddPlayerButton").gameObject;
        addPlayerButton.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("add");

        // Initiate add button
        Button btn3 = addPlayerButton.transform.GetComponent<Button>();
        // Clearing earlier listeners first means a repeated init still leaves a single handler, so
        // one click opens the transfer search screen once.
        btn3.onClick.RemoveAllListeners();
        btn3.onClick.AddListener(() =>
        {
            UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.TransferSearch, null); 
        });

        // Initiate dropdown
        GameObject ddLabel = dropdown.transform.Find("Label").gameObject;
        
        ddLabel.GetComponent<Text>().text = Translation.GetText("general");

        Dropdown sortDropdown = squadScreen.transform.Find("Dropdown").GetComponent<Dropdown>();

        squadListInternational.PopulatedSortOrderDropdown(sortDropdown);

        // The changed value is the selected option's index. It is passed to ShowPlayerInfo to
        // choose which player columns the list shows.
        sortDropdown.onValueChanged.AddListener((int a) =>
        {
            squadListInternational.ShowPlayerInfo(sortDropdown.value);
        });
        
    }

    static UnityAction aug;
    public void ResetSquadScreen()
    {
        ResetSquadScreen(null);
    }
    public void ResetSquadScreen(SquadScreenStackOpts opts)
    {
        GameObject squadScrollView = squadScreen.transform.Find("SquadContainer/ScrollView").gameObject;
        GameObject squadList = squadScrollView.transform.Find("SquadPanel").gameObject;
        Dropdown sortDropdown = squadScreen.transform.Find("Dropdown").GetComponent<Dropdown>();
        ScrollRect squadScrollRect = squadScrollView.GetComponent<ScrollRect>();

        // The old rows are removed before any redraw, so DrawSquadInternational never appends a
        // second copy of a squad.
        squadListInternational.ClearSquadList();

        #region Sorting Dropdown

        // Unity's Dropdown raises onValueChanged when its value actually changes. If another
        // option was selected, the listener from InitSquadScreen calls ShowPlayerInfo(0) here.
        sortDropdown.value = 0;
        #endregion
    }

    public void DrawSquadInternational(int teamID)
    {
        // The team id is stored before the reset, then passed on so the list draws that team's
        // players.
        this.teamID = teamID;

        ResetSquadScreen();

        squadListInternational.DrawSquad(teamID);
    }
    private void TranslateSquadScreen()
    {
        // Transform.Find returns null for a missing path, so a renamed child in the screen
        // hierarchy makes the GetComponent call throw.
        squadScreen.transform.Find("TeamTitle/Text").GetComponent<Text>().text = Translation.GetText("team");

        // Player general header
        GameObject playerGeneralHeader = squadScreen.transform.Find("SquadContainer/PlayerGeneralHeaders").gameObject;
        // General header labels for position, name, rating, attack, defence, info, age, condition,
        // morale and remove.
        playerGeneralHeader.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        playerGeneralHeader.transform.Find("Name").GetComponent<Text>().text = Translation.GetText("Squad-Name");
        playerGeneralHeader.transform.Find("Rating").GetComponent<Text>().text = Translation.GetText("Squad-Rating");
        playerGeneralHeader.transform.Find("Attack").GetComponent<Text>().text = Translation.GetText("attacking");
        playerGeneralHeader.transform.Find("Defense").GetComponent<Text>().text = Translation.GetText("defending");
        playerGeneralHeader.transform.Find("Info").GetComponent<Text>().text = Translation.GetText("Squad-Info");
        playerGeneralHeader.transform.Find("Age").GetComponent<Text>().text = Translation.GetText("Squad-Age");
        playerGeneralHeader.transform.Find("Condition").GetComponent<Text>().text = Translation.GetText("Squad-Condition");
        playerGeneralHeader.transform.Find("PlayerMoral").GetComponent<Text>().text = Translation.GetText("Squad-Morale");
        playerGeneralHeader.transform.Find("Remove").GetComponent<Text>().text = Translation.GetText("remove-player");

        // Player stats header
        GameObject playerStatsHeader = squadScreen.transform.Find("SquadContainer/PlayerStatslHeader").gameObject;
        // The stats header repeats position and name, then labels appearances, goals, assists,
        // man-of-the-match, average rating and cards.
        playerStatsHeader.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        playerStatsHeader.transform.Find("Name").GetComponent<Text>().text = Translation.GetText("Squad-Name");
        playerStatsHeader.transform.Find("Appearances").GetComponent<Text>().text = Translation.GetText("Squad-Apps");
        playerStatsHeader.transform.Find("Goals").GetComponent<Text>().text = Translation.GetText("Squad-GoalsScored");
        playerStatsHeader.transform.Find("Assists").GetComponent<Text>().text = Translation.GetText("Squad-Assists");
        playerStatsHeader.transform.Find("Mom").GetComponent<Text>().text = Translation.GetText("MoM");
        playerStatsHeader.transform.Find("AverageRating").GetComponent<Text>().text = Translation.GetText("Squad-AvgPerformance");
        playerStatsHeader.transform.Find("Yellow").GetComponent<Text>().text = Translation.GetText("player-yellow-cards");
        playerStatsHeader.transform.Find("Red").GetComponent<Text>().text = Translation.GetText("player-red-cards");

    }

}
