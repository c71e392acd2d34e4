/*
 * Builds and switches the international-mode screens of the partial UI class. Screens are created
 * on first use from Resources prefabs picked by Game.isDesktop, parented to gameCanvas, and
 * registered in the shared UI.screens dictionary under an integer ID, with their first local
 * position kept in screenStartPos. ChangeScreenInternational is the main path: it creates the
 * screen if needed, leaves only that screen active, updates the back stack, runs screen and
 * overlay setup, and records g_currentscreen. NewGameInternational starts a new international game
 * and opens team select screen 201. DrawInternationalUI creates the top bar and side bar, wires
 * their buttons and opens the first in-game screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class UI : MonoBehaviour {

    /// <summary>
    /// Swaps the default SceneBackground for SceneBackground_INT. On desktop both live under
    /// OverlayCanvas, and the overlayCanvas field is refreshed from the scene here; on mobile they
    /// live under GameCanvas.
    /// </summary>
    public void ShowInternationalModeBackground()
    {
        if (Game.isDesktop)
        {
            overlayCanvas = GameObject.Find("OverlayCanvas");
            overlayCanvas.transform.Find("SceneBackground_INT").gameObject.SetActive(true);
            overlayCanvas.transform.Find("SceneBackground").gameObject.SetActive(false);
        }
        else
        {
            GameObject gameCanvas = GameObject.Find("GameCanvas");
            gameCanvas.transform.Find("SceneBackground_INT").gameObject.SetActive(true);
            gameCanvas.transform.Find("SceneBackground").gameObject.SetActive(false);
        }
    }
   


    /// <summary>
    /// Coroutine that sets up a new international game: it adds the InternationalGame component,
    /// builds team select screen 201 if it does not exist, draws random groups, and leaves screen
    /// 201 showing with any modal closed.
    /// </summary>
    public IEnumerator NewGameInternational()
    {
        this.ShowInternationalModeBackground();

        GameObject gameContainer = GameObject.Find("GameContainer").gameObject;

        gameContainer.AddComponent<InternationalGame>();

        // Waits for the end of the frame after adding the component and before the team select
        // screen is built and InternationalGame.Instance is used.
        yield return new WaitForEndOfFrame();

        // Screen 201 is built only once. Building it also assigns teamSelectScreenInt, which the
        // calls below need.
        if (!UI.screens.ContainsKey(201))
        {
            this.CreateInternationalScreen(201); // teamSelectScreenInt
        }

       
        // create random groups from pot data
        InternationalGame.Instance.Competition.CreateRandomGroups();

        // The groups are created first, so the select screen is initialised and drawn with them in
        // place.
        teamSelectScreenInt.InitSelectScreen();
        teamSelectScreenInt.DrawSelectableTeams();

        // Screen 201 is made active before the two lookups below, because GameObject.Find only
        // returns active objects.
        UI.screens[0].SetActive(false);
        UI.screens[201].SetActive(true);

        // The loading panel is found through TeamSelectScreen while that screen is still active,
        // so the lookup succeeds before the screen is switched off on the next lines.
        GameObject loadingPanel = GameObject.Find("TeamSelectScreen").transform.Find("LoadingPanel").gameObject;
        GameObject TeamSelectScreen = GameObject.Find("TeamSelectScreen");

        // The screen is hidden while the panel is shown and its text is translated. The panel is
        // then hidden again and screen 201 is reactivated further down.
        TeamSelectScreen.SetActive(false);
        loadingPanel.SetActive(true);

        loadingPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("downloading-game-data");

        if (loadingPanel.activeSelf)
        {
            loadingPanel.SetActive(false);
        }

        // Screen 0 is turned off and screen 201 back on after the TeamSelectScreen object was
        // deactivated above.
        UI.screens[0].SetActive(false);
        UI.screens[201].SetActive(true);


        // close any modal that is open
        ModalController.Instance().CloseModal();

        yield return new WaitForEndOfFrame();

       
    }

    /// <summary>
    /// Overlays must exist before AddOverlayOnclicksInter runs, because it reads topBarInt and
    /// sideBar. Each check creates an element only if it is missing, so repeated calls reuse the
    /// same objects.
    /// </summary>
    public void DrawInternationalUI()
    {
            CheckForOverlayElementInter(Constants.OverlayElement.TOP_BAR);
            CheckForOverlayElementInter(Constants.OverlayElement.SIDE_BAR);
            AddOverlayOnclicksInter();
            UpdateGameCalendarInt();
            UpdateTopBarInt();
        // The top bar is reached through GetInstance() and is shown and initialised after it has
        // been created or reused above.
        GetInstance().topBarInt.SetActive(true);
        GetInstance().topBarInt.GetComponent<TopBarInt>().Init();
        this.ShowInternationalModeBackground();


        // A starting screen is picked only on a fresh draw or while Constants.isGameLoading is
        // set. When returning from a matchday outside loading, whatever screen is current stays.
        if (!InternationalGame.Instance.ReturningFromMatchday || Constants.isGameLoading)
        {
            // CurrentDate is compared with a fixed epoch-seconds date. Later dates open InfoStats,
            // and earlier or equal dates open Overview.
            if (InternationalGame.Instance.CurrentDate > Extensions.FromEpochSeconds(new DateTime(), 1531756800))
            {
                ChangeScreenInternational((int)Constants.ScreenIDs.InfoStats);
            }
            else
            {
                ChangeScreenInternational((int)Constants.ScreenIDs.Overview);
            }
        }
    }

    /// <summary>
    /// Creates a screen only when its ID is not yet registered. Calling it twice for the same ID
    /// builds one object.
    /// </summary>
    public void CheckForAndCreateScreenIfNeededInt(int screenID)
    {
        if (!UI.screens.ContainsKey(screenID))
        {
            this.CreateInternationalScreen(screenID);
        }
    }

    /// <summary>
    /// Each case loads the desktop or mobile prefab for one screen ID, names the instance, and
    /// stores its component in the matching field. An ID with no case leaves screen null, so
    /// nothing is registered.
    /// </summary>
    public void CreateInternationalScreen(int screenID) // this is called when UI.CreateInternationalScreen(201) or whatever has not been created
    {
        GameObject screen = null;

        switch (screenID)
        {
            case 201:

                string url201 = Game.isDesktop ?
                        "Screens/CountrySelectScreen_Desktop_Int" :
                        "Screens/CountrySelectScreen_Mobile_Int";

                screen = Instantiate(Resources.Load<GameObject>(url201), gameCanvas.transform, false);
                // NewGameInternational finds this screen by the name TeamSelectScreen, so the name
                // must stay in step with that lookup.
                screen.name = "TeamSelectScreen";
                this.teamSelectScreenInt = screen.GetComponent<TeamSelectScreenInternational>();

                break;

            case 202:

                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/OverviewScreen_Mobile_Int"), gameCanvas.transform, false);
                }
                else
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/OverviewScreen_Desktop_Int"), gameCanvas.transform, false);
                }


            screen.name = "OverviewScreen";

                this.overviewScreenInt = screen.GetComponent<OverviewScreenInternational>();

                break;

            case 203:

                // Cases 203 and 210 load the same squad prefab. 203 becomes the managed squad
                // screen and 210 the unmanaged one.
                string url = Game.isDesktop ? "Screens/SquadScreen_Desktop_Int" : "Screens/SquadScreen_Mobile_Int";
                screen = Instantiate(Resources.Load<GameObject>(url), gameCanvas.transform, false);
                this.squadScreenInt = screen.GetComponent<SquadScreenInternational>();
            screen.name = "SquadScreen";

            // The squad screen is registered before InitManagedSquadScreen runs, so it is already
            // in UI.screens during init. The ContainsKey check at the end then skips a second Add.
            UI.screens.Add(screenID, screen);


            this.squadScreenInt.InitManagedSquadScreen();

                break;
            case 210:
                 // url is the local declared in case 203. Switch sections share one scope, so it
                 // is assigned here again before use, and in case 205 too.
                 url = Game.isDesktop ? "Screens/SquadScreen_Desktop_Int" : "Screens/SquadScreen_Mobile_Int";
                screen = Instantiate(Resources.Load<GameObject>(url), gameCanvas.transform, false);
                screen.name = "unmanagedSquadScreenInt";
                unmanagedSquadScreenInt = screen.GetComponent<SquadScreenInternational>();

                // As in case 203, registration happens before InitUnmanagedSquadScreen.
                UI.screens.Add(screenID, screen);
                this.unmanagedSquadScreenInt.InitUnmanagedSquadScreen();

                break;
            case 204:

                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/CompetitionScreen_Mobile_Int"), gameCanvas.transform, false);
                }
                else
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/CompetitionScreen_Desktop_Int"), gameCanvas.transform, false);
                }

                screen.name = "CompetitionScreen";

                this.compScreenInt = screen.GetComponent<CompetitionScreenInternational>();

                break;

            case 206:

                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/TacticsScreen_Mobile_Int"), gameCanvas.transform, false);
                }
                else
                {
                   screen = Instantiate(Resources.Load<GameObject>("Screens/TacticsScreen_Desktop_Int"), gameCanvas.transform, false);
                }

                screen.name = "TacticsScreen";
                this.tacticsScreenInt = screen.GetComponent<TacticsScreenInternational>();

                break;

            case 207:
                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/MatchDayResultsFixturesScreenMobile_Int"), gameCanvas.transform, false);
                }
                else
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/MatchDayResultsFixtures_Desktop_Int"), gameCanvas.transform, false);
                }

                screen.name = "MatchdayResultsFixtureScreen";

                this.matchdayFixRexScreenInt = screen.GetComponent<MatchdayResultsFixturesScreenInt>();

                break;

            case 208: // INT

                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/MatchPreviewScreen_Int"), gameCanvas.transform, false);
                }
                else
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/MatchPreviewScreen_Desktop_Int"), gameCanvas.transform, false);
                }

                screen.name = "MatchdayPreviewScreen";
                this.matchPreviewScreenInt = screen.GetComponent<MatchPreviewScreenInternational>();

                break;

            case 209:

                string url209 = Game.isDesktop ?
                        "Screens/MatchReportScreen_Desktop_Int" :
                        "Screens/MatchReportScreen_Int";

                screen = Instantiate(Resources.Load<GameObject>(url209), gameCanvas.transform, false);
                screen.name = "MatchReportScreen";
                this.MatchReportScreenInt = screen.GetComponent<MatchReportScreenInt>();

                this.MatchReportScreenInt.InitMatchReportScreen();

                break;

            case 205:

                url = Game.isDesktop ? "Screens/ScheduleScreen_Desktop_Int" : "Screens/ScheduleScreen_Mobile_Int";

                screen = Instantiate(Resources.Load<GameObject>(url), gameCanvas.transform, false);
                screen.name = "ScheduleScreen";
                this.scheduleScreenInt = screen.GetComponent<ScheduleScreenInternational>();

                break;

            case 211:

                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/PlayerSearchScreen_Mobile_Int"), gameCanvas.transform, false);

                }
                else
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/PlayerSearchScreen_Desktop"), gameCanvas.transform, false);

                }

                screen.name = "searchScreen";
                this.PlayerSearchScreenInt = screen.GetComponent<PlayerSearchScreenInt>();

                break;

            case 212:

                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/ScheduleScreen_Mobile_Int"), gameCanvas.transform, false);

                }
                else
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/ScheduleScreen_Desktop_Int"), gameCanvas.transform, false);
                }

                screen.name = "unmanagedScheduleScreen";
                this.unmanagedScheduleScreenInt = screen.GetComponent<ScheduleScreenInternational>();

                break;

            // The end-of-competition screen has one prefab for both platforms.
            case 214:
                screen = Instantiate(Resources.Load<GameObject>("Screens/EndCompetitionScreen_Int"), gameCanvas.transform, false);
                screen.name = "EndGameScreen";

                this.endGameScreenInt = screen.GetComponent<EndGameScreenInt>();

                break;
             case 215: // Team stats screen

                if (!Game.isDesktop)
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/StatsScreen_Mobile_Int"), gameCanvas.transform, false);
                }
                else
                {
                    screen = Instantiate(Resources.Load<GameObject>("Screens/StatsScreen_Desktop_Int"), gameCanvas.transform, false);
                }

                screen.name = "StatsScreen";
                this.statsScreenInt = screen.GetComponent<StatsScreenInt>();
                // The stats screen is initialised when it is built, before it is first shown.
                statsScreenInt.Init();

                break;

        }

        // Registration is skipped for IDs already added inside a case. screenStartPos keeps the
        // local position from the first creation only.
        if (screen != null)
        {
            if (!UI.screens.ContainsKey(screenID))
            {
            UI.screens.Add(screenID, screen);
            }

            if (!screenStartPos.ContainsKey(screenID))
            {
            screenStartPos.Add(screenID, screen.transform.localPosition);
            }
        }
    }


    public void ChangeScreenInternational(int screenID)
    {
        ChangeScreenInternational(screenID, null);
    }

    /// <summary>
    /// opts is stored on the back stack and passed to the screen and overlay setup. Callers in this
    /// class pass either nothing (null) or a boxed false.
    /// </summary>
    public void ChangeScreenInternational(int screenID, object opts)
    {
        if (!UI.screens.ContainsKey(screenID))
        {
            this.CreateInternationalScreen(screenID);
        }

        // Walks every integer from 0 to the largest registered ID and touches only the IDs
        // present. For example, with keys {0, 201, 202} and a target of 202, screens 0 and 201 are
        // deactivated and 202 is activated.
        for (int i = 0; i <= UI.screens.Keys.Max(); i++)
        {
            if (UI.screens.ContainsKey(i))
            {
                if (i == screenID)
                {
                    if (!UI.screens[i].activeSelf)
                    {
                        UI.screens[i].SetActive(true);
                    }
                }
                else
                {
                    UI.screens[i].SetActive(false);
                }
            }
        }


        // A normal move to 202 empties the stack, so 202 becomes its root. A move caused by the
        // back button neither clears nor pushes.
        if (screenID == 202 && !backBtnPressed)
        {
          ClearStack();
        }

        if (!backBtnPressed)
        {
            AddToStack(screenID, opts);
        }
           // Screen and overlay setup run after the target screen is active and the stack is
           // updated.
           ScreenSpecificsInternational(screenID, opts);
        OverlaySpecificsInternational(screenID);

        this.g_currentscreen = screenID;


        // If menuShown is set, ShowHideSidebar is started on any screen change.
        // isMainSideBarShowing is then cleared.
        if (this.menuShown)
        {
            StartCoroutine(ShowHideSidebar());
        }

        this.isMainSideBarShowing = false;

        // backBtnPressed applies to one call only. It is reset here so the next change is recorded
        // on the stack again.
        this.backBtnPressed = false;

    }


    /// <summary>
    /// Instantiates one overlay prefab under overlayCanvas and stores it in the field that
    /// CheckForOverlayElementInter tests. The names SideBar and TopBar are what the path lookups in
    /// AddOverlayOnclicksInter rely on.
    /// </summary>
    public void CreateOverlayElementInter(Constants.OverlayElement ID)
    {
        GameObject overlayElement = null;

        switch (ID)
        {
            case Constants.OverlayElement.SIDE_BAR:
                if (!Game.isDesktop)
                {
                    overlayElement = Instantiate(Resources.Load<GameObject>("CanvasPrefabs/SideBar_Mobile_Int"), overlayCanvas.transform, false);
                }
                else
                {
                    overlayElement = Instantiate(Resources.Load<GameObject>("CanvasPrefabs/SideBar_Desktop_Int"), overlayCanvas.transform, false);
                }
                overlayElement.name = "SideBar";

                this.sideBar = overlayElement;
                sideBar = overlayElement;

                break;
            case Constants.OverlayElement.TOP_BAR:

                if (!Game.isDesktop)
                {
                    overlayElement = Instantiate(Resources.Load<GameObject>("CanvasPrefabs/TopBar_Mobile_Int"), overlayCanvas.transform, false);
                }
                else
                {
                    overlayElement = Instantiate(Resources.Load<GameObject>("CanvasPrefabs/TopBar_Desktop_Int"), overlayCanvas.transform, false);
                }

                overlayElement.name = "TopBar";

                topBarInt = overlayElement;

                break;

            case Constants.OverlayElement.MODAL_CONTROLLER:

                overlayElement = Instantiate(Resources.Load<GameObject>("ModalController"), overlayCanvas.transform, false);
                overlayElement.name = "ModalController";

                this.modalController = overlayElement;

                break;

        }
    }


    /// <summary>
    /// Returns true only for 210 and 212, the unmanaged squad and schedule screens created above.
    /// </summary>
    public bool IsOppositionClubScreenInternational(int screenID)
    {
        return screenID == 210 || screenID == 212;
    }

    /// <summary>
    /// Creates each overlay element only while its field is null. Unity's null check is also true
    /// for a destroyed object, so a destroyed element is rebuilt.
    /// </summary>
    public void CheckForOverlayElementInter(Constants.OverlayElement ID)
    {
        switch (ID)
        {
            case Constants.OverlayElement.SIDE_BAR:
                if (this.sideBar == null)
                {
                    this.CreateOverlayElementInter(ID);
                }
                break;

            case Constants.OverlayElement.TOP_BAR:
                if (this.topBarInt == null)
                {
                    this.CreateOverlayElementInter(ID);
                }
                break;

            case Constants.OverlayElement.MODAL_CONTROLLER:
                if (this.modalController == null)
                {
                    this.CreateOverlayElementInter(ID);
                }
                break;

        }
    }

    // only used for mobile as desktop is permanent version
    private void AddOverlayOnclicksInter()
    {
            // Each button has its listeners removed before one is added, so calling this on every
            // DrawInternationalUI leaves exactly one handler per button.
            if (!Game.isDesktop)
            {
                Button continueBtn = topBarInt.transform.Find("ContinueBtn").GetComponent<Button>();
                continueBtn.onClick.RemoveAllListeners();
                // The continue coroutine runs on InternationalGame.Instance and receives the
                // button as an argument.
                continueBtn.onClick.AddListener(delegate { InternationalGame.Instance.StartCoroutine(ContinueButtonClickInt(continueBtn)); });
          

            // The first managed club supplies the team name and flag set further down.
            int clubID = InternationalGame.Instance.ManagedClub[0].ClubID;

            GameObject GameCanvas = GameObject.Find("GameCanvas").gameObject;

            

            Button TopBarBtn = topBarInt.transform.Find("MenuBtn").GetComponent<Button>();
            TopBarBtn.onClick.RemoveAllListeners();
            TopBarBtn.onClick.AddListener(delegate
            {
                // Clicks are ignored while mainMenuMoving is set. Otherwise isMainSideBarShowing
                // is set to the wanted state before ShowHideSidebar starts.
                if (!mainMenuMoving)
                {
                    isMainSideBarShowing = true;
                    StartCoroutine(ShowHideSidebar());
                }
            });

            Button SideBarBtn = sideBar.transform.Find("Menu/Close").GetComponent<Button>();
            SideBarBtn.onClick.RemoveAllListeners();
            SideBarBtn.onClick.AddListener(delegate
            {
                if (!mainMenuMoving)
                {
                    isMainSideBarShowing = false;
                    StartCoroutine(ShowHideSidebar());
                }

            });

            // This path relies on the top bar being named TopBar under overlayCanvas by
            // CreateOverlayElementInter.
            Button Home = overlayCanvas.transform.Find("TopBar/Home").GetComponent<Button>();
            Home.onClick.RemoveAllListeners();
            // The boxed false becomes opts, which goes on the back stack and into the screen
            // setup.
            Home.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Overview, false); });

            Button Settings = sideBar.transform.Find("Menu/Settings").GetComponent<Button>();
            Settings.onClick.RemoveAllListeners();
            Settings.onClick.AddListener(delegate { ModalController.Instance().ShowSettingsModal(); });


            Button SMBtn = overlayCanvas.transform.Find("TopBar/CurrencyBar/SMCredits").GetComponent<Button>();
            SMBtn.onClick.RemoveAllListeners();
            SMBtn.onClick.AddListener(delegate { ModalController.Instance().ShowInternationalCreditShopModal(); });



            //Overview
            Button InternationalOverviewScreenBtn = sideBar.transform.Find("Menu/Panel/Overview").GetComponent<Button>();
            InternationalOverviewScreenBtn.onClick.RemoveAllListeners();
            InternationalOverviewScreenBtn.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Overview, false); });

            //Competition screen

            Button InternationalCompScreenBtn = sideBar.transform.Find("Menu/Panel/Competitions").GetComponent<Button>();
            InternationalCompScreenBtn.onClick.RemoveAllListeners();
            // Competitions is opened with no opts, so null goes on the stack.
            InternationalCompScreenBtn.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Comps); });

            Button InternationalSquadScreenBtn = sideBar.transform.Find("Menu/Panel/Squad").GetComponent<Button>();
            InternationalSquadScreenBtn.onClick.RemoveAllListeners();
            InternationalSquadScreenBtn.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Squad, false); });

            Button InternationalTacticsScreenBtn = sideBar.transform.Find("Menu/Panel/Tactics").GetComponent<Button>();
            InternationalTacticsScreenBtn.onClick.RemoveAllListeners();
            InternationalTacticsScreenBtn.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Tactics, false); });

            Button InternationalCalendarScreenBtn = sideBar.transform.Find("Menu/Panel/Schedule").GetComponent<Button>();
            InternationalCalendarScreenBtn.onClick.RemoveAllListeners();
            InternationalCalendarScreenBtn.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Schedule, false); });

            //calendar button
            Button InternationalScheduleScreenBtn = topBarInt.transform.Find("GameCalendar").GetComponent<Button>();
            InternationalScheduleScreenBtn.onClick.RemoveAllListeners();
            InternationalScheduleScreenBtn.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Schedule, false); });


            // Side bar labels are translated again on each call.
            sideBar.transform.Find("Menu/Panel/Overview/Text").GetComponent<Text>().text = Translation.GetText("overview");

            sideBar.transform.Find("Menu/Panel/Squad/Text").GetComponent<Text>().text = Translation.GetText("squad");
            sideBar.transform.Find("Menu/Panel/Tactics/Text").GetComponent<Text>().text = Translation.GetText("tactics");
            sideBar.transform.Find("Menu/Panel/Schedule/Text").GetComponent<Text>().text = Translation.GetText("schedule");
            sideBar.transform.Find("Menu/Panel/Competitions/Text").GetComponent<Text>().text = Translation.GetText("competitions");

            Button Screen = topBarInt.transform.Find("PageName").GetComponent<Button>();
            Screen.onClick.RemoveAllListeners();
            Screen.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Overview, false); });
                
            Button TopBarTeamLogo = topBarInt.transform.Find("TeamLogo").GetComponent<Button>();
            TopBarTeamLogo.onClick.RemoveAllListeners();
            TopBarTeamLogo.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Overview, false); });

            Button TopBarTeamName = topBarInt.transform.Find("TeamName").GetComponent<Button>();
            TopBarTeamName.onClick.RemoveAllListeners();
            TopBarTeamName.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Overview, false); });


            // The TeamName object carries both a Button and a Text component. Its text is the
            // managed club's name, and the logo shows the flag for that club's country code.
            topBarInt.transform.Find("TeamName").GetComponent<Text>().text = InternationalClub.GetName(clubID);
            topBarInt.transform.Find("TeamLogo/TeamLogo-Img").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(clubID));

            // This is the same Competitions button wired above, now found through the SideBar
            // path, and its listener is replaced with an equivalent one.
            Button competition = overlayCanvas.transform.Find("SideBar/Menu/Panel/Competitions").GetComponent<Button>();
                competition.onClick.RemoveAllListeners();
                competition.onClick.AddListener(delegate { ChangeScreenInternational((int)Constants.ScreenIDs.Comps); });
            }
            else
            {
                // Desktop wiring is handled by DesktopAddOverlayOnclicksInter instead.
                DesktopAddOverlayOnclicksInter();
            }
    }
}
