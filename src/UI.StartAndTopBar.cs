/*
 * Builds and refreshes the start screen, the new-game and load-game transitions and the in-game
 * top bar on the UI class, all by looking up child objects by path under screens[0], overlayCanvas
 * and topBar. The start screen's button listeners hand off to coroutines: NewGameCoroutineDesktop
 * for a new game, or LoadSaveGameButtonClickHandler for a saved game. A successful load runs
 * DrawInGameUI, UpdateTopBar and the inbox draw, in that order. The shared flags
 * Save.LoadGameFailure and topBarManagerPointsIncreasing are reset here once their work is done.
 * The blob helpers show or hide count badges depending on which screen number g_currentscreen
 * holds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using CielaSpike;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;


public partial class UI : MonoBehaviour
{
    /// <summary>
    /// Wires every start-screen control and fills the Continue panel from the most recent save. It
    /// can run more than once, so each button is cleared before a listener is added.
    /// </summary>
    public void DrawDesktopStartScreen()
    {
        // These lookups go by exact child path under screens[0]. Transform.Find returns null for a
        // renamed path, and the GetComponent call on that result then throws before any listener
        // is set.
        var newGameButton = screens[0].transform.Find("BackPanel/NewGameButton").GetComponent<UnityEngine.UI.Button>();
        var loadGameButton = screens[0].transform.Find("BackPanel/LoadGameButton").GetComponent<UnityEngine.UI.Button>();
        var continueGameButton = screens[0].transform.Find("BackPanel/ContinuePanel/ContinueGameButton").GetComponent<UnityEngine.UI.Button>();
        var settingsBtn = screens[0].transform.Find("BackPanel/SettingsBtn").GetComponent<UnityEngine.UI.Button>();
        var shareBtn = screens[0].transform.Find("BackPanel/ShareBtn").GetComponent<UnityEngine.UI.Button>();
        var exitBtn = screens[0].transform.Find("BackPanel/ExitBtn").GetComponent<UnityEngine.UI.Button>();
        var FBbutton = screens[0].transform.Find("FacebookConnect/FBButton").GetComponent<UnityEngine.UI.Button>();

        // ADD LISTEN FOR NEW GAME CLICK - DESKTOP VERSION
        newGameButton.onClick.RemoveAllListeners();
        // The new game runs as a coroutine because it has to wait frames for the club picker to
        // appear. Without RemoveAllListeners above, every redraw would add another listener, and
        // one click would start several coroutines. RemoveAllListeners only clears listeners added
        // at runtime, not ones set up in the editor.
        newGameButton.onClick.AddListener(() =>
        {
            StartCoroutine(NewGameCoroutineDesktop()); // call an IEnumerator coroutine -> as it has waitforendofframes etc    
        });

        // ADD LISTEN FOR LOAD GAME CLICK - DESKTOP COMPAT
        loadGameButton.onClick.RemoveAllListeners();
        loadGameButton.onClick.AddListener(() =>
        {
            ModalController.Instance().ShowSaveLoadModal(true, false);
        });

        // CLICK LISTENER FOR SETTINGS BTN
        settingsBtn.onClick.RemoveAllListeners();
        settingsBtn.onClick.AddListener(() =>
        {
            ModalController.Instance().ShowSettingsModal();
        });

        // The exit button is hidden on every call, whatever the platform.
        exitBtn.gameObject.SetActive(false);

        // ADD LISTEN FOR new SHARE GAME CLICK - DESKTOP VERSION
        shareBtn.onClick.RemoveAllListeners();
        shareBtn.onClick.AddListener(() =>
        {
            // The system language is passed as its enum name, for example "English", not as a
            // culture code.
            ShareController.ShareLink(Application.systemLanguage.ToString());
        });

        // The international button is only set up when INTERNATIONAL_ENABLED is true. Otherwise
        // its listeners are left as they were.
        if (Constants.INTERNATIONAL_ENABLED)
        {
            var internationalBtn = screens[0].transform.Find("InternationalMode/IntGameBtn").GetComponent<UnityEngine.UI.Button>();

            var internationalText = internationalBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
            internationalText.text = Translation.GetText("international-mode");

            internationalBtn.onClick.RemoveAllListeners();
            // The image next to the international button is shown only when beta mode is on.
            screens[0].transform.Find("InternationalMode/Image").gameObject.SetActive(Constants.INTERNATIONAL_BETA_MODE);

            // If an international save already exists, the click opens the launch modal. If not,
            // it starts an international new game straight away.
            if (SaveInt.DoesSaveFileExist())
            {
                internationalBtn.onClick.RemoveAllListeners();
                internationalBtn.onClick.AddListener(() =>
                {
                    ModalController.Instance().ShowInternationalLaunchModal();
                });
            }
            else
            {
                internationalBtn.onClick.RemoveAllListeners();
                internationalBtn.onClick.AddListener(() =>
                {
                    StartCoroutine(GetInstance().NewGameInternational());
                });
            }
        }

        // A stored Facebook id of "0" counts as not linked, just like a missing key. When a real
        // id is stored, non-desktop builds hide the connect panel, and desktop builds leave the
        // button untouched.
        if (PlayerPrefs.HasKey("preffacebookid") && PlayerPrefs.GetString("preffacebookid").ToLower() != "0")
        {
            if (!Game.isDesktop)
            {
                screens[0].transform.Find("BottomPanel/OptionsPanel/FacebookConnect").gameObject.SetActive(false);
            }
        }
        else
        {
            FBbutton.onClick.RemoveAllListeners();
            FBbutton.onClick.AddListener(() =>
            {
                // Login and the email request are chained callbacks. The reward is only granted
                // when login succeeds, and it is granted whether or not an email comes back.
                FacebookManager.FacebookLogin((loginSuccess, loginResult) =>
                {
                    if (loginSuccess)
                    {
                        FacebookManager.GetEmailAddress((emailSuccess, emailResult) =>
                        {
                            // The callback result is cast to IGraphResult so the response
                            // dictionary can be read. The cast throws if some other result type
                            // arrives.
                            var graphResult = (IGraphResult)emailResult;
                            var result = graphResult.ResultDictionary;
                            string userFBEmail;
                            int facebookLoginType;
                            // If the response has no "email" entry, the reward call gets an empty
                            // email and login type 0 instead of type 1.
                            if (result.ContainsKey("email"))
                            {
                                userFBEmail = result["email"] as string;
                                facebookLoginType = 1;
                            }
                            else
                            {
                                userFBEmail = string.Empty;
                                facebookLoginType = 0;
                            }

                            FacebookManager.AwardFacebookLoginReward(userFBEmail, facebookLoginType);
                        });
                    }
                });
            });
        }

        // LOAD SAVED GAME DATA FROM LINKED SAVES
        var savesMetadata = Save.GetSaveGameSlotMetadata();

        // With no saves, both Continue and Load are hidden. Otherwise both are shown again at the
        // end of the else branch, so a redraw after a first save restores them.
        if (savesMetadata.Count == 0)
        {
            screens[0].transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(false);
            screens[0].transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(false);
        }
        else
        {
            // id is the key of the newest save in savesMetadata. It is used for every field below
            // and is captured by the Continue listener.
            var id = Save.GetMostRecentSaveID(savesMetadata);
            var continuePanel = screens[0].transform.Find("BackPanel/ContinuePanel").gameObject;
            var teamNameBar = continuePanel.transform.Find("TeamNameBar").gameObject;
            var teamName = continuePanel.transform.Find("Teamname").GetComponent<UnityEngine.UI.Text>();
            teamName.text = savesMetadata[id].Name;

            var gameDate = continuePanel.transform.Find("GameDate").GetComponent<UnityEngine.UI.Text>();
            // Both dates use a fixed dd/MM/yyyy pattern, with day and month padded to two digits
            // whatever the language. Only the label text is translated.
            gameDate.text = Translation.GetText("Game-Date") + ": " + savesMetadata[id].GameDate.ToString("dd/MM/yyyy");

            var position = continuePanel.transform.Find("TeamInfo/Position").GetComponent<UnityEngine.UI.Text>();
            position.text = Translation.GetText("position") + ": " + savesMetadata[id].LeaguePosition.ToString();

            var saveDate = continuePanel.transform.Find("SaveDate").GetComponent<UnityEngine.UI.Text>();
            saveDate.text = Translation.GetText("saved-on") + ": " + savesMetadata[id].SaveDate.ToString("dd/MM/yyyy");

            var balance = continuePanel.transform.Find("TeamInfo/Cash").GetComponent<UnityEngine.UI.Text>();
            // The balance goes through Helpers.GetValueText with true, the same call the top bar
            // uses for club cash, so both places show money the same way.
            balance.text = Translation.GetText("cash") + ": " + Helpers.GetValueText(savesMetadata[id].Balance, true);

            // Badge image
            if (savesMetadata[id].ClubBadge != string.Empty)
            {
                string filename = savesMetadata[id].ClubBadge;
                // LoadImage runs as a coroutine on this UI object, filling the panel's Image and
                // using Game.instance.cachedClubImages as its cache.
                StartCoroutine(
                    Game.instance.LoadImage(
                        Helpers.GetClubImageUrl(filename),
                        filename,
                        continuePanel.transform.Find("Image").GetComponent<Image>(),
                        Game.instance.cachedClubImages,
                        "SM2018_club_image_cache",
                        "https://images.gamecdn.example/images/logos/clubs/"
                    )
                );
            }
            else if (Game.instance.g_ClubData.ContainsKey(savesMetadata[id].clubId))
            {
                string filename = Game.instance.g_ClubData[savesMetadata[id].clubId].LogoFilename;
                StartCoroutine(
                    Game.instance.LoadImage(
                        Helpers.GetClubImageUrl(filename),
                        filename,
                        continuePanel.transform.Find("Image").GetComponent<Image>(),
                        Game.instance.cachedClubImages,
                        "SM2018_club_image_cache",
                        "https://images.gamecdn.example/images/logos/clubs/"
                    )
                );
            }
            else
            {
                continuePanel.transform.Find("ClubBadge").GetComponent<Image>().sprite = Resources.Load<Sprite>("noimagefoundclub");
            }

            screens[0].transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(true);
            continueGameButton.onClick.RemoveAllListeners();
            // The click starts the load on Game.instance, not on this UI object, so the coroutine
            // keeps running even while this UI object is inactive or disabled.
            continueGameButton.onClick.AddListener(() =>
            {
                Game.instance.StartCoroutine(LoadSaveGameButtonClickHandler(id));
            });
            screens[0].transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(true);
        }

        // TemplateReplace swaps the "Data Pack" placeholder for the translated pack name. A
        // translated link is then appended, and the text's own Button opens the same page.
        screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<UnityEngine.UI.Text>().text = Translation.TemplateReplace(
            Translation.GetText("data-pack-disclaimer"), new Dictionary<string, string>(){
                {"Data Pack", Translation.GetText("datapack")}
            }) + " " + Helpers.GetLinkText(Translation.GetText("more-info"),
            Helpers.LinkTextType.Web, "https://www.gamesite.example/data-packs/");

        screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.RemoveAllListeners();
        screens[0].transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.AddListener(() => { Application.OpenURL("https://www.gamesite.example/data-packs/"); });
        // iPhone builds show a fixed version string. Every other platform shows
        // Application.version.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            screens[0].transform.Find("GameVersionText").GetComponent<Text>().text = "1.04.03";
        }
        else
        {
            screens[0].transform.Find("GameVersionText").GetComponent<UnityEngine.UI.Text>().text = Application.version;
        }
    }

    /// <summary>
    /// Shows the club picker and then settles which name pack is loaded before a new game begins.
    /// It waits three frames so the picker has rendered before the pack switch, which may take a
    /// while, starts.
    /// </summary>
    IEnumerator NewGameCoroutine()
    {
        ShowNormalModeBackground();

        // create clubpicker screen if it doesn't exist yet.
        if (!screens.ContainsKey(22)) CreateScreen(22);
        if (!screens.ContainsKey(2)) CreateScreen(2);

        clubPickerScreen.DrawCountryList();
        screens[0].SetActive(false);
        screens[2].SetActive(true);

        screens[2].transform.Find("BackBtn").gameObject.SetActive(false);

        // Wait for Club Picker to show first

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // A database pack id of -1 means no pack is recorded in the database. Any other id that
        // differs from the current one is loaded with an empty name.
        if (Game.instance.DatabaseNamePackID != Game.instance.CurrentNamePackID && Game.instance.DatabaseNamePackID != -1)
        {
            Game.instance.ChangeNamePack(Game.instance.DatabaseNamePackID, string.Empty);
        }
        else if (Game.instance.DatabaseNamePackID == -1)
        {
            // UNLOAD unless the pack data is still in the game but needs to be loaded
            // e.g. user has played with pack already this session and has createed a new game, or, the pack data was loaded in from the loading sequence

            // this code kicked in for a user who had loaded a save and the UWP was loaded in then wanna select a new club. Fixes the pack to default
            int namepackID = PlayerPrefs.GetInt("selectednamepackid");
            // With no database pack, the pack remembered in PlayerPrefs is kept only when it is
            // 16, which is reloaded under its name. Any other value unloads the data pack.
            if (namepackID == 16) Game.instance.ChangeNamePack(16, "Ultra World Pack");
            else Game.instance.UnloadDataPack();
        }
        // Screen 2 is deactivated once the name pack has been settled.
        screens[2].SetActive(false);
    }

    /// <summary>
    /// Desktop version of the new-game flow. It shows the loading panel, waits one frame, and
    /// switches pack only when the database and current ids differ. Unlike NewGameCoroutine, it
    /// does not special-case -1.
    /// </summary>
    IEnumerator NewGameCoroutineDesktop()
    {

        ShowNormalModeBackground();

        // create clubpicker screen if it doesn't exist yet.
        if (!screens.ContainsKey(22)) CreateScreen(22);
        if (!screens.ContainsKey(2)) CreateScreen(2);

        clubPickerScreen.DrawCountryList();
        screens[0].SetActive(false);
        screens[2].SetActive(true);

        screens[2].transform.Find("BackBtn").gameObject.SetActive(false);
        screens[2].transform.Find("LoadingPanel").gameObject.SetActive(true);
        // Wait for Club Picker to show first
        yield return new WaitForEndOfFrame();

        if (Game.instance.DatabaseNamePackID != Game.instance.CurrentNamePackID)
        {
            Game.instance.ChangeNamePack(Game.instance.DatabaseNamePackID, string.Empty);
        }

        screens[2].SetActive(false);
    }

    /// <summary>
    /// Loads save slot slotID behind the loading panel, then either returns to the start screen on
    /// failure or builds the in-game UI. The generic loading overlay is hidden on both paths.
    /// </summary>
    public IEnumerator LoadSaveGameButtonClickHandler(int slotID)
    {
        ShowNormalModeBackground();
        screens[0].SetActive(false);
        // Screen 2 must be active before the next lines run. GameObject.Find only returns active
        // objects, so the lookups by name depend on it.
        CheckForAndCreateScreenIfNeeded(2);
        screens[2].SetActive(true);

        var backBtn = GameObject.Find("ClubPickerScreen").transform.Find("BackBtn").gameObject;
        backBtn.SetActive(false);

        GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        loadingPanel.SetActive(true);
        loadingPanel.transform.Find("ProgressBar").gameObject.SetActive(true);
        loadingPanel.transform.Find("LoadSpin").gameObject.SetActive(false);
        loadingPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("loading-save-game");

        // Grab images
        if (Game.forceClubImageUpdate)
        {
            // When a forced image update is flagged, the slot's metadata supplies the club id,
            // which is turned into league and country ids. The image grab then runs alongside the
            // load as a separate coroutine. If the metadata is null, this step is skipped.
            var savemeta = Save.LoadMetaData(slotID);

            if (savemeta != null)
            {
                int ldid = Club.GetLeagueDataId((short)savemeta.clubId);
                int cdid = Club.GetCountryDataID(savemeta.clubId);

                Game.instance.StartCoroutine(clubPickerScreen.GrabImagesThenShowClubPicker(ldid, cdid, false));
            }
        }

        string customerID = PlayerPrefs.GetString("prefservercid");

        CielaSpike.Task task;
        // StartCoroutineAsync hands Save.LoadData to a CielaSpike task, and yielding task.Wait()
        // suspends this coroutine until that task finishes. The customer id from PlayerPrefs is
        // passed to the load.
        this.StartCoroutineAsync(Save.LoadData(slotID, customerID), out task);
        yield return task.Wait();

        // Failure is reported through the shared static flag, not a return value. It is reset here
        // so the next load doesn't start with a stale failure.
        if (Save.LoadGameFailure)
        {
            Save.LoadGameFailure = false;
            Helpers.ShowToast(Translation.GetText("load-game-failed"));

            loadingPanel.SetActive(false);
            screens[0].SetActive(true);
            screens[2].SetActive(false);
        }
        else
        {
            screens[2].SetActive(false);
            // The order matters: the in-game UI creates the top and side bars before UpdateTopBar
            // fills them, and the inbox screen is created before it is drawn.
            DrawInGameUI();
            UpdateTopBar();
            // create inbox screen if it doesn't exist yet.
            CheckForAndCreateScreenIfNeeded(3);
            inboxScreen.DrawInboxScreen();

            // If the current user's club has sacked them, the job-offers modal opens right after
            // loading.
            if (Game.instance.ManagedClub[Game.instance.g_currUser].sacked) ModalController.Instance().showSackedJobOffersModal();

            StartCoroutine(FixTopBarAfterAccountSwitch());
        }
        GetInstance().HideGenericLoading();
    }

    /// <summary>
    /// Shows the overlay spinner with the translated "loading" text. It does nothing if
    /// overlayCanvas is missing or destroyed, since Unity's object bool test is false in either
    /// case.
    /// </summary>
    public void ShowGenericLoading()
    {
        if (overlayCanvas)
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading");
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        }
    }

    public void HideGenericLoading()
    {
        if (overlayCanvas)
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false);
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Static, so load code can report progress without a UI instance. It finds the loading panel
    /// by name, so it only works while the club picker object is active.
    /// </summary>
    public static void SetLoadingScreenStatus(string text, float progress = 0.0f)
    {
        GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
        loadingPanel.transform.Find("Image").gameObject.SetActive(true);
        // An empty text keeps the previous message, so a caller can update only the bar. For
        // example, ("", 0.5f) fills half the bar and leaves the text as it was.
        if (text != string.Empty)
        {
            loadingPanel.transform.Find("Text").GetComponent<Text>().text = text;
        }
        // Image.fillAmount is clamped by Unity to 0–1. The default progress of 0 empties the bar.
        loadingPanel.transform.Find("ProgressBar/Image").GetComponent<Image>().fillAmount = progress;
    }

    /// <summary>
    /// Completion handler with the same two outcomes as the end of LoadSaveGameButtonClickHandler.
    /// It does not show the sacked modal or run the top-bar fix, and it does not hide the generic
    /// loading overlay.
    /// </summary>
    void DoneLoading(object result)
    {
        if (Save.LoadGameFailure)
        {
            Save.LoadGameFailure = false;
            Helpers.ShowToast(Translation.GetText("load-game-failed"));

            var loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
            
            loadingPanel.transform.Find("Image").gameObject.SetActive(true);

            loadingPanel.SetActive(false);
            screens[0].SetActive(true);
            screens[2].SetActive(false);
        }
        else
        {
            screens[2].SetActive(false);
            DrawInGameUI();
            UpdateTopBar();
            // create inbox screen if it doesn't exist yet.
            CheckForAndCreateScreenIfNeeded(3);
            inboxScreen.DrawInboxScreen();
        }
    }

    public void setInGame(bool set)
    {
        inGame = set;
    }

    /// <summary>
    /// Marks the UI as in-game and makes sure the top and side bars exist. It then switches to
    /// screen 4, except when returning from a matchday.
    /// </summary>
    public void DrawInGameUI()
    {
        inGame = true;
        CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
        CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);

        if(!Game.instance.ReturningFromMatchday)
        {
            ChangeScreen(4);
        }

        // If we can have a Special Offer, and we're not coming back from a matchday then popup the Special Offer modal
        if (Game.CanHaveSpecialOffer() && !Game.instance.ReturningFromMatchday) 
        {
            ModalController.Instance().showLimitedTimeOffer(Game.GetSpecialOfferDate());
        }
    }

    /// <summary>
    /// Refreshes everything on the top bar from Game.instance. The bar must already exist, which
    /// DrawInGameUI ensures.
    /// </summary>
    public void UpdateTopBar()
    {
        Game game = Game.instance;

        Translation.TranslateTopBar(topBar);
        // The stored language uses underscores, so it becomes a culture name. For example, "en_EN"
        // becomes "en-EN", which is then mapped to "en-GB" so a real culture is used for the day
        // and month names.
        string lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (lang == "en-EN") lang = "en-GB";
       
        topBar.transform.Find("GameCalendar").transform.Find("Game Date").GetComponentInChildren<Text>().text = game.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(lang));
        topBar.transform.Find("GameCalendar").transform.Find("Game Time").GetComponentInChildren<Text>().text = game.CurrentDate.ToString("HH:mm", CultureInfo.CreateSpecificCulture(lang));

        // Club Points 
        topBar.transform.Find("ClubPoints/star/starlevel").GetComponentInChildren<Text>().text = game.ManagerLevel.ToString();

        // ManagerLevel indexes CONST_MANAGER_LEVEL_POINTS for the points needed at that level. For
        // example, with 10 entries, levels 0–9 show progress, and level 10 or above shows
        // "maximum" with the bar full at 1 of 1.
        if (game.ManagerLevel < (Constants.CONST_MANAGER_LEVEL_POINTS.Length))
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Helpers.GetManagerLevelProgressText(game.ManagerPoints, game.ManagerLevel);
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = Constants.CONST_MANAGER_LEVEL_POINTS[game.ManagerLevel];
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = game.ManagerPoints;
        }
        else
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Translation.GetText("maximum");
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = 1;
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = 1;
        }

        // Resetting these two ProgressBar flags makes the bar take up the newly set amounts.
        topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().hasSet = false;
        topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().progBarFilling = false;

        // Manager Name
        topBar.transform.Find("ClubPoints/managerName").GetComponent<Text>().text = ManagerData.GetName(0);

        // bank account
        topBar.transform.Find("CurrencyBar/ClubCash/TeamMoney").GetComponent<Text>().text = Helpers.GetValueText(Game.instance.ManagedClub[Game.instance.g_currUser].Balance, true);

        // Coins
        string coins = string.Format("{0:#,###0}", Game.instance.SMCredits);
        topBar.transform.Find("CurrencyBar/SMCredits/CoinAmount").GetComponent<Text>().text = coins;

        // ClubPoints
        topBar.transform.Find("CurrencyBar/Clubpoints/TeamMoney").GetComponent<Text>().text = Game.instance.ClubPoints.ToString();
    }

    /// <summary>
    /// Only refreshes the club points blob on the facilities tab when screen 4 is current. On other
    /// screens it does nothing.
    /// </summary>
    public void UpdateClubPointsBlobs()
    {
        int clubpts = Game.instance.ClubPoints;

        if (g_currentscreen == 4)
        {
            GameObject facTabBlob = overviewScreen.transform.Find("Headers/FacilitiesTab/ClubPointsBlob").gameObject;
            UpdateCountBlob(facTabBlob, Game.instance.ClubPoints);
        }
    }

    /// <summary>
    /// Chooses which blobs to refresh by current screen number. Screens 41, 20 and 13 refresh the
    /// side bar, 20 also refreshes the scout blobs, 4 goes through overviewScreen, and any other
    /// screen does nothing.
    /// </summary>
    public void UpdateFacilitiesBlobs()
    {
        if (g_currentscreen == 4)
        {
            overviewScreen.UpdateFacilitiesBlobs();
        }
        else if (g_currentscreen == 41)
        {
            UpdateFacilitiesSideBarBlobs();
        }
        else if (g_currentscreen == 20)
        {
            UpdateFacilitiesSideBarBlobs();
            scoutScreen.UpdateScoutBlobs();
        }
        else if (g_currentscreen == 13)
        {
            UpdateFacilitiesSideBarBlobs();
        }
    }

    public void UpdateFacilitiesSideBarBlobs()
    {
        // The side bar is ensured to exist first, because the tab lookups below go through it.
        CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);
        GameObject tabsContainer = overlayCanvas.transform.Find("SideBar/FacilitiesTabs").gameObject;
        
        // facilities tab blob
        Transform facilitiesBlobTransform = overlayCanvas.transform.Find("SideBar/Menu/Panel/Facilities/FacilitiesBlob");
        // The facilities blob is only counted and updated when its object is found under the menu.
        if (facilitiesBlobTransform != null)
        {
            int facilitiesBlobCount = Facilities.GetFacilitiesBlobCount();
            GetInstance().UpdateCountBlob(facilitiesBlobTransform.gameObject, facilitiesBlobCount);
        }
        
      
        // training
        int trainingNum = Training.GetNumTraingingBlobs();
        GameObject trainingBlob = tabsContainer.transform.Find("Training/TrainingBlob").gameObject;
        UpdateCountBlob(trainingBlob, trainingNum);
      
        // scouting
        int newScoutsToSee = Scouting.GetNumScoutingBlobs();
        GameObject scoutBlob = tabsContainer.transform.Find("Scouting/ScoutBlob").gameObject;
        UpdateCountBlob(scoutBlob, newScoutsToSee);
      
        // youth
        int youthsToSee = YouthAcademy.GetNumUnviewedYouthPlayers();
        GameObject youthBlob = tabsContainer.transform.Find("Youth/YouthBlob").gameObject;
        UpdateCountBlob(youthBlob, youthsToSee);
    }

    /// <summary>
    /// Shows the blob with its count when the count is above zero, and hides it otherwise. For
    /// example, 3 shows "3", while 0 or any negative count hides it.
    /// </summary>
    public void UpdateCountBlob(GameObject messageBlob, int count)
    {
        if (count > 0)
        {
            messageBlob.transform.Find("Text").GetComponent<Text>().text = count.ToString();
            messageBlob.SetActive(true);
        }
        else
        {
            messageBlob.SetActive(false);
        }
    }

    /// <summary>
    /// Animates the manager points text from the pre-award value to the current one over about one
    /// second. The progress bar itself is set to the final amount straight away.
    /// </summary>
    public IEnumerator IncreaseManagerPointsNumber()
    {
        Game game = Game.instance;

        if (game.ManagerLevel < (Constants.CONST_MANAGER_LEVEL_POINTS.Length))
        {
            // initialise vars
            float time = 0.0f;
            // addedManagerPoints is the award just given. For example, with 150 points and 50
            // added, the text counts from 100 to 150.
            int startMP = game.ManagerPoints - addedManagerPoints;
            int targetMP = game.ManagerPoints;
            int currentMP = Mathf.RoundToInt(Mathf.Lerp(startMP, targetMP, time));

            // set the progress bar
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = Constants.CONST_MANAGER_LEVEL_POINTS[game.ManagerLevel];
            // The bar is set to the target before the loop, so only the text animates.
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = targetMP;

            // tick up the points
            while (time < 1.0f)
            {
                // increment time                    
                time += Time.deltaTime / 1.0f;

                // time grows by the frame's deltaTime, so at 60 fps the count takes about 60
                // frames. Mathf.Lerp clamps time to 1, so the last frame shows exactly the target,
                // for example 125 at time 0.5 and 150 at the end.
                currentMP = Mathf.RoundToInt(Mathf.Lerp(startMP, targetMP, time));
                topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Helpers.GetManagerLevelProgressText(currentMP, game.ManagerLevel);

                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Translation.GetText("maximum");
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = 1;
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = 1;
        }

        // The flag is cleared on both branches, at the maximum level as well as after the
        // animation.
        topBarManagerPointsIncreasing = false;
    }

    void ManagerPointsLevelUp()
    {

    }
}
