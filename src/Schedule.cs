using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every fixture of the game filed by kick-off time. The sets stay sorted by date, one set per
/// kick-off time, because the fixture searches stop at the first set past the day they look at.
/// A fixture counts as played once its home possession is non-zero.
/// </summary>
public class Schedule
{
	public FixtureSetList schedule = new FixtureSetList();

	public Schedule()
	{
	}

	/// <summary>
	/// Files the fixture under its kick-off time and stamps that time on the fixture, so a fixture
	/// always knows when it is played. With replaceExisting set, a fixture of the same tie (same
	/// home and away clubs) already filed at that time is replaced: a reloaded game uses this to
	/// put its competition's own fixture objects back in the schedule.
	/// </summary>
	public void AddFixture(Fixture fixture, DateTime date, bool replaceExisting = false)
	{
		fixture.Time = date;
		FixtureSet set = GetOrCreateSet(date);
		if (replaceExisting)
		{
			set.Fixtures.RemoveAll(f => f.clubid[0] == fixture.clubid[0] && f.clubid[1] == fixture.clubid[1]);
		}
		set.Fixtures.Add(fixture);
	}

	/// <summary>
	/// The kick-off time of the earliest set that still holds an unplayed fixture, or
	/// DateTime.MinValue when everything has been played.
	/// </summary>
	public DateTime UnplayedScheduleDate
	{
		get
		{
			foreach (FixtureSet set in schedule)
			{
				if (set.Fixtures.Any(f => !IsPlayed(f)))
				{
					return set.Date;
				}
			}
			return DateTime.MinValue;
		}
	}

	/// <summary>
	/// True when an unplayed fixture kicks off now in the international game, that is within the
	/// two hours up to the current date. Older unplayed fixtures are left to BringUpToDateInt.
	/// </summary>
	public bool UnplayedMatchExistsForDisplayInt()
	{
		return UnplayedMatchExistsAt(InternationalGame.Instance.CurrentDate);
	}

	/// <summary>
	/// The club game's version of UnplayedMatchExistsForDisplayInt.
	/// </summary>
	public bool UnplayedMatchExistsForDisplay()
	{
		return UnplayedMatchExistsAt(Game.instance.CurrentDate);
	}

