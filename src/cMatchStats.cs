using System.Collections.Generic;

/// <summary>
/// The running statistics of a live match, keyed "home" and "away".
/// </summary>
public class cMatchStats
{
	public Dictionary<string, cTeamStats> teams = new Dictionary<string, cTeamStats>();
}
