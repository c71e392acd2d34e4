using System.Collections.Generic;

/// <summary>
/// A team of the tournament: its players by position group ("gk", "def_left", ..., "forward").
/// </summary>
public class BestTeamDictionary
{
	public Dictionary<string, PlayerForBestTeamList> List = new Dictionary<string, PlayerForBestTeamList>();

	public PlayerForBestTeamList this[string position]
	{
		get { return List[position]; }
		set { List[position] = value; }
	}

	public void Add(string position, PlayerForBestTeamList players)
	{
		List.Add(position, players);
	}
}
