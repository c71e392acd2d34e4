/*
 * Builds and fills several pop-up modals: data pack selection, team of the season and team of the
 * month, the forced update notice, a timed shop bundle offer with its countdown, and a short
 * manager-points toast. Each one loads a prefab from Resources, opens it through DisplayModal, and
 * then finds child objects by fixed hierarchy paths to set translated text and wire button
 * listeners. So renaming a child in a prefab breaks the matching Find call here. The month view
 * can call itself from its back and forward buttons, reusing the open modal instead of stacking a
 * new one. The shop offer stores its modal and registration date in class fields, which
 * updateLimitedTimeCountdown then reads.
 */
using UnityEngine;
using System.Globalization;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public partial class ModalController : MonoBehaviour
{
    /// <summary>
    /// Opens the data pack chooser. When showInfoPanel is true, an intro panel is shown first and
    /// the bottom panel with the pack list stays hidden until the player asks for it. showCloseBtn
    /// false hides the top close button, so the player must pick a pack to leave.
    /// </summary>
    public void ShowDataPackModal(bool showInfoPanel, bool showCloseBtn = true)
    {
        GameObject modalToShow = Resources.Load<GameObject>("Modals/DataPackModal");
        // DisplayModal can return null, and then nothing else runs; every other modal method here
        // uses the same guard.
        GameObject newModal = DisplayModal(modalToShow, Translation.GetText("choose-data-pack"));
        if (newModal == null)
            return;
        GameObject bottomPanel = newModal.transform.Find("BottomPanel").gameObject;
        GameObject infoPanel;
        
        // China builds use a different intro panel object from the rest, but both are driven by
        // the same code below.
        if (Game.instance.IsChinaBuild){
            infoPanel = newModal.transform.Find("InfoPanel").gameObject;
        }else{
            infoPanel = newModal.transform.Find("InfoPanelWest").gameObject;
        }

        // The please-wait line is shown at once. When the offline flag is set, its text is
        // replaced with the server error message instead.
        GameObject pleaseWaitLoc = newModal.transform.Find("BottomPanel/PleaseWaitText").gameObject;
        pleaseWaitLoc.GetComponent<Text>().text = Translation.GetText("please-wait");
        pleaseWaitLoc.SetActive(true);

        if (Game.ShowOffineText)
            pleaseWaitLoc.GetComponent<Text>().text = Translation.GetText("error-server");

        // On desktop the scrollbar gets a fixed 1100 by 10 size, and further down the scroll view
        // gets a minimum height of 1100.
        if (Game.isDesktop)
        {
            GameObject scroll = newModal.transform.Find("BottomPanel/ScrollView/Scrollbar").gameObject;
            RectTransform scrollRect = scroll.GetComponent<RectTransform>();
             scrollRect.sizeDelta = new Vector2(1100, 10);
        }

        GameObject reportPackLoc = newModal.transform.Find("BottomPanel/ReportPack").gameObject;
        reportPackLoc.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("bug-report");
        // The bug report button closes every open modal before opening the bug form, so the form
        // is not left behind this chooser.
        reportPackLoc.GetComponent<Button>().onClick.AddListener(delegate () {
            CloseAllModals();
            showSubmitBugModal();
        });

        Text footerText = newModal.transform.Find("BottomPanel/FooterText").GetComponent<Text>();
        string template = Translation.GetText("data-pack-info-link");
        // Placeholder keys in the translated template are swapped for translated phrases, so the
        // link wording follows the player's language.
        Dictionary<string, string> props = new Dictionary<string, string> {{"Click here", Translation.GetText("click-here")},{"Data Packs",  Translation.GetText("data-packs")}};
        footerText.text = Translation.TemplateReplace(template, props);
        
        newModal.transform.Find("BottomPanel/FooterText").gameObject.SetActive(true);
        // Existing listeners are removed before adding the link handler, so only one handler is
        // bound to the footer button.
        newModal.transform.Find("BottomPanel/FooterText").GetComponent<Button>().onClick.RemoveAllListeners();
        newModal.transform.Find("BottomPanel/FooterText").GetComponent<Button>().onClick.AddListener(delegate () {
            Application.OpenURL("https://www.game-site.example/data-packs/");
        });

        GameObject descriptionLoc = newModal.transform.Find("BottomPanel/Description").gameObject;
        descriptionLoc.SetActive(true);
        Text descriptionTxt = descriptionLoc.transform.Find("Text").GetComponent<Text>();
        props = new Dictionary<string, string> { { "AlleVio", "AlleVio" } };
        // The description is three translated paragraphs joined with newlines; the second and
        // third have the pack word replaced with its translation.
        descriptionTxt.text = Translation.TemplateReplace(Translation.GetText("data-pack-info1"), props) + System.Environment.NewLine;
        props = new Dictionary<string, string> { { "AlleVio", "AlleVio" }, { "Data Pack", Translation.GetText("datapack") } };
        descriptionTxt.text += Translation.TemplateReplace(Translation.GetText("data-pack-info2"), props) + System.Environment.NewLine;
        props = new Dictionary<string, string> { { "Data Pack", Translation.GetText("datapack") } };
        descriptionTxt.text += Translation.TemplateReplace(Translation.GetText("data-pack-info3"), props);

        descriptionLoc.transform.Find("Link/Text").GetComponent<Text>().text = Translation.GetText("community-data-packs");
        descriptionLoc.transform.Find("Link").GetComponent<Button>().onClick.AddListener(delegate () {
            Application.OpenURL("https://www.game-site.example/community-data-packs.php");
        });

        if (Game.isDesktop)
            newModal.transform.Find("BottomPanel/ScrollView").GetComponent<LayoutElement>().minHeight = 1100;

        if (!showCloseBtn)
            newModal.transform.Find("TopPanel/CloseBtn").gameObject.SetActive(false);

        // The pack list is requested each time the chooser opens, whether or not the intro panel
        // is shown.
        Game.instance.GetNamePackList();

        if (showInfoPanel)
        {
            // The bottom panel is hidden here and only shown again by the choose button below.
            bottomPanel.SetActive(false);
            infoPanel.SetActive(true);
            Text officialText = infoPanel.transform.Find("OfficalGameText").GetComponent<Text>();
            string template1 = Translation.GetText("official-game-csl");
            // The template key is mapped to an empty string for both credit lines.
            Dictionary<string, string> props1 = new Dictionary<string, string> { { "CSL", string.Empty } };
            officialText.text = Translation.TemplateReplace(template1, props1);

            Text wikiText = infoPanel.transform.Find("WikiText").GetComponent<Text>();
            string template2 = Translation.GetText("powered-by-soccer-wiki");
            Dictionary<string, string> props2 = new Dictionary<string, string> { { "Soccer Wiki", string.Empty } };
            wikiText.text = Translation.TemplateReplace(template2, props2);

            infoPanel.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("pick-your-data-pack");
            infoPanel.transform.Find("Description").GetComponent<Text>().text = Translation.GetText("data-pack-info");
            Button infoPanelYesBtn = infoPanel.transform.Find("HighestRating").GetComponent<Button>();
            Button infoPanelNoBtn = infoPanel.transform.Find("DataPackBtn").GetComponent<Button>();
            infoPanelYesBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("use-highest-rated-data-pack");
            infoPanelNoBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("choose-data-pack");

            infoPanelYesBtn.onClick.AddListener(delegate()
            {
                // The quick-choice button selects pack 16 by its fixed name and closes the modal,
                // skipping the list.
                Game.instance.ChangeNamePack(16, "Ultra World Pack");
                CloseModal();
            });

            infoPanelNoBtn.onClick.AddListener(delegate()
            {
                // The other button swaps panels inside the same modal instead of opening a new
                // one.
                bottomPanel.SetActive(true);
                infoPanel.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Shows the season's best eleven on a pitch prefab, one shirt per player with club logo, name
    /// and average rating, each shirt opening the player profile.
    /// </summary>
    public void showTeamOfTheSeason(BestTeamDictionary team)
    {
        DateTime date = Game.instance.CurrentDate;
        GameObject modalToShow = Resources.Load<GameObject>("Modals/TeamOfTheSeasonModal");
        GameObject newModal = DisplayModal(modalToShow, Translation.GetText("string-msg-team-of-season-title"));
        if (newModal == null)
            return;
        GameObject formationLoc =  newModal.transform.Find("BottomPanel/Pitch").gameObject;
        GameObject position;

        // These lookups find the modal just created by its clone name; the stats view object
        // belongs to the league tables screen and may be absent, hence the null check in the close
        // handler.
        GameObject team_modal = GameObject.Find("TeamOfTheSeasonModal(Clone)");
        GameObject team_close =  GameObject.Find("TeamOfTheSeasonModal(Clone)/TopPanel/CloseBtn");
        GameObject statsView = GameObject.Find("leagueTablesScreen/Headings/StatsViewsContent");

        if (Game.isDesktop)
        {
            // On desktop the modal is inset 600 units from the left and right and 300 from the top
            // and bottom of its parent.
            RectTransform modalRect =  GameObject.Find("TeamOfTheSeasonModal(Clone)").GetComponent<RectTransform>();
            modalRect.offsetMax = new Vector2(-600, -300);
            modalRect.offsetMin = new Vector2(600, 300);
        }

        team_close.GetComponent<Button>().onClick.AddListener(delegate () {
            if (statsView != null)
            {
                statsView.SetActive(false);
            }
        });

        // Tapping the modal itself closes the top modal only while a player profile card is open,
        // which dismisses the card and leaves this modal.
        team_modal.GetComponent<Button>().onClick.AddListener(delegate () {
            if (GameObject.Find("PlayerProfileModalCard(Clone)"))
            {
                CloseModal();
            }
        });

        // Each position group starts at a fixed child index of the pitch: gk at 0, def at 1, mid
        // at 5, forward at 9, and each player moves one slot on. For example, four defenders fill
        // children 1 to 4 and four midfielders fill 5 to 8. A group name outside these four keeps
        // counting on from the previous group's index.
        int listPos = 0;
        foreach (string pos in team.List.Keys)
        {
            if (pos == "gk")
                listPos = 0;
            else if (pos == "def")
                listPos = 1;
            else if (pos == "mid")
                listPos = 5;
            else if (pos == "forward")
                listPos = 9;

            for (int i = 0; i < team.List[pos].Count(); i++)
            {
                // The IDs are copied into locals inside the loop so each click handler below keeps
                // its own player rather than the last one.
                int playerID = team.List[pos].List[i].playerID;
                int clubID = team.List[pos].List[i].clubID;

                position = formationLoc.transform.GetChild(listPos).gameObject;
                // The shirt's plain text label is hidden; the name goes on the panel text instead.
                position.transform.Find("PlayerShirt/Text").gameObject.SetActive(false);

                 
                var clubCode = Game.instance.g_ClubData[clubID].LogoFilename;
                // The club logo loads asynchronously onto the shirt image through the shared club
                // image cache, so the logo can appear after the modal is already shown.
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubCode), clubCode, position.transform.Find("PlayerShirt").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.game-site.example/images/logos/clubs/"));

                // Listeners are cleared first because the pitch slots may already carry handlers,
                // and each slot must open only its own player.
                position.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.RemoveAllListeners();
                position.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.AddListener(delegate () {
                    ShowPlayerProfileModal(playerID);
                });

                position.transform.Find("PlayerShirt").GetComponent<Button>().onClick.RemoveAllListeners();
                position.transform.Find("PlayerShirt").GetComponent<Button>().onClick.AddListener(delegate () {
                    ShowPlayerProfileModal(playerID);
                });

                position.transform.Find("PlayerShirt/Panel/PlayerRating").GetComponent<Image>().color = new Color32(0, 115, 172, 255);

                if (position.transform.Find("PlayerShirt/Panel/Text") != null)
                    position.transform.Find("PlayerShirt/Panel/Text").GetComponent<Text>().text = Player.GetName(playerID,false);
                if (position.transform.Find("PlayerShirt/Panel/PlayerRating/Text") != null)
                    position.transform.Find("PlayerShirt/Panel/PlayerRating/Text").GetComponent<Text>().text = team.List[pos].List[i].playerAvg.ToString("f1");

                listPos++;
            }
        } 
    }

    /// <summary>
    /// Returns true only when a team is stored for that date's month number and it has at least one
    /// entry. The year is not part of the key, so any April looks up the same team.
    /// </summary>
    public bool checkPrevToMAvailable( DateTime PreviousToMDate)
    {
        bool PrevToMAvailable = false;
        int month = PreviousToMDate.Month;
        if( Game.instance.g_TeamOfTheMonth.ContainsKey(month) && Game.instance.g_TeamOfTheMonth[month].List.Count > 0 )
        {
            PrevToMAvailable = true;
        }
        return PrevToMAvailable;
    }

    /// <summary>
    /// Same test as checkPrevToMAvailable, used for the month after the shown one.
    /// </summary>
    public bool checkNextToMAvailable( DateTime nextToMDate)
    {
        bool NextToMAvailable = false;
        int month = nextToMDate.Month;
        if (Game.instance.g_TeamOfTheMonth.ContainsKey(month) && Game.instance.g_TeamOfTheMonth[month].List.Count > 0)
        {
            NextToMAvailable = true;
        }
        return NextToMAvailable;
    }

    /// <summary>
    /// Shows one month's best team. The back and forward buttons move by one month and stay usable
    /// only when a team exists for that month number.
    /// </summary>
    public void showTeamOfTheMonth(BestTeamDictionary team, DateTime previousMonthDate)
    {
        // Neighbouring months are reached by stepping one calendar month from the shown date. For
        // example, 20 May steps back to 20 April and forward to 20 June.
        DateTime PreviousToMDate = previousMonthDate.AddMonths(-1);
        DateTime nextToMDate = previousMonthDate.AddMonths(1);
        // The stored language code uses underscores, so en_GB becomes en-GB. en-EN is not a
        // standard culture name and is mapped to en-GB before CultureInfo.CreateSpecificCulture
        // builds the month name.
        var lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (lang == "en-EN")
            lang = "en-GB";

        GameObject newModal;
        // modalCreated records whether a new modal was opened. When the back or forward button
        // reopens this method, the existing modal is found and reused, and the one-time listeners
        // below are not added again.
        bool modalCreated = false;
        if (Game.isDesktop)
        {
            if (GameObject.Find("OverlayCanvas/ModalPanel(Clone)/TeamoftheMonthModal_Desktop(Clone)") == null)
            {
                GameObject modalToShow = Resources.Load<GameObject>("TeamOfTheMonthModal_Desktop");
                 
                // The title is the translated heading, then the month name in the player's
                // language, then the year. For May 2024 in en-GB the suffix is "May 2024".
                newModal = DisplayModal(modalToShow, Translation.GetText("string-msg-team-of-month-title") + " - " + previousMonthDate.ToString("MMMM", CultureInfo.CreateSpecificCulture(lang)) + " " + previousMonthDate.ToString("yyyy", CultureInfo.CreateSpecificCulture(lang)));
                modalCreated = true;
            }
                
            else
                newModal = GameObject.Find("OverlayCanvas/ModalPanel(Clone)/TeamoftheMonthModal_Desktop(Clone)");
        }
        else
        {
            if(GameObject.Find("OverlayCanvas/ModalPanel(Clone)/TeamoftheMonthModal(Clone)") == null)
            { 
                GameObject modalToShow2 = Resources.Load<GameObject>("Modals/TeamOfTheMonthModal");

                newModal = DisplayModal(modalToShow2, Translation.GetText("string-msg-team-of-month-title") + " - " + previousMonthDate.ToString("MMMM", CultureInfo.CreateSpecificCulture(lang)) + " " + previousMonthDate.ToString("yyyy", CultureInfo.CreateSpecificCulture(lang)));
                modalCreated = true;
            }
            else
                newModal = GameObject.Find("OverlayCanvas/ModalPanel(Clone)/TeamoftheMonthModal(Clone)");
        }

        if (newModal == null)
            return;
        // The top panel holds the title and the month buttons; it is found by clone name in the
        // matching desktop or mobile modal.
        GameObject team_of_the_month_modal;
        if (Game.isDesktop)
            team_of_the_month_modal = GameObject.Find("TeamoftheMonthModal_Desktop(Clone)/TopPanel").gameObject;
       else
            team_of_the_month_modal = GameObject.Find("TeamoftheMonthModal(Clone)/TopPanel").gameObject;

        // The title is set again here because a reused modal keeps the previous month's title from
        // when it was first created.
        team_of_the_month_modal.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("string-msg-team-of-month-title") + " - " + previousMonthDate.ToString("MMMM", CultureInfo.CreateSpecificCulture(lang)) + " " + previousMonthDate.ToString("yyyy");
        GameObject formationLoc= newModal.transform.Find("BottomPanel/Pitch").gameObject;
        GameObject position;
        GameObject team_modal;
        if (Game.isDesktop)
            team_modal = GameObject.Find("TeamoftheMonthModal_Desktop(Clone)");
        else
            team_modal = GameObject.Find("TeamoftheMonthModal(Clone)");

        GameObject team_close;
        if (Game.isDesktop)
            team_close = GameObject.Find("TeamoftheMonthModal_Desktop(Clone)/TopPanel/CloseBtn");
        else
            team_close = GameObject.Find("TeamoftheMonthModal(Clone)/TopPanel/CloseBtn");

        GameObject statsView = GameObject.Find("leagueTablesScreen/Headings/StatsViewsContent");

        Button backButton = team_of_the_month_modal.transform.Find("BackBtn").GetComponent<Button>();
        Button forwardButton = team_of_the_month_modal.transform.Find("forwardBtn").GetComponent<Button>();
        // A button stays clickable only when a team exists for its month. Its old listener is
        // replaced so a reused modal steps from the current month and not an earlier one. A
        // disabled button keeps its old listener, but it cannot be clicked.
        if( checkPrevToMAvailable(PreviousToMDate) )
        {
            backButton.interactable = true;
            backButton.onClick.RemoveAllListeners();
            backButton.onClick.AddListener(delegate () {
                int month = PreviousToMDate.Month;
                // Clicking calls this method again with the neighbour's team and date, which
                // redraws the same modal for that month.
                showTeamOfTheMonth(Game.instance.g_TeamOfTheMonth[month], PreviousToMDate);
                
            });
        }
        else
        {
            backButton.interactable = false;
        }
        if (checkNextToMAvailable(nextToMDate))
        {
            forwardButton.interactable = true;
            forwardButton.onClick.RemoveAllListeners();
            forwardButton.onClick.AddListener(delegate () {
                int month = nextToMDate.Month;
                showTeamOfTheMonth(Game.instance.g_TeamOfTheMonth[month], nextToMDate);

            });
        }
        else
        {
            forwardButton.interactable = false;
        }

        // Only a newly created modal gets these handlers, so repeated month changes do not add
        // duplicate close or background listeners.
        if (modalCreated)
            team_close.GetComponent<Button>().onClick.AddListener(delegate () {
            if (statsView != null)
            {
                statsView.SetActive(false);
            }

        });

        if (modalCreated)
            team_modal.GetComponent<Button>().onClick.AddListener(delegate () {
            if (GameObject.Find("PlayerProfileModalCard(Clone)"))
            {
                CloseModal();
            }
        });

        // Same slot layout as the season view: gk, def, mid and forward start at children 0, 1, 5
        // and 9. Slots are overwritten in place when a reused modal switches months.
        int listPos = 0;
        foreach (string pos in team.List.Keys)
        {
            if (pos == "gk")
                listPos = 0;
            else if (pos == "def")
                listPos = 1;
            else if (pos == "mid")
                listPos = 5;
            else if (pos == "forward")
                listPos = 9;

            for (int i = 0; i < team.List[pos].Count(); i++)
            {
                int playerID = team.List[pos].List[i].playerID;
                int clubID = team.List[pos].List[i].clubID;

                position = formationLoc.transform.GetChild(listPos).gameObject;
                position.transform.Find("PlayerShirt/Text").gameObject.SetActive(false);
                 
                position.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.RemoveAllListeners();
                position.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.AddListener(delegate () {
                    ShowPlayerProfileModal(playerID);
                });

                position.transform.Find("PlayerShirt").GetComponent<Button>().onClick.RemoveAllListeners();
                position.transform.Find("PlayerShirt").GetComponent<Button>().onClick.AddListener(delegate () {
                    ShowPlayerProfileModal(playerID);
                });

                var clubCode = Game.instance.g_ClubData[clubID].LogoFilename;
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubCode), clubCode, position.transform.Find("PlayerShirt").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.game-site.example/images/logos/clubs/"));

                position.transform.Find("PlayerShirt/Panel/PlayerRating").GetComponent<Image>().color = new Color32(0, 115, 172, 255);

                if (position.transform.Find("PlayerShirt/Panel/Text") != null)
                    position.transform.Find("PlayerShirt/Panel/Text").GetComponent<Text>().text = Player.GetName(playerID,false);
                if (position.transform.Find("PlayerShirt/Panel/PlayerRating/Text") != null)
                    position.transform.Find("PlayerShirt/Panel/PlayerRating/Text").GetComponent<Text>().text = team.List[pos].List[i].playerAvg.ToString("f1");
                listPos++;

            }
        }
        
    }

    /// <summary>
    /// Shows a blocking update notice with the close button hidden, so the player cannot dismiss it
    /// from the top bar.
    /// </summary>
    public void showUpdateModal()
    {
        GameObject modalToShow = Resources.Load<GameObject>("Modals/UpdateModal");

        GameObject newModal = DisplayModal(modalToShow, Translation.GetText("update-title"));
        if (newModal == null)
            return;
        newModal.transform.Find("TopPanel/CloseBtn").gameObject.SetActive(false);

        string updateMsg = Translation.GetText("update-message");
        newModal.transform.Find("BottomPanel/Text").GetComponent<Text>().text = updateMsg;

        // For app identifiers containing this package name, a splash image replaces the background
        // and the update button is hidden, leaving only the message.
        if (Application.identifier.Contains("com.jallevik.sm2018"))
        {
            newModal.GetComponent<Image>().sprite = Resources.Load<Sprite>("AppSplashImgs/cs_sm18_splash");
            newModal.transform.Find("BottomPanel/UpdateBtn").gameObject.SetActive(false);
        }
        else
        {
            newModal.transform.Find("BottomPanel/UpdateBtn/Text").GetComponent<Text>().text = Translation.GetText("update-button");
            // The store link is bound only on Android and iOS; on other platforms the button shows
            // its label but has no handler here.
            if (Application.platform == RuntimePlatform.Android)
            {
                newModal.transform.Find("BottomPanel/UpdateBtn").GetComponent<Button>().onClick.AddListener(delegate () {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=ANDROID_APP_ID");
                });
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                newModal.transform.Find("BottomPanel/UpdateBtn").GetComponent<Button>().onClick.AddListener(delegate () {
                    Application.OpenURL("https://itunes.apple.com/app/IOS_APP_NAME/idIOS_APP_ID");
                });
            }
        }
    }

    /// <summary>
    /// Opens the timed bundle offer. reg is the date from which the countdown is measured.
    /// </summary>
    public void showLimitedTimeOffer(DateTime reg)
    {
        GameObject modalToShow;
        if (Game.isDesktop)
        {
            modalToShow = Resources.Load<GameObject>("LimitedTimeShopOffer_Desktop");
        }
        else
        {
            modalToShow = Resources.Load<GameObject>("Modals/LimitedTimeShopOffer");
        }
        var title = Translation.TemplateReplace(Translation.GetText("special-offer-title"), new Dictionary<string, string>() { { "Gold Management", Translation.GetText("super-bundle") } });
        // The modal is kept in the class field limitedTimeModal because the countdown method and
        // the buy handler reach it through that field.
        limitedTimeModal = DisplayModal(modalToShow, title);

        if (limitedTimeModal == null)
            return;

        // RegDate must be set before updateLimitedTimeCountdown runs, since the countdown reads
        // it.
        RegDate = reg;
        limitedTimeModalShown = true;

        limitedTimeModal.transform.Find("BottomPanel/BuyButton").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // The purchase is started with the offer's product ID and the button text object, and
            // the modal closes right away without waiting for the purchase result.
            Shop.PurchaseInAppProduct("smc_credits_1_0", limitedTimeModal.transform.Find("BottomPanel/BuyButton/Text").gameObject);
            CloseModal();
        });

        // The countdown is written once here; this method does not refresh it afterwards.
        updateLimitedTimeCountdown();

        limitedTimeModal.transform.Find("BottomPanel/BuyButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now");
        limitedTimeModal.transform.Find("BottomPanel/Value").GetComponent<Text>().text = "X4 " + Translation.GetText("Squad-Value");
        limitedTimeModal.transform.Find("BottomPanel/Price/Was").GetComponent<Text>().text = Translation.GetText("was");
        limitedTimeModal.transform.Find("BottomPanel/Price/Now").GetComponent<Text>().text = Translation.GetText("now-only");
        limitedTimeModal.transform.Find("BottomPanel/Title").GetComponent<Text>().text = Translation.GetText("special-offer");
        limitedTimeModal.transform.Find("BottomPanel/BundleTitle").GetComponent<Text>().text = Translation.GetText("super-bundle");

        // The bundle lists 10 club points, 1000 credits shown as "1,000", and a cash amount
        // derived from 75000000 by GetCashAmount and formatted by GetValueText.
        var cashAmount = Game.instance.GetCashAmount(75000000);
        var clubPointsTemplate = Translation.TemplateReplace(Translation.GetText("number-of-club-points"), new Dictionary<string, string>() { { "Number", 10.ToString() } });
        var bundleInfo = clubPointsTemplate + Environment.NewLine + string.Format("{0:#,###0}", 1000) + " " + Translation.GetText("upgrades-sm-credits") + Environment.NewLine + Helpers.GetValueText(cashAmount, true) + " " + Translation.GetText("cash-injection");
        limitedTimeModal.transform.Find("BottomPanel/BundleInfo").GetComponent<Text>().text = bundleInfo;

        if (Application.identifier == "com.jallevik.sm2018")
            limitedTimeModal.transform.Find("BottomPanel/bundle").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/greenBundle3");

        // Store prices fill in only outside China builds and only when at least 9 prices came
        // back. The old price comes from the bundle product and the new price from the offer
        // product.
        if (!Game.instance.IsChinaBuild)
        {
            var prices = Shop.GetShopPrices();
            if (prices != null && prices.Count >= 9) { // there are 9 products. 
                limitedTimeModal.transform.Find("BottomPanel/Price/price").GetComponent<Text>().text = prices["smc_bundle_1"];
                limitedTimeModal.transform.Find("BottomPanel/Price/newprice").GetComponent<Text>().text = prices["smc_credits_1_0"];
            }
        }
    }
    /// <summary>
    /// Tells the server that the special offer was bought; the reply is handled in
    /// updateShopOfferDateCallBack.
    /// </summary>
    public void updateShopOfferDateAfterPurchase()
    {
        AjaxRequest ajax = new AjaxRequest();
        Dictionary<string, string> parms = new Dictionary<string, string>();
        parms.Add("action", "boughtSpecialOffer");
        ajax.Post(parms, new AjaxRequestWWWCallback(updateShopOfferDateCallBack));
    }

    /// <summary>
    /// The response body is not read. The stored offer date is reset to the all-zero date string
    /// and the overview screen is redrawn with 0.
    /// </summary>
    void updateShopOfferDateCallBack(WWW response)
    {
        PlayerPrefs.SetString("prefofferdate", "0000-00-00 00:00:00");
        UI.GetInstance().overviewScreen.DrawOverviewScreen(0);
    }

    /// <summary>
    /// Writes the offer countdown as HH:MM:SS into the offer modal, measured against one day after
    /// RegDate.
    /// </summary>
    void updateLimitedTimeCountdown()
    {
        currentDateTime = DateTime.UtcNow;

        // The registration date's fields are copied into a UTC DateTime without any time zone
        // shift, so they are treated as already being UTC.
        DateTime RegStartDate = new DateTime(RegDate.Year, RegDate.Month, RegDate.Day, RegDate.Hour, RegDate.Minute, RegDate.Second, DateTimeKind.Utc);
        // Despite its name, this holds elapsed seconds since registration; one day's worth of
        // seconds is then subtracted to get the signed time to or past the one-day mark.
        int NumDaysBetween = (int)(currentDateTime - RegStartDate).TotalSeconds;
        int TimeBetween = NumDaysBetween - GlobalVariables.SecondsInOneDay;

        // The sign is dropped, so the same text is produced before and after the one-day mark.
        // With a day of 86400 seconds, 10 hours after registration gives 36000 minus 86400, which
        // is -50400, then 50400.
        float calc_time = Mathf.Abs(TimeBetween);

        // The value is split into whole days, hours, minutes and seconds, each part subtracted
        // before the next. 50400 gives 0 days, 14 hours and nothing left over.
        float Days = Mathf.Floor(calc_time / GlobalVariables.SecondsInOneDay);
        calc_time = calc_time - (Days * GlobalVariables.SecondsInOneDay);
        float Hours = Mathf.Floor(calc_time / GlobalVariables.SecondsInOneHour) % 24;
        calc_time = calc_time - (Hours * GlobalVariables.SecondsInOneHour);
        float Minutes = Mathf.Floor(calc_time / GlobalVariables.SecondsInOneMinute) % GlobalVariables.SecondsInOneMinute;
        calc_time = calc_time - (Minutes * GlobalVariables.SecondsInOneMinute);
        float Seconds = Mathf.Floor(calc_time % GlobalVariables.SecondsInOneMinute);
        // Days are not written, so only hours, minutes and seconds appear. The example above reads
        // "14:00:00".
        limitedTimeModal.transform.Find("BottomPanel/Text").GetComponent<Text>().text = Hours.ToString("00") + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00");
    }

    /// <summary>
    /// Shows a toast reading "+points" followed by the translated label, for example "+25 manager
    /// points".
    /// </summary>
    public void showXPToast(string reason, int points)
    {
        // No toast is shown while the debug tools processing flag is set.
        if (!Game.instance.DEBUG_TOOLS_PROCESSING)
        {
            GameObject modalToShow = Resources.Load<GameObject> ("Modals/XPToast");
            GameObject newModal = DisplayModal (modalToShow, Translation.GetText ("manager-points"));
            if (newModal == null)
                return;

            newModal.transform.Find ("Text").GetComponent<Text> ().text = "+" + points + " " + Translation.GetText ("manager-points");
            // The toast closes itself after 2.5 seconds through a coroutine on this controller.
            StartCoroutine (closeModalAfterTime (newModal, 2.5f));
        }
    }
}
