/*
 * Drives a player profile panel by finding child objects by path under its own transform and
 * filling them with the player's bio, status, season stats and attribute grids. It switches the
 * panel between profile, stats, attributes, squad-select and compare views.
 * InitPlayerProfileScreen must run before ShowPlayer or SwitchTab, because it builds the tab,
 * action and bonus dictionaries that the drawing methods index into. Paid heal, fitness and morale
 * boosts check the local credit balance and post a sync request. Only the response callback
 * applies the effect to the managed club's player status, redraws the profile, rebuilds the bonus
 * menu and saves. The fields playerID, clubID and isTripleBoost carry state from the button press
 * to that callback.
 */
using DG.Tweening;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SquadListInternational;
using System.Linq;
using System;

public class PlayerProfileScreenInternational : MonoBehaviour
{
    public GameObject playerCardPrefab;

    /// <summary>
    /// Points at one of two card children, chosen by Game.instance.IsChinaBuild. DrawPlayerCard and
    /// SwitchTab both use it, so an Init method must set it before either runs.
    /// </summary>
    GameObject playerCard;
    GameObject playerProfileNavBar;
    GameObject playerProfileBottomBar;
    /// <summary>
    /// Holds only the three tabs that have nav bar buttons. SquadSelect and ComparePlayer have
    /// content but no button, which is why SwitchTab skips the select and unselect calls for them.
    /// </summary>
    Dictionary<PlayerTabs, GameObject> tabButtons;
    /// <summary>
    /// Holds content roots for all five PlayerTabs values. SwitchTab indexes the selected tab here
    /// without checking, so every tab it is asked to show must be registered by InitNavBar.
    /// </summary>
    Dictionary<PlayerTabs, GameObject> tabContent;
    Dictionary<PlayerActions, GameObject> playerActions;
    PlayerTabs currentTab;
    GameObject actionsTabs;
    PlayerProfileContractScreen contractScreen;
    GameObject bonusTab;
    /// <summary>
    /// Rebuilt from scratch on every InitBonusActionsMenu call, including the call after each
    /// successful purchase.
    /// </summary>
    Dictionary<BonusActions, GameObject> bonusActions;
    SquadListInternational squadList;
    /// <summary>
    /// Set only by InitPlayerProfileScreen. When false, InitBonusActionsMenu hides every boost
    /// button.
    /// </summary>
    bool ownPlayer;
    /// <summary>
    /// Read by button lambdas and server callbacks when they run, not when they are registered. A
    /// later ShowPlayer call therefore redirects already registered handlers to the new player.
    /// </summary>
    int playerID;
    int clubID;
    
    int parentClubID;
    /// <summary>
    /// Written by the purchase method just before its request is posted and read by the matching
    /// callback. The callback applies whichever value is stored when the response arrives.
    /// </summary>
    bool isTripleBoost;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Lighter setup that stores the ids and draws only the card. It does not build tabContent,
    /// bonusTab or the nav bar, so ShowPlayer and SwitchTab cannot follow this call alone.
    /// </summary>
    public void InitPlayerProfileScreenCard(bool isOwnPlayer, int playerid, int clubid)
    {
        playerID = playerid;
        clubID = clubid;
        int managedClubID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID;

        playerCard = Game.instance.IsChinaBuild ? transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCardChina").gameObject : transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard").gameObject;

