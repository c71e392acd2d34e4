/*
 * Answers player questions for the international-tournament mode: suspensions, injuries, fitness
 * and morale, rating projections, tournament statistics, and paid or free squad swaps. Nearly
 * every method reads shared state on InternationalGame.Instance, such as the current date, the
 * managed clubs, injury lists, match bans, squad lists and the rating cache. Values for players
 * outside the managed side are drawn from the shared random generator after reseeding it from the
 * game seed and player ID, and the saved seed is then put back. Future ratings come from
 * playerRatingCache, which GetRatingQuick fills one player at a time through
 * FillPlayerRatingCache. Swaps go from SwapPlayerCost to SwapPlayer, then to the lineup update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Derives from Player and uses some of its statics, such as GetPotential, GetLongevity and
/// GetName. Every member shown here is static, so the empty constructor is never needed to call
/// them.
/// </summary>
public class InternationalPlayer : Player
{

    public InternationalPlayer() { }

    /// <summary>
    /// Returns true only for an international competition type when the player has a positive
    /// match-ban count and a non-zero GetClubID. assocID and competitionID are not read, and every
    /// other competition type gives false.
    /// </summary>
    public static bool IsSuspended(int playerID, int assocID, int competitionType, int competitionID)
    {
        bool ret = false;

        bool i = false;
        // check for international
        if (competitionType == (int)Competition.CompetitionType.CT_INTERNATIONAL)
        {
            i = true;
        }

        if(i)
        {

            // The key check comes first so the indexer on the next line only reads players that
            // have a ban entry.
            if (InternationalGame.Instance.Competition.matchban.ContainsKey(playerID))
            {
                // GetClubID returns the player's CountryDataID, so a player whose country entry is
                // 0 is reported as not suspended even with a ban count above zero.
                if (InternationalGame.Instance.Competition.matchban[playerID] > 0 && InternationalPlayer.GetClubID(playerID) != 0)
                {
                    ret = true;
                }

                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }
        }
        return ret;
    }

    //Player Fitness and morale

    public static bool Process()
    {

        // Takes the squad of the current user's managed club as of the current date and adds a
        // daily fitness gain to each player who is not injured. The method always returns false.
        List<int> players = InternationalClub.GetPlayers(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID, InternationalGame.Instance.CurrentDate);

        DateTime m_currentDate = InternationalGame.Instance.CurrentDate;

        for (int i = 0; i < players.Count; i++)
        {
            // GetStatus is looked up against ManagedClub[0]. For a player whose country matches
            // that club, a missing status is logged and created with InitInter before it is
            // returned.
            PlayerStatusInfo status = InternationalPlayer.GetStatus(players[i]);
            if (!InternationalPlayer.IsInjured(players[i], m_currentDate))
            {
                Helpers.NotFullyPorted();

                // Recover Fitness
                int m_age = InternationalPlayer.GetAge(players[i]);
                // Older players recover less. At age 31 the gain is GetRand() % 3 + 1, which is 1
                // to 3 for non-negative draws. At 30 or under it is one higher, 2 to 4.
                if (m_age > 30)
                {
                    status.fitness += (InternationalGame.Instance.Random.GetRand() % 3 + 1);
                }

                else
                {

                    status.fitness += (InternationalGame.Instance.Random.GetRand() % 3 + 2);
                }
            }
            // Cap fitness
            if (status.fitness > 100)
            {
                // The cap runs for injured players too, so any value above 100 is pulled back. For
                // example, 99 plus a gain of 4 gives 103, which is stored as 100.
                status.fitness = 100;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the player's display attributes through Attributes.GetAttributesForDisplay and returns
    /// the first grouped attribute as the overall rating.
    /// </summary>
    public static int GetOverallRating(int playerID)
    {
        PlayerAttributes a;
        a = Attributes.GetAttributesForDisplay(playerID, null);
        int result = 0;
        if (a.isKeeper)
        {
            result = a.groupedAttrs[0];
        }
        else
        {
            result = a.groupedAttrs[0];
        }

        return result;
    }

    /// <summary>
    /// Passing DateTime.MinValue means the current game date. InjuryStart and InjuryEnd are
    /// parallel lists per player, so index i in one matches index i in the other. The result is
    /// true as soon as any spell covers the date.
    /// </summary>
    public static bool IsInjured(int playerID, DateTime theDate)
    {
        bool ret = false;
        if (theDate == DateTime.MinValue)
        {
            theDate = InternationalGame.Instance.CurrentDate;
        }

        if (InternationalGame.Instance.g_injuredPlayers.InjuryStart.ContainsKey(playerID))
        {
            // Players with no InjuryStart entry skip this block and are reported as not injured.
            int num = InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID].Count();
            if (theDate == InternationalGame.Instance.CurrentDate)
            {
                for (int i = 0; i < num; i++)
                {
                    DateTime dateTime = InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID][i];
                    DateTime dateTime2 = InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID][i];
                    // For the current date a spell counts from its start date inclusive up to its
                    // end date exclusive. A spell from the 1st to the 5th covers the 1st through
                    // the 4th, and the player is fit again on the 5th.
                    if (dateTime <= theDate && dateTime2 > theDate)
                    {
                        int currentUserClubID = InternationalGame.Instance.GetCurrentUserClubID();
                        int playerCurrClubId = InternationalPlayer.GetClubID(playerID, InternationalGame.Instance.CurrentDate);
                        if (currentUserClubID == playerCurrClubId)
                        {
                            if (dateTime2 > theDate)
                            {
                                ret = true;
                                break;
                            }
                        }
                        else
                        {
                            ret = true;
                            break;
                        }
                    }
                }

            }
            else
            {
                for (int j = 0; j < num; j++)
                {
                    // For any date other than the current one, the start comparison is strict. On
                    // the start day itself that spell does not count.
                    if (InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID][j] < theDate && InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID][j] > theDate)
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }

        return ret;

    }

    /// <summary>
    /// Indexes the player's injury lists without a key check, so an injury entry must exist for
    /// playerID. Every spell is scanned without stopping, so if two spells overlap the current
    /// date, the later one in the list decides the name. The result is "UNKNOWN" when no spell is
    /// active.
    /// </summary>
    public static string getInjuryName(int playerID)
    {
        InjuredPlayers ip = InternationalGame.Instance.g_injuredPlayers;
        DateTime dt = InternationalGame.Instance.CurrentDate;
        string injury = "UNKNOWN";
        int num = InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID].Count();
        for (int i = 0; i < num; i++)
        {
            DateTime start = InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID][i];
            DateTime end = InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID][i];
            int id = InternationalGame.Instance.g_injuredPlayers.InjuryType[playerID][i];

            if (start <= dt && end > dt)
            {
                // The injury type id selects a row in InjuriesData.g_newInjuries. Element 0 of
                // that row is passed to Translation.GetText to get the display name.
                injury = Translation.GetText(InjuriesData.g_newInjuries[id][0]);
            }
        }
        return injury;
    }

    /// <summary>
    /// Returns the end date of the first injury spell that covers the current date, using the same
    /// start-inclusive, end-exclusive rule as IsInjured. The result is DateTime.MinValue when no
    /// spell is active. As with getInjuryName, an injury entry must exist for the player.
    /// </summary>
    public static DateTime getInjuryReturnDate(int playerID)
    {
        InjuredPlayers ip = InternationalGame.Instance.g_injuredPlayers;
        DateTime date = DateTime.MinValue;
        DateTime dt = InternationalGame.Instance.CurrentDate;
        int num = InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID].Count();
        for (int i = 0; i < num; i++)
        {
            DateTime start = InternationalGame.Instance.g_injuredPlayers.InjuryStart[playerID][i];
            DateTime end = InternationalGame.Instance.g_injuredPlayers.InjuryEnd[playerID][i];

            if (start <= dt && end > dt)
            {
                int currentUserClubID = InternationalGame.Instance.GetCurrentUserClubID();
                int playerCurrClubId = InternationalPlayer.GetClubID(playerID, InternationalGame.Instance.CurrentDate);
                if (currentUserClubID == playerCurrClubId)
                {
                    date = end;
                    break;
                }

                else
                {
                    date = end;
                    break;
                }
            }
        }
        return date;
    }

    //To update the player info box displayed in the player card 
    public static void GetPlayerInfoString(int playerID, int clubID, GameObject playerClone)
    {
        // When the club has no next fixture, competitionType stays -1. That is not the
        // international type, so IsSuspended returns false and only injuries can mark the card.
        int competitionType = -1;
        int competitionID = -1;
        NextFixtureInfo next = InternationalGame.Instance.GetNextFixture(clubID);
        if (next != null)
        {
            competitionType = next.fixture.competitiontype;
            competitionID = next.fixture.competitionid;
        }
        // The lineup-screen card nests the box under PlayerContentGeneral. On a card without that
        // path, Unity's Find returns null, the GetComponent call throws, and the catch repeats the
        // same steps using the shallower team-page path.
        try
        {
            // Support for lineup screen
            playerClone.transform.Find("PlayerContentGeneral/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FFFFFF00");
            // The box colour is reset first and then changed for an injured or suspended player.
            // Injury is checked before suspension, so an injured and suspended player shows the
            // injury acronym.
            if (InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate))
            {
                playerClone.transform.Find("PlayerContentGeneral/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
                playerClone.transform.Find("PlayerContentGeneral/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-injured-acronym");

            }
            else if (InternationalPlayer.IsSuspended(playerID, InternationalPlayer.GetAssociationID(playerID), competitionType, competitionID))
            {
                playerClone.transform.Find("PlayerContentGeneral/PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
                playerClone.transform.Find("PlayerContentGeneral/PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-suspended-acronym");
            }
        }
        catch
        {
            // Support for team page
            playerClone.transform.Find("PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FFFFFF00");
            if (InternationalPlayer.IsInjured(playerID, InternationalGame.Instance.CurrentDate))
            {
                playerClone.transform.Find("PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
                playerClone.transform.Find("PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-injured-acronym");
            }
            else if (InternationalPlayer.IsSuspended(playerID, InternationalPlayer.GetAssociationID(playerID), competitionType, competitionID))
            {
                playerClone.transform.Find("PlayerInfoBox").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
                playerClone.transform.Find("PlayerInfoBox/PlayerInfo").GetComponent<Text>().text = Translation.GetText("string-playerinfo-suspended-acronym");
            }
        }
    }

    /// <summary>
    /// Same as the two-argument overload with DateTime.MinValue.
    /// </summary>
    public static short GetClubID(int playerID)
    {
        return InternationalPlayer.GetClubID(playerID, DateTime.MinValue);
    }

    public static short GetClubID(int playerID, DateTime theDate)
    {
        // The date is not read. The value is the player's CountryDataID from g_PlayerData, which
        // the rest of this class compares against the managed club's ClubID.
        return InternationalGame.Instance.g_PlayerData[playerID].CountryDataID;
    }

    /// <summary>
    /// Players of the current user's managed side use their stored status fitness, or 0 when they
    /// have no status. Every other player gets a derived value from CalcFitness.
    /// </summary>
    public static int GetFitness(int playerID, DateTime theDate)
    {
        if (InternationalPlayer.GetClubID(playerID, theDate) == (int)InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID)
        {
            PlayerStatusInfo ps = InternationalPlayer.GetStatus(playerID);
            if (ps != null)
            {
                // GetStatus is called a second time here. For a managed player it returns the
                // entry already confirmed to exist.
                return InternationalPlayer.GetStatus(playerID).fitness;
            }
            return 0;
        }
        else
        {
            return InternationalPlayer.CalcFitness(playerID, theDate);
        }

    }

    public static int CalcFitness(int playerID, DateTime theDate)
    {
        if (theDate == DateTime.MinValue)
        {
            theDate = InternationalGame.Instance.CurrentDate;
        }

        // The seed mixes the game seed, the player ID and the date in epoch seconds, then is
        // reduced modulo 32768. The same player gets a different fitness on a different day, but
        // the same value each time that day is asked again.
        int store = InternationalGame.Instance.Seed + playerID + theDate.GetEpochSeconds();
        int num = InternationalGame.Instance.Random.GetSeed();
        InternationalGame.Instance.Random.SetSeed(store % 32768);
        // GetRand() % 11 is 0 to 10 for non-negative draws, so fitness ranges from 90 to 100.
        int fitness = 90 + InternationalGame.Instance.Random.GetRand() % 11;
        // The seed saved before the reseed is put back, so the derived value does not move the
        // generator that the rest of the game uses.
        InternationalGame.Instance.Random.SetSeed(num);
        return fitness;
    }

    /// <summary>
    /// Works the same way as GetFitness, using morale instead. Managed players use stored morale (0
    /// with no status), and others use CalcMorale.
    /// </summary>
    public static int GetMorale(int playerID, DateTime theDate)
    {
        if (InternationalPlayer.GetClubID(playerID, theDate) == (int)InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID)
        {
            PlayerStatusInfo ps = InternationalPlayer.GetStatus(playerID);
            if (ps != null)
            {
                return InternationalPlayer.GetStatus(playerID).morale;
            }
            return 0;
        }
        else
        {
            return InternationalPlayer.CalcMorale(playerID, theDate);
        }

    }

    public static int CalcMorale(int playerID, DateTime theDate)
    {
        if (theDate == DateTime.MinValue)
        {
            theDate = InternationalGame.Instance.CurrentDate;
        }

        // The seed uses only the game seed and player ID, with no reduction modulo 32768. The
        // result therefore does not depend on theDate: a non-managed player has the same morale on
        // every day.
        int store = InternationalGame.Instance.Seed + playerID;
        int num = InternationalGame.Instance.Random.GetSeed();
        InternationalGame.Instance.Random.SetSeed(store);
        int morale = 7 + InternationalGame.Instance.Random.GetRand() % 4;//7-10
        InternationalGame.Instance.Random.SetSeed(num);
        return morale;
    }

    /// <summary>
    /// Reads ManagedClub[0] rather than the entry for g_currUser. A player whose country matches
    /// that club always gets a status, created on demand. Any other player gets their existing
    /// entry or null, so callers that dereference the result rely on the player having a status.
    /// </summary>
    public static PlayerStatusInfo GetStatus(int playerID)
    {
        ManagedClubInter managedClubInfo = InternationalGame.Instance.ManagedClub[0];
        int playerClubID = managedClubInfo.ClubID;
        int playerCurrClubId = InternationalPlayer.GetClubID(playerID, DateTime.MinValue);
        PlayerStatusInfo result;
        if (playerCurrClubId == playerClubID)
        {
            if (!managedClubInfo.PlayerStatus.ContainsKey(playerID))
            {
                Debug.LogError("Player::GetStatus() - PlayerStatus was not found for playerid " + playerID);
                // InitInter adds an entry for playerID to the PlayerStatus dictionary, which makes
                // the indexer on the next line valid.
                PlayerStatusInfo.InitInter(managedClubInfo.PlayerStatus, playerID, 0);
            }
            result = managedClubInfo.PlayerStatus[playerID];
        }
        else if (managedClubInfo.PlayerStatus.ContainsKey(playerID))
        {
            result = managedClubInfo.PlayerStatus[playerID];
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Looks the player up in the g_ClubPlayer squad keyed by their own country ID. That key must
    /// be present. The whole list is scanned, and the result is true if any slot holds the player.
    /// </summary>
    public static bool IsSquadPlayer(int playerID)
    {
        bool ret = false;
        int clubID = InternationalPlayer.GetClubID(playerID);
        List<int> playersIDs = InternationalGame.Instance.g_ClubPlayer[clubID].GetPlayersNonStatic();
        for (int i = 0; i < playersIDs.Count; i++)
        {
            if (playersIDs[i] == playerID)
            {
                ret = true;
            }
        }

        return ret;
    }

    public static bool GetFirstTeam(int playerID)
    {
        bool firstTeam = false;
        int playerCurrClubId = InternationalPlayer.GetClubID(playerID, DateTime.MinValue);
        // For the current user's side, only players in the Lineup array are checked, and their
        // status firstTeam flag is returned. Squad members outside the lineup return false.
        if (playerCurrClubId == InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID)
        {
            if (InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup.Contains((int)playerID))
            {
                firstTeam = InternationalPlayer.GetStatus(playerID).firstTeam;
            }
        }
        else
        {
            List<int> lClub = InternationalGame.Instance.g_ClubPlayer[playerCurrClubId].GetPlayersNonStatic();
            int index = lClub.IndexOf(playerID);
            // For other sides, the squad list order decides first-team status: a position below 23
            // counts as first team.
            if (index < 23)
            {
                firstTeam = true;
            }

        }
        return firstTeam;

    }

    public static void FillPlayerRatingCache(int playerID)
    {
        // The generator's seed is saved here and put back at the end. The reseed on the following
        // lines makes each player's projected career the same on every fill.
        int rngStore = InternationalGame.Instance.Random.GetSeed();

        int store = InternationalGame.Instance.Seed + playerID;
        InternationalGame.Instance.Random.SetSeed(store);
        DateTime timeToCalculateFromForThisPlayer;
        float currMonth;

        // A respawned player's projection starts from their respawn date. Everyone else starts
        // from the game start date, and the month of that date sets how much of the first year
        // remains.
        if (PlayerData.GetPlayerRespawnDate(playerID) != DateTime.MinValue)
        {
            //# timetocalculate from should be respawndate.
            timeToCalculateFromForThisPlayer = PlayerData.GetPlayerRespawnDate(playerID);
            int year = timeToCalculateFromForThisPlayer.Year;
            currMonth = (Mathf.Ceil(Mathf.Ceil(year) - year)) * 12;
        }
        else
        {
            timeToCalculateFromForThisPlayer = InternationalGame.Instance.StartDate;
            currMonth = timeToCalculateFromForThisPlayer.Month;
        }

        // Age is measured at the projection start date. This is row 0 of the cache, and each later
        // row is one more year of age.
        int age = InternationalPlayer.GetAge(playerID, timeToCalculateFromForThisPlayer);
        int initialRating = PlayerData.GetRating(playerID);
        int currentRating = initialRating;
        float currInc = 0;
        float cumRatingGain = 0;
        float ratingThisYear = 0;

        int highestRatingEver = 0;

        int potential = Player.GetPotential(playerID);
        bool inDecline = PlayerData.GetIndecline(playerID);

        int playerYear = age;
        int rowIndex = 0;

        bool longevity = Player.GetLongevity(playerID) == "good";

        // The age at which growth stops comes from GetPotentialAge. It is adjusted below when the
        // player is already past it.
        int ratingGainAge = InternationalPlayer.GetPotentialAge(playerID);

        //Reset function
        if (playerID == 0)
        {
            // Player ID 0 skips every projection and leaves 60, which the final fill loop writes
            // into all 25 rows.
            currentRating = 60;
        }
        else
        {
            if (age >= 40)
            {
                // A player aged 40 or more has no projection. Row 0 gets the current rating, and
                // the final loop copies it into rows 1 to 24.
                InternationalGame.Instance.playerRatingCache[rowIndex++][playerID] = currentRating;
            }
            else
            {
                if (!inDecline)
                {
                    // A player already at or past the growth age keeps growing for one more year
                    // if still below potential, and not at all otherwise. In both cases the growth
                    // age is capped at 40.
                    if (age >= ratingGainAge)
                    {
                        ratingGainAge = age;
                        if (initialRating < potential)
                        {
                            ratingGainAge += 1; // always increase by at least one
                        }
                    }
                    if (ratingGainAge > 40)
                    {
                        ratingGainAge = 40;
                    }

                    // yr is the share of the first year left after currMonth. Starting in month 9
                    // gives (12 - 9) / 12 = 0.25 of a year.
                    float yr = ((12 - currMonth) / 12);
                    // Ages below the table's minAge are read as minAge, so the table lookup stays
                    // inside the table.
                    int tableAge = age < PlayerAverageRatingIncrease.minAge ? PlayerAverageRatingIncrease.minAge : age;
                    // cumTotal is the total table weight from the current age to the growth age.
                    // Each year's share of the gap to potential is that year's weight divided by
                    // cumTotal, so over the whole growth period the shares add up to about
                    // potential minus initial rating.
                    float cumTotal = PlayerAverageRatingIncrease.cumTotal[ratingGainAge] - PlayerAverageRatingIncrease.cumTotal[tableAge];
                    float ratingDif = potential - initialRating;
                    if (yr != 0)
                    {
                        cumTotal = cumTotal + (yr * PlayerAverageRatingIncrease.averageRatingIncrease[playerYear]);
                        // Worked example: potential 80 and rating 70 give a gap of 10. With a year
                        // weight of 2, a cumTotal of 8 and yr of 1, currInc is 2 / 8 * 10 = 2.5.
                        currInc = (yr * (PlayerAverageRatingIncrease.averageRatingIncrease[playerYear] / cumTotal * ratingDif));
                        cumRatingGain += currInc;


                        // An expected gain below 1 becomes a random 0 or 1. A larger gain is
                        // randomised within one point either side. In the example, 2.5 - 1 + (0 to
                        // 2) gives 1.5 to 3.5, which Mathf.Round turns into 2, 2 or 4 because
                        // halves round to even.
                        if (currInc < 1)
                        {
                            ratingThisYear = (InternationalGame.Instance.Random.GetRand() % 2);
                        }
                        else
                        {
                            ratingThisYear = currInc - 1 + (InternationalGame.Instance.Random.GetRand() % 3);
                        }

                        currentRating += (int)Mathf.Round(ratingThisYear);
                        if (currentRating > potential)
                        {
                            currentRating = potential;
                        }

                        // highestRatingEver follows the expected curve without random noise: the
                        // initial rating plus the floor of the total expected gain so far. It is
                        // used below as a lower bound.
                        highestRatingEver = initialRating + Mathf.FloorToInt(cumRatingGain);

                    }

                    // The cache has 25 yearly rows. Each write is guarded so that a long
                    // projection cannot index past the last row.
                    if (rowIndex < 25)//because playerRatingCache has only 25 columns                    
                    {
                        InternationalGame.Instance.playerRatingCache[rowIndex++][playerID] = currentRating;
                    }

                    playerYear = age + 1;
                    // Growth years run from the next age up to and including the growth age. Each
                    // year uses its own table weight over the same cumTotal and gap.
                    for (; playerYear <= ratingGainAge; playerYear++)
                    {

                        currInc = PlayerAverageRatingIncrease.averageRatingIncrease[playerYear];
                        currInc = currInc / cumTotal;
                        currInc = currInc * ratingDif;
                        cumRatingGain += currInc;

                        if (currInc < 1)
                        {
                            ratingThisYear = (InternationalGame.Instance.Random.GetRand() % 2);
                        }
                        else
                        {
                            ratingThisYear = currInc - 1 + (InternationalGame.Instance.Random.GetRand() % 3);
                        }

                        currentRating += (int)Mathf.Round(ratingThisYear);
                        if (currentRating > potential)
                        {
                            currentRating = potential;
                        }
                        else if (currentRating < highestRatingEver && highestRatingEver != 0)
                        {
                            currentRating = highestRatingEver;
                        }

                        if (rowIndex < 25)
                        {
                            InternationalGame.Instance.playerRatingCache[rowIndex++][playerID] = currentRating;
                        }

                        highestRatingEver = initialRating + Mathf.FloorToInt(cumRatingGain);

                    }

                    // A player still below potential when growth ends jumps straight to potential
                    // in the first following year.
                    bool subtract = (currentRating < potential);

                    // prePeak is 2 or 1 for non-negative draws: the number of years held at peak
                    // with no loss. If the jump to potential happens, it uses the first year and
                    // the held years follow it.
                    int prePeak = 2 - (InternationalGame.Instance.Random.GetRand() % 2);
                    for (; playerYear < 40; playerYear++)
                    {

                        if (subtract)
                        {
                            currentRating = potential;
                            subtract = false;
                        }
                        else
                        {
                            if (prePeak != 0)
                            {
                                prePeak--;
                                cumRatingGain = 0;
                            }
                            else
                            {
                                // The chance of losing a point grows with age. At 30 the threshold
                                // is (30 - 10) * 3 = 60, and with good longevity it is 40. If the
                                // average of two GetRand(100) draws falls below the threshold, the
                                // player loses 1 point that year.
                                int threshhold = (playerYear - 10) * 3;
                                if (longevity)
                                {
                                    threshhold -= 20;
                                }

                                cumRatingGain = ((InternationalGame.Instance.Random.GetRand(100) + InternationalGame.Instance.Random.GetRand(100)) / 2) < threshhold ? 1 : 0;
                            }

                            // Here cumRatingGain is reused as the yearly loss, 0 or 1, rather than
                            // a running gain. The rating never drops below 60.
                            currentRating = currentRating - Mathf.RoundToInt(cumRatingGain);


                            if (currentRating < 60)
                            {
                                currentRating = 60;
                            }
                        }

                        if (rowIndex < 25)
                        {
                            InternationalGame.Instance.playerRatingCache[rowIndex++][playerID] = currentRating;
                        }

                    }
                }
                else
                {
                    // Players already in decline skip growth and the peak years. From the next age
                    // up to 39 they only face the yearly one-point loss check, with the same
                    // threshold and the floor of 60.
                    playerYear = age + 1;
                    for (; playerYear < 40; playerYear++)
                    {
                        int threshhold = (playerYear - 10) * 3;
                        if (longevity)
                        {
                            threshhold -= 20;
                        }

                        cumRatingGain = ((InternationalGame.Instance.Random.GetRand(100) + InternationalGame.Instance.Random.GetRand(100)) / 2) < threshhold ? 1 : 0;
                        currentRating = currentRating - Mathf.RoundToInt(cumRatingGain);
                        if (currentRating < 60)
                        {
                            currentRating = 60;
                        }


                        if (rowIndex < 25)
                        {
                            InternationalGame.Instance.playerRatingCache[rowIndex++][playerID] = currentRating;
                        }
                    }
                }
            }
        }



        //lastly fill the remaining years with the last rating
        for (; rowIndex < 25; rowIndex++)
        {
            // Any rows not written are filled with the final rating. Every row from 0 to 24 then
            // holds a value, and a player's rating stays flat after the projection ends.
            InternationalGame.Instance.playerRatingCache[rowIndex][playerID] = currentRating;
        }

        InternationalGame.Instance.Random.SetSeed(rngStore);

    }

    public static short GetRatingQuick(int playerID, DateTime theDate)
    {
        short result = 0;

        // Passing DateTime.MinValue means the current date. Dates up to and including the current
        // date return the stored rating from PlayerData.GetRating without using the cache.
        theDate = theDate != DateTime.MinValue ? theDate : InternationalGame.Instance.CurrentDate;

        if (theDate > InternationalGame.Instance.CurrentDate)
        {
            if (!InternationalGame.Instance.playerRatingCache[0].ContainsKey(playerID))
            {
                // A placeholder 0 in row 0 makes the next check valid. A 0 in row 0 means the
                // player's projection has not been filled yet.
                InternationalGame.Instance.playerRatingCache[0].Add(playerID, 0);
            }

            if (InternationalGame.Instance.playerRatingCache[0][playerID] == 0)
            {
                InternationalPlayer.FillPlayerRatingCache(playerID);
            }

            //# get the year you need
            int yearsInFuture = theDate.Year - InternationalGame.Instance.StartDate.Year;

            if (yearsInFuture <= 0)
            {
                result = (short)InternationalGame.Instance.playerRatingCache[0][playerID];
            }
            else if (yearsInFuture < 25)
            {

                result = (short)InternationalGame.Instance.playerRatingCache[yearsInFuture][playerID];
            }
            else
            {
                // Years at 25 or beyond read the last row, 24, which holds the final projected
                // rating.
                result = (short)InternationalGame.Instance.playerRatingCache[24][playerID];
            }
        }
        else
        {
            result = PlayerData.GetRating(playerID);
        }

        // Whatever the source, the result is never below 60.
        if (result < 60)
        {
            result = 60;
        }

        return result;

    }

    /// <summary>
    /// Returns 0 for an unknown player. Otherwise the age is drawn with Helpers.WeightedRand from a
    /// weight table chosen by the player's description and potential bracket.
    /// </summary>
    public static int GetPotentialAge(int playerID)
    {
        if (!PlayerData.PlayerExists(playerID))
        {
            return 0;
        }

        int rngSeedStore = InternationalGame.Instance.Random.GetSeed();
        int val = InternationalGame.Instance.Seed + playerID;
        // The seed is (game seed + playerID) * 1234 modulo 32768. The result is the same every
        // time for one player and one game seed, and the saved seed is put back afterwards.
        InternationalGame.Instance.Random.SetSeed((val * 1234) % 32768);

        int description = InternationalPlayer.GetDescription(playerID);
        int potential = InternationalPlayer.GetPotential(playerID);
        int ratingBracket = InternationalPlayer.GetPotentialAgeRatingBracket(potential);

        int age = Helpers.WeightedRand(_potentialAgeData[description][ratingBracket]);

        // For description 1, high potentials get a minimum growth age. Potential 95 or more is
        // raised to at least 25, and potential 94 to at least 24.
        if (description == 1)
        {
            if (potential >= 95)
            {
                if (age < 25)
                {
                    age = 25;
                }
            }
            else if (potential >= 94)
            {
                if (age < 24)
                {
                    age = 24;
                }
            }
        }

        InternationalGame.Instance.Random.SetSeed(rngSeedStore);

        return age;
    }

    public static int GetMatchDayRating(int playerID)
    {
        return InternationalPlayer.GetMatchDayRating(playerID, InternationalGame.Instance.CurrentDate);
    }

    public static int GetMatchDayRating(int playerID, DateTime theDate)
    {
        if (theDate == DateTime.MinValue)
        {
            theDate = InternationalGame.Instance.CurrentDate;
        }
        int rating = 0;

        // Averages the rating at the date with the rating one year later. On the current date, the
        // first value comes from PlayerData and the second from the cache. Math.Round rounds
        // halves to even, so 80 and 81 average 80.5, which gives 80.
        int futureRating = (int)Math.Round((InternationalPlayer.GetRatingQuick(playerID, theDate) + InternationalPlayer.GetRatingQuick(playerID, theDate.AddYears(1))) / 2.0);

        rating = futureRating;

        // A per-player tournament adjustment is added. The result is then clamped to the range 60
        // to 99.
        rating += InternationalPlayer.GetInternationalTournamentMatchDayRatingModification(playerID);

        if (rating > 99)
        {
            rating = 99;
        }

        if (rating < 60)
        {
            rating = 60;
        }

        return rating;
    }

    public static int GetInternationalTournamentMatchDayRatingModification(int playerID)
    {
        int num = InternationalGame.Instance.Random.GetSeed();
        // Uses the same seed formula as GetPotentialAge, so the adjustment is fixed for a player
        // within one game seed.
        InternationalGame.Instance.Random.SetSeed(((int)(InternationalGame.Instance.Seed + playerID) * 1234) % 32768);

        int num2 = 0;
        // A player gets an adjustment when GetRand() % 5 is 0, about one draw in five. The
        // adjustment is GetRand(-4, 4). Every other player gets 0.
        if (InternationalGame.Instance.Random.GetRand() % 5 == 0)
            num2 = InternationalGame.Instance.Random.GetRand(-4, 4);

        InternationalGame.Instance.Random.SetSeed(num);
        return num2;
    }

    public static int ChangeMorale(int playerID, int change, bool replayed)
    {
        // Only players whose country matches ManagedClub[0] are changed. replayed is not read. The
        // return value is 1 when morale was changed and 0 otherwise.
        if (InternationalPlayer.GetClubID(playerID, DateTime.MinValue) == (int)InternationalGame.Instance.ManagedClub[0].ClubID)
        {
            PlayerStatusInfo playerStatus = InternationalPlayer.GetStatus(playerID);
            // Morale stays within 1 to 10. For example, 9 + 3 gives 10 and 2 - 5 gives 1.
            playerStatus.morale = Math.Max(1, Math.Min(10, playerStatus.morale + change));
            return 1;
        }
        return 0;
    }

    #region Stats
    //Stats

    public static List<PlayerStats> GetStats(int playerID)
    {
        List<PlayerStats> stats = new List<PlayerStats>();

        int clubID = InternationalPlayer.GetClubID(playerID);
        // A player with country ID 0 gets an empty list. Any other player gets at least one row: a
        // blank PlayerStats carrying their club ID when no international appearances are found.
        if (clubID == 0)
            return stats;

        DateTime curDate = InternationalGame.Instance.CurrentDate;

        Dictionary<float, PlayerStats> mapInt = InternationalPlayer.GetInternationalStats(playerID, clubID);
        if (mapInt.Count > 0)
        {
            stats.AddRange(mapInt.Values.ToArray<PlayerStats>());
        }
        if (stats.Count == 0)
        {
            stats.Add(new PlayerStats());
            stats[0].ClubID = clubID;
        }

        return stats;
    }

    /// <summary>
    /// Builds one PlayerStats entry per team the player turned out for. Entries are keyed by float
    /// indexes 0, 1, 2 and so on, in the order each team is first seen in the club's schedule.
    /// </summary>
    public static Dictionary<float, PlayerStats> GetInternationalStats(int playerID, int clubID)
    {
        Dictionary<float, PlayerStats> ret = new Dictionary<float, PlayerStats>();
        int performanceTotal = 0;
        int formCount = 0;
        List<ClubScheduleInfo> schedule = InternationalClub.GetSchedule(clubID);
        int count = schedule.Count;
        bool fixturePlayed = false;
        for (int i = 0; i < count; i++)
        {
            Fixture fixture = schedule[i].Fixture;
            // Fixtures with competitiontype 5 are skipped. Among the rest, a fixture with a
            // non-zero possession[0] is counted as played.
            if (fixture.competitiontype != 5)
            {
                if (fixture.possession[0] != 0)
                {
                    fixturePlayed = true;
                    if (fixture.clubid[0] == clubID || fixture.clubid[1] == clubID)
                    {
                        int homeIndex = -1;
                        int awayIndex = -1;
                        // Each side has 18 player slots. A slot counts only when it holds the
                        // player with a non-zero performance. The away side is searched only when
                        // the player was not found on the home side.
                        for (int j = 0; j < 18; j++)
                        {
                            if (fixture.tm1_playerid[j] == playerID && fixture.tm1_performance[j] != 0)
                            {
                                homeIndex = j;
                                break;
                            }
                        }
                        if (homeIndex == -1)
                        {
                            for (int k = 0; k < 18; k++)
                            {
                                if (fixture.tm2_playerid[k] == playerID && fixture.tm2_performance[k] != 0)
                                {
                                    awayIndex = k;
                                    break;
                                }
                            }
                        }
                        if (homeIndex != -1 || awayIndex != -1)
                        {
                            int statsClubID = 0;
                            if (homeIndex != -1)
                            {
                                statsClubID = fixture.clubid[0];
                            }
                            else if (awayIndex != -1)
                            {
                                statsClubID = fixture.clubid[1];
                            }
                            int statsIndex = -1;
                            // Keys are always 0 to Count - 1, so scanning that range finds an
                            // existing entry for this team.
                            for (int l = 0; l < ret.Count; l++)
                            {
                                if (ret[(float)l].ClubID == statsClubID)
                                {
                                    statsIndex = l;
                                    break;
                                }
                            }
                            if (statsIndex == -1)
                            {
                                statsIndex = ret.Count;
                                // The running performance total and form count start again when a
                                // new team entry is created. The total feeds the AvP average.
                                performanceTotal = 0;
                                formCount = 0;
                                ret.Add((float)statsIndex, new PlayerStats());
                                ret[(float)statsIndex].associationid = statsClubID;
                                ret[(float)statsIndex].Season = "International";
                                ret[(float)statsIndex].ClubID = statsClubID;
                                ret[(float)statsIndex].Comp = "International Cup";
                            }
                            if (homeIndex != -1)
                            {
                                // timestarted 0 counts as a start and above 0 as a substitute
                                // appearance. Both add the performance to the total and to the
                                // form list.
                                if (fixture.tm1_timestarted[homeIndex] == 0)
                                {
                                    ret[(float)statsIndex].App++;
                                    performanceTotal += fixture.tm1_performance[homeIndex];
                                    ret[(float)statsIndex].form.Add(fixture.tm1_performance[homeIndex]);
                                    formCount++;
                                }
                                else if (fixture.tm1_timestarted[homeIndex] > 0)
                                {
                                    ret[(float)statsIndex].SubApp++;
                                    performanceTotal += fixture.tm1_performance[homeIndex];
                                    ret[(float)statsIndex].form.Add(fixture.tm1_performance[homeIndex]);
                                    formCount++;
                                }
                                // Bit 1 of the player's position marks a goalkeeper. A keeper gets
                                // a clean sheet when the opposing side's score is 0: score[1] for
                                // a home player and score[0] for an away player.
                                if ((PlayerData.GetPosition(playerID) & 1) != 0 && fixture.score[1] == 0)
                                {
                                    ret[(float)statsIndex].CS += 1;
                                }
                            }
                            else
                            {
                                if (fixture.tm2_timestarted[awayIndex] == 0)
                                {
                                    ret[(float)statsIndex].App++;
                                    performanceTotal += fixture.tm2_performance[awayIndex];
                                    ret[(float)statsIndex].form.Add(fixture.tm2_performance[awayIndex]);
                                    formCount++;
                                }
                                else if (fixture.tm2_timestarted[awayIndex] > 0)
                                {
                                    ret[(float)statsIndex].SubApp++;
                                    performanceTotal += fixture.tm2_performance[awayIndex];
                                    ret[(float)statsIndex].form.Add(fixture.tm2_performance[awayIndex]);
                                    formCount++;
                                }
                                if ((PlayerData.GetPosition(playerID) & 1) != 0 && fixture.score[0] == 0)
                                {
                                    ret[(float)statsIndex].CS += 1;
                                }
                            }
                            for (int m = 0; m < fixture.goal.Count; m++)
                            {
                                if (fixture.goal[m].playerid == playerID)
                                {
                                    // Goals of type 4 are recorded as own goals. Every other goal
                                    // by the player counts as scored.
                                    if (fixture.goal[m].type == 4)
                                    {
                                        ret[(float)statsIndex].OG++;
                                    }
                                    else
                                    {
                                        ret[(float)statsIndex].GS++;
                                    }
                                }
                            }
                            for (int n = 0; n < fixture.assist.Count; n++)
                            {
                                if (fixture.assist[n].playerid == playerID)
                                {
                                    ret[(float)statsIndex].Ass++;
                                }
                            }
                            if (fixture.manofmatch == playerID)
                            {
                                ret[(float)statsIndex].MoM++;
                            }
                            if (ret[(float)statsIndex].App > 0 || ret[(float)statsIndex].SubApp > 0)
                            {
                                // AvP is recomputed after each fixture as the performance total
                                // divided by starts plus substitute appearances. For example,
                                // scores of 7 and 8 over two appearances give 7.5.
                                ret[(float)statsIndex].AvP = (float)performanceTotal / (float)(ret[(float)statsIndex].App + ret[(float)statsIndex].SubApp);
                            }
                            for (int y = 0; y < fixture.yellow.Count; y++)
                            {
                                if (fixture.yellow[y].playerid == playerID)
                                {
                                    ret[(float)statsIndex].YC++;
                                }
                            }
                            for (int r = 0; r < fixture.red.Count; r++)
                            {
                                if (fixture.red[r].playerid == playerID)
                                {
                                    ret[(float)statsIndex].RC++;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                fixturePlayed = true;
            }
        }
        return ret;
    }
    #endregion

    //To swap players in and out of the teams (Currently used in signing players at a price)
    public static void SwapPlayer(int playerIn, int playerOut)
    {
        ManagedClubInter currentClub = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser];
        if (InternationalGame.Instance.g_ClubPlayer.ContainsKey(currentClub.ClubID))
        {
            ClubPlayer cp = InternationalGame.Instance.g_ClubPlayer[currentClub.ClubID];
            int num = cp.NumPlys;
            for (int i = 0; i < num; i++)
            {
                if (cp.players[i] == playerOut)
                {
                    cp.players[i] = playerIn;
                    // After the replacement, the whole squad array is re-sorted by current rating,
                    // highest first. Slots holding 0 sort with a rating of 0, which puts them at
                    // the end.
                    cp.players = (from j in cp.players
                                  orderby (j != 0) ?
                                  (int)InternationalPlayer.GetRatingQuick(j, InternationalGame.Instance.CurrentDate) : 0 descending
                                  select j).ToArray<int>();
                    for (int k = 0; k < num; k++)
                    {
                        // Matchday ratings are recalculated for the first NumPlys slots so that
                        // each one lines up with the re-sorted player order.
                        cp.matchdayratings[k] = InternationalPlayer.GetMatchDayRating(cp.players[k]);
                    }
                    // The outgoing player's status is read before the incoming player's status is
                    // created with InitInter. The first-team flags are then moved from the
                    // outgoing player to the incoming one.
                    PlayerStatusInfo outPlayerStatus = InternationalPlayer.GetStatus(playerOut);
                    PlayerStatusInfo.InitInter(currentClub.PlayerStatus, playerIn, 0);
                    PlayerStatusInfo inPlayerStatus = InternationalPlayer.GetStatus(playerIn);
                    outPlayerStatus.firstTeam = false;
                    inPlayerStatus.firstTeam = true;
                    InternationalPlayer.CheckPLayerRemovedSuccessfully(playerOut);
                    InternationalPlayer.SwapDepartingPlayerFromLineup(playerIn, playerOut);
                }
            }
        }
    }

    public static void SwapDepartingPlayerFromLineup(int playerIn, int playerOut)
    {
        ManagedClubInter currentClub = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser];
        int playerOutLineupPOsition = Array.IndexOf(currentClub.Lineup, playerOut);
        // The lineup slot changes only when the outgoing player is in the lineup and the incoming
        // ID is positive. Otherwise the lineup is left as it is.
        if (playerOutLineupPOsition != -1 && playerIn > 0)
        {
            currentClub.Lineup[playerOutLineupPOsition] = playerIn;
            Debug.Log(Player.GetName(playerIn, false) + " Replaced " + Player.GetName(playerOut, false) + " in the lineup");
        }
    }

    public static bool CheckPLayerRemovedSuccessfully(int playerID)
    {
        ManagedClubInter currentClub = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser];
        bool outIsRemoved = true;

        // Returns true when the player no longer appears in the current club's squad list, and
        // logs the result either way.
        List<int> newPlayers = InternationalClub.GetPlayers(currentClub.ClubID);
        foreach (int i in newPlayers)
        {
            if (i == playerID)
            {
                outIsRemoved = false;
            }
        }
        if (outIsRemoved)
        {
            Debug.Log(Player.GetName(playerID, false) + " Removed from team successfully");
        }
        else
        {
            Debug.Log(Player.GetName(playerID, false) + " Not Removed from team");
        }

        return outIsRemoved;

    }

    public static bool SwapPlayerCost(int playerID, int playerOutID, bool competitionStarted = false)
    {
        // Once the competition has started a swap costs 100 credits and is recorded as
        // "signplayer". Before that it is free and recorded as "playerspotlight".
        int cost = 100;
        string type = "signplayer";

        if (!competitionStarted)
        {
            cost = 0;
            type = "playerspotlight";
        }

        // With a cost of 0, any credit balance of zero or more passes this check.
        if (Game.instance.SMCredits >= cost)
        {
            // Fill in the data we need for the popup
            Player.signPlayerType = type;
            Player.signPlayerCost = cost;
            Player.signPlayerPlayerID = playerID;
            Debug.Log("InternationalPlayer ln: 1047 charge user " + cost + " credits here");

            //Do the actual swap
            InternationalPlayer.SwapPlayer(playerID, playerOutID);

            Helpers.ShowToast(Translation.GetText("player-added"));
            // The same event is sent in two forms: string values for the AppsFlyer wrapper and
            // object values for Unity Analytics. Only sign-player events carry the PlayerDataID.
            var parameters = new Dictionary<string,string>  { { "Type", Player.signPlayerType }, { "Amount", cost.ToString() } };
            var unityParams = new Dictionary<string, object>() {
                {"Type", Player.signPlayerType }, {"Amount", cost }
            };
            if (type == "signplayer")
            {
                parameters.Add("PlayerDataID", PlayerData.GetPlayerDataID(playerID).ToString());
                unityParams.Add("PlayerDataID", PlayerData.GetPlayerDataID(playerID));
            }
            AppsFlyerPluginWrapper.TrackRichEvent("InGamePurchase", parameters);
            UnityEngine.Analytics.Analytics.CustomEvent("InGamePurchase", unityParams);

            return true;
        }
        else
        {
            // When the user has too few credits, no swap happens and false is returned after the
            // modal is shown.
            Player.ShowNotEnoughCreditsModal();
        }
        return false;
    }

    /// <summary>
    /// Counts the club's squad members that are goalkeepers when isKeeper is true, and those that
    /// are not when it is false.
    /// </summary>
    public static int GetNumberOfPlayers(int clubID, bool isKeeper)
    {
        int numPlayers = 0;
        List<int> players = InternationalClub.GetPlayers(clubID);
        foreach (var player in players)
        {
            if (isKeeper)
            {
                if (PlayerData.IsGoalKeeper(player))
                    numPlayers++;
            }
            else
            {
                if (!PlayerData.IsGoalKeeper(player))
                    numPlayers++;
            }
        }
        return numPlayers;
    }

    /// <summary>
    /// Uses the same conditions as IsSuspended. It returns the remaining match-ban count, or -1
    /// when the player is not suspended. assocID and competitionID are not read.
    /// </summary>
    public static int getSuspendedNumGames(int playerID, int assocID, int competitionType, int competitionID)
    {
        bool international = false;
        int num = -1;

        if (competitionType == (int)Competition.CompetitionType.CT_INTERNATIONAL)
        {
            international = true;
        }
        // Check if player is suspended from matchban in the international comp
        if (international && InternationalGame.Instance.Competition.matchban.ContainsKey(playerID))
        {
            if (InternationalGame.Instance.Competition.matchban[playerID] > 0 && InternationalPlayer.GetClubID(playerID) != 0)
            {
                num = InternationalGame.Instance.Competition.matchban[playerID];
            }
        }

        return num;
    }
}
