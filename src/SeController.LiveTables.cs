/*
 * Builds and refreshes the match overlay's live panels: a list of the other fixtures with running
 * scores, a live league or group table, goal and card entries, team stat bars, plus camera zoom,
 * fog and camera switching. The draw methods clone a "DetailsHelper" template under a panel found
 * by path inside "OverlayCanvasMatch" and name each clone by home club id or by club name. The
 * update methods later find rows by those same names, so each draw must run before its update. The
 * fields seAllGames, seLiveScores, seLiveTable and liveScoresCounter carry the data, and
 * UpdateLivetable re-sorts seLiveTable and reorders the row objects to match.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public partial class SeController : MonoBehaviour
{
    /// <summary>
    /// Creates one row per entry of seAllGames in the all-games panel, with team names, zero scores
    /// and the translated "Versus" label. Returns at once when live scores are disabled, and an
    /// empty seAllGames creates no rows.
    /// </summary>
    private void DrawAllCurrentGamesPlayed()
    {
        if (!Constants.LIVE_SCORES_ENABLED)
        {
            return;
        }
        GameObject mainCanvas33 = GameObject.Find("OverlayCanvasMatch");

        GameObject OverViewMode33 = mainCanvas33.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel33 = OverViewMode33.transform.Find("statsPanel").gameObject;
        GameObject AllGames = statsPanel33.transform.Find("AllGames").gameObject;
        GameObject currentGamesPanel = AllGames.transform.Find("GamesContainer/ScrollView/GamesPanel").gameObject;

        // The template is a direct child of GamesPanel, so the Instantiate call below already
        // places each clone under this same panel. Each clone is activated only after its text is
        // filled.
        GameObject prefabGame = currentGamesPanel.transform.Find("DetailsHelper").gameObject;
        for (int i = 0; i < seAllGames.Count; i++)
        {
            // put the prefabTeamGames object in the Details panel so that it displays nicely aligned
            GameObject currGameObj = Instantiate(prefabGame, prefabGame.transform.parent, false);
            RectTransform currGameTransform = currGameObj.GetComponent<RectTransform>();

            // This re-parents with world position kept, which is what can displace the clone's
            // scale and is why the scale is copied back from the template a few lines below.
            currGameObj.transform.SetParent(currentGamesPanel.transform);
            // change the position
            currGameTransform.localPosition = new Vector3(transform.position.x, transform.position.y, 0);
            // spawned helper will have it's transform scale displaced so we have to fix that
            currGameObj.transform.localScale = prefabGame.transform.localScale;

            int homeClubId = seAllGames[i].homeClubID;
            int awayClubId = seAllGames[i].awayClubID;

            // NOTE: Element name is used later for populating the content with live updates.
            currGameObj.name = homeClubId.ToString();

            // Both name labels come straight from the seAllGames entry, so the names shown are
            // whatever that list holds, not values looked up by club id.
            currGameObj.transform.Find("HomeName").GetComponent<Text>().text = seAllGames[i].homeClubName;
            currGameObj.transform.Find("AwayName").GetComponent<Text>().text = seAllGames[i].awayClubName;

            // fallback data in case there are no updates coming from the live score and the scores are zero
            currGameObj.transform.Find("HomeScore").GetComponent<Text>().text = "0";
            currGameObj.transform.Find("AwayScore").GetComponent<Text>().text = "0";

            // set Versus text
            currGameObj.transform.Find("Versus").GetComponent<Text>().text = Translation.GetText("Versus");

            currGameObj.SetActive(true);
        }
    }

    /// <summary>
    /// Creates one table row per entry of seLiveTable. The shown position is the list index plus
    /// one, so seLiveTable must already be in table order when this runs. Returns at once when live
    /// scores are disabled.
    /// </summary>
    private void DrawLeagueTablesTesting(bool continentalCup)
    {
        if (!Constants.LIVE_SCORES_ENABLED)
        {
            return;
        }
        GameObject mainCanvas33 = GameObject.Find("OverlayCanvasMatch");

        GameObject OverViewMode33 = mainCanvas33.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel33 = OverViewMode33.transform.Find("statsPanel").gameObject;
        GameObject Table = statsPanel33.transform.Find("Table").gameObject;

        GameObject currentTablePanel = Table.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;

        GameObject prefabTeamTable = currentTablePanel.transform.Find("DetailsHelper").gameObject;

        int clubPos = Club.GetLeaguePosition(ManagedClubID) - 1;

        int leagueId = Club.GetLeagueDataId((short)ManagedClubID);
        int division = Club.GetDivision((short)ManagedClubID);
        League currLeague = Helpers.GetLeagueFromSeason(leagueId);

        for (int i = 0; i < seLiveTable.Count; i++)
        {
            // put the prefabTeamTable object in the Details panel so that it displays nicely aligned
            GameObject currRowObj = Instantiate(prefabTeamTable, prefabTeamTable.transform.parent, false);
            RectTransform currRowTransform = currRowObj.GetComponent<RectTransform>();

            currRowObj.transform.SetParent(currentTablePanel.transform);
            // change the position
            currRowTransform.localPosition = new Vector3(transform.position.x, transform.position.y, 0);

            // Move the start of table panel on continental competition.
            if (continentalCup)
            {
                // The same padding is assigned on every pass, so repeating it has no extra effect.
                // With an empty seLiveTable the loop never runs and the padding is left as it was.
                VerticalLayoutGroup verticalLayoutGroup = currentTablePanel.GetComponent<VerticalLayoutGroup>();
                verticalLayoutGroup.padding = new RectOffset(verticalLayoutGroup.padding.left, verticalLayoutGroup.padding.right,
                    235, verticalLayoutGroup.padding.bottom);
            }
            // spawned helper will have it's transform scale displaced so we have to fix that
            currRowObj.transform.localScale = prefabTeamTable.transform.localScale;

            // One-based position, e.g. the entry at index 0 shows as 1.
            int pos = i + 1;
            int clubId = seLiveTable[i].clubID;
            // The row name is the lookup key for UpdateLivetable, which finds rows by
            // seLiveTable[i].clubName. That value must equal Club.GetName(clubID) for those
            // lookups to succeed.
            currRowObj.name = Club.GetName(clubId);
            // ManagedClubID is passed so the managed club's row can be highlighted.
            drawLeagueRow(currRowObj, ManagedClubID, i, pos);
        }
    }

    /// <summary>
    /// Fills one table row from seLiveTable[index]. The goal difference shown here is StartingGD,
    /// and the points are currentPoints. Rows whose club name equals the managed club's name are
    /// coloured green.
    /// </summary>
    private void drawLeagueRow(GameObject currRow, int ClubID, int index, int pos)
    {
        if (!Constants.LIVE_SCORES_ENABLED)
        {
            return;
        }
        currRow.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[index].StartingGD.ToString();
        currRow.transform.Find("Points").GetComponent<Text>().text = seLiveTable[index].currentPoints.ToString();
        currRow.transform.Find("Pos").GetComponent<Text>().text = (pos).ToString();
        currRow.transform.Find("Played").GetComponent<Text>().text = seLiveTable[index].played.ToString();
        currRow.transform.Find("ClubName").GetComponent<Text>().text = seLiveTable[index].clubName;

        // The match is by name, not by id, so every entry sharing that name would be highlighted.
        if (seLiveTable[index].clubName == Club.GetName(ClubID))
        {
            currRow.transform.Find("ClubName").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("Played").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("GoalDiff").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("Pos").GetComponent<Text>().color = new Color(0, 255, 0);
            currRow.transform.Find("Points").GetComponent<Text>().color = new Color(0, 255, 0);
        }

        // Update position change indicator
        DrawleaguePositionChange(currRow, index, false);

        currRow.SetActive(true);
    }

    /// <summary>
    /// Writes the score of the event at seLiveScores[liveScoresCounter] into the game row named by
    /// that event's home club id when its event time matches the match clock. The inner loop only
    /// acts when k equals liveScoresCounter, so each pass of the outer loop applies the same single
    /// event and the result equals applying it once. When liveScoresCounter is not a valid index,
    /// nothing changes. liveScoresCounter is not advanced here.
    /// </summary>
    private void UpDateAllCurrentGamesPlayed(int minute, float time)
    {
        if (!Constants.LIVE_SCORES_ENABLED)
        {
            return;
        }
        GameObject mainCanvas33 = GameObject.Find("OverlayCanvasMatch");

        GameObject OverViewMode33 = mainCanvas33.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel33 = OverViewMode33.transform.Find("statsPanel").gameObject;
        GameObject AllGames = statsPanel33.transform.Find("AllGames").gameObject;
        GameObject currentGamesPanel = AllGames.transform.Find("GamesContainer/ScrollView/GamesPanel").gameObject;

        GameObject prefabGame = currentGamesPanel.transform.Find("DetailsHelper").gameObject;

        cMatch match = sm.match;

        // secondsInHalf squared gives 3600, the threshold on time between the two halves.
        int secondsInHalf = 60;

        for (int i = 0; i < seAllGames.Count; i++)
        {
            for (int k = 0; k < seLiveScores.Count; k++)
            {
                if (k == liveScoresCounter)
                {
                    // && binds tighter than ||. Before time 3600 the event must match minute
                    // exactly. After it, the event time must equal 60 + minute, e.g. minute 10
                    // with time 4000 matches an event at 70. At exactly 3600 neither branch
                    // matches.
                    if (minute == seLiveScores[liveScoresCounter].eventTime && time < secondsInHalf * secondsInHalf ||
                        seLiveScores[liveScoresCounter].eventTime == secondsInHalf + minute && time > secondsInHalf * secondsInHalf)
                    {
                        // A row with this name must already exist from DrawAllCurrentGamesPlayed.
                        // Otherwise Find returns null and reading .gameObject throws.
                        GameObject currGameObj = currentGamesPanel.transform.Find(seLiveScores[liveScoresCounter].homeClubID.ToString()).gameObject;

                        int homeClubId = seLiveScores[liveScoresCounter].homeClubID;
                        int awayClubId = seLiveScores[liveScoresCounter].awayClubID;

                        currGameObj.transform.Find("HomeScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].homeScore.ToString();
                        currGameObj.transform.Find("AwayScore").GetComponent<Text>().text = seLiveScores[liveScoresCounter].awayScore.ToString();
                        // This leaves only the inner loop. The outer loop over seAllGames carries
                        // on.
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Updates the two clubs of one finished or scoring fixture in the group table. It rewrites
    /// their points and goal difference, re-sorts seLiveTable by points and then goal difference,
    /// reorders the rows to match, and renumbers the first group's worth of rows. A
    /// livesScoresIndex of -1 means the fixture is the one being played, so the clubs come from
    /// sm.match.
    /// </summary>
    private void UpdateLivetable(int[] ClubID, int livesScoresIndex, bool continentalCup)
    {
        GameObject mainCanvas3 = GameObject.Find("OverlayCanvasMatch");

        GameObject overViewMode3 = mainCanvas3.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel3 = overViewMode3.transform.Find("statsPanel").gameObject;
        GameObject Table = statsPanel3.transform.Find("Table").gameObject;

        GameObject currentTablePanel = Table.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;

        GameObject prefabTeamTable = currentTablePanel.transform.Find("DetailsHelper").gameObject;


        // NOTE: Array to keep track of indexes of live scores (sorted since matches can end at different times)
        int[] iarr = new int[2];
        // ClubID[0] is treated as the home club and ClubID[1] as the away club, matched to entries
        // by name.
        if (livesScoresIndex != -1)
        {
            // We need to get the correct index to be sure we only update the correct clubs in all table leagues
            // NOTE: In a loop to prevent errors arising from the table order changing.
            for (int n = 0; n < seLiveTable.Count; n++)
            {
                if (seLiveTable[n].clubName == Club.GetName(ClubID[0]))
                {
                    iarr[0] = n;
                }
                if (seLiveTable[n].clubName == Club.GetName(ClubID[1]))
                {
                    iarr[1] = n;
                }
            }
            // NOTE: Don't allow wrong data to edit the table (in case of an unknown team)
            if (iarr[0] == 0 && iarr[1] == 0)
            {
                return;
            }

        }
        else
        {
            cMatch match = sm.match;
            // NOTE: In a loop to prevent errors arising from the table order changing.
            for (int n = 0; n < seLiveTable.Count; n++)
            {

                if (seLiveTable[n].clubName == match.fixtureInfo.home.name)
                {
                    iarr[0] = n;
                }
                if (seLiveTable[n].clubName == match.fixtureInfo.away.name)
                {
                    iarr[1] = n;
                }
            }

        }

        // The row objects are found by the clubName of the entry, which must match the names given
        // in DrawLeagueTablesTesting.
        GameObject currentHomeRow = currentTablePanel.transform.Find(seLiveTable[iarr[0]].clubName).gameObject;
        GameObject currentAwayRow = currentTablePanel.transform.Find(seLiveTable[iarr[1]].clubName).gameObject;
        currentHomeRow.transform.Find("Points").GetComponent<Text>().text = seLiveTable[iarr[0]].currentPoints.ToString();
        currentHomeRow.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[iarr[0]].currentGoalDifference.ToString();
        currentAwayRow.transform.Find("Points").GetComponent<Text>().text = seLiveTable[iarr[1]].currentPoints.ToString();
        currentAwayRow.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[iarr[1]].currentGoalDifference.ToString();

        // update the current table list
        var homeEntry = seLiveTable[iarr[0]];
        var awayEntry = seLiveTable[iarr[1]];
        // OrderByDescending is stable, so clubs level on points and goal difference keep their
        // previous order. For example, A on 10 points with +3 falls below B on 10 points with +5.
        seLiveTable = seLiveTable.OrderByDescending(value => value.currentPoints)
                        .ThenByDescending(value => value.currentGoalDifference).ToList();

        bool playerClubFound = false;
        for (int i = 0; i < seLiveTable.Count; i++)
        {
            currentHomeRow = currentTablePanel.transform.Find(seLiveTable[i].clubName).gameObject;
            // Walking the sorted list from index 0 upward moves each row to its rank. Any other
            // child of the panel, such as the template, ends up after the rows.
            currentHomeRow.transform.SetSiblingIndex(i);

        }


        int loopindex = 0;

        // The row count to renumber is the club count of group 0 of the competition of the next
        // matchday fixture. That count must not exceed seLiveTable.Count, or the indexer throws.
        ContinentalComp continentalComp = Game.instance.g_continentalCompetitions[Game.instance.g_matchday_nextfix.competitionid];
        loopindex = continentalComp.groups[0].numclubs;

        // update table positions and teams separately to prevent bugs
        int posTracker = 1;
        for (int i = 0; i < loopindex; i++)
        {
            currentHomeRow = currentTablePanel.transform.Find(seLiveTable[i].clubName).gameObject;
            currentHomeRow.transform.Find("Pos").GetComponent<Text>().text = (posTracker).ToString();
            // currentPosition is stored zero-based here, which is why firstDraw is true below: it
            // adds 1 before comparing with StartPosition.
            seLiveTable[i].currentPosition = i;
            DrawleaguePositionChange(currentHomeRow, i, true);
            posTracker++;
        }

        // Cleared only after the table has been fully redrawn.
        homeEntry.redraw = false;
        awayEntry.redraw = false;

    }

    /// <summary>
    /// The league version of the update above. It adds a fallback by club id when a name match
    /// fails or hits the wrong entry, breaks ties by club name, and renumbers as many rows as the
    /// league of the first table entry holds.
    /// </summary>
    private void UpdateLivetable(int[] ClubID, int livesScoresIndex)
    {
        GameObject mainCanvas3 = GameObject.Find("OverlayCanvasMatch");

        GameObject overViewMode3 = mainCanvas3.transform.Find("OverviewMode").gameObject;
        GameObject statsPanel3 = overViewMode3.transform.Find("statsPanel").gameObject;
        GameObject Table = statsPanel3.transform.Find("Table").gameObject;

        GameObject currentTablePanel = Table.transform.Find("ScoresContainer/ScrollView/ScoresPanel").gameObject;

        GameObject prefabTeamTable = currentTablePanel.transform.Find("DetailsHelper").gameObject;

        // NOTE: Array to keep track of indexes of live scores (sorted since matches can end at different times)
        int[] iarr = new int[2];
        if (livesScoresIndex != -1)
        {
            // We need to get the correct index to be sure we only update the correct clubs in all table leagues
            // NOTE: In a loop to prevent errors arising from the table order changing.
            for (int n = 0; n < seLiveTable.Count; n++)
            {
                if (seLiveTable[n].clubName == Club.GetName(ClubID[0]))
                {
                    iarr[0] = n;
                }
                if (seLiveTable[n].clubName == Club.GetName(ClubID[1]))
                {
                    iarr[1] = n;
                }
            }
            // NOTE: If a club can't be matched by name, we still have its team id in seLiveScores.
            // In that case we iterate through full seTable to check for team id.
            if (seLiveTable[iarr[0]].clubID != seLiveScores[livesScoresIndex].homeClubID)
            {
                for (int k = 0; k < seLiveTable.Count; k++)
                {
                    if (seLiveTable[k].clubID == seLiveScores[livesScoresIndex].homeClubID)
                    {
                        iarr[0] = seLiveTable[k].currentPosition;
                    }
                }
            }
            // The same id fallback for the away club, using the live score's away club id.
            if (seLiveTable[iarr[1]].clubID != seLiveScores[livesScoresIndex].awayClubID)
            {
                for (int k = 0; k < seLiveTable.Count; k++)
                {
                    if (seLiveTable[k].clubID == seLiveScores[livesScoresIndex].awayClubID)
                    {
                        iarr[1] = seLiveTable[k].currentPosition;
                    }
                }
            }
        }
        else
        {
            cMatch match = sm.match;
            // NOTE: In a loop to prevent errors arising from the table order changing.
            for (int n = 0; n < seLiveTable.Count; n++)
            {
                if (seLiveTable[n].clubName == match.fixtureInfo.home.name)
                {
                    iarr[0] = n;
                }
                if (seLiveTable[n].clubName == match.fixtureInfo.away.name)
                {
                    iarr[1] = n;
                }
            }

        }

        GameObject currentHomeRow = currentTablePanel.transform.Find(seLiveTable[iarr[0]].clubName).gameObject;
        GameObject currentAwayRow = currentTablePanel.transform.Find(seLiveTable[iarr[1]].clubName).gameObject;
        currentHomeRow.transform.Find("Points").GetComponent<Text>().text = seLiveTable[iarr[0]].currentPoints.ToString();
        currentHomeRow.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[iarr[0]].currentGoalDifference.ToString();
        currentAwayRow.transform.Find("Points").GetComponent<Text>().text = seLiveTable[iarr[1]].currentPoints.ToString();
        currentAwayRow.transform.Find("GoalDiff").GetComponent<Text>().text = seLiveTable[iarr[1]].currentGoalDifference.ToString();

        // update the current table list
        var homeEntry = seLiveTable[iarr[0]];
        var awayEntry = seLiveTable[iarr[1]];
        // The third key puts clubs level on points and goal difference in reverse name order under
        // the default string comparer, so "Zeta" is placed above "Alpha".
        seLiveTable = seLiveTable.OrderByDescending(value => value.currentPoints)
                                .ThenByDescending(value => value.currentGoalDifference).ThenByDescending(value => value.clubName)
                                        .ToList();
        for (int i = 0; i < seLiveTable.Count; i++)
        {
            currentHomeRow = currentTablePanel.transform.Find(seLiveTable[i].clubName).gameObject;
            currentHomeRow.transform.SetSiblingIndex(i);
        }

        // NOTE: Positions are only updated for the top league due to performance reasons.
        League currLeague = Helpers.GetLeagueFromSeason(seLiveTable[0].leagueID);

        // update table positions and teams separately to prevent bugs
        int posTracker = 1;
        // NumClubs must not exceed seLiveTable.Count. Entries beyond NumClubs keep their old Pos
        // text and currentPosition.
        for (int i = 0; i < currLeague.NumClubs; i++)
        {
            currentHomeRow = currentTablePanel.transform.Find(seLiveTable[i].clubName).gameObject;
            currentHomeRow.transform.Find("Pos").GetComponent<Text>().text = (posTracker).ToString();
            seLiveTable[i].currentPosition = i;
            DrawleaguePositionChange(currentHomeRow, i, true);
            posTracker++;
        }

        homeEntry.redraw = false;
        awayEntry.redraw = false;

    }

    /// <summary>
    /// Changes the direction of the league position arrow
    /// </summary>
    /// <param name="currRow">Row with league position arrow that needs to be updated</param>
    /// <param name="index">Index of TableLeague in league League</param>
    /// <param name="firstDraw">Whether the current position is zero-based and needs to be shifted by one</param>
    private void DrawleaguePositionChange(GameObject currRow, int index, bool firstDraw)
    {
        // Shifts the stored position by one only when it was saved zero-based by a re-sort.
        int firstDrawAdjust = 0;
        if (firstDraw)
        {
            firstDrawAdjust = 1;
        }

        // A larger number is lower in the table, so this is a drop. For example, StartPosition 4
        // with a zero-based currentPosition of 4 and firstDraw true gives 5 > 4, which shows the
        // "very poor" sprite. A result of 3 would show "very good", and 4 shows "ok". The sprite
        // is loaded from Resources on every call.
        if (seLiveTable[index].currentPosition + firstDrawAdjust > seLiveTable[index].StartPosition)
        {
            currRow.transform.Find("ArrowImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("morale_05_very_poor");
        }
        else if (seLiveTable[index].currentPosition + firstDrawAdjust < seLiveTable[index].StartPosition)
        {
            currRow.transform.Find("ArrowImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("morale_01_very_good");
        }
        else
        {
            currRow.transform.Find("ArrowImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("morale_03_ok");
        }
    }

    /// <summary>
    /// Adds one entry for a player event to the home or away scorer list by cloning that list's
    /// "Scorer1" template. Any team value other than "home" goes to the away list. The clone is
    /// named "yellow", "red" or "goal" plus playerIx, which is the key UpdateMatchEvents uses to
    /// find it again. For any other state, the clone keeps its copied name and image.
    /// </summary>
    void CreateMatchEventUI(string team, int playerIx, int state, int goalType = 0)
    {
        var mainCanvas = GameObject.Find("OverlayCanvasMatch");
        if (Game.isDesktop)
        {
            // statsPanel is a shared field, reassigned here and in UpdateMatchEvents and
            // updateMatchStats, so it always holds whichever panel was found last.
            statsPanel = mainCanvas.transform.Find("OverviewMode_Desktop/Goalscorers").gameObject;
        }
        else
        {
            statsPanel = mainCanvas.transform.Find("OverviewMode/Goalscorers").gameObject;
        }

        GameObject posPrefabHome = statsPanel.transform.Find("ScrollViewHome/HomeScorers/Scorer1").gameObject;
        GameObject posPrefabAway = statsPanel.transform.Find("ScrollViewAway/AwayScorers/Scorer1").gameObject;
        GameObject gScorerObj;
        // The simulation time in the field time is converted to match seconds. The shown minute is
        // hours * 60 + minutes + 1, so 0:00:30 shows 1 and 1:05:10 shows 66.
        TimeSpan matchTime = TimeSpan.FromSeconds(sm.match.simTimeToMatchTime(time));
        string matchMinute = (matchTime.Hours * 60 + matchTime.Minutes + 1).ToString();

        if (team == "home")
        {
            gScorerObj = Instantiate(posPrefabHome, posPrefabHome.transform.parent, false);

            gScorerObj.transform.localScale = posPrefabHome.transform.localScale;

            gScorerObj.transform.Find("Player").GetComponent<Text>().text = Player.GetShortName(sm.match.fixtureInfo.home.players[playerIx].id);
            // The player's short name and the minute are joined with a space, e.g. "Name 23".
            gScorerObj.transform.Find("Player").GetComponent<Text>().text += " " +
                (matchTime.Hours * 60 + matchTime.Minutes + 1).ToString();
        }
        else
        {
            gScorerObj = Instantiate(posPrefabAway, posPrefabAway.transform.parent, false);

            gScorerObj.transform.localScale = posPrefabAway.transform.localScale;

            gScorerObj.transform.Find("Player").GetComponent<Text>().text = Player.GetShortName(sm.match.fixtureInfo.away.players[playerIx].id);
            gScorerObj.transform.Find("Player").GetComponent<Text>().text += " " +
                (matchTime.Hours * 60 + matchTime.Minutes + 1).ToString();
        }

        switch (state)
        {
            case 301:
                gScorerObj.transform.name = "yellow" + playerIx;
                gScorerObj.transform.Find("Image").GetComponent<Image>().sprite = yellowCard;
                break;
            case 302:
                gScorerObj.transform.name = "red" + playerIx;
                gScorerObj.transform.Find("Image").GetComponent<Image>().sprite = redCard;
                // A red card also calls RemoveShadow with the sent-off player's id, looked up from
                // the same side's players array by playerIx.
                if (team == "home")
                {
                    RemoveShadow(sm.match.fixtureInfo.home.players[playerIx].id);
                }
                else
                {
                    RemoveShadow(sm.match.fixtureInfo.away.players[playerIx].id);
                }
                break;
            case 2:
                // goalType 300 appends "(OG)" and goalType 2 appends "(pen)". Any other value adds
                // no suffix.
                if (goalType == 300)
                {
                    gScorerObj.transform.Find("Player").GetComponent<Text>().text += "(OG)";
                }
                else if (goalType == 2)
                {
                    gScorerObj.transform.Find("Player").GetComponent<Text>().text += "(pen)";
                }
                gScorerObj.transform.name = "goal" + playerIx;
                gScorerObj.transform.Find("Image").GetComponent<Image>().sprite = goalIcon;
                break;
        }
        gScorerObj.SetActive(true);
    }

    /// <summary>
    /// Extends an existing event entry created by CreateMatchEventUI. The state string plus
    /// playerIx must match that entry's name, e.g. "goal" + 7 finds "goal7", and a missing entry
    /// makes Find return null, so reading .gameObject throws. It appends ", minute", switches a
    /// "yellow" entry to the secondYellow sprite, and adds an own goal or penalty suffix.
    /// </summary>
    void UpdateMatchEvents(string team, int playerIx, string state, int goalType = 0)
    {
        var mainCanvas = GameObject.Find("OverlayCanvasMatch");
        if (Game.isDesktop)
        {
            statsPanel = mainCanvas.transform.Find("OverviewMode_Desktop/Goalscorers").gameObject;
        }
        else
        {
            statsPanel = mainCanvas.transform.Find("OverviewMode/Goalscorers").gameObject;
        }

        // SCROLLVIEW IN OVERVIEW MODE:
        GameObject homeScorers = statsPanel.transform.Find("ScrollViewHome/HomeScorers").gameObject;
        GameObject awayScorers = statsPanel.transform.Find("ScrollViewAway/AwayScorers").gameObject;
        GameObject scorer = team == "home" ? homeScorers.transform.Find(state + playerIx).gameObject :
            awayScorers.transform.Find(state + playerIx).gameObject;

        TimeSpan matchTime = TimeSpan.FromSeconds(sm.match.simTimeToMatchTime(time));
        // Unlike CreateMatchEventUI, no 1 is added here, so 0:40:05 appends ", 40".
        string matchMinute = (matchTime.Hours * 60 + matchTime.Minutes).ToString();

        scorer.transform.Find("Player").GetComponent<Text>().text += ", " + matchMinute;

        if (state == "yellow")
        {
            scorer.transform.Find("Image").GetComponent<Image>().sprite = secondYellow;
        }

        if (goalType == 300)
        {
            scorer.transform.Find("Player").GetComponent<Text>().text += " (OG)";
        }
        else if (goalType == 2)
        {
            scorer.transform.Find("Player").GetComponent<Text>().text += " (pen)";
        }
    }

    /// <summary>
    /// Refreshes the six stat rows (possession, shots, shots on target, corners, yellow and red
    /// cards) from sm.matchStats, keyed by "home" and "away". It writes each side's text and
    /// resizes each bar pair.
    /// </summary>
    void updateMatchStats()
    {
        var mainCanvas = GameObject.Find("OverlayCanvasMatch");
        if (Game.isDesktop)
        {
            statsPanel = mainCanvas.transform.Find("OverviewMode_Desktop/statsPanel/Stats").gameObject;
        }
        else
        {
            statsPanel = mainCanvas.transform.Find("OverviewMode/statsPanel/Stats").gameObject;
        }

        // possession
        var divider = sm.matchStats.teams["home"].poss + sm.matchStats.teams["away"].poss;
        var homePoss = divider != 0 ? sm.matchStats.teams["home"].poss / divider * 100 : 0;
        var awayPoss = divider != 0 ? sm.matchStats.teams["away"].poss / divider * 100 : 0;

        // The "n0" format shows no decimals and uses the current culture's group separators.
        statsPanel.transform.Find("Stat1/HomeText").GetComponent<Text>().text = homePoss.ToString("n0") + " % ";
        statsPanel.transform.Find("Stat1/AwayText").GetComponent<Text>().text = awayPoss.ToString("n0") + " % ";
        updateStatsBarWidth(statsPanel.transform.Find("Stat1/StatBars").gameObject, homePoss, awayPoss);

        // shots
        statsPanel.transform.Find("Stat2/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].shot.ToString();
        statsPanel.transform.Find("Stat2/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].shot.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat2/StatBars").gameObject,
            sm.matchStats.teams["home"].shot, sm.matchStats.teams["away"].shot);

        // shots on target
        statsPanel.transform.Find("Stat3/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].shotot.ToString();
        statsPanel.transform.Find("Stat3/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].shotot.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat3/StatBars").gameObject,
            sm.matchStats.teams["home"].shotot, sm.matchStats.teams["away"].shotot);

        // corners
        statsPanel.transform.Find("Stat4/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].corner.ToString();
        statsPanel.transform.Find("Stat4/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].corner.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat4/StatBars").gameObject,
            sm.matchStats.teams["home"].corner, sm.matchStats.teams["away"].corner);

        // yellow cards
        statsPanel.transform.Find("Stat5/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].yc.ToString();
        statsPanel.transform.Find("Stat5/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].yc.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat5/StatBars").gameObject,
            sm.matchStats.teams["home"].yc, sm.matchStats.teams["away"].yc);

        // red cards
        statsPanel.transform.Find("Stat6/HomeText").GetComponent<Text>().text = sm.matchStats.teams["home"].rc.ToString();
        statsPanel.transform.Find("Stat6/AwayText").GetComponent<Text>().text = sm.matchStats.teams["away"].rc.ToString();
        updateStatsBarWidth(statsPanel.transform.Find("Stat6/StatBars").gameObject,
            sm.matchStats.teams["home"].rc, sm.matchStats.teams["away"].rc);
    }

    /// <summary>
    /// Sets the game camera's orthographic size by linear interpolation on the screen aspect ratio:
    /// 4.4 at 16:9 and 5.4 at 4:3. The result is not clamped, so wider screens go below 4.4; an
    /// aspect of 2.0 gives step -0.5 and a size of 3.9.
    /// </summary>
    void UpdateCameraZoom()
    {
        float a = (float)Screen.width / (float)Screen.height;
        float b = (16f / 9);
        float c = (4f / 3);

        float step = (a - b) / (c - b);
        float new_pv_size = 4.4f + step * (5.4f - 4.4f);

        // narrowScreen is only ever set to false here, when the aspect exceeds 16:9 by more than
        // 0.3 (about 2.08 and wider). It is never set to true.
        if ((a - b) > 0.3f)
        {
            narrowScreen = false;
        }

        // The camera is found by its full scene path, so renaming any object along that path
        // breaks this lookup.
        var gamaneraCamera = GameObject.Find("SceneManager/CameraAnchor/GameCamera").GetComponent<Camera>();
        gamaneraCamera.orthographicSize = new_pv_size;
    }

    /// <summary>
    /// Splits the bar's width between the two sides by their share, minus 5 for each bar. For
    /// example, width 300 with values 2 and 1 gives 195 and 95. When both values are zero, each bar
    /// gets half. When only one is zero, that side gets 10% and the other 90%, e.g. 25 and 265 for
    /// width 300. This keeps the zero side's bar visible.
    /// </summary>
    void updateStatsBarWidth(GameObject statBar, float homeValue, float awayValue)
    {
        RectTransform homeBar = statBar.transform.Find("StatBarHome").GetComponent<RectTransform>();
        RectTransform awayBar = statBar.transform.Find("StatBarAway").GetComponent<RectTransform>();
        var statsMaxW = statBar.GetComponent<RectTransform>().rect.width;

        if ((homeValue != 0) && (awayValue != 0))
        {
            homeBar.sizeDelta = new Vector2(statsMaxW * (homeValue / (homeValue + awayValue)) - 5, homeBar.sizeDelta.y);
            awayBar.sizeDelta = new Vector2(statsMaxW * (awayValue / (homeValue + awayValue)) - 5, awayBar.sizeDelta.y);
        }
        else if ((homeValue == 0) && (awayValue == 0))
        {
            homeBar.sizeDelta = new Vector2(statsMaxW * 0.5f - 5, homeBar.sizeDelta.y);
            awayBar.sizeDelta = new Vector2(statsMaxW * 0.5f - 5, awayBar.sizeDelta.y);
        }
        else if (homeValue == 0)
        {
            homeBar.sizeDelta = new Vector2(statsMaxW * 0.1f - 5, homeBar.sizeDelta.y);
            awayBar.sizeDelta = new Vector2(statsMaxW * 0.9f - 5, awayBar.sizeDelta.y);
        }
        else if (awayValue == 0)
        {
            homeBar.sizeDelta = new Vector2(statsMaxW * 0.9f - 5, homeBar.sizeDelta.y);
            awayBar.sizeDelta = new Vector2(statsMaxW * 0.1f - 5, awayBar.sizeDelta.y);
        }
    }

    /// <summary>
    /// Moves to the next camera, wrapping back to 0 after the last one. The index is updated first
    /// because SetFogDensity and DrawCurrentCam read currentCam. The choice is saved under
    /// "MatchCameraAngle" in PlayerPrefs before the view is switched back to the pitch.
    /// </summary>
    void NextCamera()
    {
        currentCam++;
        if (currentCam >= cameras.Length)
        {
            currentCam = 0;
        }
        SetFogDensity();
        PlayerPrefs.SetInt("MatchCameraAngle", currentCam);
        DrawCurrentCam();
        ChangeView(MatchView.Pitch, false);
    }

    /// <summary>
    /// A fogDensity of 0 turns fog off. Otherwise camera 0 gets half the density, e.g. 0.02 becomes
    /// 0.01, and every other camera gets the full value.
    /// </summary>
    void SetFogDensity()
    {
        if (fogDensity == 0)
        {
            RenderSettings.fog = false;
        }
        else
        {
            RenderSettings.fog = true;

            if (currentCam == 0)
            {
                RenderSettings.fogDensity = fogDensity / 2f;
            }
            else
            {
                RenderSettings.fogDensity = fogDensity;
            }
        }
    }

    /// <summary>
    /// Enables only cameras[0] and makes it the overlay canvas's world camera. currentCam is left
    /// unchanged, so the camera button keeps showing the selected angle, one-based.
    /// </summary>
    void ShowTopCam()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].enabled = i == 0;
        }

        var topPanelObj = topPanel;
        topPanelObj.transform.Find("CameraButton/Text").GetComponent<Text>().text = (currentCam + 1).ToString();

        var OverlayCanvasMatch = GameObject.Find("OverlayCanvasMatch");
        OverlayCanvasMatch.GetComponent<Canvas>().worldCamera = cameras[0];
    }
}
