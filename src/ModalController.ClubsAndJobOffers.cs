/*
 * Builds the club-search filter pickers and the job-offer dialogs for the modal controller. Each
 * Show method loads a prefab from Resources and opens it through DisplayModal, stopping if that
 * returns null. It then fills the modal by path lookups and wires button or slider listeners that
 * pass the choice to ClubSearchScreen or Game and close the modal. The two job-offer methods
 * gather candidate clubs from the chosen countries by comparing average ratings with the current
 * club's, pick offers at random, and fill each offer panel through calculateStarRating and
 * drawJobOfferSquad. The regular job-offer path keeps the prevJobOffers dictionary between calls,
 * so a club is not offered again within seven days.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using UnityEngine.Events;
using System;
using System.Linq;

public partial class ModalController : MonoBehaviour
{
    /// <summary>
    /// Lists every league in the dictionary as a button cloned from the LeagueBtn template.
    /// Clicking one sets the search league, fills the club list for that league and closes the
    /// modal.
    /// </summary>
    public void ShowLeaguesModal(Dictionary<int, LeagueData> leagues)
    {
        GameObject ModalPrefab = null;

        // Desktop builds load a different prefab, from the Resources root rather than the Modals
        // folder.
        if (Game.isDesktop)
            ModalPrefab = Resources.Load<GameObject>("LeaguesModal_Desktop");
        else
            ModalPrefab = Resources.Load<GameObject>("Modals/LeaguesModal");

        GameObject ModalContainer = DisplayModal(ModalPrefab, Translation.GetText("search-tab-Leagues"));
        if (ModalContainer == null)
            return;
        GameObject leagueBtn = ModalContainer.transform.Find("BottomPanel/ScrollView/Content/LeagueBtn").gameObject;
        foreach (LeagueData league in leagues.Values)
        {
            // ID and name are copied to locals so each button's listener keeps its own league's
            // values.
            int leagueID = league.LeagueID;
            string leagueName = league.Name;
            GameObject leagueOption = Instantiate<GameObject>(leagueBtn);
            // SetParent keeps the world transform, so the template's local scale is copied back to
            // make the clone match the template's size inside the scroll content.
            leagueOption.transform.SetParent(leagueBtn.transform.parent);
            leagueOption.transform.localScale = leagueBtn.transform.localScale;
            leagueOption.GetComponentInChildren<Text>().text = leagueName;
            // The league logo loads in a coroutine, so the button appears first and the image is
            // filled in when LoadImage finishes, using the league image cache.
            StartCoroutine(Game.instance.LoadImage(Helpers.GetLeagueImageUrl(league.PhotoFilename), league.PhotoFilename, leagueOption.transform.Find("Image").GetComponent<Image>(), Game.instance.cachedLeagueImages, "SM2018_league_image_cache", "https://images.example/images/logos/leagues/"));
            leagueOption.GetComponent<Button>().onClick.AddListener(
                () => {
                    ClubSearchScreen.SetLeagueIdToSearch(leagueID, leagueName);
                    ClubSearchScreen.PopulateClubs(league);
                    CloseModal();
                }
            );
            // Clones take the template's active state, so each one is switched on here explicitly.
            leagueOption.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern as ShowLeaguesModal but for clubs, keyed by club ID, plus a fixed Any option
    /// that clears the club filter.
    /// </summary>
    public void ShowClubsModal(Dictionary<int, Club> clubs)
    {
        GameObject ModalPrefab = Resources.Load<GameObject>("Modals/ClubsModal");
        GameObject ModalContainer = DisplayModal(ModalPrefab, Translation.GetText("search-Clubs"));
        if (ModalContainer == null)
            return;
        GameObject clubBtn = ModalContainer.transform.Find("BottomPanel/ScrollView/Content/ClubBtn").gameObject;
        // The Any button clears the club filter by passing ID 0 with the label Any.
        ModalContainer.transform.Find("BottomPanel/ScrollView/Content/AnyBtn").GetComponent<Button>().onClick.AddListener(
                () => {
                    ClubSearchScreen.SetClubIdToSearch(0, "Any");
                    CloseModal();
                }
            );

        foreach (int clubKey in clubs.Keys)
        {
            // The dictionary key is the club ID; copying it to a local gives each listener its own
            // value.
            int clubID = clubKey;
            string clubName = clubs[clubKey].Name;
            GameObject clubOption = Instantiate<GameObject>(clubBtn);
            clubOption.transform.SetParent(clubBtn.transform.parent);
            clubOption.transform.localScale = clubBtn.transform.localScale;
            clubOption.GetComponentInChildren<Text>().text = clubName;
            clubOption.GetComponent<Button>().onClick.AddListener(
                () => {
                    ClubSearchScreen.SetClubIdToSearch(clubID, clubName);
                    CloseModal();
                }
            );
            clubOption.SetActive(true);
        }
    }

    /// <summary>
    /// Maps the club's top-fifteen rating onto a 0 to 5 star scale in half steps and shows it on
    /// the five star slots in container. Each slot has FullStar, HalfStar and OffStar children,
    /// named with the slot number 1 to 5.
    /// </summary>
    void calculateStarRating(GameObject container, int ClubID)
    {
        int topFifteenRating = Club.GetTopFifteenTeamRating(ClubID);

        // Stays 0 for a rating below 60, so every slot then shows as off.
        double starRating = 0;

        // Bands are half-open with an inclusive lower bound: 74 lands in 2.5 and 73 in 2, and
        // anything from 94 up gives 5.
        if (topFifteenRating >= 60 && topFifteenRating < 65)
        {
            starRating = 1;
        }
        else if (topFifteenRating >= 65 && topFifteenRating < 70)
        {
            starRating = 1.5;
        }
        else if (topFifteenRating >= 70 && topFifteenRating < 74)
        {
            starRating = 2;
        }
        else if (topFifteenRating >= 74 && topFifteenRating < 78)
        {
            starRating = 2.5;
        }
        else if (topFifteenRating >= 78 && topFifteenRating < 82)
        {
            starRating = 3;
        }
        else if (topFifteenRating >= 82 && topFifteenRating < 87)
        {
            starRating = 3.5;
        }
        else if (topFifteenRating >= 87 && topFifteenRating < 91)
        {
            starRating = 4;
        }
        else if (topFifteenRating >= 91 && topFifteenRating < 94)
        {
            starRating = 4.5;
        }
        else if (topFifteenRating >= 94)
        {
            starRating = 5;
        }

        // Walks the slots left to right and takes one star off per slot. A rating of 3.5 gives
        // full stars on slots 1 to 3 (3.5, 2.5, 1.5), a half star on slot 4 (0.5) and an off star
        // on slot 5 (-0.5).
        for (int clubStar = 1; clubStar < 6; clubStar++)
        {
            if (starRating >= 1)
            {
                // Exactly one of the three children is left active per slot.
                container.transform.Find("HalfStar" + clubStar).gameObject.SetActive(false);
                container.transform.Find("OffStar" + clubStar).gameObject.SetActive(false);
                container.transform.Find("FullStar" + clubStar).gameObject.SetActive(true);
            }
            else if (starRating >= 0.5)
            {
                container.transform.Find("HalfStar" + clubStar).gameObject.SetActive(true);
                container.transform.Find("OffStar" + clubStar).gameObject.SetActive(false);
                container.transform.Find("FullStar" + clubStar).gameObject.SetActive(false);
            }
            else
            {
                container.transform.Find("HalfStar" + clubStar).gameObject.SetActive(false);
                container.transform.Find("OffStar" + clubStar).gameObject.SetActive(true);
                container.transform.Find("FullStar" + clubStar).gameObject.SetActive(false);
            }

            starRating -= 1;
        }
    }

    /// <summary>
    /// Shows the club's five highest-rated players in panel, one cloned PlayerRow each, with
    /// position, name and value.
    /// </summary>
    public void drawJobOfferSquad(GameObject panel, int clubID)
    {
        Game game = Game.instance;

        GameObject squadPlayerRow = panel.transform.Find("PlayerRow").gameObject;
        // The template is switched on before cloning so the clones come out active. It is switched
        // off again after the loop so only the clones show.
        squadPlayerRow.SetActive(true);

        List<int> squadPlayerIDs = Club.GetPlayers(clubID);
        // Each pair's Key is a player ID, and the list is ordered by rating, so the first five
        // entries are the players shown.
        List<KeyValuePair<int, int>> orderedSquad = SquadList.SortSquadByRating(squadPlayerIDs, false);

        for (int sq = 0; sq < 5; sq++)
        {
            int playerID = orderedSquad[sq].Key;

            // Passing false places the clone by its local transform under panel rather than
            // keeping its world position.
            GameObject squadPlayerRowClone = Instantiate<GameObject>(squadPlayerRow, panel.transform, false);         
            squadPlayerRowClone.transform.localScale = squadPlayerRow.transform.localScale;

            DateTime currentDate = Game.instance.CurrentDate;

            // One position colour tints both the row image and the position label.
            Color PlayerColor = Player.GetPositionColour(playerID);
            squadPlayerRowClone.transform.Find("Image").GetComponent<Image>().color = PlayerColor;
            squadPlayerRowClone.transform.Find("Pos").GetComponent<Text>().color = PlayerColor;
            squadPlayerRowClone.transform.Find("Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
            squadPlayerRowClone.transform.Find("Name").GetComponent<Text>().text = Player.GetName(playerID, false);
            // Value is taken at the current game date and cast to int for formatting.
            squadPlayerRowClone.transform.Find("Value").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID, false, currentDate), true);
        }

        squadPlayerRow.SetActive(false);
    }

    /// <summary>
    /// Shows up to three job offers after the manager is sacked, drawn from clubs rated below the
    /// old club, with an exit button in place of a reject option. When nothing qualifies, it falls
    /// back to the weakest club in the managed country.
    /// </summary>
    public void showSackedJobOffersModal()
    {
        // The current club's name fills the Club Name placeholder of the title.
        string title = Translation.TemplateReplace(Translation.GetText("msg-sacked-title"), new Dictionary<string, string>()
        {
            {"Club Name", Club.GetName(Game.GetCurrentUserClubID())},
        });

        GameObject ModalPrefab = Resources.Load<GameObject>("Modals/JobOffersModal");
        // Panel closing is disabled before the modal is displayed and stays off while the offers
        // are built; it is cleared again at the end.
        disableModalPanelClosing = true;
        GameObject ModalContainer = DisplayModal(ModalPrefab, title);
        if (ModalContainer == null)
            return;

        // The reference value is the current club's average rating; only clubs strictly below it
        // qualify.
        double averageLowestRating = Club.GetAverageRating(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        List<int> candidateClubIDs = new List<int>();

        List<int> allowedCountries = Game.instance.ChosenCountries;

        // Clubs the manager has managed before are excluded, using the career history keys.
        List<int> managerCareerHistory = Game.instance.ManagedProfile.CareerHistory.Keys.ToList();

        foreach (int countryID in allowedCountries)
        {
            List<int> clubIDlist = Association.GetClubList(countryID);
            foreach (int clubID in clubIDlist)
            {
                int clubRating = Club.GetAverageRating(clubID);
                // Example: with the old club at 72, a club rated 70 qualifies and one rated 72
                // does not.
                if (averageLowestRating > clubRating && !managerCareerHistory.Contains(clubID))
                    candidateClubIDs.Add(clubID);
            }
        }

        // Drops the current club if it got into the list.
        candidateClubIDs.Remove(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        if (candidateClubIDs.Count == 0)
        {
            // Fallback when no club qualifies: scan the managed country for the lowest top-fifteen
            // rating, starting the search from 100.
            int fallBackClubID = 0;
            int lowestRating = 100;

            int topFifteenRating;
            List<int> clubIDList = Association.GetClubList(Game.instance.ManagedCountry);


            clubIDList.Remove(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

            foreach (int clubID in clubIDList)
            {
                topFifteenRating = Club.GetTopFifteenTeamRating(clubID);
                // Because the test is <=, a tie goes to the later club in the list.
                if (topFifteenRating <= lowestRating)
                {
                    lowestRating = topFifteenRating;
                    fallBackClubID = clubID;
                }
            }
            // After this the list holds at least one entry, which the first offer needs.
            candidateClubIDs.Add(fallBackClubID);
        }

        // Each pick is removed from the list, so the later offers are always different clubs.
        int newClubID = candidateClubIDs[Game.instance.Random.GetRand((candidateClubIDs.Count - 1))];
        candidateClubIDs.Remove(newClubID);

        // Each offer panel shows the name, the league, the ordinal league position in brackets,
        // the crest, the stars and the top-five squad.
        ModalContainer.transform.Find("BottomPanel/JobOffer1/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID);
        ModalContainer.transform.Find("BottomPanel/JobOffer1/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId((short)newClubID));
        ModalContainer.transform.Find("BottomPanel/JobOffer1/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID), true) + ")";

        string clubCrest = Game.instance.g_ClubData[newClubID].LogoFilename;
        StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubCrest), clubCrest, ModalContainer.transform.Find("BottomPanel/JobOffer1/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

        calculateStarRating(ModalContainer.transform.Find("BottomPanel/JobOffer1/Rating").gameObject, newClubID);

        ModalContainer.transform.Find("BottomPanel/JobOffer1/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");

        GameObject squadList = ModalContainer.transform.Find("BottomPanel/JobOffer1/SquadList").gameObject;
        drawJobOfferSquad(squadList, newClubID);

        ModalContainer.transform.Find("BottomPanel/JobOffer1/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

        // Existing listeners are cleared so the button triggers only this offer.
        ModalContainer.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.RemoveAllListeners();
        ModalContainer.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.AddListener(
                () => {
                    // The lambda captures newClubID and passes the current user's club as the
                    // second argument.
                    Game.instance.TakeJobOffer(newClubID, Game.GetCurrentUserClubID());
                }
            );

        // Collects the offered club names, comma separated, for the message; with three offers it
        // reads as A, B, C.
        string newClubCandidates = Club.GetName(newClubID);

        // A second offer is made only if candidates remain; otherwise its panel is hidden.
        if (candidateClubIDs.Count > 0)
        {
            int newClubID2 = candidateClubIDs[Game.instance.Random.GetRand((candidateClubIDs.Count - 1))];
            newClubCandidates += ", " + Club.GetName(newClubID2);
            candidateClubIDs.Remove(newClubID2);

            ModalContainer.transform.Find("BottomPanel/JobOffer2/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID2);
            ModalContainer.transform.Find("BottomPanel/JobOffer2/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId((short)newClubID2));
            ModalContainer.transform.Find("BottomPanel/JobOffer2/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID2), true) + ")";

            clubCrest = Game.instance.g_ClubData[newClubID2].LogoFilename;
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubCrest), clubCrest, ModalContainer.transform.Find("BottomPanel/JobOffer2/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            calculateStarRating(ModalContainer.transform.Find("BottomPanel/JobOffer2/Rating").gameObject, newClubID2);

            ModalContainer.transform.Find("BottomPanel/JobOffer2/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");
            
            squadList = ModalContainer.transform.Find("BottomPanel/JobOffer2/SquadList").gameObject;
            drawJobOfferSquad(squadList, newClubID2);

            ModalContainer.transform.Find("BottomPanel/JobOffer2/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

            ModalContainer.transform.Find("BottomPanel/JobOffer2/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            ModalContainer.transform.Find("BottomPanel/JobOffer2/Button").GetComponent<Button>().onClick.AddListener(
                    () => {
                        Game.instance.TakeJobOffer(newClubID2, Game.GetCurrentUserClubID());
                    }
                );
        }
        else
        {
            ModalContainer.transform.Find("BottomPanel/JobOffer2").gameObject.SetActive(false);
        }

        // The third offer follows the same rule as the second.
        if (candidateClubIDs.Count > 0)
        {
            int newClubID3 = candidateClubIDs[Game.instance.Random.GetRand((candidateClubIDs.Count - 1))];
            candidateClubIDs.Remove(newClubID3);
            newClubCandidates += ", " + Club.GetName(newClubID3);

            ModalContainer.transform.Find("BottomPanel/JobOffer3/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID3);
            ModalContainer.transform.Find("BottomPanel/JobOffer3/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId((short)newClubID3));
            ModalContainer.transform.Find("BottomPanel/JobOffer3/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID3), true) + ")";

            ModalContainer.transform.Find("BottomPanel/JobOffer3/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");

            squadList = ModalContainer.transform.Find("BottomPanel/JobOffer3/SquadList").gameObject;
            drawJobOfferSquad(squadList, newClubID3);

            clubCrest = Game.instance.g_ClubData[newClubID3].LogoFilename;
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubCrest), clubCrest, ModalContainer.transform.Find("BottomPanel/JobOffer3/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            calculateStarRating(ModalContainer.transform.Find("BottomPanel/JobOffer3/Rating").gameObject, newClubID3);

            ModalContainer.transform.Find("BottomPanel/JobOffer3/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

            ModalContainer.transform.Find("BottomPanel/JobOffer3/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            ModalContainer.transform.Find("BottomPanel/JobOffer3/Button").GetComponent<Button>().onClick.AddListener(
                    () => {
                        Game.instance.TakeJobOffer(newClubID3, Game.GetCurrentUserClubID());
                    }
                );
        }
        else
        {
            ModalContainer.transform.Find("BottomPanel/JobOffer3").gameObject.SetActive(false);
        }

        ModalContainer.transform.Find("BottomPanel/Message/Title (1)").GetComponent<Text>().text = Translation.GetText("msg-sacked-1-1");

        // The joined names fill the Club Name placeholder of the offer message.
        string message = Translation.TemplateReplace(Translation.GetText("msg-job-offer-1-1"), new Dictionary<string, string>()
        {
            {"Club Name", newClubCandidates},
        });

        ModalContainer.transform.Find("BottomPanel/Message1/Title (1)").GetComponent<Text>().text = message;

        ModalContainer.transform.Find("BottomPanel/ExitButton/Text").GetComponent<Text>().text = Translation.GetText("exit");

        // The exit button's listener calls ExitGame on the controller instance.
        ModalContainer.transform.Find("BottomPanel/ExitButton").GetComponent<Button>().onClick.AddListener(

            () =>
            {
                Instance().ExitGame();
            }
        );

        // Re-enables panel closing once every offer and button is wired.
        disableModalPanelClosing = false;
    }

    /// <summary>
    /// Offers a single job at a club rated above the current one by less than ManagerLevel. Past
    /// clubs and clubs offered within the last seven days are excluded. With no candidate, it
    /// closes the modal it just opened.
    /// </summary>
    public void showJobOffersModal()
    {
        GameObject ModalPrefab = Resources.Load<GameObject>("Modals/JobOffersModal");
        GameObject ModalContainer = DisplayModal(ModalPrefab, Translation.GetText("msg-job-offer-title"));
        if (ModalContainer == null)
            return;

        double averageLowestRating = Club.GetAverageRating(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        List<int> candidateClubIDs = new List<int>();

        List<int> allowedCountries = Game.instance.ChosenCountries;

        List<int> managerCareerHistory = Game.instance.ManagedProfile.CareerHistory.Keys.ToList();

        foreach (int countryID in allowedCountries)
        {
            List<int> clubIDlist = Association.GetClubList(countryID);
            foreach (int clubID in clubIDlist)
            {
                int clubRating = Club.GetAverageRating(clubID);
                // The rating window is open at both ends: with the current club at 70 and
                // ManagerLevel 5, only averages 71 to 74 qualify.
                if (clubRating > averageLowestRating && clubRating < (averageLowestRating + Game.instance.ManagerLevel) && !managerCareerHistory.Contains(clubID))
                {
                    // prevJobOffers maps a club ID to the date it was last offered.
                    if (prevJobOffers.ContainsKey(clubID))
                    {
                        // An offer more than seven days old frees the club again. Its entry is
                        // removed here whether or not the club is picked this time.
                        if (prevJobOffers[clubID] < Game.instance.CurrentDate.AddDays(-7))
                        {
                            candidateClubIDs.Add(clubID);
                            prevJobOffers.Remove(clubID);
                        }
                    }
                    else
                    {
                        candidateClubIDs.Add(clubID);
                    }                    
                }                   
            }
        }

        candidateClubIDs.Remove(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        if (candidateClubIDs.Count > 0)
        {           

            // The chosen club is not a key in prevJobOffers at this point: a candidate either had
            // no entry or had it removed above. So the Add that follows does not meet a duplicate
            // key.
            int newClubID = candidateClubIDs[Game.instance.Random.GetRand((candidateClubIDs.Count - 1))];
            // Records the offer date, which starts the seven-day block for this club.
            prevJobOffers.Add(newClubID, Game.instance.CurrentDate);
            ModalContainer.transform.Find("BottomPanel/JobOffer1/TitleBox/Title").GetComponent<Text>().text = Club.GetName(newClubID);
            ModalContainer.transform.Find("BottomPanel/JobOffer1/Pos/League").GetComponent<Text>().text = LeagueData.GetName(Club.GetLeagueDataId((short)newClubID));
            ModalContainer.transform.Find("BottomPanel/JobOffer1/Pos/Pos").GetComponent<Text>().text = "(" + Helpers.GetOrdinalString(Club.GetLeaguePosition(newClubID), true) + ")";

            string clubCrest = Game.instance.g_ClubData[newClubID].LogoFilename;
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubCrest), clubCrest, ModalContainer.transform.Find("BottomPanel/JobOffer1/Image").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            calculateStarRating(ModalContainer.transform.Find("BottomPanel/JobOffer1/Rating").gameObject, newClubID);

            GameObject squadList = ModalContainer.transform.Find("BottomPanel/JobOffer1/SquadList").gameObject;
            drawJobOfferSquad(squadList, newClubID);
            ModalContainer.transform.Find("BottomPanel/JobOffer1/SquadList/TitleBox (1)/Title").GetComponent<Text>().text = Translation.GetText("top-players");

            ModalContainer.transform.Find("BottomPanel/JobOffer1/Button/Text").GetComponent<Text>().text = Translation.GetText("accept-offer");

            ModalContainer.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            ModalContainer.transform.Find("BottomPanel/JobOffer1/Button").GetComponent<Button>().onClick.AddListener(
                    () => {
                        Game.instance.TakeJobOffer(newClubID, Game.GetCurrentUserClubID());
                    }
                );

            // Only one offer is shown, so the second and third panels and Message1 are hidden.
            ModalContainer.transform.Find("BottomPanel/JobOffer2").gameObject.SetActive(false);
            ModalContainer.transform.Find("BottomPanel/JobOffer3").gameObject.SetActive(false);
            ModalContainer.transform.Find("BottomPanel/Message1").gameObject.SetActive(false);

            string message = Translation.TemplateReplace(Translation.GetText("msg-job-offer-1-1"), new Dictionary<string, string>()
            {
                {"Club Name", Club.GetName(newClubID)},
            });

            ModalContainer.transform.Find("BottomPanel/Message/Title (1)").GetComponent<Text>().text = message;

            // Here the exit button is relabelled as reject and routes to rejectJobOffer with the
            // offered club.
            ModalContainer.transform.Find("BottomPanel/ExitButton/Text").GetComponent<Text>().text = Translation.GetText("reject-offer");

            ModalContainer.transform.Find("BottomPanel/ExitButton").GetComponent<Button>().onClick.AddListener(

                () =>
                {
                    rejectJobOffer(newClubID);
                }
            );
        }
        else
        {
            // Nothing to offer: the modal opened above is closed without showing an offer.
            Instance().CloseModal();
        }
    }

    /// <summary>
    /// Closes the modal and queues an inbox message of type 11 carrying the rejected club's ID. It
    /// then redraws the inbox so the message appears at once.
    /// </summary>
    public void rejectJobOffer(int ClubID)
    {
        CloseModal();
        Messages.Add(11, new object[] { ClubID});
        UI.GetInstance().inboxScreen.DrawInbox();
    }

    /// <summary>
    /// Two linked sliders set the squad-rating range for the club search; confirming passes both
    /// values to ClubSearchScreen.
    /// </summary>
    public void ShowPlayerRatingModal(int minVal, int maxVal)
    {
        GameObject ModalPrefab = Resources.Load<GameObject>("Modals/PlayerRatingModal");

        GameObject ModalContainer = DisplayModal(ModalPrefab, Translation.GetText("Squad-Rating"));
        if (ModalContainer == null)
            return;

        Button confirmButton = ModalContainer.transform.Find("BottomPanel/Content/ConfirmBtn").GetComponent<Button>();
        var withdrawButton = ModalContainer.transform.Find("BottomPanel/Content/WithdrawBtn").GetComponent<Button>();

        Slider minSlider = ModalContainer.transform.Find("BottomPanel/Content/MinRatingSlider").GetComponent<Slider>();
        Slider maxSlider = ModalContainer.transform.Find("BottomPanel/Content/MaxRatingSlider").GetComponent<Slider>();

        Text minText = ModalContainer.transform.Find("BottomPanel/Content/MinRatingText").GetComponent<Text>();
        Text maxText = ModalContainer.transform.Find("BottomPanel/Content/MaxRatingText").GetComponent<Text>();

        // The initial values are set before the listeners are attached. The labels are therefore
        // filled by hand here, and the two values are not checked against each other.
        minSlider.value = minVal;
        maxSlider.value = maxVal;
        minText.text = minSlider.value.ToString();
        maxText.text = maxSlider.value.ToString();

        // Pushing min above max drags max up to it; the slider's value setter then fires the max
        // listener, which refreshes its own label.
        minSlider.onValueChanged.AddListener((a) =>
        {
            if (minSlider.value > maxSlider.value)
                maxSlider.value = minSlider.value;
            minText.text = minSlider.value.ToString();
        });

        // Mirror rule: pulling max below min drags min down to it.
        maxSlider.onValueChanged.AddListener((a) =>
        {
            if (maxSlider.value < minSlider.value)
                minSlider.value = maxSlider.value;
            maxText.text = maxSlider.value.ToString();
        });

        confirmButton.onClick.AddListener(() =>
        {
            // Slider values are floats and are truncated to int here.
            ClubSearchScreen.SetRatingToSearch((int)minSlider.value, (int)maxSlider.value);
            CloseModal();
        });
    }

    /// <summary>
    /// Same linked-slider range picker for squad age, with translated labels and a prefab chosen by
    /// international and desktop mode.
    /// </summary>
    public void ShowPlayerAgeModal(int minVal, int maxVal)
    {
        GameObject ModalPrefab = null;

        // International mode has its own prefabs for mobile and desktop; otherwise desktop loads
        // from the Resources root and mobile from Modals.
        if (Game.isInternational)
        {
            if (!Game.isDesktop)
                ModalPrefab = Resources.Load<GameObject>("Modals/PlayerAgeModal_Int");
            else                
                ModalPrefab = Resources.Load<GameObject>("Modals/PlayerAgeModal_Desktop_Int");
        }
        else if (Game.isDesktop)
            ModalPrefab = Resources.Load<GameObject>("PlayerAgeModal_Desktop");
        else
            ModalPrefab = Resources.Load<GameObject>("Modals/PlayerAgeModal");

        GameObject ModalContainer = DisplayModal(ModalPrefab, Translation.GetText("Squad-Age"));
        if (ModalContainer == null)
            return;

        Button confirmButton = ModalContainer.transform.Find("BottomPanel/Content/ConfirmBtn").GetComponent<Button>();

        Slider minSlider = ModalContainer.transform.Find("BottomPanel/Content/MinAgeSlider").GetComponent<Slider>();
        Slider maxSlider = ModalContainer.transform.Find("BottomPanel/Content/MaxAgeSlider").GetComponent<Slider>();

        Text minText = ModalContainer.transform.Find("BottomPanel/Content/MinAgeText").GetComponent<Text>();
        Text maxText = ModalContainer.transform.Find("BottomPanel/Content/MaxAgeText").GetComponent<Text>();
        ModalContainer.transform.Find("BottomPanel/Content/MaxAgeTitle").GetComponent<Text>().text = Translation.GetText("max") + " " + Translation.GetText("Squad-Age");
        ModalContainer.transform.Find("BottomPanel/Content/MinAgeTitle").GetComponent<Text>().text = Translation.GetText("min") + " " + Translation.GetText("Squad-Age");
        confirmButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("confirm");

        minSlider.value = minVal;
        maxSlider.value = maxVal;
        minText.text = minSlider.value.ToString();
        maxText.text = maxSlider.value.ToString();

        minSlider.onValueChanged.AddListener((a) =>
        {
            if (minSlider.value > maxSlider.value)
                maxSlider.value = minSlider.value;

            // An age of 35 is shown as 35+.
            minText.text = minSlider.value == 35 ? minSlider.value.ToString() + "+" : minSlider.value.ToString();
        });

        maxSlider.onValueChanged.AddListener((a) =>
        {
            if (maxSlider.value < minSlider.value)
                minSlider.value = maxSlider.value;

            maxText.text = maxSlider.value == 35 ? maxSlider.value.ToString() + "+" : maxSlider.value.ToString();
        });

        confirmButton.onClick.AddListener(() =>
        {
            // Both ages are passed as plain ints, so a value shown as 35+ arrives as 35.
            ClubSearchScreen.SetAgeToSearch((int)minSlider.value, (int)maxSlider.value);
            CloseModal();
        });
    }
}