        playerCard.SetActive(true);
        // The attributes panel is initialised before the card is filled, the same order
        // InitPlayerProfileScreen and ComparePlayer use.
        playerCard.GetComponent<PlayerCard>().InitAttributesPanel();
        DrawPlayerCard(playerid);
        
    }
    

    /// <summary>
    /// Full setup: stores the ownership flag and ids, then builds the nav bar, the action buttons
    /// and the boost panel. It draws no player data; ShowPlayer does that afterwards.
    /// </summary>
    public void InitPlayerProfileScreen(bool isOwnPlayer, int playerid, int clubid)
    {
        ownPlayer = isOwnPlayer;
        playerID = playerid;
        clubID = clubid;
        playerCard = Game.instance.IsChinaBuild ? transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCardChina").gameObject : transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard").gameObject;
        playerCard.SetActive(true);

        // InitNavBar has to come first because InitBonusActionsMenu looks up the bio panel through
        // tabContent[PlayerTabs.Profile]. InitActionsMenu and InitBonusActionsMenu read the
        // playerID and clubID fields assigned just above.
        InitNavBar();
        InitActionsMenu();
        InitBonusActionsMenu();
        playerCard = Game.instance.IsChinaBuild ? transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCardChina").gameObject : transform.Find("BottomPanel/Container/PlayerCardContainer/PlayerCard").gameObject;
        playerCard.GetComponent<PlayerCard>().InitAttributesPanel();
    }

    void InitNavBar()
    {
        playerProfileNavBar = transform.Find("BottomPanel/ProfileNavBar").gameObject;
        GameObject bottomPanel = transform.Find("BottomPanel/Container").gameObject;
        tabButtons = new Dictionary<PlayerTabs, GameObject>();
        tabButtons[PlayerTabs.Profile] = playerProfileNavBar.transform.Find("ProfileTab").gameObject;
        tabButtons[PlayerTabs.Stats] = playerProfileNavBar.transform.Find("StatsTab").gameObject;
        tabButtons[PlayerTabs.Awards] = playerProfileNavBar.transform.Find("AwardsTab").gameObject;

        playerProfileNavBar.transform.Find("ProfileTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("profile");
        playerProfileNavBar.transform.Find("StatsTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("stats");
        // The Awards tab is labelled with the attributes text because SwitchTab fills its content
        // with attribute grids through DrawAttributesContent.
        playerProfileNavBar.transform.Find("AwardsTab/Text").GetComponentInChildren<Text>().text = Translation.GetText("attributes");

        tabContent = new Dictionary<PlayerTabs, GameObject>();
        tabContent[PlayerTabs.Profile] = transform.Find("BottomPanel/Container/ProfileContent").gameObject;
        tabContent[PlayerTabs.Stats] = transform.Find("BottomPanel/Container/StatsContent").gameObject;
        tabContent[PlayerTabs.Awards] = transform.Find("BottomPanel/Container/AwardsContent").gameObject;
        // SquadSelect and ComparePlayer are reached only by code (InitSelectSquad and
        // ComparePlayer), never by a nav button.
        tabContent[PlayerTabs.SquadSelect] = transform.Find("BottomPanel/Container/SquadContent").gameObject;
        tabContent[PlayerTabs.ComparePlayer] = transform.Find("BottomPanel/Container/ComparePlayer").gameObject;

        tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Pos").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Position");
        tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Name").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Name");
        tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/PlayerGeneralHeaders/Rating").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Rating");

        // Each nav button calls SwitchTab with its own tab. SwitchTab updates the TabsBlue
        // highlight and shows the matching content.
        tabButtons[PlayerTabs.Profile].GetComponent<Button>().onClick.AddListener(() => { SwitchTab(PlayerTabs.Profile); });
        tabButtons[PlayerTabs.Stats].GetComponent<Button>().onClick.AddListener(() => { SwitchTab(PlayerTabs.Stats); });
        tabButtons[PlayerTabs.Awards].GetComponent<Button>().onClick.AddListener(() => { SwitchTab(PlayerTabs.Awards); });
    }

    void InitActionsMenu()
    {
        int managedClubID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID;

        actionsTabs = transform.Find("BottomPanel/Container/ActionButtons").gameObject;
        playerActions = new Dictionary<PlayerActions, GameObject>();
        playerActions[PlayerActions.ComparePlayer] = actionsTabs.transform.Find("ComparePlayer").gameObject;
        playerActions[PlayerActions.MoveToFirst] = actionsTabs.transform.Find("AddPlayer").gameObject;
        playerActions[PlayerActions.RemovePlayer] = actionsTabs.transform.Find("RemovePlayer").gameObject;

        actionsTabs.transform.Find("ComparePlayer").GetComponentInChildren<Text>().text = Translation.GetText("compare-player");
        actionsTabs.transform.Find("AddPlayer").GetComponentInChildren<Text>().text = Translation.GetText("add-to-team");
        actionsTabs.transform.Find("RemovePlayer").GetComponentInChildren<Text>().text = Translation.GetText("remove-player");

        var comparePlayerBtn = playerActions[PlayerActions.ComparePlayer].GetComponent<Button>();
        // Compare does not open the comparison directly. It first shows the squad-select list
        // filtered to this player's position.
        comparePlayerBtn.onClick.AddListener(() => { InitSelectSquad(); });

        var moveToFirstBtn = playerActions[PlayerActions.MoveToFirst].GetComponent<Button>();
        // Add-to-team starts hidden. The managed-club check further down shows it only for that
        // club's players who are not in the first team.
        moveToFirstBtn.gameObject.SetActive(false);

        // Fixed cutoff date parsed with the invariant culture so the dd/MM/yyyy order does not
        // depend on device locale; it feeds the first test of the remove-button rule below.
        DateTime finishDate = DateTime.ParseExact("11/06/2018", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        var removePlayerBtn = playerActions[PlayerActions.RemovePlayer].GetComponent<Button>();
        // Remove is hidden when the game date has reached the cutoff or the viewed club is not the
        // current user's club. It is also hidden when g_ClubPlayer has a list for clubID that
        // lacks this player. If g_ClubPlayer has no entry for clubID at all, that last test is
        // false and does not hide the button.
        if (InternationalGame.Instance.CurrentDate >= finishDate || clubID != InternationalGame.Instance.GetCurrentUserClubID() || (InternationalGame.Instance.g_ClubPlayer.ContainsKey(clubID) && !InternationalGame.Instance.g_ClubPlayer[clubID].players.Contains(playerID)))
        {
            removePlayerBtn.gameObject.SetActive(false);
        }
        else
        {
            removePlayerBtn.gameObject.SetActive(true);
        }

        // Clearing first keeps exactly one remove handler when this menu is initialised again for
        // another player.
        removePlayerBtn.onClick.RemoveAllListeners();
        playerActions[PlayerActions.RemovePlayer].GetComponent<Button>().onClick.AddListener(() => { 
            // The handler opens the removal confirmation screen for the current playerID, resets
            // the player search and closes the modal that hosts this screen.
            UI.GetInstance().ChangeScreenInternational((int)ScreenNames.PLAYER_REMOVE_CONFIRMATION_BRAZIL, playerID);
            PlayerSearchScreenInt.resetSearch();
            ModalController.Instance().CloseModal();
        });

       // Which handler is attached depends on PlayerToSwap at init time. A value of -1 opens a
       // squad modal to choose whom to swap with. Any other value swaps immediately on click,
       // reading PlayerToSwap again at click time.
       if (PlayerSearchScreenInt.PlayerToSwap == -1)
        {
            moveToFirstBtn.onClick.AddListener(() => { ModalController.Instance().ShowSquadModalToSwapPlayer_Int(InternationalGame.Instance.ManagedClub[0].ClubID, playerID); });
        }
        else
        {
            moveToFirstBtn.onClick.AddListener(() =>
            {
                // The search is reset before SwapPlayer runs. The PlayerToSwap argument on the
                // next line is read only after resetSearch has returned.
                PlayerSearchScreenInt.resetSearch();
                InternationalPlayer.SwapPlayer(playerID, PlayerSearchScreenInt.PlayerToSwap);
                Helpers.ShowToast(Translation.GetText("player-added"));
                UI.GetInstance().ChangeScreenInternational((int)ScreenNames.SQUADSCREEN_INTERNATIONAL);
                ModalController.Instance().CloseAllModals();
            });
        }

        // Applies only when the player's club equals ManagedClub[0]. A non-first-team player then
        // gets add-to-team instead of remove, and this overrides the date and club result above.
        if (InternationalGame.Instance.ManagedClub[0].ClubID == InternationalPlayer.GetClubID(playerID))
        {
            try
            {
                if (!InternationalPlayer.GetStatus(playerID).firstTeam)
                {
                    moveToFirstBtn.gameObject.SetActive(true);
                    removePlayerBtn.gameObject.SetActive(false);
                }
            }
            catch
            {
                // If the status lookup throws, remove is forced visible, even when the cutoff or
                // club checks above had hidden it.
                removePlayerBtn.gameObject.SetActive(true);   
            }
        }    
    }

    /// <summary>
    /// Rebuilds the six boost buttons: their labels, prices, handlers, visibility and interactable
    /// state. It runs at init and again after every successful boost, so the buttons reflect the
    /// new injury, fitness and morale values.
    /// </summary>
    void InitBonusActionsMenu()
    {
        int managedClubID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID;

        bonusTab = tabContent[PlayerTabs.Profile].transform.Find("PlayerBio").gameObject;
        bonusTab.transform.Find("BioPanel/Text").GetComponent<Text>().text = Translation.GetText("player-bio");
        bonusActions = new Dictionary<BonusActions, GameObject>();

        
        // When a GameCanvas/StatsScreen object exists in the scene, the whole BoostPanel under the
        // bio is deactivated, which hides all boost buttons whatever the code below sets on them.
        if(GameObject.Find("GameCanvas/StatsScreen"))
        {
            var playerBio = GameObject.Find("BottomPanel/Container/ProfileContent/PlayerBio").gameObject;
            var playerStatus = GameObject.Find("BottomPanel/Container/ProfileContent/PlayerStatus").gameObject;
            playerBio.transform.Find("BoostPanel").gameObject.SetActive(false);
        }

        bonusActions[BonusActions.HealPlayer] = bonusTab.transform.Find("BoostPanel/HealPlayer").gameObject;
        bonusActions[BonusActions.HealPlayer2] = bonusTab.transform.Find("BoostPanel/HealPlayer2").gameObject;
        bonusActions[BonusActions.BoostMoral] = bonusTab.transform.Find("BoostPanel/BoostMorale").gameObject;
        bonusActions[BonusActions.BoostMoral2] = bonusTab.transform.Find("BoostPanel/BoostMorale2").gameObject;
        bonusActions[BonusActions.BoostFitness] = bonusTab.transform.Find("BoostPanel/BoostFitness").gameObject;
        bonusActions[BonusActions.BoostFitness2] = bonusTab.transform.Find("BoostPanel/BoostFitness2").gameObject;
        // Each pair has a single and a triple variant. The 10% and 30% labels match the +10 and
        // +30 fitness that BoostFitnessCallback adds. The x1 and x3 labels match morale +2 and +6
        // in BoostMoralCallback.
        bonusActions[BonusActions.BoostFitness].transform.Find("Text").GetComponent<Text>().text = Translation.GetText("boost-fitness") + " 10%";
        bonusActions[BonusActions.BoostMoral].transform.Find("Text").GetComponent<Text>().text = Translation.GetText("Boost-Morale-Title") + " x1";
        bonusActions[BonusActions.BoostFitness2].transform.Find("Text").GetComponent<Text>().text = Translation.GetText("boost-fitness") + " 30%";
        bonusActions[BonusActions.BoostMoral2].transform.Find("Text").GetComponent<Text>().text = Translation.GetText("Boost-Morale-Title") + " x3";
        bonusActions[BonusActions.HealPlayer2].transform.Find("Text").GetComponent<Text>().text = Translation.GetText("Heal-Player-Title");

        var healUpBtn = bonusActions[BonusActions.HealPlayer].GetComponent<Button>();
        // Every button is cleared before its handler is added, so the repeated calls after
        // purchases still leave one handler per button.
        healUpBtn.onClick.RemoveAllListeners();
        healUpBtn.onClick.AddListener(() => { HealPlayer(false); });
        // The displayed prices, 50 for single and 125 for triple variants, are separate literals
        // from creditcost in BoostFitness, HealPlayer and BoostMoral, so a price change must touch
        // both places.
        bonusActions[BonusActions.HealPlayer].transform.Find("CreditsText").GetComponent<Text>().text = 50.ToString();


        var healUpBtn2 = bonusActions[BonusActions.HealPlayer2].GetComponent<Button>();
        healUpBtn2.onClick.RemoveAllListeners();
        healUpBtn2.onClick.AddListener(() => { HealPlayer(true); });
        bonusActions[BonusActions.HealPlayer2].transform.Find("CreditsText").GetComponent<Text>().text = 125.ToString();

        var healUpBtn3 = bonusActions[BonusActions.BoostFitness].GetComponent<Button>();
        healUpBtn3.onClick.RemoveAllListeners();
        healUpBtn3.onClick.AddListener(() => { BoostFitness(false); });
        bonusActions[BonusActions.BoostFitness].transform.Find("CreditsText").GetComponent<Text>().text = 50.ToString();


        var healUpBtn4 = bonusActions[BonusActions.BoostFitness2].GetComponent<Button>();
        healUpBtn4.onClick.RemoveAllListeners();
        healUpBtn4.onClick.AddListener(() => { BoostFitness(true); });
        bonusActions[BonusActions.BoostFitness2].transform.Find("CreditsText").GetComponent<Text>().text = 125.ToString();

        var healUpBtn5 = bonusActions[BonusActions.BoostMoral].GetComponent<Button>();
        healUpBtn5.onClick.RemoveAllListeners();
        healUpBtn5.onClick.AddListener(() => { BoostMoral(false); });
        bonusActions[BonusActions.BoostMoral].transform.Find("CreditsText").GetComponent<Text>().text = 50.ToString();


        var healUpBtn6 = bonusActions[BonusActions.BoostMoral2].GetComponent<Button>();
        healUpBtn6.onClick.RemoveAllListeners();
        healUpBtn6.onClick.AddListener(() => { BoostMoral(true); });
        bonusActions[BonusActions.BoostMoral2].transform.Find("CreditsText").GetComponent<Text>().text = 125.ToString();

        // Boosts are offered only for the user's own first-team players. In every other case the
        // else branch hides all six buttons.
        if (ownPlayer && InternationalPlayer.GetStatus(playerID).firstTeam)
        {
            ManagedClubInter clubInfo = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser];
            PlayerStatusInfo currentStatus = clubInfo.PlayerStatus[playerID];
            // The single heal label gains a seven-day suffix when more than 6 whole days remain.
            // For example, a return date 10 days away gives Days 10, so the suffix is shown; 5
            // days away shows the plain title.
            if (InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate) && (InternationalPlayer.getInjuryReturnDate(playerID) - InternationalGame.Instance.CurrentDate).Days > 6)
            {
                var Days7 = Translation.GetText("Heal-Player-Title") + " " + Translation.TemplateReplace(Translation.GetText("number-of-days"), new Dictionary<string, string> { { "number", 7.ToString() } } );
                bonusActions[BonusActions.HealPlayer].transform.Find("Text").GetComponent<Text>().text = Days7;
            }
            else
            {
                bonusActions[BonusActions.HealPlayer].transform.Find("Text").GetComponent<Text>().text = Translation.GetText("Heal-Player-Title");
            }

            // Visibility chain. Not injured, or a return date already in the past, hides both heal
            // buttons. A return date within the next 7 days hides only the triple heal. For
            // example, return in 4 days leaves the single heal only, and return in 12 days shows
            // both.
            if (!InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate))
            {
                bonusActions[BonusActions.HealPlayer].SetActive(false);
                bonusActions[BonusActions.HealPlayer2].SetActive(false);
            }
            else if (InternationalPlayer.getInjuryReturnDate(playerID) < InternationalGame.Instance.CurrentDate)
            {
                bonusActions[BonusActions.HealPlayer].SetActive(false);
                bonusActions[BonusActions.HealPlayer2].SetActive(false);
            }
            else if (InternationalPlayer.getInjuryReturnDate(playerID) <= InternationalGame.Instance.CurrentDate.AddDays(7))
            {
                bonusActions[BonusActions.HealPlayer2].SetActive(false);
            }

            // Fitness exactly 100 disables both fitness buttons. BoostFitnessCallback clamps at
            // 100, so a player boosted past the cap lands on this value.
            if (currentStatus.fitness == 100)
            {
                healUpBtn3.interactable = false;
                healUpBtn4.interactable = false;
            }

            // Morale 9 or more disables both morale buttons. BoostMoralCallback caps morale at 10,
            // so only players at 8 or below can still buy a morale boost.
            if (currentStatus.morale >= 9)
            {
                healUpBtn5.interactable = false;
                healUpBtn6.interactable = false;
            }

        }
        else
        {
            bonusActions[BonusActions.HealPlayer].SetActive(false);
            bonusActions[BonusActions.BoostMoral].SetActive(false);
            bonusActions[BonusActions.BoostFitness].SetActive(false);
            bonusActions[BonusActions.HealPlayer2].SetActive(false);
            bonusActions[BonusActions.BoostMoral2].SetActive(false);
            bonusActions[BonusActions.BoostFitness2].SetActive(false);
        }

    }

    /// <summary>
    /// Creates a fresh SquadListInternational over the SquadSelect content on each call and draws
    /// the current user's managed club. It narrows the list to players in this player's position,
    /// then switches to the SquadSelect tab.
    /// </summary>
    void InitSelectSquad()
    {
        int managedClubID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID;

        squadList = new SquadListInternational(
            tabContent[PlayerTabs.SquadSelect],
            tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/ScrollView/SquadPanel").gameObject,
            21);
        

        // The text is written on the PlayerRow under SquadPanel before DrawSquad runs.
        tabContent[PlayerTabs.SquadSelect].transform.Find("SquadContainer/ScrollView/SquadPanel/PlayerRow/PlayerContent/CompareBtn/Text").GetComponent<Text>().text = Translation.GetText("compare-player");
        squadList.DrawSquad(managedClubID);

        // Passes this player's position and id, so the list offers players who play the same
        // position as the one being viewed.
        squadList.SquadShowPlayersInPos(Player.GetPosition(playerID), playerID);
        
        SwitchTab(PlayerTabs.SquadSelect);
    }

    /// <summary>
    /// Points the screen at a new player and draws it. It needs InitPlayerProfileScreen first,
    /// because DrawProfileContent uses tabContent and bonusTab.
    /// </summary>
    public void ShowPlayer(int id)
    {
        playerID = id;
        // clubID is derived from the player here. The nationality buttons, the form stats, the
        // next-fixture lookup and the suspension check in DrawProfileContent all use it.
        clubID = InternationalPlayer.GetClubID(playerID, DateTime.MinValue);
        int managedClubID = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID;
        DrawPlayerCard(playerID);

        transform.Find("TopPanel/Player Name").GetComponent<Text>().text = Player.GetName(playerID, true);

        DrawProfileContent(playerID);
        // Selecting Profile also draws the attribute grids on desktop, so ShowPlayer alone fills
        // everything the profile view shows.
        SwitchTab(PlayerTabs.Profile);
    }

    /// <summary>
    /// The parameter shadows the playerID field. ComparePlayer repeats these three calls for the
    /// two comparison cards instead of calling this method.
    /// </summary>
    void DrawPlayerCard(int playerID)
    {
        // Draw player card data
        playerCard.GetComponent<PlayerCard>().FillPlayerDetailsInt(playerID);
        playerCard.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(playerID);
        playerCard.GetComponent<PlayerCard>().GetPlayerImage(playerID);
    }

    /// <summary>
    /// Fills the Profile tab: bio values and their localised titles, recent form ratings, position,
    /// injury block and suspension block. ShowPlayer and each successful boost callback call it, so
    /// it must tolerate being run repeatedly on the same objects.
    /// </summary>
    void DrawProfileContent(int playerID)
    {
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Text").GetComponent<Text>().text = CountryData.GetNationality(PlayerData.GetCountryDataID(playerID));
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Flag").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode((PlayerData.GetCountryDataID(playerID))));
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Foot/Text").GetComponent<Text>().text = Helpers.GetPreferredFootString(PlayerData.GetFoot(playerID));
        // Listeners are cleared before adding because this method runs again after each boost. The
        // click opens the club screen for the clubID field as it is at click time.
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Text").GetComponent<Button>().onClick.RemoveAllListeners();
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Text").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(clubID); ModalController.Instance().CloseModal(); });
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Flag").GetComponent<Button>().onClick.RemoveAllListeners();
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Nationality/Flag").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(clubID); ModalController.Instance().CloseModal(); });
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/AgeBox/Value").GetComponent<Text>().text = Player.GetAge(playerID).ToString(); //Age
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/AgeBox/Dob").GetComponent<Text>().text = PlayerData.GetDateOfBirth(playerID).ToString("dd/MM/yyyy");
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Weight/Value").GetComponent<Text>().text = PlayerData.GetWeight(playerID).ToString()+ " " + Translation.GetText("stat-kg");
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Height/Value").GetComponent<Text>().text = PlayerData.GetHeight(playerID).ToString() + " " + Translation.GetText("stat-cm");
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Morale/Value").GetComponent<Text>().text = Player.GetMoraleName(InternationalPlayer.GetMorale(playerID, Game.instance.CurrentDate));
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Morale/Image").GetComponent<Image>().sprite = UI.GetInstance().GetMoralSprite(InternationalPlayer.GetMorale(playerID, Game.instance.CurrentDate));
        tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/Fitness/Value").GetComponent<Text>().text = InternationalPlayer.GetFitness(playerID, InternationalGame.Instance.CurrentDate) + "%";

        bonusTab.transform.Find("Nationality/title").GetComponent<Text>().text = Translation.GetText("nationality");
        bonusTab.transform.Find("Foot/title").GetComponent<Text>().text = Translation.GetText("Squad-Foot");
        bonusTab.transform.Find("AgeBox/title").GetComponent<Text>().text = Translation.GetText("Squad-Age");
        bonusTab.transform.Find("Height/title").GetComponent<Text>().text = Translation.GetText("player-height");
        bonusTab.transform.Find("Weight/title").GetComponent<Text>().text = Translation.GetText("player-weight");
        bonusTab.transform.Find("Fitness/title").GetComponent<Text>().text = Translation.GetText("training-type-fitness");
        bonusTab.transform.Find("Morale/title").GetComponent<Text>().text = Translation.GetText("Squad-Morale");
        bonusTab.transform.Find("FormBox/title").GetComponent<Text>().text = Translation.GetText("Squad-Form");

        tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/StatusPanel/Text").GetComponent<Text>().text = Translation.GetText("player-status");

        //Form
        Dictionary<float, PlayerStats> stats = Player.GetCurrentSeasonStats(playerID, new int[] { clubID }, true);
        // Up to four recent ratings are written into rating1 to rating4. For example, with six
        // ratings in form, i goes 1, 2, 3, 4, reaches 5 after the fourth write and breaks. With
        // two ratings, rating3 and rating4 keep whatever text they had.
        if (stats.Count > 0)
        {
            int i = 1;
            var formBox = tabContent[PlayerTabs.Profile].transform.Find("PlayerBio/FormBox").gameObject;
            foreach (var rating in stats[0].form)
            {
                formBox.transform.Find("rating" + i).GetComponent<Text>().text = rating.ToString();
                i++;
                if (i >= 5)
                    break;
            }
        }

        // Position
        tabContent[PlayerTabs.Profile].transform.Find("Position/Value").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true)); 

        // Injury
        if (InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate))
        {
            DateTime injuryReturnDate = InternationalPlayer.getInjuryReturnDate(playerID);
            TimeSpan injuredNumDays = injuryReturnDate - InternationalGame.Instance.CurrentDate;

            // More than 10 days remaining is shown in weeks rounded up, and otherwise in days
            // rounded up. For example, 15.2 days gives ceil(2.17) = 3 weeks, and 3.5 days gives 4
            // days.
            if (injuredNumDays.TotalDays > 10)
            {
                tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/numberofweeks").GetComponent<Text>().text = Math.Ceiling(injuredNumDays.TotalDays / 7).ToString() + " " + Translation.GetText("weeks");
            }
            else
            {
                var days10 = Translation.TemplateReplace(Translation.GetText("number-of-days"), new Dictionary<string, string> { { "number", Math.Ceiling(injuredNumDays.TotalDays).ToString() } });
                tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/numberofweeks").GetComponent<Text>().text = days10;
            }
            
            tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/returndate").GetComponent<Text>().text = injuryReturnDate.ToString("dd/MM/yyyy");
            tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/InjuryName").GetComponent<Text>().text = InternationalPlayer.getInjuryName(playerID);
        }
        else
        {
            // A fit player gets empty return date and injury name fields and the translated None
            // text in the duration slot.
            tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/returndate").GetComponent<Text>().text = string.Empty;
            tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/InjuryName").GetComponent<Text>().text = string.Empty;
            tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/numberofweeks").GetComponent<Text>().text = Translation.GetText("None");

        }

        // Suspension
        // Get next competition from next fixture
        int competitiontype = -1;
        // Without a next fixture, both the competition type and id stay -1 and are still passed to
        // IsSuspended and getSuspendedNumGames.
        int competitionid = -1;
        NextFixtureInfo nextFixture = InternationalGame.Instance.GetNextFixture(clubID);
        if (nextFixture != null)
        {
            competitiontype = nextFixture.fixture.competitiontype;
            competitionid = nextFixture.fixture.competitionid;
        }
        if (InternationalPlayer.IsSuspended(playerID, clubID, competitiontype, competitionid))
        {
            int NumOfSuspendedGames = InternationalPlayer.getSuspendedNumGames(playerID, clubID, competitiontype, competitionid);
            tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Suspension/Suspension/numberofweeks").GetComponent<Text>().text = NumOfSuspendedGames.ToString() + " " + Translation.GetText("games");
        }
        else
        {
            tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Suspension/Suspension/numberofweeks").GetComponent<Text>().text = Translation.GetText("None");
        }

    }

    /// <summary>
    /// Rebuilds one attribute grid from a template row. It first destroys every child of parent
    /// except index 0, which callers expect to be the template. It then clones the template once
    /// per entry in data and appends each clone under parent.
    /// </summary>
    void drawAttributeRows(GameObject helper, GameObject parent, Dictionary<int, KeyValuePair<string, int>> data)
    {
        {
            int childCount = parent.transform.childCount;

            // childCount is read once before the loop. Destroy takes effect only at the end of the
            // frame, so GetChild indexes stay valid while the loop runs.
            for (int i = 1; i < childCount; i++)
            {
                GameObject go = parent.transform.GetChild(i).gameObject;
                Destroy(go);
            }
        }

        foreach (var item in data.Values)
        {
            GameObject go = GameObject.Instantiate(helper);
            go.transform.SetParent(parent.transform);
            // Scale is copied from the template after SetParent, so clones match the template's
            // size regardless of the parent's scale.
            go.transform.localScale = helper.transform.localScale;
            go.SetActive(true);

            // Positive values are shown as numbers. Anything else shows the hidden-attribute
            // string. DrawAttributesContent already drops zeros, so only negative values reach
            // that branch from there.
            string toDisplay = item.Value > 0 ? item.Value.ToString() : AttributesFunctions.GetHiddenAttributeDisplayString();
            go.transform.Find("Text").GetComponent<Text>().text = item.Key;
            go.transform.Find("Image/Text").GetComponent<Text>().text = toDisplay;
            go.transform.Find("Image").GetComponent<Image>().color = (UnityEngine.Color)Attributes.getAttributeValueColour(item.Value);
        }
    }

    /// <summary>
    /// Builds the technical, physical and mental attribute lists for the player in the display
    /// order the keeper flag selects, then hands each list to drawAttributeRows with that section's
    /// template row. Attributes whose display value is 0 are left out entirely.
    /// </summary>
    void DrawAttributesContent(int playerID)
    {
        PlayerAttributes attrs = Attributes.GetAttributesForDisplay(playerID, null);

        int[] technicalAttrsDisplayOrder = null;
        int[] physicalAttrsDisplayOrder = null;
        int[] mentalAttrsDisplayOrder = null;

        Dictionary<int, KeyValuePair<string, int>> technicalAttrs = new Dictionary<int, KeyValuePair<string, int>>();
        Dictionary<int, KeyValuePair<string, int>> physicalAttrs = new Dictionary<int, KeyValuePair<string, int>>();
        Dictionary<int, KeyValuePair<string, int>> mentalAttrs = new Dictionary<int, KeyValuePair<string, int>>();

        technicalAttrsDisplayOrder = AttributesFunctions.GetTechnicalAttributesDisplayOrder(attrs.isKeeper);
        physicalAttrsDisplayOrder = AttributesFunctions.GetPhysicalAttributesDisplayOrder(attrs.isKeeper);
        mentalAttrsDisplayOrder = AttributesFunctions.GetMentalAttributesDisplayOrder(attrs.isKeeper);

        // Dictionary.Add throws on a repeated key, so each display-order array must list an
        // attribute id at most once.
        foreach (int attrId in technicalAttrsDisplayOrder)
        {
            if (attrs.attrsDisplay[attrId] != 0)
                technicalAttrs.Add(attrId, new KeyValuePair<string, int>(Attributes.attributeIdToFullName(attrId, attrs.isKeeper), attrs.attrsDisplay[attrId]));
        }

        foreach (int attrId in physicalAttrsDisplayOrder)
        {
            if (attrs.attrsDisplay[attrId] != 0)
                physicalAttrs.Add(attrId, new KeyValuePair<string, int>(Attributes.attributeIdToFullName(attrId, attrs.isKeeper), attrs.attrsDisplay[attrId]));
        }

        foreach (int attrId in mentalAttrsDisplayOrder)
        {
            if (attrs.attrsDisplay[attrId] != 0)
                mentalAttrs.Add(attrId, new KeyValuePair<string, int>(Attributes.attributeIdToFullName(attrId, attrs.isKeeper), attrs.attrsDisplay[attrId]));
        }

        // Each section has its own grid path and template child name. The technical template is
        // named Attributepanel and the other two are named Panel.
        var comparePlayerPanelTec = tabContent[PlayerTabs.Awards].transform.Find("Technical/AttributeGrid").gameObject;
        GameObject heltpertec = comparePlayerPanelTec.transform.Find("Attributepanel").gameObject;
        drawAttributeRows(heltpertec, comparePlayerPanelTec, technicalAttrs);

        var comparePlayerPanelmental = tabContent[PlayerTabs.Awards].transform.Find("mental/attributegridmental").gameObject;
        GameObject heltpermental = comparePlayerPanelmental.transform.Find("Panel").gameObject;
        drawAttributeRows(heltpermental, comparePlayerPanelmental, mentalAttrs);

        var comparePlayerPanelphysical = tabContent[PlayerTabs.Awards].transform.Find("physical/attributegridphysical").gameObject;
        GameObject heltperphysical = comparePlayerPanelphysical.transform.Find("Panel").gameObject;
        drawAttributeRows(heltperphysical, comparePlayerPanelphysical, physicalAttrs);

        tabContent[PlayerTabs.Awards].transform.Find("Technical/Panel/title").GetComponent<Text>().text = Translation.GetText("attr-type-technical");
        tabContent[PlayerTabs.Awards].transform.Find("mental/Panel/title").GetComponent<Text>().text = Translation.GetText("attr-type-mental");
        tabContent[PlayerTabs.Awards].transform.Find("physical/Panel/title").GetComponent<Text>().text = Translation.GetText("attr-type-physical");
    }

    /// <summary>
    /// Fills the Stats tab. The summary block reads only the first entry of the player's stats
    /// list. The table below gets one row per entry, drawn from the last entry to the first.
    /// </summary>
    void DrawStatsContent(int playerID)
    {
        List<PlayerStats> statsInternational = InternationalPlayer.GetStats(playerID);
        // With an empty list, every summary value shows the not-applicable text and the red card
        // value and icon are hidden.
        bool hasStats = statsInternational.Count > 0;

        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Assists/Value").GetComponent<Text>().text = hasStats ? statsInternational[0].Ass.ToString() : Translation.GetText("not-applicable");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Goals/Value").GetComponent<Text>().text = hasStats ? statsInternational[0].GS.ToString() : Translation.GetText("not-applicable");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Apps/Value").GetComponent<Text>().text = hasStats ? statsInternational[0].App.ToString() + " (" + statsInternational[0].SubApp.ToString() + ")" : Translation.GetText("not-applicable");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/yellowVal").GetComponent<Text>().text = hasStats ? statsInternational[0].YC.ToString() : Translation.GetText("not-applicable");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/redVal").GetComponent<Text>().text = hasStats ? statsInternational[0].RC.ToString() : Translation.GetText("not-applicable");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/AvgRating/Value").GetComponent<Text>().text = hasStats ? statsInternational[0].AvP.ToString("N2") : Translation.GetText("not-applicable");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/MOTM/Value").GetComponent<Text>().text = hasStats ? statsInternational[0].MoM.ToString() : Translation.GetText("not-applicable");

        if (!hasStats)
        {
            tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/redVal").gameObject.SetActive(false);
            tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/red").gameObject.SetActive(false);
        }
       
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Goals/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-goal");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Assists/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-assist");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Apps/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("appearance");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Cards/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("cards");        
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Goals/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-goal");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/AvgRating/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("Squad-AvgPerformance");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/MOTM/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("playerinfo-manofmatch");
        tabContent[PlayerTabs.Stats].transform.Find("CurrentSeasonsStats/Current Season Overview/Panel/title").GetComponentInChildren<Text>().text = Translation.GetText("current-season-overview");

        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Season").GetComponentInChildren<Text>().text = Translation.GetText("gn-Season");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Club").GetComponentInChildren<Text>().text = Translation.GetText("club");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Comp").GetComponentInChildren<Text>().text = Translation.GetText("player-fee");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/App").GetComponentInChildren<Text>().text = Translation.GetText("Squad-Apps");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/GS").GetComponentInChildren<Text>().text = Translation.GetText("Squad-GoalsScored");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Ass").GetComponentInChildren<Text>().text = Translation.GetText("player-assists");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/MoM").GetComponentInChildren<Text>().text = Translation.GetText("MoM");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Ass").GetComponentInChildren<Text>().text = Translation.GetText("player-assists");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/AvP").GetComponentInChildren<Text>().text = Translation.GetText("Squad-AvgPerformance");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/Ass").GetComponentInChildren<Text>().text = Translation.GetText("player-assists");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/YC").GetComponentInChildren<Text>().text = Translation.GetText("player-yellow-cards");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/RC").GetComponentInChildren<Text>().text = Translation.GetText("player-red-cards");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/OG").GetComponentInChildren<Text>().text = Translation.GetText("player-own-goals");
        tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/PlayerGeneralHeaders/CS").GetComponentInChildren<Text>().text = Translation.GetText("player-clean-sheets");

        var playerStatsPanel = tabContent[PlayerTabs.Stats].transform.Find("StatsContainer/ScrollView/PlayerStatsPanel").gameObject;
        var playerRow = playerStatsPanel.transform.Find("PlayerRow").gameObject;

        {
            int childCount = playerStatsPanel.transform.childCount;

            // Same template-preserving clear as drawAttributeRows: child 0 (PlayerRow) is kept and
            // everything else is destroyed at the end of the frame.
            for (int i = 1; i < childCount; i++)
            {
                GameObject go = playerStatsPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }
        }

        // Rows are added last entry first. For example, with three entries the panel gets Stat2,
        // Stat1 and Stat0 in that order, each named after its list index.
        for (int i = (statsInternational.Count - 1); i >= 0; i--)
        {
            int ClubId = InternationalPlayer.GetClubID(playerID);

            PlayerStats stat = statsInternational[i];
            GameObject go = GameObject.Instantiate(playerRow);
            go.transform.SetParent(playerStatsPanel.transform);
            go.transform.localScale = playerRow.transform.localScale;
            go.SetActive(true);
            go.name = "Stat" + i;

            // Each row names the club stored in its own stats entry, not the player's current
            // club.
            go.transform.Find("PlayerContent/Club").GetComponent<Text>().text = Club.GetName(stat.ClubID);
            go.transform.Find("PlayerContent/App").GetComponent<Text>().text = stat.App.ToString() + " (" + stat.SubApp.ToString() + ")";
            go.transform.Find("PlayerContent/GS").GetComponent<Text>().text = stat.GS.ToString();
            go.transform.Find("PlayerContent/Ass").GetComponent<Text>().text = stat.Ass.ToString();
            go.transform.Find("PlayerContent/MoM").GetComponent<Text>().text = stat.MoM.ToString();
            go.transform.Find("PlayerContent/AvP").GetComponent<Text>().text = stat.AvP.ToString("N2");
            go.transform.Find("PlayerContent/YC").GetComponent<Text>().text = stat.YC.ToString();
            go.transform.Find("PlayerContent/RC").GetComponent<Text>().text = stat.RC.ToString();
            go.transform.Find("PlayerContent/OG").GetComponent<Text>().text = stat.OG.ToString();
            go.transform.Find("PlayerContent/CS").GetComponent<Text>().text = stat.CS.ToString();
        }
    }

    /// <summary>
    /// Activates the chosen tab's content and deactivates the others registered in tabContent. It
    /// updates the nav highlight only for tabs that have buttons, then sets the main card's
    /// visibility and draws the content the chosen tab needs.
    /// </summary>
    public void SwitchTab(PlayerTabs selectedTab)
    {
        foreach (PlayerTabs tab in System.Enum.GetValues(typeof(PlayerTabs)))
        {
            if (selectedTab == tab)
            {
                currentTab = tab;
                if (tab != PlayerTabs.SquadSelect && tab != PlayerTabs.ComparePlayer)
                {
                    playerProfileNavBar.GetComponent<TabsBlue>().SelectTab(tabButtons[tab]);
                }
                // The selected tab is activated without a ContainsKey check, unlike the unselected
                // branch, so selecting a tab that InitNavBar never registered throws here.
                tabContent[tab].SetActive(true);
            }
            else
            {
                if (tabContent.ContainsKey(tab))
                {
                    if (tab != PlayerTabs.SquadSelect && tab != PlayerTabs.ComparePlayer)
                    {
                        playerProfileNavBar.GetComponent<TabsBlue>().UnselectTab(tabButtons[tab]);
                    }
                   
                    tabContent[tab].SetActive(false);
                }
            }
        }
        // The card is shown by default, which is what SquadSelect gets since it has no case below.
        playerCard.SetActive(true);
        switch (selectedTab)
        {
            case PlayerTabs.ComparePlayer:
                playerCard.SetActive(false);
                break;
            case PlayerTabs.Profile:
                playerCard.SetActive(true);
                // On desktop the Profile view also re-enables the Awards content that the loop
                // just hid and fills it, so profile and attributes appear together.
                if (Game.isDesktop)
                {
                    tabContent[PlayerTabs.Awards].gameObject.SetActive(true);
                    DrawAttributesContent(playerID);
                }
                break;
            case PlayerTabs.Stats:

                // The card stays beside the stats table on desktop and is hidden elsewhere.
                if (Game.isDesktop)
                {
                    playerCard.SetActive(true);
                }
                else
                {
                    playerCard.SetActive(false);
                }
                DrawStatsContent(playerID);
                break;
            case PlayerTabs.Awards:
                playerCard.SetActive(false);
                DrawAttributesContent(playerID);
                break;
        }
    }

    /// <summary>
    /// With no argument the action buttons toggle their current active state; with true or false
    /// they are forced to that state.
    /// </summary>
    public void ToggleActionsTabs(bool? show = null)
    {
        bool toShow = show == null ? !actionsTabs.activeSelf : (bool)show;

        actionsTabs.SetActive(toShow);
    }

    /// <summary>
    /// Buys a fitness boost: triple costs 125 credits, single costs 50. The local balance is
    /// checked first and the server sync request is posted. No fitness changes here;
    /// BoostFitnessCallback applies it when the response arrives.
    /// </summary>
    void BoostFitness(bool useTripleBoost )
    {
        
        // Returns before any state changes when spending is blocked, so isTripleBoost keeps its
        // previous value.
        if (InternationalGame.Instance.BlockCreditsSpending()) return;
        this.isTripleBoost = useTripleBoost;
        string productname = string.Empty;
        int creditcost = 0;
        if (isTripleBoost == true)
        {
            productname = "boostfitnessint2";
            creditcost = 125;
        }
        else
        {
            productname = "boostfitnessint";
            creditcost = 50;
        }

        if (Game.instance.SMCredits >= creditcost)
        {
            UI.GetInstance().ShowGenericLoading();
            AjaxRequest request = new AjaxRequest();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("action", "sync");
            parameters.Add("productname", productname);
            parameters.Add("credits", creditcost.ToString());
            parameters.Add("clubdataid", InternationalGame.Instance.ManagedClub[0].ClubID.ToString());
            request.Post(parameters, BoostFitnessCallback);
            // The purchase is recorded right after posting, before the server has answered, so it
            // is recorded even if the callback later reports failure.
            InternationalGame.Instance.RecordCreditsPurchase(productname, creditcost.ToString());
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }

    }
    /// <summary>
    /// Handles the server reply for a fitness boost. On success it stores the balance the server
    /// returned, adds 10 or 30 fitness capped at 100, replays the particle effect and redraws the
    /// profile. It then rebuilds the bonus menu so the buttons disable at 100, redraws the squad
    /// screen if one exists and saves.
    /// </summary>
    void BoostFitnessCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoadingInt();
        JSONNode data = JSON.Parse(response.text);
        // Any reply without success true is treated as a shortage of credits and opens the shop
        // prompt.
        bool success = data["success"].AsBool;
        if (success)
        {
            int credits = data["balance"].AsInt;
            Game.instance.SaveSMCreditValue(credits);
            UI.GetInstance().UpdateTopBarInt();
            ManagedClubInter managedClub = InternationalGame.GetCurrentUserClub(InternationalGame.Instance.g_currUser);
            if (isTripleBoost == true)
            {
                managedClub.PlayerStatus[playerID].fitness += 30;
            }
            else
            {
                managedClub.PlayerStatus[playerID].fitness += 10;
            }
            // Clamp after adding. For example, 85 + 30 = 115 is stored as 100.
            if (managedClub.PlayerStatus[playerID].fitness > 100)
            {
                managedClub.PlayerStatus[playerID].fitness = 100;
            }

            bonusActions[BonusActions.BoostFitness].transform.Find("FitnessParticles").GetComponent<ParticleSystem>().Play();
            DrawProfileContent(playerID);
            InitBonusActionsMenu();
            if (UI.GetInstance().squadScreenInt)
            {
                UI.GetInstance().squadScreenInt.DrawSquadInternational(clubID);
            }
            SaveInt.SaveData(true);
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }

    /// <summary>
    /// Buys a heal on the same pattern as BoostFitness: guard, 50 or 125 credits, local balance
    /// check, posted sync request and an immediate purchase record. The injury end dates change
    /// only in HealPlayerCallback.
    /// </summary>
    void HealPlayer(bool useTripleBoost)
    {
        
        if (InternationalGame.Instance.BlockCreditsSpending()) return;
        this.isTripleBoost = useTripleBoost;
        string productname = string.Empty;
        int creditcost = 0;
        if (isTripleBoost == true)
        {
            productname = "healplayerint2";
            creditcost = 125;
        }
        else
        {
            productname = "healplayerint";
            creditcost = 50;
        }
        if (Game.instance.SMCredits >= creditcost)
        {
            UI.GetInstance().ShowGenericLoading();
            AjaxRequest request = new AjaxRequest();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("action", "sync");
            parameters.Add("productname", productname);
            parameters.Add("credits", creditcost.ToString());
            parameters.Add("clubdataid", InternationalGame.Instance.ManagedClub[0].ClubID.ToString());
            request.Post(parameters, HealPlayerCallback);
            InternationalGame.Instance.RecordCreditsPurchase(productname, creditcost.ToString());
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }

    

    /// <summary>
    /// Handles the heal reply. On success the returned balance is stored. If the player is still
    /// injured on the current date, each of their injury records is shortened, then the profile,
    /// bonus menu, top bar and squad screen are redrawn and the game is saved. If the player is no
    /// longer injured, only the balance is stored.
    /// </summary>
    void HealPlayerCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoadingInt();
        JSONNode data = JSON.Parse(response.text);
        bool success = data["success"].AsBool;
        if (success)
        {
            int credits = data["balance"].AsInt;
            Game.instance.SaveSMCreditValue(credits);
            if (InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate))
            {

                // Walks InjuryEnd by index and reads InjuryStart with the same index, so both
                // lists for the player must be the same length.
                int injuriesNumber = InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID].Count();
                for (int i = 0; i < injuriesNumber; i++)
                {
                    TimeSpan numDays = (InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID][i] - InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID][i]);
                    int numberOfDays = (int)numDays.Days;
                    // A single heal moves the end to today plus the injury's total length minus 7
                    // days, measured from start to end. For example, a 20-day injury begun 5 days
                    // ago and due in 15 days becomes due in 13. A triple heal uses 0 and ends it
                    // today.
                    int DaysToHeal = (numberOfDays > 7) ? numberOfDays - 7 : 0;
                    if (isTripleBoost == true)
                    {
                        DaysToHeal = 0;
                    }
                    // An end date is only ever moved earlier. For example, a 20-day injury that
                    // began 18 days ago and is due in 2 days keeps its date, because today plus 13
                    // would be later.
                    if (InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID][i] > InternationalGame.Instance.CurrentDate.AddDays(DaysToHeal))
                    {
                        InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID][i] = InternationalGame.Instance.CurrentDate.AddDays(DaysToHeal);
                    }

                }

                tabContent[PlayerTabs.Profile].transform.Find("PlayerStatus/Injury/Injury/HealParticles").GetComponent<ParticleSystem>().Play();
                DrawProfileContent(playerID);
                InitBonusActionsMenu();
                UI.GetInstance().UpdateTopBarInt();
                if (UI.GetInstance().squadScreenInt)
                {
                    UI.GetInstance().squadScreenInt.DrawSquadInternational(clubID);
                }
                SaveInt.SaveData(true);
            }

        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }


    /// <summary>
    /// Opens a confirm modal that uses the not-enough-credits text as both its title and body.
    /// Confirming closes that modal and opens the international credit shop.
    /// </summary>
    void ShowNotEnoughCreditsModal()
    {
        ModalController.Instance().ShowConfirmModal(Translation.GetText("not-enough-credits"), Translation.GetText("not-enough-credits"), () =>
        {
            ModalController.Instance().CloseModal();
            ModalController.Instance().ShowInternationalCreditShopModal();
        }, Translation.GetText("go-to-shop"));
    }

    /// <summary>
    /// Buys a morale boost on the same pattern as BoostFitness, at 50 credits single or 125 triple.
    /// BoostMoralCallback applies the morale change.
    /// </summary>
    void BoostMoral(bool useTripleBoost)
    {
        
        if (InternationalGame.Instance.BlockCreditsSpending()) return;
        this.isTripleBoost = useTripleBoost;
        string productname = string.Empty;
        int creditcost = 0;
        if (isTripleBoost == true)
        {
            productname = "boostmoraleint2";
            creditcost = 125;
        }
        else
        {
            productname = "boostmoraleint";
            creditcost = 50;
        }

        if (Game.instance.SMCredits >= creditcost)
        {
            UI.GetInstance().ShowGenericLoadingInt();
            AjaxRequest request = new AjaxRequest();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("action", "sync");
            parameters.Add("productname", productname);
            parameters.Add("credits", creditcost.ToString());
            parameters.Add("clubdataid", InternationalGame.Instance.ManagedClub[0].ClubID.ToString());
            request.Post(parameters, BoostMoralCallback);
            InternationalGame.Instance.RecordCreditsPurchase(productname, creditcost.ToString());
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }

    /// <summary>
    /// Handles the morale reply. On success it stores the server balance, adds 2 or 6 morale capped
    /// at 10 and replays the particles. It redraws the profile and bonus menu (so the buttons
    /// disable at 9 or more), redraws the squad screen if present and saves.
    /// </summary>
    void BoostMoralCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoading();
        JSONNode data = JSON.Parse(response.text);
        bool success = data["success"].AsBool;
        if (success)
        {
            int credits = data["balance"].AsInt;
            Game.instance.SaveSMCreditValue(credits);
            UI.GetInstance().UpdateTopBarInt();
            ManagedClubInter managedClub = InternationalGame.GetCurrentUserClub(InternationalGame.Instance.g_currUser);
            if (isTripleBoost == true)
            {
                managedClub.PlayerStatus[playerID].morale += 6;
            }
            else
            {
                managedClub.PlayerStatus[playerID].morale += 2;
            }
            // Clamp after adding. For example, morale 7 + 6 = 13 is stored as 10, and 8 + 2 = 10
            // stays.
            if (managedClub.PlayerStatus[playerID].morale > 10)
            {
                managedClub.PlayerStatus[playerID].morale = 10;
            }

            bonusActions[BonusActions.BoostMoral].transform.Find("MoraleParticles").GetComponent<ParticleSystem>().Play();
            DrawProfileContent(playerID);
            InitBonusActionsMenu();
            if (UI.GetInstance().squadScreenInt)
            {
                UI.GetInstance().squadScreenInt.DrawSquadInternational(clubID);
            }
            SaveInt.SaveData(true);
        }
        else
        {
            ShowNotEnoughCreditsModal();
        }
    }

    /// <summary>
    /// Shows the compare tab first, which also hides the main card, then fills two cards. The first
    /// card shows the current playerID and the second shows player2. The bar chart is drawn last.
    /// </summary>
    public void ComparePlayer(int player2)
    {
        // The card lookups below search under the ComparePlayer content, so the tab switch comes
        // first to activate it.
        SwitchTab(PlayerTabs.ComparePlayer);
        string player1CardName = Game.instance.IsChinaBuild ? "Player1China" : "Player1";
        string player2CardName = Game.instance.IsChinaBuild ? "Player2China" : "Player2";
        GameObject p1Card = tabContent[PlayerTabs.ComparePlayer].transform.Find(player1CardName).gameObject;
        GameObject p2Card = tabContent[PlayerTabs.ComparePlayer].transform.Find(player2CardName).gameObject;

        p1Card.SetActive(true);
        p2Card.SetActive(true);

        p1Card.GetComponent<PlayerCard>().InitAttributesPanel();
        p2Card.GetComponent<PlayerCard>().InitAttributesPanel();       

        p1Card.GetComponent<PlayerCard>().FillPlayerDetailsInt(playerID);
        p1Card.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(playerID);
        p1Card.GetComponent<PlayerCard>().GetPlayerImage(playerID);

        p2Card.GetComponent<PlayerCard>().FillPlayerDetailsInt(player2);
        p2Card.GetComponent<PlayerCard>().DrawPlayerMiniAttributes(player2);
        p2Card.GetComponent<PlayerCard>().GetPlayerImage(player2);

        DrawStatBars(playerID, player2);
    }

    /// <summary>
    /// Fills the comparison rows from each player's groupedAttrs. Titles follow player 1's keeper
    /// flag, and rows 6 and 7 are hidden if either player is a keeper. A row is hidden when either
    /// player has -1 at that index.
    /// </summary>
    void DrawStatBars(int playerID1, int playerID2)
    {
        GameObject statBars = tabContent[PlayerTabs.ComparePlayer];

        PlayerAttributes player1 = Attributes.GetAttributesForDisplay(playerID1, null);
        PlayerAttributes player2 = Attributes.GetAttributesForDisplay(playerID2, null);

        SetupStatTitles(player1.isKeeper);

        if (player1.isKeeper || player2.isKeeper)
        {
            statBars.transform.Find("ComparisonContent/Stat" + 6).gameObject.SetActive(false);
            statBars.transform.Find("ComparisonContent/Stat" + 7).gameObject.SetActive(false);
        }

        for (int i = 0; i < player1.groupedAttrs.Length; i++)
        {
            if (player1.groupedAttrs[i] == -1 || player2.groupedAttrs[i] == -1)
            {
                statBars.transform.Find("ComparisonContent/Stat" + i).gameObject.SetActive(false);
            }
            else
            {
                if (statBars.transform.Find("ComparisonContent/Stat" + i + "/StatBars") != null)
                {
                    // When either player is a keeper, the last index of player 1's array is
                    // skipped rather than drawn.
                    if ((player1.isKeeper || player2.isKeeper) && i == (player1.groupedAttrs.Length - 1))
                        continue;

                    updateStatsBarWidth(statBars.transform.Find("ComparisonContent/Stat" + i + "/StatBars").gameObject, player1.groupedAttrs[i + 1], player2.groupedAttrs[i + 1]);

                    statBars.transform.Find("ComparisonContent/Stat" + i + "/P1StatVal").GetComponent<Text>().text = player1.groupedAttrs[i + 1].ToString();
                    statBars.transform.Find("ComparisonContent/Stat" + i + "/P2StatVal").GetComponent<Text>().text = player2.groupedAttrs[i + 1].ToString();
                }
            }
        }
    }

    /// <summary>
    /// Rows 0 and 1 always get the defending and attacking titles. Rows 2 to 5 get keeper or
    /// outfield titles, and rows 6 and 7 are titled only for outfield players; DrawStatBars hides
    /// them when either player is a keeper.
    /// </summary>
    void SetupStatTitles(bool isKeeper)
    {
        GameObject statBars = tabContent[PlayerTabs.ComparePlayer];

        statBars.transform.Find("ComparisonContent/Stat" + 0 + "/StatName").GetComponent<Text>().text = Translation.GetText("defending"); //defending
        statBars.transform.Find("ComparisonContent/Stat" + 1 + "/StatName").GetComponent<Text>().text = Translation.GetText("attacking"); //Attacking


        if (isKeeper)
        {
            statBars.transform.Find("ComparisonContent/Stat" + 2 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-shotStopping"); // shot stopping
            statBars.transform.Find("ComparisonContent/Stat" + 3 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-passing"); //passing
            statBars.transform.Find("ComparisonContent/Stat" + 4 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-oneOnOnes"); //1v1
            statBars.transform.Find("ComparisonContent/Stat" + 5 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-aerialAbility"); //aerial ability
        }
        else
        {
            statBars.transform.Find("ComparisonContent/Stat" + 2 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-tackling"); //tackling
            statBars.transform.Find("ComparisonContent/Stat" + 3 + "/StatName").GetComponent<Text>().text = Translation.GetText("shooting"); //shooting
            statBars.transform.Find("ComparisonContent/Stat" + 4 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-passing"); //passing
            statBars.transform.Find("ComparisonContent/Stat" + 5 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-dribbling"); //dribbling
            statBars.transform.Find("ComparisonContent/Stat" + 6 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-strength"); //physical
            statBars.transform.Find("ComparisonContent/Stat" + 7 + "/StatName").GetComponent<Text>().text = Translation.GetText("attr-pace"); //physical
        }
    }

    /// <summary>
    /// Maps the relative gap between two values to a fraction around 0.5, where equal values give
    /// 0.5. For example, 80 against 60 gives percentage 25 and diff 0.125, so the result is 0.375.
    /// 60 against 80 gives about -33.3, so the result is about 0.667. A num1 of 0 divides by zero.
    /// </summary>
    float GetPercentageDiff(float num1, float num2)
    {
        float percentage = ((num1 - num2) / num1 * 100);
        float diff = Math.Abs(percentage / 100) * 0.5f;

        if (percentage < 0)
        {
            diff = 0.5f + diff;
        }
        else
        {
            diff = 0.5f - diff;
        }

        return diff;
    }

    /// <summary>
    /// Splits the bar's full width between the two players in proportion to their values, minus 5
    /// units each. For example, width 300 with 60 and 40 gives 300 × 0.6 − 5 = 175 and 300 × 0.4 −
    /// 5 = 115.
    /// </summary>
    void updateStatsBarWidth(GameObject statBar, float player1Val, float player2Val)
    {
        RectTransform player1Bar = statBar.transform.Find("Player1").GetComponent<RectTransform>();
        RectTransform player2Bar = statBar.transform.Find("Player2").GetComponent<RectTransform>();

        float targetWidth = statBar.GetComponent<RectTransform>().rect.width;

        // If either value is 0, both bars keep whatever size they already had.
        if (player1Val != 0 && player2Val != 0)
        {
            player1Bar.sizeDelta = new Vector2(targetWidth * (player1Val / (player1Val + player2Val)) - 5, player1Bar.sizeDelta.y);
            player2Bar.sizeDelta = new Vector2(targetWidth * (player2Val / (player1Val + player2Val)) - 5, player2Bar.sizeDelta.y);
        }
    }

    /// <summary>
    /// Only the first three values have nav bar buttons; SquadSelect and ComparePlayer are
    /// content-only views.
    /// </summary>
    public enum PlayerTabs
    {
        Profile,
        Stats,
        Awards,
        SquadSelect,
        ComparePlayer
    }


    public enum PlayerActions
    {
        ComparePlayer,
        MoveToFirst,
        RemovePlayer
    }

    /// <summary>
    /// Each base value is the single variant costing 50 credits. The value ending in 2 is the
    /// triple variant costing 125.
    /// </summary>
    public enum BonusActions
    {
        HealPlayer,
        HealPlayer2,
        BoostMoral,
        BoostMoral2,
        BoostFitness,
        BoostFitness2,
    }
}
