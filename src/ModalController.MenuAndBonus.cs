/*
 * Builds and drives the game's menu modals: exiting to a fresh scene, cloud-backup prompts, the
 * music and sound settings toggles, help and FAQ pages, username and bug-report dialogs, a squad
 * picker and player card, and the free bonus pack. Most methods load a prefab from Resources, pass
 * it to DisplayModal, return early if no modal comes back, and then fill or wire child objects
 * found by fixed hierarchy paths. The free-pack flow runs ShowFreeBonusModal, then openPack, then
 * openPackCallback, then the OpenBall coroutine. These share waitingForAjaxRequest,
 * ajaxWaitOverride and the top entry of activeModals. The exit paths reset static game state
 * before reloading the generated scene.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ModalController : MonoBehaviour
{
    //---------------------------------------------------------------------
    // Exit game
    //---------------------------------------------------------------------
    public void ExitGame()
    {
        // Closes the current modal through the singleton, then shows the overlay spinner with its
        // logo so the reload that follows stays covered.
        Instance().CloseModal();
        GameObject overlayCanvas = GameObject.Find("OverlayCanvas");

        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);

        TranslateLoading();

        // The coroutine runs on this controller, so the controller must stay alive until the scene
        // reload starts.
        StartCoroutine(ExecuteExitCode());
    }

    /// <summary>
    /// Tears down the running game and reloads the scene. The one-second wait lets the loading
    /// screen show first. Singletons, static UI lists, images, transfer data and the save slot are
    /// then reset, so the reloaded scene starts with no leftover state. A slot of -1 means no slot
    /// is selected.
    /// </summary>
    public static IEnumerator ExecuteExitCode()
    {
        UI.GetInstance().ShowGenericLoading();
        yield return new WaitForSeconds(1f);
        // The game instances are cleared before the container is destroyed, so nothing reached
        // through the statics points at destroyed objects.
        GameObject gameContainer = GameObject.Find("GameContainer").gameObject;
        Game.instance = null;
        InternationalGame.Instance = null;
        Destroy(gameContainer);
        UI.screens.Clear();
        UI.bottomBars.Clear();
        ImageController.Clear();
        Constants.runOnce = true;
        Transfers.ResetTransferData();
        Save.currentSlot = -1;
        SceneManager.UnloadSceneAsync("SP_Generated_Scene");
        SceneManager.LoadScene("SP_Generated_Scene");
        yield return null;
    }
    //---------------------------------------------------------------------



    //---------------------------------------------------------------------
    // Cloud Save Confirm
    //---------------------------------------------------------------------
    public void ShowCloudBackupConfirm()
    {
        Game.LogConsole("Entered ShowCloudBackupConfirm()");

        // The shared flag is read later by the decline callback, when the player answers. Because
        // it is a field, the callback sees whichever value ShowCloudBackupConfirm or
        // ShowCloudBackupConfirmAfterLogin set last.
        ShouldExitAfterCloudSave = true;
        ShowCloudBackupModal(Translation.GetText("save-to-cloud"), Translation.GetText("backup-check"), delegate () {
            CloseModal();

            UI.GetInstance().ShowGenericLoading();
            // Writes the current slot before copying it to cloud index 0, so the upload reflects
            // the present game.
            Save.SaveData(Save.currentSlot, false);

            Save.CopySaveToCloud(Save.currentSlot, 0);
        },
        delegate () {
            CloseModal();

            // Declining after a back-button press takes the SDK exit path. Otherwise the game
            // reloads only if this prompt was opened as the exit prompt.
            if (UI.GetInstance().isBackBtnPressed)
            {
                Game.instance.doOnesdkExit();
            }
            else
            {
                if (ShouldExitAfterCloudSave)
                {
                    TranslateLoading();
                    StartCoroutine(ExecuteExitCode());
                }
            }
        });
    }

    public void ShowCloudBackupConfirmAfterLogin()
    {
        Game.LogConsole("Entered ShowCloudBackupConfirmAfterLogin()");

        // The after-login variant never exits on decline. It hands control back to the login flow
        // instead.
        ShouldExitAfterCloudSave = false;
        ShowCloudBackupModal(Translation.GetText("save-to-cloud"), Translation.GetText("backup-check"), delegate () {
            CloseModal();

            UI.GetInstance().ShowGenericLoading();
            Save.SaveData(Save.currentSlot, false);
            Save.CopySaveToCloud(Save.currentSlot, 0);
        },
        delegate () {
            CloseModal();

            // Continues the login sequence that opened this prompt, whether or not a backup was
            // made.
            Game.instance.LoginResultAction();
        });
    }

    //---------------------------------------------------------------------


    void ToggleMusic()
    {
        // The stored int is inverted: 0 means music is on and 1 means off. A value of 0 therefore
        // switches the label to "off", sets the off colour, and stores 1.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            GameObject content = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            content.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            content.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            PlayerPrefs.SetInt("Music", 1);
        }
        else
        {
            GameObject content = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            content.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            content.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            PlayerPrefs.SetInt("Music", 0);
        }
        // Runs after the pref is written in both branches, so the menu music is reloaded against
        // the new setting.
        GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(global::AudioController.SoundToPlay.MENU_BACKGROUND);
    }

    void ToggleSFX()
    {
        // Uses the same inverted encoding as the music toggle: 0 means on, 1 means off. No audio
        // call follows, so only the stored pref changes here.
        if (PlayerPrefs.GetInt("SFX") == 0)
        {
            GameObject content = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            content.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
            content.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
            PlayerPrefs.SetInt("SFX", 1);
        }
        else
        {
            GameObject content = activeModalPanel.transform.Find("SettingsModal/BottomPanel/SettingsContents").gameObject;

            content.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
            content.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
            PlayerPrefs.SetInt("SFX", 0);
        }
    }

    public void ShowHelpModal()
    {
        GameObject modal = null;
        // An existing help modal is reused if one is found by its clone name. Otherwise the
        // desktop or mobile prefab is loaded and shown.
        if (GameObject.Find("SubmitBugModal(Clone)") == null)
        {
            GameObject prefab = null;
            if (Game.isDesktop)
            {
                prefab = (GameObject)Resources.Load("SubmitBugModal_Desktop");
            }
            else
            {
                prefab = (GameObject)Resources.Load("Modals/SubmitBugModal");
            }
            modal = DisplayModal(prefab, Translation.GetText("help"));
            if (modal == null) return;
        }
        else
        {
            modal = GameObject.Find("SubmitBugModal(Clone)");
        }

        // Init runs on both paths and joins the bug view, the support-ticket view and the shared
        // HelpModel into the Help component.
        modal.GetComponent<Help>().Init(modal.transform.Find("BottomPanel/ScrollView").GetComponent<HelpSubmitBugView>(),
                                        modal.transform.Find("BottomPanel/SupportTicketView").GetComponent<HelpSupportTicketView>(),
                                        HelpModel.GetInstance());
    }

    /// <summary>
    /// Fills the FAQ panel with the entries from the bundled help JSON whose dataID equals select.
    /// Each entry becomes a question button and an answer text, both cloned from hidden templates.
    /// The back button restores the option buttons and removes the clones.
    /// </summary>
    public void ShowHelpText(GameObject modal, int select)
    {
        string tmpText = Resources.Load<TextAsset>("help").text;

        helpData helpArray = JsonUtility.FromJson<helpData>(tmpText);

        GameObject backBtn = modal.transform.Find("BottomPanel/backBtn").gameObject;
        backBtn.SetActive(true);

        modal.transform.Find("BottomPanel/BtnContainer").gameObject.SetActive(false);
        modal.transform.Find("BottomPanel/FAQContainer").gameObject.SetActive(true);

        GameObject FAQ = modal.transform.Find("BottomPanel/FAQContainer/ScrollViewFAQ/FAQ").gameObject;

        GameObject Q = FAQ.transform.Find("Question").gameObject;
        GameObject A = FAQ.transform.Find("Answer").gameObject;

        // The templates stay hidden so that only clones appear. Clones copy the inactive state, so
        // every answer starts collapsed.
        Q.SetActive(false);
        A.SetActive(false);

        // Each call adds one more listener to the back button. Pressing back reactivates all FAQ
        // children, then destroys the tagged clones. Unity defers destruction to the end of the
        // frame, so the templates are hidden again right away.
        backBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            foreach (Transform child in FAQ.transform)
            {
                child.gameObject.SetActive(true);
            }

            GameObject[] helpOptions = GameObject.FindGameObjectsWithTag("HelpOptions");

            foreach (GameObject option in helpOptions)
            {
                Destroy(option);
            }
            modal.transform.Find("BottomPanel/BtnContainer").gameObject.SetActive(true);
            modal.transform.Find("BottomPanel/FAQContainer").gameObject.SetActive(false);

            Q.SetActive(false);
            A.SetActive(false);

            backBtn.SetActive(false);
        });

        var tempObjs = helpArray.array.Where(p => p.dataID == select);
        foreach (paragraph n in tempObjs)
        {
            GameObject qClone = Instantiate(Q);
            // Setting the parent through transform.parent keeps the world scale, so local scale is
            // reset to 1 for the clone to match its siblings.
            qClone.transform.parent = FAQ.transform;
            qClone.transform.localScale = new Vector3(1f, 1f, 1f);
            // This tag lets the back handler find and destroy every generated row with
            // FindGameObjectsWithTag.
            qClone.tag = "HelpOptions";

            GameObject aClone = Instantiate(A);
            aClone.transform.parent = FAQ.transform;
            aClone.transform.localScale = new Vector3(1f, 1f, 1f);
            aClone.tag = "HelpOptions";

            qClone.SetActive(true);

            qClone.name = "Q:" + n.paragraphID.ToString();
            aClone.name = "A:" + n.paragraphID.ToString();


            string tmpPhraza = n.paragraphText.Replace("SM16", "SM18");
            tmpPhraza = tmpPhraza.Replace("Soccer Manager 16", "Soccer Manager 18"); // For PT-Br translation
            // Splits the entry on the answer marker. For example, "<faqq>Why?<br /><faqa>Because"
            // gives the question "Why?" once its tags are stripped, and the answer "Because". Each
            // entry must contain "<faqa>", or index 1 below is out of range.
            string[] FAOSplit = tmpPhraza.Split(new string[] { "<faqa>" }, StringSplitOptions.None);

            FAOSplit[0] = FAOSplit[0].Replace("<faqq>", string.Empty);
            FAOSplit[0] = FAOSplit[0].Replace("<br />", string.Empty);

            qClone.transform.Find("Text").GetComponent<Text>().text = FAOSplit[0];
            aClone.GetComponent<Text>().text = FAOSplit[1];

            // Clicking a question shows or hides its own answer. The lambda captures this
            // iteration's aClone.
            qClone.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (aClone.activeSelf)
                {
                    aClone.SetActive(false);
                }
                else
                {
                    aClone.SetActive(true);
                }
            });
        }
    }

    /// <summary>
    /// With startGame set, it shows the first-run welcome dialog with a close button. Otherwise it
    /// shows the rename dialog. Both get the same confirm label, and both have UsernameChange
    /// attached to handle input.
    /// </summary>
    public void ShowUsernameChangeModal(bool startGame)
    {
        GameObject modal = null;
        if (startGame)
        {
            var welcomeMessage = Translation.GetText("welcome-message");
            welcomeMessage = welcomeMessage.Replace("2018", string.Empty);

            GameObject prefab = null;
            if (Game.isDesktop)
            {
                prefab = (GameObject)Resources.Load("UsernameModal_Desktop");
            }
            else
            {
                prefab = (GameObject)Resources.Load("Modals/UsernameModal");
            }

            // The welcome text has a literal year removed, then the name placeholder is mapped to
            // Game.GameName. The same string serves as the modal title and as the body message
            // below.
            modal = DisplayModal(prefab, Translation.TemplateReplace(welcomeMessage, new Dictionary<string, string>(){
                { "Soccer Manager", Game.GameName }
            }));

            if (modal == null)
            {
                return;
            }

            modal.transform.Find("BottomPanel/ScrollView/InfoPanel/WelcomeMsg").GetComponent<Text>().text = Translation.TemplateReplace(welcomeMessage, new Dictionary<string, string>(){
                { "Soccer Manager", Game.GameName }
            });
            modal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = Translation.GetText("enter-name-text");
            modal.transform.Find("TopPanel/CloseBtn").gameObject.SetActive(true);
        }
        else
        {
            GameObject prefab = null;
            if (Game.isDesktop)
            {
                prefab = (GameObject)Resources.Load("ChangeNameModal_Desktop");
            }
            else
            {
                prefab = (GameObject)Resources.Load("Modals/ChangeNameModal");
            }
            modal = DisplayModal(prefab, Translation.GetText("change-name"));

            if (modal == null)
            {
                return;
            }


            modal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = Translation.GetText("enter-name-title");
        }
        modal.transform.Find("BottomPanel/ScrollView/InfoPanel/InputField/ConfirmUsernameBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
        // Added last, after the labels are set, so the component starts on a filled-in modal.
        modal.AddComponent<UsernameChange>();
    }

    public void ShowSubmitBetaBugModal()
    {
        GameObject prefab = Resources.Load("Modals/SubmitBugModal_Int") as GameObject;
        GameObject modal = DisplayModal(prefab, Translation.GetText("beta-report"));
        if (modal == null)
        {
            return;
        }
        // The attached component supplies all of this modal's behaviour. Nothing else is wired
        // here.
        modal.AddComponent<HelpSubmitBetaBugReportInt>();
    }

    public void showSubmitBugModal()
    {
        GameObject prefab = Resources.Load("Modals/SubmitBugModal") as GameObject;
        GameObject modal = DisplayModal(prefab, Translation.GetText("bug-report"));
        if (modal == null)
        {
            return;
        }

        // This number is only put into the prompt text through the "Number" placeholder. It is not
        // enforced in this method.
        int characterCount = 50;
        var submittingText = Translation.TemplateReplace(Translation.GetText("enter-bug-description"), new Dictionary<string, string>(){
            { "Number", characterCount.ToString() },
        });

        modal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = submittingText;
        modal.transform.Find("BottomPanel/ScrollView/InfoPanel/InputField/SubmitBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
        // The bug view is given the modal's Help component so that submissions go through it.
        modal.transform.Find("BottomPanel/ScrollView").GetComponent<HelpSubmitBugView>().Init(modal.GetComponent<Help>());
    }
    public void showSendErrorReportModal()
    {
        GameObject prefab = Resources.Load("Modals/SendErrorReportModal") as GameObject;
        GameObject modal = DisplayModal(prefab, Translation.GetText("bug-report"));
        if (modal == null)
        {
            return;
        }

        modal.transform.Find("BottomPanel/Text1").GetComponent<Text>().text = Translation.GetText("dialog-error");
        modal.transform.Find("BottomPanel/Text2").GetComponent<Text>().text = Translation.GetText("please-report-bug");
        // The button label reuses the send text and substitutes the bug-report wording for its
        // credits placeholder.
        modal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("send-sm-credits").Replace("{SM Credits}", Translation.GetText("bug-report"));
        modal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(() =>
        {

            Help help = new Help();
            // Submits the end-of-season error message kept on the game instance, prefixed with a
            // fixed tag.
            help.SubmitBug("EndOfSeasonError: " + Game.instance.processEndOfSeasonErrorLogMessage);
        });
    }

    /// <summary>
    /// Lists the first-team players of clubID. Choosing a row moves that player to the reserves
    /// and, only if that move succeeds, promotes selectedPlayer to the first team.
    /// </summary>
    public void ShowSquadModal(int clubID, int selectedPlayer)
    {
        GameObject prefab = Resources.Load("Modals/SquadModal") as GameObject;
        GameObject modal = DisplayModal(prefab, Translation.GetText("move-to-first"));
        modalPanelActive = false;
        if (modal == null)
        {
            return;
        }

        GameObject SquadPanel = modal.transform.Find("BottomPanel/SquadContainer/ScrollView/SquadPanel").gameObject;
        GameObject headers = modal.transform.Find("BottomPanel/SquadContainer/PlayerGeneralHeaders").gameObject;
        GameObject PlayerRow = SquadPanel.transform.Find("PlayerRow").gameObject;

        SquadList squadModal = modal.GetComponent<SquadList>();
        squadModal.SetClubID(clubID);
        squadModal.SetSquadModalFlag(true);
        squadModal.SetPanel(SquadPanel);

        // The row template is active only while clones are made, so the clones start active. It is
        // hidden again at the end.
        PlayerRow.SetActive(true);
        List<int> players = Club.GetPlayers(clubID);
        List<KeyValuePair<int, List<int>>> playersByPosAndRating = squadModal.SortSquadByPosAndRating(players, true);

        headers.transform.Find("Pos").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        headers.transform.Find("Nat").GetComponent<Text>().text = Translation.GetText("Squad-Nat");
        headers.transform.Find("Name").GetComponent<Text>().text = Translation.GetText("Squad-Name");
        headers.transform.Find("Info").GetComponent<Text>().text = Translation.GetText("Squad-Info");
        headers.transform.Find("Age").GetComponent<Text>().text = Translation.GetText("Squad-Age");
        headers.transform.Find("Wage").GetComponent<Text>().text = Translation.GetText("wages");
        headers.transform.Find("Value").GetComponent<Text>().text = Translation.GetText("Squad-Value");
        headers.transform.Find("Condition").GetComponent<Text>().text = Translation.GetText("Squad-Con");
        headers.transform.Find("PlayerMoral").GetComponent<Text>().text = Translation.GetText("Squad-Mor");

        // Every header that has a ToggleButton re-sorts the rows when toggled, passing the
        // header's object name as the sort key.
        for (int j = headers.transform.childCount, i = 0; i < j; i++)
        {
            GameObject g = headers.transform.GetChild(i).gameObject;

            if (g.GetComponent<ToggleButton>() != null)
            {
                g.GetComponent<ToggleButton>().onClick.AddListener(delegate (bool isOn)
                {
                    squadModal.SortPlayerRows(g.GetComponent<ToggleButton>(), g.transform.name);
                });
            }
        }

        // Rows follow the order returned by SortSquadByPosAndRating. Each key is a player ID.
        for (int i = 0; i < playersByPosAndRating.Count; i++)
        {
            int playerID = playersByPosAndRating[i].Key;

            // Skips a player who already has a row with this name, and skips anyone not in the
            // first team.
            if (SquadPanel.transform.Find("Player" + playerID) == null)
            {
                bool isFirstTeamPlayer = Player.GetFirstTeam(playerID);

                if (isFirstTeamPlayer)
                {
                    GameObject row = Instantiate(PlayerRow, SquadPanel.transform, false);
                    row.transform.localScale = PlayerRow.transform.localScale;
                    DateTime currentDate = Game.instance.CurrentDate;
                    Color positionColour = Player.GetPositionColour(playerID);
                    row.name = "Player" + playerID;

                    row.GetComponent<PlayerRow>().onLoan = PlayerData.GetOnLoan(playerID);
                    row.GetComponent<PlayerRow>().playerPosition = Player.GetPosition(playerID);
                    row.GetComponent<PlayerRow>().playerID = playerID;
                    row.transform.Find("PlayerContent/POSImage").GetComponent<Image>().color = positionColour;
                    row.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().color = positionColour;
                    row.transform.Find("PlayerContent/PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                    row.transform.Find("PlayerContent/PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                    row.transform.Find("PlayerContent/PlayerCondition").GetComponent<Text>().text = Player.GetFitness(playerID, currentDate) + "%";
                    row.transform.Find("PlayerContent/PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));
                    row.transform.Find("PlayerContent/PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
                    row.transform.Find("PlayerContent/PlayerMoral").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(Player.GetMorale(playerID, currentDate));
                    row.transform.Find("PlayerContent/PlayerWage").GetComponent<Text>().text = Helpers.GetValueText(Player.GetWages(playerID, clubID, currentDate), true);
                    row.transform.Find("PlayerContent/PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currentDate), true);
                    row.transform.Find("PlayerContent/Button/Text").GetComponent<Text>().text = Translation.GetText("select");
                    row.transform.Find("PlayerContent/Button").GetComponent<Button>().onClick.AddListener(delegate
                    {
                        if (Player.MoveToReserveTeamNewPlayer(playerID, false))
                        {
                            Player.MoveToFirstTeamNewPlayer(selectedPlayer);
                        }
                    });

                    // This is the info row tooltip
                    Player.GetPlayerInfoString(playerID, clubID, row);
                }
            }
        }
        // A normalized vertical position of 0 scrolls a ScrollRect to the bottom.
        modal.transform.Find("BottomPanel/SquadContainer/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        PlayerRow.SetActive(false);
    }

    public void ShowFreeBonusModal()
    {
        // Acts on the free-pack state. Offline refetches initial data. Available opens the bonus
        // modal and requests pack 1. Cooldown shows a toast with {n} replaced by "4". Any other
        // state does nothing.
        CloseAllModals();
        if (Game.instance.freePackState == Game.PackState.Offline)
        {
            Game.instance.GetInitialData();
        }
        else if (Game.instance.freePackState == Game.PackState.PackAvailable)
        {
            GameObject prefab = Resources.Load("Modals/BonusModal") as GameObject;
            GameObject modal = DisplayModal(prefab, Translation.GetText("free-bonus"));

            if (modal == null)
            {
                return;
            }

            // China builds swap the club-point and cash icons for their own sprites.
            if (Game.instance.IsChinaBuild)
            {
                modal.transform.Find("BottomPanel/Panel/ClubPoints/Image").GetComponent<Image>().sprite = Resources.Load("ChinaShop/clubpoint", typeof(Sprite)) as Sprite;
                modal.transform.Find("BottomPanel/Panel/Cash/Image").GetComponent<Image>().sprite = Resources.Load("ChinaShop/greencash1", typeof(Sprite)) as Sprite;
            }


            openPack(1);
        }
        else if (Game.instance.freePackState == Game.PackState.CooldownPeriod)
        {
            var timeText = Translation.GetText("string-string-freepack-time");
            timeText = timeText.Replace("{n}", "4");
            Helpers.ShowToast(timeText);
        }
    }

    /// <summary>
    /// Posts a buypack request through a new AjaxRequest component added to this object on each
    /// call, with the reply going to openPackCallback.
    /// </summary>
    public void openPack(int packID)
    {
        AjaxRequest ajax = gameObject.AddComponent<AjaxRequest>();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("action", "buypack");
        data.Add("packid", packID.ToString());

        // The busy flag is cleared either by the callback on success or by a 5-second timer.
        // Stopping the previous timer leaves only the timer for the latest request running.
        waitingForAjaxRequest = true;

        if (ajaxWaitOverride != null)
        {
            StopCoroutine(ajaxWaitOverride);
        }

        ajaxWaitOverride = StartCoroutine(ForceAjaxFinished());

        ajax.Post(data, openPackCallback);
    }

    IEnumerator ForceAjaxFinished()
    {
        yield return new WaitForSeconds(5);
        waitingForAjaxRequest = false;
    }

    /// <summary>
    /// On success, it schedules the free-pack notification, stores the next free-pack date,
    /// recalculates the server clock offset, plays the opening animation on the top modal if one
    /// exists, applies the reward, then refreshes the UI and saves. On failure it only shows a
    /// toast, so the busy flag stays set until the 5-second timer clears it.
    /// </summary>
    public void openPackCallback(WWW response)
    {
        var N = SimpleJSON.JSON.Parse(response.text);
        var customerData = N["CustomerSPData"];
        bool sucess = N["success"].AsBool;
        GameObject activeModal = null;
        if (sucess)
        {
            NotificationController.ScheduleFreePack();

            Game.instance.freePackDate = Convert.ToInt32((string)customerData["FreePackDate"]);

            // update timediff

            int id = (int)(DateTime.UtcNow - Game.instance.epochStart).TotalSeconds;
            // The offset is server seconds minus local seconds since epochStart. For example, a
            // server "st" of 1000 with a local count of 990 stores 10.
            Game.instance.serverTimeDifference = Convert.ToInt32((string)N["st"]) - id;

            if (activeModals.Count > 0)
            {
                // The top modal is taken as the entry at numModals - 1, which assumes that counter
                // matches the list.
                activeModal = activeModals[numModals - 1];

                activeModal.transform.Find("BottomPanel/Panel/LoadSpin").gameObject.SetActive(false);

                StartCoroutine(OpenBall(N["Reward"].AsInt));
            }

            switch (N["Reward"].AsInt)
            {
                case 1:
                    if (activeModal != null)
                    {
                        activeModal.transform.Find("BottomPanel/Panel/Credits").gameObject.SetActive(true);
                        activeModal.transform.Find("BottomPanel/Panel/Credits/Text").GetComponent<Text>().text = "+" + ((string)N["credits"]);

                        // Credits are set to the absolute total in CustomerSPData. The "+" label
                        // shows N["credits"], the amount gained. The credit update here only
                        // happens when a modal is open, while cash in case 3 and club
                        // points in case 2 are always added.
                        Game.instance.SaveSMCreditValue(Convert.ToInt32((string)customerData["Credits"]));
                    }

                    break;
                case 2:
                    // Reward 2 always grants one club point, whether or not a modal is shown.
                    int bonusTokens = 1;// default is one.
                    Game.instance.AddClubPoints(bonusTokens);

                    if (activeModal != null)
                    {
                        activeModal.transform.Find("BottomPanel/Panel/ClubPoints").gameObject.SetActive(true);
                        activeModal.transform.Find("BottomPanel/Panel/ClubPoints/Text").GetComponent<Text>().text = "+" + (bonusTokens.ToString());
                    }
                    break;
                case 3:
                    // Cash is the result of GetCashAmount(25000000) divided by 50. A return of
                    // 1,000,000 would add 20,000. It goes to both the balance and the current
                    // balance sheet's other income, so the two stay in step.
                    float tmpCash = (Game.instance.GetCashAmount(25000000)) / 50f;

                    Game.instance.ManagedClub[Game.instance.g_currUser].Balance += tmpCash;
                    Game.instance.ManagedClub[Game.instance.g_currUser].BalanceSheet[Game.instance.ManagedClub[Game.instance.g_currUser].CurrentBalanceSheet].OtherIncome += tmpCash;

                    if (activeModal != null)
                    {
                        activeModal.transform.Find("BottomPanel/Panel/Cash").gameObject.SetActive(true);
                        activeModal.transform.Find("BottomPanel/Panel/Cash/Text").GetComponent<Text>().text = "+" + Helpers.GetValueText(tmpCash, true);
                    }
                    break;
                // Rewards 4 to 6 grant nothing here, though the UI refresh and save below still
                // run.
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
            }

            waitingForAjaxRequest = false;
            UI.GetInstance().UpdateTopBar();
            // After any successful reward, the game switches to screen 4 and saves with the second
            // argument set to true.
            UI.GetInstance().ChangeScreen(4, false);
            Save.SaveData(Save.currentSlot, true);
        }
        else
        {
            string toastString = Translation.GetText("error-server");
            Helpers.ShowToast(toastString);
        }
    }

    /// <summary>
    /// Plays the pack opening on the top modal. After 0.5 s it fires the "Open" trigger. After 1.5
    /// s more, it starts the flying animation for the reward type: 1 credits, 2 club points, 3
    /// cash.
    /// </summary>
    IEnumerator OpenBall(int type)
    {
        yield return new WaitForSeconds(0.5f);

        // The top modal is read again here, after the wait. The null checks skip the animation if
        // that modal has been destroyed, because a destroyed Unity object compares equal to null.
        GameObject activeModal = activeModals[numModals - 1];

        if (activeModal != null)
        {
            Animator animator = activeModal.transform.Find("BottomPanel").GetComponent<Animator>();
            animator.SetTrigger("Open");
        }

        yield return new WaitForSeconds(1.5f);

        if (activeModal != null)
        {
            switch (type)
            {
                case 1:
                    UI.GetInstance().DrawCreditsFlying(activeModal.transform.Find("BottomPanel/Panel/Credits").gameObject);
                    break;
                case 2:
                    UI.GetInstance().DrawTokensFlying(activeModal.transform.Find("BottomPanel/Panel/ClubPoints").gameObject);
                    break;
                case 3:
                    UI.GetInstance().DrawCashFlying(activeModal.transform.Find("BottomPanel/Panel/Cash").gameObject);
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
            }
        }
    }

    public void ShowPlayerProfileModalCard(int playerID)
    {
        int playerClubID = Player.GetClubID(playerID);
        // The card treats the player as one of the user's own only when the player's club matches
        // the current user's club.
        bool fromUserClub = playerClubID == Game.GetCurrentUserClubID();

        GameObject prefab = Resources.Load("Modals/PlayerProfileModalCard") as GameObject;

        GameObject modal = DisplayModal(prefab, Player.GetName(playerID, false));

        if (modal == null)
        {
            return;
        }

        playerProfileScreen = modal.GetComponent<PlayerProfileScreen>();
        // The profile component fills the card from the player and club IDs. Its reference is kept
        // in playerProfileScreen.
        playerProfileScreen.InitPlayerProfileScreenCard(fromUserClub, playerID, playerClubID);

        if (!Game.instance.IsChinaBuild)
        {
            prefab.transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard/ATK").gameObject.SetActive(true);
            prefab.transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard/DEF").gameObject.SetActive(true);
        }

        // On desktop, the shown clone is found by name and its rect offsets are set to fixed
        // values to place the card.
        if (Game.isDesktop)
        {
            GameObject tmpModal = GameObject.Find("PlayerProfileModalCard(Clone)");
            RectTransform tmpObj = tmpModal.GetComponent<RectTransform>() as RectTransform;
            tmpObj.offsetMax = new Vector2(600f, -300f);
            tmpObj.offsetMin = new Vector2(600f, 300f);
        }

        // International desktop builds with an open match overlay apply the same offsets to the
        // card inside that overlay's modal panel.
        if (Game.isInternational && Game.isDesktop && GameObject.Find("OverlayCanvasMatch/ModalPanel"))
        {
            GameObject tmpModal = GameObject.Find("OverlayCanvasMatch/ModalPanel/PlayerProfileModalCard_Int");
            RectTransform tmpObj = tmpModal.GetComponent<RectTransform>() as RectTransform;
            tmpObj.offsetMax = new Vector2(600f, -300f);
            tmpObj.offsetMin = new Vector2(600f, 300f);
        }

    }
}
