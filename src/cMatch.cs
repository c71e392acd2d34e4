using System.Collections.Generic;

/// <summary>
/// The state of a live match that cSoccerEngine plays: the clock, the engine state, both sides,
/// the ball, the stats, the commentary and the list of events. Times called sim time are the
/// engine's own seconds (what SeController plays at its chosen speed); match time is the match
/// clock in seconds (45 minutes a half, 15 an extra-time half).
/// </summary>
public class cMatch
{
	/// <summary>
	/// How much of the match is shown; each step plays the clock faster.
	/// </summary>
	public enum HighlightMode { FULL_MATCH = 0, EXTENDED = 1, SHORT = 2, COMMENTARY = 3 }

	// Engine states. 100 and up are dead-ball states; 600 up the penalty shootout.
	public const int STATE_KICKOFF = 0;
	public const int STATE_PLAY = 1;
	public const int STATE_GOAL = 2;
	public const int STATE_MISS = 3;
	public const int STATE_HALFTIME = 53;
	public const int STATE_FULLTIME = 54;
	public const int STATE_ET_HALFTIME = 55;
	public const int STATE_ET_FULLTIME = 56;
	public const int STATE_FARMISS = 62;
	public const int STATE_GOALKICK = 100;
	public const int STATE_KICKOFF_AFTER_GOAL = 101;
	public const int STATE_THROWIN = 200;
	public const int STATE_CORNER = 201;
	public const int STATE_PENALTY = 202;
	public const int STATE_FREEKICK = 205;
	public const int STATE_YELLOW = 301;
	public const int STATE_RED = 302;
	public const int STATE_INJURY = 303;
	public const int STATE_SUB = 400;
	public const int STATE_SHOOTOUT = 600;
	public const int STATE_SHOOTOUT_LOOP = 601;
	public const int STATE_SHOOTOUT_GOAL = 604;
	public const int STATE_SHOOTOUT_MISS = 605;
	public const int STATE_SHOOTOUT_END = 607;

	// Actions of the player on the ball.
	public const int ACTION_NONE = 0;
	public const int ACTION_PASS = 1;
	public const int ACTION_DRIBBLE = 2;
	public const int ACTION_CROSS = 3;
	public const int ACTION_SHOT = 4;
	public const int ACTION_CLEARANCE = 5;
	public const int ACTION_TACKLE = 6;
	public const int ACTION_INTERCEPTION = 7;
	public const int ACTION_FOUL = 8;
	public const int ACTION_SAVE = 9;

	public SeFixtureInfo.SeFixtureInfoData fixtureInfo;
	public Dictionary<string, cMatchTeam> teams = new Dictionary<string, cMatchTeam>();
	public cMatchStats matchStats = new cMatchStats();
	public cCommentary commentary = new cCommentary();
	public List<cMatchEvent> events = new List<cMatchEvent>();

	public int engineState = STATE_KICKOFF;
	/// <summary>
	/// Sim time the current state began.
	/// </summary>
	public float prevStateTime;
	/// <summary>
	/// Sim time played so far.
	/// </summary>
	public float time;
	/// <summary>
	/// Match time now, in seconds.
	/// </summary>
	public float clock;
	/// <summary>
	/// 1 and 2 the halves, 3 and 4 extra time, 5 the shootout.
	/// </summary>
	public int half = 1;
	public bool finished;
	public int highlightMode;
	public v3d ballPos = new v3d();
	/// <summary>
	/// Set while the managed side's tactics screen is up: the engine waits.
	/// </summary>
	public bool forceSub;
	/// <summary>
	/// Set when the tactics screen closes: the engine stops waiting and takes up the tactics handed in.
	/// </summary>
	public bool rollback;
	/// <summary>
	/// "injury", "sendingOff", "halfTime", "extraTime" or "extraHalfTime" when the engine asks the
	/// managed side to look at its tactics, else empty.
	/// </summary>
	public string tacticsChangeSuggested = string.Empty;

