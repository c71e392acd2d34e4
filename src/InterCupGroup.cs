using System;
using System.Collections.Generic;

/// <summary>
/// A group of the international cup: its clubs, table and round-robin turns. form holds each
/// club's results as a string of w/d/l letters and is always filled, empty before any game.
/// </summary>
public class InterCupGroup : CupGroup
{
	// Matchday 1 of the first pair of groups is 13 days after the group stage's begin date, and
	// each later matchday is 5 days on. Groups play in pairs, a day apart.
	private const int FIRST_TURN_DAY = 13;
	private const int DAYS_BETWEEN_TURNS = 5;

	public string groupName;
	public int numturns;
	public List<Turn> turn = new List<Turn>();
	public List<string> form = new List<string>();

	public InterCupGroup(string groupName, List<int> clubid)
	{
		this.groupName = groupName;
		this.clubid = clubid;
		ResetTable(clubid.Count);
	}

	/// <summary>
	/// Builds the group's round robin: every club meets every other club numLegs times, home and
	/// away swapped in the second leg. The fixtures are filed in the international game's
	/// schedule. Kick-offs are at 12:00 and 15:00 (even groups) or 18:00 and 21:00 (odd groups),
	/// except on the last matchday, where both games of a group kick off together, at 15:00 or
	/// 19:00. For example group A (index 0) plays matchday 1 on begin + 13 days.
	/// </summary>
	public void Init(int groupIndex, int numLegs, int numClubs, DateTime begin)
	{
		ResetTable(numClubs);
		turn = new List<Turn>();

		// Circle method: slot 0 stays put and the others rotate one place each round.
		List<int> slots = new List<int>();
		for (int c = 0; c < numClubs; c++)
		{
			slots.Add(c);
		}
		if (numClubs % 2 == 1)
		{
			slots.Add(-1); // a bye
		}
		int numSlots = slots.Count;
		int roundsPerLeg = numSlots - 1;
		numturns = roundsPerLeg * numLegs;

		for (int t = 0; t < numturns; t++)
		{
			int round = t % roundsPerLeg;
			bool secondLeg = (t / roundsPerLeg) % 2 == 1;
			List<int> order = new List<int>();
			order.Add(slots[0]);
			for (int i = 0; i < numSlots - 1; i++)
			{
				order.Add(slots[1 + (i + round) % (numSlots - 1)]);
			}

			Turn newTurn = new Turn();
			DateTime day = begin.Date.AddDays(FIRST_TURN_DAY + t * DAYS_BETWEEN_TURNS + groupIndex / 2);
			bool lastTurn = t == numturns - 1;
			for (int i = 0; i < numSlots / 2; i++)
			{
				int home = order[i];
				int away = order[numSlots - 1 - i];
				if (home == -1 || away == -1)
				{
					continue;
				}
				// Alternating the first pairing keeps the fixed slot from always being at home.
				if ((i == 0 && round % 2 == 1) != secondLeg)
				{
					int swap = home;
					home = away;
					away = swap;
				}

				Fixture fixture = new Fixture();
				fixture.clubid[0] = clubid[home];
				fixture.clubid[1] = clubid[away];
				fixture.competitiontype = (int)Competition.CompetitionType.CT_INTERNATIONAL;
				fixture.competitionid = 0;
				fixture.countryid = 0;
				fixture.stadiumid = InternationalClub.GetStadiumDataID();

				int hour;
				if (lastTurn)
				{
					hour = groupIndex % 2 == 0 ? 15 : 19;
				}
				else
				{
					hour = 12 + 3 * (2 * (groupIndex % 2) + newTurn.NumFixtures);
				}
				DateTime kickOff = day.AddHours(hour);
				if (newTurn.NumFixtures == 0)
				{
					newTurn.Date = kickOff;
				}
				newTurn.Fixture.Add(fixture);
				InternationalGame.Instance.Schedule.AddFixture(fixture, kickOff);
			}
			turn.Add(newTurn);
		}
	}

	private void ResetTable(int numClubs)
	{
		numclubs = numClubs;
		clubix = new List<int>();
		form = new List<string>();
		for (int c = 0; c < numClubs; c++)
		{
			clubix.Add(c);
			form.Add(string.Empty);
		}
		gamespld = new List<int>();
		gameswon = new List<int>();
		gamesdrawn = new List<int>();
		goalsfor = new List<int>();
		goalsagainst = new List<int>();
	}
}
