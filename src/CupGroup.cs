using System.Collections.Generic;

/// <summary>
/// A group table of a cup competition. Every per-club list is indexed by the club's slot in
/// clubid; clubix holds those slots in table order (clubix[0] is the slot of the leader). The
/// result lists stay empty until the table is first built.
/// </summary>
public class CupGroup
{
	public int numclubs;
	public List<int> clubid = new List<int>();
	public List<int> clubix = new List<int>();
	public List<int> gamespld = new List<int>();
	public List<int> gameswon = new List<int>();
	public List<int> gamesdrawn = new List<int>();
	public List<int> goalsfor = new List<int>();
	public List<int> goalsagainst = new List<int>();
}
