/// <summary>
/// One event (a goal or a red card) of a game played alongside the user's live match, with the
/// score at that moment. eventTime and cardTime are match minutes.
/// </summary>
public class LiveScores
{
	public int homeClubID;
	public int awayClubID;
	public string homeClubName;
	public string awayClubName;
	public int homeScore;
	public int awayScore;
	public int competitionID;
	public bool isAtHome;
	public bool redCard;
	public bool goalEvent;
	public int playerID;
	public string playerName;
	public int eventTime;
	public int cardTime;
	public int type;
}

/// <summary>
/// A live score event as the match screen shows it; HomeEvent is true when the home side made it.
/// </summary>
public class LiveScoresOutput
{
	public int homeClubID;
	public int awayClubID;
	public string homeClubName;
	public string awayClubName;
	public int homeScore;
	public int awayScore;
	public int competitionID;
	public bool HomeEvent;
	public bool redCard;
	public bool goalEvent;
	public int playerID;
	public string playerName;
	public int eventTime;
	public int cardTime;
	public int type;
}

/// <summary>
/// A table row as it stood before the live matchday.
/// </summary>
public class LiveTable
{
	public int clubID;
	public string clubName;
	public int leagueID;
	public int StartPosition;
	public int played;
	public int points;
	public int goalDifference;
}

/// <summary>
/// A live table row: where the club started the matchday and where the live results put it.
/// </summary>
public class LiveTableOutput
{
	public int clubID;
	public string clubName;
	public int leagueID;
	public int played;
	public int StartPosition;
	public int StartingGD;
	public int startingPoints;
	public int currentPosition;
	public int currentPoints;
	public int currentGoalDifference;
	public bool redraw;
}
