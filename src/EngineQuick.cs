/*
 * Simulates football fixtures statistically instead of minute by minute: PlayFixture handles club
 * and continental games through Game.instance, and PlayFixtureInt handles international games
 * through InternationalGame.Instance. Each pass resets the shared per-slot stats
 * (EngineQuick_TmStats), draws a score from the summed matchday ratings of the starting eleven,
 * and decides on penalties using the cup helpers. It then places substitutions, cards, injuries
 * and goals on a 91-slot minute timeline, where each occupied minute holds a single event. Finally
 * it rates every player, fills in possession and shots, and picks the man of the match. The
 * scorer, assist and own-goal pickers, IsPlyOnPitch and FindMoM all read the tmstats and lineup
 * state that the play methods have just written, so they only make sense during or after a play
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EngineQuick {
    /// <summary>
    /// Result of IsContinentalSecondLeg. isSecondLeg is set when the fixture sits on an odd turn
    /// index of the cup. firstLegFix holds the matching earlier fixture, or null when none was
    /// found. penaltiesRequired is set when the aggregate and the away goals are both level, or
    /// when a drawn final needs a shootout. awayGoalWin is set when the aggregate is level but the
    /// away goals differ. Every flag stays false outside the cup stages.
    /// </summary>
    public class ContinentalSecondLegDetails {
        public bool isSecondLeg;
        public Fixture firstLegFix;
        public bool penaltiesRequired;
        public bool awayGoalWin;
    }

    public EngineQuick() {
    }
    
    /// <summary>
    /// A fixture counts as a continental final when its competition's cup has exactly two clubs
    /// left in InCup. Only the number of clubs still in the cup is checked, not the fixture's own
    /// turn, so any fixture of that competition gives true once the cup is down to two clubs.
    /// </summary>
    public static bool IsContinentalFinal(Fixture fixture)
    {
        bool retVal = false;
        // The competition is looked up by the fixture's competitionid, so the id must be a valid
        // key or index into g_continentalCompetitions. A null entry or a missing cup simply gives
        // false.
        ContinentalComp comp = Game.instance.g_continentalCompetitions[fixture.competitionid];

        if (comp != null && comp.cup != null && comp.cup.InCup.Count == 2)
        {
            // The last turn is the final
            retVal = true;
        }       

        return retVal;
    }

    /// <summary>
    /// Same two-clubs-left test as IsContinentalFinal, but for the single current international
    /// competition. The fixture argument is not read, so the answer depends only on
    /// InternationalGame.Instance.Competition.
    /// </summary>
    public static bool IsInterFinal(Fixture fixture)
    {
        bool retVal = false;
        InternationalComp comp = InternationalGame.Instance.Competition;

        if (comp != null && comp.cup != null && comp.cup.InCup.Count == 2)
        {
            // The last turn is the final
            retVal = true;
        }

        return retVal;
    }

    /// <summary>
    /// Works out the two-legged context of a continental cup fixture whose score has already been
    /// set. It finds the fixture's turn and, when that turn is a second leg, finds the first leg in
    /// the turn before it. It then compares the aggregate and the away goals to decide between a
    /// shootout and an away-goals winner. A final takes the single-match path and only checks for a
    /// level score. PlayFixture calls this after drawing the score and uses penaltiesRequired from
    /// the result.
    /// </summary>
    public static ContinentalSecondLegDetails IsContinentalSecondLeg(Fixture fixture)
    {
        bool isSecondLeg = false;
        Fixture firstLegFix = null;
        bool penaltiesRequired = false;
        bool awayGoalWin = false;

        ContinentalComp comp = Game.instance.g_continentalCompetitions[fixture.competitionid];

        if (comp != null)
        {
            // Only check during the cup stage and awaiting the cup draw
            // If we're awaiting the cup draw then that means the league stage has just been 
            // completed and therefore this is the last fixture of the league stage.
            if ((comp.Status == ContinentalCompStatus.CupStage || comp.Status == ContinentalCompStatus.AwaitingCupDraw) && comp.cup != null)
            {
                // Final doesn't have a second leg, the last game is the final.
                bool isFinal = comp.cup != null && comp.cup.InCup.Count == 2;

                if (!isFinal)
                {
                    // Find the fixture position in the cup            
                    List<Turn> cupTurns = comp.cup.Turn;
                    // fixIndex stays 0 when no matching fixture is found. Index 0 is even, so a
                    // missing fixture is treated as a first leg and no aggregate is computed.
                    int fixIndex = 0;                    
                    bool foundFix = false;
                    // Turns are scanned from the last one backwards, so when the same home and
                    // away pairing appears in several turns, the most recent turn wins. The break
                    // only leaves the inner loop; the foundFix test in both loop conditions stops
                    // the outer loop as well.
                    for (int i = cupTurns.Count - 1; i >= 0 && !foundFix; i--)
                    {
                        Turn t = cupTurns[i];
                        int k, k_max = t.NumFixtures;

                        for (k = 0; k < k_max && !foundFix; k++)
                        {
                            Fixture f = t.Fixture[k];

                            // A match needs both club ids in the same home and away order. The
                            // reversed pairing of the first leg therefore does not match here; it
                            // is looked up separately below.
                            if (f.clubid[0] == fixture.clubid[0] && f.clubid[1] == fixture.clubid[1])
                            {
                                fixIndex = i;
                                foundFix = true;
                                break;
                            }
                        }
                    }
                    

                    // Second leg check is easy, if the fixture index is on an "even" turn then
                    // it's a second leg.
                    if (fixIndex % 2 == 1) 
                    {
                        // Legs come in pairs of turns: turn 0 and turn 1, turn 2 and turn 3, and
                        // so on. So the first leg of odd turn i is in turn i - 1. For example, a
                        // second leg found at index 3 reads its first leg from cupTurns[2].
                        Turn turn = cupTurns[fixIndex - 1];

                        firstLegFix = null;

                        isSecondLeg = true;

                        for (int i = 0; i < turn.Fixture.Count; i++)
                        {
                            Fixture f = turn.Fixture[i];

                            // Only the first leg's home club is compared with this fixture's away
                            // club, and the first such fixture in the turn is taken.
                            if (f.clubid[0] == fixture.clubid[1]) // Note: 0 and 1 are swapped in the first leg.
                            {
                                firstLegFix = f;
                                break;
                            }
                        }

                        // If we've got a first leg fixture then we can work out if this is the last leg and do the aggregate score calc
                        if (firstLegFix != null)
                        {
                            // Both totals are built from this fixture's viewpoint. awayAggr is the
                            // total of this fixture's home club (the away side in the first leg),
                            // and homeAggr is the total of this fixture's away club. Example:
                            // first leg A 2–1 B, second leg B 1–0 A. awayAggr = 1 + 1 = 2 and
                            // homeAggr = 0 + 2 = 2, so the tie goes on to the away-goals test.
                            int[] firstLegScore = firstLegFix.score;
                            int awayAggr = fixture.score[0] + firstLegScore[1];
                            int homeAggr = fixture.score[1] + firstLegScore[0];

                            // If it's tied then we need to work out who needs to go to penalties
                            if (awayAggr == homeAggr)
                            {
                                // Equal away goals means penalties
                                if(firstLegScore[1] == fixture.score[1])
                                {
                                    // The away-goals test compares the goals each club scored on
                                    // the road: firstLegScore[1] for this fixture's home club and
                                    // fixture.score[1] for its away club. In the 2–1, 1–0 example
                                    // these are 1 and 0, so awayGoalWin is set. A 1–2 first leg
                                    // followed by a 1–2 second leg gives 2 and 2, so
                                    // penaltiesRequired is set.
                                    penaltiesRequired = true;
                                }
                                else
                                {
                                    awayGoalWin = true;
                                }
                            }
                        }
                    }
                }
                else // Final, check if it's a penalty shootout.
                {
                    // A final is played as a single match, so only this fixture's own score
                    // decides whether a shootout is needed. isSecondLeg and firstLegFix stay at
                    // their defaults on this path.
                    int lastFixScoreHome = fixture.score[0];
                    int lastFixScoreAway = fixture.score[1];

                    if (lastFixScoreHome == lastFixScoreAway)
                    {
                        penaltiesRequired = true;
                    }
                }
            }            
        }

        // A new details object is returned on every call, with false and null defaults for any
        // field the branches above did not touch.
        return new ContinentalSecondLegDetails() { isSecondLeg = isSecondLeg, firstLegFix = firstLegFix, penaltiesRequired = penaltiesRequired, awayGoalWin = awayGoalWin };
    }

    /// <summary>
    /// Returns false only when the minute slot is 0, and true for any non-zero slot whatever event
    /// type is being placed. The callers retry a random minute while this returns true, so each
    /// minute on a fixture's timeline ends up holding at most one event across both teams.
    /// </summary>
    public static bool IsTimeUsed(int eq_event_type, int eventtype) {
        if((eq_event_type == 0)) {
            return false;
        }else {
            if((((eq_event_type & 1) != 0) || ((eq_event_type & 2) != 0))) {
                if((eventtype == 8)) {
                    return true;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Uses the international or the club stats list depending on Game.isInternational. That flag
    /// must match the engine being run, otherwise the slot times are read from the wrong match. A
    /// timestart of -1 marks a bench slot that never came on.
    /// </summary>
    public static bool IsPlyOnPitch(int teamix, int plyix, int time) {
        List<EngineQuick_TmStats> eq_tmstats = (Game.isInternational ? InternationalGame.Instance.g_eq_tmstats : Game.instance.g_eq_tmstats);
        if((eq_tmstats[teamix].timestart[plyix] == -1)) {
            return false;
        }
        // The window is inclusive at both ends. A starter substituted at minute 60 has the range
        // 0–60 and the substitute has 60–90, so both count as on the pitch at minute 60. A red
        // card at minute 35 ends the player's range at 35.
        if (((time >= eq_tmstats[teamix].timestart[plyix]) && (time <= eq_tmstats[teamix].timefinnish[plyix]))) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Builds a pool of lineup slot indices grouped by position mask, in the order 57344, 8176, 14
    /// and then 1, so the slots in the first masks sit at the lowest pool indices. A slot whose
    /// position matches several masks appears more than once. The pool is capped at 18 entries. The
    /// caller keeps calling until the returned slot is on the pitch at the goal minute.
    /// </summary>
    public static int GetGoalScorer(Team tm) {
        int[] wol_outfield = new int[18];
        int wol_count = 0;
        int num_players = tm.lineup.Length;
        // Each pass walks the whole lineup, including bench slots, so the returned index is a
        // lineup slot and not a player id. The position comes from PlayerData for the player id
        // stored in that slot.
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 57344) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 8176) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 14) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 1) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        int retnum = 0;
        int tmpinc = 0;
        try {
            // The pool index is below a random bound between 1 and num_players, which makes low
            // indices, the first masks, the most likely. Example: if the inner draw gives 4, the
            // bound is 5 and the index is in 0–4. Entries past wol_count are still 0, because C#
            // arrays start zeroed. If the lookup throws, the exception is swallowed and slot 0 is
            // returned.
            tmpinc = (Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % num_players) + 1));
            retnum = wol_outfield[tmpinc];
        }catch(Exception){
        }
        
        return retnum;
    }

    /// <summary>
    /// International version of GetGoalScorer: the pool holds up to 23 entries to match the larger
    /// international lineup, and the draws come from InternationalGame.Instance.Random.
    /// </summary>
    public static int GetGoalScorerInt(TeamInter tm) {
        int[] wol_outfield = new int[23];
        int wol_count = 0;
        int num_players = tm.lineup.Length;
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 57344) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 8176) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 14) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 1) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        int retnum=0;
        int tmpinc = 0;
        try {
            tmpinc = (InternationalGame.Instance.Random.GetRand() % ((InternationalGame.Instance.Random.GetRand() % num_players) + 1));
            retnum = wol_outfield[tmpinc];
        }catch(Exception){
        }

        return retnum;
    }

    /// <summary>
    /// Builds the assist pool in the reverse mask order from GetGoalScorer, so the players that
    /// match mask 1 come first. keeperCount counts those players. The scorer argument is not read here;
    /// the caller rejects a pick equal to the scorer.
    /// </summary>
    public static int GetGoalAssist(Team tm, int scorer) {
        int keeperCount = 0;
        int[] wol_outfield = new int[18];
        int wol_count = 0;
        int num_players = tm.lineup.Length;
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 1) != 0)) {
                wol_outfield[wol_count++] = i;
                keeperCount++;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 14) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 8176) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 57344) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        // outfieldCount is the lineup length minus the number of slots that matched mask 1. With
        // an 18-slot lineup and one such player it is 17. It is the upper argument of the draw
        // below, which starts at 1. If the draw or the pool lookup throws, an error is logged and
        // the first pool entry is used instead.
        int outfieldCount = (num_players - keeperCount);
        int retnum= 0;
        int tmpindex = 0;
        try {
            tmpindex = (Game.instance.Random.GetRand(1, outfieldCount));
            retnum = wol_outfield[tmpindex];
        }catch(Exception){
            Debug.LogError("EngineQuick::GetGoalAssist failed (index: "+tmpindex+")");
            retnum = wol_outfield[0];
        }

        return retnum;
    }

    /// <summary>
    /// International version of GetGoalAssist: a pool of up to 23 entries filled in the same mask
    /// order (1, 14, 8176, 57344), with the index drawn from InternationalGame.Instance.Random. The
    /// scorer argument is not read here; PlayFixtureInt rejects a pick equal to the scorer.
    /// </summary>
    public static int GetGoalAssistInt(TeamInter tm, int scorer) {
        int keeperCount = 0;
        int[] wol_outfield = new int[23];
        int wol_count = 0;
        int num_players = tm.lineup.Length;
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 1) != 0)) {
                wol_outfield[wol_count++] = i;
                keeperCount++;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 14) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 8176) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 57344) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        int outfieldCount = (num_players - keeperCount);
        int retnum=0;
        int tmpindex = 0;
        try {
            tmpindex = (InternationalGame.Instance.Random.GetRand(1, outfieldCount));
            retnum = wol_outfield[tmpindex];
        }catch(Exception){
            Debug.LogError("EngineQuick::GetGoalAssist failed (index: " + tmpindex + ")");
            retnum = wol_outfield[0];
        }

        return retnum;
    }

    /// <summary>
    /// Picks a slot on the conceding team to be credited with an own goal. The pool uses the same
    /// order as the assist pool (masks 1, 14, 8176, 57344), so the slots at the lowest pool indices
    /// come first.
    /// </summary>
    public static int GetOwnGoalScorer(Team tm) {
        int[] wol_outfield = new int[18];
        int wol_count = 0;
        int num_players = tm.lineup.Length;
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 1) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 14) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 8176) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 57344) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }

        // The same skewed draw as GetGoalScorer, but with no try/catch, so any exception from the
        // draw or the index reaches the caller. An index past the filled part of the pool reads a
        // zeroed entry and returns slot 0.
        return wol_outfield[(Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % num_players) + 1))];
    }

    /// <summary>
    /// International version of GetOwnGoalScorer, with a 23-entry pool and the international random
    /// source. The caller re-draws until the slot is on the pitch at the chosen minute.
    /// </summary>
    public static int GetOwnGoalScorerInt(TeamInter tm) {
        int[] wol_outfield = new int[23];
        int wol_count = 0;
        int num_players = tm.lineup.Length;
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 1) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 14) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 8176) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }
        for (int i = 0; ((i < num_players) && (wol_count < wol_outfield.Length)); i++) {
            if (((PlayerData.GetPosition(tm.lineup[i]) & 57344) != 0)) {
                wol_outfield[wol_count++] = i;
            }
        }

        return wol_outfield[(InternationalGame.Instance.Random.GetRand() % ((InternationalGame.Instance.Random.GetRand() % num_players) + 1))];
    }

    /// <summary>
    /// Chooses the man of the match over all 23 slots of both international teams. The winner is
    /// the highest performance among players who were on the pitch for at least 45 minutes, with
    /// goals breaking a tie. It marks ismon on the winner's slot and returns that slot's player id
    /// from the international team array. It reads the performances written by PlayFixtureInt, so
    /// it must run after the rating loops.
    /// </summary>
    public static int FindMoMInt() {
        List<EngineQuick_TmStats> eq_tmstats = InternationalGame.Instance.g_eq_tmstats;
        int num_players = (11 + 12);
        int ply = 0;
        int tmix = 0;
        int perf = 0;
        int startt;
        int finisht;
        int playtime;

        int goals = 0;
        for (int tm = 0; tm < 2; ++tm) {
            for (int ix = 0; ix < num_players; ++ix) {
                startt = eq_tmstats[tm].timestart[ix];

                finisht = eq_tmstats[tm].timefinnish[ix];
                playtime = finisht - startt;
                // perf starts at 0, so a candidate needs a positive rating. Unused bench slots
                // have both times at -1, which gives a play time of 0, so they never qualify. When
                // both performance and goals are equal, the earlier slot or team is kept because
                // the comparisons are strict. If nobody qualifies, slot 0 of team 0 is chosen.
                if ((eq_tmstats[tm].performance[ix] > perf) && (playtime >= 45)) {
                    ply = ix;
                    tmix = tm;
                    perf = eq_tmstats[tm].performance[ix];
                    goals = eq_tmstats[tm].goal[ix];
                }else {
                    if (((eq_tmstats[tm].performance[ix] == perf) && (playtime >= 45)) && (eq_tmstats[tm].goal[ix] > goals)) {
                        ply = ix;
                        tmix = tm;
                        perf = eq_tmstats[tm].performance[ix];
                        goals = eq_tmstats[tm].goal[ix];
                    }
                }
            }
        }

        // Exactly one slot gets ismon set per call; the play methods clear every ismon flag before
        // a new fixture.
        eq_tmstats[tmix].ismon[ply] = 1;
        return InternationalGame.Instance.g_tm[tmix].lineup[ply];
       
    }

    /// <summary>
    /// Club-game version of FindMoMInt over 18 slots per team, using Game.instance stats and teams.
    /// It follows the same rules: highest performance with at least 45 minutes played, goals as a
    /// tie-break, and slot 0 of team 0 as the default.
    /// </summary>
    public static int FindMoM() {
        List<EngineQuick_TmStats> eq_tmstats = Game.instance.g_eq_tmstats;
        int num_players = (11 + 7);
        int ply = 0;
        int tmix = 0;
        int perf = 0;
        int startt;
        int finisht;
        int playtime;

        int goals = 0;
        for (int tm = 0; tm < 2; ++tm) {
            for (int ix = 0; ix < num_players; ++ix) {
                startt = eq_tmstats[tm].timestart[ix];

                finisht = eq_tmstats[tm].timefinnish[ix];
                playtime = finisht - startt;
                if ((eq_tmstats[tm].performance[ix] > perf) && (playtime >= 45)) {
                    ply = ix;
                    tmix = tm;
                    perf = eq_tmstats[tm].performance[ix];
                    goals = eq_tmstats[tm].goal[ix];
                }else {
                    if ((((eq_tmstats[tm].performance[ix] == perf) && (playtime >= 45)) && (eq_tmstats[tm].goal[ix] > goals))) {
                        ply = ix;
                        tmix = tm;
                        perf = eq_tmstats[tm].performance[ix];
                        goals = eq_tmstats[tm].goal[ix];
                    }
                }
            }
        }

        eq_tmstats[tmix].ismon[ply] = 1;

        return Game.instance.g_tm[tmix].lineup[ply];

    }

    /// <summary>
    /// Plays one club or continental fixture in place on the Fixture object, using
    /// Game.instance.g_tm as the two sides: index 0 is home and index 1 is away, matching
    /// fixture.clubid. Steps run in a fixed order. The score comes first, then penalties, then the
    /// timeline of substitutions, cards, injuries and goals built to fit that score, then ratings.
    /// Man of the match comes next because it reads the ratings, followed by match totals and club
    /// messages.
    /// </summary>
    public static void PlayFixture(Fixture fixture, DateTime fixturetime) {

        Game.instance.g_fixtureTime = fixturetime;
        
        List<EngineQuick_TmStats> tmstats = Game.instance.g_eq_tmstats;
        int[] eq_events = new int[91];
        int[] eq_goaltype = new int[91];
        int[] eq_goaltype2 = new int[91];
        Team[] tms = Game.instance.g_tm;
        int num_players = (11 + 7);
        bool fixIsContinental = (fixture.competitiontype == 4);
        // A non-zero possession marks a fixture as already played, so a second call returns
        // without changing it. Every completed run leaves possession non-zero, because the guard
        // near the end forces 50/50 when either side would be 0.
        if (((fixture.possession[0] > 0) || (fixture.possession[1] > 0))) {
            return;
        }
        // Every slot's match stats are cleared. Slots 0–10 start the match and play from minute 0
        // to 90. Slots 11–17 are marked with -1 as not yet used, which is how IsPlyOnPitch, the
        // substitution search and FindMoM tell the bench apart.
        for (int i = 0; (i < 2); ++i) {
            for (int j = 0; (j < num_players); ++j) {
                tmstats[i].performance[j] = 0;
                tmstats[i].goal[j] = 0;
                tmstats[i].assist[j] = 0;
                tmstats[i].owngoal[j] = 0;
                tmstats[i].red[j] = 0;
                tmstats[i].yellow[j] = 0;
                tmstats[i].injury[j] = 0;
                tmstats[i].ismon[j] = 0;
                if ((j < 11)) {
                    tmstats[i].timestart[j] = 0;
                    tmstats[i].timefinnish[j] = 90;
                }else {
                    tmstats[i].timestart[j] = -1;
                    tmstats[i].timefinnish[j] = -1;
                }
            }
        }
        
        // One slot per minute 0–90. Each entry ORs together the event bits placed at that minute:
        // 1 red, 2 yellow, 4 injury, 8 goal, 16 own goal and 32 substitution. eq_goaltype and
        // eq_goaltype2 hold the goal type and assist type for the same minute.
        for (int k = 0; (k < 91); k++) {
            eq_events[k] = 0;
        }
        
        int[] ti_ovr = new int[2];
        // Both sides need a lineup. Otherwise the else branch at the end sets a 0-0 score with no
        // events.
        if (((tms[0].lineup != null) && (tms[1].lineup != null))) {
            ti_ovr[0] = 0;
            ti_ovr[1] = 0;
            
            for (int side = 0; (side < 2); ++side) {
                fixture.formation[side] = new Formation();
                fixture.formation[side].formationid = tms[side].formationid;
                fixture.formation[side].clubid = tms[side].clubid;
                fixture.formation[side].time = 0;
                // A side's strength is the sum of matchday ratings for its 11 starters. Each
                // starter's id is matched against the club's player list, and the rating at the
                // same position is added. A starter who is not in the list adds nothing. Only
                // which total is larger affects the score below.
                List<int> playerIds = ClubPlayer.GetPlayers(tms[side].clubid);
                int[] playerDayRatings = null;

                try {
                    playerDayRatings = Game.instance.g_ClubPlayer[tms[side].clubid].matchdayratings;
                }catch (Exception exc) {
                    Debug.LogError("EngineQuick Playfixture error:" + exc.Message);
                }
                int num_plys = Game.instance.g_ClubPlayer[tms[side].clubid].NumPlys;
                for (int i = 0; (i < 11); ++i) {
                    for (int j = 0; (j < num_plys); ++j) {
                        if ((tms[side].lineup[i] == playerIds[j])) {
                            ti_ovr[side] = (ti_ovr[side] + playerDayRatings[j]);
                        }
                    }
                }
            }
            
            fixture.score[0] = 0;
            fixture.score[1] = 0;

            // Scores come from (r % 100) × k / 130 with integer division. The stronger side uses k
            // = 7, giving 0–5; the weaker uses k = 3, giving 0–2. Equal strength uses k = 5,
            // giving 0–3, for both sides. Example: r % 100 = 60 with k = 7 gives 420 / 130 = 3.
            if ((ti_ovr[0] > ti_ovr[1])) {
                fixture.score[0] =(((Game.instance.Random.GetRand() % 100) * 7) / 130);
                fixture.score[1] =(((Game.instance.Random.GetRand() % 100) * 3) / 130);
            }else {
                if ((ti_ovr[1] > ti_ovr[0])) {
                    fixture.score[1] =(((Game.instance.Random.GetRand() % 100) * 7) / 130);
                    fixture.score[0] =(((Game.instance.Random.GetRand() % 100) * 3) / 130);
                }else {
                    fixture.score[0] =(((Game.instance.Random.GetRand() % 100) * 5) / 130);
                    fixture.score[1] = fixture.score[0];
                }
            }

            // A level score forces a shootout for competition type 3. For type 4 it forces one
            // only in the final; other continental games go through the two-leg check below.
            bool requiresPenaltyShootout = false;
            if (fixture.score[0] == fixture.score[1]) {
                if (fixture.competitiontype == 3) {
                    requiresPenaltyShootout = true;
                } else if (fixture.competitiontype == 4) {
                    // More complicated, we need to find out how many cup fixtures have been played between these
                    // two teams. There will be two if we needed a second leg for a home and away competition stage.
                    // Only a final will have just one leg, it'll never have 3, and a penalty shootout is
                    // always required if it's tied.
                    requiresPenaltyShootout = IsContinentalFinal(fixture);               
                }
            }

            // Every continental fixture not already sent to penalties is checked as a possible
            // second leg, even when its own score is not level, because a level aggregate can
            // still need a shootout. The same check also covers a drawn final, which
            // IsContinentalSecondLeg reports as needing penalties.
            if (fixture.competitiontype == 4 && !requiresPenaltyShootout)
            {
                ContinentalSecondLegDetails continentalDetails = IsContinentalSecondLeg(fixture);                
                requiresPenaltyShootout = continentalDetails.penaltiesRequired;
            }

            if (requiresPenaltyShootout)
            {
                // Full penalty rounds only
                int[] scores = Helpers.GetPenScore(Game.instance.Random.GetRand() % 100, (Game.instance.Random.GetRand() % 2) == 0);
                // The shootout result comes from Helpers.GetPenScore with a random value from 0 to
                // 99 and a random flag, and is stored separately from the match score.
                fixture.pen[0] = scores[0];
                fixture.pen[1] = scores[1];
            }

            // teamix is 0 for a home win, 1 for an away win and 2 for a draw. It selects the
            // rating ranges and the possession and shots ranges further down.
            int teamix;
            if ((fixture.score[0] > fixture.score[1])) {
                teamix = 0;
            }else {
                if ((fixture.score[0] < fixture.score[1])) {
                    teamix = 1;
                }else {
                    teamix = 2;
                }
            }
            int heavyWin;
            // The heavy-win margin is drawn separately for each side as 3 or 4 goals. For example,
            // a 4–1 result is always heavy, while 3–0 is heavy only when that side's draw gave 3.
            // Note that heavyWin applies to the ratings of both teams.
            if (((fixture.score[0] >= (fixture.score[1] + (3 + 
                (Game.instance.Random.GetRand() % 2)))) || 
                ( fixture.score[1] >= (fixture.score[0] + (3 + 
                (Game.instance.Random.GetRand() % 2)))))) {
                heavyWin = 1;
            }
            else { 
                heavyWin = 0;
            }
            int goalix = 0;
            int subix = 0;
            int tmpix = 0;
            int skillp;
            int skilld;
            int skillt;
            int skillc;
            int to_n;
            int to_o;
            int to_p;
            int to_t;
            int to_c;
            // The event passes run once for each side. eq_events is shared across both passes, so
            // the second team's events cannot use minutes already taken by the first team.
            for (int tm = 0; (tm < 2); ++tm) {
                // skillc is the 1-in-N chance of a straight red on each of 6 attempts. to_c is the
                // 1-in-N chance of a booking on each of 6 attempts.
                if (((goalix == 1) && ((Game.instance.Random.GetRand() % 4) == 0))) {
                    skillc=80;
                    to_c = 3;
                }else {
                    skillc = 160;
                    to_c = 6;
                }
                // A tackling style of 3 is neutral. Each step above 3 lowers skillc by 20 and to_c
                // by 2, and each step below 3 raises them. Example: style 5 gives skillc 120 and
                // to_c 2 (a booking on half the attempts); style 1 gives 200 and 10.
                if ((tms[tm].tacklingstyle > 3)) {
                    tmpix = (tms[tm].tacklingstyle - 3);
                    skillc -= (20 * tmpix);
                    to_c -= (2 * tmpix);
                }
                if ((tms[tm].tacklingstyle < 3)) {
                    tmpix = (3 - tms[tm].tacklingstyle);
                    skillc += (20 * tmpix);
                    to_c += (2 * tmpix);
                }
                // skillp, skilld and skillt are the 1-in-N chances of a penalty goal, a dead-ball
                // goal and a dead-ball-taker assist. They move by one per step of the opponent's
                // tackling style away from 3. For example, an opponent with style 5 gives 23, 8
                // and 8, so rougher opponents concede more set-piece goals.
                skillp = 25;
                skilld = 10;
                skillt = 10;
                if ((tms[(1 - tm)].tacklingstyle > 3)) {
                    tmpix = (tms[(1 - tm)].tacklingstyle - 3);
                    skillp -= tmpix;
                    skilld -= tmpix;
                    skillt -= tmpix;
                }
                if ((tms[(1 - tm)].tacklingstyle < 3)) {
                    tmpix = (3 - tms[(1 - tm)].tacklingstyle);
                    skillp += tmpix;
                    skilld += tmpix;
                    skillt += tmpix;
                }
                // Up to three substitutions per side, each with a 1-in-6 chance. The minute is
                // drawn from 30–80, and a minute already holding any event is re-drawn.
                for (int n = 0; (n < 3); ++n) {
                    if (((Game.instance.Random.GetRand() % 6) == 0)) {
                        to_n = ((Game.instance.Random.GetRand() % 51) + 30);
                        while (IsTimeUsed(eq_events[to_n], 32)) {
                            to_n = ((Game.instance.Random.GetRand() % 51) + 30);
                        }
                        // The player taken off is drawn from slots 1–10, so slot 0 is never
                        // substituted. It is re-drawn until the player still has a finish time of
                        // 90, meaning not already off for a substitution, red card or injury.
                        to_o = ((Game.instance.Random.GetRand() % 10) + 1);
                        while ((tmstats[tm].timefinnish[to_o] < 90)) {
                            to_o = ((Game.instance.Random.GetRand() % 10) + 1);
                        }
                        int pos = 0;
                        
                        // The replacement should share the outgoing player's position group,
                        // tested in the order mask 14, then 8176, then 57344. If none of these
                        // match, pos stays 0 and the bench search below can never succeed.
                        if (((PlayerData.GetPosition(tms[tm].lineup[to_o]) & 14) != 0)) {
                            pos=14;
                        }else {
                            if (((PlayerData.GetPosition(tms[tm].lineup[to_o]) & 8176) != 0)) {
                                pos = 8176;
                            }else {
                                if (((PlayerData.GetPosition(tms[tm].lineup[to_o]) & 57344) != 0)) {
                                    pos = 57344;
                                }
                            }
                        }
                        int allok = 0;
                        // Searches bench slots 11–17 in order. It skips empty or unknown player
                        // ids and players whose position has bit 1, and takes the first unused
                        // player whose position shares a bit with pos.
                        for (int j = 11; (j < 18); ++j) {
                            subix = j;
                            if ((PlayerData.PlayerExists(tms[tm].lineup[subix])==false
                                || tms[tm].lineup[subix] == 0))
                            {
                                Debug.LogError("*** player data undefined - ic1: " + tm + " plyon: " + subix + " lineup count:" + 
                                    tms[tm].lineup.Length + " lineup-pid: " + tms[tm].lineup[subix] + " ***");
                                continue;
                            }
                            if (((PlayerData.GetPosition(tms[tm].lineup[subix]) & 1) != 0)) {
                                continue;
                            }

                            if ((((PlayerData.GetPosition(tms[tm].lineup[subix]) & pos) != 0) && (tmstats[tm].timestart[subix] == -1))) {
                                allok = 1;
                                break;
                            }
                        }
                        // With no positional match, a random slot from 11–13 is tried. The stop
                        // scan looks over slots 0–13 for any unused player whose position is not
                        // exactly 1. Only after that does the while loop re-draw among 11–13 for
                        // an unused player without bit 1.
                        if ((allok == 0)) {
                            subix = ((Game.instance.Random.GetRand() % 3) + 11);
                            //catch all if they are all outfielders and we
                            //want a gk
                            bool stop = false;
                            for (int j = 0; (j < 14); ++j) {
                                if (((tmstats[tm].timestart[j] == -1) && 
                                    (PlayerData.GetPosition(tms[tm].lineup[j]) != 1))) {
                                    stop = true;
                                }
                            }
                            if (!stop) {
                                // This break leaves the substitution loop, not only the bench
                                // search. When no usable bench player is left, this team gets no
                                // further substitution attempts in this fixture.
                                break;
                            }
                            while (((tmstats[tm].timestart[subix] != -1) 
                                        || ((PlayerData.GetPosition(tms[tm].lineup[subix]) & 1) != 0))) {
                                subix = ((Game.instance.Random.GetRand() % 3) + 11);
                            }
                        }
                        // The Sub entry stores player ids taken from the lineup, while tmstats is
                        // indexed by lineup slot. The outgoing player's range ends at the minute
                        // drawn, and the substitute then plays from that minute to 90.
                        fixture.sub.Add(new Sub());
                        int substitutionIndex = (fixture.sub.Count - 1);
                        fixture.sub[substitutionIndex].playeroffid = tms[tm].lineup[to_o];
                        fixture.sub[substitutionIndex].playeronid = tms[tm].lineup[subix];
                        fixture.sub[substitutionIndex].time = to_n;
                        substitutionIndex = (substitutionIndex + 1);
                        tmstats[tm].timefinnish[to_o] = to_n;
                        tmstats[tm].timestart[subix] = to_n;
                        tmstats[tm].timefinnish[subix] = 90;
                        // Setting bit 32 takes this minute off the shared timeline, so later draws
                        // of other events skip it.
                        eq_events[to_n] = (eq_events[to_n] | 32);
                    }
                }
                // Straight reds: six attempts, each with a 1-in-skillc chance. The card goes to a
                // slot from 1–17 who is on the pitch at the chosen minute. The red card ends the
                // player's range at that minute, so later events in this fixture cannot pick them.
                for (int n = 0; (n < 6); ++n) {
                    if (((Game.instance.Random.GetRand() % skillc) == 0)) {
                        to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        while (IsTimeUsed(eq_events[to_n], 1)) {
                            to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        }
                        // Slot 0 is excluded from cards and injuries, and the loop keeps
                        // re-drawing until IsPlyOnPitch holds. A slot that came on later or left
                        // earlier can only be picked at a minute inside its range.
                        to_p = ((Game.instance.Random.GetRand() % (num_players - 1)) + 1);
                        while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                            to_p = ((Game.instance.Random.GetRand() % (num_players - 1)) + 1);
                        }
                        fixture.red.Add(new GameEvent());
                        int redIndex = (fixture.red.Count - 1);
                        fixture.red[redIndex].playerid = tms[tm].lineup[to_p];
                        fixture.red[redIndex].time = to_n;
                        redIndex = (redIndex + 1);
                        tmstats[tm].red[to_p] = 1;
                        tmstats[tm].timefinnish[to_p] = to_n;
                        eq_events[to_n] = (eq_events[to_n] | 1);
                    }
                }
                // Bookings: six attempts, each with a 1-in-to_c chance, on an on-pitch slot from
                // 1–17 at a free minute. A first booking records a yellow. A second booking
                // records both a yellow and a red at the same minute and ends the player's time
                // there.
                for (int n = 0; (n < 6); ++n) {
                    if (((Game.instance.Random.GetRand() % to_c) == 0)) {
                        to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        while (IsTimeUsed(eq_events[to_n], 2)) {
                            to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        }
                        to_p = ((Game.instance.Random.GetRand() % (num_players - 1)) + 1);
                        while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                            to_p = ((Game.instance.Random.GetRand() % (num_players - 1)) + 1);
                        }
                        // An attempt that lands on a player already sent off is dropped and uses
                        // up that attempt. The minute drawn for it stays free, because no bit has
                        // been set yet.
                        if ((tmstats[tm].red[to_p] > 0)) {
                            continue;
                        }
                        if ((tmstats[tm].yellow[to_p] == 0)) {
                            fixture.yellow.Add(new GameEvent());
                            int yellowIndex = (fixture.yellow.Count - 1);
                            fixture.yellow[yellowIndex].playerid = tms[tm].lineup[to_p];
                            fixture.yellow[yellowIndex].time = to_n;
                            yellowIndex = (yellowIndex + 1);
                            tmstats[tm].yellow[to_p] = 1;
                            eq_events[to_n] = (eq_events[to_n] | 2);
                        }else {
                            // The yellow count goes to 2 here, but the rating loop only tests for
                            // a value above zero, so the red branch there decides the rating.
                            fixture.yellow.Add(new GameEvent());
                            int yellowIndex = (fixture.yellow.Count - 1);
                            fixture.yellow[yellowIndex].playerid = tms[tm].lineup[to_p];
                            fixture.yellow[yellowIndex].time = to_n;
                            yellowIndex = (yellowIndex + 1);
                            tmstats[tm].yellow[to_p]++;
                            eq_events[to_n] = (eq_events[to_n] | 2);
                            fixture.red.Add(new GameEvent());
                            int redIndex = (fixture.red.Count - 1);
                            fixture.red[redIndex].playerid = tms[tm].lineup[to_p];
                            fixture.red[redIndex].time = to_n;
                            redIndex = (redIndex + 1);
                            tmstats[tm].red[to_p] = 1;
                            tmstats[tm].timefinnish[to_p] = to_n;
                            eq_events[to_n] = (eq_events[to_n] | 1);
                        }
                    }
                }

                // Injuries are skipped for every continental fixture. When a user club exists (a
                // non-zero id), they are also skipped unless both clubs share the user club's
                // association id. With no user club, domestic fixtures always allow injuries.
                bool ret = true;
                // not injurys for continental
                if (fixIsContinental) {
                    ret = false;
                } else {

                    int clid = Game.GetCurrentUserClubID();
                    if (clid != 0) {
                        int leagid = Club.GetAssociationID(clid);
                        if (Club.GetAssociationID(fixture.clubid[0]) != leagid ||
                            Club.GetAssociationID(fixture.clubid[1]) != leagid) {
                            ret = false;
                        }
                    }
                }
                
                if (ret) {
                    // Six attempts with a 1-in-24 chance each, using the same free-minute and
                    // on-pitch rules as cards. The injured player's range ends at the injury
                    // minute.
                    for (int n = 0; (n < 6); ++n) {
                        if (((Game.instance.Random.GetRand() % 24) == 0)) {
                            to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                            while (IsTimeUsed(eq_events[to_n], 4)) {
                                to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                            }
                            to_p = ((Game.instance.Random.GetRand() % (num_players - 1)) + 1);
                            while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                                to_p = ((Game.instance.Random.GetRand() % (num_players - 1)) + 1);
                            }
                            fixture.injury.Add(new Injury());
                            int injuryIndex = (fixture.injury.Count - 1);
                            fixture.injury[injuryIndex].playerid = tms[tm].lineup[to_p];
                            fixture.injury[injuryIndex].time = to_n;
                            // The length is nested as r1 % (r2 % (r3 % 83 + 1) + 1) + 2, giving
                            // 2–84 with strong weight on short values. Example: r3 % 83 = 9 gives
                            // a bound of 10; r2 % 10 = 4 gives a bound of 5; r1 % 5 = 3 gives a
                            // length of 5.
                            fixture.injury[injuryIndex].length = ((Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % 83) + 1)) + 1)) + 2);
                            // The injury type is drawn from the ids that InjuriesData lists for
                            // this length, or 0 when the list is empty.
                            List<int> injuryIds = InjuriesData.GetInjuryIDsFromLength(fixture.injury[injuryIndex].length);
                            if (injuryIds.Count > 0) {
                                fixture.injury[injuryIndex].type = injuryIds[Game.instance.Random.GetRand() % injuryIds.Count];
                            }else {
                                fixture.injury[injuryIndex].type = 0;
                            }
                            injuryIndex = (injuryIndex + 1);
                            tmstats[tm].injury[to_p] = 1;
                            tmstats[tm].timefinnish[to_p] = to_n;
                            eq_events[to_n] = (eq_events[to_n] | 4);
                        }
                    }
                }
                // One goal event per goal in this side's score, so the number of events always
                // matches fixture.score. Each event uses a minute with no earlier event of any
                // kind.
                for (int n = 0; (n < fixture.score[tm]); n++) {
                    // A 1-in-240 chance makes this goal an own goal. It still counts toward this
                    // side's score, but the goal entry names a player of the opposing team and
                    // raises their owngoal count, which costs them a rating point.
                    if (((Game.instance.Random.GetRand() % 240) == 0)) {
                        to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        while (IsTimeUsed(eq_events[to_n], 16)) {
                            to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        }
                        // The opposing side is indexed as 1 - tm, both for the lineup and for the
                        // on-pitch check, so the own-goal scorer is re-drawn until they are on the
                        // pitch at the goal minute.
                        to_p = GetOwnGoalScorer(tms[(1 - tm)]);
                        while ((IsPlyOnPitch((1 - tm), to_p, to_n) == false)) {
                            to_p = GetOwnGoalScorer(tms[(1 - tm)]);
                        }
                        eq_events[to_n] = (eq_events[to_n] | 16);
                        eq_goaltype[to_n] = 4;
                        eq_goaltype2[to_n] = 0;
                        fixture.goal.Add(new Goal());
                        int goalIndex = (fixture.goal.Count - 1);
                        fixture.goal[goalIndex].playerid = tms[(1 - tm)].lineup[to_p];
                        fixture.goal[goalIndex].time = to_n;
                        fixture.goal[goalIndex].type = eq_goaltype[to_n];
                        goalIndex = (goalIndex + 1);
                        tmstats[(1 - tm)].owngoal[to_p]++;
                    }else {
                        to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        while (IsTimeUsed(eq_events[to_n], 8)) {
                            to_n = ((Game.instance.Random.GetRand() % 90) + 1);
                        }
                        eq_events[to_n] = (eq_events[to_n] | 8);
                        // The goal type is tried in this order: penalty (type 1, 1 in skillp),
                        // dead ball (type 2, 1 in skilld), corner (type 3, 1 in 4000), then open
                        // play (type 0). The set-piece types need the designated taker on the
                        // pitch at that minute and record no assist. penaltytaker, deadballtaker
                        // and cornertaker are used as lineup slot indices.
                        if (((Game.instance.Random.GetRand() % skillp) == 0) 
                                    && IsPlyOnPitch(tm, tms[tm].penaltytaker, to_n)) {
                            to_p = tms[tm].penaltytaker;
                            eq_goaltype[to_n] = 1;
                            eq_goaltype2[to_n] = 0;
                        }else {
                            if (((Game.instance.Random.GetRand() % skilld) == 0) 
                                        && IsPlyOnPitch(tm, tms[tm].deadballtaker, to_n )) {
                                to_p = tms[tm].deadballtaker;
                                eq_goaltype[to_n] = 2;
                                eq_goaltype2[to_n] = 0;
                            }else {
                                if (((Game.instance.Random.GetRand() % 4000) == 0) 
                                            && IsPlyOnPitch(tm, tms[tm].cornertaker, to_n)) {
                                    to_p = tms[tm].cornertaker;
                                    eq_goaltype[to_n] = 3;
                                    eq_goaltype2[to_n] = 0;
                                }else {
                                    // Open-play scorers are re-drawn until on the pitch at the
                                    // goal minute. Only this branch records an assist.
                                    to_p = GetGoalScorer(tms[tm]);
                                    while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                                        to_p = GetGoalScorer(tms[tm]);
                                    }
                                    eq_goaltype[to_n] = 0;

                                    // The assist type is tried in this order: dead-ball taker
                                    // (type 1, 1 in skillt), corner taker (type 2, 1 in 25), then
                                    // a general pick (type 0). A designated taker only assists
                                    // when on the pitch at that minute and not the scorer.
                                    if (((Game.instance.Random.GetRand() % skillt) == 0) 
                                                && IsPlyOnPitch(tm, tms[tm].deadballtaker, to_n) && tms[tm].deadballtaker != to_p) {
                                        to_t = tms[tm].deadballtaker;
                                        eq_goaltype2[to_n] = 1;
                                    }else {
                                        if (((Game.instance.Random.GetRand() % 25) == 0) 
                                                    && IsPlyOnPitch(tm, tms[tm].cornertaker, to_n) && tms[tm].cornertaker != to_p) {
                                            to_t = tms[tm].cornertaker;
                                            eq_goaltype2[to_n] = 2;
                                        }else {
                                            // Re-draws until the assister is on the pitch and is
                                            // not the scorer. GetGoalAssist ignores the scorer
                                            // argument, so this loop is the only thing that keeps
                                            // the scorer from assisting their own goal.
                                            to_t = GetGoalAssist(tms[tm], to_p);
                                            while ((IsPlyOnPitch(tm, to_t, to_n) == false) || (to_t == to_p)) {
                                                to_t = GetGoalAssist(tms[tm], to_p);
                                            }
                                            eq_goaltype2[to_n] = 0;
                                        }
                                    }

                                    fixture.assist.Add(new Assist());
                                    int assistIndex = (fixture.assist.Count - 1);
                                    fixture.assist[assistIndex].playerid = tms[tm].lineup[to_t];
                                    fixture.assist[assistIndex].time = to_n;
                                    fixture.assist[assistIndex].type = eq_goaltype2[to_n];
                                    tmstats[tm].assist[to_t]++;
                                    assistIndex = (assistIndex + 1);
                                }
                            }
                        }
                        // to_p is a lineup slot for every branch that reaches here, so the goal
                        // entry stores that slot's player id and raises that slot's goal count.
                        fixture.goal.Add(new Goal());
                        int goalIndex = (fixture.goal.Count - 1);
                        fixture.goal[goalIndex].playerid = tms[tm].lineup[to_p];
                        fixture.goal[goalIndex].time = to_n;
                        fixture.goal[goalIndex].type = eq_goaltype[to_n];
                        goalIndex = (goalIndex + 1);
                        tmstats[tm].goal[to_p]++;
                    }
                    subix = (subix + 1);
                }
            }
            //player performances
            int res = 0;
            // Rates every home lineup slot and copies its id and times into the fixture arrays.
            // Slots that never came on (timestart -1) get 0. The values written to tmstats
            // performance are the ones FindMoM compares.
            for (int i = 0; (i < tms[0].lineup.Length); ++i) {
                fixture.tm1_playerid[i] = tms[0].lineup[i];
                fixture.tm1_timestarted[i] = tmstats[0].timestart[i];
                fixture.tm1_timefinished[i] = tmstats[0].timefinnish[i];
                if ((fixture.tm1_timestarted[i] >= 0)) {
                    if ((teamix == 0)) {
                        // Base ratings: 6 plus 0–2 plus 0–2 (6–10) for a win, 5 plus 0–1 plus 0–2
                        // (5–8) for a loss, and 5 plus 0–2 plus 0–2 (5–9) for a draw.
                        res = (6 + ((Game.instance.Random.GetRand() % 3) + (Game.instance.Random.GetRand() % 3)));
                    }else {
                        if ((teamix == 1)) {
                            res = (5 + ((Game.instance.Random.GetRand() % 2) + (Game.instance.Random.GetRand() % 3)));
                        }else {
                            res = (5 + ((Game.instance.Random.GetRand() % 3) + (Game.instance.Random.GetRand() % 3)));
                        }
                    }
                    // A heavy win in either direction adds 0 or 1 to this team as well, capped at
                    // 10.
                    if ((heavyWin == 1)) {
                        res = (res + (Game.instance.Random.GetRand() % 2));
                        if ((res > 10)) {
                            res = 10;
                        }
                    }
                    // Adjustments in order: minus 1 for an own goal; a red sets −2, otherwise a
                    // yellow gives minus 1; a floor of 3; plus 1 for scoring; plus 1 more for
                    // three or more goals; a cap of 10. Example: a red-carded player who scored
                    // goes −2 → 3 → 4.
                    if ((tmstats[0].owngoal[i] > 0)) {
                        res--;
                    }
                    if ((tmstats[0].red[i] > 0)) {
                        res = -2;
                    }else {
                        if ((tmstats[0].yellow[i] > 0)) {
                            res--;
                        }
                    }
                    if ((res < 3)) {
                        res = 3;
                    }
                    if ((tmstats[0].goal[i] > 0)) {
                        res++;
                    }
                    if ((tmstats[0].goal[i] >= 3)) {
                        res++;
                    }
                    if ((res > 10)) {
                        res = 10;
                    }
                }else {
                    res = 0;
                }
                tmstats[0].performance[i] = res;
                fixture.tm1_performance[i] = res;
            }
            // Same rating rules for the away side, with the winner and loser cases swapped so that
            // teamix 1 gets the 6–10 range.
            for (int i = 0, i_max= tms[1].lineup.Length; (i < i_max); ++i) {
                fixture.tm2_playerid[i] = tms[1].lineup[i];
                fixture.tm2_timestarted[i] = tmstats[1].timestart[i];
                fixture.tm2_timefinished[i] = tmstats[1].timefinnish[i];
                if ((fixture.tm2_timestarted[i] >= 0)) {
                    if ((teamix == 1)) {
                        res = (6 + 
                                    ((Game.instance.Random.GetRand() % 3) + 
                                    (Game.instance.Random.GetRand() % 3)));
                    }else {
                        if ((teamix == 0)) {
                            res = (5 + 
                                        ((Game.instance.Random.GetRand() % 2) + 
                                        (Game.instance.Random.GetRand() % 3)));
                        }else {
                            res = (5 + 
                                        ((Game.instance.Random.GetRand() % 3) + 
                                        (Game.instance.Random.GetRand() % 3)));
                        }
                    }
                    if ((heavyWin == 1)) {
                        res = (res + (Game.instance.Random.GetRand() % 2));
                        if ((res > 10)) {
                            res = 10;
                        }
                    }
                    if ((tmstats[1].owngoal[i] > 0)) {
                        res--;
                    }
                    if ((tmstats[1].red[i] > 0)) {
                        res = -2;
                    }else {
                        if ((tmstats[1].yellow[i] > 0)) {
                            res--;
                        }
                    }
                    if ((res < 3)) {
                        res = 3;
                    }
                    if ((tmstats[1].goal[i] > 0)) {
                        res++;
                    }
                    if ((tmstats[1].goal[i] >= 3)) {
                        res++;
                    }
                    if ((res > 10)) {
                        res = 10;
                    }
                }else {
                    res = 0;
                }
                tmstats[1].performance[i] = res;
                fixture.tm2_performance[i] = res;
            }
            
            // Possession and shots ranges. A heavy winner gets 70 − r % (r % 25 + 1), which is
            // 46–70 possession, and 12–20 shots. A normal winner gets 46–65 and 9–17 shots. The
            // loser gets the rest of 100 and 4–14 shots. A draw gives 40–59 possession and 7–15
            // shots each.
            if ((teamix == 0)) {
                if ((heavyWin == 1)) {
                    fixture.possession[0] = (70 - (Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % 25) + 1)));
                    fixture.shotsongoal[0] = (12 + ((Game.instance.Random.GetRand() % 5) + (Game.instance.Random.GetRand() % 5)));
                }else {
                    fixture.possession[0] = (65 - (Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % 20) + 1)));
                    fixture.shotsongoal[0] = (9 + ((Game.instance.Random.GetRand() % 5) + (Game.instance.Random.GetRand() % 5)));
                }
                fixture.possession[1] = (100 - fixture.possession[0]);
                fixture.shotsongoal[1] = (4 + ((Game.instance.Random.GetRand() % 6) + (Game.instance.Random.GetRand() % 6)));
            }
            else if ((teamix == 1)) {
                if ((heavyWin == 1)) {
                    fixture.possession[1] = (70 - (Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % 25) + 1)));
                    fixture.shotsongoal[1] = (12 + ((Game.instance.Random.GetRand() % 5) + (Game.instance.Random.GetRand() % 5)));
                }else {
                    fixture.possession[1] = (65 - (Game.instance.Random.GetRand() % ((Game.instance.Random.GetRand() % 20) + 1)));
                    fixture.shotsongoal[1] = (9 + ((Game.instance.Random.GetRand() % 5) + (Game.instance.Random.GetRand() % 5)));
                }
                fixture.possession[0] = (100 - fixture.possession[1]);
                fixture.shotsongoal[0] = (4 + ((Game.instance.Random.GetRand() % 6) + (Game.instance.Random.GetRand() % 6)));
            }
            else {
                fixture.possession[0] = (40 + (Game.instance.Random.GetRand() % 20));
                fixture.possession[1] = (100 - fixture.possession[0]);
                fixture.shotsongoal[0] = (7 + ((Game.instance.Random.GetRand() % 5) + (Game.instance.Random.GetRand() % 5)));
                fixture.shotsongoal[1] = (7 + ((Game.instance.Random.GetRand() % 5) + (Game.instance.Random.GetRand() % 5)));
            }
            // Shots on target are the shot total minus 1 up to the full total, giving 0 up to
            // shots − 1. The shot totals are at least 4 at this point, so the modulo has a
            // non-zero divisor.
            fixture.shotsontarget[0] = (fixture.shotsongoal[0] - ((Game.instance.Random.GetRand() % fixture.shotsongoal[0]) + 1));
            fixture.shotsontarget[1] = (fixture.shotsongoal[1] - ((Game.instance.Random.GetRand() % fixture.shotsongoal[1]) + 1));
            // These raises keep the totals consistent with the score. Shots and shots on target
            // are lifted to at least the goals scored. Shots on target start below the shot count
            // and can only be raised to the score, so they never end above shots.
            if ((fixture.shotsongoal[0] < fixture.score[0])) {
                fixture.shotsongoal[0] = fixture.score[0];
            }
            if ((fixture.shotsongoal[1] < fixture.score[1])) {
                fixture.shotsongoal[1] = fixture.score[1];
            }
            if ((fixture.shotsontarget[0] < fixture.score[0])) {
                fixture.shotsontarget[0] = fixture.score[0];
            }
            if ((fixture.shotsontarget[1] < fixture.score[1])) {
                fixture.shotsontarget[1] = fixture.score[1];
            }
            // This must come after both rating loops, because FindMoM picks from the performances
            // they just wrote.
            fixture.manofmatch = FindMoM();
            fixture.managerid[0] = Club.GetManagerID(fixture.clubid[0]);
            fixture.managerid[1] = Club.GetManagerID(fixture.clubid[1]);
            for (int side = 0; (side < 2); ++side) {
                // Corners are independent of everything else: 3–8 for each side.
                fixture.corners[side] = (3 + (Game.instance.Random.GetRand() % 6));
            }

            // Club messages are added only when the current user's managed club is one of the two
            // sides, after every fixture field above has been filled.
            if (fixture.clubid[0] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID
                || fixture.clubid[1] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
                Matchday.AddFixtureClubMessages(fixture, fixturetime);
            
        }else {
            // The branch taken when either lineup is missing: the score is set to 0-0 and no
            // events or ratings are produced. Possession is still 0, so the check below sets it to
            // 50/50.
            Debug.LogError("ENGINEQUICK_playfixture - ERROR - one of the teams could not field a side - " +
                "setting score to 0-0 for now");
            fixture.score[0] = 0;
            fixture.score[1] = 0;
        }

        // Possession is left at 0 only on the no-lineup path, so this check in effect marks that
        // fixture as played. Without it, a later call would simulate the fixture again.
        if (fixture.possession[0] == 0 || fixture.possession[1] == 0) {

            Debug.LogError("ENGINEQUICK_playfixture() - ERROR - possession was: " +
                fixture.possession[0] + "/" + fixture.possession[1] + " - setting to 50/50");

            fixture.possession[0] = 50;
            fixture.possession[1] = 50;
        }

        // Check Debug for forcing results

        if (Game.debugForceResults != Game.DebugForceResults.NONE) {

            // The debug override uses the club of the first managed slot, and replaces only the
            // score with 5-0 or 0-5. The goal list, ratings, shots and man of the match keep the
            // values generated above.
            int managedClub = Game.instance.ManagedClub[0].ClubID;
            if (fixture.clubid[0] == managedClub || fixture.clubid[1] == managedClub) {
                // determine index
                int idx = fixture.clubid[0] == managedClub ? 0 : 1;
                int invidx = idx == 0 ? 1 : 0;

                switch (Game.debugForceResults) {
                    case Game.DebugForceResults.WIN: {
                        fixture.score[idx] = 5;
                        fixture.score[invidx] = 0;
                        break;
                    }
                    case Game.DebugForceResults.LOSE: {
                        fixture.score[idx] = 0;
                        fixture.score[invidx] = 5;
                        break;
                    }
                }

            }
        }
    }

    /// <summary>
    /// International version of PlayFixture, using InternationalGame.Instance teams, stats and
    /// random source with 23 lineup slots. It differs in the score tiers, which depend on the
    /// rating gap, and in the shootout rule, which needs the competition's cup stage. Heavy-win
    /// bonuses apply per team, and injuries depend on each team's current absences. It sets no
    /// manager ids and adds no club messages.
    /// </summary>
    public static void PlayFixtureInt(Fixture fixture, DateTime fixturetime) {
        InternationalGame.Instance.g_fixtureTime = fixturetime;

        RNG m_rand = InternationalGame.Instance.Random;

        List<EngineQuick_TmStats> tmstats = InternationalGame.Instance.g_eq_tmstats;
        int[] eq_events = new int[91];
        int[] eq_goaltype = new int[91];
        int[] eq_goaltype2 = new int[91];
        TeamInter[] tms = InternationalGame.Instance.g_tm;
        int num_players = (11 + 12);
        // The same already-played marker as the club version: any non-zero possession means the
        // fixture has been simulated before.
        if (((fixture.possession[0] > 0) || (fixture.possession[1] > 0))) {
            return;
        }
        for (int i = 0; (i < 2); ++i) {
            for (int j = 0; (j < num_players); ++j) {
                tmstats[i].performance[j] = 0;
                tmstats[i].goal[j] = 0;
                tmstats[i].assist[j] = 0;
                tmstats[i].owngoal[j] = 0;
                tmstats[i].red[j] = 0;
                tmstats[i].yellow[j] = 0;
                tmstats[i].injury[j] = 0;
                tmstats[i].ismon[j] = 0;
                if ((j < 11)) {
                    tmstats[i].timestart[j] = 0;
                    tmstats[i].timefinnish[j] = 90;
                }
                else {
                    tmstats[i].timestart[j] = -1;
                    tmstats[i].timefinnish[j] = -1;
                }
            }
        }
        for (int k = 0; (k < 91); k++) {
            eq_events[k] = 0;
        }
        int[] ti_ovr = new int[2];
        if (((tms[0].lineup != null) && (tms[1].lineup != null))) {
            ti_ovr[0] = 0;
            ti_ovr[1] = 0;
            for (int side = 0; (side < 2); ++side) {
                fixture.formation[side] = new Formation();
                fixture.formation[side].formationid = tms[side].formationid;
                fixture.formation[side].clubid = tms[side].clubid;
                fixture.formation[side].time = 0;
                // Player ids come from the international club record itself. The ratings are
                // matched to the ids by position, so the ids and matchdayratings must be stored in
                // the same order.
                List<int> playerIds = InternationalGame.Instance.g_ClubPlayer[tms[side].clubid].GetPlayersNonStatic();
                int[] playerDayRatings = null;
                try {
                    playerDayRatings = InternationalGame.Instance.g_ClubPlayer[tms[side].clubid].matchdayratings;
                }
                catch (Exception exc) {
                    Debug.LogError("EngineQuick Playfixture error:" + exc.Message);
                }
                int pc = InternationalGame.Instance.g_ClubPlayer[tms[side].clubid].NumPlys;
                for (int i = 0; (i < 11); ++i) {
                    for (int j = 0; (j < pc); ++j) {
                        if ((tms[side].lineup[i] == playerIds[j])) {
                            ti_ovr[side] = (ti_ovr[side] + playerDayRatings[j]);
                        }
                    }
                }
            }
            fixture.score[0] = 0;
            fixture.score[1] = 0;

            int deltaOverall = -1;
            // The score tiers depend on the rating gap. Below 15, the ratios 6/130 against 5/130
            // give 0–4 against 0–3. From 15 to 70, 7/130 against 3/130 give 0–5 against 0–2. Above
            // 70, 7/120 against 3/155 give 0–5 against 0–1. Example: a gap of 80 with r % 100 = 99
            // for the weaker side gives 297 / 155 = 1.
            deltaOverall=Mathf.Abs(ti_ovr[0] - ti_ovr[1]);

            if ((ti_ovr[0] > ti_ovr[1])) {
                if (deltaOverall< 15) {
                    fixture.score[0] =(((m_rand.GetRand() % 100) * 6) / 130);
                    fixture.score[1] =(((m_rand.GetRand() % 100) * 5) / 130);
                } else if (deltaOverall <= 70) {
                    fixture.score[0] =(((m_rand.GetRand() % 100) * 7) / 130);
                    fixture.score[1] =(((m_rand.GetRand() % 100) * 3) / 130);
                }else {
                    fixture.score[0] =(((m_rand.GetRand() % 100) * 7) / 120);
                    fixture.score[1] =(((m_rand.GetRand() % 100) * 3) / 155);
                }
            }else {
                if ((ti_ovr[1] > ti_ovr[0])) {
                    if (deltaOverall < 15) {
                        fixture.score[0] =(((m_rand.GetRand() % 100) * 5) / 130);
                        fixture.score[1] =(((m_rand.GetRand() % 100) * 6) / 130);
                    } else if (deltaOverall <= 70) {
                        fixture.score[0] =(((m_rand.GetRand() % 100) * 3) / 130);
                        fixture.score[1] =(((m_rand.GetRand() % 100) * 7) / 130);
                    } else {
                        fixture.score[0] =(((m_rand.GetRand() % 100) * 3) / 155);
                        fixture.score[1] =(((m_rand.GetRand() % 100) * 7) / 120);
                    }
                }else {
                    fixture.score[0] =(((m_rand.GetRand() % 100) * 5) / 130);
                    fixture.score[1] = fixture.score[0];
                }
            }

            bool requiresPenaltyShootout = false;
            // A shootout is needed only when the score is level, the competition type is 6 and the
            // competition is in its cup stage. Level games in any other stage stay drawn.
            if (fixture.score[0] == fixture.score[1] && fixture.competitiontype == 6 && InternationalGame.Instance.Competition.Status== InternationalCompStatus.CupStage) {
                requiresPenaltyShootout = true;
            }

            if (requiresPenaltyShootout) {
                // Full penalty rounds only
                int[] scores = Helpers.GetPenScore(m_rand.GetRand() % 100, (m_rand.GetRand() % 2) == 0);
                fixture.pen[0] = scores[0];
                fixture.pen[1] = scores[1];
            }

            int teamix;
            if ((fixture.score[0] > fixture.score[1])) {
                teamix = 0;
            }
            else {
                if ((fixture.score[0] < fixture.score[1])) {
                    teamix = 1;
                }
                else {
                    teamix = 2;
                }
            }


            // This is the "You went crazy womping them" flag
            bool _IsTeam0Good = false;
            bool _IsTeam1Good = false;
            // Each side's heavy-win flag is drawn with its own 3- or 4-goal margin. The flags
            // can't both be set, because each needs its own side ahead. Only the flagged side gets
            // the rating bonus and the wider possession range further down.
            if ((fixture.score[0] >= (fixture.score[1] + (3 +
                (m_rand.GetRand() % 2))))) {
                _IsTeam0Good = true;
            }
            else if((	        ( fixture.score[1] >= (fixture.score[0] + (3 +
                    (m_rand.GetRand() % 2)))))) {
                _IsTeam1Good = true;
            }

            // heavyWin stays 0 in this method, so the harsher card odds branch below is never taken.
            // The heavy-win flags are kept per team instead.
            int heavyWin = 0;
            int subix = 0;
            int tmpix = 0;
            int skillp;
            int skilld;
            int skillt;
            int skillc;
            int to_n;
            int to_o;
            int to_p;
            int to_t;
            int to_c;

            for (int tm = 0; (tm < 2); ++tm) {
                if (((heavyWin == 1) && ((m_rand.GetRand() % 4) == 0))) {
                    skillc = 80;
                    to_c = 3;
                }
                else {
                    skillc = 160;
                    to_c = 6;
                }
                // so acurrrding to style - agressive - adjust foul incedents
                if ((tms[tm].tacklingstyle > 3)) {
                    tmpix = (tms[tm].tacklingstyle - 3);
                    skillc -= (20 * tmpix);
                    to_c -= (2 * tmpix);
                }

                // so acurrrding to style - agressive - adjust foul incedents
                if ((tms[tm].tacklingstyle < 3)) {
                    tmpix = (3 - tms[tm].tacklingstyle);
                    skillc += (20 * tmpix);
                    to_c += (2 * tmpix);
                }

                skillp = 25;
                skilld = 10;
                skillt = 10;
                // so acurrrding to style - agressive - adjust foul outcome
                if ((tms[(1 - tm)].tacklingstyle > 3)) {
                    tmpix = (tms[(1 - tm)].tacklingstyle - 3);
                    skillp -= tmpix;
                    skilld -= tmpix;
                    skillt -= tmpix;
                }

                // so acurrrding to style - agressive - adjust foul outcome
                if ((tms[(1 - tm)].tacklingstyle < 3)) {
                    tmpix = (3 - tms[(1 - tm)].tacklingstyle);
                    skillp += tmpix;
                    skilld += tmpix;
                    skillt += tmpix;
                }

                //3 sub opportunities per match
                for (int n = 0; (n < 3); ++n) {
                    // 1/6 chance of a subst on any of the subtituon
                    // oppurtunites per team
                    if (((m_rand.GetRand() % 6) == 0)) {
                        to_n = ((m_rand.GetRand() % 51) + 30);
                        //find an empty slot on the time line for this event
                        while (IsTimeUsed(eq_events[to_n], 32)) {
                            to_n = ((m_rand.GetRand() % 51) + 30);
                        }
                        to_o = ((m_rand.GetRand() % 10) + 1);
                        // select a random player who still has time on
                        // the pitch
                        while ((tmstats[tm].timefinnish[to_o] < 90)) {
                            to_o = ((m_rand.GetRand() % 10) + 1);
                        }
                        int pos = 0;
                        
                        if ((PlayerData.GetPosition(tms[tm].lineup[to_o]) & 14) != 0) {
                            //attempt to sub defenders for defenders
                            pos = 14;
                        }
                        else {
                            if (((PlayerData.GetPosition(tms[tm].lineup[to_o]) & 8176) != 0)) {
                                //attempt to sub middfielders for middfielders
                                //if we cannot we will pass through all positions
                                pos = 8176;
                            }
                            else {
                                if (((PlayerData.GetPosition(tms[tm].lineup[to_o]) & 57344) != 0)) {
                                    pos = 57344;
                                }
                            }
                        }
                        // find a matching sub on the bench
                        // flag goes high if we cannot find a match
                        int allok = 0;
                        // The bench search still covers slots 11–17 and the fallback 11–13, even
                        // though the international lineup has 23 slots. Slots 18–22 never come on
                        // as substitutes, but they can still be picked for cards and injuries
                        // through the 1–22 draws below.
                        for (int j = 11; (j < 18); ++j) {
                            subix = j;
                            
                            // check a few things .. such as if the player is from this squad ..as not all bench int data may be loaded 
                            // and not within range
                            if ((PlayerData.PlayerExists(tms[tm].lineup[subix]) == false
                                || tms[tm].lineup[subix] == 0)) {
                                Debug.LogError("*** player data undefined - ic1: " + tm + " plyon: " + subix + " lineup count:" +
                                    tms[tm].lineup.Length + " lineup-pid: " + tms[tm].lineup[subix] + " ***");
                                continue;
                            }
                            if (((PlayerData.GetPosition(tms[tm].lineup[subix]) & 1) != 0)) {
                                continue;
                            }

                            if ((((PlayerData.GetPosition(tms[tm].lineup[subix]) & pos) != 0) && (tmstats[tm].timestart[subix] == -1))) {
                                allok = 1;
                                break;
                            }
                        }
                        //couldnt find a match
                        if ((allok == 0)) {
                            
                            //randombench
                            subix = ((m_rand.GetRand() % 3) + 11);

                            //catch all if they are all outfielders and we
                            //want a gk
                            bool stop = false;
                            for (int j = 0; (j < 14); ++j) {
                                if (((tmstats[tm].timestart[j] == -1) &&
                                    (PlayerData.GetPosition(tms[tm].lineup[j]) != 1))) {
                                    stop = true;
                                }
                            }
                            if (!stop) {
                                break;
                            }

                            while (((tmstats[tm].timestart[subix] != -1)
                            || ((PlayerData.GetPosition(tms[tm].lineup[subix]) & 1) != 0))) {
                                subix = ((m_rand.GetRand() % 3) + 11);
                            }
                        }

                        //add the substitution
                        fixture.sub.Add(new Sub());
                        int substitutionIndex = (fixture.sub.Count - 1);
                        fixture.sub[substitutionIndex].playeroffid = tms[tm].lineup[to_o];
                        fixture.sub[substitutionIndex].playeronid = tms[tm].lineup[subix];
                        fixture.sub[substitutionIndex].time = to_n;
                        substitutionIndex = (substitutionIndex + 1);

                        //update the match stats for this teams players
                        tmstats[tm].timefinnish[to_o] = to_n;
                        tmstats[tm].timestart[subix] = to_n;
                        tmstats[tm].timefinnish[subix] = 90;

                        //tag this as a substation event on the timeline
                        eq_events[to_n] = (eq_events[to_n] | 32);

                    }
                }

                // 6 outcomes of a red
                for (int n = 0; (n < 6); ++n) {
                    // random chance of red card 
                    if (((m_rand.GetRand() % skillc) == 0)) {
                        to_n = ((m_rand.GetRand() % 90) + 1);
                        //find an empty timeline slot
                        while (IsTimeUsed(eq_events[to_n], 1)) {
                            to_n = ((m_rand.GetRand() % 90) + 1);
                        }

                        // select a player not in goal
                        to_p = ((m_rand.GetRand() % (num_players - 1)) + 1);
                        // num_players is 23 here, so cards and injuries draw from slots 1–22.
                        // Slots that never came on are rejected by IsPlyOnPitch and re-drawn.
                        while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                            to_p = ((m_rand.GetRand() % (num_players - 1)) + 1);
                        }

                        fixture.red.Add(new GameEvent());
                        int redIndex = (fixture.red.Count - 1);
                        fixture.red[redIndex].playerid = tms[tm].lineup[to_p];
                        fixture.red[redIndex].time = to_n;
                        redIndex = (redIndex + 1);

                        //update the match stats 
                        tmstats[tm].red[to_p] = 1;
                        //this emulates someone being sent off
                        tmstats[tm].timefinnish[to_p] = to_n;
                        //tag this as a red card event on the timeline
                        eq_events[to_n] = (eq_events[to_n] | 1);
                    }
                }

                // 6 outcomes of a yellow
                for (int n = 0; (n < 6); ++n) {
                    // random chance of booking
                    if (((m_rand.GetRand() % to_c) == 0)) {
                        to_n = ((m_rand.GetRand() % 90) + 1);
                        //find an empty timeline slot
                        while (IsTimeUsed(eq_events[to_n], 2)) {
                            to_n = ((m_rand.GetRand() % 90) + 1);
                        }

                        // select a player not in goal
                        to_p = ((m_rand.GetRand() % (num_players - 1)) + 1);
                        while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                            to_p = ((m_rand.GetRand() % (num_players - 1)) + 1);
                        }
                        if ((tmstats[tm].red[to_p] > 0)) {
                            continue;
                        }

                        //if this is the first yellow
                        if ((tmstats[tm].yellow[to_p] == 0)) {
                            fixture.yellow.Add(new GameEvent());
                            int yellowIndex = (fixture.yellow.Count - 1);
                            fixture.yellow[yellowIndex].playerid = tms[tm].lineup[to_p];
                            fixture.yellow[yellowIndex].time = to_n;
                            yellowIndex = (yellowIndex + 1);
                            //update the match stats 
                            tmstats[tm].yellow[to_p] = 1;
                            //tag this as a yellow card event on the timeline
                            eq_events[to_n] = (eq_events[to_n] | 2);
                        }
                        else {
                            //a second yellow is a red !
                            fixture.yellow.Add(new GameEvent());
                            int yellowIndex = (fixture.yellow.Count - 1);
                            fixture.yellow[yellowIndex].playerid = tms[tm].lineup[to_p];
                            fixture.yellow[yellowIndex].time = to_n;
                            yellowIndex = (yellowIndex + 1);
                            tmstats[tm].yellow[to_p]++;
                            //tag this as a yellow card event on the timeline
                            eq_events[to_n] = (eq_events[to_n] | 2);
                            fixture.red.Add(new GameEvent());
                            int redIndex = (fixture.red.Count - 1);
                            fixture.red[redIndex].playerid = tms[tm].lineup[to_p];
                            fixture.red[redIndex].time = to_n;
                            redIndex = (redIndex + 1);
                            //update the match stats 
                            tmstats[tm].red[to_p] = 1;
                            //emulates sending off
                            tmstats[tm].timefinnish[to_p] = to_n;


                            //tag this as a red card event on the timeline
                            eq_events[to_n] = (eq_events[to_n] | 1);

                        }

                    }
                }

                // Injuries are generated for a side only while its current injuries plus
                // suspensions for this competition are under 3. The count is read before this
                // fixture adds any injuries, so up to six can still occur.
                if (InternationalClub.GetCurrentInjuryCount(tms[tm].clubid) + 
                    InternationalClub.GetCurrentSuspensionCount(tms[tm].clubid, fixture.competitiontype, fixture.competitionid) < 3) {

                    // 6 outcomes of an injury
                    for (int n = 0; (n < 6); ++n) {
                        // random chance of injury
                        if (((m_rand.GetRand() % 24) == 0)) {
                            to_n = ((m_rand.GetRand() % 90) + 1);
                            //find an empty timeline slot 
                            while (IsTimeUsed(eq_events[to_n], 4)) {
                                to_n = ((m_rand.GetRand() % 90) + 1);
                            }

                            // select a player not in goal
                            to_p = ((m_rand.GetRand() % (num_players - 1)) + 1);
                            while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                                to_p = ((m_rand.GetRand() % (num_players - 1)) + 1);
                            }

                            fixture.injury.Add(new Injury());
                            int injuryIndex = (fixture.injury.Count - 1);
                            fixture.injury[injuryIndex].playerid = tms[tm].lineup[to_p];
                            fixture.injury[injuryIndex].time = to_n;
                            fixture.injury[injuryIndex].length = ((m_rand.GetRand() %
                                                            ((m_rand.GetRand() %
                                                                     ((m_rand.GetRand() %
                                                                        83) + 1)) + 1)) + 2);
                            //get appropriate injury id
                            List<int> injuries = InjuriesData.GetInjuryIDsFromLength(fixture.injury[injuryIndex].length);
                            if (injuries.Count > 0) {
                                fixture.injury[injuryIndex].type = injuries[m_rand.GetRand() % injuries.Count];
                            }
                            else {
                                fixture.injury[injuryIndex].type = 0;
                            }
                            injuryIndex = (injuryIndex + 1);
                            //update the match stats 
                            tmstats[tm].injury[to_p] = 1;
                            //injury implies the player must leave - finish time is the injury time
                            tmstats[tm].timefinnish[to_p] = to_n;
                            //tag this as an injury event on the timeline
                            eq_events[to_n] = (eq_events[to_n] | 4);
                        }
                    }
                }

                //keep adding events until the number of goals is met
                for (int n = 0; (n < fixture.score[tm]); n++) {

                    //occasional accidental own goal
                    if (((m_rand.GetRand() % 240) == 0)) {
                        to_n = ((m_rand.GetRand() % 90) + 1);
                        //find an empty timeline slot
                        while (IsTimeUsed(eq_events[to_n], 16)) {
                            to_n = ((m_rand.GetRand() % 90) + 1);
                        }

                        to_p = GetOwnGoalScorerInt(tms[(1 - tm)]);
                        while ((IsPlyOnPitch((1 - tm), to_p, to_n) == false)) {
                            to_p = GetOwnGoalScorerInt(tms[(1 - tm)]);
                        }
                        //tag this as an own goal event time
                        eq_events[to_n] = (eq_events[to_n] | 16);
                        eq_goaltype[to_n] = 4;
                        eq_goaltype2[to_n] = 0;
                        fixture.goal.Add(new Goal());
                        int goalIndex = (fixture.goal.Count - 1);
                        fixture.goal[goalIndex].playerid = tms[(1 - tm)].lineup[to_p];
                        fixture.goal[goalIndex].time = to_n;
                        fixture.goal[goalIndex].type = eq_goaltype[to_n];
                        goalIndex = (goalIndex + 1);
                        tmstats[(1 - tm)].owngoal[to_p]++;
                    }
                    else {
                        to_n = ((m_rand.GetRand() % 90) + 1);
                        //find an empty timeline slot
                        while (IsTimeUsed(eq_events[to_n], 8)) {
                            to_n = ((m_rand.GetRand() % 90) + 1);
                        }

                        //tag this as a goal event time
                        eq_events[to_n] = (eq_events[to_n] | 8);


                        //determine the type of goal and choose scorer and assiter if appropriate

                        //penalty goal
                        if ((m_rand.GetRand() % skillp) == 0 && IsPlyOnPitch(tm, tms[tm].penaltytaker, to_n)) {
                            to_p = tms[tm].penaltytaker;
                            eq_goaltype[to_n] = 1;
                            eq_goaltype2[to_n] = 0;
                        }
                        else {

                            //deadball goal
                            if ((m_rand.GetRand() % skilld) == 0 && IsPlyOnPitch(tm, tms[tm].deadballtaker, to_n )) {
                                to_p = tms[tm].deadballtaker;
                                eq_goaltype[to_n] = 2;
                                eq_goaltype2[to_n] = 0;
                            }
                            else {
                                //corner goal
                                if ((m_rand.GetRand() % 4000) == 0 && IsPlyOnPitch(tm, tms[tm].cornertaker, to_n)) {
                                    to_p = tms[tm].cornertaker;
                                    eq_goaltype[to_n] = 3;
                                    eq_goaltype2[to_n] = 0;
                                }
                                else {
                                    //open play
                                    //select the scorer from the outfield players on the pitch
                                    to_p = GetGoalScorerInt(tms[tm]);
                                    while ((IsPlyOnPitch(tm, to_p, to_n) == false)) {
                                        to_p = GetGoalScorerInt(tms[tm]);
                                    }

                                    eq_goaltype[to_n] = 0;

                                    //determine the assist using a random effect
                                    //assisted by the deadballtaker
                                    if ((InternationalGame.Instance.Random.GetRand() % skillt) == 0 && IsPlyOnPitch
                                        (tm, tms[tm].deadballtaker, to_n) && tms[tm].deadballtaker != to_p) {
                                        to_t = tms[tm].deadballtaker;
                                        eq_goaltype2[to_n] = 1;
                                    }
                                    else {
                                        //assisted by the cornertaker
                                        if ((InternationalGame.Instance.Random.GetRand() % 25) == 0 && IsPlyOnPitch
                                            (tm, tms[tm].cornertaker, to_n) && tms[tm].cornertaker != to_p) {
                                            to_t = tms[tm].cornertaker;
                                            eq_goaltype2[to_n] = 2;
                                        }
                                        else {
                                            //assisted by an open play outfield player on the pitch
                                            to_t = GetGoalAssistInt(tms[tm], to_p);
                                            while ((IsPlyOnPitch(tm, to_t, to_n) == false) || (to_t == to_p)) {
                                                to_t = GetGoalAssistInt(tms[tm], to_p);
                                            }

                                            eq_goaltype2[to_n] = 0;
                                        }
                                    }

                                    //add the assist
                                    fixture.assist.Add(new Assist());
                                    int assistIndex = (fixture.assist.Count - 1);
                                    fixture.assist[assistIndex].playerid = tms[tm].lineup[to_t];
                                    fixture.assist[assistIndex].time = to_n;
                                    fixture.assist[assistIndex].type = eq_goaltype2[to_n];

                                    //update the match stats 
                                    tmstats[tm].assist[to_t]++;
                                    //assist count
                                    assistIndex = (assistIndex + 1);
                                }
                            }
                        }

                        //add the goal
                        fixture.goal.Add(new Goal());
                        int goalIndex = (fixture.goal.Count - 1);
                        fixture.goal[goalIndex].playerid = tms[tm].lineup[to_p];
                        fixture.goal[goalIndex].time = to_n;
                        fixture.goal[goalIndex].type = eq_goaltype[to_n];
                        goalIndex = (goalIndex + 1);

                        //update the match stats 
                        tmstats[tm].goal[to_p]++;
                    }

                    //events count
                    subix = (subix + 1);
                }

            }

            //calcualte player performances
            int res = 0;
            for (int i = 0; (i < tms[0].lineup.Length); ++i) {
                fixture.tm1_playerid[i] = tms[0].lineup[i];
                fixture.tm1_timestarted[i] = tmstats[0].timestart[i];
                fixture.tm1_timefinished[i] = tmstats[0].timefinnish[i];
                if ((fixture.tm1_timestarted[i] >= 0)) {
                    if ((teamix == 0)) {
                        res = (6 + ((m_rand.GetRand() % 3) + (m_rand.GetRand() % 3)));
                    }
                    else {
                        if ((teamix == 1)) {
                            res = (5 + ((m_rand.GetRand() % 2) + (m_rand.GetRand() % 3)));
                        }
                        else {
                            res = (5 + ((m_rand.GetRand() % 3) + (m_rand.GetRand() % 3)));
                        }
                    }
                    // Unlike the club version, the 0–1 bonus goes only to the side whose own
                    // heavy-win flag is set. The other side's ratings are unaffected.
                    if (_IsTeam0Good) {
                        res = (res + (m_rand.GetRand() % 2));
                        if ((res > 10)) {
                            res = 10;
                        }
                    }
                    if ((tmstats[0].owngoal[i] > 0)) {
                        res--;
                    }
                    if ((tmstats[0].red[i] > 0)) {
                        res = -2;
                    }
                    else {
                        if ((tmstats[0].yellow[i] > 0)) {
                            res--;
                        }
                    }
                    if ((res < 3)) {
                        res = 3;
                    }
                    if ((tmstats[0].goal[i] > 0)) {
                        res++;
                    }
                    if ((tmstats[0].goal[i] >= 3)) {
                        res++;
                    }
                    if ((res > 10)) {
                        res = 10;
                    }
                }
                else {
                    res = 0;
                }
                tmstats[0].performance[i] = res;
                fixture.tm1_performance[i] = res;
            }
            for (int i = 0, i_max = tms[1].lineup.Length; (i < i_max); ++i) {
                fixture.tm2_playerid[i] = tms[1].lineup[i];
                fixture.tm2_timestarted[i] = tmstats[1].timestart[i];
                fixture.tm2_timefinished[i] = tmstats[1].timefinnish[i];
                if ((fixture.tm2_timestarted[i] >= 0)) {
                    if ((teamix == 1)) {
                        res = (6 +
                            ((m_rand.GetRand() % 3) +
                            (m_rand.GetRand() % 3)));
                    }
                    else {
                        if ((teamix == 0)) {
                            res = (5 +
                                ((m_rand.GetRand() % 2) +
                                (m_rand.GetRand() % 3)));
                        }
                        else {
                            res = (5 +
                                ((m_rand.GetRand() % 3) +
                                (m_rand.GetRand() % 3)));
                        }
                    }
                    if (_IsTeam1Good) {
                        res = (res + (m_rand.GetRand() % 2));
                        if ((res > 10)) {
                            res = 10;
                        }
                    }
                    if ((tmstats[1].owngoal[i] > 0)) {
                        res--;
                    }
                    if ((tmstats[1].red[i] > 0)) {
                        res = -2;
                    }
                    else {
                        if ((tmstats[1].yellow[i] > 0)) {
                            res--;
                        }
                    }
                    if ((res < 3)) {
                        res = 3;
                    }
                    if ((tmstats[1].goal[i] > 0)) {
                        res++;
                    }
                    if ((tmstats[1].goal[i] >= 3)) {
                        res++;
                    }
                    if ((res > 10)) {
                        res = 10;
                    }
                }
                else {
                    res = 0;
                }
                tmstats[1].performance[i] = res;
                fixture.tm2_performance[i] = res;
            }

            //attempt to match the shots / possession / goals - this is 
            //instead of the usual percentage weighting of possession and shots per goals.
            if ((teamix == 0)) {
                // The same possession and shots ranges as the club version. Here the wider winner
                // range comes from the winner's own heavy-win flag.
                if ((_IsTeam0Good)) {
                    fixture.possession[0] = (70 - (m_rand.GetRand() % ((m_rand.GetRand() % 25) + 1)));
                    fixture.shotsongoal[0] = (12 + ((m_rand.GetRand() % 5) + (m_rand.GetRand() % 5)));
                }
            else {
                    fixture.possession[0] = (65 - (m_rand.GetRand() % ((m_rand.GetRand() % 20) + 1)));
                    fixture.shotsongoal[0] = (9 + ((m_rand.GetRand() % 5) + (m_rand.GetRand() % 5)));
                }
                fixture.possession[1] = (100 - fixture.possession[0]);
                fixture.shotsongoal[1] = (4 + ((m_rand.GetRand() % 6) + (m_rand.GetRand() % 6)));
            }
            else if ((teamix == 1)) {
                if ((_IsTeam1Good)) {
                    fixture.possession[1] = (70 - (m_rand.GetRand() % ((m_rand.GetRand() % 25) + 1)));
                    fixture.shotsongoal[1] = (12 + ((m_rand.GetRand() % 5) + (m_rand.GetRand() % 5)));
                }
                else {
                    fixture.possession[1] = (65 - (m_rand.GetRand() % ((m_rand.GetRand() % 20) + 1)));
                    fixture.shotsongoal[1] = (9 + ((m_rand.GetRand() % 5) + (m_rand.GetRand() % 5)));
                }
                fixture.possession[0] = (100 - fixture.possession[1]);
                fixture.shotsongoal[0] = (4 + ((m_rand.GetRand() % 6) + (m_rand.GetRand() % 6)));
            }
            else {
                fixture.possession[0] = (40 + (m_rand.GetRand() % 20));
                fixture.possession[1] = (100 - fixture.possession[0]);
                fixture.shotsongoal[0] = (7 + ((m_rand.GetRand() % 5) + (m_rand.GetRand() % 5)));
                fixture.shotsongoal[1] = (7 + ((m_rand.GetRand() % 5) + (m_rand.GetRand() % 5)));
            }

            fixture.shotsontarget[0] = (fixture.shotsongoal[0] - ((m_rand.GetRand() % fixture.shotsongoal[0]) + 1));
            fixture.shotsontarget[1] = (fixture.shotsongoal[1] - ((m_rand.GetRand() % fixture.shotsongoal[1]) + 1));
            if ((fixture.shotsongoal[0] < fixture.score[0])) {
                fixture.shotsongoal[0] = fixture.score[0];
            }
            if ((fixture.shotsongoal[1] < fixture.score[1])) {
                fixture.shotsongoal[1] = fixture.score[1];
            }
            if ((fixture.shotsontarget[0] < fixture.score[0])) {
                fixture.shotsontarget[0] = fixture.score[0];
            }
            if ((fixture.shotsontarget[1] < fixture.score[1])) {
                fixture.shotsontarget[1] = fixture.score[1];
            }
            //flag the player of the match
            fixture.manofmatch = FindMoMInt();
            // After the corners, the international version returns without setting manager ids or
            // adding club messages.
            for (int side = 0; (side < 2); ++side) {
                fixture.corners[side] = (3 + (m_rand.GetRand() % 6));
            }

        }
        else {
            Debug.LogError("ENGINEQUICK_playfixture - ERROR - one of the teams could not field a side - " +
                "setting score to 0-0 for now");
            fixture.score[0] = 0;
            fixture.score[1] = 0;
        }

        if (fixture.possession[0] == 0 || fixture.possession[1] == 0) {

            Debug.LogError("ENGINEQUICK_playfixture() - ERROR - possession was: " +
                fixture.possession[0] + "/" + fixture.possession[1] + " - setting to 50/50");

            fixture.possession[0] = 50;
            fixture.possession[1] = 50;
        }

        // Check Debug for forcing results

        if (InternationalGame.debugForceResults != InternationalGame.DebugForceResults.OFF) {

            // The same debug override as the club version, controlled by
            // InternationalGame.debugForceResults. Only the score changes, and OFF means no
            // override.
            int managedClub = InternationalGame.Instance.ManagedClub[0].ClubID;
            if (fixture.clubid[0] == managedClub || fixture.clubid[1] == managedClub) {
                // determine index
                int idx = fixture.clubid[0] == managedClub ? 0 : 1;
                int invidx = idx == 0 ? 1 : 0;

                switch (InternationalGame.debugForceResults) {
                    case InternationalGame.DebugForceResults.WIN: {
                        fixture.score[idx] = 5;
                        fixture.score[invidx] = 0;
                        break;
                    }
                    case InternationalGame.DebugForceResults.LOSE: {
                        fixture.score[idx] = 0;
                        fixture.score[invidx] = 5;
                        break;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Samples 1000 scorelines from two sets of formulas to compare outcome shapes: wins, losses,
    /// draws, wins by more than three goals, and average totals. It keeps everything in locals and
    /// returns nothing. It does overwrite fixture.score with the last sample, so it must not run on
    /// a fixture whose result is still needed. Equal ratings return straight away.
    /// </summary>
    private static void TrackResults(int[] rating, Fixture fixture, int v1, int v2, int ratingAbs) {

        RNG m_rand = InternationalGame.Instance.Random;

        // ignore draw cases
        if (rating[0] == rating[1])
            return;

        bool idxPerf0Wins = rating[0] > rating[1] ? true : false;

        int _Perf0Wins = 0;
        int _Perf0Lose = 0;
        int _Perf0BigWins = 0;
        int _Perf0BigLose = 0;

        int _Drs = 0;

        string _ClubName0 = InternationalClub.GetName(fixture.clubid[0]);
        string _ClubName1 = InternationalClub.GetName(fixture.clubid[1]);

        int[] scores = new int[2];
        int _Perf1Wins = 0;
        int _Perf1Lose = 0;
        int _Perf1BigWins = 0;
        int _Perf1BigLose = 0;

        float _AvgGd = 0;
        float _AvgScores = 0;
        float _Perf0AvgGd = 0;
        float _Perf1AvgScores = 0;
        // Each round draws two scorelines. fixture.score uses v1 / 110 for the favoured side and
        // v2 / 145 for the other; scores uses 7 / 120 against v2 / 155 (or v1 / 155). The favoured
        // side is the one with the higher rating.
        for (int i = 0; i < 1000; ++i) {


            if (idxPerf0Wins) {

                // OR-ing with 0 leaves an int unchanged, so each value is just the integer
                // division. Example: r % 100 = 50 and v1 = 7 gives 350 / 110 = 3.
                fixture.score[0] = (m_rand.GetRand() % 100) * v1 / 110 | 0;
                fixture.score[1] = (m_rand.GetRand() % 100) * v2 / 145 | 0;

                scores[0] = (m_rand.GetRand() % 100) * 7 / 120 | 0;
                scores[1] = (m_rand.GetRand() % 100) * v2 / 155 | 0;

                _Perf0AvgGd += (fixture.score[0] - fixture.score[1]);
                _Perf1AvgScores += (scores[0] - scores[1]);

            } else {

                fixture.score[0] = (m_rand.GetRand() % 100) * v1 / 145 | 0;
                fixture.score[1] = (m_rand.GetRand() % 100) * v2 / 110 | 0;

                scores[0] = (m_rand.GetRand() % 100) * v1 / 155 | 0;
                scores[1] = (m_rand.GetRand() % 100) * 7 / 120 | 0;

                _Perf0AvgGd += (fixture.score[1] - fixture.score[0]);
                _Perf1AvgScores += (scores[1] - scores[0]);
            }

            _AvgGd += fixture.score[0] + fixture.score[1];
            _AvgScores += scores[1] + scores[0];

            // The fixture.score sample is tallied as home win, away win or draw, with "big"
            // meaning a margin above 3. The scores sample uses the same tallies but counts no
            // draws.
            if (fixture.score[0] > fixture.score[1]) {
                if (fixture.score[0] - fixture.score[1] > 3) {
                    _Perf0BigWins++;
                }
                _Perf0Wins++;
            } else if (fixture.score[1] > fixture.score[0]) {
                if (fixture.score[1] - fixture.score[0] > 3) {
                    _Perf0BigLose++;
                }
                _Perf0Lose++;
            } else {
                _Drs++;
            }

            if (scores[0] > scores[1]) {
                if (scores[0] - scores[1] > 3) {
                    _Perf1BigWins++;
                }
                _Perf1Wins++;
            } else if (scores[1] > scores[0]) {
                if (scores[1] - scores[0] > 3) {
                    _Perf1BigLose++;
                }
                _Perf1Lose++;
            }
        }

        // The goal-difference and goal-total sums are divided by the 1000 rounds to give per-match
        // averages. They go out of scope when the method returns.
        _Perf0AvgGd /= 1000;
        _AvgGd /= 1000;
        _Perf1AvgScores /= 1000;
        _AvgScores /= 1000;
    }

}
