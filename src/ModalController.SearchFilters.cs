/*
 * Builds and fills the search-related modal dialogs: the player profile, a world search that goes
 * from continent to country to league to clubs, and picker lists for position, role, nationality
 * and country. Each Show or Select method loads a desktop, international or mobile prefab from
 * Resources and passes it to DisplayModal. It stops if that returns null, otherwise clones a named
 * template row or button inside the instance once per data item and wires click listeners. In the
 * world search, a country row calls SelectCountry to fill leagues in the same modal, and a league
 * row calls selectLeague, which opens a results modal of clubs. Picker buttons write their choice
 * into static ClubSearchScreen state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;

public partial class ModalController : MonoBehaviour {

    /// <summary>
    /// Opens the profile modal titled with the player's name, then sets up the PlayerProfileScreen
    /// component found on the new instance and stores it in the playerProfileScreen field.
    /// </summary>
    public void ShowPlayerProfileModal(int playerID) {

        GameObject playerProfileModal = null;
        // The club is looked up with DateTime.MinValue as the date argument, and the result is
        // passed on to InitPlayerProfileScreen along with the ownership flag.
        int clubID = Player.GetClubID(playerID, DateTime.MinValue);
        // True only when the player's club equals the current user's club; the profile screen
        // receives this as its first argument.
        bool myPlayer = clubID == Game.GetCurrentUserClubID();

        playerProfileModal = Game.isDesktop ? Resources.Load<GameObject>("PlayerProfileModal_Desktop") : Resources.Load<GameObject>("Modals/PlayerProfileModal");

        GameObject instance = DisplayModal(playerProfileModal, Player.GetName(playerID, false));
        // DisplayModal can return null; nothing is initialised in that case, and
        // playerProfileScreen keeps its previous value.
        if (instance == null) return;
        playerProfileScreen = instance.GetComponent<PlayerProfileScreen>();
        // InitPlayerProfileScreen runs before ShowPlayer, so the screen has its mode, player and
        // club set before the player is drawn.
        playerProfileScreen.InitPlayerProfileScreen(myPlayer, playerID, clubID);
        playerProfileScreen.ShowPlayer(playerID);

    }
    
    /// <summary>
    /// Finds the open inbox message modal by its instance name, removes it from activeModals,
    /// destroys it, and tears down the shared backdrop when it was the last open modal. If no match
    /// is found, nothing changes.
    /// </summary>
    public void CloseInboxMessageModal()
    {
        if (activeModals.Count > 0)
        {
            GameObject tempModal = null;
            int loc = -1;
            string tempModalName = string.Empty;

            // International takes precedence over desktop; with neither set the suffix stays empty
            // and the plain prefab name is matched.
            if (Game.isInternational)
            {
                tempModalName = "_Int";
            }
            else if (Game.isDesktop)
            {
                tempModalName = "_Desktop";
            }
       
            for (int i = 0; i < numModals; i++)
            {
                // Unity names instantiated objects after the prefab plus "(Clone)", so the match
                // works only on an instance created from that prefab, for example
                // "InboxMessageModal_Desktop(Clone)" on desktop.
                if(activeModals[i].name == "InboxMessageModal" + tempModalName + "(Clone)"){
                    tempModal = activeModals[i];
                    loc = i;
                    break;
                }

            }

            if (tempModal != null){
                // activeModals and numModals are kept in step: the list entry is removed and the
                // counter drops by one together.
                activeModals.RemoveAt(loc);
                GameObject.Destroy(tempModal);
                numModals--;

                // With no modal left, the backdrop object is destroyed and modalPanelActive is
                // cleared, so the next modal has to create a new panel.
                if (numModals == 0)
                {
                    GameObject.Destroy(activeModalPanel);
                    modalPanelActive = false;
                }
            }
        }

    }

    /// <summary>
    /// Opens the world search modal listing the popular countries of either of two continents; each
    /// row leads to SelectCountry for that country in this same modal.
    /// </summary>
    public void SelectContinent(int continentID1, int continentId2) {
        GameObject tempModal = null;

        if (Game.isDesktop) {
            tempModal = Resources.Load<GameObject>("WorldSearchlModal_Desktop");
        }
        else
        {
            tempModal = Resources.Load<GameObject>("Modals/WorldSearchlModal");
        }

        GameObject instance = DisplayModal( tempModal, Translation.GetText("world-search") );
        if (instance == null) return;

        GameObject topPanel = instance.transform.Find("TopPanel").gameObject;
        GameObject botPanel = instance.transform.Find("BottomPanel").gameObject;
        Game game = Game.instance;
        GameObject countryContainer = botPanel.transform.Find("CountryContainer").gameObject;
        GameObject countryContents = countryContainer.transform.Find("Content").gameObject;
        GameObject compHeading = countryContents.transform.Find("CompHeading").gameObject;
        GameObject leagueContents = botPanel.transform.Find("LeagueContainer/Content/LeagueContent").gameObject;
        GameObject leagueHeading = botPanel.transform.Find("LeagueContainer/Content/LeagueHeading").gameObject;
        GameObject countryHeading = countryContents.transform.Find("CountryHeading").gameObject;
        GameObject countryPanel = countryContents.transform.Find("CountryPanel").gameObject;
        GameObject scrollView = countryPanel.transform.Find("ScrollView").gameObject;
        GameObject content = scrollView.transform.Find("CountryContent").gameObject;
        GameObject countryRef = content.transform.Find("CountryRow").gameObject;

        // Sets the localised title and the headings for the country and league columns.
        topPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("world-search");
        countryHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("scout-all-countries");
        leagueHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("AllLeagues");

        countryContainer.SetActive(true);

        (countryContents.transform.Find("CompRow1").gameObject).SetActive(false);
        (countryContents.transform.Find("CompRow2").gameObject).SetActive(false);

        int compID = 0;
        compHeading.SetActive(compID > 0);

        // Clears rows left from an earlier fill, keeping only the template named CountryRow.
        // Destroy takes effect after the frame, so removing children while enumerating the
        // transform does not break the loop.
        foreach (Transform row in content.transform) {
            if (row.name != "CountryRow")
                GameObject.Destroy(row.gameObject);
        }

        // Walks country IDs from 4 up to Count - 1; entries below 4 are never listed.
        for (int i = 4; i < game.g_CountryData.Count; i++) {
            CountryData countryData = game.g_CountryData[i];
            // && binds tighter than ||, so this reads (first continent and popular) or (second
            // continent and popular). A country must be popular either way.
            if (countryData.Continent == continentID1 && countryData.Popular || countryData.Continent == continentId2 && countryData.Popular) {
                GameObject tempRow = GameObject.Instantiate(countryRef);
                tempRow.transform.SetParent(content.transform);
                tempRow.transform.localScale = countryRef.transform.localScale;
                // The row is named after the country code, while its label comes from
                // CountryData.GetName(i).
                tempRow.name = "Country " + countryData.Code;
                tempRow.transform.Find("RowContent/Name").GetComponent<Text>().text = CountryData.GetName(i);
                tempRow.transform.Find("RowContent/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(countryData.Code);
                // Copied into a local so each click handler captures its own ID; the for variable
                // i is shared by all iterations and would be past the end when clicked.
                int countryID = i;
                // A click fills the league list for this country inside the current modal and then
                // makes the league content visible.
                tempRow.GetComponent<Button>().onClick.AddListener(() => {
                    SelectCountry(countryID, instance);
                    leagueContents.SetActive(true);
                } );
                tempRow.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Single-continent form of SelectContinent: it builds the same modal and hierarchy, and lists
    /// only popular countries whose Continent equals continentID.
    /// </summary>
    public void SelectContinent(int continentID) {
        GameObject tempModal = null;

        if (Game.isDesktop) {
            tempModal = Resources.Load<GameObject>("WorldSearchlModal_Desktop");
        }
        else
        {
            tempModal = Resources.Load<GameObject>("Modals/WorldSearchlModal");
        }

        GameObject instance = DisplayModal(tempModal, Translation.GetText("world-search"));
        if (instance == null) return;

        GameObject topPanel = instance.transform.Find("TopPanel").gameObject;
        GameObject botPanel = instance.transform.Find("BottomPanel").gameObject;
        Game game = Game.instance;
        GameObject countryContainer = botPanel.transform.Find("CountryContainer").gameObject;
        GameObject countryContents = countryContainer.transform.Find("Content").gameObject;
        GameObject compHeading = countryContents.transform.Find("CompHeading").gameObject;
        GameObject leagueContents = botPanel.transform.Find("LeagueContainer/Content/LeagueContent").gameObject;
        GameObject leagueHeading = botPanel.transform.Find("LeagueContainer/Content/LeagueHeading").gameObject;
        GameObject countryHeading = countryContents.transform.Find("CountryHeading").gameObject;
        GameObject countryPanel = countryContents.transform.Find("CountryPanel").gameObject;
        GameObject scrollView = countryPanel.transform.Find("ScrollView").gameObject;
        GameObject content = scrollView.transform.Find("CountryContent").gameObject;
        GameObject countryRef = content.transform.Find("CountryRow").gameObject;

        topPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("world-search");
        countryHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("scout-all-countries");
        leagueHeading.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("AllLeagues");

        countryContainer.SetActive(true);

        (countryContents.transform.Find("CompRow1").gameObject).SetActive(false);
        (countryContents.transform.Find("CompRow2").gameObject).SetActive(false);

        int compID = 0;
        compHeading.SetActive(compID > 0);

        // Keeps the CountryRow template and destroys every other row, as in the two-continent
        // form.
        foreach (Transform row in content.transform) {
            if (row.name != "CountryRow")
                GameObject.Destroy(row.gameObject);
        }

        // Starts at ID 4 as in the other overload; each matching row's click handler captures its
        // own copy of the ID.
        for (int i = 4; i < game.g_CountryData.Count; i++) {
            CountryData countryData = game.g_CountryData[i];
            if (countryData.Continent == continentID && countryData.Popular) {
                GameObject tempRow = GameObject.Instantiate(countryRef);
                tempRow.transform.SetParent(content.transform);
                tempRow.transform.localScale = countryRef.transform.localScale;
                tempRow.name = "Country " + countryData.Code;
                tempRow.transform.Find("RowContent/Name").GetComponent<Text>().text = CountryData.GetName(i);
                tempRow.transform.Find("RowContent/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(countryData.Code);
                int countryID = i;
                tempRow.GetComponent<Button>().onClick.AddListener(() => {
                    SelectCountry(countryID, instance);
                    leagueContents.SetActive(true);
                } );
                tempRow.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refills the league list of an open world search modal with every league whose AssociationID
    /// equals countryID; each row opens the club results for that league.
    /// </summary>
    public void SelectCountry(int countryID, GameObject currentInstance) {
        Game game = Game.instance;
        Dictionary<int, LeagueData> allLeagues = game.g_LeagueData;
        GameObject topPanel = currentInstance.transform.Find("TopPanel").gameObject;
        GameObject botPanel = currentInstance.transform.Find("BottomPanel").gameObject;
        GameObject leagueContainer = botPanel.transform.Find("LeagueContainer").gameObject;
        GameObject leagueContents = leagueContainer.transform.Find("Content").gameObject;
        GameObject leagueContent = leagueContents.transform.Find("LeagueContent").gameObject;

        // Removes league rows from a previous country, keeping the LeagueRow template that the
        // clones below are made from.
        foreach (Transform league in leagueContents.transform.Find("LeagueContent")) {
            if (league.name != "LeagueRow") {
                GameObject.Destroy(league.gameObject);
            }
        }

        GameObject leagueRef = leagueContents.transform.Find("LeagueContent/LeagueRow").gameObject;

        // A full scan of all leagues; the foreach variable is fresh per iteration, so each click
        // handler calls selectLeague with its own league's ID.
        foreach (LeagueData league in game.g_LeagueData.Values) {
            if (league.AssociationID == countryID) {
                GameObject tempLeague = GameObject.Instantiate(leagueRef);
                tempLeague.transform.SetParent(leagueRef.transform.parent);
                tempLeague.transform.localScale = leagueRef.transform.localScale;
                tempLeague.name = "League" + league.LeagueID;
                (tempLeague.transform.Find("RowContent").transform.Find("Name")).GetComponent<Text>().text = league.Name;
                // The logo download runs as a coroutine on this component, so its lifetime is tied
                // to the controller. The logo filename, the shared league image cache and a cache
                // key are passed along with the target Image.
                StartCoroutine(game.LoadImage(Helpers.GetLeagueImageUrl(league.PhotoFilename), league.PhotoFilename, tempLeague.transform.Find("RowContent/Image").GetComponent<Image>(), game.cachedLeagueImages, "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));
                tempLeague.GetComponent<Button>().onClick.AddListener(() => {
                    selectLeague(league.LeagueID);
                } );

                tempLeague.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Opens a results modal listing every club whose league is leagueID. Each row shows nation
    /// flag, name, league and logo; a click draws that club's screen and then closes every modal.
    /// </summary>
    public void selectLeague(int leagueID) {
        GameObject tempModal = null;
        Game game = Game.instance;
        Dictionary<int, LeagueData> leagues = game.g_LeagueData;
        Dictionary<int, Club> clubs = game.g_ClubData;

        if (Game.isDesktop) {
            tempModal = Resources.Load<GameObject>("WorldSearchlModalResults_Desktop");
        }
        else
        {
            tempModal = Resources.Load<GameObject>("Modals/WorldSearchlModalResults");
        }

        GameObject instance = DisplayModal(tempModal, Translation.GetText("results"));
        if (instance == null) return;

        GameObject topPanel = instance.transform.Find("TopPanel").gameObject;
        GameObject botPanel = instance.transform.Find("BottomPanel").gameObject;
        GameObject searchResults = botPanel.transform.Find("SearchResults").gameObject;
        GameObject resultsContent = searchResults.transform.Find("ResultsContainer/ScrollView/Panel").gameObject;
        GameObject resultsHeader = searchResults.transform.Find("Header").gameObject;

        topPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("results");
        resultsHeader.transform.Find("ClubNation").GetComponent<Text>().text = Translation.GetText("nation");
        resultsHeader.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Name");
        resultsHeader.transform.Find("ClubLeague").GetComponent<Text>().text = Translation.GetText("Squad-League");

        // Children from index 2 up are destroyed, so the first two children of the results panel
        // are kept between fills; the ClubRow template is then looked up by name.
        int childCount = resultsContent.transform.childCount;
        for (int i = 2; i < childCount; i++) {
            GameObject child = resultsContent.transform.GetChild(i).gameObject;
            GameObject.Destroy(child);
        }

        GameObject teamRef = resultsContent.transform.Find("ClubRow").gameObject;

        // Checks every club against the league. The key is cast to short before
        // Club.GetLeagueDataId is called.
        foreach (KeyValuePair<int, Club> team in game.g_ClubData) {
            if (Club.GetLeagueDataId((short)team.Key) == leagueID) {
                Club teamData = team.Value;
                // clubID is a per-iteration local, so each row's click handler opens its own club.
                int clubID = team.Key;
                GameObject tempRow = GameObject.Instantiate(teamRef);
                tempRow.transform.SetParent(resultsContent.transform);
                tempRow.transform.localScale = teamRef.transform.localScale;
                // The row is activated before its texts and images are filled; all of this happens
                // in the same frame.
                tempRow.SetActive(true);
                tempRow.name = "Club" + team.Value.ClubDataID;
                tempRow.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                tempRow.transform.Find("ClubLeague").GetComponent<Text>().text = LeagueData.GetName(leagueID);
                tempRow.transform.Find("ClubNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(Club.GetCountryDataID(clubID)));
                string fileName = Game.instance.g_ClubData[clubID].LogoFilename;
                // Unlike league logos, club logos load in a coroutine started on Game.instance,
                // using the club image cache and its own cache key.
                Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(fileName), fileName, tempRow.transform.Find("ClubImage").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));
                
                tempRow.GetComponent<Button>().onClick.AddListener(() => {
                    // The club screen is drawn first and all modals are closed afterwards,
                    // removing this results modal and the world search beneath it.
                    UI.GetInstance().DrawClubScreen(clubID);
                    CloseAllModals();
                } );
            }
        }
    }

    /// <summary>
    /// Coroutine that shows the overlay load spinner with a "loading league" text, waits until the
    /// logos of every club in the league are fetched, switches to the club screen for that league
    /// and then hides the spinner.
    /// </summary>
    IEnumerator ShowDifferentLeague(int leagueID) {

        GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
        overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading-league");

        // yield return on the nested coroutine delays the screen change until GetClubImages has
        // finished.
        yield return StartCoroutine(Game.instance.GetClubImages(GetClubImageInfo(leagueID), Game.instance.cachedClubImages, "SM2018_club_image_cache"));
        UI.GetInstance().ChangeScreen((int)Screens.Club, leagueID);

        // The spinner stays visible until after ChangeScreen has returned.
        overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds a URL-to-filename map of the logos to fetch for the league's clubs, in the order of
    /// its ClubIDs list.
    /// </summary>
    Dictionary<string, string> GetClubImageInfo(int leagueID) {
        Dictionary<string, string> imagesToLoad = new Dictionary<string, string>();
        foreach (int clubID in Game.instance.g_LeagueData[leagueID].ClubIDs) { 
            string filename = Game.instance.g_ClubData[clubID].LogoFilename;
            // Clubs with an empty logo filename are skipped. Dictionary.Add throws if two clubs
            // produce the same URL.
            if (filename.Length > 0)
                imagesToLoad.Add(Helpers.GetClubImageUrl(filename), filename);
        }

        return imagesToLoad;
    }

    /// <summary>
    /// Parameterless form that calls the object returned by Instance() with hideGK false, so every
    /// position button stays clickable.
    /// </summary>
    public void ShowPlayerPosModal() {
        Instance().ShowPlayerPosModal(false);
    }


    /// <summary>
    /// Opens the position picker. Buttons toggle positions through
    /// ClubSearchScreen.SetPositionToSearch, and the modal stays open for several picks.
    /// </summary>
    public void ShowPlayerPosModal(bool hideGK) {
        GameObject tempModal = null;

        // Four prefab variants: international desktop, international mobile, desktop and mobile.
        // International is checked first.
        if (Game.isInternational)
        {
            tempModal = Game.isDesktop ? Resources.Load<GameObject>("Modals/PlayerPosModal_Desktop_Int") : Resources.Load<GameObject>("Modals/PlayerPosModal_Int");
        }
        else
        {
            tempModal = Game.isDesktop ? Resources.Load<GameObject>("PlayerPosModal_Desktop") : Resources.Load<GameObject>("Modals/PlayerPosModal");
        }

        GameObject instance = DisplayModal(tempModal, Translation.GetText("position"));
        if (instance == null) return;
        // The instance is kept in playerPosModal only when DisplayModal succeeded.
        playerPosModal = instance;

        GameObject posBtnRef = instance.transform.Find("BottomPanel/ScrollView/Content/PosBtn").gameObject;
        GameObject anyBtn = instance.transform.Find("BottomPanel/ScrollView/Content/AnyBtn").gameObject;

        anyBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("any");
        // The Any button passes -1 as the position, together with its own GameObject.
        anyBtn.GetComponent<Button>().onClick.AddListener( () => { ClubSearchScreen.SetPositionToSearch(-1,anyBtn); } );

        // Any is shown in the selected colour only when no positions are selected yet.
        if(ClubSearchScreen.selectedPositions.Count == 0) {
            anyBtn.GetComponent<Image>().color = Helpers.HexToColour(ClubSearchScreen.selectedColour);
        }

        int[] allPositions = Constants.GetAllPlayerPositions();
        for (int i=0; i < allPositions.Length; i++) {
            string posString = Helpers.GetPlayerPositionString(allPositions[i]);
            // position is a per-iteration local, so each clone's handler reports its own value.
            int position = allPositions[i];

            GameObject posBtnClone = GameObject.Instantiate(posBtnRef);
            posBtnClone.transform.SetParent(posBtnRef.transform.parent);
            posBtnClone.transform.localScale = posBtnRef.transform.localScale;
            posBtnClone.GetComponentInChildren<Text>().text = posString;
            posBtnClone.GetComponent<Button>().onClick.AddListener( () => { ClubSearchScreen.SetPositionToSearch(position, posBtnClone); } );


            // Buttons for positions already in selectedPositions start in the selected colour, so
            // reopening the modal shows the current choice.
            if( ClubSearchScreen.selectedPositions.Contains(position) ) {
                posBtnClone.GetComponent<Image>().color = Helpers.HexToColour(ClubSearchScreen.selectedColour);
            }

            // With hideGK set, the button for position value 1 is still shown but cannot be
            // clicked.
            if (hideGK && position == 1)
            {
                posBtnClone.GetComponent<Button>().interactable = false;
            }
            posBtnClone.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the role picker from a single prefab with no desktop variant, one button per value
    /// from Constants.GetAllPlayerDescriptions.
    /// </summary>
    public void ShowPlayerRolesModal() {
        GameObject tempModal = Resources.Load<GameObject>("Modals/PlayerRolesModal");
        GameObject instance = DisplayModal(tempModal, Translation.GetText("role"));
        if (instance == null) return;

        GameObject roleBtnRef = instance.transform.Find("BottomPanel/ScrollView/Content/RoleBtn").gameObject;

        int[] allDescriptions = Constants.GetAllPlayerDescriptions();
        for (int i=0; i < allDescriptions.Length; i++) {
            int roleID = allDescriptions[i];
            string roleText = Helpers.GetPlayerDescriptionString(allDescriptions[i]);

            GameObject roleBtnClone = GameObject.Instantiate(roleBtnRef);
            roleBtnClone.transform.SetParent(roleBtnRef.transform.parent);
            roleBtnClone.transform.localScale = roleBtnRef.transform.localScale;
            roleBtnClone.GetComponentInChildren<Text>().text = roleText;
            // A click hands both the role ID and its display text to ClubSearchScreen and then
            // closes the modal, so only one role is picked per opening.
            roleBtnClone.GetComponent<Button>().onClick.AddListener( () => { ClubSearchScreen.SetRoleToSearch(roleID, roleText); CloseModal(); } );
            roleBtnClone.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the nationality picker, with a button only for countries that have at least 25 players
    /// in g_PlayerData. Buttons are then ordered by nationality name.
    /// </summary>
    public void ShowPlayerNatModal() {
        
        GameObject tempModal = null;
        if (Game.isDesktop)
        {
            tempModal = Resources.Load<GameObject>("PlayerNatModal_Desktop");
        }
        else
        {
            tempModal = Resources.Load<GameObject>("Modals/PlayerNatModal");
        }

        GameObject instance = DisplayModal(tempModal, Translation.GetText("nationality"));
        if (instance == null) return;

        GameObject natBtnRef = instance.transform.Find("BottomPanel/ScrollView/Content/NatBtn").gameObject;

        var players = Game.instance.g_PlayerData;
        List<GameObject> nats = new List<GameObject>();

        // temp counts the current run of equal country codes; prev holds the code of that run.
        int temp = 0;
        string current = string.Empty;
        string prev = string.Empty;
        // Player country IDs are sorted descending so that equal IDs sit next to each other. The
        // loop then counts each run of equal country codes, which works as a group-by without
        // building a dictionary. A closing short.MinValue, which has no code, ends the last run.
        foreach (int countryId in players.Values.Select(x => x.CountryDataID).OrderByDescending(i => i).Concat(new[] { short.MinValue }).ToList())
        {
            // The closing short.MinValue gives a null code, which differs from any real code and
            // so flushes the last run.
            current = countryId == short.MinValue ? null : CountryData.GetCode(countryId);
            if (current == prev)
            {
                temp++;
            }
            else
            {
                // A run is judged only when the code changes. Example with 30 players of one
                // country and the sentinel: the first entry finds temp 0 and starts a run at 1,
                // the next 29 raise it to 30, and the sentinel finds 30 >= 25 and makes the
                // button. A country with 24 players gets none.
                if (temp >= 25)
                {
                    var countryData = CountryData.getCountryDataFromCode(prev);
                    // The ID is resolved from the code again, and both label and click handler use
                    // this ID.
                    int countryID = CountryData.GetCountryIDFromCode(countryData.Code);

                    GameObject natBtnClone = GameObject.Instantiate(natBtnRef);
                    natBtnClone.transform.SetParent(natBtnRef.transform.parent);
                    natBtnClone.transform.localScale = natBtnRef.transform.localScale;
                    natBtnClone.GetComponentInChildren<Text>().text = CountryData.GetNationality(countryID);
                    natBtnClone.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(countryID));

                    // The click stores the country ID and its nationality text as the search
                    // filter and closes the modal.
                    natBtnClone.GetComponent<Button>().onClick.AddListener(() => { ClubSearchScreen.SetNatToSearch(countryID, CountryData.GetNationality(countryID)); CloseModal(); });

                    natBtnClone.name = CountryData.GetNationality(countryID);
                    natBtnClone.SetActive(true);

                    nats.Add(natBtnClone);
                }
                // The new code begins a run of one.
                temp = 1;
            }
            prev = current;
        }

        // Buttons are created in descending country ID order, so they are sorted by name, which is
        // the nationality text.
        nats = nats.OrderBy(i => i.name).ToList();

        // Sibling indices 0 to n-1 put the sorted clones first under the parent; the template and
        // any other children follow them.
        for (int i = 0; i < nats.Count; i++)
            nats[i].transform.SetSiblingIndex(i);
    }


    /// <summary>
    /// Opens the country picker with a button for each popular country, sorted by name, each of
    /// which sets the country filter.
    /// </summary>
    public void ShowCountryModal() {

        GameObject tempModal = null;
        if (Game.isDesktop)
        {
            tempModal = Resources.Load<GameObject>("CountryModal_Desktop");
        }
        else
        {
            tempModal = Resources.Load<GameObject>("Modals/CountryModal");
        }
        GameObject instance = DisplayModal(tempModal, Translation.GetText("country"));
        if (instance == null) return;

        GameObject natBtnRef = instance.transform.Find("BottomPanel/ScrollView/Content/CountryBtn").gameObject;

        var channels = Game.instance.g_CountryData;
        List<GameObject> buttons = new List<GameObject>();

        foreach (CountryData data in channels.Values) {
            if (data.Popular) {
                // The ID used by the button is looked up from the country code, not taken from the
                // dictionary key.
                int countryID = CountryData.GetCountryIDFromCode(data.Code);
                string countryName = CountryData.GetName(countryID);
                GameObject natBtnClone = GameObject.Instantiate(natBtnRef);
                natBtnClone.transform.SetParent(natBtnRef.transform.parent);
                natBtnClone.transform.localScale = natBtnRef.transform.localScale;
                natBtnClone.GetComponentInChildren<Text>().text = countryName;
                natBtnClone.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(countryID));
                // The click fills ClubSearchScreen's league list for the country before storing
                // the country as the search filter, and then closes the modal.
                natBtnClone.GetComponent<Button>().onClick.AddListener( () => { ClubSearchScreen.PopulateLeagues(countryID); ClubSearchScreen.SetCountryToSearch(countryID, countryName); CloseModal(); } );
                natBtnClone.name = countryName;
                natBtnClone.SetActive(true);
                buttons.Add(natBtnClone);
            }
        }

        // Sorted by country name and reordered under the parent as in the nationality picker.
        buttons = buttons.OrderBy(i => i.name).ToList();

        for (int i = 0; i < buttons.Count; i++)
            buttons[i].transform.SetSiblingIndex(i);
    }

    /// <summary>
    /// Opens an empty generic grid modal with the given title and returns the instance for the
    /// caller to fill. The return value may be null, as DisplayModal can return null.
    /// </summary>
    public GameObject ShowCustomDropdownGridModal(string title)
    {
        var tempModal = Game.isDesktop ? Resources.Load<GameObject>("GenericGridModal_Desktop") : Resources.Load<GameObject>("Modals/GenericGridModal");
        return DisplayModal(tempModal, title);
    }

    /// <summary>
    /// Same as the grid version but with the vertical list prefab. The caller fills the instance
    /// and must handle null.
    /// </summary>
    public GameObject ShowCustomDropdownVerticalModal(string title)
    {
        if (Game.isDesktop)
        {
            GameObject tempModal = Resources.Load<GameObject>("GenericVerticalModal_Desktop");
            return DisplayModal(tempModal, title);
        }
        GameObject tempModal2 = Resources.Load<GameObject>("Modals/GenericVerticalModal");
        return DisplayModal(tempModal2, title);
    }
    /// <summary>
    /// Opens the scout position selection modal with a localised title and returns the instance, or
    /// null, for the caller to fill.
    /// </summary>
    public GameObject ShowSelectScoutPositionModal()
    {

        if (Game.isDesktop)
        {
            GameObject tempModal = Resources.Load<GameObject>("SelectScoutPositionModal_Desktop");
            return DisplayModal(tempModal, Translation.GetText("select-position"));
        }

        GameObject tempModal2 = Resources.Load<GameObject>("Modals/SelectScoutPositionModal");
        return DisplayModal(tempModal2, Translation.GetText("select-position"));
    }

    /// <summary>
    /// Opens the scout assignments modal under the "scout-report" title and returns the instance,
    /// or null, for the caller to fill.
    /// </summary>
    public GameObject ShowCountryScoutReportModal()
    {

        if (Game.isDesktop)
        {
            GameObject tempModal = Resources.Load<GameObject>("ScoutAssignmentsModal_Desktop");
            return DisplayModal(tempModal, Translation.GetText("scout-report"));
        }

        GameObject tempModal2 = Resources.Load<GameObject>("Modals/ScoutAssignmentsModal");
        return DisplayModal(tempModal2, Translation.GetText("scout-report"));
    }

    /// <summary>
    /// Opens the training report modal from a single prefab, with no desktop variant, and returns
    /// the instance, which may be null.
    /// </summary>
    public GameObject ShowTrainingReportModal()
    {
        GameObject tempModal = Resources.Load<GameObject>("Modals/TrainingReportModal");
        return DisplayModal(tempModal, Translation.GetText("training-report"));
    }
}
