/*
 * Runs a 32-club international tournament held as an 8-group stage followed by a knockout cup, and
 * keeps `groups`, `cup` and `Status` as the state that every stage reads and writes.
 * CreateRandomGroups draws the groups from four pots. InitCompetition builds the group fixtures
 * and sets Status to GroupStage. PostFixture is fed each result: it rebuilds the tables and sets
 * GroupStageComplete, and later sets AwaitingCupDraw or advances cup.CurrentRound.
 * DrawCupFromGroups seeds the last 16 from group winners and runners-up, and DrawNextRound then
 * builds the quarter-finals, semi-finals, and finally a play-off plus final from the clubs still
 * in cup.InCup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// Holds the group draw, group tables, knockout cup and stage flag for one tournament; the static
/// helpers below read the live instance through InternationalGame.Instance.Competition.
/// </summary>
[System.Serializable]
public class InternationalComp
{
    public string name = "International Cup";
    /// <summary>
    /// Divided by numgroups to size each group for fixtures: 32 / 8 gives 4 clubs per group.
    /// </summary>
    public int numclubs = 32;

    /// <summary>
    /// Filled by PopulateClubList with the indices 0 to numclubs-1.
    /// </summary>
    public List<int> clubs = new List<int>();
    public List<int> stadiums = new List<int>();
    /// <summary>
    /// Preset groups of four club IDs each; every preset group takes exactly one club from each pot
    /// below, and CreateRandomGroups overwrites the club slots in place while keeping the group
    /// objects and names.
    /// </summary>
    public List<InterCupGroup> groups = new List<InterCupGroup>
    {
        new InterCupGroup(Translation.GetText("Group")+" A", new List <int>{189, 119, 62, 231 }),
        new InterCupGroup(Translation.GetText("Group")+" B", new List <int>{181, 68, 146, 103 }),
        new InterCupGroup(Translation.GetText("Group")+" C", new List <int>{74, 16, 176, 57 }),
        new InterCupGroup(Translation.GetText("Group")+" D", new List <int>{13, 105, 53, 161 }),
        new InterCupGroup(Translation.GetText("Group")+" E", new List <int>{32, 207, 52, 191 }),
        new InterCupGroup(Translation.GetText("Group")+" F", new List <int>{81, 137, 210, 118 }),
        new InterCupGroup(Translation.GetText("Group")+" G", new List <int>{20, 173, 223, 64 }),
        new InterCupGroup(Translation.GetText("Group")+" H", new List <int>{180, 193, 48, 111})
    };
    /// <summary>
    /// Pot number to club IDs, eight clubs per pot, so pot position t maps onto group t in the
    /// draw; a slot value of 0 means empty, so no pot should list club 0.
    /// </summary>
    public Dictionary<int, List<int>> pots = new Dictionary<int, List<int>>
    {
        { 0, new List<int>{189, 81, 32, 181, 13, 20, 180, 74} },
        { 1, new List<int>{68, 176, 207, 64, 48, 137, 231, 53} },
        { 2, new List<int>{57, 105, 52, 210, 223, 62, 193, 103} },
        { 3, new List<int>{191, 161, 16, 111, 146, 173, 118, 119} }
    };
    /// <summary>
    /// Must not exceed groups.Count, since loops index groups[0..numgroups-1] directly.
    /// </summary>
    public int numgroups = 8;

    /// <summary>
    /// Replaced with a fresh cup by DrawCupFromGroups, so anything stored here before the knockout
    /// draw is discarded.
    /// </summary>
    public InternationalCup cup = new InternationalCup();

    /// <summary>
    /// Replaced with an empty map each time InitCompetition runs.
    /// </summary>
    public Dictionary<int, int> matchban = new Dictionary<int, int>();

    /// <summary>
    /// Cached by GetCompetitionTopPlayerStats on each call; both statics reflect only the last
    /// competition queried.
    /// </summary>
    private static InternationalComp Comp;
    private static List<InterCupGroup> allGroups;
    /// <summary>
    /// Drives PostFixture: GroupStage means results update tables, any other value means results
    /// are treated as cup games.
    /// </summary>
    public InternationalCompStatus Status;

    /// <summary>
    /// Set by PostFixture to the index in cup.Turn of the last cup fixture it matched.
    /// </summary>
    public int CurrentCupTurnID;
    
    public InternationalComp()
    {
    }
    /// <summary>
    /// Retries the whole draw until all 32 slots are filled. Each attempt shuffles every pot and
    /// places pot by pot; a club first tries the group matching its shuffled position, then the
    /// first group that accepts it. A group rejects a club when it is full, when it already holds a
    /// club from the same pot, or on the continent rule: continent 1 tolerates one existing
    /// same-continent club, while any other continent tolerates none.
    /// </summary>
    public void CreateRandomGroups()
    {
        List<int> clubsToAssign = new List<int>();
        int count = 0;
        bool reassignAll = true;
        // A club that no group accepts leaves a 0 slot behind, which sets reassignAll and forces a
        // full redraw with fresh shuffles.
        while (reassignAll)
        {
            reassignAll = false;
            count = count + 1;


            // Shuffling gives each attempt a new order, so a failing arrangement is not simply
            // repeated.
            for (int i = 0; i < pots.Count; i++)
            {
                pots[i].Shuffle();
            }
            // 0 marks a free slot; IndexOf(0) below both finds the next free slot and detects a
            // full group.
            for (int i = 0; i < numgroups; i++)
            {
                groups[i].clubid[0] = 0;
                groups[i].clubid[1] = 0;
                groups[i].clubid[2] = 0;
                groups[i].clubid[3] = 0;
            }
            int index = -1;
            bool validselection = true;
            int numsameregion = 0;

            // Pots are placed in order 0 to 3, so each pot check only ever sees clubs from earlier
            // pots plus empty slots.
            for (int p = 0; p < 4; p++)
            {

                for (int team = 0; team < pots[p].Count; team++)
                {
                    int cid = pots[p][team];

                    // Preferred group is the club's shuffled position: for example, the fourth
                    // entry (index 3) of a pot tries groups[3] first.
                    int currentgroup = team;
                    numsameregion = 0;
                    foreach (var otherclub in groups[currentgroup].clubid)
                    {
                        // Evaluated per occupant, but any full group stops the scan on its first
                        // pass.
                        if (groups[currentgroup].clubid.IndexOf(0) == -1)
                        {
                            validselection = false;
                            break;
                        }
                        else if (CountryData.GetContinent(cid) == 1)
                        {
                            // Counting reaches 2 only when two slots already share this continent,
                            // so a continent-1 club may join a group holding at most one such
                            // club.
                            if (CountryData.GetContinent(cid) == CountryData.GetContinent(otherclub))
                            {
                                numsameregion = numsameregion + 1;
                                if (numsameregion >= 2)
                                {
                                    validselection = false;
                                    break;
                                }
                            }
                        }
                        else if (CountryData.GetContinent(cid) == CountryData.GetContinent(otherclub))
                        {
                            // Clubs of any other continent must be alone from their continent in
                            // the group.
                            validselection = false;
                            break;
                        }

                        // Finds which pot the occupant came from; an empty slot (0) matches no pot
                        // and stays at -1.
                        int otherpot = -1;
                        for (int pot = 0; pot < 4; pot++)
                        {
                            if (pots[pot].Contains(otherclub))
                            {
                                otherpot = pot;
                                break;
                            }
                        }
                        


                        // Two clubs from the same pot may never share a group.
                        if (otherpot == p)
                        {
                            validselection = false;
                            break;
                        }
                    }
                    // Takes the first free slot, so slots fill in order 0, 1, 2, 3.
                    if (validselection)
                    {
                        index = groups[currentgroup].clubid.IndexOf(0);
                        groups[currentgroup].clubid[index] = cid;

                    }
                    else
                    {
                        // Fallback scan repeats the same rules over every group from the first;
                        // the first group that accepts the club wins, and if none accepts it, the
                        // club is left unplaced.
                        for (int i3 = 0; i3 < numgroups; i3++)
                        {
                            validselection = true;
                            numsameregion = 0;
                            foreach (var otherclub in groups[i3].clubid)
                            {
                                if (groups[i3].clubid.IndexOf(0) == -1)
                                {
                                    validselection = false;
                                    break;
                                }
                                else if (CountryData.GetContinent(cid) == 1)
                                {
                                    if (CountryData.GetContinent(cid) == CountryData.GetContinent(otherclub))
                                    {
                                        numsameregion = numsameregion + 1;
                                        if (numsameregion >= 2)
                                        {
                                            validselection = false;
                                            break;
                                        }
                                    }
                                }
                                else if (CountryData.GetContinent(cid) == CountryData.GetContinent(otherclub))
                                {
                                    validselection = false;
                                    break;
                                }

                                int otherpot = -1;
                                for (int pot = 0; pot < 4; pot++)
                                {
                                    if (pots[pot].Contains(otherclub))
                                    {
                                        otherpot = pot;
                                        break;
                                    }
                                }
                                if (otherpot == p)
                                {
                                    validselection = false;
                                    break;
                                }
                            }
                            if (validselection)
                            {
                                index = groups[i3].clubid.IndexOf(0);
                                groups[i3].clubid[index] = cid;
                                break;
                            }
                        }
                    }

                }
            }
            // Any 0 left in any group means this attempt failed and the while loop runs again.
            foreach (var item in groups)
            {
                foreach (var item2 in item.clubid)
                {
                    if (item2 == 0)
                    {
                        reassignAll = true;
                        break;
                    }
                }
                if (reassignAll)
                {
                    break;
                }
            }
        }
    }


	/// <summary>
	/// Must follow the group draw, since the fixtures are built from the current group members; the
	/// result is true on every path.
	/// </summary>
	public bool InitCompetition()
	{
		bool success = true;
        CreateGroupFixtures();
		matchban = new Dictionary<int, int> ();

		Status = InternationalCompStatus.GroupStage;

		return success;
	}
	/// <summary>
	/// Appends rather than replaces, so each extra call adds another run of indices.
	/// </summary>
	public void PopulateClubList()
	{
		for (int c = 0; c < numclubs; c++)
		{
			clubs.Add(c);
		}
	}
	private void CreateGroups()
	{
		for (int g = 0; g < numgroups; g++)
		{
		}
	}

    /// <summary>
    /// Builds each group's turns and fixtures through InterCupGroup.Init, using the group index,
    /// clubs per group and a fixed start date; ManagedClub must hold at least one entry.
    /// </summary>
    public void CreateGroupFixtures()
	{
	    // Integer division, so 32 clubs over 8 groups gives 4; a total that does not divide evenly
	    // would drop the remainder.
	    int numclubspergroup = numclubs / numgroups;
	    DateTime groupbegin = new DateTime(2018, 6, 1);
	    int managedClub = InternationalGame.Instance.ManagedClub[0].ClubID;
	    for (int i = 0; i < groups.Count; i++) 
        {
	        groups[i].Init(i, 1, numclubspergroup, groupbegin);	        
            if (groups[i].clubid.Contains(managedClub)) 
            {
            }
        }
	    Status = InternationalCompStatus.GroupStage;
	}

	/// <summary>
	/// Ends the group stage and builds the last-16 turn. Tables are rebuilt first so each group's
	/// ranking is current. Winner and runner-up per group feed a fixed bracket, and the managed
	/// club's result or stage is updated before fixtures go into the schedule.
	/// </summary>
	public void DrawCupFromGroups()
	{
		// Without this refresh, clubix could hold a stale ranking and the wrong clubs would
		// qualify.
		UpdateGroupLeagueTables();

	    Dictionary<int, List<int>> group = new Dictionary<int, List<int>>();

	    Status = InternationalCompStatus.CupStage;



		int numgroups = groups.Count;
		List<int> topClubs = new List<int>();
		for (int g = 0; g < this.numgroups; g++)
		{
			InterCupGroup cupgroup = groups[g];

            // clubix holds positions into clubid in ranking order, so clubix[0] and clubix[1] give
            // the first- and second-placed clubs.
            var clubId = cupgroup.clubid[cupgroup.clubix[0]];
            var secondClubId = cupgroup.clubid[cupgroup.clubix[1]];

            // Keys start at 1: key 1 is groups[0], key 2 is groups[1], and so on, which
            // GetLast16ClubsForFixture relies on.
            group.Add(g + 1, new List<int>(){clubId, secondClubId});

            topClubs.AddRange(group[g + 1]);
        }
        
	    int id = InternationalGame.Instance.ManagedClub[0].ClubID;

	    // A managed club outside the top 16 is marked out at the group stage; otherwise it moves
	    // on to stage 2.
	    if (!topClubs.Contains(id))
	    {
	        InternationalGame.Instance.GameResult = InternationalGame.CompResult.GroupStage;
        }
	    else
	    {
	        InternationalGame.Instance.UpdateCompStage(2);
	    }

		Fixture fixture;
        // The turn takes the first last-16 time, while each fixture below takes its own entry from
        // the same table, so the table needs at least eight entries.
        DateTime last16Date = default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_LAST16_DATES[0]);

        cup = new InternationalCup ();

        // InCup starts as winner, runner-up per group in group order, 16 clubs; PostFixture
        // removes losers from it.
        cup.InCup = new List <int> (topClubs);
		cup.NumRounds = 2;

        int numfixtures = cup.InCup.Count / 2;
		List<int> avilablefixtures = new List<int> ();
		for (int f = 0; f < numfixtures; f++)
        {
			avilablefixtures.Add (f);
		}

		cup.Turn = new List <Turn>();

		int turnnumber = 0;

		cup.Turn.Add (new Turn());
		cup.Turn [turnnumber].Date = last16Date;
		// A reference to the new turn's list, so fixtures added here belong to cup.Turn[0].
		List<Fixture> fixtures = cup.Turn[turnnumber].Fixture;
		//round 1

        for (int i = 0; i < numfixtures; i++)
		{
			fixtures.Add (new Fixture ()); 
			fixture = fixtures[i];
            // Pairs come from the fixed bracket, not the order of topClubs.
            var clubs = GetLast16ClubsForFixture(i, group);
            var firstClub = clubs[0];
            var secondClub = clubs[1];
            fixture.clubid[0] = firstClub;
			fixture.clubid[1] = secondClub;
			avilablefixtures.RemoveAt(0);
			fixture.competitiontype = 6;
			fixture.competitionid = 0;
			fixture.stadiumid = InternationalClub.GetStadiumDataID();
			// Fixture i takes time i, so fixtures can fall on different days within the round.
			fixture.Time = default(DateTime).FromEpochSeconds(Constants.INTERNATIONAL_LAST16_DATES[i]);

            // Adds the fixture to the game schedule, then lets the schedule move any league game
            // of the home club that clashes with this time.
            InternationalGame.Instance.Schedule.AddFixture(fixture, fixture.Time);
            InternationalGame.Instance.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[0], fixture.Time);
		}
    }

    /// <summary>
    /// Fixed last-16 bracket pairing group winners ([0]) with runners-up ([1]) from neighbouring
    /// groups. Keys are group number plus one, so fixture 0 is groups[2]'s winner against
    /// groups[3]'s runner-up. Fixture 1 is groups[0]'s winner against groups[1]'s runner-up, and
    /// fixture 2 is the reverse pairing. Any fixnum outside 0 to 7 returns an empty list.
    /// </summary>
    private List<int> GetLast16ClubsForFixture(int fixnum, Dictionary<int, List<int>> allGroupsClubs)
    {
        List<int> returnList = new List<int>();
        switch (fixnum)
        {
            // Fixture order here fixes the quarter-final paths, because GetClubsForKnockoutCup
            // pairs winners of fixtures 1 and 0, 2 and 3, 4 and 5, and 6 and 7.
            case 00:
                returnList.Add(allGroupsClubs[3][0]);
                returnList.Add(allGroupsClubs[4][1]);
                break;
            case 01:
                returnList.Add(allGroupsClubs[1][0]);
                returnList.Add(allGroupsClubs[2][1]);
                break;
            case 02:
                returnList.Add(allGroupsClubs[2][0]);
                returnList.Add(allGroupsClubs[1][1]);
                break;
            case 03:
                returnList.Add(allGroupsClubs[4][0]);
                returnList.Add(allGroupsClubs[3][1]);
                break;
            case 04:
                returnList.Add(allGroupsClubs[5][0]);
                returnList.Add(allGroupsClubs[6][1]);
                break;
            case 05:
                returnList.Add(allGroupsClubs[7][0]);
                returnList.Add(allGroupsClubs[8][1]);
                break;
            case 06:
                returnList.Add(allGroupsClubs[6][0]);
                returnList.Add(allGroupsClubs[5][1]);
                break;
            case 07:
                returnList.Add(allGroupsClubs[8][0]);
                returnList.Add(allGroupsClubs[7][1]);
                break;
        }
        return returnList;
    }
    
	/// <summary>
	/// Adds the next knockout turn after the turn at currentturnid. With two clubs left, it appends
	/// a play-off turn for the semi-final losers and then a final turn. Otherwise it appends a
	/// quarter- or semi-final turn built from the bracket. The new turn lands at currentturnid + 1
	/// only when currentturnid is the last index in cup.Turn.
	/// </summary>
	public void DrawNextRound(int currentturnid)
	{
		// The game's random generator is reseeded with the turn ID so the shuffle below repeats
		// for the same turn; the saved seed is restored at the end.
		int seed = InternationalGame.Instance.Random.GetSeed();
		InternationalGame.Instance.Random.SetSeed(currentturnid);
		int managedClub = InternationalGame.Instance.ManagedClub[0].ClubID;

		int nextturn = currentturnid + 1;
		// Two clubs left means the semi-finals are done; CurrentRound moves from 2 to 3 here,
		// which PostFixture uses to recognise the play-off.
		if (cup.InCup.Count == 2)
		{
            #region Two remaining so adding 2 legged final
            //final (2 legs
            cup.Turn.Add (new Turn());
			cup.Turn[nextturn].Date = default(DateTime).FromEpochSeconds(1531666800L);
			List<int> finalfixtures = new List<int>();

			// For each semi-final, the club no longer in InCup is the loser, so finalfixtures ends
			// up holding both losers for the play-off.
			foreach (var item in cup.Turn[nextturn-1].Fixture) 
			{
				if (cup.InCup.Contains(item.clubid[0]))
				{
					finalfixtures.Add (item.clubid[1]);
				}
				else
				{
					finalfixtures.Add (item.clubid[0]);
				}
			}
			// The play-off is scheduled at its turn date; its timestamp is earlier than the
			// final's, and PostFixture needs that order because it only treats round 4 as the
			// final.
			cup.Turn[nextturn].Fixture.Add (new Fixture()); 
			cup.Turn[nextturn].Fixture[0].clubid[0] = finalfixtures[0];
			cup.Turn[nextturn].Fixture[0].clubid[1] = finalfixtures[1];
			cup.Turn[nextturn].Fixture[0].dateoffset = 0;
			cup.Turn[nextturn].Fixture[0].competitiontype = 6;
			cup.Turn[nextturn].Fixture[0].competitionid = 0;
			cup.Turn[nextturn].Fixture[0].stadiumid = 287;

            // Play-off results pass through PostFixture's round-3 branch, which records third
            // place and then bumps CurrentRound to 4 for the final.
            InternationalGame.Instance.Schedule.AddFixture(cup.Turn[nextturn].Fixture[0], cup.Turn[nextturn].Date);
            nextturn++;
			cup.Turn.Add (new Turn());
			// Final turn pairs the two semi-final winners in InCup order; PostFixture's final
			// branch relies on clubid[0] being InCup[0].
			cup.Turn[nextturn].Date = default(DateTime).FromEpochSeconds(1531756800L);
			cup.Turn[nextturn].Fixture.Add (new Fixture()); 
			// InCup[0] is home, which lets the final branch remove InCup at index 1 or 0 by
			// comparing home and away totals.
			cup.Turn[nextturn].Fixture[0].clubid[0] = cup.InCup [0];
			cup.Turn[nextturn].Fixture[0].clubid[1] = cup.InCup [1];
			cup.Turn[nextturn].Fixture[0].dateoffset = 0;
			cup.Turn[nextturn].Fixture[0].competitiontype = 6;
			cup.Turn[nextturn].Fixture[0].competitionid = 0;
			cup.Turn[nextturn].Fixture[0].stadiumid = 67;

		    InternationalGame.Instance.Schedule.AddFixture(cup.Turn[nextturn].Fixture[0], cup.Turn[nextturn].Date);
			Status = InternationalCompStatus.CupStage;

			// Counts from 2 to 3 here.
			cup.CurrentRound = cup.CurrentRound + 1;

		    #endregion
        }
		else
		{
				//next draw
			cup.InCup.Shuffle();
			// The appended turn sits at index nextturn; the bracket below builds pairings from the
			// previous turn's fixture order, so the shuffle does not change who meets whom.
			cup.Turn.Add (new Turn());
			List<int> nextroundfixtures = null;
			// Expects 8 or 4 clubs here; these select the quarter- or semi-final date table and
			// set the managed club's result or stage.
			if (cup.InCup.Count == 8)
			{
				nextroundfixtures = Constants.INTERNATIONAL_QUARTER_DATES;
				if (!cup.InCup.Contains (managedClub) && InternationalGame.Instance.GameResult == InternationalGame.CompResult.StillIn) 
                {
					InternationalGame.Instance.GameResult = InternationalGame.CompResult.Last16; 
				}
                else if (cup.InCup.Contains (managedClub)) 
                {
                    InternationalGame.Instance.UpdateCompStage(3);
                }
            }
            else if (cup.InCup.Count == 4)
			{
				nextroundfixtures = Constants.INTERNATIONAL_SEMI_DATES;
				if (!cup.InCup.Contains (managedClub) && InternationalGame.Instance.GameResult == InternationalGame.CompResult.StillIn)
                {
                    InternationalGame.Instance.GameResult = InternationalGame.CompResult.QuarterFinal;
                }
                else if (cup.InCup.Contains (managedClub))
                {
                    InternationalGame.Instance.UpdateCompStage(4);
                }
            }
			// The turn date is the first entry; each fixture below takes its own entry, so the
			// table needs one entry per fixture.
			cup.Turn[nextturn].Date = default(DateTime).FromEpochSeconds(nextroundfixtures[0]);

			int numfixtures = cup.InCup.Count / 2;

			for (int i = 0; i < numfixtures; i++)
			{

				// Each pair is the survivors of two fixtures from the turn at currentturnid,
				// chosen by cup.CurrentRound.
				List<int> clubtable = GetClubsForKnockoutCup (cup.Turn[currentturnid], i);
				cup.Turn[nextturn].Fixture.Add (new Fixture ()); 
				cup.Turn[nextturn].Fixture[i].clubid[0] = clubtable[0];
				cup.Turn[nextturn].Fixture[i].clubid[1] = clubtable[1];
				cup.Turn[nextturn].Fixture[i].stadiumid = InternationalClub.GetStadiumDataID();
				cup.Turn[nextturn].Fixture[i].competitiontype = 6;
				cup.Turn[nextturn].Fixture[i].competitionid = 0;
                
				// Scheduled at fixture i's own time rather than the turn date.
				InternationalGame.Instance.Schedule.AddFixture(cup.Turn[nextturn].Fixture[i], default(DateTime).FromEpochSeconds(nextroundfixtures[i]));
                
			}
			Status = InternationalCompStatus.CupStage;
			// After quarter-finals are drawn CurrentRound is 1, and after semi-finals it is 2,
			// which selects GetClubsForKnockoutCup's branch next time.
			cup.CurrentRound = cup.CurrentRound + 1;
		}
		// Restores the seed saved at entry so later random use is unaffected by this reseeding.
		InternationalGame.Instance.Random.SetSeed(seed);

	}

	/// <summary>
	/// Returns the two survivors for fixture fixNum of the next round, taking from each feeder
	/// fixture whichever side is still in cup.InCup, home club first. Round 0 pairs last-16
	/// fixtures 1 and 0, 2 and 3, 4 and 5, and 6 and 7. Round 1 pairs quarter-finals 0 and 1, then
	/// 3 and 2. Any other round or fixNum gives an empty list.
	/// </summary>
	private List<int> GetClubsForKnockoutCup(Turn lastTurn, int fixNum)
	{
		List<int> result = new List<int>();

		// Round 0 means the quarter-finals are being drawn from last-16 results.
		if (cup.CurrentRound == 0)
		{
			switch (fixNum)
			{
				case 0:
					// If the home club is not in InCup, the away club is taken, so PostFixture
					// must already have removed the loser.
					if (cup.InCup.Contains(lastTurn.Fixture[1].clubid[0])) result.Add(lastTurn.Fixture[1].clubid[0]);
					else result.Add(lastTurn.Fixture[1].clubid[1]);

					if (cup.InCup.Contains(lastTurn.Fixture[0].clubid[0])) result.Add(lastTurn.Fixture[0].clubid[0]);
					else result.Add(lastTurn.Fixture[0].clubid[1]);
					break;
				case 1:
					if (cup.InCup.Contains(lastTurn.Fixture[2].clubid[0])) result.Add(lastTurn.Fixture[2].clubid[0]);
					else result.Add(lastTurn.Fixture[2].clubid[1]);

					if (cup.InCup.Contains(lastTurn.Fixture[3].clubid[0])) result.Add(lastTurn.Fixture[3].clubid[0]);
					else result.Add(lastTurn.Fixture[3].clubid[1]);
					break;
				case 2:
					if (cup.InCup.Contains(lastTurn.Fixture[4].clubid[0])) result.Add(lastTurn.Fixture[4].clubid[0]);
					else result.Add(lastTurn.Fixture[4].clubid[1]);

					if (cup.InCup.Contains(lastTurn.Fixture[5].clubid[0])) result.Add(lastTurn.Fixture[5].clubid[0]);
					else result.Add(lastTurn.Fixture[5].clubid[1]);
					break;
				case 3:
					if (cup.InCup.Contains(lastTurn.Fixture[6].clubid[0])) result.Add(lastTurn.Fixture[6].clubid[0]);
					else result.Add(lastTurn.Fixture[6].clubid[1]);

					if (cup.InCup.Contains(lastTurn.Fixture[7].clubid[0])) result.Add(lastTurn.Fixture[7].clubid[0]);
					else result.Add(lastTurn.Fixture[7].clubid[1]);
					break;
			}
		}
		else if (cup.CurrentRound == 1)
		{
			// Round 1 draws the semi-finals from the quarter-final turn.
			switch (fixNum)
			{
				case 0:
					if (cup.InCup.Contains(lastTurn.Fixture[0].clubid[0])) result.Add(lastTurn.Fixture[0].clubid[0]);
					else result.Add(lastTurn.Fixture[0].clubid[1]);

					if (cup.InCup.Contains(lastTurn.Fixture[1].clubid[0])) result.Add(lastTurn.Fixture[1].clubid[0]);
					else result.Add(lastTurn.Fixture[1].clubid[1]);
					break;
				case 1:

					// Fixture 3's survivor is listed first, so it becomes home.
					if (cup.InCup.Contains(lastTurn.Fixture[3].clubid[0])) result.Add(lastTurn.Fixture[3].clubid[0]);
					else result.Add(lastTurn.Fixture[3].clubid[1]);

					if (cup.InCup.Contains(lastTurn.Fixture[2].clubid[0])) result.Add(lastTurn.Fixture[2].clubid[0]);
					else result.Add(lastTurn.Fixture[2].clubid[1]);
					break;
			}
		}

		return result;
	}


    

    /// <summary>
    /// Rebuilds every group table from scratch out of its fixtures, so repeated calls give the same
    /// result. Counters and form strings are reset to one zero or empty entry per club, and only
    /// fixtures whose possession[0] is non-zero count as played. Each group is then handed to
    /// Helpers.SortLeagueTables.
    /// </summary>
    public void UpdateGroupLeagueTables()
	{
		int numgroup = groups.Count;
		for (int g = 0; g < numgroup; g++)
		{
			InterCupGroup cupgroup = groups[g];
			int numclubs = cupgroup.numclubs; 

			// New lists, not cleared ones, so any list previously read from the group keeps its
			// old values.
			cupgroup.gamespld = new List<int>();
			cupgroup.goalsfor = new List<int>();
			cupgroup.goalsagainst = new List<int>();
			cupgroup.gameswon = new List<int>();
			cupgroup.gamesdrawn = new List<int>();

			for (int c = 0; c < numclubs; c++)
			{
				cupgroup.gamespld.Add (0);
				cupgroup.goalsfor.Add (0);
				cupgroup.goalsagainst.Add (0);
				cupgroup.gameswon.Add (0);
				cupgroup.gamesdrawn.Add (0);
			}
		}
		//update gam won etc
		for (int g = 0; g < numgroup; g++)
		{
			InterCupGroup cupgroup = groups[g];
            int numclubs = cupgroup.numclubs;
            
		    // Form is rebuilt alongside the counters, one string per club, appended in turn and
		    // fixture order.
		    cupgroup.form = new List<string>();
            for (int c = 0; c < numclubs; c++)
		    {
		        cupgroup.form.Add(string.Empty);
		    }

		    for (int t = 0; t < cupgroup.numturns; t++)
			{
				Turn turn = cupgroup.turn[t];
				for (int f = 0; f < turn.NumFixtures; f++)
				{
					Fixture fix = turn.Fixture[f];
					// A non-zero home possession value is the played marker used throughout;
					// unplayed fixtures leave every counter untouched.
					if (fix.possession[0] != 0)
					{
						int hid = fix.clubid[0];
						int aid = fix.clubid[1];
						int hscore = fix.score[0];
						int ascore = fix.score[1];
						numclubs = cupgroup.numclubs; 
						for (int c = 0; c < numclubs; c++)
						{
							if (cupgroup.clubid[c] == hid)
							{
								cupgroup.gamespld[c]++;
								cupgroup.goalsfor[c] += hscore;
								cupgroup.goalsagainst[c] += ascore;
								// Example: a 2-1 home win gives the home club one game, 2 for, 1
								// against, one win and a "w" mark, while the away branch gives 1
								// for, 2 against and an "l" mark.
								if (hscore > ascore)
								{
									cupgroup.gameswon[c]++; 
									cupgroup.form[c] += Translation.GetText("w");
								}
								else if (ascore == hscore)
								{
									cupgroup.gamesdrawn[c]++;
									cupgroup.form[c] += Translation.GetText("d");
								}
								else
								{
									cupgroup.form[c] += Translation.GetText("l");
								}
							}
							else if (cupgroup.clubid[c] == aid)
							{
								cupgroup.gamespld[c]++;
								cupgroup.goalsfor[c] += ascore;
								cupgroup.goalsagainst[c] += hscore;
								if (ascore > hscore)
								{
									cupgroup.gameswon[c]++;
									cupgroup.form[c] += Translation.GetText("w");
								}
								else if (hscore == ascore)
								{
									cupgroup.gamesdrawn[c]++;
									cupgroup.form[c] += Translation.GetText("d");
								}
								else
								{
									cupgroup.form[c] += Translation.GetText("l");
								}
							}
						}

					}
				}
			}
			// Sorting follows the rebuild, so the ranking read through clubix reflects the counts
			// just made.
			Helpers.SortLeagueTables(cupgroup);
		}

	}

	/// <summary>
	/// True when every club in the managed club's group shows exactly 3 games played. It is false
	/// if the tables were never built (gamespld empty), and true when the managed club is in no
	/// group.
	/// </summary>
	public bool ManagedClubGroupfinished()
	{
		bool groupsfinished = true;
		InternationalComp comp = this;
		List<InterCupGroup> groups = comp.groups;
		int cid = InternationalGame.Instance.ManagedClub[0].ClubID;
		foreach (InterCupGroup g in groups)
		{
            if (g.clubid.Contains(cid))
            {
                for (int g1 = 0; g1 < g.clubid.Count; g1++)
                {
                    // With four clubs per group, each club plays 3 games, so 3 is the finished
                    // count.
                    if (g.gamespld.Count == 0 || g.gamespld[g1] != 3)
                    {
                        return groupsfinished = false;
                    }
                }
            }            
        }
		
		return groupsfinished;
	}

    /// <summary>
    /// True only when every fixture of every turn in every group has a non-zero possession[0]; with
    /// no groups or turns it returns true.
    /// </summary>
    public bool GroupGamesFinished(int compid)
    {
        bool isfinished = true;
        InternationalComp comp = this;
        List<InterCupGroup> groups = comp.groups;
        int numgroups = groups.Count;
        for (int g = 0; g < numgroups && isfinished; g++)
        {
            InterCupGroup group = groups[g];
            int numturn = group.numturns;
            for (int t = 0; t < numturn && isfinished; t++)
            {
                int numfixt = group.turn[t].NumFixtures;
                for (int fut = 0; fut < numfixt && isfinished; fut++)
                {
                    // Clearing isfinished also ends the outer loops through their loop conditions.
                    if (group.turn[t].Fixture[fut].possession[0] == 0)
                    {
                        isfinished = false;
                        break;
                    }
                }
            }
        }
        return isfinished;
    }

    /// <summary>
    /// Handles one played fixture according to the stage. In the group stage, it rebuilds the
    /// tables and flags GroupStageComplete once all group games are played. In the final (two clubs
    /// left, round 4), it sets the winner and runner-up and calculates rewards. Otherwise it
    /// removes the loser from InCup, records play-off placings in round 3, and once the turn is
    /// fully played sets AwaitingCupDraw or advances to the final.
    /// </summary>
    public void PostFixture(Fixture fix, DateTime fixturetime)
    {
        #region get competition / info
        int compid = fix.competitionid;
        

        InternationalCup cup = this.cup;
        InternationalComp comp = this;

        int userclubid = InternationalGame.Instance.GetCurrentUserClubID();
        #endregion

        //if we're in the group stage we need to see if the whole cup group stage has finished
        if (Status == InternationalCompStatus.GroupStage)
        {            
            // Tables are rebuilt on every group result so standings stay current during the stage.
            UpdateGroupLeagueTables();
            if (GroupGamesFinished(fix.competitionid))
            {
                UnityEngine.Debug.Log("NEWCOMPS_postfixture() - all group games have now been played. Setting flag so that the cup draw is done soon...");
                comp.Status = InternationalCompStatus.GroupStageComplete;
            }



        }
        //otherwise we should check to see if the game was a final
        else if (cup.InCup.Count == 2 && cup.CurrentRound == 4)
        {
            // These hold positions in fix.clubid (0 or 1), not club IDs.
            int winnerid = -1;
            int runnersup = -1;
            
            // Penalties are added to goals: for example, 1-1 with penalties 4-3 gives 5 against 4,
            // so the home club wins and InCup drops index 1, which is the away club because the
            // final was built from InCup[0] against InCup[1].
            if (fix.score[0] + fix.pen[0] > fix.score[1] + fix.pen[1])
            {
                cup.InCup.RemoveAt(1);
                winnerid = 0;
                runnersup = 1;
            }
            else
            {
                cup.InCup.RemoveAt(0);
                winnerid = 1;
                runnersup = 0;
            }
            
            // The managed club's result is set only while it is still marked as in; a club already
            // eliminated keeps its earlier result.
            if (InternationalGame.Instance.GameResult == InternationalGame.CompResult.StillIn)
            {
                if (cup.InCup.Contains(userclubid))
                {
                    InternationalGame.Instance.UpdateCompStage(8);
                    InternationalGame.Instance.GameResult = InternationalGame.CompResult.Won;
                }
                else
                {
                    InternationalGame.Instance.UpdateCompStage(9);
                    InternationalGame.Instance.GameResult = InternationalGame.CompResult.Final;
                }
            }

            // fix.clubid[winnerid] turns the position back into a club ID before the rewards step
            // reads it.
            InternationalGame.Instance.winner = fix.clubid[winnerid];
            InternationalGame.Instance.second = fix.clubid[runnersup];
            InternationalGame.Instance.CalculateEndOfCompRewards();
        }
        //otherwise we should draw the next round (if all games in the current round have been played - there may possibly be other games still to be played in this round)
        else {

            //these are games from the cup rounds, so we need to update the cup list of team and make the next draw when round has finished
            int turnid = 0;
            Turn turn = null;

            int fixnum = 0;
            int numfixtures = 0;
            // Searches from the newest turn back and matches on both club IDs, so the same pairing
            // in an earlier turn is not picked.
            for (int t = cup.Turn.Count-1; t >= 0 && turn == null; t--)
            {
                numfixtures = cup.Turn[t].NumFixtures;
                for (int f = 0; f < numfixtures; f++)
                {
                    if (cup.Turn[t].Fixture[f].clubid[0] == fix.clubid[0] && cup.Turn[t].Fixture[f].clubid[1] == fix.clubid[1])
                    {
                        turnid = t;
                        turn = cup.Turn[turnid];
                        fixnum = f;
						comp.CurrentCupTurnID = turnid;
						UnityEngine.Debug.Log("NEWCOMPS_postfixture() - found this game in turn " + t.ToString() + " the game is " + fix.clubid[0] + " v " + fix.clubid[1] + " and the score was: " + fix.score[0] + "v" + fix.score[1]);
                        break;
                    }
                }
                if (turn != null)
                    break;
            }





            // From here on winnerid and loserid are club IDs, unlike the final branch.
            int score0 = fix.score[0];
            int score1 = fix.score[1];

            int winnerid = 0;
            int loserid = 0;
            // On a draw, penalties decide, and equal penalties go to the away club. For the
            // play-off, the loser is already out of InCup, so the removal finds nothing.
            if (score0 == score1 )
            {
	            //penalties decide the winner
	            if (fix.pen[0] > fix.pen[1])
	            {
		            cup.InCup.Remove(fix.clubid[1]);
		            winnerid = fix.clubid[0];
		            loserid = fix.clubid[1];
	            }
	            else
	            {
		            cup.InCup.Remove(fix.clubid[0]);
		            winnerid = fix.clubid[1];
		            loserid = fix.clubid[0];
	            }
            }
            else if (score0 > score1)
            {
	            cup.InCup.Remove(fix.clubid[1]);
	            winnerid = fix.clubid[0];
	            loserid = fix.clubid[1];
            }
            else if (score0 < score1)
            {
	            cup.InCup.Remove(fix.clubid[0]);
	            winnerid = fix.clubid[1];
	            loserid = fix.clubid[0];
            }

            // Round 3 is the play-off between the semi-final losers; its winner is stored as third
            // and its loser in runnersUp.
            if (cup.CurrentRound == 3)
            {
                if (InternationalGame.Instance.GameResult == InternationalGame.CompResult.StillIn)
                {
                    if (winnerid == userclubid)
                    {
                        InternationalGame.Instance.GameResult = InternationalGame.CompResult.PlayOffWon;
                        InternationalGame.Instance.UpdateCompStage(6);
                    }
                    else if (loserid == userclubid)
                    {
                        InternationalGame.Instance.GameResult = InternationalGame.CompResult.PlayOffLost;
                        InternationalGame.Instance.UpdateCompStage(5);
                    }
                    else if (winnerid != userclubid && loserid == userclubid)
                    {
                        InternationalGame.Instance.UpdateCompStage(7);
                    }
                }
                InternationalGame.Instance.third = winnerid;
                InternationalGame.Instance.runnersUp = loserid;
            }

            //if we've got through the games in this round then we should draw the next round
            bool drawnextround = true;
            // Checks the fixtures of the matched turn only; this assumes the loop above found the
            // fixture, since turn stays null otherwise.
            for (int f = 0; f < numfixtures; f++)
            {
                if (turn.Fixture[f].possession[0] == 0)
                {
                    drawnextround = false;
                    break;
                }
            }

            if (drawnextround)
            {
                UnityEngine.Debug.Log("NEWCOMPS_postfixture() - all fixtures have now been played, making the cup draw for the next round");

                // Before round 3, a finished round waits for DrawNextRound; after the play-off,
                // the round moves straight to 4 so the final's result takes the final branch.
                if (cup.CurrentRound != 3)
                {
                    comp.Status = InternationalCompStatus.AwaitingCupDraw;
                }
                else
                    // the semi-finals are resolved straight away, so the round is advanced here
                {
                    cup.CurrentRound++;
                }
            }
        }
    }

    /// <summary>
    /// Returns a new list holding the fixtures of cup turn index round from the live competition,
    /// so changing the list's contents does not change the turn; round must be a valid index.
    /// </summary>
    public static List<Fixture> GetRoundFixtures(int round)
    {
        InternationalComp plc = InternationalGame.Instance.Competition;

        List<Fixture> fixs = new List<Fixture>();
        int counter = 0;
        // Turn 0 is the last 16, then quarter-finals and semi-finals, then the play-off and final
        // turns.
        foreach (Fixture f in plc.cup.Turn[round].Fixture)
        {
            fixs.Add(f);
            counter ++;

        }
        return fixs;
    }
    /// <summary>
    /// Collects opponent names for schedule entries with competition type 5 that involve the club,
    /// in schedule order; the array has two slots, and slots left unfilled are null.
    /// </summary>
    public static string[] GetFriendlies(int clubid)
    {
        List<ClubScheduleInfo> sch = InternationalClub.GetSchedule(clubid);
        string[] friendlies = new string[2];
        int numfriendlies = 0;
        foreach (ClubScheduleInfo c in sch)
        {
            if (c.CompetitionType == 5)
            {
                if (c.HomeClubID == clubid || c.AwayClubID == clubid)
                {
                    friendlies[numfriendlies] = InternationalClub.GetName(c.OpponentID);
                    numfriendlies++;
                }
            }
        }
        return friendlies;
    }

    /// <summary>
    /// Re-adds every unplayed group and cup fixture (possession[0] still 0) to the game schedule at
    /// its stored time, passing true to AddFixture.
    /// </summary>
    public void RefreshScheduleAfterGameLoad()
    {
        Schedule sc = InternationalGame.Instance.Schedule;

        foreach (InterCupGroup g in groups)
        {
            foreach (Turn t in g.turn)
            {
                foreach (Fixture fix in t.Fixture)
                {
                    // Played fixtures are skipped, so only upcoming games are scheduled again.
                    if (fix.possession[0] == 0)
                    {
                        sc.AddFixture(fix, fix.Time, true);
                    }
                }
            }
        }
        if (cup != null)
        {
            foreach (Turn t in cup.Turn)
            {
                foreach (Fixture fix in t.Fixture)
                {
                    if (fix.possession[0] == 0)
                    {
                        sc.AddFixture(fix, fix.Time, true);
                    }
                }
            }
        }
    }

    #region Top Player Stats

    /// <summary>
    /// Scans every player of every group club and keeps, for goals, clean sheets, assists and
    /// man-of-the-match awards, the player whose single stats entry holds the highest value.
    /// Counters start at -1, so the first entry wins even at 0.
    /// </summary>
    public static TopPlayerStats GetCompetitionTopPlayerStats()
    {
        InternationalGame lg = InternationalGame.Instance;
        Comp = lg.Competition;
        int topScorerID = -1;
        int maxGoals = -1;
        int maxCleanSheets = -1;
        int maxAssists = -1;
        int maxMom = -1;

        // Stored in the static fields, so later calls overwrite them with the current competition.
        allGroups = Comp.groups;

        TopPlayerStats topPlayerStats = new TopPlayerStats();
       
        foreach (var competitionGroup in allGroups)
        {
            for (int i = 0; i < competitionGroup.numclubs; i++)
            {
                // Walks clubs in table order through clubix, which decides who wins ties below.
                int clubIndexNum = competitionGroup.clubix[i];
                int clubId = competitionGroup.clubid[clubIndexNum];
                var players = InternationalClub.GetPlayers(clubId);

                foreach (var playerId in players)
                {
                    var internationalStats = InternationalPlayer.GetInternationalStats(playerId, clubId);

                    for (int index = 0; index < internationalStats.Count; index++)
                    {                       
                        var playerStats = internationalStats[index];

                        // Strict comparison: on equal goals the first player met keeps the title;
                        // clean sheets and assists work the same way.
                        if (playerStats.GS > maxGoals)
                        {
                            topPlayerStats.TopScorerID = playerId;
                            topPlayerStats.goalsAmount = playerStats.GS;
                            maxGoals = playerStats.GS;                            
                        }

                        if (playerStats.CS > maxCleanSheets)
                        {
                            topPlayerStats.TopCleanSheetsID = playerId;
                            topPlayerStats.numberOfCleanSheets = playerStats.CS;
                            maxCleanSheets = playerStats.CS;
                        }

                        if (playerStats.Ass > maxAssists)
                        {
                            topPlayerStats.TopAssistsID = playerId;
                            topPlayerStats.numberOfAssists = playerStats.Ass;
                            maxAssists = playerStats.Ass;
                        }
                        
                        
                        // Uses >= unlike the others, so on equal awards the last player met takes
                        // the title.
                        if (playerStats.MoM >= maxMom)
                        {
                            topPlayerStats.MomID = playerId;
                            topPlayerStats.numberOfMoMAwards = playerStats.MoM;
                            maxMom = playerStats.MoM;
                        }
                    }
                }
            }
        }

        return topPlayerStats;
    }

	#endregion
}

/// <summary>
/// Knockout state built by DrawCupFromGroups: the clubs still alive, the turns created so far and
/// the round counter that InternationalComp reads to pick bracket pairings and detect the play-off
/// and final.
/// </summary>
public class InternationalCup
{
    public int NumRounds;
    /// <summary>
    /// 0 during the last 16, 1 during the quarter-finals, 2 during the semi-finals, 3 during the
    /// play-off and 4 during the final, advanced by DrawNextRound and PostFixture.
    /// </summary>
    public int CurrentRound;
    public bool DrawIsDue = false;
    public DateTime HideCurrentRoundUntil;

    public int CompetitionID;
    /// <summary>
    /// Starts with 16 clubs; PostFixture removes each loser, and bracket code treats membership
    /// here as having won the previous tie.
    /// </summary>
    public List<int> InCup = new List<int>();
    /// <summary>
    /// One entry per round in creation order; the play-off and final each get their own turn.
    /// </summary>
    public List<Turn> Turn = new List<Turn>();
}
