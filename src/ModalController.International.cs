/*
 * Adds the international-mode dialogs to ModalController: a cross-promotion popup, squad swapping,
 * match reports, player profiles, the team of the tournament, game restart confirmation, the shop
 * and a credit-paid player swap. Each Show method loads a prefab from Resources, picking a mobile
 * or desktop variant where one exists. It passes the prefab to DisplayModal and stops if that
 * returns null. Otherwise it fills the clone's widgets through Transform.Find paths and adds click
 * listeners. A swap after the squad deadline runs from the squad modal through
 * SwapPlayerForCredits to SwapPlayerCallback. The methods share the playerProfileScreenInt field
 * and set PlayerSearchScreenInt.redraw after a swap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

public partial class ModalController : MonoBehaviour {

	/// <summary>
	/// Uses an empty string as the modal title, so the title comes only from what DisplayModal does
	/// with an empty value. The buy button's label is replaced with the translated play text, and
	/// clicking it opens an external page in the browser.
	/// </summary>
	public void showCrossPromotionModal(){

		GameObject modalPrefab = Resources.Load<GameObject>("Modals/CrossPromotionModal");

		GameObject modal = DisplayModal(modalPrefab, string.Empty);
		if (modal == null)
			return;

		modal.transform.Find("BottomPanel/BuyButton/Text").GetComponent<Text>().text = Translation.GetText("play");

		modal.transform.Find("BottomPanel/BuyButton").GetComponent<Button>().onClick.AddListener(() => {
	     		Application.OpenURL("http://promo.example/1s0");
		});
	}

	/// <summary>
	/// Coroutine that has to be started with StartCoroutine. It waits delay seconds of scaled game
	/// time, then closes the current modal through CloseModal.
	/// </summary>
	public IEnumerator closeModalAfterTime(GameObject modal, float delay){
		
		yield return new WaitForSeconds(delay);
		
		CloseModal();
	}

    public void ShowSquadModalToSwapPlayer_Int(int clubID, int playerIn) {
        GameObject modalPrefab = null;
        if (!Game.isDesktop)
            modalPrefab = Resources.Load<GameObject>("Modals/SquadModal_Mobile_Int");
        else
            modalPrefab = Resources.Load<GameObject>("Modals/SquadModal_Desktop_Int");

        GameObject myobj = DisplayModal(modalPrefab, Translation.GetText("tact-remove-player"));
        // This runs before the null check, so the flag is cleared even when DisplayModal returns
        // nothing.
        modalPanelActive = false;

        if (myobj == null)
            return;

        GameObject squadPanel = myobj.transform.Find("BottomPanel/SquadContainer/ScrollView/SquadPanel").gameObject;
        GameObject squadHeaders = myobj.transform.Find("BottomPanel/SquadContainer/PlayerGeneralHeaders").gameObject;
        GameObject playerRow = squadPanel.transform.Find("PlayerRow").gameObject;

        // The SquadListInternational on the modal root gets the club, the modal flag and the panel
        // before any sorting or row building, because the header sort listeners below work on
        // these settings.
        SquadListInternational squadList = myobj.GetComponent<SquadListInternational>();
        squadList.SetClubID(clubID);
        squadList.SetSquadModalFlag(true);
        squadList.SetPanel(squadPanel);

        // The hidden template row is switched on so its clones are created active. It is switched
        // off again at the end so only the clones show.
        playerRow.SetActive(true);
        Translation.TranslateSquadModalInt(squadHeaders);

        List<int> squad = InternationalClub.GetPlayers(clubID);
        // The squad is built from the club's player list, ordered by position and rating. Each
        // entry's Key is a player ID.
        List<KeyValuePair<int, List<int>>> sortedSquad = squadList.SortSquadByPosAndRating(squad, true);

        // Sorting squad headers
        int numberOfHeaders = squadHeaders.transform.childCount;
        // Every header child that has a ToggleButton gets a listener that re-sorts the rows by
        // that header's object name. Headers without a ToggleButton are left alone.
        for (int i = 0; i < numberOfHeaders; i++) {
            GameObject header = squadHeaders.transform.GetChild(i).gameObject;
            if (header.GetComponent<ToggleButton>() != null) {
                header.GetComponent<ToggleButton>().onClick.AddListener((a) => squadList.SortPlayerRows(header.GetComponent<ToggleButton>(), header.transform.name));
            }
        }

        for (int i = 0; i < sortedSquad.Count; i++) {
            int playerID = sortedSquad[i].Key;
            // Rows are named "Player" plus the ID, so a player who already has a row is skipped
            // and duplicate IDs never make two rows. Players for whom GetFirstTeam is false get no
            // row.
            if (squadPanel.transform.Find("Player" + playerID) == null && InternationalPlayer.GetFirstTeam(playerID)) {
                // The false argument keeps local rather than world placement under the panel. The
                // template's local scale is then copied so clones match it.
                GameObject playerBox = (GameObject)Instantiate(playerRow, squadPanel.transform, false);
                playerBox.transform.localScale = playerRow.transform.localScale;

                DateTime currentDate = Game.instance.CurrentDate;

                Color posColor = Player.GetPositionColour(playerID);

                playerBox.name = "Player" + playerID;

                playerBox.GetComponent<PlayerRow>().onLoan = PlayerData.GetOnLoan(playerID);
                playerBox.GetComponent<PlayerRow>().playerPosition = Player.GetPosition(playerID);
                playerBox.GetComponent<PlayerRow>().playerID = playerID;
                // Set values for row
                playerBox.transform.Find("POSImage").GetComponent<Image>().color = posColor;
                playerBox.transform.Find("PlayerPos").GetComponent<Text>().color = posColor;
                playerBox.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                playerBox.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID, false);
                playerBox.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag( CountryData.GetCode( PlayerData.GetCountryDataID(playerID) ) ); 
                playerBox.transform.Find("PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
                playerBox.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currentDate), true);
                playerBox.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("select");

                playerBox.transform.Find("PlayerRating/Image/Num").GetComponent<Text>().text = InternationalPlayer.GetOverallRating(playerID).ToString();
                // Lets InternationalPlayer fill in the rest of the row for this club, using the
                // row object directly.
                InternationalPlayer.GetPlayerInfoString(playerID, clubID, playerBox);

                // Decides whether this row's Select button can be used, based on whether this
                // player and the incoming player are goalkeepers and on the counts from
                // GetNumberOfPlayers. For example, with a count of 3 for the true argument, a
                // goalkeeper row is disabled when the incoming player is an outfielder (3 <= 3).
                // It stays enabled when the incoming player is a goalkeeper (3 < 3 is false).
                if (PlayerData.IsGoalKeeper(playerID) && !PlayerData.IsGoalKeeper(playerIn) && InternationalPlayer.GetNumberOfPlayers(clubID, true) <= 3) {
                    playerBox.transform.Find("Button").GetComponent<Button>().interactable = false;
                } else if (PlayerData.IsGoalKeeper(playerID) && PlayerData.IsGoalKeeper(playerIn) && InternationalPlayer.GetNumberOfPlayers(clubID, true) < 3) {
                    playerBox.transform.Find("Button").GetComponent<Button>().interactable = false;
                } else if (!PlayerData.IsGoalKeeper(playerID) && PlayerData.IsGoalKeeper(playerIn) && InternationalPlayer.GetNumberOfPlayers(clubID, false) <= 20) {
                    // An outfield row with a goalkeeper coming in is disabled when the
                    // false-argument count is 20 or less. If no rule matches, the button gets a
                    // swap listener.
                    playerBox.transform.Find("Button").GetComponent<Button>().interactable = false;
                } else {
                    playerBox.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => {
                        // The deadline is checked when the button is clicked, not when the modal
                        // is built. Before the deadline the swap is free and immediate. After it,
                        // a confirm modal quotes the 100-credit cost.
                        if (InternationalGame.Instance.CurrentDate > InternationalGame.Instance.squadDeadlineDate) {
                            string text = Translation.GetText("squad-selection-deadline-passed") + Environment.NewLine + Environment.NewLine +
                                Helpers.TemplateReplace(Translation.GetText("confirm-purchase-replace-player"), new Dictionary<string, string>() { { "number", 100.ToString() } });

                            Instance().ShowPurchaseConfrimModal(Translation.GetText("confirm"), text, () => {
                                // When BlockCreditsSpending returns true the confirm does nothing,
                                // and no request is sent.
                                if (InternationalGame.Instance.BlockCreditsSpending())
                                    return;
                                // The player in this row goes to SwapPlayerForCredits as
                                // playerOut. The result is applied later in SwapPlayerCallback.
                                SwapPlayerForCredits(playerIn, playerID);
                            }, 100, string.Empty);
                        } else {
                            InternationalPlayer.SwapPlayer(playerIn, playerID);
                            Helpers.ShowToast(Translation.GetText("player-added"));
                            CloseAllModals();
                            // Raising the static redraw flag tells the player search screen to
                            // rebuild after the free swap.
                            PlayerSearchScreenInt.redraw = true;
                        }
                        
                    });
                }
            }
        }
        
        // In a Unity ScrollRect a vertical normalized position of 0 is the bottom of the content,
        // so the list opens scrolled to its end.
        myobj.transform.Find("BottomPanel/SquadContainer/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 0.0f;
        playerRow.SetActive(false);

    }

    public void ShowMatchReportModalInt(MatchReportScreenStackOpts matchReportOpts) {

        GameObject modalPrefab = null;
        if (!Game.isDesktop)
            modalPrefab = Resources.Load<GameObject>("Modals/MatchReportModal_Int");
        else
            modalPrefab = Resources.Load<GameObject>("Modals/MatchReportModal_Desktop_Int");

        GameObject myobj = DisplayModal(modalPrefab, Translation.GetText("MatchReport"));

        if (myobj == null)
            return;

        // The report screen is initialised before the fixture is drawn. Only the fixture is taken
        // from the options object.
        myobj.GetComponent<MatchReportScreenInt>().InitMatchReportScreen();
        myobj.GetComponent<MatchReportScreenInt>().DrawMatchReport(matchReportOpts.fixture);
    }

    public void ShowPlayerProfileModalCardInt(int playerID) {

        // DateTime.MinValue is passed as the date argument to look up the player's club. Editing
        // is allowed only when that club is the current user's club.
        int clubID = Player.GetClubID(playerID, DateTime.MinValue);

        bool allowEdit = (clubID == Game.GetCurrentUserClubID());

        GameObject modalPrefab = Resources.Load<GameObject>("Modals/PlayerProfileModalCard_Int");

        GameObject myobj = DisplayModal(modalPrefab, Player.GetName(playerID, false));
        if (myobj == null)
            return;


        playerProfileScreenInt = myobj.GetComponent<PlayerProfileScreenInternational>();
        // The card screen is kept in the shared playerProfileScreenInt field, the same field the
        // full profile modal uses, so the last profile opened replaces it.
        playerProfileScreenInt.InitPlayerProfileScreenCard(allowEdit, playerID, clubID);

        if (!Game.instance.IsChinaBuild) {
            // This changes the shown clone, not the loaded prefab asset.
            myobj.transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard/ATK").gameObject.SetActive(true);
            myobj.transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard/DEF").gameObject.SetActive(true);
        }

        if (Game.isDesktop) {
            // Desktop scaling
            string parentObj = Game.isInternational ? "PlayerProfileModalCard_Int(Clone)" : "PlayerProfileModalCard(Clone)";
            // Unity names instantiated objects with a "(Clone)" suffix, so the shown modal is
            // found by that name. GameObject.Find returns only an active object, and this line
            // assumes one is found.
            GameObject modal = GameObject.Find(parentObj);
            RectTransform rect = modal.GetComponent<RectTransform>();
            // Fixed offsets in pixels. The modal is inset by 600 on the left and the right.
            rect.offsetMax = new Vector2(-600f, -300f);
            rect.offsetMin = new Vector2(600f, 300f);
        }
    }

    public void ShowBetaNotificationModal() {
        GameObject modalPrefab = null;
        modalPrefab = Resources.Load<GameObject>("Modals/BETANotificationModal_Int");

        // The title is a fixed English string, not a translation key.
        GameObject myobj = DisplayModal(modalPrefab, "Thanks for signing up to closed BETA");
        if (myobj == null)
            return;

        GameObject okBtn = myobj.transform.Find("BottomPanel/ConfirmBtn").gameObject;
        okBtn.GetComponent<Button>().onClick.AddListener(() => {
            CloseModal();
        });
    }

    public void ShowPlayerProfileModalInt(int playerID) {

        GameObject modalPrefab = null;
        int clubID = InternationalPlayer.GetClubID(playerID, DateTime.MinValue);

        // Editing is allowed when the player's club equals the ClubID of the managed club for the
        // current user index.
        bool allowEdit = (clubID == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID);

        if (!Game.isDesktop)
            modalPrefab = Resources.Load<GameObject>("Modals/PlayerProfileModal_Mobile_Int");
        else
            modalPrefab = Resources.Load<GameObject>("Modals/PlayerProfileModal_Desktop_Int");

        GameObject myobj = DisplayModal(modalPrefab, Player.GetName(playerID, false));
        if (myobj == null)
            return;

        playerProfileScreenInt = myobj.GetComponent<PlayerProfileScreenInternational>();
        playerProfileScreenInt.InitPlayerProfileScreen(allowEdit, playerID, clubID);
        // The screen is initialised first, then ShowPlayer draws the given player into it.
        playerProfileScreenInt.ShowPlayer(playerID);
    }

    public void ShowTeamOfTheCompInt() {
        GameObject modalPrefab = null;
        if (!Game.isDesktop)
            modalPrefab = Resources.Load<GameObject>("Modals/TeamOfTheCompModal_Int");
        else
            modalPrefab = Resources.Load<GameObject>("Modals/TeamOfTheCompModal_Desktop_Int");

        GameObject myobj = DisplayModal(modalPrefab, Translation.GetText("team-of-the-tournament"));
        if (myobj == null)
            return;

        GameObject pitchBox = myobj.transform.Find("BottomPanel/Pitch").gameObject;
        GameObject row;

        GameObject closeBtn = myobj.transform.Find("TopPanel/CloseBtn").gameObject;
        closeBtn.GetComponent<Button>().onClick.AddListener(() => {
            CloseModal();
        });

        BestTeamDictionary topTeam = InternationalGame.Instance.TeamOfTheComp;
        // sid is the child index on the pitch object. Each position group jumps to a fixed
        // starting slot, and each player in the group moves it up by one. For example, four
        // defenders fill children 1 to 4 and the midfield then starts at 5. A key that matches no
        // case carries on from the previous sid.
        int sid = 0;
        foreach (string posID in topTeam.List.Keys) {
            if (posID == "gk")
                sid = 0;
            else if (posID == "def")
                sid = 1;
            else if (posID == "mid")
                sid = 5;
            else if (posID == "forward")
                sid = 9;

            for (int i = 0; i < topTeam.List[posID].Count(); i++) {
                // playerID and clubID are declared inside the loop, so each listener below keeps
                // its own player instead of the last one in the loop.
                int playerID = topTeam.List[posID].List[i].playerID;
                int clubID = topTeam.List[posID].List[i].clubID;

                row = pitchBox.transform.GetChild(sid).gameObject;
                row.transform.Find("PlayerShirt/Text").gameObject.SetActive(false);
                // Here clubID is passed to CountryData.GetCode, so the shirt shows that club's
                // country flag in place of a shirt graphic, and the shirt number text is hidden.
                row.transform.Find("PlayerShirt").GetComponent<Image>().sprite = ImageController.GetCountryFlag( CountryData.GetCode(clubID) );
                // Listeners added at runtime are cleared before a new one is added. If two entries
                // ever map to the same slot, clicking opens only the later player's profile.
                row.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerShirt/Panel/Text").GetComponent<Button>().onClick.AddListener(() => {
                    ShowPlayerProfileModalInt(playerID);
                });
                row.transform.Find("PlayerShirt").GetComponent<Button>().onClick.RemoveAllListeners();
                row.transform.Find("PlayerShirt").GetComponent<Button>().onClick.AddListener(() => {
                    ShowPlayerProfileModalInt(playerID);
                });
                row.transform.Find("PlayerShirt/Panel/PlayerRating").GetComponent<Image>().color = (Color32)new Color32(0, 115, 172, 255);
                row.transform.Find("PlayerShirt/Panel/Text").GetComponent<Text>().text = Player.GetName(playerID, false);
                // The average is formatted with one decimal place, so 7.25 shows as "7.3" under
                // the usual rounding.
                row.transform.Find("PlayerShirt/Panel/PlayerRating/Text").GetComponent<Text>().text = topTeam.List[posID].List[i].playerAvg.ToString("f1");
                sid++;
            }

        }
    }

    public void ShowNotEnoughCreditsModalInt() {
        // The same translated text is used for the title and the body. Confirming closes this
        // modal and then opens the credit shop.
        ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"), () => {
            CloseModal();
            ShowInternationalCreditShopModal();
        }, Translation.GetText("go-to-shop"));
    }

    public void ShowConfirmGameModal(bool isNewGame) {
        GameObject modalPrefab = null;
        modalPrefab = Resources.Load<GameObject>("Modals/ConfirmGameRestartModal_Mobile_Int");

        string title = Translation.GetText("restart-game");
        // Only the title differs between a new game and a restart here. The body text differs
        // further down.
        if (isNewGame) {
            title = Translation.GetText("ctrl-1");
        }

        GameObject myobj = DisplayModal(modalPrefab, title);

        if (myobj == null)
            return;

        GameObject content = myobj.transform.Find("BottomPanel/Content").gameObject;
        Button confirmBtn = content.transform.Find("ConfirmBtn").GetComponent<Button>();
        Button cancelBtn = content.transform.Find("CancelBtn").GetComponent<Button>();
        Button freeBtn = content.transform.Find("FreeBtn").GetComponent<Button>();

        cancelBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("cancel");
        cancelBtn.onClick.AddListener(() => {
            CloseModal();
        });

        freeBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("play-for-free");
        freeBtn.onClick.AddListener(() => {
            // Starts a new international game through the UI coroutine, then closes the modal.
            // This button does not check tickets.
            StartCoroutine(UI.GetInstance().NewGameInternational());
            CloseModal();
        });

        // PlayerPrefs.GetInt returns 0 when the key is missing, so a player who never bought
        // tickets sees x0 and the no-tickets branch.
        int numTickets = PlayerPrefs.GetInt("prefnumintertickets");
        string interTickets = Translation.GetText("international-tickets");
        myobj.transform.Find("BottomPanel/Tickets/Text").GetComponent<Text>().text = "x" + numTickets + " " + interTickets;

        myobj.transform.Find("BottomPanel/Shop").GetComponent<Button>().onClick.AddListener(() => {
            CloseAllModals();
            ShowInternationalShopModal();
        });

        myobj.transform.Find("BottomPanel/Shop/Text").GetComponent<Text>().text = Translation.GetText("shop");
        // With no tickets, the confirm button opens the shop on top of this modal without closing
        // it, and the message names the translated ticket label.
        if (numTickets <= 0) {
            content.transform.Find("ConfirmText").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("no-interational-tickets"), new Dictionary<string, string>() { { "International Tickets", interTickets } });

            confirmBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("go-to-shop");
            confirmBtn.onClick.AddListener(() => {
                ShowInternationalShopModal();
            });

        } else {
            // The message is built from a cost line, plus an overwrite warning for a restart, then
            // a closing are-you-sure line. Each part goes on its own line.
            string text = string.Empty;
            if (isNewGame)
                text = Translation.TemplateReplace(Translation.GetText("international-newgame-cost"), new Dictionary<string, string>() { { "number", "1" }, { "International Ticket", interTickets } });
            else {
                text = Translation.TemplateReplace(Translation.GetText("international-restart-cost"), new Dictionary<string, string>() { { "number", "1" }, { "International Ticket", interTickets } });
                text += Environment.NewLine + Translation.TemplateReplace(Translation.GetText("international-overwrite-warning"), new Dictionary<string, string>() { { "international", Translation.GetText("international-mode") } });
            }

            text += Environment.NewLine + Translation.GetText("are-you-sure");
            content.transform.Find("ConfirmText").GetComponent<Text>().text = text;

            confirmBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("confirm");

            // Both branches start the same new-game coroutine and close the modal.
            if (isNewGame) {
                confirmBtn.onClick.AddListener(() => {
                    StartCoroutine(UI.GetInstance().NewGameInternational());
                    CloseModal();
                });
            } else {
                confirmBtn.onClick.AddListener(() => {
                    StartCoroutine(UI.GetInstance().NewGameInternational());
                    CloseModal();
                });
            }


        }


    }

    public void ShowInternationalShopModal() {
        GameObject modalPrefab = null;
        modalPrefab = Resources.Load<GameObject>("Modals/ShopModal_Int");

        GameObject myobj = DisplayModal(modalPrefab, Translation.GetText("shop"));
        if (myobj == null)
            return;

        GameObject content = myobj.transform.Find("BottomPanel/Content").gameObject;
        GameObject leftBundle = content.transform.Find("BundlesContainer/Left").gameObject;
        GameObject centreBundle = content.transform.Find("BundlesContainer/Centre").gameObject;
        GameObject rightBundle = content.transform.Find("BundlesContainer/Right").gameObject;

        // On desktop the shop clone is found by its full clone path and inset 600 pixels on each
        // side and 300 on top and bottom. Each bundle's description box is set to 540 by 165.
        if (Game.isDesktop) {
            RectTransform rect = GameObject.Find("ModalPanel(Clone)/ShopModal_Int(Clone)").GetComponent<RectTransform>();
            rect.offsetMax = new Vector2(-600f, -300f); //top right
            rect.offsetMin = new Vector2(600f, 300f); //bottom left

            GameObject gameObjCol1 = GameObject.Find("ModalPanel(Clone)/ShopModal_Int(Clone)/BottomPanel/Content/BundlesContainer/Left/Bundle1/CostImage/Desc").gameObject;
            GameObject gameObjCol2 = GameObject.Find("ModalPanel(Clone)/ShopModal_Int(Clone)/BottomPanel/Content/BundlesContainer/Centre/Bundle2/CostImage/Desc").gameObject;
            GameObject gameObjCol3 = GameObject.Find("ModalPanel(Clone)/ShopModal_Int(Clone)/BottomPanel/Content/BundlesContainer/Right/Bundle3/CostImage/Desc").gameObject;

            RectTransform textRect1 = gameObjCol1.GetComponent<RectTransform>();
            textRect1.sizeDelta = new Vector2(540, 165);

            RectTransform textRect2 = gameObjCol2.GetComponent<RectTransform>();
            textRect2.sizeDelta = new Vector2(540, 165);

            RectTransform textRect3 = gameObjCol3.GetComponent<RectTransform>();
            textRect3.sizeDelta = new Vector2(540, 165);
        }

        // Prices come from the shop as product ID to display string. The Count of at least 9
        // guards the three lookups below. If any of the three keys is missing, the indexer still
        // throws.
        Dictionary<string, string> shopPrices = Shop.GetShopPrices();
        
        if (shopPrices != null && shopPrices.Count >= 9) {
            leftBundle.transform.Find("Bundle1/CostImage/Cost").GetComponent<Text>().text = shopPrices["sm_int_entry_fee"];
            centreBundle.transform.Find("Bundle2/CostImage/Cost").GetComponent<Text>().text = shopPrices["sm_int_7_day_pass"];
            rightBundle.transform.Find("Bundle3/CostImage/Cost").GetComponent<Text>().text = shopPrices["sm_int_30_day_pass"];
        }

        // Show the prices using local currency format.
        if (Game.instance.IsChinaBuild && Game.instance.shopPricesData.prices.Count >= 13) {
            string currencySymbol = string.Empty;
            // Codes other than the four listed leave the symbol empty, so the number shows without
            // one.
            switch (Game.instance.shopPricesData.currencyCode) {
                case "USD":
                    currencySymbol = "$";
                    break;
                case "GBP":
                    currencySymbol = "£";
                    break;
                case "EUR":
                    currencySymbol = "€";
                    break;
                case "CNY":
                    currencySymbol = "¥";
                    break;
            }
            // Indices 10 to 12 hold the entry fee, 7-day and 30-day prices. The Count of at least
            // 13 keeps index 12 in range. Only the first price uses "N2", for example 4.5 shows as
            // 4.50 with group separators. The other two use the default number format.
            leftBundle.transform.Find("Bundle1/CostImage/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[10].ToString("N2");
            centreBundle.transform.Find("Bundle2/CostImage/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[11].ToString();
            rightBundle.transform.Find("Bundle3/CostImage/Cost").GetComponent<Text>().text = currencySymbol + Game.instance.shopPricesData.prices[12].ToString();

        }

        string intlPass = Translation.GetText("international-pass");
        leftBundle.transform.Find("Bundle1/TitleBox/BundleTitle").GetComponent<Text>().text = Translation.GetText("international-ticket");
        centreBundle.transform.Find("Bundle2/TitleBox/BundleTitle").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("nday-international-pass"), new Dictionary<string, string>() { { "number", "7" }, { "International Pass", intlPass } });
        rightBundle.transform.Find("Bundle3/TitleBox/BundleTitle").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("nday-international-pass"), new Dictionary<string, string>() { { "number", "30" }, { "International Pass", intlPass } });

		// Matches the literal {Product Name} placeholder plus any following run of whitespace, '|'
		// or '-' characters. For example, "{Product Name} - lasts 7 days" becomes "lasts 7 days".
		Regex tagRegex = new Regex("(\\{Product Name\\}[\\s|-]+)");

        leftBundle.transform.Find("Bundle1/CostImage/Desc").GetComponent<Text>().text = tagRegex.Replace(Translation.GetText("int-faq-4-a2"), string.Empty) + " " + Translation.GetText("no-ads");
        // The Number key is filled before the product name placeholder is removed, so the same FAQ
        // text serves the 7-day and 30-day passes.
        centreBundle.transform.Find("Bundle2/CostImage/Desc").GetComponent<Text>().text = tagRegex.Replace(Translation.TemplateReplace(Translation.GetText("int-faq-4-a3"), new Dictionary<string, string>() { { "Number", "7" } }), string.Empty);
        rightBundle.transform.Find("Bundle3/CostImage/Desc").GetComponent<Text>().text = tagRegex.Replace(Translation.TemplateReplace(Translation.GetText("int-faq-4-a3"), new Dictionary<string, string>() { { "Number", "30" } }), string.Empty);

        Button interTicketBtn = leftBundle.transform.Find("Bundle1/BuyNowButton").GetComponent<Button>();
        Button int7DayPassBtn = centreBundle.transform.Find("Bundle2/BuyNowButton").GetComponent<Button>();
        Button int30DayPassBtn = rightBundle.transform.Find("Bundle3/BuyNowButton").GetComponent<Button>();

        interTicketBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("buy-now");
        int7DayPassBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("buy-now");
        int30DayPassBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("buy-now");

        // Each button sends its own product ID and passes its own GameObject to the purchase call.
        interTicketBtn.onClick.AddListener(() => { Shop.PurchaseInAppProduct("sm_int_entry_fee", interTicketBtn.gameObject); });
        int7DayPassBtn.onClick.AddListener(() => { Shop.PurchaseInAppProduct("sm_int_7_day_pass", int7DayPassBtn.gameObject); });
        int30DayPassBtn.onClick.AddListener(() => { Shop.PurchaseInAppProduct("sm_int_30_day_pass", int30DayPassBtn.gameObject); });
    }

    /// <summary>
    /// Checks the local credit balance first. Below 100 it closes every modal and shows the
    /// not-enough-credits dialog instead of contacting the server.
    /// </summary>
    private void SwapPlayerForCredits(int playerIn, int playerOut) {
        if (Game.instance.SMCredits < 100) {
            CloseAllModals();
            ShowNotEnoughCreditsModalInt();
            return;
        } else {
            // Show Loading View while waiting for response
            UI.GetInstance().ShowGenericLoadingInt();
            // The swap is sent as a sync request carrying the product name, the 100-credit cost
            // and both player IDs. SwapPlayerCallback handles the reply.
            AjaxRequest d2 = new AjaxRequest();

            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("action", "sync");
            postData.Add("productname", "swapPlayerInternational");
            postData.Add("credits", 100.ToString());
            postData.Add("playerIn", playerIn.ToString());
            postData.Add("playerOut", playerOut.ToString());
            d2.Post(postData, SwapPlayerCallback);

            // Modals close and the credits purchase is recorded right after the request is posted,
            // without waiting for the reply.
            CloseAllModals();

            InternationalGame.Instance.RecordCreditsPurchase("swapPlayerInternational", 100.ToString());
        }
    }

    /// <summary>
    /// Hides the loading view shown by SwapPlayerForCredits before looking at the result, so the
    /// view is hidden whether the swap worked or not.
    /// </summary>
    private void SwapPlayerCallback(WWW response) {
        UI.GetInstance().HideGenericLoadingInt();
        SimpleJSON.JSONNode results = SimpleJSON.JSON.Parse(response.text);
        bool success = results["success"].AsBool;

        if (success) {
            int balance = results["balance"].AsInt;
            // The player IDs are read from the server's copy of the posted data, because the
            // request call keeps no local state between sending and the reply.
            int playerIn = results["posted"]["playerIn"].AsInt;
            int playerOut = results["posted"]["playerOut"].AsInt;

            // The local credit balance is replaced with the one the server returned. The swap is
            // applied in the same order as the free path, incoming player first.
            Game.instance.SaveSMCreditValue(balance);
            InternationalPlayer.SwapPlayer(playerIn, playerOut);
            Helpers.ShowToast(Translation.GetText("player-added"));
            CloseModal();
            PlayerSearchScreenInt.redraw = true;

            Game.instance.SaveSMCreditValue(balance);
            UI.GetInstance().UpdateTopBarInt();
            // After the top bar shows the new balance, the international save is written so the
            // swap and the credit change persist. Any unsuccessful reply leads to the
            // not-enough-credits dialog.
            SaveInt.SaveData(true);
        } else
            ShowNotEnoughCreditsModalInt();
    }


}
