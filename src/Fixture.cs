using System;
using System.Collections.Generic;

/// <summary>
/// One match between two clubs: index 0 is the home side and index 1 the away side in every
/// per-side array. The engines fill the result in place; a possession above zero is what marks
/// the fixture as played, so an unplayed fixture keeps possession at 0 for both sides.
/// </summary>
public class Fixture
{
	// The team sheet arrays hold one slot per squad place of a matchday (11 starters and up to
	// 12 substitutes).
	public const int NUM_TEAM_SHEET_SLOTS = 23;

	public int[] clubid = new int[2];
	public int[] managerid = new int[2];
	public int competitiontype;
	public int competitionid;
	public int countryid;
	public int stadiumid;
	public int dateoffset;
	public DateTime Time;
	public int attendance;

	public int[] score = new int[2];
	public int[] pen = new int[2];
	public int[] possession = new int[2];
	public int[] shotsongoal = new int[2];
	public int[] shotsontarget = new int[2];
	public int[] corners = new int[2];
	public int manofmatch;
	public Formation[] formation = new Formation[] { new Formation(), new Formation() };

	public List<Goal> goal = new List<Goal>();
	public List<Assist> assist = new List<Assist>();
	public List<GameEvent> yellow = new List<GameEvent>();
	public List<GameEvent> red = new List<GameEvent>();
	public List<Injury> injury = new List<Injury>();
	public List<Sub> sub = new List<Sub>();

	public int[] tm1_playerid = new int[NUM_TEAM_SHEET_SLOTS];
	public int[] tm1_performance = new int[NUM_TEAM_SHEET_SLOTS];
	public int[] tm1_timestarted = new int[NUM_TEAM_SHEET_SLOTS];
	public int[] tm1_timefinished = new int[NUM_TEAM_SHEET_SLOTS];
	public int[] tm2_playerid = new int[NUM_TEAM_SHEET_SLOTS];
	public int[] tm2_performance = new int[NUM_TEAM_SHEET_SLOTS];
	public int[] tm2_timestarted = new int[NUM_TEAM_SHEET_SLOTS];
	public int[] tm2_timefinished = new int[NUM_TEAM_SHEET_SLOTS];

	public Fixture()
	{
	}

	/// <summary>
	/// A big match is a knockout tie of the international cup: the same two clubs, home and away
	/// in the same order, appear in one of the cup's turns. Friendlies and group games are never
	/// big matches. The tie is matched by club ids, so a copy of the fixture (e.g. a reloaded one)
	/// counts as well.
	/// </summary>
	public static bool IsBigMatch(Fixture fixture)
	{
		if (fixture == null || fixture.competitiontype != (int)Competition.CompetitionType.CT_INTERNATIONAL)
		{
			return false;
		}
		if (InternationalGame.Instance == null || InternationalGame.Instance.Competition == null || InternationalGame.Instance.Competition.cup == null)
		{
			return false;
		}
		foreach (Turn turn in InternationalGame.Instance.Competition.cup.Turn)
		{
			foreach (Fixture cupFixture in turn.Fixture)
			{
				if (cupFixture.clubid[0] == fixture.clubid[0] && cupFixture.clubid[1] == fixture.clubid[1])
				{
					return true;
				}
			}
		}
		return false;
	}
}
