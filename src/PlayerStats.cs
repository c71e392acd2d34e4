using System.Collections.Generic;

/// <summary>
/// One row of a player's statistics: the appearances, goals, cards and ratings he had for one club
/// in one season or competition.
/// </summary>
public class PlayerStats
{
	public string Season = string.Empty;
	public string Comp = string.Empty;
	public int ClubID;
	public int associationid;
	// Starts and substitute appearances.
	public int App;
	public int SubApp;
	// Goals scored, own goals and assists.
	public int GS;
	public int OG;
	public int Ass;
	// Clean sheets (keepers), man of the match awards, yellow and red cards.
	public int CS;
	public int MoM;
	public int YC;
	public int RC;
	// Average match performance over App + SubApp.
	public float AvP;
	// The performance of each match played, oldest first.
	public List<int> form = new List<int>();
}
