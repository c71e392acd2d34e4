/// <summary>
/// A timed event of a fixture for one player, such as a yellow or a red card. Times are match
/// minutes.
/// </summary>
public class GameEvent
{
	public int playerid;
	public int time;
}

/// <summary>
/// A goal. type is the goal kind the engines record (0 open play, 1 header, 4 penalty...).
/// </summary>
public class Goal : GameEvent
{
	public int type;
}

/// <summary>
/// The pass that set up a goal, timed at the goal's minute.
/// </summary>
public class Assist : GameEvent
{
	public int type;
}

/// <summary>
/// A substitution: playeroffid leaves the pitch and playeronid comes on at minute time.
/// </summary>
public class Sub
{
	public int playeronid;
	public int playeroffid;
	public int time;
}

/// <summary>
/// The formation a club used from minute time onwards.
/// </summary>
public class Formation
{
	public int clubid;
	public int formationid;
	public int time;
}
