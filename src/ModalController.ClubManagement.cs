/*
 * Builds and shows club-management modals: a squad-value range picker, a transfer-status filter,
 * manager trait, match report, inbox message, league select, scout assignment, manager level-up,
 * facility upgrade and training drill. Most methods load a prefab with Resources.Load, often
 * choosing a variant by Game.isDesktop and sometimes Game.isInternational, then pass it to
 * DisplayModal with a translated title. They then find children by fixed hierarchy paths to fill
 * text and sprites and to wire buttons. The two search filters send the chosen values to
 * ClubSearchScreen's static setters and close the modal. RefreshFacilityUpgradeModal is shared:
 * ShowFacilityUpgradeModal calls it with the new modal, and it can be called later with only an id
 * to redraw the open one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ModalController : MonoBehaviour
{
    /// <summary>
    /// Shows two sliders for a squad-value range whose values are in thousands. Labels and the
    /// search multiply by 1000, so minVal 500 shows GetValueText(500000) and confirming sends
    /// 500000.
    /// </summary>
    public void ShowPlayerValueModal(int minVal, int maxVal)
    {
        GameObject playerValueModal = null;

        // Picks one of four prefab variants, first by the international flag and then by the
        // desktop flag. Each string must match a prefab path under a Resources folder, or Load
        // returns null.
        if (Game.isInternational)
        {
            if (Game.isDesktop == false)
            {
                playerValueModal = Resources.Load<GameObject>("Modals/PlayerValueModal_Int");
            }
            else
            {
                playerValueModal = Resources.Load<GameObject>("Modals/PlayerValueModal_Desktop_Int");
            }
        }
        else
        {
            if (Game.isDesktop == true)
            {
                playerValueModal = Resources.Load<GameObject>("PlayerValueModal_Desktop");
            }
            else
            {
                playerValueModal = Resources.Load<GameObject>("Modals/PlayerValueModal");
            }
        }

        GameObject modal = DisplayModal(playerValueModal, Translation.GetText("Squad-Value"));
        // When DisplayModal yields no instance, nothing below is wired.
        if (modal == null) return;
        Button confirmBtn = modal.transform.Find("BottomPanel/Content/ConfirmBtn").GetComponent<Button>();
        Slider minSlider = modal.transform.Find("BottomPanel/Content/MinValueSlider").GetComponent<Slider>();
        Slider maxSlider = modal.transform.Find("BottomPanel/Content/MaxValueSlider").GetComponent<Slider>();
        Text minText = modal.transform.Find("BottomPanel/Content/MinValueText").GetComponent<Text>();
        Text maxText = modal.transform.Find("BottomPanel/Content/MaxValueText").GetComponent<Text>();

        modal.transform.Find("BottomPanel/Content/MaxValueTitle").GetComponent<Text>().text = Translation.GetText("max") + " " + Translation.GetText("Squad-Value");
        modal.transform.Find("BottomPanel/Content/MinValueTitle").GetComponent<Text>().text = Translation.GetText("min") + " " + Translation.GetText("Squad-Value");

        confirmBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("confirm");
        // These assignments come before the listeners are added, so they do not trigger the
        // min/max coupling below; that is why the labels are set by hand just after. A Unity
        // Slider also clamps the value to its own minValue..maxValue range.
        minSlider.value = (float)minVal;
        maxSlider.value = (float)maxVal;

        minText.text = Helpers.GetValueText(minSlider.value * 1000, true);
        maxText.text = Helpers.GetValueText(maxSlider.value * 1000, true);

        FinanceScreen fs = new FinanceScreen();

        // Keeps min at or below max: with max at 200, dragging min to 300 sets max to 300. That
        // assignment fires the max listener, which refreshes maxText; its own check is then false
        // because the values are equal, so the two listeners do not loop.
        minSlider.onValueChanged.AddListener((a) =>
        {
            if (minSlider.value > maxSlider.value)
            {
                maxSlider.value = minSlider.value;
            }

            // At exactly 99999 the label gets a trailing plus; every other value is shown as the
            // plain formatted amount.
            minText.text = minSlider.value == 99999 ? Helpers.GetValueText(minSlider.value * 1000, true) + "+" : Helpers.GetValueText(minSlider.value * 1000, true);
        });

        maxSlider.onValueChanged.AddListener((a) =>
        {
            if (maxSlider.value < minSlider.value)
            {
                minSlider.value = maxSlider.value;
            }

            maxText.text = maxSlider.value == 99999 ? Helpers.GetValueText(maxSlider.value * 1000, true) + "+" : Helpers.GetValueText(maxSlider.value * 1000, true);
        });

        confirmBtn.onClick.AddListener(() =>
        {
            // The int cast truncates before the multiply, so a slider value of 12.7 is sent as
            // 12000. The largest label value, 99999, becomes 99,999,000, which fits in an int.
            ClubSearchScreen.SetValueToSearch((int)(minSlider.value) * 1000, (int)(maxSlider.value) * 1000);
            CloseModal();
        });
    }

    /// <summary>
    /// Offers five transfer-status choices. Each button sends one PlayerTransferStatus value to the
    /// club search and closes the modal.
    /// </summary>
    public void ShowTransferStatusModal()
    {
        GameObject transferStatusModal = null;

        if (Game.isDesktop)
        {
            transferStatusModal = Resources.Load<GameObject>("TransferStatusModal_Desktop");
        }
        else
        {
            transferStatusModal = Resources.Load<GameObject>("Modals/TransferStatusModal");
        }
        GameObject modal = DisplayModal(transferStatusModal, Translation.GetText("transfer-status"));
        if (modal == null) return;

        modal.transform.Find("BottomPanel/ScrollView/Content/Any/Text").GetComponent<Text>().text = Translation.GetText("any");
        modal.transform.Find("BottomPanel/ScrollView/Content/NotListed/Text").GetComponent<Text>().text = Translation.GetText("not-listed");
        modal.transform.Find("BottomPanel/ScrollView/Content/TransferListed/Text").GetComponent<Text>().text = Translation.GetText("transfer-listed");
        modal.transform.Find("BottomPanel/ScrollView/Content/LoanListed/Text").GetComponent<Text>().text = Translation.GetText("loan-listed");
        modal.transform.Find("BottomPanel/ScrollView/Content/FreeAgent/Text").GetComponent<Text>().text = Translation.GetText("free-agent");

        Button any = modal.transform.Find("BottomPanel/ScrollView/Content/Any").GetComponent<Button>();
        Button notListed = modal.transform.Find("BottomPanel/ScrollView/Content/NotListed").GetComponent<Button>();
        Button transferListed = modal.transform.Find("BottomPanel/ScrollView/Content/TransferListed").GetComponent<Button>();
        Button loanListed = modal.transform.Find("BottomPanel/ScrollView/Content/LoanListed").GetComponent<Button>();
        Button freeAgent = modal.transform.Find("BottomPanel/ScrollView/Content/FreeAgent").GetComponent<Button>();

        // Clears runtime (non-persistent) listeners so each button ends up with exactly the one
        // handler added below. Inspector-set persistent listeners are not removed by this call.
        any.onClick.RemoveAllListeners();
        notListed.onClick.RemoveAllListeners();
        transferListed.onClick.RemoveAllListeners();
        loanListed.onClick.RemoveAllListeners();
        freeAgent.onClick.RemoveAllListeners();

        any.onClick.AddListener(() =>
        {
            // "Any" maps to PlayerTransferStatus.None, sent as its integer value like the other
            // choices.
            ClubSearchScreen.SetTransferStatusToSearch((int)PlayerTransferStatus.None);
            CloseModal();
        });

        notListed.onClick.AddListener(() =>
        {
            ClubSearchScreen.SetTransferStatusToSearch((int)PlayerTransferStatus.NotListed);
            CloseModal();
        });

        transferListed.onClick.AddListener(() =>
        {
            ClubSearchScreen.SetTransferStatusToSearch((int)PlayerTransferStatus.TransferListed);
            CloseModal();
        });

        loanListed.onClick.AddListener(() =>
        {
            ClubSearchScreen.SetTransferStatusToSearch((int)PlayerTransferStatus.LoanListed);
            CloseModal();
        });

        freeAgent.onClick.AddListener(() =>
        {
            ClubSearchScreen.SetTransferStatusToSearch((int)PlayerTransferStatus.Free);
            CloseModal();
        });
    }

    /// <summary>
    /// Shows the name and description for the given trait id, both looked up through
    /// ManagerTraitData.
    /// </summary>
    public void showManagerTraitModal(int selectedTrait)
    {
        GameObject traitModal = Resources.Load<GameObject>("Modals/ManagerTraitModal");
        GameObject modal = DisplayModal(traitModal, Translation.GetText("manager-traits"));
        if (modal == null) return;

        GameObject traitName = modal.transform.Find("BottomPanel/TraitName").gameObject;
        GameObject traitImage = modal.transform.Find("BottomPanel/TraitImage").gameObject;
        GameObject traitDesc = modal.transform.Find("BottomPanel/TraitDesc").gameObject;
        GameObject traitBenefit = modal.transform.Find("BottomPanel/TraitBenefit").gameObject;

        traitName.GetComponent<Text>().text = ManagerTraitData.getName(selectedTrait);
        traitDesc.GetComponent<Text>().text = ManagerTraitData.getDescription(selectedTrait);
    }

    /// <summary>
    /// Picks the mobile or desktop prefab, then uses the MatchReportScreen component on the modal
    /// root. InitMatchReportScreen runs before the fixture from the options is drawn.
    /// </summary>
    public void ShowMatchReportModal(MatchReportScreenStackOpts matchReportOpts)
    {
        GameObject matchReportModal = null;

        if (Game.isDesktop == false)
        {
            matchReportModal = Resources.Load<GameObject>("Modals/MatchReportModal");
        }
        else
        {
            matchReportModal = Resources.Load<GameObject>("MatchReportModal_Desktop");
        }
        GameObject modal = DisplayModal(matchReportModal, Translation.GetText("MatchReport"));
        if (modal == null) return;

        MatchReportScreen screen = modal.GetComponent<MatchReportScreen>();
        screen.InitMatchReportScreen();
        screen.DrawMatchReport(matchReportOpts.fixture);
    }

    /// <summary>
    /// Returns the modal so the caller can fill in the message; it can be null if DisplayModal
    /// fails. The title is the literal "Message" in every branch.
    /// </summary>
    public GameObject showInboxMessageModal()
    {
        if (Game.isInternational == true)
        {
            GameObject inboxMessageModal_Int = Resources.Load<GameObject>("Modals/InboxMessageModal_Int");
            GameObject modal = DisplayModal(inboxMessageModal_Int, "Message");

            // On international desktop builds the modal is inset from its anchors. offsetMin (600,
            // 300) and offsetMax (-600, -300) pull the left and right edges in by 600 and the
            // bottom and top edges in by 300.
            if (Game.isDesktop == true && modal != null)
            {
                RectTransform transformRect = modal.GetComponent<RectTransform>();
                transformRect.offsetMax = new Vector2(-600, -300);
                transformRect.offsetMin = new Vector2(600, 300);
            }

            return modal;
        }

        if (Game.isDesktop == true)
        {
            GameObject inboxMessageModal_desktop = Resources.Load<GameObject>("InboxMessageModal_Desktop");
            return DisplayModal(inboxMessageModal_desktop, "Message");
        }

        GameObject inboxMessageModal = Resources.Load<GameObject>("Modals/InboxMessageModal");
        return DisplayModal(inboxMessageModal, "Message");
    }

    /// <summary>
    /// For each chosen country, clones the ChosenCountry template and sets its flag and name.
    /// Inside each clone it adds one cloned LeagueBtn per season league whose AssocID equals that
    /// country, so the work is countries times leagues.
    /// </summary>
    public void showLeagueSelectModal()
    {
        GameObject leagueSelectModal = Resources.Load<GameObject>("Modals/LeagueSelectModal");
        GameObject modal = DisplayModal(leagueSelectModal, Translation.GetText("league-select"));
        if (modal == null) return;

        GameObject container = modal.transform.Find("BottomPanel/ScrollView/Container").gameObject;
        GameObject chosenCountry = container.transform.Find("ChosenCountry").gameObject;
        List<int> chosenCountries = Game.instance.ChosenCountries;
        List<League> leagues = Game.instance.g_season.Leagues;
        foreach (int chosenCountry2 in chosenCountries)
        {
            GameObject country = UnityEngine.Object.Instantiate(chosenCountry);
            country.transform.SetParent(container.transform);
            // SetParent with its default arguments keeps world scale, which can change the local
            // scale. Copying the template's localScale undoes that; the league buttons do the
            // same.
            country.transform.localScale = chosenCountry.transform.localScale;
            country.SetActive(true);
            country.transform.Find("CountryDetails/Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(chosenCountry2));
            country.transform.Find("CountryDetails/Text").GetComponent<UnityEngine.UI.Text>().text = CountryData.GetName(chosenCountry2);
            GameObject leagueBtnTemplate = country.transform.Find("Leagues/LeagueBtn").gameObject;
            for (int j = 0; j < leagues.Count; j++)
            {
                League league = leagues[j];
                string imageName = Game.instance.g_LeagueData[league.LeagueDataID].PhotoFilename;
                if (chosenCountry2 == leagues[j].AssocID)
                {
                    GameObject leagueBtn = UnityEngine.Object.Instantiate(leagueBtnTemplate);
                    leagueBtn.transform.SetParent(country.transform.Find("Leagues"));
                    leagueBtn.transform.localScale = leagueBtnTemplate.transform.localScale;
                    leagueBtn.SetActive(true);
                    leagueBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = LeagueData.GetName(league.LeagueDataID);
                    // A league with an empty PhotoFilename gets the default badge. Otherwise a
                    // coroutine on this controller loads the badge, using the shared league image
                    // cache and its cache key.
                    if (imageName.Length == 0)
                    {
                        Game.instance.LoadDefaultImage("https://images.example/images/logos/leagues/", leagueBtn.transform.Find("LeagueBadge").GetComponent<UnityEngine.UI.Image>());
                    }
                    else
                    {
                        StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(imageName), imageName, leagueBtn.transform.Find("LeagueBadge").GetComponent<UnityEngine.UI.Image>(), Game.instance.cachedLeagueImages, "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));
                    }
                    // league is declared inside the loop body, so each button's closure keeps its
                    // own league rather than the last one. The click redraws the league tables for
                    // that league, moves the competition menu to its country, and closes the
                    // modal.
                    leagueBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().leagueTablesScreen.drawLeagueTablesScreen(league.LeagueDataID);
                        UI.GetInstance().ChangeCompMenuToMatchCountry(league.AssocID, league.LeagueDataID);
                        CloseModal();
                    });
                }
            }
        }
    }

    /// <summary>
    /// Only picks and shows the desktop or mobile prefab; the caller receives the instance, or
    /// null, to populate.
    /// </summary>
    public GameObject ShowAssignScoutModal()
    {
        if (Game.isDesktop == true)
        {
            GameObject desktopModal = Resources.Load<GameObject>("AssignScoutModal_Desktop");
            return DisplayModal(desktopModal, Translation.GetText("scouting-assignment"));
        }

        GameObject assignScoutModal = Resources.Load<GameObject>("Modals/AssignScoutModal");
        return DisplayModal(assignScoutModal, Translation.GetText("scouting-assignment"));
    }

    /// <summary>
    /// Shows the rewards for reaching managerLevel. The level also indexes
    /// CONST_MANAGER_LEVEL_REWARDS and names the badge sprite, so it must be a valid index there
    /// and have a matching sprite.
    /// </summary>
    public void ShowLevelUpModal(int managerLevel)
    {
        GameObject levelupModal = Resources.Load<GameObject>("Modals/LevelupModal");
        GameObject modal = DisplayModal(levelupModal, Translation.GetText("congratulations"));
        if (modal == null) return;

        // The close button is optional in the prefab and is only wired when present.
        if (modal.transform.Find("TopPanel/CloseBtn") != null)
        {
            modal.transform.Find("TopPanel/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseModal();
            });
        }

        modal.transform.Find("BottomPanel/RewardsPanel/RewardsTopBar/RewardsText").GetComponent<Text>().text = Translation.GetText("rewards");

        GameObject desc = modal.transform.Find("BottomPanel/Text").gameObject;
        GameObject cash = modal.transform.Find("BottomPanel/RewardsPanel/CashBox/CashAmount").gameObject;
        GameObject clubPoints = modal.transform.Find("BottomPanel/RewardsPanel/PointsBox/ClubPointsAmount").gameObject;

        // China builds swap the club-point icon for a sprite from the ChinaShop resources.
        if (Game.instance.IsChinaBuild == true)
        {
            modal.transform.Find("BottomPanel/RewardsPanel/PointsBox/Clubpoint").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
        }

        modal.transform.Find("BottomPanel/Text").GetComponent<Text>().text = Translation.GetText("rewards");
        // Fills the "manager-level-unlocked" template, replacing the "Manager Level" placeholder
        // with the translated label and "Number" with the level.
        desc.GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("manager-level-unlocked"),
        new Dictionary<string, string>(){
            {"Manager Level", Translation.GetText("manager-level")},
            {"Number", (managerLevel).ToString()}
        });

        // The managed club of the current user gives the league reputation that
        // GetManagerLevelCashReward combines with the level. The club id is narrowed to Int16 for
        // that lookup.
        int clubId = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        ManagerLevelReward reward = Constants.CONST_MANAGER_LEVEL_REWARDS[managerLevel];
        cash.GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("injection-amount"),
         new Dictionary<string, string>(){
            {"Amount", Helpers.GetLongValueText(Helpers.GetManagerLevelCashReward(managerLevel, Club.GetClubsLeagueReputation((Int16)clubId)), true)}
         });

        clubPoints.GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("number-of-club-points"),
            new Dictionary<string, string>(){
            {"Number", (reward.ClubPoints).ToString()}
         });

        // The badge sprite name is built from the level, for example level 5 loads
        // Managerlevels/managerlevel5.
        modal.transform.Find("BottomPanel/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Managerlevels/managerlevel" + managerLevel);
    }

    /// <summary>
    /// Reads the FacilityUnlockable from the passed object and uses its Name and Description as
    /// translation keys. Level-dependent parts are filled by RefreshFacilityUpgradeModal before the
    /// cost and image.
    /// </summary>
    public void ShowFacilityUpgradeModal(GameObject unlockable)
    {
        GameObject facilityUpgradeModal = null;

        FacilityUnlockable facilityUnlockable = unlockable.GetComponent<FacilityUnlockable>();

        if (Game.isDesktop)
        {
            facilityUpgradeModal = Resources.Load<GameObject>("FacilityUpgradeModal_Desktop");
        }
        else
        {
            facilityUpgradeModal = Resources.Load<GameObject>("Modals/FacilityUpgradeModal");
        }
        GameObject modal = DisplayModal(facilityUpgradeModal, Translation.GetText(facilityUnlockable.Name));
        if (modal == null) return;

        modal.transform.Find("BottomPanel/FacilityDesc").GetComponent<Text>().text = Translation.GetText(facilityUnlockable.Description);
        modal.transform.Find("BottomPanel/Panel (1)/BenefitsTitle").GetComponent<Text>().text = Translation.GetText("benefits");

        RefreshFacilityUpgradeModal(facilityUnlockable.ID, modal);

        // A cost of exactly 1 uses the singular "one-club-point" text. Any other cost fills the
        // "number-of-club-points" template.
        if (facilityUnlockable.Cost == 1)
        {
            modal.transform.Find("BottomPanel/UpgradeBtn/Text").GetComponent<Text>().text = Translation.GetText("one-club-point");
        }
        else
        {
            modal.transform.Find("BottomPanel/UpgradeBtn/Text").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("number-of-club-points"), new Dictionary<string, string>(){{
                    "Number", (facilityUnlockable.Cost).ToString()
                }});
        }

        // Without an image on the unlockable, the prefab's own sprite stays.
        if (facilityUnlockable.image != null)
        {
            modal.transform.Find("BottomPanel/Image").GetComponent<Image>().sprite = facilityUnlockable.image;
        }
    }

    /// <summary>
    /// Redraws the level-dependent parts of a facility modal. With no modal passed, it looks under
    /// OverlayCanvas for the clone names Unity gives the panel and the prefab, for example
    /// ModalPanel(Clone)/FacilityUpgradeModal_Desktop(Clone) on desktop.
    /// </summary>
    public void RefreshFacilityUpgradeModal(int id, GameObject modal = null)
    {
        string desktopModifier = string.Empty;
        if (Game.isDesktop)
        {
            desktopModifier = "_Desktop";
        }

        GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
        modal = (modal != null) ? modal : overlayCanvas.transform.Find("ModalPanel(Clone)/FacilityUpgradeModal" + desktopModifier + "(Clone)").gameObject;

        if (modal != null)
        {
            FacilityUnlockable facilityUnlockable = Facilities.GetFacilityUnlockable(id);
            int facilityTree = Facilities.GetFacilityTree(id);
            string facilityBranch = Facilities.GetFacilityBranch(id);
            int facilityLevel = Facilities.GetFacilityLevel(id);
            int maxFacilityLevel = Facilities.GetFacilityNumLevels(id);
            int highestFullyUnlockedFacilityTier = Facilities.GetHighestFullyUnlockedFacilityTier(facilityTree, facilityBranch);

            // A facility counts as reachable when its tier is at most one above the highest fully
            // unlocked tier: with tier 2 complete, tiers up to 3 lose the Locked overlay. The
            // overlay is only turned off here, never back on.
            if (facilityUnlockable.Tier <= highestFullyUnlockedFacilityTier + 1)
            {
                modal.transform.Find("BottomPanel/Locked").gameObject.SetActive(false);
            }

            // Level 0 leaves the level label empty. The counter always shows current over maximum,
            // for example 2/5.
            modal.transform.Find("BottomPanel/Panel (3)/Text").GetComponent<Text>().text = facilityLevel > 0 ? Translation.GetText("facilities-level") + " " + facilityLevel : string.Empty;
            modal.transform.Find("BottomPanel/Image (1)/Text").GetComponent<Text>().text = facilityLevel + "/" + maxFacilityLevel;

            if (facilityLevel > 0)
            {
                modal.transform.Find("BottomPanel/NoBorder").gameObject.SetActive(false);
            }

            // The benefits text is built for the current level by
            // Facilities.GetFacilityBenefitsString.
            string benefitsString = Facilities.GetFacilityBenefitsString(facilityUnlockable, facilityLevel, false);

            modal.transform.Find("BottomPanel/Benefits").GetComponent<Text>().text = benefitsString;
        }
    }

    /// <summary>
    /// Shows a training drill's benefits and unlock state. Basic drills are always shown as
    /// unlocked at level 1; other drills take their level and benefits from a linked facility.
    /// </summary>
    public void ShowTrainingDrillModal(int trainingDrillId)
    {
        GameObject trainingDrillModal = Resources.Load<GameObject>("Modals/TrainingDrillModal");
        GameObject modal = DisplayModal(trainingDrillModal, TrainingDrills.getDrillName(trainingDrillId));
        if (modal == null) return;

        modal.transform.Find("BottomPanel/BenefitsTitle").GetComponent<Text>().text = Translation.GetText("benefits");

        string benefitsString = string.Empty;

        if (TrainingDrills.IsBasicDrill(trainingDrillId))
        {
            benefitsString += " •\uFEFF ";
            benefitsString += TrainingScreen.getDrillAttributesString(trainingDrillId);
            modal.transform.Find("BottomPanel/Panel (3)/Text").GetComponent<Text>().text = Translation.GetText("facilities-level") + " 1";
            modal.transform.Find("BottomPanel/Locked").gameObject.SetActive(false);
        }
        else
        {
            // Non-basic drills map to a facility id in the tech tree at index 2 of
            // CONST_FACILITY_TECH_TREES, and that tree is used to look up the unlockable.
            FacilityTree facilityTree = Constants.CONST_FACILITY_TECH_TREES[2];
            int facilityId = TrainingDrills.Drill2FacilityID(trainingDrillId);
            FacilityUnlockable facilityUnlockable = Facilities.GetFacilityUnlockable(facilityId, facilityTree);
            int facilityLevel = Facilities.GetFacilityLevel(facilityId);
            int maxFacilityLevel = Facilities.GetFacilityNumLevels(facilityId);

            if (facilityUnlockable.Benefits != null)
            {
                foreach (FacilityBenefit benefit in facilityUnlockable.Benefits)
                {
                    // Each benefit becomes one line ending in a newline. Its Increase is "+1" at
                    // level 0 or 1, and "+1-N" above that, so level 3 gives "+1-3". If Benefits is
                    // null, the text stays empty.
                    benefitsString += Translation.TemplateReplace(Translation.GetText(benefit.TemplateText), new Dictionary<string, string>()
                    {
                        {"Beneficiary", Translation.GetText(benefit.Beneficiary)},
                        {"Increase", "+" + 1 + (facilityLevel > 1 ? "-" + facilityLevel : string.Empty)}
                    });
                    benefitsString += System.Environment.NewLine;
                }
            }

            // A level above 0 shows the level number and hides the Locked overlay; level 0 shows
            // the translated "locked" text instead.
            modal.transform.Find("BottomPanel/Panel (3)/Text").GetComponent<Text>().text = facilityLevel > 0 ? Translation.GetText("facilities-level") + " " + facilityLevel : Translation.GetText("locked");

            if (facilityLevel > 0)
            {
                modal.transform.Find("BottomPanel/Locked").gameObject.SetActive(false);
            }
        }

        modal.transform.Find("BottomPanel/Benefits").GetComponent<Text>().text = benefitsString;
        // Both drill kinds end by writing the benefits text and the drill's sprite.
        modal.transform.Find("BottomPanel/Image").GetComponent<Image>().sprite = TrainingDrills.GetDrillSprite(trainingDrillId);
    }
}
