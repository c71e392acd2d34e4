/*
 * Keeps the screen navigation history and handles several screen-level behaviours of the partial
 * UI class. Screen IDs and their option objects live in two parallel lists on Game.instance,
 * screenStack and screenStackOpts. AddToStack, RemoveFromStack and ClearStack change both lists
 * together so an index means the same entry in each, and BackButton relies on that to reopen the
 * previous screen with its original options. SlideScreenTransition animates a screen in from the
 * right and uses the shared screenMoving and movingScreen fields as a lock. ContinueButtonClick
 * runs the day-advance flow, DrawStartScreen wires the main menu, and UpdateSaveStatus later
 * adjusts its continue panel from cloud save status.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using CielaSpike;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class UI : MonoBehaviour
{
    /// <summary>
    /// Coroutine that slides screenEntering in from the right to its resting position. That
    /// position comes from screenStartPos for this screenID when an entry exists, otherwise from
    /// the screen's current local position.
    /// </summary>
    IEnumerator SlideScreenTransition(GameObject screenEntering, int screenID)
    {
        // Only a repeat call for the screen that is already sliding is skipped. A different screen
        // may start while another is moving, and it takes over movingScreen.
        if (!screenMoving || movingScreen != screenEntering)
        {

            screenMoving = true;
            movingScreen = screenEntering;

            RectTransform enteringRect = screenEntering.transform.GetComponent<RectTransform>();
            float screenEnteringWidth = enteringRect.rect.width;
            // Anchors are pinned to the horizontal centre at full height. Because anchorMin.x
            // equals anchorMax.x, sizeDelta.x becomes the width, so setting it to the measured
            // width keeps the screen the same size after re-anchoring.
            enteringRect.anchorMin = new Vector2(0.5f, 0.0f);
            enteringRect.anchorMax = new Vector2(0.5f, 1.0f);
            enteringRect.sizeDelta = new Vector2(screenEnteringWidth, enteringRect.sizeDelta.y);

            Vector3 currentPos = screenStartPos.ContainsKey(screenID) ? screenStartPos[screenID] : screenEntering.transform.localPosition;

            // On ultra-thin screens the start offset grows by screenMargin as well as the screen
            // width.
            float extraDistance = 0;
            if (isUltraThinScreen)
            {
                extraDistance += screenMargin;
            }

            // Example: with a width of 1080, no margin and currentPos.x of 0, the start x is 1080,
            // one full width to the right of the resting spot.
            Vector3 startPos = new Vector3(currentPos.x + ((screenEnteringWidth + extraDistance) * 1), currentPos.y, 0);
            screenEntering.transform.localPosition = startPos;

            // Screens 9, 12 and 27 wait 0.6 seconds before moving and every other ID waits 0.3
            // seconds. During the wait the screen stays at the off-screen start position.
            switch (screenID)
            {
                case 9:
                case 12:
                case 27:
                    yield return new WaitForSeconds(0.6f);
                    break;
                default:
                    yield return new WaitForSeconds(0.3f);
                    break;
            }


            float time = 0;
            float exTime = 0;
            // time goes from 0 to 1 over about 0.2 seconds of frames, and exTime is a cubic
            // ease-out. At time 0.5, exTime is 1 - 0.5^3 = 0.875, so 87.5% of the distance is
            // covered halfway through. Vector3.Lerp clamps its t to 0..1, so an overshoot on the
            // last frame still lands exactly on currentPos.
            while (time < 1.0f)
            {
                time += Time.deltaTime / 0.2f; //transition duration
                exTime = 1f - Mathf.Pow(1f - time, 3f);
                screenEntering.transform.localPosition = Vector3.Lerp(startPos, currentPos, exTime);
                yield return new WaitForEndOfFrame();
            }

            // The flag is cleared only if no other screen took over movingScreen during this
            // slide, so a newer transition keeps its lock.
            if (movingScreen == screenEntering) screenMoving = false;
        }

    }

    /// <summary>
    /// Compares screenID with the top of the stack. The stack must not be empty, because
    /// Enumerable.Last throws on an empty list.
    /// </summary>
    public bool CheckLastInStackScreenID(int screenID)
    {
        int last = Game.instance.screenStack.Last();
        if (last == screenID)
        {
            return true;
        }
        return false;
    }
    public void AddToStack(int screenID)
    {
        AddToStack(screenID, null);
    }
    /// <summary>
    /// Appends the ID and its options at the same index in the two parallel lists. opts may be
    /// null, which is what the one-argument overload passes.
    /// </summary>
    public void AddToStack(int screenID, System.Object opts)
    {
        //note, not thread-safe, as Add does not return a true index
        Game.instance.screenStack.Add(screenID);
        Game.instance.screenStackOpts.Add(opts);
    }

    /// <summary>
    /// Clears both lists together so they keep the same length.
    /// </summary>
    public void ClearStack()
    {
        Game.instance.screenStack.Clear();
        Game.instance.screenStackOpts.Clear();
    }

    /// <summary>
    /// Removes the same index from both lists, so index must be in range for both.
    /// </summary>
    public void RemoveFromStack(int index)
    {
        Game.instance.screenStack.RemoveAt(index);
        Game.instance.screenStackOpts.RemoveAt(index);
    }

    /// <summary>
    /// Coroutine behind the Continue button. It shows the error report modal at most once, resets
    /// the daily media flag, and shows the spinner and locks the button for some flow positions. It
    /// then either shows an interstitial or runs Game.instance.Continue, and finally re-enables the
    /// button and hides the spinner.
    /// </summary>
    public IEnumerator ContinueButtonClick(Button continueButton)
    {
        // Both flags are set once the modal is shown, so later clicks skip it.
        if (Game.instance.showErrorReportBugModal && !Game.instance.hasShownErrorReportBugModal)
        {
            ModalController.Instance().showSendErrorReportModal();
            Game.instance.showErrorReportBugModal = false;
            Game.instance.hasShownErrorReportBugModal = true;
            yield return null;
        }
        RandomEvent.MEDIA_QUESTION_SENT_TODAY = false;
        // The button is disabled when g_matchday_flowpos is 0 or 4 and above, and the spinner is
        // shown for those values except 6. For 1 to 3 the button stays clickable and no spinner
        // appears.
        if (Game.instance.g_matchday_flowpos == 0 || Game.instance.g_matchday_flowpos >= 4)
        {
            if (Game.instance.g_matchday_flowpos != 6)
            {
                overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
                GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading");
                overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
            }
            continueButton.interactable = false;
        }

        // At flow position 6 on screen 34, an interstitial is preloaded when the in-house
        // interstitial is enabled.
        if (Game.instance.g_matchday_flowpos == 6 && this.g_currentscreen == 34 && Game.enableInHouseInterstitial)
        {
            AdsController.Instance.LoadInterstitial();
        }

        // On screen 13 the spinner is hidden again whenever Training.CanTrainingBeRun returns
        // true.
        if (this.g_currentscreen == 13 && Training.CanTrainingBeRun())
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false);
        }

        // When an ad is due on a non-desktop build that is not IsChinaBuild, this click shows the
        // interstitial instead of continuing. ShowAd is reset and AdTimer zeroed, and Continue
        // does not run in this call.
        if (Game.ShowAd && !Game.isDesktop && !Game.instance.IsChinaBuild)
        {
            AdsController.Instance.ShowInterstitial();
            Game.ShowAd = false;
            Game.AdTimer = 0;
        }
        else
        {
            // StartCoroutineAsync runs Continue through the CielaSpike task system, and waiting on
            // its Task means the lines below run only after Continue has finished.
            Task continueTask;
            this.StartCoroutineAsync(Game.instance.Continue(), out continueTask);
            yield return continueTask.Wait();
        }

        // Reached after either branch: the button is re-enabled, and if the spinner is visible it
        // is hidden together with its calendar panel.
        continueButton.interactable = true;
        GameObject loadSpinner = overlayCanvas.transform.Find("LoadSpinner").gameObject;
        if (loadSpinner.activeSelf == true)
        {
            loadSpinner.transform.Find("LoadingPanel/GameCalendar").gameObject.SetActive(false);
            loadSpinner.SetActive(false);
        }
    }

    /// <summary>
    /// Performs the same restore as the end of ContinueButtonClick but finds the button itself
    /// under TopBar/ContinueBtn. The result argument is not read.
    /// </summary>
    private void DoneContinuing(object result)
    {
        Button continueButton = overlayCanvas.transform.Find("TopBar/ContinueBtn").GetComponent<Button>();

        continueButton.interactable = true;
        GameObject loadSpinner = overlayCanvas.transform.Find("LoadSpinner").gameObject;
        if (loadSpinner.activeSelf == true)
        {
            loadSpinner.transform.Find("LoadingPanel/GameCalendar").gameObject.SetActive(false);
            loadSpinner.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the spinner panel from the logo to a calendar that shows the current game date and
    /// time in the player's language.
    /// </summary>
    public void UpdateLoadingSpinnerText()
    {
        // The stored preference uses an underscore, so "en_GB" becomes the culture name "en-GB".
        // "en-EN" is mapped to "en-GB" before the culture is created.
        string language = PlayerPrefs.GetString("PrefLang").Replace("_", "-");

        if (language == "en-EN")
        {
            language = "en-GB";
        }

        // The date shows the abbreviated day name, a two-digit day, the abbreviated month and a
        // four-digit year. The time uses a 12-hour clock with that culture's AM/PM designator.
        string displayDate = Game.instance.CurrentDate.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(language));
        string displayTime = Game.instance.CurrentDate.ToString("hh:mm tt", CultureInfo.CreateSpecificCulture(language));
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(false);
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(false);
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar").gameObject.SetActive(true);
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar/Game Date").GetComponentInChildren<Text>().text = displayDate;
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar/Game Time").GetComponentInChildren<Text>().text = displayTime;
    }

    /// <summary>
    /// Loads the scene asynchronously with activation held back. Unity stops progress at 0.9 while
    /// allowSceneActivation is false, so the loop waits for that point and then lets the scene
    /// activate.
    /// </summary>
    private IEnumerator ChangeScene(string sceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
    }

    /// <summary>
    /// Needs at least two stack entries and reopens the second-to-last one with its stored options.
    /// Example: the stack [0, 5, 13] gives index 1, so screen 5 is reopened, the entry at index 2
    /// is removed, and [0, 5] remains. backBtnPressed is set before the screen change is made.
    /// </summary>
    public void BackButton()
    {
        if (Game.instance.screenStack.Count > 1)
        {
            this.backBtnPressed = true;
            int backScreenStackIndex = Game.instance.screenStack.Count - 2;
            if (Game.isInternational)
            {
                // gets the screen ID and calls ChangeScreenInternational
                ChangeScreenInternational(Game.instance.screenStack[backScreenStackIndex], Game.instance.screenStackOpts[backScreenStackIndex]);
            }
            else
            {
                ChangeScreen(Game.instance.screenStack[backScreenStackIndex], Game.instance.screenStackOpts[backScreenStackIndex]);
            }
            if (Game.instance.screenStack.Count > 0)
            {
                // g_currentscreen is set after the change call to the reopened screen's ID, and
                // then the entry at backScreenStackIndex + 1 is removed from both lists.
                g_currentscreen = Game.instance.screenStack[backScreenStackIndex];
                RemoveFromStack(backScreenStackIndex + 1);
            }
        }
    }

    // Load Game functions on the main starting screen
    public void DrawStartScreen()
    {
        // All start-screen controls are found under screens[0] by their hierarchy paths.
        Button newButton = screens[0].transform.Find("Panel/NewGameButton").GetComponent<Button>();
        Button loadButton = screens[0].transform.Find("Panel/LoadGameButton").GetComponent<Button>();
        Button quickContinueButton = screens[0].transform.Find("ContinuePanel/ContinueGameButton").GetComponent<Button>();
        Button settingsButton = screens[0].transform.Find("BottomPanel/OptionsPanel/SettingsBtn").GetComponent<Button>();
        Button shareButton = screens[0].transform.Find("BottomPanel/OptionsPanel/ShareBtn").GetComponent<Button>();
        Button facebookLoginButton = screens[0].transform.Find("BottomPanel/OptionsPanel/FacebookConnect").GetComponent<Button>();
        Button exitButton = screens[0].transform.Find("Panel/ExitBtn").GetComponent<Button>();

        print("DrawStartScreen - check if china build");
        print("DrawStartScreen - check if china build");
        // isChinaBuild here comes from the application identifier, while later lines read
        // Game.instance.IsChinaBuild instead.
        bool isChinaBuild = Application.identifier.Contains("com.jallevik.sm2018");
        if (isChinaBuild)
        {
            print("DrawStartScreen - draw china elements");
            screens[0].SetActive(true);
        }

        // When a save file exists, the international button opens the launch modal. Otherwise it
        // starts the NewGameInternational coroutine.
        if (Constants.INTERNATIONAL_ENABLED)
        {
            Button internationalModeButton = screens[0].transform.Find("Panel/IntGameBtn").GetComponent<Button>();
            internationalModeButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("international-mode");
            internationalModeButton.onClick.RemoveAllListeners();
            if (SaveInt.DoesSaveFileExist())
            {
                //Continue 
                internationalModeButton.onClick.RemoveAllListeners();
                internationalModeButton.onClick.AddListener(() =>
                {
                    ModalController.Instance().ShowInternationalLaunchModal();
                });
            }
            else
            {
                //New game
                internationalModeButton.onClick.RemoveAllListeners();
                internationalModeButton.onClick.AddListener(() =>
                {
                    StartCoroutine(UI.GetInstance().NewGameInternational());
                });
            }
        }

        //adding button event listeners
        newButton.onClick.RemoveAllListeners();
        // These buttons have their old listeners removed before a new one is added, so redrawing
        // the start screen leaves them with a single handler.
        newButton.onClick.AddListener(() => {
            StartCoroutine(this.NewGameCoroutine());
        });
        loadButton.onClick.RemoveAllListeners();
        loadButton.onClick.AddListener(() => {
            ModalController.Instance().ShowSaveLoadModal(true, false);
        });
        settingsButton.onClick.RemoveAllListeners();
        settingsButton.onClick.AddListener(() => {
            ModalController.Instance().ShowSettingsModal();
        });

        if (isChinaBuild)
        {
            shareButton.gameObject.SetActive(false);
        }
        else
        {
            shareButton.onClick.RemoveAllListeners();
            shareButton.onClick.AddListener(() => {
                ShareController.ShareLink(Application.systemLanguage.ToString());
            });
        }

        //facebook connect handler:
        if ((PlayerPrefs.HasKey("preffacebookid") && PlayerPrefs.GetString("preffacebookid").ToLower() != "0") || isChinaBuild)
        {
            //hide login with facebook if already logged in
            screens[0].transform.Find("BottomPanel/OptionsPanel/FacebookConnect").gameObject.SetActive(false);
        }
        else
        {
            // Reached when preffacebookid is missing or equals "0" ignoring case, and the build is
            // not isChinaBuild.
            facebookLoginButton.onClick.RemoveAllListeners();
            facebookLoginButton.onClick.AddListener(() =>
            {
                FacebookManager.FacebookLogin(new FacebookCallback(
                    (bool loginSuccess, System.Object loginResult) =>
                {
                    // After a successful login the email is requested. If the result dictionary
                    // has "email", consent is 1; otherwise the email is empty and consent is 0.
                    // Either way the login reward is then awarded.
                    if (loginSuccess)
                    {
                        //get email address for the logged in user
                        FacebookManager.GetEmailAddress(new FacebookCallback(
                            (bool emailSuccess, System.Object emailResult) =>
                            {
                                //log email address for analytic and award money
                                IGraphResult result = (IGraphResult)emailResult;
                                IDictionary<string, object> dataResults = result.ResultDictionary;
                                string email = string.Empty;
                                int emailConsent = 0;
                                if (dataResults.ContainsKey("email"))
                                {
                                    email = dataResults["email"] as string;
                                    emailConsent = 1;
                                }
                                else
                                {
                                    email = string.Empty;
                                    emailConsent = 0;
                                }
                                //award money and store details for follow up data collection
                                FacebookManager.AwardFacebookLoginReward(email, emailConsent);
                            }
                        ));
                    }
                })
                );
            });
        }

        // Metadata is keyed by save slot ID. An empty dictionary means there are no saves, so the
        // continue panel and load button are hidden.
        Dictionary<int, SaveMetadata> saveGameSlotMetadata = Save.GetSaveGameSlotMetadata();

        if (saveGameSlotMetadata.Count == 0)
        {
            //no saves, hide continue game button
            screens[0].transform.Find("ContinuePanel").gameObject.SetActive(false);
            loadButton.gameObject.SetActive(false);
            if (Game.instance.IsChinaBuild)
            {
                Save.GetSaveCloudStatus();
            }
        }
        else
        {
            //there are saves, determine the most recent slot
            int recentSaveID = Save.GetMostRecentSaveID(saveGameSlotMetadata);
            // The most recent slot fills the panel, and its game date is shown as day/month/year
            // with two-digit day and month.
            GameObject continuePanel = screens[0].transform.Find("ContinuePanel").gameObject;
            continuePanel.transform.Find("GameDate").GetComponent<Text>().text = Translation.GetText("Game-Date") + ": " + saveGameSlotMetadata[recentSaveID].GameDate.ToString("dd/MM/yyyy");
            if (saveGameSlotMetadata[recentSaveID].ClubBadge != string.Empty)
            {
                string clubListBadge = saveGameSlotMetadata[recentSaveID].ClubBadge;
                // Any earlier badge-loading coroutine is stopped before a new one starts, so only
                // one load writes to the panel image. Errors from stopping it are ignored.
                if (this.clubContinueImage != null)
                {
                    try
                    {
                        StopCoroutine(this.clubContinueImage);
                    }
                    catch (Exception)
                    {
                        //ignore coroutine already stopped
                    }
                }
                this.clubContinueImage = StartCoroutine(Game.instance.LoadImage(
                    Helpers.GetClubImageUrl(clubListBadge),
                    clubListBadge,
                    continuePanel.transform.Find("Image").GetComponent<Image>(),
                    Game.instance.cachedClubImages,
                    "SM2018_club_image_cache",
                    "https://vallavo.com/images/logos/clubs/"
                ));
            }
            else
            {
                // An empty badge name falls back to a placeholder sprite from Resources.
                continuePanel.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("noimagefoundclub");
            }
            screens[0].transform.Find("ContinuePanel").gameObject.SetActive(true);
            quickContinueButton.onClick.RemoveAllListeners();
            // The handler captures recentSaveID, so the button loads the slot that was most recent
            // when the screen was drawn.
            quickContinueButton.onClick.AddListener(() =>
            {
                //loading game via quick continue just reloads the save slot. This allows for a cloud check:
                StartCoroutine(this.LoadSaveGameButtonClickHandler(recentSaveID));
            });
            screens[0].transform.Find("Panel/LoadGameButton").gameObject.SetActive(true);
            if (Game.instance.IsChinaBuild)
            {
                // Cloud save status is requested for IsChinaBuild both when saves exist and when
                // they do not.
                Save.GetSaveCloudStatus();
            }
        }

        //external links
        //data pack link, general message
        screens[0].transform.Find("BottomPanel/DataPackDisclaimer").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("data-pack-disclaimer"), new Dictionary<string, string> { { "Data Pack", Translation.GetText("datapack") } }) + " " + Helpers.GetLinkText(Translation.GetText("more-info"), Helpers.LinkTextType.Web, "https://www.allevio.com/data-packs/");
        screens[0].transform.Find("BottomPanel/DataPackDisclaimer").GetComponent<Button>().onClick.RemoveAllListeners();
        screens[0].transform.Find("BottomPanel/DataPackDisclaimer").GetComponent<Button>().onClick.AddListener(() =>
        {
            Application.OpenURL("https://www.allevio.com/data-packs/");
        });

        //debug calendar mode is off by default so false:
        screens[0].transform.Find("DebugModeText").gameObject.SetActive(false);
        // On iPhone the version text is a fixed string, and on other platforms it is
        // Application.version.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            screens[0].transform.Find("GameVersionText").GetComponent<Text>().text = "1.04.03";
        }
        else
        {
            screens[0].transform.Find("GameVersionText").GetComponent<Text>().text = Application.version;
        }

        //Exit button
        if (Game.isDesktop)
        {
            // On desktop the exit button is shown and quits the application, while the Facebook
            // and share buttons are hidden.
            exitButton.gameObject.SetActive(true);
            exitButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("exit");
            exitButton.onClick.AddListener(() =>
            {
                Application.Quit();
            });
            screens[0].transform.Find("BottomPanel/OptionsPanel/FacebookConnect").gameObject.SetActive(false);
            screens[0].transform.Find("BottomPanel/OptionsPanel/ShareBtn").gameObject.SetActive(false);

            GameObject settingsImage = screens[0].transform.Find("BottomPanel/OptionsPanel/SettingsBtn/Image").gameObject;
            RectTransform imageRect = settingsImage.GetComponent<RectTransform>();
            // These offsets inset the settings image 10 units from the left, 80 from the right,
            // and 15 from the top and bottom of its parent.
            imageRect.offsetMax = new Vector2(-80, -15);
            imageRect.offsetMin = new Vector2(10, 15);
        }
        else
        {
            exitButton.gameObject.SetActive(false);
        }
    }

    public void ShowLoadGameButton()
    {
        screens[0].transform.Find("Panel/LoadGameButton").gameObject.SetActive(true);
    }

    /// <summary>
    /// Updates the continue panel from Save.SaveStatus for the most recent slot. When that slot has
    /// no status entry, nothing is changed.
    /// </summary>
    public void UpdateSaveStatus()
    {
        GameObject continuePanel = screens[0].transform.Find("ContinuePanel").gameObject;
        GameObject saveStatusText = continuePanel.transform.Find("CloudStatus").gameObject;
        Button quickContinueButton = screens[0].transform.Find("ContinuePanel/ContinueGameButton").GetComponent<Button>();

        Dictionary<int, SaveMetadata> saveGameSlotMetadata = Save.GetSaveGameSlotMetadata();
        int recentSaveID = Save.GetMostRecentSaveID(saveGameSlotMetadata);
        if (Save.SaveStatus.ContainsKey(recentSaveID))
        {
            // For an out-of-date save, quick continue opens a confirm modal instead of loading.
            // Its first action downloads the updated cloud save and loads it, and the second
            // closes the modal and loads the local slot.
            if (Save.SaveStatus[recentSaveID] == SaveCloudStatus.OutOfDate)
            {
                saveStatusText.SetActive(true);
                saveStatusText.GetComponent<Text>().text = Translation.GetText("out-of-date");
                quickContinueButton.onClick.RemoveAllListeners();
                quickContinueButton.onClick.AddListener(() =>
                {
                    ModalController.Instance().ShowConfirmModal(
                        Translation.GetText("Load-Game"),
                        Translation.GetText("out-of-date-update"),
                        new Action(() =>
                        {
                            Save.DownloadUpdatedCloudSaveAndLoad();
                        }),
                    Translation.GetText("update-button"),
                    new Action(() =>
                    {
                        ModalController.Instance().CloseModal();
                        StartCoroutine(this.LoadSaveGameButtonClickHandler(recentSaveID));
                    }),
                    Translation.GetText("Load-Game")
                    );
                });
            }
            else if (Save.SaveStatus[recentSaveID] == SaveCloudStatus.Offline)
            {
                // When offline, only the status text changes, and the quick continue listener is
                // left as it was.
                saveStatusText.SetActive(true);
                saveStatusText.GetComponent<Text>().text = Translation.GetText("offline");
            }
            else
            {
                // For any other status the text is hidden.
                saveStatusText.SetActive(false);
            }
        }
    }
}