	public int[] debugPens = new int[2];
	public int[] debugPensOT = new int[2];
	public int[] debugOwnGoals = new int[2];
	public int[] debugThrows = new int[2];
	public int[] debugCatches = new int[2];
	public int[] debugSaves = new int[2];
	public int[] debugPost = new int[2];
	public int[] debugCepts = new int[2];

	// Where the clock changes pace: sim time, match time then and its rate afterwards.
	private List<float[]> clockMarks = new List<float[]>();

	public string isTacticsChangeSuggested()
	{
		return tacticsChangeSuggested;
	}

	public void clearSuggestedTacticsChange()
	{
		tacticsChangeSuggested = string.Empty;
	}

	/// <summary>
	/// A copy of the side's tactics now in force; clearPending also drops any not yet taken up.
	/// </summary>
	public cTactics getTeamTactics(string homeAway, bool clearPending = false)
	{
		if (clearPending)
		{
			clearPendingTactics(homeAway);
		}
		return teams[homeAway].tactics.copy();
	}

	/// <summary>
	/// Hands the side's new tactics to the engine, which takes them up (substitutions included) as
	/// the match resumes (rollback), or else at the end of its current action.
	/// </summary>
	public void setTeamTactics(cTactics tactics, string homeAway)
	{
		teams[homeAway].pendingTactics = tactics.copy();
	}

	public void clearPendingTactics(string homeAway)
	{
		teams[homeAway].pendingTactics = null;
	}

	public bool isSubState(int state)
	{
		return state == STATE_SUB;
	}

	/// <summary>
	/// The match clock, in seconds, at the given sim time.
	/// </summary>
	public float simTimeToMatchTime(float simTime)
	{
		for (int i = clockMarks.Count - 1; i >= 0; i--)
		{
			if (clockMarks[i][0] <= simTime)
			{
				return clockMarks[i][1] + (simTime - clockMarks[i][0]) * clockMarks[i][2];
			}
		}
		return 0;
	}

	public void markClock(float simTime, float matchTime, float rate)
	{
		clockMarks.Add(new float[] { simTime, matchTime, rate });
	}

	public static string other(string homeAway)
	{
		return homeAway == "home" ? "away" : "home";
	}
}

/// <summary>
/// One side in a live match: its team sheet, tactics and where its players are. Arrays are
/// indexed like the team sheet (1-based).
/// </summary>
public class cMatchTeam
{
	public SeFixtureInfo.SeFixtureInfoTeamData teamInfo;
	public cSquad squad = new cSquad();
	public cTactics tactics;
	public cTactics pendingTactics;
	/// <summary>
	/// Where each player is now; null for a player off the pitch.
	/// </summary>
	public v3d[] pos;
	public v3d[] posFrom;
	public v3d[] posTo;
	public bool[] sentOff;
	public bool[] injured;
	public bool[] subbedOff;
	/// <summary>
	/// 1 when the side attacks towards x = 52, -1 towards x = -52.
	/// </summary>
	public int dir;

	public bool onPitch(int player)
	{
		return tactics.lineUp[player] >= 1 && tactics.lineUp[player] <= 11 && !sentOff[player];
	}
}

public class cSquad
{
	public int subsUsed;
	public int maxSubs = 3;

	public bool usedAllSubs()
	{
		return subsUsed >= maxSubs;
	}
}

/// <summary>
/// Something that happened in a live match. team is the side of player (for an own goal, the
/// side that concedes); for a substitution player came on and player2 went off, for a goal
/// player2 made it (0 for none).
/// </summary>
public class cMatchEvent
{
	public float time;
	public int state;
	public int action;
	public string team;
	public int player;
	public int player2;
	public int goalType;

	/// <summary>
	/// The side a goal counts for.
	/// </summary>
	public string scoringTeam()
	{
		return goalType == 300 ? cMatch.other(team) : team;
	}
}
