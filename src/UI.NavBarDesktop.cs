/*
 * Builds the desktop navigation: a top bar with a Home button and a side menu whose entries open a
 * secondary bar of tabs when the pointer hovers over them. SetupNavBarDesktop finds every element
 * by its path under overlayCanvas, stores the eight tab groups in class fields, and wires click
 * handlers that call ChangeScreen or a ModalController action. Hovering a side-menu entry calls
 * ShowTabs to show one tab group and sets isSecondBarHoverShowing. Entering gameCanvas hides every
 * group and clears that flag. ShowTabs and the hide handler read the tab-group fields, so
 * SetupNavBarDesktop must run before either one is used.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public partial class UI : MonoBehaviour {

    /// <summary>
    /// Looks up every element by its name or path, so renaming or moving an object in the hierarchy
    /// breaks this method: Transform.Find returns null for a missing child, and the following
    /// .gameObject or GetComponent call then throws. The method only adds listeners and components.
    /// Only the Home button clears its listeners first, so a second call would add every other
    /// handler and EventTrigger again.
    /// </summary>
    void SetupNavBarDesktop() {

        GameObject sideBar = overlayCanvas.transform.Find("SideBar").gameObject;
        GameObject Menu = sideBar.transform.Find("Menu").gameObject;

        GameObject topBar = overlayCanvas.transform.Find("TopBar").gameObject;

        Button HomeBtn = topBar.transform.Find("Home").GetComponent<Button>();
        // Removing the existing listeners first means the two handlers added below are the only
        // ones on Home after setup, however many were attached before.
        HomeBtn.onClick.RemoveAllListeners();
        HomeBtn.onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.HOME_SCREEN, false);
        });

        // Listeners run in the order they were added, so the screen changes first and the selected
        // submenu is hidden afterwards.
        HomeBtn.onClick.AddListener(() => HideSelectedSubMenu());

        GameObject ClubBtn = Menu.transform.Find("Panel/Club").gameObject;
        GameObject FacilitiesBtn = Menu.transform.Find("Panel/Facilities").gameObject;
        GameObject CompetitionsBtn = Menu.transform.Find("Panel/Competitions").gameObject;
        GameObject TransfersBtn = Menu.transform.Find("Panel/Transfers").gameObject;
        GameObject SearchBtn = Menu.transform.Find("Panel/Search").gameObject;
        GameObject ShopBtn = Menu.transform.Find("Panel/Shop").gameObject;
        GameObject SettingsBtn = Menu.transform.Find("Panel/Settings").gameObject;
        GameObject CommunityBtn = Menu.transform.Find("Panel/Community").gameObject;
        GameObject backBtn = Menu.transform.Find("Panel/BackBtn").gameObject;

        // These tab-group fields are shared with ShowTabs and with the hide handler near the end
        // of this method. They must be assigned here before any hover event can fire.
        clubTabs = sideBar.transform.Find("ClubTabs").gameObject;
        facilitiesTab = sideBar.transform.Find("FacilitiesTabs").gameObject;
        competitionTabs = sideBar.transform.Find("CompetitionTabs").gameObject;
        transfersTabs = sideBar.transform.Find("TransfersTabs").gameObject;
        searchTabs = sideBar.transform.Find("SearchTabs").gameObject;
        communityTabs = sideBar.transform.Find("CommunityTabs").gameObject;
        shopTabs = sideBar.transform.Find("ShopTabs").gameObject;
        settingsTabs = sideBar.transform.Find("SettingsTabs").gameObject;

        GameObject OutsideArea = sideBar.transform.Find("OutsideArea").gameObject;

        //Second bar
        squadTab = clubTabs.transform.Find("SquadTab").gameObject;
        tacticsTab = clubTabs.transform.Find("TacticsTab").gameObject;
        scheduleTab = clubTabs.transform.Find("ScheduleTab").gameObject;
        clubTransferTab = clubTabs.transform.Find("ClubTransfersTab").gameObject;
        financeTab = clubTabs.transform.Find("FinanceTab").gameObject;
        managerTab = clubTabs.transform.Find("ManagerTab").gameObject;

        // Each club tab switches straight to its screen. Finance opens CLUB_SCREEN, and Manager
        // also passes the Profile sub-view so the manager screen opens on that page.
        squadTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SQUAD_LIST_SCREEN);
        });
        tacticsTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.FORMATION_SCREEN);
        });
        scheduleTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.CLUB_SCHEDULE_SCREEN);
        });
        clubTransferTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.CLUB_TRANSFER_SCREEN);
        });
        financeTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.CLUB_SCREEN);
        });
        managerTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.MANAGER_SCREEN, ManagerScreen.ScreenTypes.Profile);
        });

        //Facilities
        GameObject overviewFacilitiesTab = facilitiesTab.transform.Find("Overview").gameObject;
        GameObject trainingFacilitiesTab = facilitiesTab.transform.Find("Training").gameObject;
        GameObject stadiumFacilitiesTab = facilitiesTab.transform.Find("Stadium").gameObject;
        GameObject scoutingFacilitiesTab = facilitiesTab.transform.Find("Scouting").gameObject;
        GameObject youngFacilitiesTab = facilitiesTab.transform.Find("Youth").gameObject;

        overviewFacilitiesTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.FACILITIES_SCREEN);
        });
        trainingFacilitiesTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.TRAINING_SCREEN);
        });
        stadiumFacilitiesTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.STADIUM_SCREEN);
        });
        scoutingFacilitiesTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SCOUTING_SCREEN);
        });
        youngFacilitiesTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.YOUTH_SCREEN);
        });

        //Competitions
        GameObject leagueTab = competitionTabs.transform.Find("LeagueTab").gameObject;
        GameObject cupTab = competitionTabs.transform.Find("CupTab").gameObject;
        GameObject cupTab2 = competitionTabs.transform.Find("CupTab2").gameObject;
        GameObject continentalCup0 = competitionTabs.transform.Find("ContinentalCup0").gameObject;
        GameObject continentalCup1 = competitionTabs.transform.Find("ContinentalCup1").gameObject;

        // After switching to the competition screen, the competition menu is set to the country
        // and league of the user's current club. GetLeagueDataId takes the club ID cast to short,
        // so this depends on that ID fitting in a short.
        leagueTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.COMPETITION_SCREEN);
            ChangeCompMenuToMatchCountry(Club.GetCountryDataID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((short)Game.GetCurrentUserClubID()));
        });
        // Both cup tabs open the same CUP_SCREEN with no extra argument, so any difference between
        // them has to come from how the tabs are drawn.
        cupTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.CUP_SCREEN);
        });
        cupTab2.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.CUP_SCREEN);
        });

        //Transfers
        GameObject TransferTab = transfersTabs.transform.Find("TransferList").gameObject;
        GameObject LoanTab = transfersTabs.transform.Find("LoanList").gameObject;
        GameObject ShortList = transfersTabs.transform.Find("ShortList").gameObject;
        GameObject FreeTransferList = transfersTabs.transform.Find("FreeTransfer").gameObject;
        GameObject AllTransfers = transfersTabs.transform.Find("AllTransfers").gameObject;

        // The free-agent tab's label is filled from the translation table at setup, not taken from
        // the text stored in the scene.
        GameObject freeText = FreeTransferList.transform.Find("Text").gameObject;
        freeText.GetComponent<Text>().text = Translation.GetText("free-agent");

        //Transfer list
        TransferTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.TRANSFER_SCREEN, TransferScreen.ScreenTypes.TransferList);
        });

        //Loan list
        LoanTab.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.TRANSFER_SCREEN, TransferScreen.ScreenTypes.LoanList);
        });

        //Shortlist
        ShortList.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.TRANSFER_SCREEN, TransferScreen.ScreenTypes.ShortList);
        });

        //Free transfer list
        FreeTransferList.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.TRANSFER_SCREEN, TransferScreen.ScreenTypes.FreeTransferList);
        });

        //All transfers
        AllTransfers.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.TRANSFER_SCREEN, TransferScreen.ScreenTypes.AllTransfers);
        });

        //Search
        GameObject SearchPlayer = searchTabs.transform.Find("SearchPlayer").gameObject;
        GameObject SearchClub = searchTabs.transform.Find("SearchClub").gameObject;
        GameObject SearchWorld = searchTabs.transform.Find("SearchWorld").gameObject;

        GameObject SearchClubText = SearchClub.transform.Find("Text").gameObject;
        // The club-search label is translated here. The other search labels keep the text they
        // already have in the scene.
        SearchClubText.GetComponent<Text>().text = Translation.GetText("club-search");

        // Player search opens the advanced player search screen and then resets ClubSearchScreen's
        // search state. SearchWorld opens CLUB_SEARCH_SCREEN without a reset, and SearchClub opens
        // SEARCH_CLUB_SCREEN and resets SearchClubScreen.
        SearchPlayer.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.ADVANCED_PLAYER_SEARCH_SCREEN);
            ClubSearchScreen.resetSearch();
        });
        SearchWorld.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.CLUB_SEARCH_SCREEN);
        });
        SearchClub.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SEARCH_CLUB_SCREEN);
            SearchClubScreen.resetSearch();
        });

        //community
        GameObject communityText = CommunityBtn.transform.Find("Text").gameObject;
        // Only the label is set here. The Community button's click handler and its hover entry are
        // added further down.
        communityText.GetComponent<Text>().text = Translation.GetText("community-page-heading");

        //Shop
        GameObject Bundles = shopTabs.transform.Find("Bundles").gameObject;
        GameObject CashPack = shopTabs.transform.Find("Cash").gameObject;
        GameObject PointPack = shopTabs.transform.Find("Points").gameObject;
        GameObject CreditPack = shopTabs.transform.Find("Credits").gameObject;
        GameObject SpotlightPack = shopTabs.transform.Find("Spotlight").gameObject;
        
        // Every shop tab opens SHOP_SCREEN with a different ShopScreen.ScreenTypes value. The main
        // Shop button below uses Bundles as its default.
        Bundles.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SHOP_SCREEN, ShopScreen.ScreenTypes.Bundles);
        });
        CashPack.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SHOP_SCREEN, ShopScreen.ScreenTypes.Cash);
        });
        PointPack.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SHOP_SCREEN, ShopScreen.ScreenTypes.Points);
        });
        CreditPack.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SHOP_SCREEN, ShopScreen.ScreenTypes.Credits);
        });
        SpotlightPack.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SHOP_SCREEN, ShopScreen.ScreenTypes.Spotlight);
        });


        //Settings
        GameObject Settings = settingsTabs.transform.Find("Settings").gameObject;
        GameObject Save = settingsTabs.transform.Find("SaveTab").gameObject;
        GameObject Load = settingsTabs.transform.Find("LoadTab").gameObject;
        GameObject Exit = settingsTabs.transform.Find("Exit").gameObject;

        GameObject SettingsText = SettingsBtn.transform.Find("Text").gameObject;
        SettingsText.GetComponent<Text>().text = Translation.GetText("settings");

        // Settings, Save, Load and Exit open ModalController actions instead of changing the
        // screen. Save and Load call the same modal, and only the first argument changes (false
        // for Save, true for Load).
        Settings.GetComponent<Button>().onClick.AddListener(() => {
            ModalController.Instance().ShowSettingsModal();
        });
        Save.GetComponent<Button>().onClick.AddListener(() => {
            ModalController.Instance().ShowSaveLoadModal(false, false);
        });
        Load.GetComponent<Button>().onClick.AddListener(() => {
            ModalController.Instance().ShowSaveLoadModal(true, false);
        });
        Exit.GetComponent<Button>().onClick.AddListener(() => {
            ModalController.Instance().ExitGame();
        });


        //Secondary bar
        EventTrigger.Entry BarEntry = new EventTrigger.Entry();
        BarEntry.eventID = EventTriggerType.PointerEnter;
        BarEntry.callback.AddListener((eventData) => { ShowTabs(1); isSecondBarHoverShowing = true; });

        ClubBtn.GetComponent<Button>();
        // AddComponent always attaches a new EventTrigger, so this entry sits on a component of
        // its own and not on any trigger the button already had.
        ClubBtn.AddComponent<EventTrigger>().triggers.Add(BarEntry);

        EventTrigger.Entry FacilityBarEntry = new EventTrigger.Entry();
        FacilityBarEntry.eventID = EventTriggerType.PointerEnter;
        FacilityBarEntry.callback.AddListener((eventData) => { ShowTabs(2); isSecondBarHoverShowing = true; });
        FacilitiesBtn.GetComponent<Button>();
        FacilitiesBtn.AddComponent<EventTrigger>().triggers.Add(FacilityBarEntry);

        EventTrigger.Entry SettingsBarEntry = new EventTrigger.Entry();
        SettingsBarEntry.eventID = EventTriggerType.PointerEnter;
        SettingsBarEntry.callback.AddListener((eventData) => { ShowTabs(8); isSecondBarHoverShowing = true; });
        SettingsBtn.GetComponent<Button>();
        SettingsBtn.AddComponent<EventTrigger>().triggers.Add(SettingsBarEntry);

        EventTrigger.Entry CompetitionBarEntry = new EventTrigger.Entry();
        CompetitionBarEntry.eventID = EventTriggerType.PointerEnter;
        CompetitionBarEntry.callback.AddListener((eventData) => { ShowTabs(3); isSecondBarHoverShowing = true; });
        CompetitionsBtn.GetComponent<Button>();
        CompetitionsBtn.AddComponent<EventTrigger>().triggers.Add(CompetitionBarEntry);

        EventTrigger.Entry TransferBarEntry = new EventTrigger.Entry();
        TransferBarEntry.eventID = EventTriggerType.PointerEnter;
        TransferBarEntry.callback.AddListener((eventData) => { ShowTabs(4); isSecondBarHoverShowing = true; });
        TransfersBtn.GetComponent<Button>();
        TransfersBtn.AddComponent<EventTrigger>().triggers.Add(TransferBarEntry);

        EventTrigger.Entry SearchBarEntry = new EventTrigger.Entry();
        SearchBarEntry.eventID = EventTriggerType.PointerEnter;
        SearchBarEntry.callback.AddListener((eventData) => { ShowTabs(5); isSecondBarHoverShowing = true; });
        SearchBtn.GetComponent<Button>();
        SearchBtn.AddComponent<EventTrigger>().triggers.Add(SearchBarEntry);

        EventTrigger.Entry CommunityBarEntry = new EventTrigger.Entry();
        CommunityBarEntry.eventID = EventTriggerType.PointerEnter;
        CommunityBarEntry.callback.AddListener((eventData) => { ShowTabs(6); isSecondBarHoverShowing = true; });
        CommunityBtn.GetComponent<Button>();
        CommunityBtn.AddComponent<EventTrigger>().triggers.Add(CommunityBarEntry);

        // The Shop entry gets a click handler but no hover entry, so this method never calls
        // ShowTabs(7). Clicking Shop goes straight to the Bundles page.
        ShopBtn.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.SHOP_SCREEN, ShopScreen.ScreenTypes.Bundles);
        });

        //Community btn
        GameObject PanelObj = Menu.transform.Find("Panel").gameObject;
        // Community has both a hover entry (group 6) and this click handler, which opens the
        // community screen.
        CommunityBtn.GetComponent<Button>().onClick.AddListener(() => {
            ChangeScreen(Enums.eScreenTypes.COMMUNITY_SCREEN);
        });

        //Hide Second tabs
        EventTrigger.Entry HideTabsEntry = new EventTrigger.Entry();
        HideTabsEntry.eventID = EventTriggerType.PointerEnter;
        HideTabsEntry.callback.AddListener((eventData) => {
            clubTabs.gameObject.SetActive(false);
            facilitiesTab.gameObject.SetActive(false);
            competitionTabs.gameObject.SetActive(false);
            transfersTabs.gameObject.SetActive(false);
            searchTabs.gameObject.SetActive(false);
            shopTabs.gameObject.SetActive(false);
            settingsTabs.gameObject.SetActive(false);
            communityTabs.gameObject.SetActive(false);
            isSecondBarHoverShowing = false;
        });
        gameCanvas.GetComponent<Button>();
        // The trigger goes on gameCanvas as a whole, so the PointerEnter event fires when the
        // pointer enters the game area.
        gameCanvas.AddComponent<EventTrigger>().triggers.Add(HideTabsEntry);

        // The competition tabs are drawn once at the end of setup from the user club's association
        // and league, while the League tab's click handler uses the country ID.
        // UpdateFacilitiesBlobs then refreshes the facilities tabs after their objects have been
        // found.
        DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((short)Game.GetCurrentUserClubID()));
        UpdateFacilitiesBlobs();
    }

    /// <summary>
    /// Turns on exactly one tab group and turns off the other seven, by comparing each group with
    /// its number. For example, ShowTabs(4) makes only transfersTabs active. A value outside 1 to
    /// 8, such as 0, hides every group. The tab-group fields must already be set by
    /// SetupNavBarDesktop, or this throws.
    /// </summary>
    public void ShowTabs(int TabsToShow) {
        clubTabs.SetActive(TabsToShow == 1);
        facilitiesTab.SetActive(TabsToShow == 2);
        competitionTabs.SetActive(TabsToShow == 3);
        transfersTabs.SetActive(TabsToShow == 4);
        searchTabs.SetActive(TabsToShow == 5);
        communityTabs.SetActive(TabsToShow == 6);
        shopTabs.SetActive(TabsToShow == 7);
        settingsTabs.SetActive(TabsToShow == 8);
    }

}
