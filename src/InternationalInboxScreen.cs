/*
 * Builds the international-mode inbox and the message modal it opens. DrawInbox clears the old
 * rows, clones a template row for each of the current user's club messages, counts the read ones
 * and sets the unread badge. Each row's click opens a modal that DisplayMessageContent fills for
 * one message index: it marks the message read, wires previous, next and delete buttons, and
 * switches on the message's InfoBoxType to show flags, a player card or action buttons.
 * msgReadCount is reset by DrawInbox and raised by DisplayMessageContent, and msgBlob is only
 * assigned in DrawInbox, so DrawInbox must run before a message is displayed. Injury messages
 * leave the player and injury length in fields that HealPlayer and its server callback read later.
 */
using Founders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class InternationalInboxScreen : MonoBehaviour
{
    /// <summary>
    /// Unread-count badge, found by path in DrawInbox and updated again by DisplayMessageContent.
    /// </summary>
    private GameObject msgBlob;
    /// <summary>
    /// Read messages counted in the latest DrawInbox plus those marked read since; the badge shows
    /// messages.Count minus this value.
    /// </summary>
    private int msgReadCount;
    /// <summary>
    /// Which heal option was bought, kept in a field because HealPlayerCallback runs after the
    /// server replies and needs it to decide the new injury end.
    /// </summary>
    private bool isTripleBoost;

    /// <summary>
    /// Both stay -1 until an InjuryBox message is displayed, which sets them from Params[0] and
    /// Params[3]. The most recently displayed injury message is the one HealPlayerCallback acts on.
    /// </summary>
    private int healPlayerID = -1;
    private int injuryLength = -1;

    public void DrawInboxScreen()
    {
        DrawInbox();
    }

    private void DrawInbox()
    {
        InternationalGame game = InternationalGame.Instance;

        // The saved language is turned into a culture name by swapping underscores for hyphens,
        // for example "fr_FR" becomes "fr-FR", and "en-EN" is replaced with "en-GB" before it is
        // used to format dates.
        string currentInboxLanguage = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (currentInboxLanguage == "en-EN")
        {
            currentInboxLanguage = "en-GB";
        }

        GameObject overviewInboxTransform = UI.screens[202].transform.Find("OverviewInbox").gameObject;

        GameObject inboxTransform = overviewInboxTransform.transform.Find("InboxContainer").gameObject;
        GameObject inbox = inboxTransform.transform.Find("ScrollView").transform.Find("InboxPanel").gameObject;
        // Template row, cloned for every message and hidden again after the loop so only the
        // clones are visible.
        GameObject messageRow = inbox.transform.Find("MessageRow").gameObject;
        GameObject noMessages = inbox.transform.Find("NoMessages").gameObject;
        noMessages.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("NoInboxMessages");

        inboxTransform.SetActive(true);


        msgBlob = UI.screens[202].transform.Find("OverviewInbox/Inbox/MessageBlob").gameObject;
        // Recounted from scratch below, so any reads counted by an earlier display are discarded
        // here.
        msgReadCount = 0;

        // Clear existing messages first
        foreach (Transform msg in inbox.transform)
        {
            // Only the clones, named "Message " plus an index, are removed; the template row and
            // the placeholder stay. Unity destroys them at the end of the frame, not at once.
            if (msg.name.StartsWith("Message "))
            {
                UnityEngine.Object.Destroy(msg.gameObject);
            }

        }


        // An empty inbox, a missing club array or a null current club all show the "no messages"
        // placeholder instead of rows, and no unread messages.
        int unreadCount = 0;
        // The conditions are evaluated left to right, so ManagedClub is indexed only after it is
        // known to be non-null and non-empty.
        if (game.ManagedClub == null || game.ManagedClub.Length == 0 || game.ManagedClub[game.g_currUser] == null || game.ManagedClub[game.g_currUser].messages.Count == 0)
        {
            noMessages.SetActive(true);
            messageRow.SetActive(false);
        }
        else
        {
            noMessages.SetActive(false);

            // Show all messages in user's inbox
            for (int i = game.ManagedClub[game.g_currUser].messages.Count - 1; i >= 0 ; i--)
            {
                Message msg = game.ManagedClub[game.g_currUser].messages[i];
                // A for loop shares one variable across iterations, so the click lambda must
                // capture this per-iteration copy; capturing i would leave every row pointing at
                // -1 after the loop.
                int index = i;

                string msgTitle = msg.Text;
                string msgDate = msg.Date.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(currentInboxLanguage));

                GameObject row = UnityEngine.Object.Instantiate(messageRow, inbox.transform, false);
                // DisplayMessageContent and the delete actions find the row again with
                // GameObject.Find on this exact name.
                row.name = "Message " + i;
                row.transform.Find("MessageContent").transform.Find("MessageHeader").GetComponent<Text>().text = msgTitle;
                row.transform.Find("MessageContent").transform.Find("MessageDate").GetComponent<Text>().text = msgDate;
                // Read rows hide both icons and are counted; unread important rows show the open
                // image; unread rows that are not important keep the icon state cloned from the
                // template.
                if (msg.Read)
                {
                    row.transform.Find("MessageContent/MessageImage").gameObject.SetActive(false);
                    row.transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);
                    msgReadCount += 1;
                }
                else if (msg.Important)
                {
                    row.transform.Find("MessageContent/MessageImage").gameObject.SetActive(true);
                    row.transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);
                }
                
                // The modal is opened first and filled afterwards; if no modal comes back the
                // click does nothing.
                row.GetComponent<Button>().onClick.AddListener(() => { int currentIndex = index;  GameObject modal = ModalController.Instance().showInboxMessageModal(); if (modal == null) { return; } DisplayMessageContent(modal, currentIndex); });
                row.SetActive(true);
            }
            // For example, 5 messages with 2 read gives a badge of 3; in the empty branch it stays
            // 0.
            unreadCount = game.ManagedClub[game.g_currUser].messages.Count - msgReadCount;
        }
        messageRow.SetActive(false);
        msgBlob.transform.Find("Text").GetComponent<Text>().text = unreadCount.ToString();
        // A zero count hides the badge rather than showing "0".
        if (unreadCount == 0) { msgBlob.SetActive(false); }
        else { msgBlob.SetActive(true); }
    }

    /// <summary>
    /// Fills the modal for the message at index and is re-entered from its own previous, next and
    /// delete buttons, so every listener it adds is cleared first to avoid stacking actions on the
    /// same modal.
    /// </summary>
    public void DisplayMessageContent(GameObject modal, int index) {
        UI UI = GameObject.Find("UI").GetComponent<UI>();
        InternationalGame game = InternationalGame.Instance;

        GameObject messageContainer = modal.transform.Find("BottomPanel/MessageContainer").gameObject;
        modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/CashInjection/buyButton/Text").GetComponent<Text>().text = Translation.GetText("cash-injection");
        int prevIndex = index - 1;
        int nextIndex = index + 1;
        // Taken before any deletion, so the next-button bound uses the list length at display
        // time.
        int messagesCount = game.ManagedClub[game.g_currUser].messages.Count;
        string inboxMessageVar = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (inboxMessageVar == "en-EN")
        {
            inboxMessageVar = "en-GB";
        }


        // prevents back button from failing
        if (game.ManagedClub[game.g_currUser].messages.Count <= index) {
            // Leaves the modal untouched and switches screen when index is past the end of the
            // list.
            UI.ChangeScreen(3, false);
            return;
        }

        Transform messageVar = messageContainer.transform.Find("MessageContent/Text");
        // The cast uses Unity's object-to-bool conversion, which is false for a null or destroyed
        // object, so absent children are skipped.
        if ((bool)messageVar)
        {
            messageVar.gameObject.SetActive(true);
        }

        Transform mediaVar = messageContainer.transform.Find("MessageContent/TextMediaQuestion");
        if ((bool)mediaVar)
        {
            mediaVar.gameObject.SetActive(false);
        }

        // Clones get "(Clone)" appended by Instantiate, so this removes the question panel added
        // by a previous display and panels don't pile up when navigating.
        Transform questionVar = messageContainer.transform.Find("MessageContent/MessageQPanel(Clone)");
        if ((bool)questionVar) {
            UnityEngine.Object.Destroy(questionVar.gameObject);
        }

        Message message = game.ManagedClub[game.g_currUser].messages[index];

        messageContainer.SetActive(true);
        // GameObject.Find only returns active objects, so the row must be active for its icons to
        // be cleared.
        GameObject.Find("Message " + index).transform.Find("MessageContent/MessageImage").gameObject.SetActive(false);
        GameObject.Find("Message " + index).transform.Find("MessageContent/MessageImageClosed").gameObject.SetActive(false);
        // Only an unread-to-read change is counted, so reopening a message doesn't lower the badge
        // twice.
        if (!message.Read)
        {
            msgReadCount += 1;
        }
        message.Read = true;

        Button prevButton = messageContainer.transform.Find("LastMsg").GetComponent<Button>();
        Button nextButton = messageContainer.transform.Find("NextMsg").GetComponent<Button>();
        Text prevText = messageContainer.transform.Find("LastMsg/Text").GetComponent<Text>();
        Text nextText = messageContainer.transform.Find("NextMsg/Text").GetComponent<Text>();

        // Remove listeners from navigation buttons
        prevButton.onClick.RemoveAllListeners();
        nextButton.onClick.RemoveAllListeners();

        // Setup navigation buttons
        if (prevIndex >= 0) // Can't go back if we are on first message
        {
            prevButton.interactable = true;
            prevText.color = prevButton.colors.normalColor; // set colour of button text
            // The lambda captures this call's prevIndex, so each press shows the neighbour of the
            // message displayed when the button was wired.
            prevButton.onClick.AddListener(() => { DisplayMessageContent(modal, prevIndex); }); // Previous message is decrement of current message
        }
        else {
            prevButton.interactable = false;
            prevText.color = prevButton.colors.disabledColor; // set colour of button text

        }
        // With 4 messages, index 3 gives nextIndex 4, which is not below 4, so the next button is
        // disabled.
        if (nextIndex < messagesCount) // Can't go forward if we are on last message
        {
            nextButton.interactable = true;
            nextText.color = nextButton.colors.normalColor; // set colour of button text
            nextButton.onClick.AddListener(() => { DisplayMessageContent(modal,  nextIndex); }); // Next message is increment of current message
        }
        else
        {
            nextButton.interactable = false;
            nextText.color = nextButton.colors.disabledColor; // set colour of button text
        }

        // Setup delete button for current message
        Helpers.NotFullyPorted("Removed for now -- need to add back in in order to implement delete button");
        Button deleteBtn = messageContainer.transform.Find("deleteBtn").GetComponent<Button>();

        // Important messages can't be deleted from the modal; their delete button is hidden.
        if (message.Important) { messageContainer.transform.Find("deleteBtn").gameObject.SetActive(false); }
        else { messageContainer.transform.Find("deleteBtn").gameObject.SetActive(true);  }
        
        deleteBtn.onClick.RemoveAllListeners();
        // Removes the message, destroys its row and redraws the inbox so row names and
        // msgReadCount are rebuilt from the list as it stands, then shows the previous message or
        // closes the modal. The heal buttons invoke this same listener.
        deleteBtn.onClick.AddListener(delegate { InternationalMessages.DeleteAtIndex(index); UnityEngine.Object.Destroy(GameObject.Find("Message " + index)); DrawInbox(); if (prevIndex >= 0) { DisplayMessageContent(modal, prevIndex); } else { ModalController.Instance().CloseModal(); } });


        Transform messagePanelTransform = messageContainer.transform.Find("MessageContent/Panel");
        GameObject playerCard = messagePanelTransform.Find("PlayerCard").gameObject;

        // Set by any case that uses the media panel; if it stays false the panel is hidden at the
        // end.
        bool showMedia = false;

        // Format date
        messageContainer.transform.Find("MessageHeading/date").GetComponentInChildren<Text>().text = message.Date.ToString("dd MMM yyyy", CultureInfo.CreateSpecificCulture(inboxMessageVar));
        // The body is shown through OldText, so the Text child switched on above ends up hidden
        // again.
        messageContainer.transform.Find("MessageContent/Text").gameObject.SetActive(false);
        messageContainer.transform.Find("MessageContent/OldText").gameObject.SetActive(true);
        Text messageText = messageContainer.transform.Find("MessageContent/OldText").GetComponentInChildren<Text>();
        messageText.text = message.FullText;
        messageContainer.transform.Find("MessageHeading/Title").GetComponentInChildren<Text>().text = message.Text;
        messageContainer.transform.Find("MessageHeading/day").GetComponentInChildren<Text>().text = Helpers.GetLongDayName(message.Date.DayOfWeek);

        if (message.questions != null)
        {
            GameObject ui = GameObject.Find("UI");
            MediaPrefabs prefabs = ui.GetComponent<MediaPrefabs>();
            // Instantiate names this "MessageQPanel(Clone)", the name the earlier cleanup looks
            // for on the next display.
            GameObject MessageQPanel = UnityEngine.Object.Instantiate(prefabs.messageQPanel);
            MessageQPanel.transform.SetParent(messageContainer.transform.Find("MessageContent").transform, false);
            MessagePanel script = MessageQPanel.GetComponent<MessagePanel>();
            script.DrawAnswers(message.questions);
        }

        Helpers.NotFullyPorted("Need to include this for the logo images");

        GameObject clubImage = messagePanelTransform.Find("ClubImage").gameObject;
        GameObject playerSentPanel = messagePanelTransform.Find("OpponentPanel").gameObject;

        // Shown by default and switched off after the switch when no case used it.
        messagePanelTransform.gameObject.SetActive(true);

        // Buttons shared by many messages
        GameObject singlePanelButtons = modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton").gameObject;
        GameObject singlePanelButtons2 = modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel/SingleButton2").gameObject;
        GameObject healPlayerPanelButtons = modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/HealPlayerButtons").gameObject; // Schedule physio treatment buttons (Hospital, Intensive care)

        Button singlePanelButton = singlePanelButtons.transform.Find("actionButton").GetComponent<Button>();
        Button singlePanelButton2 = singlePanelButtons2.transform.Find("actionButton").GetComponent<Button>();

        Button singlePanelHealPlayerButton = healPlayerPanelButtons.transform.Find("HealPlayer").GetComponent<Button>();
        Button singlePanelHealPlayerButton2 = healPlayerPanelButtons.transform.Find("HealPlayer2").GetComponent<Button>();

        GameObject singlePanel = modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/SinglePanel").gameObject;
        GameObject cashInjectionPanel = modal.transform.Find("BottomPanel/MessageContainer/MessageContent/Panel/CashInjection").gameObject; // Cash injection panel

        // First disable all optional buttons
        playerCard.SetActive(false);
        playerSentPanel.SetActive(false);
        singlePanelButtons.SetActive(false);
        singlePanelButtons2.SetActive(false);
        singlePanel.SetActive(true); // Enable one button panel by default (most messages type)
        cashInjectionPanel.SetActive(false);
        singlePanelHealPlayerButton.gameObject.SetActive(false);
        singlePanelHealPlayerButton2.gameObject.SetActive(false);
        clubImage.SetActive(false);

        // Reset panel to revert size change from Scheduled Physio Treatment messages
        RectTransform singlePanelRect = singlePanel.GetComponent<RectTransform>();
        singlePanelRect.offsetMax = new Vector2(-550, -605.5f);
        singlePanelRect.offsetMin = new Vector2(-948.85f, -70.5f);
        RectTransform healPanelRect = healPlayerPanelButtons.GetComponent<RectTransform>();
        healPanelRect.offsetMax = new Vector2(-550, -605.5f);
        healPanelRect.offsetMin = new Vector2(-948.85f, -70.5f);

        // Set message buttons (if button is required),
        switch (message.InfoBoxType)
        {
            case InfoBoxType.OK:
                break;
            case InfoBoxType.Suspension:
                showMedia = true;
                clubImage.SetActive(true);
                Image countryImage = clubImage.GetComponent<Image>();
                // The flag comes from ManagedClub[0], whatever g_currUser is.
                countryImage.sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalGame.Instance.ManagedClub[0].ClubID));
                break;
            case InfoBoxType.MatchReport:
                showMedia = true;
                playerSentPanel.SetActive(true);
                Image opponentImage = playerSentPanel.transform.Find("HomeImage").GetComponent<Image>();
                Image oppImg = playerSentPanel.transform.Find("AwayImage").GetComponent<Image>();
                // Params[0] and Params[1] are cast to int and turned into country codes for the
                // home and away flags.
                opponentImage.sprite = ImageController.GetCountryFlag(CountryData.GetCode((int)message.Params[0]));
                oppImg.sprite = ImageController.GetCountryFlag(CountryData.GetCode((int)message.Params[1]));

                // The report button appears only when Params has more than five entries and the
                // sixth is non-null; that entry is cast to Fixture and captured for the click.
                if (message.Params.Count() > 5 && message.Params[5] != null)
                {
                    Fixture fix = (Fixture)message.Params[5];
                    singlePanelButtons.SetActive(true);
                    singlePanelButton.GetComponent<Button>().onClick.RemoveAllListeners();
                    singlePanelButton.GetComponent<Button>().onClick.AddListener(
                        delegate { ModalController.Instance().ShowMatchReportModalInt(new MatchReportScreenStackOpts { fixture = fix }); }
                        );
                    singlePanelButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("MatchReport"); //  Match Report
                }
                break;
            case InfoBoxType.Scouting:
                showMedia = true;
                singlePanelButtons2.SetActive(true);
                singlePanelButton2.GetComponent<Button>().onClick.RemoveAllListeners();
                // Goes to the squad screen and closes the message modal.
                singlePanelButton2.GetComponent<Button>().onClick.AddListener(delegate { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Squad); ModalController.Instance().CloseInboxMessageModal(); });
                singlePanelButton2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("scouting-squad-selections");
                break;
            case InfoBoxType.ScoutingLetter:
                showMedia = true;
                playerSentPanel.SetActive(true);
                Image homeImage = playerSentPanel.transform.Find("HomeImage").GetComponent<Image>();
                Image awayImage = playerSentPanel.transform.Find("AwayImage").GetComponent<Image>();
                homeImage.sprite = ImageController.GetCountryFlag(CountryData.GetCode((int)message.Params[0]));
                awayImage.sprite = ImageController.GetCountryFlag(CountryData.GetCode((int)message.Params[1]));

                singlePanelButtons2.SetActive(true);
                singlePanelButton2.GetComponent<Button>().onClick.RemoveAllListeners();
                // The message modal is closed before the scout report modal is shown.
                singlePanelButton2.GetComponent<Button>().onClick.AddListener(delegate {   ModalController.Instance().CloseInboxMessageModal(); ModalController.Instance().ShowScoutReportModal(); });
                singlePanelButton2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("scout-view-report");
                break;
            case InfoBoxType.InjuryBox:
                showMedia = true;
                healPlayerPanelButtons.SetActive(true);
                // Stored in fields because the heal purchase finishes in a callback after this
                // method has returned.
                healPlayerID = (int)message.Params[0];
                injuryLength = (int)message.Params[3];
                singlePanelHealPlayerButton.GetComponent<Button>().onClick.RemoveAllListeners();
                // Both branches wire the same action; only the label differs, with the seven-day
                // wording added when the injury is 8 days or longer.
                if (injuryLength < 8) // not enough injury to require ICU (one button)
                {
                    // HealPlayer only starts the purchase, so the message is deleted and the modal
                    // closed before the server replies.
                    singlePanelHealPlayerButton.GetComponent<Button>().onClick.AddListener(delegate { HealPlayer(false); deleteBtn.onClick.Invoke(); ModalController.Instance().CloseInboxMessageModal(); });
                    singlePanelHealPlayerButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("Heal-Player-Title"); // Hospital
                }
                else // needs ICU (two buttons)
                {
                    singlePanelHealPlayerButton.GetComponent<Button>().onClick.AddListener(delegate { HealPlayer(false); deleteBtn.onClick.Invoke(); ModalController.Instance().CloseInboxMessageModal(); });
                    // The "number" placeholder in the days template is filled with 7.
                    singlePanelHealPlayerButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("Heal-Player-Title") + " " + Translation.TemplateReplace(Translation.GetText("number-of-days"), new Dictionary<string, string> { { "number", (7).ToString() } }); // ICU
                }
                singlePanelHealPlayerButton.transform.Find("CreditsText").GetComponent<Text>().text = (50).ToString(); // Number of credits required for Hospital
                singlePanelHealPlayerButton2.GetComponent<Button>().onClick.RemoveAllListeners();
                singlePanelHealPlayerButton2.GetComponent<Button>().onClick.AddListener(delegate { HealPlayer(true); deleteBtn.onClick.Invoke(); ModalController.Instance().CloseInboxMessageModal(); });
                singlePanelHealPlayerButton2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("Heal-Player-Title");
                singlePanelHealPlayerButton2.transform.Find("CreditsText").GetComponent<Text>().text = (125).ToString(); // Number of credits required for Hospital + Intensive care

                // For example, injuryLength 5 shows only the 50-credit button, 10 shows both, and
                // 25 shows only the 125-credit button.
                if (injuryLength < 8) // only show hospital button
                {
                    singlePanelHealPlayerButton.gameObject.SetActive(true);
                }
                else if (injuryLength > 7 && injuryLength < 21) // show both buttons
                {
                    singlePanelHealPlayerButton.gameObject.SetActive(true);
                    singlePanelHealPlayerButton2.gameObject.SetActive(true);
                }
                else
                {
                    singlePanelHealPlayerButton2.gameObject.SetActive(true);
                }

                // Player icon and ICA
                ShowPlayerInfo(playerCard, (int)message.Params[0], InternationalPlayer.GetClubID((int)message.Params[0]));
                break;
            case InfoBoxType.WageIncrease:
                showMedia = true;
                // Player icon and ICA
                ShowPlayerInfo(playerCard, (int)message.Params[0], InternationalPlayer.GetClubID((int)message.Params[0]));
                break;
            case InfoBoxType.Knockout:
                showMedia = true;
                singlePanelButtons2.SetActive(true);
                singlePanelButton2.GetComponent<Button>().onClick.RemoveAllListeners();
                // Opens the competitions screen on tab 4.
                singlePanelButton2.GetComponent<Button>().onClick.AddListener(delegate { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Comps, new CompetitionScreenInternationalScreenStackOpts { tabIndex = 4 }); ModalController.Instance().CloseInboxMessageModal(); });
                singlePanelButton2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("knockout");
                break;
            case InfoBoxType.Prize:
                showMedia = true;
                singlePanelButtons2.SetActive(true);
                singlePanelButton2.GetComponent<Button>().onClick.RemoveAllListeners();
                // The dropdown position comes from GetMessageType, so the stats view matches the
                // message's type.
                singlePanelButton2.GetComponent<Button>().onClick.AddListener(delegate { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Comps, new CompetitionScreenInternationalScreenStackOpts { tabIndex = 3, dropDownIndex = GetMessageType(message) }); ModalController.Instance().CloseInboxMessageModal(); });
                singlePanelButton2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("player-stats-screen");

                // Player icon and ICA
                ShowPlayerInfo(playerCard, (int)message.Params[0], InternationalPlayer.GetClubID((int)message.Params[0]));
                break;
            case InfoBoxType.Trophy:
                showMedia = true;
                // Player icon and ICA
                ShowPlayerInfo(playerCard, (int)message.Params[0], InternationalPlayer.GetClubID((int)message.Params[0]));
                break;
            case InfoBoxType.KO:  // Knockout results message
                showMedia = true;
                singlePanelButtons2.SetActive(true);
                singlePanelButton2.GetComponent<Button>().onClick.RemoveAllListeners();
                singlePanelButton2.GetComponent<Button>().onClick.AddListener(delegate { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Comps, new CompetitionScreenInternationalScreenStackOpts { tabIndex = 4 }); ModalController.Instance().CloseInboxMessageModal(); });
                singlePanelButton2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("knockout");
                // Flags of the 2 countries who played
                opponentImage = playerSentPanel.transform.Find("HomeImage").GetComponent<Image>();
                oppImg = playerSentPanel.transform.Find("AwayImage").GetComponent<Image>();
                opponentImage.sprite = ImageController.GetCountryFlag(CountryData.GetCode((int)message.Params[0]));
                oppImg.sprite = ImageController.GetCountryFlag(CountryData.GetCode((int)message.Params[1]));
                break;
            case InfoBoxType.Group:  // Group results message
                showMedia = true;
                singlePanelButtons2.SetActive(true);
                singlePanelButton2.GetComponent<Button>().onClick.RemoveAllListeners();
                singlePanelButton2.GetComponent<Button>().onClick.AddListener(delegate { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Comps); ModalController.Instance().CloseInboxMessageModal(); });
                singlePanelButton2.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("groups");
                break;
        }

        if (!showMedia)
        {
            messagePanelTransform.gameObject.SetActive(false);
        }

        // Recomputed with this message now counted; 5 messages with 3 read, on opening an unread
        // one, gives 4 read and a badge of 1.
        msgBlob.transform.Find("Text").GetComponent<Text>().text = (InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].messages.Count - msgReadCount).ToString();
        if (InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].messages.Count - msgReadCount == 0) { msgBlob.SetActive(false); }
        else { msgBlob.SetActive(true); }
    }

    /// <summary>
    /// Picks the product and price from the option, checks the locally held balance, then posts a
    /// sync request whose reply is handled by HealPlayerCallback.
    /// </summary>
    private void HealPlayer(bool useTripleBoost)
    {
        // Returns silently when credit spending is blocked, leaving isTripleBoost unchanged.
        if (InternationalGame.Instance.BlockCreditsSpending()) { return; }

        // Kept for HealPlayerCallback, which runs after this method has returned.
        isTripleBoost = useTripleBoost;

        string productName = string.Empty;
        int credits = 0;
        if (isTripleBoost)
        {
            productName = "healplayerint2";
            credits = 125;
        }
        else
        {
            productName = "healplayerint";
            credits = 50;
        }

        // Only a local pre-check; the server's reply decides whether the purchase succeeded.
        if (Game.instance.SMCredits >= credits)
        {
            UI.GetInstance().ShowGenericLoading();

            AjaxRequest purchaseAjax = new AjaxRequest();

            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("action", "sync");
            postData.Add("productname", productName);
            postData.Add("credits", credits.ToString());
            // Sends ClubID from ManagedClub[0], whatever g_currUser is.
            postData.Add("clubdataid", InternationalGame.Instance.ManagedClub[0].ClubID.ToString());

            purchaseAjax.Post(postData, new AjaxRequestWWWCallback(HealPlayerCallback));

            // Recorded right after the request is sent, without waiting for the reply.
            InternationalGame.Instance.RecordCreditsPurchase(productName, credits.ToString());
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }

    /// <summary>
    /// Hides the loading indicator, then on success stores the server balance and shortens the
    /// player's injury; any failed reply shows the not-enough-credits prompt.
    /// </summary>
    private void HealPlayerCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoadingInt();

        SimpleJSON.JSONNode purchaseResponseJSON = SimpleJSON.JSON.Parse(response.text);

        bool success = purchaseResponseJSON["success"].AsBool;

        if (success)
        {
            // This is the number of days the injury still runs from today: the 50-credit option
            // with injuryLength 10 gives 3, with 5 gives 0, and the 125-credit option always gives
            // 0 so the injury ends today.
            int numberOfDaysInjurySaved = injuryLength > 7 ? (injuryLength - 7) : 0;
            if (isTripleBoost) { numberOfDaysInjurySaved = 0; }

            // The server's balance replaces the local credit value.
            int balance = purchaseResponseJSON["balance"].AsInt;
            Game.instance.SaveSMCreditValue(balance);

            // If the player is no longer injured on the current date, the balance is saved but no
            // injury data changes.
            if (InternationalPlayer.IsInjured(healPlayerID, InternationalGame.Instance.CurrentDate))
            {
                for (int i = 0, count = InternationalGame.Instance.g_injuredPlayers.InjuryEnd[healPlayerID].Count(); i < count; i++)
                {
                    // Only end dates later than the target are pulled in; earlier ones are left as
                    // they are.
                    if (InternationalGame.Instance.g_injuredPlayers.InjuryEnd[healPlayerID][i] > InternationalGame.Instance.CurrentDate.AddDays(numberOfDaysInjurySaved))
                    {
                        InternationalGame.Instance.g_injuredPlayers.InjuryEnd[healPlayerID][i] = InternationalGame.Instance.CurrentDate.AddDays(numberOfDaysInjurySaved);
                    }
                }

                UI.GetInstance().UpdateTopBarInt();

                // Saved only when an injury was changed.
                SaveInt.SaveData(true);
            }
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }

    private void ShowNotEnoughCreditsModal()
    {
        // Uses the same text for title and body; confirming opens the credit shop, by screen
        // change and closing all modals outside international mode, or by the international shop
        // modal inside it.
        ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"), delegate
        {
            if (!Game.isInternational)
            {
                UI.GetInstance().ChangeScreen(8, ShopScreen.ScreenTypes.Credits);
                ModalController.Instance().CloseAllModals();
            }
            else
            {
                ModalController.Instance().ShowInternationalCreditShopModal();
            }
        }, Translation.GetText("go-to-shop"));
    }

    /// <summary>
    /// Same steps as the delete button's listener: remove the message, destroy its row, redraw the
    /// inbox, then show the previous message or close the modal when index was 0.
    /// </summary>
    private void DeleteMessage(int index, GameObject modal)
    {
        InternationalMessages.DeleteAtIndex(index);
        UnityEngine.Object.Destroy(GameObject.Find("Message " + index));
        DrawInbox();
        int prevIndex = index - 1;
        if (prevIndex >= 0)
        {
            DisplayMessageContent(modal, prevIndex);
        }
        else {
            ModalController.Instance().CloseModal();
        }
    }

    /// <summary>
    /// Maps a message type to the dropdown position used on the competitions screen: Sync 2, Injury
    /// 3, WageIncrease 6, and Reputation or any other type 0.
    /// </summary>
    private int GetMessageType(Message message)
    {
        switch (message.Type)
        {
            case MessageTypes.Reputation:
                return 0;
            case MessageTypes.Sync:
                return 2;
            case MessageTypes.Injury:
                return 3;
            case MessageTypes.WageIncrease:
                return 6;

            default:
                return 0;
        }
    }

    /// <summary>
    /// Shows the card, replaces its click action with opening this player's page, hides the club
    /// logo and fills image, details and mini attributes for playerID.
    /// </summary>
    public void ShowPlayerInfo(GameObject playerCard, int playerID, int clubID)
    {
        playerCard.SetActive(true);
        playerCard.GetComponent<Button>().onClick.RemoveAllListeners();
        playerCard.GetComponent<Button>().onClick.AddListener(delegate { UI.GetInstance().ShowPlayerPageInt(playerID); });
        PlayerCard card = playerCard.GetComponent<PlayerCard>();
        playerCard.transform.Find("Clublogo").gameObject.SetActive(false);
        card.GetPlayerImage(playerID);
        card.FillPlayerDetails(playerID, clubID);
        card.InitAttributesPanel();
        card.DrawPlayerMiniAttributes(playerID, false);
    }
}