	private bool UnplayedMatchExistsAt(DateTime now)
	{
		DateTime windowStart = now.AddHours(-2);
		foreach (FixtureSet set in schedule)
		{
			if (set.Date > now)
			{
				break;
			}
			if (set.Date > windowStart && set.Fixtures.Any(f => !IsPlayed(f)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Index of the first set that still holds an unplayed fixture: the matchday about to be shown.
	/// When everything is played it is the last set.
	/// </summary>
	public int GetUnplayedScheduleIndex()
	{
		for (int i = 0; i < schedule.Count; i++)
		{
			if (schedule[i].Fixtures.Any(f => !IsPlayed(f)))
			{
				return i;
			}
		}
		return schedule.Count - 1;
	}

	/// <summary>
	/// Index of the latest set that holds a played fixture: the matchday just finished. Before any
	/// match is played it is the first set.
	/// </summary>
	public int GetPlayedScheduleIndex()
	{
		for (int i = schedule.Count - 1; i >= 0; i--)
		{
			if (schedule[i].Fixtures.Any(f => IsPlayed(f)))
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Plays, with the quick engine, every unplayed international fixture that has kicked off by
	/// the current date, except the managed club's pending matchday fixture, which is left for the
	/// matchday flow. When live scores are on and a matchday fixture is pending, the live score
	/// lists are started afresh and filled with the events of the games kicking off with it.
	/// </summary>
	public void BringUpToDateInt()
	{
		InternationalGame game = InternationalGame.Instance;
		Fixture userFixture = game.g_matchday_nextfix;
		bool liveScores = Constants.LIVE_SCORES_ENABLED && userFixture != null;
		if (liveScores)
		{
			game.g_LiveScores = new List<LiveScoresOutput>();
			game.g_allGames = new List<LiveScoresOutput>();
			game.g_LiveTable = new List<LiveTableOutput>();
		}

		PlayUpTo(game.CurrentDate, userFixture, liveScores, (fix, date) =>
		{
			game.PreFixture(fix, date);
			EngineQuick.PlayFixtureInt(fix, date);
			game.PostFixture(fix, date);
		});

		if (liveScores)
		{
			game.g_LiveScores = game.g_LiveScores.OrderBy(value => value.eventTime).ToList();
		}
	}

	/// <summary>
	/// The club game's version of BringUpToDateInt.
	/// </summary>
	public void BringUpToDate()
	{
		Game game = Game.instance;
		Fixture userFixture = game.g_matchday_nextfix;
		bool liveScores = Constants.LIVE_SCORES_ENABLED && userFixture != null;
		if (liveScores)
		{
			game.g_LiveScores = new List<LiveScoresOutput>();
			game.g_allGames = new List<LiveScoresOutput>();
			game.g_LiveTable = new List<LiveTableOutput>();
		}

		PlayUpTo(game.CurrentDate, userFixture, liveScores, (fix, date) =>
		{
			Game.PreFixture(fix, date);
			EngineQuick.PlayFixture(fix, date);
			Game.PostFixture(fix, date);
		});
	}

	// Plays every unplayed fixture of the sets up to today but the user's own tie, filling the live
	// scores with the games that kick off with it. The set count is read on each pass, so sets filed
	// while playing are still seen.
	void PlayUpTo(DateTime today, Fixture userFixture, bool liveScores, Action<Fixture, DateTime> play)
	{
		for (int x = 0; x < schedule.Count && schedule[x].Date <= today; x++)
		{
			FixtureSet set = schedule[x];
			foreach (Fixture fix in new List<Fixture>(set.Fixtures))
			{
				if (IsSameTie(fix, userFixture) || IsPlayed(fix))
				{
					continue;
				}
				play(fix, set.Date);
				if (liveScores && set.Date == userFixture.Time)
				{
					Matchday.SetTodaysFixturesLiveScores(fix, set.Date, userFixture);
				}
			}
		}
	}

	/// <summary>
	/// Drops every unplayed international cup fixture. A loaded game does this before its
	/// competition files its own fixtures again, so the schedule never holds stale copies of them.
	/// Friendlies and played fixtures stay.
	/// </summary>
	public void RemoveUnplayedIntGames()
	{
		foreach (FixtureSet set in schedule)
		{
			set.Fixtures.RemoveAll(f => !IsPlayed(f) && f.competitiontype == (int)Competition.CompetitionType.CT_INTERNATIONAL);
		}
		schedule.RemoveAll(set => set.Fixtures.Count == 0);
	}

	/// <summary>
	/// A club plays at most one match a day: an unplayed league fixture of clubid on the same day
	/// as the kick-off at date, but at another time, is moved to the next day at its own time.
	/// </summary>
	public void RescheduleLeagueFixtureIfRequired(int clubid, DateTime date)
	{
		foreach (FixtureSet set in new List<FixtureSet>(schedule))
		{
			if (set.Date.Date != date.Date || set.Date == date)
			{
				continue;
			}
			foreach (Fixture fix in new List<Fixture>(set.Fixtures))
			{
				if (!IsPlayed(fix) && fix.competitiontype == Competition.COMPETITON_LEAGUE && (fix.clubid[0] == clubid || fix.clubid[1] == clubid))
				{
					set.Fixtures.Remove(fix);
					AddFixture(fix, set.Date.AddDays(1));
				}
			}
		}
		schedule.RemoveAll(set => set.Fixtures.Count == 0);
	}

	// The pending matchday fixture may be a reloaded copy, so it is matched by clubs and time.
	private static bool IsSameTie(Fixture fixture, Fixture other)
	{
		return other != null && fixture.clubid[0] == other.clubid[0] && fixture.clubid[1] == other.clubid[1] && fixture.Time == other.Time;
	}

	private static bool IsPlayed(Fixture fixture)
	{
		return fixture.possession[0] != 0;
	}

	private FixtureSet GetOrCreateSet(DateTime date)
	{
		int index = 0;
		while (index < schedule.Count && schedule[index].Date < date)
		{
			index++;
		}
		if (index < schedule.Count && schedule[index].Date == date)
		{
			return schedule[index];
		}
		FixtureSet set = new FixtureSet();
		set.Date = date;
		schedule.Insert(index, set);
		return set;
	}
}
