using System.Collections.Generic;

/// <summary>
/// One side's statistics in a live match. Player keys are the team sheet's 1-based indices and
/// times are match seconds. score counts the goals for this side (an opponent's own goal
/// included); scorerIDs and scorerInfo list the goals of this side's own players, own goals
/// (goalType 300) included, so an own goal sits with the player's side and counts in the
/// other side's score. shootout is the penalties scored in a shootout, not part of score.
/// </summary>
public class cTeamStats
{
	public int score;
	public int shot;
	public int shotot;
	public int corner;
	public int yc;
	public int rc;
	public int shootout;
	/// <summary>
	/// Match seconds this side had the ball.
	/// </summary>
	public float poss;

	public List<int> scorerIDs = new List<int>();
	public Dictionary<int, List<cScorerInfo>> scorerInfo = new Dictionary<int, List<cScorerInfo>>();
	public List<int> ycIDs = new List<int>();
	public Dictionary<int, List<float>> ycInfo = new Dictionary<int, List<float>>();
	public List<int> rcIDs = new List<int>();
	public Dictionary<int, float> rcInfo = new Dictionary<int, float>();
	public List<int> injIDs = new List<int>();
	public Dictionary<int, List<cInjInfo>> injInfo = new Dictionary<int, List<cInjInfo>>();
	public List<cSubInfo> sub = new List<cSubInfo>();
	/// <summary>
	/// Indexed like the team sheet; slot 0 stays null.
	/// </summary>
	public cPlayerStats[] playerStats;
}

public class cPlayerStats
{
	/// <summary>
	/// Match rating 1 to 10, or -1 while the player has not played.
	/// </summary>
	public int perf = -1;
	/// <summary>
	/// Fitness in whole percent.
	/// </summary>
	public float fitness;
}

public class cScorerInfo
{
	public float time;
	/// <summary>
	/// 1 a goal from play or a free kick, 2 a penalty, 300 an own goal.
	/// </summary>
	public int goalType;
	/// <summary>
	/// Team sheet index of the player who made the goal, 0 for none.
	/// </summary>
	public int assister;
}

public class cInjInfo
{
	public float time;
	/// <summary>
	/// Days out.
	/// </summary>
	public int injLen;
	/// <summary>
	/// Key in cInjuries.dataStatic.
	/// </summary>
	public int injType;
}

public class cSubInfo
{
	public int playerOff;
	public int playerOn;
	public float time;
}
