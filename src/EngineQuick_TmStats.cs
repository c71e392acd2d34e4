/// <summary>
/// The quick engine's per-player tallies for one side of the match being played, one slot per
/// team sheet place. timestart and timefinnish are the minutes a player was on the pitch; -1 in
/// timestart marks an unused substitute.
/// </summary>
public class EngineQuick_TmStats
{
	public int[] performance;
	public int[] goal;
	public int[] assist;
	public int[] owngoal;
	public int[] red;
	public int[] yellow;
	public int[] injury;
	public int[] ismon;
	public int[] timestart;
	public int[] timefinnish;

	public EngineQuick_TmStats(int numPlayers)
	{
		performance = new int[numPlayers];
		goal = new int[numPlayers];
		assist = new int[numPlayers];
		owngoal = new int[numPlayers];
		red = new int[numPlayers];
		yellow = new int[numPlayers];
		injury = new int[numPlayers];
		ismon = new int[numPlayers];
		timestart = new int[numPlayers];
		timefinnish = new int[numPlayers];
	}
}
